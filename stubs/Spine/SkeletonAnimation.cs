// Stand-in for the Spine runtime's SkeletonAnimation component and its AnimationState. Not a
// renderer: it keeps the animation name and each track's queue, and draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	public class AnimationState {
		Dictionary<int, List<string>> m_dicTrack = new Dictionary<int, List<string>>();

		public void ClearTrack(int trackIndex) {
			m_dicTrack.Remove(trackIndex);
		}

		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay) {
			if(!m_dicTrack.ContainsKey(trackIndex)) m_dicTrack[trackIndex] = new List<string>();
			m_dicTrack[trackIndex].Add(animationName);
		}

		/// <summary>
		/// The queue of a track, in the order it was added.
		/// </summary>
		public List<string> GetQueue(int trackIndex) {
			return m_dicTrack.ContainsKey(trackIndex) ? m_dicTrack[trackIndex] : new List<string>();
		}
	}

	public class SkeletonAnimation : MonoBehaviour {
		public string AnimationName;
		public AnimationState state = new AnimationState();
	}
}
