// Stand-in for the Unity engine's physics: nothing moves by itself, and the one surface is flat ground at y = 0.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			var d = direction.normalized;
			if (origin.y < 0 || d.y >= 0 || origin.y / -d.y > distance)
				return false;
			hit.point = origin + d * (origin.y / -d.y);
			hit.normal = Vector3.up;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, velocity, force;
		public bool freezeRotation;
		public float drag;

		/// <summary>Adds to the total force, which nothing applies.</summary>
		public void AddForceAtPosition(Vector3 f, Vector3 position) => force = force + f;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	/// <summary>rpm and sidewaysSlip stay as set; the wheel touches the ground within radius + suspensionDistance below its centre.</summary>
	public class WheelCollider : Component
	{
		public Vector3 center;
		public float radius = 0.4f, suspensionDistance = 0.3f, rpm, steerAngle, motorTorque, sidewaysSlip;

		public bool GetGroundHit(out WheelHit hit)
		{
			var c = transform.TransformPoint(center);
			hit = new WheelHit();
			if (c.y < 0 || c.y > radius + suspensionDistance)
				return false;
			hit.point = new Vector3(c.x, 0, c.z);
			hit.sidewaysSlip = sidewaysSlip;
			return true;
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}
}
