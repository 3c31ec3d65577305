// Stand-in for the Unity engine: WWW, reading a local PCM WAV file at once. No part of the game.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly byte[] PcmSubFormat = { 1, 0, 0, 0, 0, 0, 16, 0, 128, 0, 0, 170, 0, 56, 155, 113 };

		AudioClip clip;

		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			string path = url;
			// Any other URL is read as a local file path, so nothing is fetched over the network,
			// and the read finishes inside this constructor; Unity's WWW downloads in the
			// background.
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				path = Uri.UnescapeDataString(url.Substring("file://".Length));
			isDone = true;
			byte[] bytes;
			try {
				bytes = File.ReadAllBytes(path);
			} catch (Exception e) {
				error = "cannot read " + path + ": " + e.Message;
				return;
			}
			clip = Decode(bytes, Path.GetFileNameWithoutExtension(path));
			if (clip == null)
				error = "not a PCM WAV file: " + path;
		}

		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			return clip;
		}

		public void Dispose()
		{
		}

		// A RIFF/WAVE file with integer PCM samples of 8, 16, 24 or 32 bits, else null.
		static AudioClip Decode(byte[] b, string name)
		{
			if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
				return null;
			int fmt = -1, fmtSize = 0, data = -1, dataSize = 0;
			long pos = 12;
			while (pos + 8 <= b.Length) {
				string id = Encoding.ASCII.GetString(b, (int)pos, 4);
				long size = BitConverter.ToUInt32(b, (int)pos + 4);
				int body = (int)pos + 8;
				int available = (int)Math.Min(size, b.Length - body);
				if (id == "fmt " && fmt < 0) {
					fmt = body;
					fmtSize = available;
				} else if (id == "data" && data < 0) {
					data = body;
					dataSize = available;
				}
				pos = body + size + (size & 1);
			}
			if (fmt < 0 || data < 0 || fmtSize < 16)
				return null;

			int tag = BitConverter.ToUInt16(b, fmt);
			int channels = BitConverter.ToUInt16(b, fmt + 2);
			int frequency = (int)BitConverter.ToUInt32(b, fmt + 4);
			int bits = BitConverter.ToUInt16(b, fmt + 14);
			bool pcm = tag == 1
				|| (tag == 0xFFFE && fmtSize >= 40 && b.AsSpan(fmt + 24, 16).SequenceEqual(PcmSubFormat));
			if (!pcm || channels < 1 || frequency < 1 || (bits != 8 && bits != 16 && bits != 24 && bits != 32))
				return null;

			int bytesPerSample = bits / 8;
			int count = dataSize / (bytesPerSample * channels) * channels;
			float[] samples = new float[count];
			for (int i = 0; i < count; i++) {
				int p = data + i * bytesPerSample;
				switch (bits) {
				case 8: samples[i] = (b[p] - 128) / 128f; break;
				case 16: samples[i] = BitConverter.ToInt16(b, p) / 32768f; break;
				case 24: samples[i] = ((b[p] | b[p + 1] << 8 | b[p + 2] << 16) << 8 >> 8) / 8388608f; break;
				case 32: samples[i] = BitConverter.ToInt32(b, p) / 2147483648f; break;
				}
			}
			return AudioClip.FromSamples(name, samples, channels, frequency);
		}
	}
}
