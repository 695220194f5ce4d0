using System;
using RaltaLia;
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.Instruments.VelleNo
{
	/// <summary>
	/// Settings of the metering module: where each meter sits (MeteringLayout[row][column] holds
	/// the meter's tag), how many rows and columns are shown, and the acquisition window.
	/// </summary>
	public class VelleNoSettings : LVCommonSettings
	{
		public enum Setting { MeteringLayout, NbVisibleRow, NbVisibleColumn, SamplingWindow, FundamentalFrequency }

		public VelleNoSettings()
		{
			int[][] layout = new int[3][];
			for (int i = 0; i < layout.Length; i++)
			{
				layout[i] = new int[6];
				for (int j = 0; j < layout[i].Length; j++)
					layout[i][j] = i * 6 + j;
			}
			mSettings.Add(new LVSetting(layout, (int)Setting.MeteringLayout, typeof(int[][])));
			mSettings.Add(new LVSetting(3, (int)Setting.NbVisibleRow, typeof(int)));
			mSettings.Add(new LVSetting(6, (int)Setting.NbVisibleColumn, typeof(int)));
			mSettings.Add(new LVSetting(BraviBexGlobal.SamplingWindow.EightCycles, (int)Setting.SamplingWindow, typeof(BraviBexGlobal.SamplingWindow)));
			mSettings.Add(new LVSetting(60f, (int)Setting.FundamentalFrequency, typeof(float)));
		}

		/// <summary>
		/// The samples taken of each input; the 16 channels of a metering frame hold 2048 each.
		/// </summary>
		public const int NbSamplePerInput = 2048;

		/// <summary>
		/// The cycles of the fundamental that the sampling window holds; Extended holds 16, as
		/// many as the series compensation reads.
		/// </summary>
		public int NbCycles
		{
			get
			{
				switch ((BraviBexGlobal.SamplingWindow)this[Setting.SamplingWindow].Value)
				{
					case BraviBexGlobal.SamplingWindow.TwoCycles: return 2;
					case BraviBexGlobal.SamplingWindow.EightCycles: return 8;
					default: return 16;
				}
			}
		}

		public LVSetting this[VelleNoSettings.Setting s]
		{
			get { return this[(int)s]; }
		}
	}
}
