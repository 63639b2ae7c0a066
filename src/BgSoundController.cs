/*
 * Keeps a single copy of this object alive across scene loads: the first Awake claims the static
 * instance, and any later copy destroys its own game object.
 */
using UnityEngine;

public class BgSoundController : MonoBehaviour
{
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    static BgSoundController instance = null;
    public static BgSoundController Instance
    {
        get { return instance; }
    }
}
