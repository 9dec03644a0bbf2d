/*
 * Camera that, each physics step unless frozen, eases toward a height above the player or the
 * current CameraPath's height and tracks the player horizontally with an offset. Start puts it on
 * the player, caches the half view size and sets a lowest allowed height from the course deadline.
 */
using UnityEngine;

public class StandardCamera : GameCamera
{
	private int direction;
	public float verticalUpSpeed = 10f;
	public float verticalDownSpeed = 10f;
	public float upMargin = 1f;
	public float downMargin = 1f;
	public float verticalOffset = 0.2f;
	public float horizontalOffset = 0.4f;
	private float deadline;
	
	override public void Start () {
		base.Start();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		thisTransform = transform;
		thisTransform.rotation = Quaternion.AngleAxis(0.0f, Vector3.right);
		thisTransform.position = gameManager.GetPlayer().transform.position;
		height = camera.orthographicSize;
		width = height * camera.aspect;
		
		// Floor for the camera centre: the deadline plus a half-height and 10 more units.
		deadline = gameManager.GetCourse().GetDeadline() + height + 10.0f;
		RenderSettings.ambientLight = Color.white;
	}
	
	private void FixedUpdate () {
		if (IsFreeze()) {
			return;
		}
		Focus();
	}
	
	override public void Focus() {
		
		float vo = gameManager.GetPlayer().transform.position.y + height * verticalOffset;
		float ho = gameManager.GetPlayer().transform.position.x + width * horizontalOffset;
		float nowpos = thisTransform.position.y;

		float destmove = -100f;
		float verticalSpeed = verticalUpSpeed;
		float absmove = 0f;

		CameraPath path = GetCurrentPath();
		if (path != null){
			vo = path.transform.position.y;
			verticalSpeed = path.verticalSpeed;
		}
		
		float margin = 0.8f;
		if  (vo > nowpos) {
			absmove = vo - nowpos;
			margin = upMargin;
			if (path == null) {
				verticalSpeed = verticalUpSpeed;
			}
		} else if(vo < nowpos) {
			absmove = nowpos - vo;
			margin = downMargin;
			if (path == null) {
				verticalSpeed = verticalDownSpeed;
			}
		}
		
		// Close in, the divisor grows as the gap shrinks, slowing the ease: height 6, margin 1,
		// gap 0.5 gives 2 - 0.5 = 1.5; gap 3 gives 1.
		float slowerCoefficient = (absmove > height/3f-margin) ? margin: height / 3f - absmove;
		nowpos += ((vo - nowpos) / slowerCoefficient) * verticalSpeed * Time.fixedDeltaTime;
		float itampos2 = gameManager.GetPlayer().transform.position.y;
		// Then the centre is held within a half-height plus margin of the player, and never below
		// the floor.
		if (nowpos + height + margin < itampos2) {
			nowpos = itampos2 - height - margin;
		}
		if (nowpos - height - margin > itampos2) {
			nowpos = itampos2 + height + margin;
		}
		if (nowpos < deadline) {
			nowpos = deadline;
		}
		// z stays at -100; with X frozen the current x is kept.
		thisTransform.position = new Vector3(IsFreezeX() ? thisTransform.position.x: ho, nowpos, destmove);
	}
}
