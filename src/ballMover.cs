/*
 * Flies a thrown ball from where it sits to targetPosition using three iTween value tweens, one
 * per axis, whose callbacks only store coordinates. LateUpdate writes those coordinates to the
 * transform and spins the ball while canMove is set and reached is not. moveit starts the flight
 * and uses GameController.ForceBallCount to decide whether this throw is a force ball. A collision
 * stops the tweens and leaves the ball to physics. If the Y tween finishes first, completed pushes
 * the ball forward instead.
 */
using UnityEngine;

public class ballMover : MonoBehaviour {

    Transform thisTransform;
    public float speed;
    public float rotationSpeed;
    float posX;
    float posY;
    float posZ;
    bool reached;
    bool canMove;
    public Vector3 targetPosition;
    public Material normalBallMaterial;
    public Material forceBallMaterial;
    public GameObject Rotar;
    public bool isForceBall;
    public AudioClip forceSound;
    public AudioClip ballThrowSound;
    public AudioClip wallHit;
    float lastPlayedTime;

    /// <summary>
    /// Sets the material and isForceBall from whether force charges remain, so the ball looks right
    /// before it is thrown.
    /// </summary>
    void OnEnable() {
        thisTransform = transform;
        Rotar.SetActive(false);
        if (GameController.ForceBallCount > 0) {
            renderer.material = forceBallMaterial;
            isForceBall = true;
        } else {
            renderer.material = normalBallMaterial;
            isForceBall = false;
        }
        audio.clip = null;
        audio.loop = false;
        // speed still holds the inspector value or the last flight time here, so 0.8 gives a spin
        // factor between 0.64 and 1.92.
        rotationSpeed = Random.Range(speed*speed, speed*speed*3);
    }

    /// <summary>
    /// targetPosition must already be set; the current position becomes the start value of each
    /// tween.
    /// </summary>
    public void moveit() {
        rigidbody.useGravity = true;
        // Stops the spring move started by ballScale, which would otherwise fight the flight
        // tweens; the name comes from the shared static field.
        iTween.StopByName(ballScale.ballSpringAnim);
        posX = thisTransform.position.x;
        posY = thisTransform.position.y;
        posZ = thisTransform.position.z;
        // A tenth of ballVelocity comes off, so a longer swipe flies faster: e.g. 1.2 gives
        // 0.9 - 0.12 = 0.78, and the clamp keeps the time between 0.7 and 0.95.
        speed = 0.9f - BallControl.ballVelocity / 10;
        speed = Mathf.Clamp(speed, 0.7f, 0.95f);
        audio.Play();
        if (GameController.ForceBallCount > 0) {
            // A force ball always flies for exactly one second, overriding the swipe-based time,
            // and uses up one charge.
            speed = 1;
            renderer.material = forceBallMaterial;
            Rotar.SetActive(true);
            GameController.ForceBallCount--;
            audio.clip = forceSound;
            audio.loop = true;
            audio.Play();
        } else {
            audio.PlayOneShot(ballThrowSound);
        }
        // X and Z move at constant speed while Y eases out, so most of the height change happens
        // early in the flight. Only the Y tween has an oncomplete, and all three share the same
        // time.
        iTween.ValueTo(gameObject,
                        iTween.Hash("from", posX,
                            "to", targetPosition.x,
                            "time", speed,
                            "onupdate", "xcallback",
                            "easetype", iTween.EaseType.linear,
                            "name", "tweenUpdateX"));

        iTween.ValueTo(gameObject,
                        iTween.Hash("from", posY,
                            "to", targetPosition.y,
                            "time", speed,
                            "onupdate", "ycallback",
                            "easetype", iTween.EaseType.easeOutExpo,
                            "oncomplete", "completed",
                            "name", "tweenUpdateY"));

        iTween.ValueTo(gameObject,
                    iTween.Hash("from", posZ,
                        "to", targetPosition.z,
                        "time", speed,
                        "onupdate", "zcallback",
                       "easetype", iTween.EaseType.linear,
                        "name", "tweenUpdateZ"));
        // Lets LateUpdate apply the tweened position, and tells completed and OnCollisionEnter
        // that the tweens still control the ball.
        canMove = true;
    }

    void completed() {
        if (canMove) {
            // The flight ended without a hit, so gravity, which moveit switched on, and this
            // forward push carry the ball on.
            rigidbody.AddForce(transform.forward * 100);
        }
        reached = true;
        canMove = false;
    }

    void OnCollisionEnter(Collision incoming) {
        // The names must match those given in moveit, or the tweens keep moving the ball after
        // impact.
        if (canMove) {
            iTween.StopByName("tweenUpdateX");
            iTween.StopByName("tweenUpdateY");
            iTween.StopByName("tweenUpdateZ");
        }
        canMove = false;
        string collidedName = incoming.collider.name;
        if (collidedName.Contains("wall") || collidedName.Contains("iron")) {
            // Limits the hit sound to once a second: a hit at 3.4s plays, and another at 4.1s
            // stays silent.
            if (Time.timeSinceLevelLoad - lastPlayedTime > 1) {
                audio.clip = wallHit;
                audio.Play();
                lastPlayedTime = Time.timeSinceLevelLoad;
            }
        }
    }

    /// <summary>
    /// iTween calls these by the onupdate strings in moveit, so renaming one breaks its axis.
    /// </summary>
    void ycallback(float newValue) {
        posY = newValue;
    }

    void xcallback(float newValue) {
        posX = newValue;
    }

    void zcallback(float newValue) {
        posZ = newValue;
    }
    void LateUpdate() {
        if (!reached && canMove) {
            thisTransform.position = new Vector3(posX, posY, posZ);
            // The rotation is applied once per frame and is not scaled by frame time.
            thisTransform.Rotate(rotationSpeed * 3, rotationSpeed * 4, rotationSpeed * 4);
        }
    }
}
