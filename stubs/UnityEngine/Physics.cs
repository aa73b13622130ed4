// Stand-in for the Unity engine's camera and physics: an orthographic camera looking along +z,
// raycasts, and a plain box model of rigidbodies and colliders as ../shared/engine.md gives it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Starts at 6.4, while a new Unity camera starts at 5.
		/// </summary>
		public float orthographicSize = 6.4f;

		// The enabled camera on an active object tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects.ToArray())
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.activeInHierarchy && go.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		private float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 at = transform.position;
			return new Vector3((point.x / Screen.width * 2f - 1f) * HalfWidth + at.x, (point.y / Screen.height * 2f - 1f) * orthographicSize + at.y, at.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 at = transform.position;
			return new Vector3(((point.x - at.x) / HalfWidth + 1f) / 2f * Screen.width, ((point.y - at.y) / orthographicSize + 1f) / 2f * Screen.height, point.z - at.z);
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(point.x, point.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public enum ForceMode
	{
		Force
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag;
		private Vector3 force;

		public void AddForce(float x, float y, float z)
		{
			force = force + new Vector3(x, y, z);
		}

		public void AddForce(Vector3 added, ForceMode mode)
		{
			force = force + added;
		}

		internal void Move(float dt)
		{
			// No gravity is added, unlike Unity, where useGravity starts on.
			velocity = velocity + force / mass * dt;
			force = Vector3.zero;
			velocity = velocity * Math.Max(0f, 1f - drag * dt);
			// The spin only decays and never turns the transform, while Unity rotates the body by
			// it.
			angularVelocity = angularVelocity * Math.Max(0f, 1f - angularDrag * dt);
			transform.position = transform.position + velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		// Half the box: size times lossy scale, halved
		internal Vector3 Half
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector3(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f, Math.Abs(size.z * s.z) / 2f);
			}
		}
	}

	public class BoxCollider : Collider
	{
	}

	// Takes the same box as a BoxCollider
	public class CapsuleCollider : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		private const float contactOffset = 0.01f;

		private static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is Collider && ((Collider)c).enabled)
						{
							found.Add((Collider)c);
						}
					}
				}
			}
			return found;
		}

		// The nearest enabled collider along the ray whose box holds the ray's x and y
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (Collider c in Colliders())
			{
				Vector3 at = c.transform.position;
				Vector3 half = c.Half;
				float along = at.z - ray.origin.z;
				// The ray's direction is not read and a box behind the origin also counts, while
				// Unity follows the direction and hits only ahead.
				if (Math.Abs(ray.origin.x - at.x) <= half.x && Math.Abs(ray.origin.y - at.y) <= half.y && along <= distance
					&& (hit.collider == null || at.z < hit.collider.transform.position.z))
				{
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && go.activeInHierarchy)
				{
					body.Move(dt);
				}
			}
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					Rigidbody bodyA = a.GetComponent<Rigidbody>();
					Rigidbody bodyB = b.GetComponent<Rigidbody>();
					// Two colliders without a rigidbody still meet here if one is a trigger, while
					// Unity needs a rigidbody on one side.
					if (a.gameObject == b.gameObject || (bodyA == null && bodyB == null && !a.isTrigger && !b.isTrigger))
					{
						continue;
					}
					Vector3 d = a.transform.position - b.transform.position;
					float overlapX = a.Half.x + b.Half.x - Math.Abs(d.x);
					float overlapY = a.Half.y + b.Half.y - Math.Abs(d.y);
					// Boxes closer than the contact offset still touch, so a resting contact lasts
					if (overlapX < -contactOffset || overlapY < -contactOffset || a.IsDead || b.IsDead)
					{
						continue;
					}
					touching.Add((a, b));
					bool started = !contacts.Contains((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (started)
						{
							Engine.Send(a.gameObject, "OnTriggerEnter", b, true);
							Engine.Send(b.gameObject, "OnTriggerEnter", a, true);
						}
						continue;
					}
					if (overlapX > 0 && overlapY > 0)
					{
						if (overlapX < overlapY)
						{
							Resolve(bodyA, bodyB, new Vector3(d.x < 0 ? -overlapX : overlapX, 0, 0));
						}
						else
						{
							Resolve(bodyA, bodyB, new Vector3(0, d.y < 0 ? -overlapY : overlapY, 0));
						}
					}
					string message = started ? "OnCollisionEnter" : "OnCollisionStay";
					Engine.Send(a.gameObject, message, new Collision { gameObject = b.gameObject }, true);
					Engine.Send(b.gameObject, message, new Collision { gameObject = a.gameObject }, true);
				}
			}
			// Pairs that stop touching get no OnTriggerExit or OnCollisionExit, and triggers get
			// no OnTriggerStay, all of which Unity sends.
			contacts = touching;
		}

		// Pushes the bodies apart by push (from b to a) and turns back or exchanges their velocity
		// on that axis
		private static void Resolve(Rigidbody a, Rigidbody b, Vector3 push)
		{
			Vector3 axis = push / Vector3.Distance(push, Vector3.zero);
			float va = a == null ? 0 : Dot(a.velocity, axis);
			float vb = b == null ? 0 : Dot(b.velocity, axis);
			if (a != null && b != null)
			{
				a.transform.position = a.transform.position + push / 2f;
				b.transform.position = b.transform.position - push / 2f;
				if (va - vb < 0)
				{
					float total = a.mass + b.mass;
					a.velocity = a.velocity + axis * (((a.mass - b.mass) * va + 2 * b.mass * vb) / total - va);
					b.velocity = b.velocity + axis * (((b.mass - a.mass) * vb + 2 * a.mass * va) / total - vb);
				}
			}
			else if (a != null)
			{
				a.transform.position = a.transform.position + push;
				if (va < 0)
				{
					a.velocity = a.velocity - axis * (2 * va);
				}
			}
			else
			{
				b.transform.position = b.transform.position - push;
				if (vb > 0)
				{
					b.velocity = b.velocity - axis * (2 * vb);
				}
			}
		}

		private static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}
}
