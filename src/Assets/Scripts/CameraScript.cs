/*
 * Moves the camera each frame to follow the player, offset toward the mouse cursor, with an
 * optional timed shake that lerps toward random points around that position. Once the player's
 * RagdollTimer reports it has started, the camera locks onto the player with no offset or shake.
 * Pressing R reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraScript : MonoBehaviour
{
    public float CameraDirectionOffset = 0.1f;
    public GameObject PlayerGameobject;
    private float CameraShakeMagnitude = 0.2f;
    private float CameraShakeSpeed = 0.2f;
    private float CameraShakeTimer = 0.8f;
    public bool IsCameraShake;
    private float CameraLogicTimer = 0.01f;
    private Vector3 TargetCamShakePos;

    private Vector3 ProperCameraPosition;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void SetTargetCamShakePos()
    {
        // Random x and y within ±CameraShakeMagnitude; this z of -10 adds to the proper position's
        // -10, so the target's z is -20.
        Vector3 RandomPos = new Vector3(Random.Range(-CameraShakeMagnitude, CameraShakeMagnitude), Random.Range(-CameraShakeMagnitude, CameraShakeMagnitude), -10);

        TargetCamShakePos = RandomPos + GetProperCameraPosition();
    }

    Vector3 GetProperCameraPosition()
    {
        Vector3 MouseScreenPos = Input.mousePosition;
        MouseScreenPos.z = Camera.main.nearClipPlane;
        // Camera-to-cursor vector in world space, scaled by CameraDirectionOffset below, so with
        // 0.1 a cursor 5 units right shifts the view 0.5 units right of the player.
        Vector3 MouseDirectionFromPlayer = Camera.main.ScreenToWorldPoint(MouseScreenPos) - transform.position; // Input.mousePosition is supposedly not 0 - 1

        return new Vector3(PlayerGameobject.transform.position.x + MouseDirectionFromPlayer.x * CameraDirectionOffset, PlayerGameobject.transform.position.y + MouseDirectionFromPlayer.y * CameraDirectionOffset, -10);
    }

    /// <summary>
    /// Starts a shake lasting Time seconds; Speed is the Lerp fraction used per frame, so 0.2
    /// closes 20% of the gap each frame.
    /// </summary>
    public void SetCameraShakeTimer(float Time, float Magnitude, float Speed)
    {
        CameraShakeTimer = Time;
        CameraShakeMagnitude = Magnitude;
        CameraShakeSpeed = Speed;
        IsCameraShake = true;
    }

    void CameraLogic()
    {
        if (PlayerGameobject != null)
        {
            if (PlayerGameobject.GetComponent<RagdollTimer>().HasEnabledRagdollTimer == false)
            {
                ProperCameraPosition = GetProperCameraPosition();
                if (IsCameraShake == false)
                {

                    transform.position = ProperCameraPosition;

                }
                else
                {
                    SetTargetCamShakePos();
                    // A new target is already drawn every frame, so this 0.1 threshold only
                    // decides whether the camera moves this frame.
                    if ((transform.position - TargetCamShakePos).magnitude > 0.1f)
                    {
                        transform.position = Vector3.Lerp(transform.position, TargetCamShakePos, CameraShakeSpeed);
                    }
                    else
                    {
                        SetTargetCamShakePos();
                    }

                    CameraShakeTimer -= Time.deltaTime;
                }

                if (CameraShakeTimer <= 0)
                {
                    IsCameraShake = false;
                }
            }
            else
            {
                transform.position = new Vector3(PlayerGameobject.transform.position.x, PlayerGameobject.transform.position.y, -10);
            }
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        CameraLogic();
    }
}
