using UnityEngine;

//  This stops objects destroying when a new level is loaded
public class DontDestroy : MonoBehaviour
{

 
    // Use this for initialization
    public static bool isExits = false;
    void Start()
    {
        // The static flag outlives scene loads, so any later copy destroys itself.
        if (isExits)
            Destroy(gameObject);
        isExits = true;
        DontDestroyOnLoad(gameObject);
    }


}
