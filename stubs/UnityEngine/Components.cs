// Stand-in for the engine's plain components (UnityEngine: Collider/BoxCollider trigger boxes, Animation with
// named clip states, AudioSource/AudioClip/AudioListener that record what plays).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
	public enum QueueMode { CompleteOthers, PlayNow }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal bool Overlaps(Collider o)
		{
			Vector3 a = transform.position, b = o.transform.position, sa = Scaled(), sb = o.Scaled();
			// Boxes here ignore rotation and any centre offset, unlike Unity's BoxCollider, which
			// turns with its transform.
			return Math.Abs(a.x - b.x) * 2 < sa.x + sb.x && Math.Abs(a.y - b.y) * 2 < sa.y + sb.y && Math.Abs(a.z - b.z) * 2 < sa.z + sb.z;
		}
		Vector3 Scaled() { Vector3 s = transform.localScale; return new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z)); }
	}

	public class BoxCollider : Collider { }

	public class AnimationState
	{
		public string name { get; internal set; }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		public float speed { get; set; } = 1;
		public bool enabled { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public WrapMode wrapMode { get; set; }
		public void AddClip(string name) { if (this[name] is null) states.Add(new AnimationState { name = name }); }
		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
		public bool isPlaying => states.Any(s => s.enabled);
		public bool Play() => states.Count > 0 && Play(states[0].name);
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s is null) return false;
			foreach (AnimationState o in states) if (o.layer == s.layer) o.enabled = false;
			s.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
		/// <summary>
		/// Switches at once with no blend, unlike Unity's CrossFade, which fades over time.
		/// </summary>
		public void CrossFade(string animation) => Play(animation);
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return this[animation]; }
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
		internal override Component Clone()
		{
			var a = (Animation)base.Clone();
			a.states = states.Select(s => new AnimationState { name = s.name, wrapMode = s.wrapMode, layer = s.layer, speed = s.speed }).ToList();
			return a;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		float until = -1;
		public float volume { get; set; } = 1;
		public AudioClip clip { get; set; }
		public bool isPlaying => Time.time < until;
		public void Play() { until = Time.time + (clip?.length ?? 1); Engine.SoundsPlayed.Add(clip?.name ?? name); }
		public void Stop() => until = -1;
		/// <summary>
		/// Pause ends playback like Stop in this stub, whereas Unity keeps the position so playback
		/// can resume.
		/// </summary>
		public void Pause() => until = -1;
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}
}
