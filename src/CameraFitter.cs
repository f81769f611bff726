/*
 * Resizes an orthographic camera every frame so the whole mapWidth by mapHeight area stays on
 * screen at any aspect ratio.
 */
using UnityEngine;

public class CameraFitter : MonoBehaviour
{
    [SerializeField] private float mapWidth;  // Реальная ширина карты
    [SerializeField] private float mapHeight; // Реальная высота карты

    private Camera cam;

    void Start()
    {
        cam = GetComponent<Camera>();
        FitCameraToMap();
    }

    void Update()
    {
        FitCameraToMap(); // можно убрать, если разрешение не меняется
    }

    private void FitCameraToMap()
    {
        float screenRatio = (float)Screen.width / Screen.height;
        float targetRatio = mapHeight / 2f;
        float widthRatio = (mapWidth / 2f) / screenRatio;

        // orthographicSize is half the visible height, and the larger need wins. Example: a 16 by
        // 10 map needs 5 for height and 8 / 1.78 = 4.5 for width on 16:9, so 5 is used; on 4:3 the
        // width needs 6.
        cam.orthographicSize = Mathf.Max(targetRatio, widthRatio);
    }
}
