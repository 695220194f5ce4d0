/*
 * Drives the phasor instrument for up to eight inputs in two steps. SetStartPhasorAcq queues an
 * init table for the reference input and requests its data. FinishPhasorAcq takes the measured
 * frequency, sets the total time to cover two fundamental periods, queues relay and acquisition
 * tables and requests the data. ConvertDataForPhasor then splits the interleaved samples and
 * writes RMS, phase and frequency for each input.
 */
using System;
using System.Text;

using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
  internal class LVPhasorController : BraviBexInstrumentController
  {
    // Data

    int phasorRef;
    /// <summary>
    /// Per-input on/off state indexed 0 to 7. Inputs 0 to 3 and 4 to 7 are interleaved into channel
    /// slots 0 to 7 by GetInputState.
    /// </summary>
    BraviBexPhasor.OnOffEnumPhasor[] phasorInput = new BraviBexPhasor.OnOffEnumPhasor[8];

    // Members methods

    // Constructor
    public LVPhasorController(LVAcqEmsDaiDataReceiver dr)
    {
      instrument = BraviBexGlobal.Instrument.Phasor;
      dataReceiver = dr;
      NbSamplePerInput = 1024;
      Sync = false;
    }

    #region public

    // ************************************ Public methods ************************************

    public void SetStartPhasorAcq(bool lowFreq)
    {
      dataReceiver.SetPhasorController(this);
      lock (lockCmd)
      {
        if (SetInitTableForPhasorRef( lowFreq ))
          AskPhasorRef();
      }
    }

    public void FinishPhasorAcq(float freq)
    {
      dataReceiver.SetPhasorController(this);

      // For example, 50 Hz, 1024 samples and 2 inputs give 51200. The total time NbInput*N/temp
      // then works out to 2/freq (0.04 s), which is two periods, unless the 500 to 512000 clamp
      // applies.
      float temp = (float)(freq * NbSamplePerInput / 2.0 * NbInput);

      if (temp < 500)
        temp = 500;
      else if (temp > 512000)
        temp = 512000;

      SetTotalTime((float)(NbInput * NbSamplePerInput / temp ));

      lock (lockCmd)
      {
        BraviBexCommand cmd;
        if (IsInputRangeChanged())
        {
          cmd = BuildRelayTable(InputRangeELow(), InputRangeILow());
          dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
        }
        if (Encoder || (NbInput != 0 && NbSampleTotal != 0))
        {
          cmd = BuildAcqTable();
          if (dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded))
            AskPhasorData();
        }
      }
    }

    public void SetPhasorInput(int input, BraviBexPhasor.OnOffEnumPhasor state)
    {
      // The input index must be 0 to 7, or the array access throws.
      phasorInput[input] = state;
      bool[] temp = GetInputState();
      SetInputList(temp);
    }

    public BraviBexPhasor.OnOffEnumPhasor GetPhasorInput(int input)
    {
      return phasorInput[input];
    }

    public void SetPhasorRef(int input)
    {
      // Stored after FromOrgToAcq conversion, and written as-is into the init table.
      phasorRef = BraviBexGlobal.FromOrgToAcq(input);
    }

    public int GetPhasorRef()
    {
      return phasorRef;
    }

    public void ConvertDataForPhasor(float[] data, float[] phasorData)
    {
      int input, idx;
      // phasorData needs 24 entries: three per input, as RMS, phase in degrees and frequency.
      float[][] inputData = new float[8][];

      for (int i = 0; i < phasorInput.GetLength(0); i++)
      {
        inputData[i] = new float[NbSamplePerInput];
        try
        {
          if (phasorInput[i] == BraviBexPhasor.OnOffEnumPhasor.On)
          {
            input = i;

            // Inputs 0 to 3 use even slots of inputIndexTable and inputs 4 to 7 use odd slots,
            // matching GetInputState. Sample j of a channel sits at idx + j*NbInput in the
            // interleaved buffer.
            if (input >= 0 && input < 4)
              idx = inputIndexTable[input * 2];
            else if (input >= 4 && input < 8)
              idx = inputIndexTable[(input - 4) * 2 + 1];
            else
              idx = inputIndexTable[input];

            for (int j = 0; j < NbSamplePerInput; j++)
              inputData[i][j] = data[idx + j * NbInput];
          }
          else
          {
            for (int j = 0; j < NbSamplePerInput; j++)
              inputData[i][j] = 0;
          }
        }
        catch
        {
          // An out-of-range read zeroes only this input; the others are still converted.
          for (int j = 0; j < NbSamplePerInput; j++)
            inputData[i][j] = 0;
        }

        LVInstrumentsCalcul calcul = new LVInstrumentsCalcul(inputData[i]);
        phasorData[i * 3] = (float)calcul.CalculRMS();

        // Real parts go to odd positions and zero imaginary parts to even positions of the 1-based
        // buffer.
        float[] temp = new float[2 * NbSamplePerInput + 1];
        for (int k = 0; k < NbSamplePerInput; k++)
        {
          temp[2 * k + 1] = inputData[i][k];
          temp[2 * k + 2] = 0;
        }

        LVInstrumentsCalcul.CalculFFT(ref temp, (ulong)NbSamplePerInput, 1);
        // The FFT element at N+2 is negated and converted from radians to degrees.
        phasorData[i * 3 + 1] = (float)((-temp[NbSamplePerInput + 2] * 180.0) / Math.PI);

        float waveFreq = 1.0f / SampleFreq;
        phasorData[i * 3 + 2] = (float)calcul.CalculFrequency(waveFreq);
      }
    }
    #endregion

    #region private
    // ************************************ Private methods ************************************

    bool[] GetInputState()
    {
      bool[] temp = new bool[16];
      for (int i = 0; i < 16; i++)
        temp[i] = false;

      temp[0] = phasorInput[0] == BraviBexPhasor.OnOffEnumPhasor.On;
      temp[1] = phasorInput[4] == BraviBexPhasor.OnOffEnumPhasor.On;
      temp[2] = phasorInput[1] == BraviBexPhasor.OnOffEnumPhasor.On;
      temp[3] = phasorInput[5] == BraviBexPhasor.OnOffEnumPhasor.On;
      temp[4] = phasorInput[2] == BraviBexPhasor.OnOffEnumPhasor.On;
      temp[5] = phasorInput[6] == BraviBexPhasor.OnOffEnumPhasor.On;
      temp[6] = phasorInput[3] == BraviBexPhasor.OnOffEnumPhasor.On;
      temp[7] = phasorInput[7] == BraviBexPhasor.OnOffEnumPhasor.On;

      return temp;
    }

    bool SetInitTableForPhasorRef(bool lowFreq)
    {
      int index = 0;
      Byte[] data = new Byte[31];
      BraviBexCommand cmd = new BraviBexCommand();

      // The timer value is 2048 when lowFreq is true and 2048/0.16 = 12800 otherwise. The fields
      // after it start at byte 4, with the reference input at byte 6.
      SetTimer(2048f / (lowFreq ? 1 : 0.16f), ref data);
      index = 4;
      data[index++] = 8;
      data[index++] = 1;
      data[index++] = (Byte)phasorRef;
      data[23] = 0;

      cmd.name = BraviBexGlobal.Commands.SetInitTableForPhasorRef;
      cmd.command = data;
      cmd.length = 0;
      cmd.module = BraviBexGlobal.Module.Module9063;

      return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
    }

    bool AskPhasorRef()
    {
      BraviBexCommand cmd = new BraviBexCommand();

      cmd.name = BraviBexGlobal.Commands.AskPhasorRef;
      cmd.command = new Byte[1];
      cmd.command[0] = 1;
      // The reference reply length is fixed at 512*8 and does not depend on NbSampleTotal.
      cmd.length = 512 * 8;
      cmd.module = BraviBexGlobal.Module.Module9063;

      return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    bool AskPhasorData()
    {
      BraviBexCommand cmd = new BraviBexCommand();

      cmd.name = BraviBexGlobal.Commands.AskPhasorData;
      cmd.command = new Byte[1];
      cmd.command[0] = 1;
      cmd.length = NbSampleTotal * 2;
      cmd.module = BraviBexGlobal.Module.Module9063;

      return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
    }
    #endregion
  }
}
