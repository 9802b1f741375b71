using UnityEngine;

public class ScrollingUVs : MonoBehaviour
{
	//simple uv anims(uvanims) for material

	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	
	void LateUpdate() 
	{
		// The offset keeps growing while the renderer is disabled, so the scroll resumes at the
		// elapsed position; rate is texture units per second.
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		if(GetComponent<Renderer>().enabled)
		{
			GetComponent<Renderer>().materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
		}
	}
}
