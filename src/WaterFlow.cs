/*
 * Scrolls a material's texture each frame to animate flowing water.
 */
using UnityEngine;

//UV Animation (Water Flow)
public class WaterFlow : MonoBehaviour {
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	Vector2 uvOffset = Vector2.zero;

	void LateUpdate() {
		// The offset grows by the rate each second: (1,0) over 0.5 s adds (0.5,0), even while the
		// renderer is disabled.
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		if (renderer.enabled){
			renderer.materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
		}
	}
}
