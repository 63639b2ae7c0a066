using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void FirstRunWritesTheDefaultsOnce()
    {
        new GameObject("Menu").AddComponent<LockInApps>();
        Engine.Play();
        Assert.Equal(1, PlayerPrefs.GetInt("trackcounter"));
        Assert.True(PlayerPrefsX.GetBool("isFirstTime"));
        Assert.False(PlayerPrefsX.GetBool("tr_marshcar", true));
        Assert.False(PlayerPrefsX.GetBool("tr_hummercar", true));
        Assert.False(PlayerPrefsX.GetBool("unlock_remove_ads", true));
        Assert.Equal(0, PlayerPrefs.GetInt("rating_dialog", -1));

        PlayerPrefs.SetInt("trackcounter", 4);
        new GameObject("Menu").AddComponent<LockInApps>();
        Engine.Play();
        Assert.Equal(4, PlayerPrefs.GetInt("trackcounter"));
    }
}
