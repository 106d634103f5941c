// Stand-in for the Unity engine: only the members that the game's scripts and its start call.
// Nothing is rendered and physics is not rebuilt; Engine (Engine.cs) runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public struct Vector2 {
	public float x;
	public float y;

	public Vector2 (float x, float y){
		this.x = x;
		this.y = y;
	}
}

public struct Vector3 {
	public float x;
	public float y;
	public float z;

	public Vector3 (float x, float y, float z){
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

	public static Vector3 operator + (Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }

	public static float Dot (Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross (Vector3 a, Vector3 b){ return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static float Distance (Vector3 a, Vector3 b){ return (a - b).magnitude; }

	// Degrees between the two directions, 0 when either is zero.
	public static float Angle (Vector3 from, Vector3 to){
		float lengths = from.magnitude * to.magnitude;
		return lengths == 0 ? 0 : (float)(Math.Acos(Math.Clamp(Dot(from, to) / lengths, -1, 1)) * 180 / Math.PI);
	}

	public override string ToString (){ return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})"); }
}

public struct Quaternion {
	public static Quaternion identity;
}

public struct Color {
	public float r;
	public float g;
	public float b;
	public float a;

	public static readonly Color white = new Color(1, 1, 1);
	public static readonly Color yellow = new Color(1, 0.92f, 0.016f);
	public static readonly Color red = new Color(1, 0, 0);
	public static readonly Color black = new Color(0, 0, 0);

	public Color (float r, float g, float b, float a = 1){
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public override string ToString (){ return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
}

public struct Rect {
	public float x;
	public float y;
	public float width;
	public float height;

	public Rect (float x, float y, float width, float height){
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}

public class Object {
	public virtual string name { get; set; }

	// Copies the whole hierarchy into the scene, its root at position (see Engine.Copy).
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation){
		return Engine.Copy((GameObject)original, position);
	}

	// Removes the object and its children from the scene at the end of the frame.
	public static void Destroy (Object obj){
		if (obj != null){
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public static Object[] FindObjectsOfType (Type type){
		return Engine.scene.SelectMany(gameObject => gameObject.components).Where(type.IsInstanceOfType).ToArray<Object>();
	}
}

public class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();

	// An object made while the game plays is in the scene; one made before is a prefab.
	public GameObject (string name){
		this.name = name;
		transform = AddComponent<Transform>();
		if (Application.isPlaying){
			Engine.scene.Add(this);
		}
	}

	public Transform transform { get; private set; }
	public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

	public Component GetComponent (Type type){ return components.FirstOrDefault(type.IsInstanceOfType); }

	public T AddComponent<T> () where T : Component, new(){
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	// The first object of the scene with this exact name, at any depth.
	public static GameObject Find (string name){ return Engine.scene.FirstOrDefault(gameObject => gameObject.name == name); }
}

public class Component : Object {
	internal bool started;

	public GameObject gameObject { get; internal set; }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public HingeJoint hingeJoint { get { return (HingeJoint)GetComponent(typeof(HingeJoint)); } }
	public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }

	public Component GetComponent (Type type){ return gameObject.GetComponent(type); }
}

public class MonoBehaviour : Component {
}

// Positions are in the world; a parent carries its children only when it is copied.
public class Transform : Component {
	internal readonly List<Transform> children = new List<Transform>();
	Transform parentTransform;

	public Vector3 position;
	public Vector3 forward = new Vector3(0, 0, 1);
	public Vector3 up { get { return new Vector3(0, 1, 0); } }

	public Transform parent {
		get { return parentTransform; }
		set {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
	}

	public void  LookAt (Transform target){
		Vector3 toward = target.position - position;
		forward = toward * (1 / toward.magnitude);
	}

	// The descendant at a path of names such as "Arm/Hand", or null.
	public Transform Find (string path){
		Transform found = this;
		foreach (string name in path.Split('/')){
			found = found?.children.FirstOrDefault(child => child.name == name);
		}
		return found;
	}
}

public enum RigidbodyConstraints { None }

public class Rigidbody : Component {
	public float mass = 1;
	public Vector3 velocity;
	public RigidbodyConstraints constraints;

	// Turns the heading about the up axis by torque.y * 0.02 degrees, positive from forward toward +x.
	public void  AddTorque (Vector3 torque){
		double turn = torque.y * 0.02 * Math.PI / 180;
		Vector3 f = transform.forward;
		transform.forward = new Vector3((float)(f.x * Math.Cos(turn) + f.z * Math.Sin(turn)), f.y, (float)(f.z * Math.Cos(turn) - f.x * Math.Sin(turn)));
	}
}

public struct JointMotor {
	public float targetVelocity;
	public float force;
}

// Engine.Frame turns the angle by the motor's targetVelocity each step while its force is above 0.
public class HingeJoint : Component {
	public JointMotor motor;
	public float angle { get; internal set; }
}

public class Collider : Component {
}

public class Collision {
	public Collider collider;
}

public class Material {
	public Color color = Color.white;
}

public class Renderer : Component {
	public Material material = new Material();
}

public class Texture : Object {
}

public enum ScaleMode { StretchToFill }

public class GUITexture : Component {
	public Rect pixelInset;

	public bool HitTest (Vector2 point){
		return point.x >= pixelInset.x && point.x < pixelInset.x + pixelInset.width && point.y >= pixelInset.y && point.y < pixelInset.y + pixelInset.height;
	}
}

// Records each texture drawn in the frame with the colour of the moment, in Engine.drawn.
public static class GUI {
	public static Color color = Color.white;

	public static void  DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect){
		Engine.drawn.Add((image, color));
	}
}

public static class Screen {
	public const int width = 800;
	public const int height = 480;
}

public enum TouchPhase { Began, Stationary, Ended }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public enum KeyCode { Escape }

// Engine.Frame sets the touches of each frame from Engine.finger, and the keys from Engine.keys.
public static class Input {
	public static Touch[] touches = new Touch[0];
	public static int touchCount { get { return touches.Length; } }

	// Like the engine, an index past the touches of the frame throws.
	public static Touch GetTouch (int index){ return touches[index]; }
	public static bool GetKey (KeyCode key){ return Engine.keys.Contains(key); }
}

public class AudioSource : Component {
	public bool isPlaying { get; private set; }

	public void  Play (){ isPlaying = true; }
	public void  Stop (){ isPlaying = false; }
}

public static class Application {
	public static bool isPlaying;

	public static void  Quit (){ Engine.quit = true; }
}

public static class Time {
	public static float realtimeSinceStartup { get { return Engine.frames * 0.02f; } }
}

public static class Random {
	static System.Random numbers = new System.Random();

	public static int seed { set { numbers = new System.Random(value); } }

	// From min up to max, leaving max out.
	public static int Range (int min, int max){ return numbers.Next(min, max); }
}

}
