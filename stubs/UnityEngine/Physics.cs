// Stand-in for the Unity engine: bodies and colliders in 2D. Engine.cs moves them and sends the
// contact messages (a plain step, no physics engine).
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>Degrees per second; counter-clockwise is positive.</summary>
		public float angularVelocity, angularDrag;
		internal Vector2 force;
		internal float torque;

		public void AddForce(Vector2 force)
		{
			this.force += force;
		}

		public void AddTorque(float torque)
		{
			this.torque += torque;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		/// <summary>The closest point of the collider's outline to a point; inside tells if the point is within it.</summary>
		internal abstract Vector2 Closest(Vector2 point, out bool inside);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 Closest(Vector2 point, out bool inside)
		{
			Vector2 centre = transform.position;
			inside = (point - centre).magnitude < radius;
			return centre + (point - centre).normalized * radius;
		}
	}

	/// <summary>Offset and size in world units, turned by the object's z angle.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Closest(Vector2 point, out bool inside)
		{
			float angle = transform.eulerAngles.z;
			Vector2 centre = transform.position + Engine.Turn(offset, angle);
			Vector2 local = Engine.Turn(point - centre, -angle);
			Vector2 half = size / 2;
			inside = Mathf.Abs(local.x) < half.x && Mathf.Abs(local.y) < half.y;
			if (!inside)
				local = new Vector2(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y));
			else if (half.x - Mathf.Abs(local.x) < half.y - Mathf.Abs(local.y))
				local.x = half.x * Mathf.Sign(local.x);
			else
				local.y = half.y * Mathf.Sign(local.y);
			return centre + (Vector2)Engine.Turn(local, angle);
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
		public Transform transform => gameObject.transform;
	}
}
