/*
 * Records each star's scale and shrinks it to zero when enabled. ShowStars then grows the first
 * one to three stars back to their recorded scales, one after another. originalScale needs at
 * least as many entries as starObjs.
 */
using UnityEngine;

public class starDisplayController : MonoBehaviour {

    public GameObject[] starObjs;
	public Vector3[] originalScale;
    public GameObject ButtonGroup;
    
    void OnEnable() {

        int i = 0;

        foreach (GameObject item in starObjs) {

            // The scale is stored before zeroing it, so ShowStars has a target to grow back to.
            originalScale[i] = item.transform.localScale;
            i++;
            item.transform.localScale = Vector3.zero;
        }
    }

    void Start() {
    }

    public void ShowStars(int starsCount) {

        // A count of zero or less matches no case and shows nothing, and anything above three
        // shows three.
        starsCount = Mathf.Clamp(starsCount, 0, 3);

        switch (starsCount) {
            case 1: {
                iTween.ScaleTo(starObjs[0], iTween.Hash("scale", originalScale[0], "time", .5f, "easetype", iTween.EaseType.easeInOutBack, "delay", .0f));
                }
                break;

            case 2: {
                iTween.ScaleTo(starObjs[0], iTween.Hash("scale", originalScale[0],"time",.4f,"easetype",iTween.EaseType.easeInOutBack,"delay",.0f));
                iTween.ScaleTo(starObjs[1], iTween.Hash("scale", originalScale[1], "time", .5f, "easetype", iTween.EaseType.easeInOutBack, "delay", .5f));
                }
                break;

            case 3: {
                // Each star starts after the one before it has finished: the first ends at 0.7s,
                // the second runs to 1.2s, and the third starts at 1.5s.
                iTween.ScaleTo(starObjs[0], iTween.Hash("scale", originalScale[0],"time",.7f,"easetype",iTween.EaseType.easeInOutBack,"delay",.0f));
                iTween.ScaleTo(starObjs[1], iTween.Hash("scale", originalScale[1], "time", .5f, "easetype", iTween.EaseType.easeInOutBack, "delay", 0.7f));
                iTween.ScaleTo(starObjs[2], iTween.Hash("scale", originalScale[2], "time", .6f, "easetype", iTween.EaseType.easeInOutBack, "delay", 1.5f));
                }
                break;

           
        }
    }
}
