/*
 * Handles one throwable ball. A left-button press and release over a point that a camera ray hits
 * gives ballMover a target. The first collision after that pushes a hit can, plays an effect and
 * may briefly change Time.timeScale. Every collision also checks the collided object's name for
 * special cans that grant an extra ball or a force ball, or that explode. After the first hit, or
 * when the ball leaves view after more than two collisions, CreateNewBall spends one ball from
 * ScoreDisplayer.ballsLeftCount and either copies this object at its start position or ends the
 * game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

//  Attached to the ball
public class BallControl : MonoBehaviour
{
    public Transform target;

    public float speed = 1.0f;

    public float smooth = 5.0f;

    private bool canUpdate;

    //  offset to the target position of the ball
    public Vector3 targetOffset;

    private Transform cameraTransform;

    //  position of the raycast hit - used as the ball's target position
    private Vector3 hitPos;

    /// <summary>
    /// Stays 0 while this ball is live and is raised once the ball is spent, which blocks further
    /// throws and a second CreateNewBall.
    /// </summary>
    private int throwCount = 0;

    public GameObject xtraPopUp;
    public GameObject forcePopUp;

    public static float ballVelocity = 0;

    private Vector2 mouseClickDownPos;
    private Vector2 mouseClickUpPosition;

    public ballMover ballMoveScript;

    public float slowTimeValue = 0.4f;
    private Vector3 startPosition;

    public Texture normalCanTexture;

    /// <summary>
    /// Static, in seconds since level load, and shared by all balls; slowTimeAndReset skips its
    /// time change within one second of any explosion.
    /// </summary>
    public static float lastExplosionTime = 0;

    public GameObject[] effect;
    public GameObject[] exPlosionParticle;

    private int collisionCount;

    public static int ballUsedCount = 0;
    // Use this for initialization
    void OnEnable()
    {
        removeTween();
    }

    void Start()
    {
        canUpdate = false;
        cameraTransform = Camera.main.transform;
        Time.timeScale = 1.5f;
        startPosition = transform.position;
        iTween.MoveTo(cameraTransform.gameObject,
                      iTween.Hash("z", -16, "ignoretimescale", true, "time", 0.2f, "easetype", iTween.EaseType.easeInElastic, "delay", 0.9f));
    }

    void Update()
    {
        if (GameController.GamePaused)
            return;

        if (GameController.GameEnded)
            Destroy(gameObject);

        if (Input.GetKeyDown(KeyCode.Mouse0))
            mouseClickDownPos = Input.mousePosition.normalized;

        //  if left mouse button was released and the ball is not thrown yet (the throw turns its gravity on)
        if (Input.GetKeyUp(KeyCode.Mouse0) && throwCount == 0 && !rigidbody.useGravity)
        {
            // Both positions are unit vectors, so ballVelocity depends on the angle between the
            // pointer directions from the bottom-left corner, not on drag length; e.g. (1,0) and
            // (0,1) give about 1.41.
            mouseClickUpPosition = Input.mousePosition.normalized;

            // raycast to find position of ground clicked
            ballVelocity = Vector2.Distance(mouseClickDownPos, mouseClickUpPosition);
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 100))
            {

                // Releases below 0.2 are ignored, and the ball stays ready for another try.
                if (ballVelocity > 0.2)
                {
                    Debug.DrawLine(ray.origin, hit.point);
                    hitPos = hit.point + targetOffset;
                    canUpdate = true;

                    Time.timeScale = 1f;
                    ballMoveScript.targetPosition = hitPos;

                    ballMoveScript.moveit();
                }
            }
        }
    }

    void OnCollisionEnter(Collision c)
    {
        collisionCount += 1;
        GameObject collidedObj = c.collider.gameObject;

        if (canUpdate && throwCount == 0)
        {
            lateDestroy();

            if (collidedObj.tag == "Can")
            {
                if (collidedObj.rigidbody == null)
                    collidedObj.AddComponent<Rigidbody>();

                //  add force
                collidedObj.rigidbody.AddForce(transform.forward * ballVelocity * 4100);

                // A force ball adds an explosion push at the contact point and three times the
                // base push; e.g. ballVelocity 0.5 gives 2050 plus 6150.
                if (ballMoveScript.isForceBall)
                {
                    collidedObj.rigidbody.AddExplosionForce(102, c.contacts[0].point, 12, 3);
                    collidedObj.rigidbody.AddForce(transform.forward * ballVelocity * 4100 * 3);

                }


                StartCoroutine("slowTimeAndReset");

                var clone = Instantiate(effect[Random.Range(0, effect.Length)], c.contacts[0].point, collidedObj.transform.rotation) as GameObject;
                Destroy(clone, 0.6f);

                GameController.showBallVelocity = true;

            }
            rigidbody.AddForce(transform.forward * ballVelocity * 6100);
            transform.Rotate(0, 12, 0);
        }

        // Cleared after every collision, so only the first contact after a throw runs the block
        // above.
        canUpdate = false;

        // Special cans are matched by name and renamed "can", so each bonus fires once per can;
        // this runs on every collision.
        switch (collidedObj.name)
        {
            case "canXtra":
                ScoreDisplayer.ballsLeftCount += 1;
                messageDisplayer.message = "Added <color=red>Xtra</color> Ball";
                GameController.showAddedBall = true;
                collidedObj.name = "can";
                collidedObj.renderer.material.mainTexture = normalCanTexture;
                var xtraPop = Instantiate(xtraPopUp, c.contacts[0].point, Quaternion.identity) as GameObject;
                xtraPop.transform.Translate(0, 0, -1);
                break;
            case "canExplosive":

                removeTween();
                collidedObj.renderer.enabled = false;
                iTween.ScaleTo(collidedObj, new Vector3(4.4f, 5, 4.5f), 1.9f);
                collidedObj.name = "can";
                collidedObj.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
                iTween.MoveTo(collidedObj,
                          iTween.Hash("position", new Vector3(0, -100, 0), "ignoretimescale", true, "time", 0.3f,
                           "easetype", iTween.EaseType.easeInBack, "islocal", true, "delay", 1.2f));
                Instantiate(exPlosionParticle[Random.Range(0, exPlosionParticle.Length)], c.contacts[0].point, Quaternion.identity);
                // Recorded so that slowTimeAndReset leaves the time scale alone for the next
                // second.
                lastExplosionTime = Time.timeSinceLevelLoad;
                Camera.main.SendMessage("shakeCam", SendMessageOptions.DontRequireReceiver);
                break;
            case "canForce":
                GameController.ForceBallCount += 1;
                messageDisplayer.message = "Added <color=red>Force</color> Ball";
                GameController.showAddedBall = true;
                collidedObj.name = "can";
                collidedObj.renderer.material.mainTexture = normalCanTexture;
                var forcePop = Instantiate(forcePopUp, c.contacts[0].point, Quaternion.identity) as GameObject;
                forcePop.transform.Translate(0, 0, -1);
                break;
        }
    }

    private void lateDestroy()
    {
        ballUsedCount++;
        iTween.MoveTo(cameraTransform.gameObject,
               iTween.Hash("z", -16, "ignoretimescale", true, "time", 0.2f, "easetype", iTween.EaseType.easeInElastic, "delay", 0.9f));

        // Invoke delays use scaled time, so at a scale of 0.4 the replacement comes after about
        // 2.25 real seconds.
        Invoke("CreateNewBall", 0.9f);
    }

    private void CreateNewBall()
    {
        // Guard so one ball spends at most one count and makes at most one copy.
        if (throwCount == 0)
        {
            ScoreDisplayer.ballsLeftCount -= 1;

            // Example: with 1 ball left the count drops to 0, and the game ends instead of a copy
            // being made.
            if (ScoreDisplayer.ballsLeftCount > 0)
            {
                name = "Ball - " + ballUsedCount;

                GameController.SafeInstantiate(gameObject, startPosition, Quaternion.identity);
            }

            else
            {
                GameController.GameEnded = true;
                ScoreDisplayer.ballsLeftCount = 0;
            }
            throwCount += 1;
            removeTween();
            Destroy(gameObject, 1f);


        }
    }

    void OnBecameInvisible()
    {
        // Catches a ball that leaves view after more than two collisions before CreateNewBall has
        // run.
        if (throwCount == 0 && collisionCount > 2)
        {
            CreateNewBall();
            throwCount += 1;
        }
    }

    private void removeTween()
    {
        foreach (var tween in gameObject.GetComponents<iTween>())
        {
            Destroy(tween);
        }
    }

    private IEnumerator slowTimeAndReset()
    {
        if (Time.timeSinceLevelLoad - lastExplosionTime > 1.0f)
        {
            // For a normal ball, about half the time play runs slightly faster; force balls always
            // take the slow-motion branch.
            if (Random.Range(-2f, 2f) > 0f && !ballMoveScript.isForceBall)
            {
                Time.timeScale = 1.4f;

                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                Time.timeScale = slowTimeValue;

                iTween.MoveTo(cameraTransform.gameObject, iTween.Hash("z", -12, "ignoretimescale", true, "time", 0.6f, "easetype", iTween.EaseType.easeInSine));

                // WaitForSeconds uses scaled time, so at 0.4 this lasts 1.25 real seconds before
                // the scale returns to 1.
                yield return new WaitForSeconds(0.5f);

            }
        }
        Time.timeScale = 1;
    }
    void OnDisable()
    {

    }
}
