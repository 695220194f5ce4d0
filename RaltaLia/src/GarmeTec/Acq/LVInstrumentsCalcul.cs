using System;

namespace RaltaLia.GarmeTec.Acq
{
	/// <summary>
	/// Measurements on a block of samples: DC, RMS, frequency, and the FFT the harmonic and
	/// phasor controllers use.
	/// </summary>
	internal class LVInstrumentsCalcul
	{
		private float[] data;

		public LVInstrumentsCalcul(float[] data)
		{
			this.data = data;
		}

		public double CalculDC()
		{
			double sum = 0;
			for (int i = 0; i < data.Length; i++)
				sum += data[i];
			return data.Length == 0 ? 0 : sum / data.Length;
		}

		/// <summary>
		/// RMS of the whole signal, DC included.
		/// </summary>
		public double CalculRMSTotal()
		{
			double sum = 0;
			for (int i = 0; i < data.Length; i++)
				sum += (double)data[i] * data[i];
			return data.Length == 0 ? 0 : Math.Sqrt(sum / data.Length);
		}

		/// <summary>
		/// RMS of the AC part (DC removed).
		/// </summary>
		public double CalculRMS()
		{
			double total = CalculRMSTotal();
			double dc = CalculDC();
			return Math.Sqrt(Math.Max(total * total - dc * dc, 0));
		}

		/// <summary>
		/// Frequency from the rising crossings of the mean, interpolated between samples;
		/// sampleTime is the time between two samples. 0 when fewer than two crossings are found.
		/// </summary>
		public double CalculFrequency(double sampleTime)
		{
			double dc = CalculDC();
			double first = -1, last = -1;
			int crossings = 0;
			for (int i = 1; i < data.Length; i++)
			{
				double a = data[i - 1] - dc;
				double b = data[i] - dc;
				if (a < 0 && b >= 0)
				{
					double t = (i - 1) + a / (a - b);
					if (crossings == 0)
						first = t;
					last = t;
					crossings++;
				}
			}
			if (crossings < 2 || sampleTime <= 0)
				return 0;
			return (crossings - 1) / ((last - first) * sampleTime);
		}

		/// <summary>
		/// Discrete Fourier transform of n points (n a power of two) held 1-based: real parts in
		/// data[1..n], imaginary parts in data[n+1..2n]. isign 1 is the forward transform. On
		/// return data[1+k] holds the magnitude and data[n+1+k] the phase (radians) of bin k.
		/// </summary>
		public static void CalculFFT(ref float[] data, ulong n, int isign)
		{
			int size = (int)n;
			double[] re = new double[size];
			double[] im = new double[size];
			for (int i = 0; i < size; i++)
			{
				re[i] = data[1 + i];
				im[i] = data[size + 1 + i];
			}
			// Bit-reversal permutation, then radix-2 butterflies.
			for (int i = 1, j = 0; i < size; i++)
			{
				int bit = size >> 1;
				for (; (j & bit) != 0; bit >>= 1)
					j ^= bit;
				j ^= bit;
				if (i < j)
				{
					double t = re[i]; re[i] = re[j]; re[j] = t;
					t = im[i]; im[i] = im[j]; im[j] = t;
				}
			}
			for (int len = 2; len <= size; len <<= 1)
			{
				double angle = -2 * Math.PI / len * (isign >= 0 ? 1 : -1);
				double wr = Math.Cos(angle), wi = Math.Sin(angle);
				for (int i = 0; i < size; i += len)
				{
					double cr = 1, ci = 0;
					for (int k = 0; k < len / 2; k++)
					{
						int a = i + k, b = i + k + len / 2;
						double tr = re[b] * cr - im[b] * ci;
						double ti = re[b] * ci + im[b] * cr;
						re[b] = re[a] - tr; im[b] = im[a] - ti;
						re[a] += tr; im[a] += ti;
						double nr = cr * wr - ci * wi;
						ci = cr * wi + ci * wr;
						cr = nr;
					}
				}
			}
			for (int k = 0; k < size; k++)
			{
				data[1 + k] = (float)Math.Sqrt(re[k] * re[k] + im[k] * im[k]);
				data[size + 1 + k] = (float)Math.Atan2(im[k], re[k]);
			}
		}
	}
}
