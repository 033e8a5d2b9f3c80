// Stand-in for the Ultimate UI on-screen button and joystick: sizes and places the control's RectTransform from the screen, its size and spacing.
using UnityEngine;

public abstract class UltimateControl : MonoBehaviour
{
    public enum Anchor { BottomLeft, BottomRight }
    public enum ScalingAxis { X, Y }
    public Anchor anchor = Anchor.BottomLeft;
    public ScalingAxis scalingAxis = ScalingAxis.Y;
    public float customSpacing_X = 5f, customSpacing_Y = 20f;

    // Size is in tenths of the reference side; spacing is a percent of the free screen, from the anchor corner.
    protected void Place(float sizeX, float sizeY)
    {
        float reference = scalingAxis == ScalingAxis.Y ? Screen.height : Screen.width;
        Vector2 size = new Vector2(reference * sizeX / 10f, reference * sizeY / 10f);
        float x = (Screen.width - size.x) * customSpacing_X / 100f + size.x / 2f;
        float y = (Screen.height - size.y) * customSpacing_Y / 100f + size.y / 2f;
        RectTransform rt = GetComponent<RectTransform>();
        rt.sizeDelta = size;
        rt.position = new Vector3(anchor == Anchor.BottomLeft ? x : Screen.width - x, y, 0f);
    }
}

public class UltimateButton : UltimateControl
{
    public float buttonSize = 1.75f, buttonSizeX = 1.75f, buttonSizeY = 1.75f;

    void Start() { UpdatePositioning(); }
    public void UpdatePositioning() { Place(buttonSize, buttonSize); }
    public void UpdatePositioningXY() { Place(buttonSizeX, buttonSizeY); }
}

public class UltimateJoystick : UltimateControl
{
    public float joystickSize = 2.5f;

    void Start() { UpdatePositioning(); }
    public void UpdatePositioning() { Place(joystickSize, joystickSize); }
}
