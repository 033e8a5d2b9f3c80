/*
 * Opens the address held in CSystemConstant.WEB_CS_SITE_URL through Application.OpenURL whenever
 * MoveToCSWebSite is called.
 */
using UnityEngine;

public class COpenCsSite : MonoBehaviour
{
    public void MoveToCSWebSite()
    {
        Application.OpenURL(CSystemConstant.WEB_CS_SITE_URL);
    }
}
