/*
 * Each physics step, while the static canTarget flag is set, eases this transform toward the
 * target's position minus Ajuste, keeping its z; Player trigger zones and HUDManager turn the flag
 * on and off.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour {
public static bool canTarget;
public float delay;
public GameObject Target;
public Camera _camera;
public Vector2 Ajuste;
public Vector2 Velocity;
public float smoothTime = 0.3F;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (canTarget) {
			float posX = Mathf.SmoothDamp (transform.position.x,Target.transform.position.x  - Ajuste.x, ref Velocity.x, smoothTime);
			float posY = Mathf.SmoothDamp (transform.position.y, Target.transform.position.y - Ajuste.y, ref Velocity.y, smoothTime);
			transform.position = new Vector3(posX,posY, transform.position.z);
		}
	}
}
