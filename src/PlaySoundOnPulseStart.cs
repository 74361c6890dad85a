using UnityEngine;

/// <summary>
/// Plays the AudioSource on its object when its planet receives a pulse.
/// </summary>
public class PlaySoundOnPulseStart : MonoBehaviour {
	public void ReceivePulse() {
		audio.Play();
	}
}
