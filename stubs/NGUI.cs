// Stand-in for the NGUI widgets and helper that the game's scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIInput : MonoBehaviour
{
    public string value = "";
    public UILabel label;

    public void Submit()
    {
        label.text = value;
    }
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UISprite : MonoBehaviour
{
}

public static class NGUITools
{
    /// <summary>
    /// The first camera whose culling mask holds the layer's bit.
    /// </summary>
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera camera in Camera.allCameras)
        {
            if ((camera.cullingMask & (1 << layer)) != 0)
                return camera;
        }
        return null;
    }
}
