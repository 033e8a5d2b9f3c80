using UnityEngine;

public class CCameraSizeCtrl : MonoBehaviour
{
    private const float OnSteamAppCameraSizeRatio = 1.4f;

    public Camera mainCamera;

    private float ratio = 16f / 9f; // width / height

	// Use this for initialization
	void Start ()
    {
	    if(mainCamera == null)
            mainCamera = Camera.main;

		float orgSize = mainCamera.orthographicSize;
        mainCamera.orthographicSize = ((float)Screen.height / Screen.width) * ratio * orgSize;

#if GR_AREA || !UNITY_ANDROID && !UNITY_IOS
        ProcessForPC();
#endif
    }

	private void ProcessForPC()
	{
		mainCamera.orthographicSize = mainCamera.orthographicSize * OnSteamAppCameraSizeRatio;

        CInfiniteCamFollow infiniteCamFollow = GetComponentInChildren<CInfiniteCamFollow>();
        if (infiniteCamFollow != null)
        {
            infiniteCamFollow.GetComponent<Transform>().localScale = new Vector3(25, 25, 1);
        }
        else
        {
            CInfiniteCamFollowAndAutoMove infiniteCamFollowAndAutoMove = GetComponentInChildren<CInfiniteCamFollowAndAutoMove>();
            if(infiniteCamFollowAndAutoMove != null)
            {
                infiniteCamFollowAndAutoMove.GetComponent<Transform>().localScale = new Vector3(25, 25, 1);
            }
        }
	}
}
