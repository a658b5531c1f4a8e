// Stand-in for SmoothMoves' BoneAnimation (the 2D bone animation plug-in, not to be had here): it
// keeps the clip it plays and its mesh colour, so a run can read them; nothing is drawn.
using UnityEngine;

namespace SmoothMoves {
	public class BoneAnimation : MonoBehaviour {
		public WrapMode wrapMode;
		public bool updateColors;
		/// <summary>The clip playing, or null when stopped.</summary>
		public string playing;
		public Color meshColor = new Color(1, 1, 1, 1);

		public void Play() { playing = "default"; }

		public void Play(string clip) { playing = clip; }

		public void Stop() { playing = null; }

		/// <summary>Takes effect only while updateColors is on.</summary>
		public void SetMeshColor(Color color) {
			if (updateColors) meshColor = color;
		}
	}
}
