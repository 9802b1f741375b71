/*
 * Counts each can on screen and scores it once, when it leaves the view or when a hit finds its
 * local height outside 2.5 to 12. The can is then destroyed two seconds later. Cans under a parent
 * whose name contains "platfrom" are held kinematic until something hits them.
 */
using UnityEngine;

public class canPointsAdder : MonoBehaviour {

    Transform canTransform;
    public AudioClip canFallDown;
    bool pointsAdded;

    void Start() {
        if (!name.Contains("Platfrom") && rigidbody != null) {
            // Random mass between 0.3 and 0.54 makes cans react differently to the same hit.
            rigidbody.mass = Random.Range(.3f, 0.54f);
        }
        canTransform = transform;
        pointsAdded = false;
        GameController.OnScreenCansCount++;
        if (audio == null) {
            // Adds an AudioSource if one is missing, so the audio settings below have a component
            // to act on.
            gameObject.AddComponent<AudioSource>();
        }
        audio.playOnAwake = false;
        audio.clip = canFallDown;
        audio.Stop();
        if (transform.parent != null && transform.parent.name.Contains("platfrom")) {
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
        }
    }

    void Updates() {
    }

    /// <summary>
    /// Leaving every camera's view counts as the can being knocked out.
    /// </summary>
    void OnBecameInvisible() {
        if (!pointsAdded) {
            addPoints();
        }
    }

    void addPoints() {
        // Once a can scores, any slow motion (timeScale below 1) jumps to triple speed.
        if (Time.timeScale < 1) {
            Time.timeScale = 3;
        }
        ScoreDisplayer.pointsGainedCount++;
        GameController.OnScreenCansCount--;
        pointsAdded = true;
        Destroy(gameObject, 2);
    }

    void OnCollisionEnter(Collision collidedObj) {
        if (!pointsAdded) {
            float height = canTransform.localPosition.y;
            // For example, a height of 2.0 or 13 scores, while 5 does not.
            if (height > 12 || height < 2.5f) {
                addPoints();
            }
        } else {
            Destroy(gameObject, 2);
        }
        if (transform.parent != null && transform.parent.name.Contains("platfrom")) {
            // A platform can starts falling on any hit, gets a push along the hitter's forward
            // axis, and loses its tween so the tween stops moving it.
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
            rigidbody.AddForce(collidedObj.transform.forward * 20);
            iTween beingTweenedObj = gameObject.GetComponent<iTween>();
            if (beingTweenedObj) {
                Destroy(beingTweenedObj);
            }
        } else if (collidedObj.gameObject.tag.Contains("SideObj")) {
            // Moves the can 100 units down its own up axis, out of play.
            canTransform.Translate(0, -100, 0);
        } else if (collidedObj.transform.name.Contains("floor") && audio != null) {
            audio.Play();
        }
    }
}
