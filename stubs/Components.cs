// Stand-in for UnityEngine's components and physics queries: GUIText, Texture, Material, Renderer,
// AudioSource, Rigidbody, Collider, WheelCollider, Physics and Gizmos. No rendering, audio or
// physics simulation: what the simulation would change is a plain setting.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public float drag;
		public Vector3 velocity;
	}

	// A sphere around its object's position; two colliders closer than their radii trigger.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float suspensionDistance = 0.3f;
		public float steerAngle;
		public float rpm;
		public float motorTorque;
		public float sidewaysSlip;

		public bool GetGroundHit(out WheelHit hit)
		{
			Vector3 wheel = transform.TransformPoint(center);
			hit = new WheelHit { point = new Vector3(wheel.x, 0, wheel.z), sidewaysSlip = sidewaysSlip };
			return true;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	// The ground is flat at y = 0.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			float along = direction.y < 0 ? origin.y / -direction.y : -1;
			hitInfo = new RaycastHit { point = origin + direction * along };
			return along >= 0 && along * direction.magnitude <= maxDistance;
		}
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) => Engine.spheres.Add((center, radius));
	}
}
