/*
 * Animates one bone's rotation from keyed angles, kept in frames as flat time-and-angle pairs.
 * Apply moves the bone toward its setup rotation plus the keyed angle, taking the shorter way
 * round, scaled by alpha for blending.
 */
namespace Spine {
	public class RotateTimeline : CurveTimeline {
		protected const int PREV_FRAME_TIME = -2;
		protected const int FRAME_VALUE = 1;

		internal int boneIndex;
		internal float[] frames;

		public int BoneIndex { get { return boneIndex; } set { boneIndex = value; } }
		public float[] Frames { get { return frames; } set { frames = value; } }

		public RotateTimeline (int frameCount)
			: base(frameCount) {
			// Two floats per key: 3 keys take 6 slots, with time at even indices and angle right
			// after.
			frames = new float[frameCount << 1];
		}

		/** Sets the time and angle of the specified keyframe. */
		public void SetFrame (int frameIndex, float time, float angle) {
			frameIndex <<= 1;
			frames[frameIndex] = time;
			frames[frameIndex + FRAME_VALUE] = angle;
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
			if (time < frames[0]) return; // Time is before the first frame.

			Bone bone = skeleton.bones.Items[boneIndex];

			if (time >= frames[frames.Length - 2]) { // Time is after the last frame.
				float amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
				while (amount > 180)
					amount -= 360;
				while (amount < -180) amount += 360;
				bone.rotation += amount * alpha;
				return;
			}

			// Interpolate between the last frame and the current frame.
			int frameIndex = Animation.binarySearch(frames, time, 2);
			float lastFrameValue = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			// With the previous key at 0 s and the next at 1 s, time 0.25 gives 1 - (0.25 - 1) /
			// (0 - 1) = 0.25, which is then clamped and shaped by the previous key's curve.
			float percent = 1 - (time - frameTime) / (frames[frameIndex + PREV_FRAME_TIME] - frameTime);
			percent = GetCurvePercent((frameIndex >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			// Keys at 170 and -170 give -340, which wraps to 20, so the bone turns through 180
			// rather than back the long way.
			float amount2 = frames[frameIndex + FRAME_VALUE] - lastFrameValue;

			while (amount2 > 180) amount2 -= 360;
			while (amount2 < -180) amount2 += 360;

			amount2 = bone.data.rotation + (lastFrameValue + amount2 * percent) - bone.rotation;

			while (amount2 > 180) amount2 -= 360;
			while (amount2 < -180) amount2 += 360;
			bone.rotation += amount2 * alpha;
		}
	}
}
