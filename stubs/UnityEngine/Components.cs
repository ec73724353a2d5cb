// Stand-in for the Unity engine's physics, effects and UI components: plain state, as the game's
// scripts set and read it. Nothing is simulated or drawn; sprites are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		/// <summary>A force over one fixed step of the frame clock.</summary>
		public void AddForce(Vector3 force)
		{
			velocity += force / mass * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
	}

	public struct SoftJointLimit
	{
		public float limit, bounciness, contactDistance;
	}

	public struct SoftJointLimitSpring
	{
		public float spring, damper;
	}

	public class CharacterJoint : Component
	{
		public Vector3 anchor;
		public SoftJointLimitSpring twistLimitSpring, swingLimitSpring;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
		public float projectionAngle, breakForce, breakTorque;
		public bool enableCollision, enablePreprocessing;
		public Rigidbody connectedBody;
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float v;
			return floats.TryGetValue(name, out v) ? v : 0;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class EllipsoidParticleEmitter : Component
	{
		public bool emit;
	}

	/// <summary>A blank placeholder: the art is not part of this code.</summary>
	public class Sprite : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Component
	{
		/// <summary>The button's own Image.</summary>
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Slider : Component
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The scripts name this namespace and call nothing in it; scenes load through Application.</summary>
	public static class SceneManager
	{
	}
}
