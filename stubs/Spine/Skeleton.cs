// Stand-in for the pieces of the Spine runtime that RotateTimeline uses: ExposedList, Skeleton,
// Bone, BoneData, Event, Animation.binarySearch and CurveTimeline. Written from RotateTimeline's
// calls, not Spine's own code: only rotation is kept, and every frame is linear.
namespace Spine {
	public class ExposedList<T> {
		public T[] Items = new T[0];
		public int Count;

		public void Add(T item) {
			if(Count == Items.Length) System.Array.Resize(ref Items, Count * 2 + 1);
			Items[Count++] = item;
		}
	}

	public class BoneData {
		internal float rotation;

		public BoneData(float rotation) {
			this.rotation = rotation;
		}

		public float Rotation { get { return rotation; } set { rotation = value; } }
	}

	public class Bone {
		internal BoneData data;
		internal float rotation;

		/// <summary>
		/// A new bone stands in its setup rotation.
		/// </summary>
		public Bone(BoneData data) {
			this.data = data;
			rotation = data.rotation;
		}

		public float Rotation { get { return rotation; } set { rotation = value; } }
	}

	public class Skeleton {
		internal ExposedList<Bone> bones = new ExposedList<Bone>();

		public ExposedList<Bone> Bones { get { return bones; } }
	}

	public class Event {
	}

	public class Animation {
		/// <summary>
		/// The index (a multiple of step) of the first frame whose time is after target.
		/// </summary>
		internal static int binarySearch(float[] values, float target, int step) {
			int nLow = 0, nHigh = values.Length / step - 1;
			while(nLow < nHigh) {
				int nMid = (nLow + nHigh) / 2;
				if(values[nMid * step] > target) nHigh = nMid;
				else nLow = nMid + 1;
			}
			return nLow * step;
		}
	}

	public abstract class CurveTimeline {
		public CurveTimeline(int frameCount) {
		}

		/// <summary>
		/// Nothing in the project sets a curve, so every frame is linear.
		/// </summary>
		public float GetCurvePercent(int frameIndex, float percent) {
			return percent;
		}

		public abstract void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha);
	}
}
