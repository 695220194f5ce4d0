/*
 * Drives harmonic analysis of one input. Setting the fundamental frequency makes FindEchFreq
 * choose a sample count and sample rate so that a whole number of fundamental cycles fills the
 * window. SetStartHarmonicAcq queues relay and acquisition tables and requests data. In automatic
 * mode (type 2) it first takes a fixed 8192-sample capture and blocks further starts until
 * FinishAutomaticAcq receives the measured fundamental and requests the regular capture.
 * ConvertDataForHarmonic then turns the returned samples into DC, harmonics 1 to 40 and two
 * distortion ratios.
 */
using System;
using System.Text;

using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
  internal class LVHarmonicController : BraviBexInstrumentController
  {
    // Data

    int harmonicInput;
    float fundamentalFreq;
    int fundamentalFreqType;
    int nbCycles;
    /// <summary>
    /// Cleared while an automatic capture is pending, so repeated start calls are ignored until
    /// FinishAutomaticAcq sets it again.
    /// </summary>
    bool harmonicReady = true;

    // Members methods

    // Constructor
    public LVHarmonicController(LVAcqEmsDaiDataReceiver dr)
    {
      instrument = BraviBexGlobal.Instrument.Harmonic;
      dataReceiver = dr;
      // fundamentalFreq is still 0 here, so no candidate passes the range test and the defaults
      // apply: 512 samples at 512000 Hz, with nbCycles 1.
      FindEchFreq();
      Sync = false;
    }

    #region public

    // ************************************ Public methods ************************************

    #region Member properties

    public int FundamentalFrequencyType { get { return fundamentalFreqType; } }

    public void SetStartHarmonicAcq(bool value)
    {
      // Registering with the receiver before queuing lets it hand the returned data back to this
      // controller.
      if (value && harmonicReady)
      {
        dataReceiver.SetHarmonicController(this);
        lock (lockCmd)
        {
          BraviBexCommand cmd;
          if (FundamentalFrequencyType != 2)
          {
            if (IsInputRangeChanged())
            {
              cmd = BuildRelayTable(InputRangeELow(), InputRangeILow());
              dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
            }
            // Data is requested only when the acquisition table was newly queued; IfNotAdded
            // returns false otherwise, so the request is not duplicated.
            if (Encoder || (NbInput != 0 && NbSampleTotal != 0))
            {
              cmd = BuildAcqTable();
              if (dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded))
                AskHarmonicData();
            }
          }
          else
          {
            // The automatic pre-capture uses a fixed one-second window (8192 samples at 8192 Hz)
            // instead of the rate chosen by FindEchFreq.
            NbSamplePerInput = 8192;
            SampleFreq = 8192;

            if (IsInputRangeChanged())
            {
              cmd = BuildRelayTable(InputRangeELow() , InputRangeILow() );
              dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
            }
            if (Encoder || (NbInput != 0 && NbSampleTotal != 0))
            {
              cmd = BuildAcqTable();
              if (dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded))
              {
                AskHarmonicDataAutomatic();
                harmonicReady = false;
              }
            }
          }
        }
      }
    }

    public void FinishAutomaticAcq(float fundFreq)
    {
      // A 0 frequency falls back to the network default, and FindEchFreq then recomputes
      // NbSamplePerInput and SampleFreq before the tables below are built.
      SetFundamentalFreq(fundFreq);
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
            AskHarmonicData();
        }
        harmonicReady = true;
      }
    }

    public void SetHarmonicInput(int input)
    {
      harmonicInput = input;
      bool[] temp = GetInputState();
      // The channel list is rebuilt from scratch, so only this one input stays enabled.
      SetInputList(temp);
    }

    public int GetHarmonicInput()
    {
      return harmonicInput;
    }

    public int NbCycles { get { return nbCycles; } }

    public void SetFundamentalFreq(float freq)
    {
      if (freq != 0)
        fundamentalFreq = freq;
      else
      {
        if (dataReceiver.ACNetwork == BraviBexGlobal.ACNetwork.Net120_60 || dataReceiver.ACNetwork == BraviBexGlobal.ACNetwork.Net220_60)
          fundamentalFreq = 60;
        else
          fundamentalFreq = 50;
      }
      FindEchFreq();
    }

    public void SetFundamentalFreqType(int type)
    {
      fundamentalFreqType = type;
    }

    public float GetFundamentalFreq()
    {
      return fundamentalFreq;
    }

    public float FindFundamentalFreq(float[] data, float freqEch)
    {
      LVInstrumentsCalcul calcul = new LVInstrumentsCalcul(data);

      // A sample rate of 0 returns 0 instead of dividing, which SetFundamentalFreq then treats as
      // "use the network frequency".
      if (freqEch != 0)
        return (float)calcul.CalculFrequency(1.0 / freqEch);
      else
        return 0;
    }

    public void ConvertDataForHarmonic(float[] data, float[] harmonicData)
    {
      LVInstrumentsCalcul calcul;
      float[] rawData;
      float[] harmonics;

      // The lock keeps NbSamplePerInput and nbCycles stable while both helpers read them.
      lock (lockCmd)
      {
        rawData = GetHarmonicData(data);

        calcul = new LVInstrumentsCalcul(rawData);
        harmonics = GetHarmonics(rawData);
      }

      for (int i = 0; i < harmonics.Length; i++)
        harmonicData[i] = harmonics[i];

      double rmsTot = calcul.CalculRMSTotal();
      double rmsDc = calcul.CalculDC();

      // Index 1 holds the fundamental's RMS. For example, with rmsTot 10, DC 0 and rms1 9.95, thd
      // is 10, thdf is 0.99875, index 41 becomes 9.99 and index 42 becomes 10.04.
      double rms1 = harmonicData[1];
      double thd = Math.Sqrt(rmsTot * rmsTot - rmsDc * rmsDc);
      double thdf = Math.Sqrt(rmsTot * rmsTot - rmsDc * rmsDc - rms1 * rms1);

      if (thd == 0)
      {
        // 1000000 marks the no-signal case in both ratio slots.
        harmonicData[41] = 1000000;
        harmonicData[42] = 1000000;
      }
      else
      {
        harmonicData[41] = (float)(thdf / thd * 100);
        harmonicData[42] = (float)(thdf / rms1 * 100);
      }
    }
    #endregion

    #endregion

    #region private
    // ************************************ Private methods ************************************

    void FindEchFreq()
    {
      // The search tries 15 cycle counts and the sample totals 512 to 16384 in powers of two. Each
      // candidate rate is sampleTotal / nbCycle * fundamental, and it is kept if the 12 MHz
      // divider rounds to it with the smallest relative error; on a tie, the later candidate wins.
      // At 50 Hz, 2048 samples over 1 cycle gives 102400 Hz, a divider of 117, 102564 Hz actually
      // produced and an error of about 0.0016.
      float bestEcart = 1;
      float ecart;
      float bestFreq = 512000;
      float newNbFreq;
      int bestSampleTotal = 512;
      int sampleTotal, nbCycle;

      nbCycles = 1;

      for (nbCycle = 1; nbCycle <= 15; nbCycle++)
      {
        for (sampleTotal = 512; sampleTotal <= 16384; sampleTotal <<= 1)
        {
          float temp = (float)sampleTotal / (float)nbCycle * fundamentalFreq;

          // Fundamentals below 7 Hz accept rates down to 16 kHz instead of 100 kHz.
          if (fundamentalFreq >= 7)
          {
            if (temp < 512000 && temp > 100000)
            {
              newNbFreq = (float)Math.Abs((int)(12000000 / temp + 0.5f));
              ecart = (float)Math.Abs(temp - (12000000 / newNbFreq)) / temp;

              if (ecart <= bestEcart)
              {
                bestEcart = ecart;
                nbCycles = nbCycle;
                bestSampleTotal = sampleTotal;
                bestFreq = temp;
              }
            }
          }
          else
          {
            if (temp < 512000 && temp > 16000)
            {
              newNbFreq = (float)Math.Abs((int)(12000000 / temp + 0.5f));
              ecart = (float)Math.Abs(temp - (12000000 / newNbFreq)) / temp;

              if (ecart <= bestEcart)
              {
                bestEcart = ecart;
                nbCycles = nbCycle;
                bestSampleTotal = sampleTotal;
                bestFreq = temp;
              }
            }
          }
        }
      }

      lock (lockCmd)
      {
        NbSamplePerInput = bestSampleTotal;
        SampleFreq = bestFreq;
      }
    }

    bool[] GetInputState()
    {
      bool[] temp = new bool[16];
      for (int i = 0; i < 16; i++)
        temp[i] = false;

      // Inputs 1 to 4 map to slots 0, 2, 4 and 6; inputs 5 to 8 map to slots 1, 3, 5 and 7 (for
      // example, 6*2-9 gives 3); higher inputs map to input - 1. An input of 0 leaves every slot
      // off.
      if (harmonicInput > 0)
      {
        if (harmonicInput >= 1 && harmonicInput <= 4)
          temp[harmonicInput * 2 - 2] = true;
        else if (harmonicInput >= 5 && harmonicInput <= 8)
          temp[harmonicInput * 2 - 9] = true;
        else 
          temp[harmonicInput  - 1] = true;
      }
      
      return temp;
    }

    bool AskHarmonicData()
    {
      BraviBexCommand cmd = new BraviBexCommand();

      cmd.name = BraviBexGlobal.Commands.AskHarmonicData;
      cmd.command = new Byte[1];
      cmd.command[0] = 1;
      cmd.length = NbSampleTotal * 2;
      cmd.module = BraviBexGlobal.Module.Module9063;

      return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    bool AskHarmonicDataAutomatic()
    {
      BraviBexCommand cmd = new BraviBexCommand();

      cmd.name = BraviBexGlobal.Commands.AskHarmonicDataAutomatic;
      cmd.command = new Byte[1];
      cmd.command[0] = 1;
      cmd.length = NbSampleTotal * 2;
      cmd.module = BraviBexGlobal.Module.Module9063;

      return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
    }

    // Convert the Fourier data into harmonic and arrange it in reference to the mode
    float[] GetHarmonics(float[] harmonicBuffer)
    {
      float[] data = new float[43];
      try
      {
        // The buffer is 1-based: samples occupy positions 1 to N and positions N+1 to 2N are
        // zeroed before CalculFFT works in place.
        float[] rawData = new float[2 * NbSamplePerInput + 1];

        for (int i = 0; i < NbSamplePerInput; i++)
        {
          rawData[i + 1] = harmonicBuffer[i];
          rawData[i + 1 + NbSamplePerInput] = 0;
        }

        //Do the FFT
        LVInstrumentsCalcul.CalculFFT(ref rawData, (ulong)NbSamplePerInput, 1);

        // Shifting left by one makes the FFT output 0-based.
        for (int i = 0; i < rawData.Length - 1; i++)
        {
          rawData[i] = rawData[i + 1];
        }

        // Convert "half" FFT data to 16 AMP one
        for (int k = 1; k <= NbSamplePerInput / 2; k++)
        {
          // Bins 1 to N/2 are scaled by √2/N and made positive, and the DC bin by 1/N.
          rawData[k] = (float)Math.Abs((Math.Sqrt(2.0) / NbSamplePerInput * rawData[k]));
        }

        rawData[0] = (float)Math.Abs(rawData[0] / NbSamplePerInput);

        // With nbCycles fundamental periods in the window, harmonic h falls on bin h*nbCycles.
        // Entries 0 to 40 therefore hold DC and harmonics 1 to 40, and the caller fills 41 and 42.
        for (int i = 0; i <= 40; i++)
        {
          data[i] = rawData[i * nbCycles];
        }
      }
      catch
      {
        // Any exception leaves all 43 outputs at zero.
        for (int i = 0; i < 43; i++)
        {
          data[i] = 0;
        }
      }

      return data;
    }

    // Convert the Fourier data in reference to the mode
    float[] GetHarmonicData(float[] data)
    {
      float[] newData = new float[NbSamplePerInput];
      try
      {
        // Harmonic input 0 means no input is selected, so the samples are zeros.
        if (harmonicInput != 0)
        {
          for (int j = 0; j < NbSamplePerInput; j++)
            newData[j] = data[j];
        }
        else
        {
          for (int j = 0; j < NbSamplePerInput; j++)
            newData[j] = 0;
        }
      }
      catch
      {
        for (int k = 0; k < NbSamplePerInput; k++)
          newData[k] = 0;
      }

      return newData;
    }
    #endregion
  }
}
