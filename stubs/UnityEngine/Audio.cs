// Stand-in for the Unity engine: AudioClip, AudioSource, FFTWindow. No part of the game.
using System;

namespace UnityEngine
{
	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	public class AudioClip : Object
	{
		// Interleaved samples in -1..1; null for a silent clip.
		float[] data;

		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		/// <summary>
		/// The _3D and stream arguments are ignored in this stub; Unity uses them for 3D sound and
		/// streaming.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}

		internal static AudioClip FromSamples(string name, float[] data, int channels, int frequency)
		{
			return new AudioClip { name = name, data = data, samples = data.Length / channels, channels = channels, frequency = frequency };
		}

		internal float Sample(int frame, int channel)
		{
			return data == null ? 0f : data[frame * channels + channel];
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public bool loop;
		// Play position in seconds.
		public float time;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip != null)
				isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}

		/// <summary>
		/// Only prints a line here; Unity plays the clip through this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			Host.Print("audio: " + gameObject.name + " plays " + (clip != null ? clip.name : "nothing"));
		}

		internal void Tick(float deltaTime)
		{
			if (!isPlaying)
				return;
			float length = clip != null ? clip.length : 0f;
			time += deltaTime;
			if (time < length)
				return;
			if (loop && length > 0f) {
				time %= length;
			} else {
				isPlaying = false;
				time = 0f;
			}
		}

		// Magnitude spectrum of the 2N samples before the play position, by a direct DFT.
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			int n = samples.Length;
			Array.Clear(samples);
			if (clip == null || !isPlaying || n == 0 || clip.samples == 0)
				return;
			int m = 2 * n;
			int ch = Math.Clamp(channel, 0, Math.Max(clip.channels - 1, 0));
			int end = (int)(time * clip.frequency);

			double[] x = new double[m];
			double windowSum = 0;
			for (int i = 0; i < m; i++) {
				double w = 1;
				// Only BlackmanHarris is applied in this stub; other FFTWindow values act as
				// rectangular, while Unity applies each window.
				if (window == FFTWindow.BlackmanHarris) {
					double p = 2 * Math.PI * i / (m - 1);
					w = 0.35875 - 0.48829 * Math.Cos(p) + 0.14128 * Math.Cos(2 * p) - 0.01168 * Math.Cos(3 * p);
				}
				windowSum += w;
				int frame = end - m + i;
				if (frame < 0 || frame >= clip.samples) {
					if (!loop)
						continue;
					frame = (frame % clip.samples + clip.samples) % clip.samples;
				}
				x[i] = w * clip.Sample(frame, ch);
			}

			double[] cos = new double[m], sin = new double[m];
			for (int j = 0; j < m; j++) {
				cos[j] = Math.Cos(2 * Math.PI * j / m);
				sin[j] = Math.Sin(2 * Math.PI * j / m);
			}
			for (int k = 0; k < n; k++) {
				double re = 0, im = 0;
				for (int i = 0; i < m; i++) {
					int j = (int)((long)k * i % m);
					re += x[i] * cos[j];
					im -= x[i] * sin[j];
				}
				samples[k] = (float)(Math.Sqrt(re * re + im * im) * 2 / windowSum);
			}
		}
	}
}
