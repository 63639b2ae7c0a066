/*
 * Lazily created singleton whose one helper sets the text of the tk2dTextMesh on a given object;
 * that object must carry the component.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class Utility
{
    private static Utility instance;

    private Utility() { }

    public static Utility Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Utility();
            }
            return instance;
        }
    }

    public void setStringTK2D(GameObject gameObj, string toPrintTxt)
    {
        gameObj.GetComponent<tk2dTextMesh>().text = toPrintTxt;
    }
}
