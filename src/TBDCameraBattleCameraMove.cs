/*
 * Plays a camera move animation from Awake. When the clip's length has passed, it puts the current
 * 3D camera back to the local position and rotation it had at Awake and destroys itself. The
 * camera is taken from CameraManager at Awake, so the current camera must be set before this
 * object is created.
 */
using UnityEngine;
using System.Collections;

public class TBDCameraBattleCameraMove : MonoBehaviour {

    public GameObject eventContainer ;
    public float percentage = 0 ;
    public float defaultPercentage = 0 ;
    public Animation animation;
    public float sensertive = 0.001f;

    private GameObject cameraObj;
    private Camera mCemara  ;
    private Camera mThisCemara  ;

    private Vector3 originPosition;
    private Quaternion originRotation;
    private Vector3 thisOriginPosition;
    private Quaternion thisOriginRotation;
    private float orgCameraFieldView;
    private float cameraFieldView;

    private Vector3 euOriginPosition;
    private Vector3 euThisOriginPosition;


    // Use this for initialization
    void Awake()
    {
        // cameraObj is private and not serialized, so it is null here and the current camera is
        // always used.
        if (cameraObj == null)
        {
            cameraObj = CameraManager.GetInstance().GetCurCamera3D().gameObject;
            mCemara = CameraManager.GetInstance().GetCurCamera3D();
        }
        originPosition = cameraObj.transform.localPosition;
        originRotation = cameraObj.transform.localRotation;
        thisOriginPosition = this.gameObject.transform.localPosition;
        thisOriginRotation = this.gameObject.transform.localRotation;
        orgCameraFieldView = mCemara.fieldOfView;
        euThisOriginPosition = gameObject.transform.localEulerAngles;

        animation.Play();
        StartCoroutine(AnimationTimeUp());
    }

    IEnumerator AnimationTimeUp()
    {
        // The wait uses scaled time, so a changed Time.timeScale stretches or shortens it.
        yield return new WaitForSeconds(animation.clip.length);
        DestroyMe();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DestroyMe()
    {
        // Calling DestroyMe early also restores the camera pose before destroying.
        cameraObj.transform.localPosition = originPosition;
        cameraObj.transform.localRotation = originRotation;
        Destroy(this.gameObject);
    }
}
