// Stand-in for DOTween (a tweening add-on): DOJump only. The jump is a component on its target, so
// it stops when the target is destroyed or inactive.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>Moves target to endValue over duration seconds in numJumps arcs jumpPower high.</summary>
		public static void DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
		{
			JumpTween jump = target.gameObject.AddComponent<JumpTween>();
			jump.end = endValue;
			jump.power = jumpPower;
			jump.jumps = numJumps;
			jump.duration = duration;
		}
	}

	public class JumpTween : MonoBehaviour
	{
		internal Vector3 end;
		internal float power;
		internal int jumps;
		internal float duration;
		Vector3 start;
		float elapsed = -1;

		void Update()
		{
			if (elapsed < 0) {
				start = transform.position;
				elapsed = 0;
			}
			elapsed += Time.deltaTime;
			float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
			float arc = power * (float)System.Math.Abs(System.Math.Sin(System.Math.PI * jumps * t));
			transform.position = Vector3.Lerp(start, end, t) + new Vector3(0, arc, 0);
			if (t >= 1) {
				transform.position = end;
				Destroy(this);
				enabled = false;
			}
		}
	}
}
