/*
 * Collects samples for up to 18 meters. SetMeteringInputs records which channels each meter reads,
 * and GetInputState turns those lists into 16 channel flags plus an encoder flag.
 * SetStartMeteringAcq derives the sample rate from BaseFreq and nbCycles, queues the relay and
 * acquisition tables and requests data, so SetNbCycles and BaseFreq must be set beforehand.
 * ConvertData splits the interleaved reply into 16 consecutive blocks of NbSamplePerInput samples.
 */
using System;
using System.Collections;
using System.Text;

using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
	internal class VelleNoController : BraviBexInstrumentController
	{
		// Data

		ArrayList[] meteringMeter;
    float baseFreq;
    int nbCycles;
		bool[] inputEnabled = new bool[16];

		// Members methods

		// Constructor
    public VelleNoController(LVAcqEmsDaiDataReceiver dr)
    {
      instrument = BraviBexGlobal.Instrument.Metering;
      dataReceiver = dr;
      NbSamplePerInput = 2048;
      Sync = false;

			meteringMeter = new ArrayList[18];
			for (int i = 0; i < 18; i++)
				meteringMeter[i] = new ArrayList();
    }

    #region public

		// ************************************ Public methods ************************************

    #region Member properties

    public void SetNbCycles(int cycles)
    {
      nbCycles = cycles;
    }

		public void SetStartMeteringAcq(bool value)
		{
			if (value)
			{
        dataReceiver.SetMeteringController(this);
				lock (lockCmd)
				{
          // The rate asked for: for example, BaseFreq 50, 2048 samples and 10 cycles give 10240
          // Hz. It is replaced below once the table is built.
          SampleFreq = BaseFreq * NbSamplePerInput / nbCycles;
					BraviBexCommand cmd;
					if (IsInputRangeChanged())
					{
						cmd = BuildRelayTable( InputRangeELow(), InputRangeILow() );
						dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
					}
					if (Encoder || (NbInput != 0 && NbSampleTotal != 0))
					{
						cmd = BuildAcqTable();
						// The module samples at its 12 MHz clock divided by the two whole factors of the
						// table (SetTimer), not at the rate asked for: the meters read this one.
						SampleFreq = ACQ_CLOCK / ((cmd.command[0] * 256 + cmd.command[1]) * (cmd.command[2] * 256 + cmd.command[3]) * Math.Max(NbInput, 1));
						if (dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded))
							AskMeteringData();
					}
				}
			}
		}

		public void SetMeteringInputs(int meter, ArrayList input)
		{
			// The caller's list object itself is stored, so later changes to it take effect at the
			// next GetInputState.
			meteringMeter[meter] = input;
			inputEnabled = GetInputState();
			SetInputList(inputEnabled);
		}

		public bool[] GetInputEnabled()
		{
			return inputEnabled;
		}

    public int GetNbSamplePerInput()
    {
      return NbSamplePerInput;
    }

		public void ConvertData(float[] data, float[] meteringData)
		{
			int idx = 0;

			for (int i = 0; i < 16; i++)
			{
				try
				{
					if (inputEnabled[i])
					{
						idx = inputIndexTable[i];

						// Channel i fills block i of meteringData, starting at i*NbSamplePerInput.
						// A failed read zeroes just that block.
						for (int j = 0; j < NbSamplePerInput; j++)
							meteringData[i * NbSamplePerInput + j] = data[idx + j * NbInput];
					}
					else
					{
						for (int j = 0; j < NbSamplePerInput; j++)
							meteringData[i * NbSamplePerInput + j] = 0;
					}
				}
				catch
				{
					for (int j = 0; j < NbSamplePerInput; j++)
						meteringData[i * NbSamplePerInput + j] = 0;
				}
			}

			// 32768 is 16 blocks of the default 2048 samples, so the encoder value is stored just
			// after them, taken from the last element of data.
			if (Encoder)
				meteringData[32768] = data[data.Length - 1];
		}

    public float BaseFreq
    {
      get { return baseFreq; }
      set { baseFreq = value; }
    }
    #endregion

    #endregion

    #region private
    // ************************************ Private methods ************************************

		bool AskMeteringData()
		{
			BraviBexCommand cmd = new BraviBexCommand();

			cmd.name = BraviBexGlobal.Commands.AskMeteringData;
			cmd.command = new Byte[1];
      cmd.command[0] = 1;
      // When the encoder is read, the request length grows by 256 samples.
      if (Encoder)
        cmd.length = (NbSampleTotal + 256) * 2;
      else
        cmd.length = NbSampleTotal * 2;
			cmd.module = BraviBexGlobal.Module.Module9063;

			return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
		}

		bool[] GetInputState()
		{
			bool[] temp = new bool[16];
			for (int i = 0; i < 16; i++)
				temp[i] = false;
			
      // Reset first so the encoder flag turns off once no meter lists channel 16.
      Encoder = false;

      for (int i = 0; i < 18; i++)
      {
        for (int j = 0; j < meteringMeter[i].Count; j++)
        {
          // Channels 0 to 3 map to slots 0, 2, 4 and 6, channels 4 to 7 to slots 1, 3, 5 and 7,
          // and channels 8 to 15 to their own index. Channel 16 sets Encoder, and other values are
          // ignored.
          if ((int)meteringMeter[i][j] >= 0 && (int)meteringMeter[i][j] <= 3)
            temp[(int)meteringMeter[i][j] * 2] = true;
          else if ((int)meteringMeter[i][j] >= 4 && (int)meteringMeter[i][j] <= 7)
            temp[((int)meteringMeter[i][j] - 4) * 2 + 1] = true;
          else if ((int)meteringMeter[i][j] >= 8 && (int)meteringMeter[i][j] <= 15)
            temp[(int)meteringMeter[i][j]] = true;
          else if ((int)meteringMeter[i][j] == 16)
            Encoder = true;
        }
      }

			return temp;
		}
    #endregion
	}
}
