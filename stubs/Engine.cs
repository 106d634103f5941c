// Stand-in for the Unity engine's player loop: the host (the start, or a test) loads the scene,
// sets the device's input, reports contacts and runs frames through this class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public static readonly List<GameObject> scene = new List<GameObject>();
	public static readonly List<(Texture texture, Color color)> drawn = new List<(Texture, Color)>();
	// Keys held during the next frame.
	public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
	// Where a finger is down, in pixels from the bottom-left corner; null once it lifts.
	public static Vector2? finger;
	// Set by Application.Quit: the host stops running frames.
	public static bool quit;
	internal static int frames;
	internal static readonly List<GameObject> destroyed = new List<GameObject>();
	static bool fingerDown;

	// Empties the scene and the input, and starts the clock again at 0.
	public static void  Reset (){
		scene.Clear();
		drawn.Clear();
		keys.Clear();
		destroyed.Clear();
		finger = null;
		fingerDown = false;
		Input.touches = new Touch[0];
		quit = false;
		frames = 0;
		Application.isPlaying = false;
		GUI.color = Color.white;
	}

	// One frame of 0.02 s: Start for the new scripts, FixedUpdate, the physics step, Update, OnGUI,
	// then the frame's destroys.
	public static void  Frame (){
		if (finger != null){
			Input.touches = new Touch[] { new Touch { position = finger.Value, phase = fingerDown ? TouchPhase.Stationary : TouchPhase.Began } };
		}
		else if (fingerDown){
			Input.touches[0].phase = TouchPhase.Ended;
		}
		else {
			Input.touches = new Touch[0];
		}
		fingerDown = finger != null;

		Object[] scripts = Object.FindObjectsOfType(typeof(MonoBehaviour));
		foreach (Component script in scripts){
			if (!script.started){
				script.started = true;
				Send(script, "Start");
			}
		}
		Send(scripts, "FixedUpdate");
		foreach (HingeJoint hinge in Object.FindObjectsOfType(typeof(HingeJoint))){
			if (hinge.motor.force > 0){
				hinge.angle += hinge.motor.targetVelocity * 0.02f;
			}
		}
		Send(scripts, "Update");
		drawn.Clear();
		Send(scripts, "OnGUI");

		foreach (GameObject gameObject in destroyed){
			Remove(gameObject);
		}
		destroyed.Clear();
		keys.Clear();
		frames++;
	}

	// The physics reports that other struck body: other moves at speed unless it has no rigidbody,
	// such as the floor, and the scripts of both are told, each seeing the other as collision.collider.
	public static void  Contact (GameObject body, GameObject other, float speed){
		if (other.rigidbody != null){
			other.rigidbody.velocity = other.transform.forward * speed;
		}
		Collide(body, other);
		Collide(other, body);
	}

	static void  Collide (GameObject gameObject, GameObject other){
		Collision collision = new Collision { collider = new Collider { gameObject = other } };
		foreach (Component script in gameObject.components.ToArray()){
			Send(script, "OnCollisionEnter", collision);
		}
	}

	// Scripts declare their messages as plain public methods, so they are found by name.
	static void  Send (Object[] scripts, string message){
		foreach (Component script in scripts){
			Send(script, message);
		}
	}

	static void  Send (Component script, string message, params object[] args){
		script.GetType().GetMethod(message)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	static void  Remove (GameObject gameObject){
		scene.Remove(gameObject);
		foreach (Transform child in gameObject.transform.children){
			Remove(child.gameObject);
		}
	}

	// Copies the hierarchy with every component, its root named "<name>(Clone)" at position. A
	// copied field that points into the original hierarchy points to the copy's counterpart, and
	// each renderer gets its own material.
	internal static GameObject Copy (GameObject original, Vector3 position){
		Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		GameObject root = Clone(original, null, position - original.transform.position, copies);
		root.name = original.name + "(Clone)";
		foreach (KeyValuePair<object, object> pair in copies){
			if (pair.Key is Component && !(pair.Key is Transform)){
				for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType){
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
						object value = field.GetValue(pair.Key);
						if (value is Material material){
							value = new Material { color = material.color };
						}
						else if (value != null && copies.TryGetValue(value, out object copy)){
							value = copy;
						}
						field.SetValue(pair.Value, value);
					}
				}
			}
		}
		return root;
	}

	static GameObject Clone (GameObject original, Transform parent, Vector3 shift, Dictionary<object, object> copies){
		GameObject copy = new GameObject(original.name);
		copy.transform.parent = parent;
		copy.transform.position = original.transform.position + shift;
		copy.transform.forward = original.transform.forward;
		copies[original] = copy;
		copies[original.transform] = copy.transform;
		foreach (Component component in original.components){
			if (!(component is Transform)){
				Component made = (Component)Activator.CreateInstance(component.GetType());
				made.gameObject = copy;
				copy.components.Add(made);
				copies[component] = made;
			}
		}
		foreach (Transform child in original.transform.children){
			Clone(child.gameObject, copy.transform, shift, copies);
		}
		return copy;
	}
}

}
