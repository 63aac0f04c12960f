/*
 * Pannable, pinch-zoomable view of a farm scene, with looping truck animations and a locator
 * arrow. Awake picks a per-device root height, scale vector, zoom limits and start offset. Start
 * and CorrectPosition derive the TopRight/LowerLeft clamp box from the camera and the background
 * size, and DragScreen and CorrectPosition use that box to keep MainCityObj in view. Update reacts
 * only while the static touch_enabel flag is set, and FarmCityDragControl sets and clears that
 * flag on press and release. LocateArrow and LocatePosition read the static locate_farm flag to
 * show the arrow or to tween the view.
 */
using UnityEngine;

public class FarmCity : MonoBehaviour
{
    public GameObject MainCityObj;
    public GameObject MainCityBg;
    public Camera mycamera;
    public UICamera mapcamera;
    /// <summary>
    /// Orthographic size limits; Awake overrides them per device, and ZoomIn and ZoomOut clamp
    /// CameraSize between them.
    /// </summary>
    private float max_camerasize = 1.2f;
    private float min_camerasize = 0.8f;
    private float normal_camerasize = 1f;
    public UIRoot root;
    private bool ispress;
    /// <summary>
    /// Divisor that DividePoint applies when building the clamp box; it is set in Awake's iPhone
    /// and iPad branches.
    /// </summary>
    private Vector3 rootvector;

    private Vector3 PrePosition;
    /// <summary>
    /// Clamp box for MainCityObj's local position: TopRight holds the largest allowed x and y,
    /// LowerLeft the smallest.
    /// </summary>
    private Vector3 LowerLeft;
    private Vector3 TopRight;
    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

    public UISprite truck1;
    public UISprite truck2;

    /// <summary>
    /// Zoom state that ZoomIn and ZoomOut step from; LocatePosition sets the camera size directly
    /// without updating it.
    /// </summary>
    private float CameraSize;
    /// <summary>
    /// Set by FarmCityDragControl.OnPress; while it is false, Update ignores all touches.
    /// </summary>
    public static bool touch_enabel = false;

    public GameObject city_prompt_arrow;
    public static bool locate_farm = false;

