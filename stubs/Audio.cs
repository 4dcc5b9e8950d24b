// Stand-in for the Unity engine, to run the game's scripts here: audio clips and sources keep their
// state; nothing is heard.
using System;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Test surface: a clip as a scene holds it.
		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }

		// The length comes from the header: the data chunk's size over the bytes per second.
		internal static AudioClip FromWav (string name, byte[] b)
		{
			int byteRate = 0;
			for (int i = 12; i + 8 <= b.Length;) {
				string id = Encoding.ASCII.GetString (b, i, 4);
				int size = BitConverter.ToInt32 (b, i + 4);
				if (id == "fmt ")
					byteRate = BitConverter.ToInt32 (b, i + 16);
				else if (id == "data" && byteRate > 0)
					return new AudioClip (name, (float)size / byteRate);
				i += 8 + size + (size & 1);
			}
			return null;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;

		public bool isPlaying {
			get { return playing && clip != null && Time.time - startedAt < clip.length; }
		}

		public void Play ()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop ()
		{
			playing = false;
		}

		public void Pause ()
		{
			playing = false;
		}
	}

	public class AudioListener : Behaviour
	{
	}
}
