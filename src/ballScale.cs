/*
 * Spawns a ball at ballStartPosition with a random orientation and grows it from 0.1 to
 * ballOriginalScale. BallControl stays disabled until the growth ends. EnableScript then enables
 * it and starts an elastic move, whose name is kept in a static field so that ballMover.moveit can
 * stop it.
 */
using UnityEngine;

public class ballScale : MonoBehaviour {

    BallControl ballScript;
    public float ballOriginalScale;
    public Vector3 ballStartPosition;
    public static string ballSpringAnim;



    void Start() {

        transform.position = ballStartPosition;
        float ran = Random.Range(0, 360);
        transform.Rotate(ran, ran, ran);
       
        ballScript = GetComponent<BallControl>();
        ballScript.enabled = false;
        rigidbody.useGravity = false;
        transform.localScale = new Vector3(.1f,.1f,.1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(ballOriginalScale, ballOriginalScale, ballOriginalScale),"time",.8f,"easetype",iTween.EaseType.easeOutBack,"delay",.1f));
        // 0.9 seconds covers the 0.1 second delay plus the 0.8 second scale tween.
        Invoke("EnableScript", .9f);

    }

    void EnableScript() {
        
        // Snaps to the final scale in case the easeOutBack overshoot has not settled.
        transform.localScale = new Vector3(ballOriginalScale, ballOriginalScale, ballOriginalScale);
		ballScript.enabled = true;
    	// Appends BallControl.ballUsedCount to the static name, so the string builds up from ball
    	// to ball.
    	ballSpringAnim=ballSpringAnim+BallControl.ballUsedCount;
        iTween.MoveTo(gameObject, iTween.Hash("name",ballSpringAnim,"position", new Vector3(-10, 1, -10), "looptype", iTween.LoopType.none, "time", 2, "easetype", iTween.EaseType.easeOutElastic));
    }


}
