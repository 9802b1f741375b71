/*
 * Sets the named animation clip's playback speed once at start.
 */
using UnityEngine;

public class slowAnimationSpeed : MonoBehaviour {

    public string animName;
    public float speed;

    void Start() {
            animation[animName].speed = speed;
    }
}
