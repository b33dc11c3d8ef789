// Stand-in for UnityEngine.AudioSource: nothing is heard; playing prints "[audio] play NAME".
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null)
				return;
			// Stays true until Stop; Unity clears it when a clip that does not loop ends.
			isPlaying = true;
			Debug.Log("[audio] play " + clip.name);
		}

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				Debug.Log("[audio] play " + clip.name);
		}
	}
}
