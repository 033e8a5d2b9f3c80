/*
 * Closes the top menu through CMenuManager on click and sizes its own RectTransform relative to
 * the screen height. Start registers the listener and then calls UpdatePositioning once, so a
 * later change in screen size needs another call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMenuCloserUltimate : MonoBehaviour
{
    public Button _menuCloseButton;
    RectTransform baseTrans;
    float buttonSizeX = 2;
    float buttonSizeY = 0.5f;

    
    private void Reset()
    {
        _menuCloseButton = GetComponent<Button>();
    }

    void Start()
    {
        if (_menuCloseButton != null)
        {
            _menuCloseButton.onClick.AddListener(OnClickCloseMenu);
        }
        UpdatePositioning();
    }

    public virtual void OnClickCloseMenu()
    {
        CMenuManager.instance.CloseMenu();
    }

    public void UpdatePositioning()
    {        
        // Width and height are tenths of the screen height: on a screen 1080 pixels tall, 2 and
        // 0.5 give 216 by 54.
        float toolRatio = Screen.height;
        float newWidth = toolRatio * (buttonSizeX / 10.0f);
        float newHeight = toolRatio * (buttonSizeY / 10.0f);

        // The RectTransform is looked up on first use and cached, so the method also works when
        // called before Start.
        if (baseTrans == null)
            baseTrans = GetComponent<RectTransform>();

        baseTrans.sizeDelta = new Vector2(newWidth, newHeight);
    }

    Vector2 ConfigureImagePosition(Vector2 textureSize, Vector2 customSpacing)
    {
        Vector2 newResolution = customSpacing / 100.0f;

        float leftRightPositioning = (Screen.width * newResolution.x) - (textureSize.x * newResolution.x);
        float topBottomPositioning = (Screen.height * newResolution.y) - (textureSize.y * newResolution.y);

        Vector2 image_position = new Vector2();
        image_position.x = leftRightPositioning;
        image_position.y = topBottomPositioning;

        return image_position;
    }

    
}
