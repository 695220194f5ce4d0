using System;

namespace RaltaLia.Acq
{
    #region Public delegates
    /// <summary>
    /// Receives the data as one array per call.
    /// </summary>
    internal delegate void UpdateData(LVAcqData[] acqData);
	#endregion Public delegates

	#region Public Enums
	/// <summary>
	/// The numbers are explicit and leave gaps. A new member needs its own unused number so that
	/// existing values never shift.
	/// </summary>
	public enum LVAcqDataType
	{
		/// <summary>
		/// Unknown is -1, so an unset field of this type reads as Info (0), not Unknown.
		/// </summary>
		Unknown = -1,

		#region 0-39: XTI projects
		Info = 0,

		Ppi = 1,

		Mtd = 2,

		FftClutterMap = 3,

		AlarmCounter = 4,

		Surveillance = 5,

		Azimuth = 6,

		TrackerInfo = 7,
		#endregion 0-39: XTI projects

		#region 40-99: 9083 projects

		OScope = 8,

		DctsTrms = 9,

		RcsIsar = 13,

		Sar = 14,

        Scope = 20,

		RmsValue = 40,

		PulseCount = 60,

		DataMonitor = 80,

		Refrigeration = 100,
		#endregion 40-99: 9083 projects

		#region 120-139: LVAcq projects
		Antenne = 120,

		DctsGenerator = 130,

		DctsScope = 140,

		DctsSpectrum = 160,

		DctsLogicAnalyser = 180,

		DctsTxConstellation = 190,

		DctsRxConstellation = 200,

		DctsAdsl = 210,

		DctsPcm = 220,

		DctsDpcm = 230,

		PowerMeter = 240,

		SWRMeter = 250,

		Ammeter = 260,

		Voltmeter = 270,

		AmVoltmeter = 280,

		MWScope = 290,

		DAMMW = 300,
		#endregion 120-139: LVAcq projects

		#region 300-400: venus EMS (for 9063 only)
		/// <summary>
		/// venus EMS
		/// </summary>
		EmsScope = 310,

		/// <summary>
		/// venus EMS
		/// </summary>
		EmsMetering = 320,

		/// <summary>
		/// venus EMS
		/// </summary>
		EmsPhasor = 350,

		/// <summary>
		/// venus EMS
		/// </summary>
		Ems8960 = 360,

		/// <summary>
		/// venus EMS
		/// </summary>
        EmsHarmonic = 370,

        /// <summary>
        /// venus EMS
        /// </summary>
        EmsChopper = 380,

        /// <summary>
        /// venus EMS
        /// </summary>
        EmsThyristor = 390,

        /// <summary>
        /// Harmonic dynamic
        /// </summary>
        EmsAnalogOutput = 395,

		/// <summary>
		/// venus EMS
		/// </summary>
        EmsSeriesCompensation = 400,

        /// <summary>
        /// venus EMS - PWM rectifier indexes
        /// </summary>
        EmsPwmRectifier = 405,

        /// <summary>
        /// venus EMS
        /// </summary>
        ViOscilloscope = 410,

        /// <summary>
        /// venus EMS
        /// </summary>
        ViSpectrumAnalyzer = 415,

        /// <summary>
        /// venus EMS
        /// </summary>
        ViMultimeter = 420,

        /// <summary>
        /// venus EMS
        /// </summary>
        SatOscilloscpe = 425,

        /// <summary>
        /// venus EMS
        /// </summary>
        SatSpectrumAnalyzer = 430,

        /// <summary>
        /// venus EMS
        /// </summary>
        SatPowerMeter = 435,

        /// <summary>
        /// Testing: single scope acquisition
        /// </summary>
        Testing = 440,

        /// <summary>
        /// Testing: single scope acquisition for a long time
        /// </summary>
        TestingLong = 445,
        
        /// <summary>
        /// Testing: single scope acquisition for a long time
        /// </summary>
        TestingLong2 = 450,

        /// <summary>
        /// venus EMS - HVDC indexes
        /// </summary>
        EmsHvdc = 455,

        /// <summary>
        /// venus EMS - Home Energy Management indexes
        /// </summary>
        EmsHomeEnergy = 460,

        /// <summary>
        /// venus EMS - STATCOM indexes
        /// </summary>
        EmsStatCom = 465,

        /// <summary>
        /// venus EMS - PMSM indexes
        /// </summary>
        EmsPmsm = 470,

        /// <summary>
        /// venus EMS - Generator controller indexes
        /// </summary>
        EmsGeneratorCtrl = 471,

        /// <summary>
        /// venus EMS - SVC indexes
        /// </summary>
        EmsSvc = 472,

        /// <summary>
        /// venus EMS - Synchroscope indexes
        /// </summary>
        EmsSynchroscope = 473,

