/*
 * Sizes a UI element from the screen height and can also place it at a percentage of the screen.
 * It runs in edit mode too, so the layout shows in the editor. Start calls UpdatePositioning once,
 * and it must be called again after the screen changes.
 */
using UnityEngine;
using UnityEngine.UI;

//This script need to take control of the initial setup for positioning
[ExecuteInEditMode] //This is needed so the script can be used in unity editor
public class CObjectSizeCtrl : MonoBehaviour
{
    public bool _usingPositioning;

    RectTransform _baseTrans;

    public float _sizeX = 2;
    public float _sizeY = 0.5f;

    public float _customSpacing_X = 3f;
    public float _customSpacing_Y = 1f;

    // Use this for initialization
    void Start()
    {
        UpdatePositioning();
    }

    public void UpdatePositioning()
    {
        // Both sides scale with the screen height alone, so the aspect stays fixed: 2 by 0.5
        // always gives 4 to 1.
        float toolRatio = Screen.height;
        float newWidth = toolRatio * (_sizeX / 10.0f);
        float newHeight = toolRatio * (_sizeY / 10.0f);

        if (_baseTrans == null)
            _baseTrans = GetComponent<RectTransform>();

        _baseTrans.sizeDelta = new Vector2(newWidth, newHeight);

        if (_usingPositioning)
        {
            Vector2 theNewPosition = ConfigureImagePosition(new Vector2(newWidth, newHeight), new Vector2(_customSpacing_X, _customSpacing_Y));

            // sizeDelta was just set to this same size, so the subtracted term is zero and the
            // position equals the computed point.
            _baseTrans.position = theNewPosition - (_baseTrans.sizeDelta - new Vector2(newWidth, newHeight)) / 2;
        }
        
    }

    Vector2 ConfigureImagePosition(Vector2 textureSize, Vector2 customSpacing)
    {
        // Spacing is a percentage. With X at 3 on a screen 1920 wide and a width of 216, x =
        // 1920*0.03 - 216*0.03 = 51.12.
        Vector2 newResolution = customSpacing / 100.0f;

        float leftRightPositioning = (Screen.width * newResolution.x) - (textureSize.x * newResolution.x);
        float topBottomPositioning = (Screen.height * newResolution.y) - (textureSize.y * newResolution.y);

        Vector2 image_position = new Vector2();
        image_position.x = leftRightPositioning;
        image_position.y = topBottomPositioning;

        return image_position;
    }

    
}