    void Awake()
    {
        if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            if(U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONE5)
            {
                root.manualHeight = 320;
                rootvector = new Vector3(CommonData.iphonescale.x, CommonData.iphonescale.y, 1);

                normal_camerasize = 1;
                max_camerasize = 1.1f;
                min_camerasize = 0.9f;

                // Per-device start offset for the scene, applied before Start builds the clamp
                // box.
                MainCityObj.transform.localPosition += new Vector3(-44,0,0);
            }
            else if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONEX)
            {
                root.manualHeight = 320;
                rootvector = new Vector3(CommonData.iphonescale.x, CommonData.iphonescale.y, 1);

                normal_camerasize = 1;
                max_camerasize = 1f;
                min_camerasize = 0.9f;

                MainCityObj.transform.localPosition += new Vector3(23 - DeviceUtils.offset, 0, 0);
            }
            else if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.ANDROIDPHONE)
            {
                root.manualHeight = 320;
                rootvector = new Vector3(CommonData.iphonescale.x, CommonData.iphonescale.y, 1);

                normal_camerasize = 1;
                max_camerasize = 1.1f;
                min_camerasize = 0.9f;

                MainCityObj.transform.localPosition += new Vector3(- DeviceUtils.offset, 0, 0);
            }
            else
            {
                root.manualHeight = 320;
                rootvector = new Vector3(CommonData.iphonescale.x, CommonData.iphonescale.y, 1);

                normal_camerasize = 1;
            }
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            root.manualHeight = 360;
            rootvector = new Vector3(CommonData.ipadscale.x, CommonData.ipadscale.y, 1);

            normal_camerasize = 1;
            max_camerasize = 1.1f;
            min_camerasize = 1;

            MainCityObj.transform.localPosition += new Vector3(0, 20, 0);
        }

        city_prompt_arrow.SetActive(false);
        // Starting zoom; Start copies it into CameraSize.
        mycamera.orthographicSize = normal_camerasize;
    }

    // Use this for initialization
    void Start()
    {
        ispress = false;
        // Each bound is the world point of a screen corner divided by rootvector and offset by
        // half the background scale; the extra 2 lowers TopRight's x bound by 2 units.
        TopRight = DividePoint(mycamera.ScreenToWorldPoint(new Vector3(0,0,0)) , rootvector) - new Vector3(-MainCityBg.transform.localScale.x/2 + 2, -MainCityBg.transform.localScale.y / 2, 0);
        LowerLeft = DividePoint(mycamera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)), rootvector) - new Vector3(MainCityBg.transform.localScale.x / 2, MainCityBg.transform.localScale.y / 2, 0);

        CameraSize = mycamera.orthographicSize;
        PlayTruck1Anim();
        PlayTruck2Anim();
    }

    // Update is called once per frame
    void Update()
    {
        if (touch_enabel)
        {
            if (Input.touchCount > 1)
            {
                // Records the pinch baseline while neither finger moves, so the first moving frame
                // compares against a fresh distance.
                if (Input.GetTouch(0).phase != TouchPhase.Moved)
                {
                    if (Input.GetTouch(1).phase != TouchPhase.Moved)
                    {
                        oldPosition1 = Input.GetTouch(0).position;
                        oldPosition2 = Input.GetTouch(1).position;
                    }

                }

                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Vector2 newPosition1 = Input.GetTouch(0).position;
                    Vector2 newPosition2 = Input.GetTouch(1).position;

                    int scale = isEnlarge(oldPosition1, oldPosition2, newPosition1, newPosition2);

                    // A change of 100 pixels or more counts as a jump and is ignored, and below 20
                    // nothing happens. Example: fingers 200 px apart moving to 240 give 40, so
                    // ZoomIn runs.
                    if (Mathf.Abs(scale) < 100)
                    {
                        if (scale > 20)
                            ZoomIn();
                        else if (scale < -20)
                            ZoomOut();
                    }
                    // Runs even when no zoom step happened, rebuilding the box for the current
                    // size and pulling the scene back inside it.
                    CorrectPosition();

                    oldPosition1 = newPosition1;
                    oldPosition2 = newPosition2;
                }
            }
            else if(Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    ispress = true;
                    // The drag origin comes from Input.mousePosition; DragScreen compares later
                    // positions against it.
                    PrePosition = Input.mousePosition;
                }

                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    ispress = false;
                }

                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    DragScreen();
                }
            }
            
        }
    }

    void DragScreen()
    {
        // Pixel distance since the last accepted position, truncated to an int.
        int length = (int)Mathf.Sqrt((Input.mousePosition.x - PrePosition.x) * (Input.mousePosition.x - PrePosition.x) + (Input.mousePosition.y - PrePosition.y) * (Input.mousePosition.y - PrePosition.y));

        // A move of zero, or of a quarter screen width or more, is dropped and PrePosition stays
        // put. Example: at 1136 px width, a 300 px jump exceeds 284 and is ignored.
        if (ispress && length < Screen.width / 4 && length > 0)
        {
            // Both points go to world space and are divided by the root scale, so their difference
            // is in the scene's local units.
            Vector3 prepos = DividePoint(mycamera.ScreenToWorldPoint(PrePosition), root.transform.localScale);
            Vector3 nextpos = DividePoint(mycamera.ScreenToWorldPoint(Input.mousePosition), root.transform.localScale);

            Vector3 target = MainCityObj.transform.localPosition + (nextpos - prepos);

            PrePosition = Input.mousePosition;

            // Clamps the target into the box before applying it, so a drag never shows past the
            // background edge.
            if (target.x > TopRight.x)
                target.x = TopRight.x;
            if (target.y > TopRight.y)
                target.y = TopRight.y;

            if (target.x < LowerLeft.x)
                target.x = LowerLeft.x;
            if (target.y < LowerLeft.y)
                target.y = LowerLeft.y;

            MainCityObj.transform.localPosition = target;
        }
    }

    /// <summary>
    /// Returns the change in distance between the two fingers in pixels, positive when they spread
    /// apart; for example, distances of 100 then 130 give 30.
    /// </summary>
    int isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势
        float length1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float length2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));

        return (int)(length2 - length1);
    }

    void ZoomIn()
    {
        // Shrinks the size by 0.15, stopping at min_camerasize; for example, from 1.0 with a
        // minimum of 0.8 it goes to 0.85 and then to 0.8.
        if (CameraSize - 0.15 > min_camerasize)
            CameraSize -= 0.15f;
        else
            CameraSize = min_camerasize;

        mycamera.orthographicSize = CameraSize;
    }
    void ZoomOut()
    {
        // Grows the size by 0.15 up to max_camerasize; for example, from 1.0 with a maximum of 1.1
        // the sum 1.15 is not below 1.1, so it lands on 1.1.
        if (CameraSize + 0.15f < max_camerasize)
            CameraSize += 0.15f;
        else
            CameraSize = max_camerasize;

        mycamera.orthographicSize = CameraSize;
    }

    void CorrectPosition()
    {
        // Same box formula as Start, recomputed because the camera size may have changed.
        TopRight = DividePoint(mycamera.ScreenToWorldPoint(new Vector3(0, 0, 0)), rootvector) - new Vector3(-MainCityBg.transform.localScale.x / 2 + 2, - MainCityBg.transform.localScale.y / 2, 0);
        LowerLeft = DividePoint(mycamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)),  rootvector) - new Vector3(MainCityBg.transform.localScale.x / 2 , MainCityBg.transform.localScale.y / 2, 0);

        Vector3 pos = MainCityObj.transform.localPosition;
        if (pos.x > TopRight.x)
            pos.x = TopRight.x;
        if (pos.y > TopRight.y)
            pos.y = TopRight.y;

        if (pos.x < LowerLeft.x)
            pos.x = LowerLeft.x;
        if (pos.y < LowerLeft.y)
            pos.y = LowerLeft.y;

        MainCityObj.transform.localPosition = pos;
    }

    /// <summary>
    /// Divides component by component; x and y are rounded up to whole numbers and z is not.
    /// Example: (5.2, -3.5, 1) divided by (2, 2, 1) gives (3, -1, 1).
    /// </summary>
    public Vector3 DividePoint(Vector3 a, Vector3 b)
    {
        Vector3 result = new Vector3();
        result.x = Mathf.CeilToInt(a.x / b.x);
        result.y = Mathf.CeilToInt(a.y / b.y);
        result.z = a.z / b.z;
        return result;
    }

    //定位园区到营地位置
    public void LocateArrow(int building_sort)
    {
        // Only these three sort values place the arrow, each at a fixed local position; any other
        // value leaves the arrow as it was.
        if(locate_farm)
        {
            if (building_sort == 100)
            {
                city_prompt_arrow.SetActive(true);
                city_prompt_arrow.transform.localPosition = new Vector3(-277,17,-1);
            }
            else if (building_sort == 101)
            {
                city_prompt_arrow.SetActive(true);
                city_prompt_arrow.transform.localPosition = new Vector3(-222, 40, -1);
            }
            else if (building_sort == 102)
            {
                city_prompt_arrow.SetActive(true);
                city_prompt_arrow.transform.localPosition = new Vector3(-225, -15, -1);
            }
        }
        else
        {
            RemoveArrow();
        }
    }

    public void LocatePosition(int building_sort)
    {
        // Resets the camera to normal zoom and rebuilds the box for that size before the target is
        // taken from it.
        mycamera.orthographicSize = normal_camerasize;
        
        TopRight = DividePoint(mycamera.ScreenToWorldPoint(new Vector3(0, 0, 0)), rootvector) - new Vector3(-MainCityBg.transform.localScale.x / 2 + 2, -MainCityBg.transform.localScale.y / 2, 0);
        LowerLeft = DividePoint(mycamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)), rootvector) - new Vector3(MainCityBg.transform.localScale.x / 2, MainCityBg.transform.localScale.y / 2, 0);

        if (locate_farm && building_sort == 100)
        {
            // The target is the corner that combines TopRight's x with LowerLeft's y.
            Vector3 target = new Vector3(TopRight.x, LowerLeft.y, 0);

            Vector3 from = MainCityObj.transform.localPosition;
            from.z = 0;
            // The duration grows with distance at 450 units per second; for example, 900 units
            // takes 2 seconds.
            float duration = Vector3.Distance(target, from) / 450;

            TweenPosition tp = TweenPosition.Begin(MainCityObj, duration, target);
            if (tp != null)
            {
                tp.method = UITweener.Method.Linear;
                tp.Play(true);
            }
            else
            {
                MainCityObj.transform.localPosition = target;
            }
        }
    }

    public void RemoveArrow()
    {
        city_prompt_arrow.SetActive(false);
        city_prompt_arrow.transform.localPosition = new Vector3(1000, 0, 0);
    }

    //播放卡车动画
    public void PlayTruck1Anim()
    {
        truck1.spriteName = "truck1";
        Vector3 target = new Vector3(-1303, 20, 0);
        // Each run goes from a fixed start point to the target over 12 seconds; onFinished calls
        // back into PlayTruck1Anim, so the truck keeps looping.
        TweenPosition tp = TweenPosition.Begin(truck1.gameObject, 12, target);
        tp.from = new Vector3(298, -796, 0);
        if (tp != null)
        {
            tp.style = UITweener.Style.Once;
            tp.method = UITweener.Method.Linear;
            tp.onFinished = PlayTruck1AnimStepEnd;
            tp.Play(true);
        }
    }

    public void PlayTruck1AnimStepEnd(UITweener tw)
    {
        PlayTruck1Anim();
    }

    //播放卡车动画
    public void PlayTruck2Anim()
    {
        truck2.spriteName = "truck4";
        Vector3 target = new Vector3(-748, -763, 0);
        TweenPosition tp = TweenPosition.Begin(truck2.gameObject, 18, target);
        tp.from = new Vector3(1301, 241, 0);

        if (tp != null)
        {
            // Truck 2 waits 2 seconds before each 18-second run, then restarts through
            // PlayTruck2AnimStepEnd.
            tp.delay = 2;
            tp.style = UITweener.Style.Once;
            tp.method = UITweener.Method.Linear;
            tp.onFinished = PlayTruck2AnimStepEnd;
            tp.Play(true);
        }
    }

    public void PlayTruck2AnimStepEnd(UITweener tw)
    {
        PlayTruck2Anim();
    }

}

/// <summary>
/// Turns FarmCity's pan and zoom input on while this widget is pressed and off when it is released.
/// </summary>
public class FarmCityDragControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            FarmCity.touch_enabel = true;
        }
        else
        {
            FarmCity.touch_enabel = false;
        }
    }


    //重置华东方式
    void OnDrag(Vector2 delta)
    {
        // Switches the current touch to delta-based click notification, so whether a click fires
        // on release depends on how far the touch moved.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
    }

}
