// Stand-in for Unity's Camera (engine not available here): projection over the full 960×640 screen, looking along the transform's forward.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;

		// The first enabled Camera on an active scene object tagged MainCamera, or null.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.SceneObjects)
				{
					if (go == null || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// Half the screen height in world units at distance z in front of the camera.
		float HalfHeight(float z)
		{
			return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		// Screen pixels (z = distance in front of the camera) to a world point.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float half = Screen.height * 0.5f;
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x - Screen.width * 0.5f) / half * h, (position.y - half) / half * h, position.z);
			return transform.position + transform.rotation * local;
		}

		// A world point to screen pixels, z = distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half = Screen.height * 0.5f;
			float h = HalfHeight(local.z);
			if (Math.Abs(h) < 1e-12f) return new Vector3(Screen.width * 0.5f, half, local.z);
			return new Vector3(local.x / h * half + Screen.width * 0.5f, local.y / h * half + half, local.z);
		}

		// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.rotation * Vector3.forward : origin - transform.position;
			return new Ray(origin, direction);
		}
	}
}
