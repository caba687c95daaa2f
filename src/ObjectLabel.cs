/*
 * Drives an off-screen indicator for a target. While the linked enemy is alive, each Update calls
 * DrawIndicator, which projects the target into viewport space. The icon is hidden while the
 * target is on screen; otherwise it is shown and pinned inside a border near the screen edge.
 * Start must resolve the camera and the icon before Update uses them.
 */
using UnityEngine;

public class ObjectLabel : MonoBehaviour 
{
	public Transform target;
	public Vector3 offset = Vector3.up;
	public bool clampToScreen = false;
	public float clampBorderSize = 0.05f;
	public bool useMainCamera = true;
	public Camera cameraToUse;
	Camera cam;
	Transform thisTransform;
	Transform camTransform;
	public GUITexture icon;
	public bool visible = false;
	private Vector3 v3Pos;
	public EnemyHealth enemyHealth;

	void Start () 
	{
		thisTransform = transform;
		
		if(useMainCamera)
			cam = Camera.main;
		else
			cam = cameraToUse;
		
		camTransform = cam.transform;
		icon = GetComponent<GUITexture>();
	}

	public void DrawIndicator()
	{
		// Viewport coordinates run from 0 to 1 across the view, so both axes in range counts as on
		// screen; depth is not checked.
		v3Pos = cam.WorldToViewportPoint(target.position);

		if(v3Pos.x >= 0.0f && v3Pos.x <= 1.0f &&
		   v3Pos.y >= 0.0f && v3Pos.y <= 1.0f)
		{
			visible = true;
			icon.enabled = false;
		}
		else
		{
			visible = false;
			icon.enabled = true;

			Vector3 pos = camTransform.InverseTransformPoint(target.position);
			// Forcing the camera-space z to at least 1 puts a target behind the camera in front of
			// it, so the projection keeps the target's side instead of mirroring it.
			pos.z = Mathf.Max(pos.z, 1.0f);
			
			thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(pos + offset));
			
			// For example, with a border of 0.05 an x of 1.3 clamps to 0.95 and an x of -0.2 to
			// 0.05; z is kept as it is.
			thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f - clampBorderSize),
			                                     Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f - clampBorderSize), thisTransform.position.z);
		}
	}
	void Update () 
	{
		if(!enemyHealth.isDead)
		{
			DrawIndicator();
		}
	}
}