        /// <summary>
        /// venus EMS - DFIG indexes
        /// </summary>
        EmsDfig = 474,

        /// <summary>
        /// venus EMS - Module 8540 indexes
        /// </summary>
        Ems8540 = 475,

        /// <summary>
        /// venus EMS - Velocity control indexes
        /// </summary>
        EmsVelo = 476,

        /// <summary>
        /// venus EMS - Digital Output indexes
        /// </summary>
        EmsDigitalOutput = 477,

        /// <summary>
        /// venus EMS - Battery module indexes
        /// </summary>
        EmsBatteryModule = 478,

        /// <summary>
        /// venus EMS - Digital output module indexes
        /// </summary>
        EmsDigitalOutputModule = 479,
        #endregion 400: venus EMS (for 9063 only)
    }

    /// <summary>
    /// give the connection state
    /// </summary>
    internal enum ConnectState
    {
        /// <summary>
        /// disconnected
        /// </summary>
        Disconnected = 0,
        /// <summary>
        /// connected
        /// </summary>
        Connected    = 1,
        /// <summary>
        /// lost connection
        /// </summary>
        Lost         = 2,
    }
	#endregion Public Enums

	#region Public Interfaces
	/// <summary>
	/// There are no explicit values, so members number 0 to 4 in declaration order. Inserting or
	/// reordering members renumbers the later ones.
	/// </summary>
	internal enum ScopeParam
	{
		ExternalTrig,

		NbChannels,

		TimeBase,

		TimeBaseList,

		AmplitudeList
	}

	/// <summary>
	/// Factory delegate; each call returns an IAcqDataProvider.
	/// </summary>
	internal delegate IAcqDataProvider InitializeAcq();

    /// <summary>
    /// Dispose is declared directly rather than through IDisposable, so an IController cannot be
    /// the subject of a using statement.
    /// </summary>
    internal interface IController
    {
        void Dispose();
    }

    /// <summary>
    /// Adds set-up of reception: the element type of the data and a buffer size.
    /// </summary>
    internal interface IBasicAcqDataProvider : IAcqDataProvider
    {
        void InitDataReception(System.Type dataType, int bufferSize);
    }

    internal interface IHardwareParameterInfoProvider
    {
        /// <summary>
        /// return the size of a parameter passed for a request
        /// </summary>
        /// <param name="param">parameter</param>
        /// <returns>size of parameter</returns>
        int GetParamSize(int param);
    }

    /// <summary>
    /// Parameters and data are plain objects, so their types are set by each implementation.
    /// </summary>
    internal interface IIo
    {
        object Read(object param);

        void Write(object param, object data);

        void WriteFtdi(byte[] pData, string deviceId);

        void WriteCP210X(byte[] pData, string deviceId);

        /// <summary>
        /// err is a ref parameter, so the caller must assign it before the call.
        /// </summary>
        byte[] ReadFtdi(string pData, string deviceId, int nBytes, ref int err);

        byte[] ReadCP210X(string pData, string deviceId, int nBytes, ref int err);

        void SetParameterInfoProvider(IHardwareParameterInfoProvider infoProvider);
    }
 
    internal interface I9507Controller : IController
    {
        bool MoveMotor(int status);
        void           Reset9507();
        bool           StartProg(string fileName);
        bool           TransferProg(string fileName);

        void StartAcquisition();

        void StopAcquisition();

        void KillAcquisition();

        void Connect();

        void Disconnect();
    }

    internal interface IAcqClient
    {
        void SuspendThread();

        void ResumeThread();
    }

    /// <summary>
    /// This is the base of every data provider interface in this file and the return type of
    /// InitializeAcq.
    /// </summary>
    internal interface IAcqDataProvider
    {
        LVAcqData[] GetData();

        void Stop();
    }

    internal interface IBufferController
    {
        void AddBuffer(LVAcqDataBuffer buffer);

        void RemoveBuffer(LVAcqDataBuffer buffer);
    }

    /// <summary>
    /// A probe is identified by four ids: probe, instrument, module and test point. RemoveProbe
    /// takes the same four.
    /// </summary>
    internal interface IProbeController
    {
        void SetProbe(int idProbe, int idInstrument, int idModule, int idTestPoint);

        void RemoveProbe(int idProbe, int idInstrument, int idModule, int idTestPoint);

        void RemoveAllProbes();

        /// <summary>
        /// This overload limits the removal to one instrument.
        /// </summary>
        void RemoveAllProbes(int idInstrument);
    }

    internal interface IRawByteAssignable
    {
        void Assign(byte[] rawData);

        /// <summary>
        /// Takes a slice of rawData given by sourceIndex and length.
        /// </summary>
        void Assign(byte[] rawData, int sourceIndex, int length);
    }

