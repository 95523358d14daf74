// Stand-in for Unity's Animator (Mecanim) and legacy Animation: parameters are kept, and the
// current state's normalized time runs with game time over stateLength seconds (no clips here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float normalizedTime;
		public float length;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public int stateHash;
		public float normalizedTime;
		public float stateLength = 1f;
		public Dictionary<int, float> parameters = new Dictionary<int, float>();
		float stamp = float.NaN;

		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int i = 0; i < 8; i++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			return (int)~crc;
		}

		/// <summary>
		/// layerIndex is ignored, so every layer reports the single state kept here.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Advance(0f);
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.nameHash = stateHash;
			info.normalizedTime = normalizedTime;
			info.length = stateLength;
			return info;
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			stateHash = stateNameHash;
			this.normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			stamp = Time.time;
		}

		public void Update(float deltaTime)
		{
			Advance(deltaTime);
		}

		void Advance(float deltaTime)
		{
			float now = Time.time;
			float elapsed = deltaTime;
			if (!float.IsNaN(stamp) && isActiveAndEnabled)
			{
				elapsed += Mathf.Max(0f, now - stamp);
			}
			stamp = now;
			if (stateLength > 0f)
			{
				normalizedTime += elapsed * speed / stateLength;
			}
		}

		/// <summary>
		/// Any id is accepted and stored here, while Unity logs a warning when the controller has
		/// no parameter with that name.
		/// </summary>
		public void SetFloat(int id, float value) { parameters[id] = value; }
		public void SetBool(int id, bool value) { parameters[id] = value ? 1f : 0f; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		/// <summary>
		/// The trigger stays at 1 here, because no transition consumes it, while Unity clears a
		/// trigger once a transition uses it.
		/// </summary>
		public void SetTrigger(int id) { parameters[id] = 1f; }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat(id);
			SetFloat(id, dampTime > 0f ? current + (value - current) * Mathf.Clamp01(deltaTime / dampTime) : value);
		}

		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			SetFloat(StringToHash(name), value, dampTime, deltaTime);
		}

		public float GetFloat(int id)
		{
			float value;
			return parameters.TryGetValue(id, out value) ? value : 0f;
		}

		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float normalizedTime;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();

		AnimationState State(AnimationClip c)
		{
			AnimationState state = states.Find(s => s.clip == c);
			if (state == null)
			{
				state = new AnimationState();
				state.clip = c;
				states.Add(state);
			}
			return state;
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			State(clip);
			return true;
		}

		public IEnumerator GetEnumerator()
		{
			if (clip != null)
			{
				State(clip);
			}
			return states.GetEnumerator();
		}
	}
}