    /// <summary>
    /// Most Send, Ask and Poll members return bool, while the Set members return nothing.
    /// </summary>
    internal interface IMWDaiController : Acq.IController
    {
        void Connect();

        void Disconnect();

        bool IsConnected();

        void SetRFPower(bool value);

        void SetVcoModulation(bool value);

        void SetPinModulation(bool value);

        void SetVCOSource(bool value);

        void SetStartScopeAcq(bool value);

        void SetGNDin4(bool value);

        void SetADC1Gain(byte value);

        void SetADC1Source(byte value);

        void SetADC1Filter(byte value);

        void SetADC2Gain(byte value);

        void SetADC2Source(byte value);

        void SetADC2Filter(byte value);

        void SetADC3Gain(byte value);

        void SetADC3Source(byte value);

        void SetADC3Filter(byte value);

        void SetADC4Gain(byte value);

        byte GetADC4Gain();

        void SetADC4Source(byte value);

        void SetADC4Filter(byte value);

        void SetThermistorValue(float value);

        void SetScopeCh1Input(int value);

        void SetScopeCh2Input(int value);

        void SetScopeTrigLevel(float value);

        void SetScopeTrigSlope(int value);

        void SetScopeTrigSource(int value);

        bool SendScopeTrig();

        bool SendScopeTimeBase(int value);

        bool SendScopeSrc();

        bool SendCtrlReg();

        bool SendSWRCF(float data);

        bool SendADC1Command();

        bool SendADC2Command();

        bool SendADC3Command();

        bool SendADC4Command();

        void SendThermistorValue();

        bool AskPowerMeterData();

        bool AskAmmeterData();

        bool AskSWRMeterData();

        bool AskVoltmeterData();

        bool AskScopeData();

        bool AskFirmwareRevision();

        bool AskSWRFilterOut();

        bool SendACSource();

        void SetPowerMeterACGain(float gain);

        float GetPowerMeterACGain();

        void SetPowerMeterACFact(float factor);

        float GetPowerMeterACFact();

        bool SendToDAC(byte[] data, int nbrBytes, int addr);

        bool SendVCOFreq(float data);

        bool AskFreq();

        /// <summary>
        /// Both values come back through ref parameters, so the caller must assign them before the
        /// call.
        /// </summary>
        void GetFirmwareRevision(ref int model, ref int revNumber);

        bool PollScopeAcq();

        void SetAmpli60dB(bool value);

        bool GetAmpli60dB();
    }

    /// <summary>
    /// Values travel as object, so each caller casts according to the ScopeParam it asks for.
    /// </summary>
    internal interface IScopeAcqDataProvider : IAcqDataProvider
    {
        object GetParameter(ScopeParam param);

        object SetParameter(ScopeParam param, object val);
    }

    /// <summary>
    /// Single instances are addressed by type, and multiple instances by instanceId plus type.
    /// Because the factory is IDisposable, it can sit in a using statement.
    /// </summary>
    internal interface IRemFactory : System.IDisposable  
    {
        object CreateInstance(System.Type interfaceType, object[] args);
        object GetInstanceOf(System.Type type);
        void   DisposeInstanceOf(System.Type type);
        object CreateMultipleInstance(string instanceId, System.Type interfaceType, object[] args);
        object GetMultipleInstanceOf(string instanceId, System.Type type);
        void DisposeMultipleInstanceOf(string instanceId, System.Type type);
    }

    internal interface ITempo2
    {
        System.Drawing.PointF[] FitCurveToSize(System.Drawing.PointF[] curve, System.Drawing.Size screenSize);
    }

    internal delegate void ConnectEventHandler(object  sender, ConnectEventArgs args);

    /// <summary>
    /// The event uses a delegate from RaltaLia.Instruments, so this Acq interface depends on that
    /// namespace.
    /// </summary>
    internal interface IPmsmAskMeVf: System.IDisposable
    {
        /// <summary>
        /// fired when changes has to be received
        /// </summary>
        event RaltaLia.Instruments.InstrumentPmsmAskMeVfChangedHandler AskMeVfChanged;
    }

    /// <summary>
    /// Channel settings are set as whole arrays, one call per kind of setting. Connected is
    /// read-only here.
    /// </summary>
    internal interface IRefrigController : IController
    {
        void Connect();
        void Disconnect();
        void StartAcquisition();
        void StopAcquisition();
        void RestartAcquisition();
        int GetNumberOfChannel();
        void SetMeasurementDuration(int aDuration);
        void SetChans(int[] aChans);
        void SetChansHL(int[] aChanHL);
        void SetInputType(int[] aType);
        void SetOffsets(float[] aOffsets);
        void SetScales(float[] aScales);
        void SetRate(float aRate);
        float GetRate();
        void SetParameterInfoProvider(IHardwareParameterInfoProvider infoProvider);
        bool Connected { get; }
    }
	#endregion Public Interfaces
}
