/*
 * Declares the calls the instruments make on the 9063 through one facade: reading the module's
 * serial number, configuring and starting a metering acquisition, driving the analog outputs, and
 * setting the SVC's control parameters. Results come back two ways: starting metering returns an
 * error type, while metering and SVC data arrive through the two events.
 */
using System.Collections;
using RaltaLia.Settings;

namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// What the instruments ask of the 9063 through the facade (BraviBexDaiController): its
	/// serial number, the metering acquisition, the analog outputs and the SVC.
	/// </summary>
	public interface IEmsDaiController
	{
		string GetModuleSerialNumber();

		/// <summary>
		/// Inputs are given per meter as an untyped ArrayList, so the compiler does not check the
		/// element types.
		/// </summary>
		void SetMeteringInputs(int meter, ArrayList inputs);
		void SetNbSamplePerInput(int nb);
		void SetNbCycles(int cycles);
		void SetBaseFrequency(int instrumentID, float samplingFrequency);
		float GetSampleFrequency(int instrumentID);
		BraviBexGlobal.ErrorType SetStartMeteringAcq(bool validation);
		event BraviBexGlobal.TransferMeteringHandler TransferMeteringEvent;

		void SetAnalogOutputFunction(int index, BraviBexAnalogOutput.FunctionType type);
		void SetAnalogOutputWaveform(int index, BraviBexAnalogOutput.Waveform waveform);
		void SetAnalogOuputFrequency(int index, float frequency);
		void SetAnalogOuputAmplitude(int index, float amplitude);
		void SetAnalogOutputStartStop(int index, StartStopStatus status);
		void SetAnalogOutputValue(int index, int value);
		void SetAnalogOutputWindSpeedValue(int index, float value);
		/// <summary>
		/// Output limits come back as integers per output index, unlike the float amplitude and
		/// frequency setters above.
		/// </summary>
		int GetOutputAOMax(int index);
		int GetOutputAOMin(int index);

		void SetSvcType(BraviBexSvc.FunctionType svcType);
		void SetSvcFiringAngleControl(BraviBexSvc.FiringAngleControlEnum firingAngleControl);
		void SetSvcFiringAngle(float firingAngle);
		void SetSvcPower(bool power);
		void SetSvcModeSVC(BraviBexSvc.CtrlModeSVC ctrlModeSVC);
		void SetSvcTscControl(BraviBexSvc.TscControlEnum tscControl);
		void SetSvcTsc1(BraviBexSvc.TscState tsc1);
		void SetSvcTsc2(BraviBexSvc.TscState tsc2);
		void SetSvcReference(float svcReference);
		void SetSvcKp(float svcKp);
		void SetSvcKi(float svcKi);
		void SetSvcPhaseAdjuster(float svcPhaseAdjuster);
		void RefreshSvc(BraviBexGlobal.PoolAdding poolAdding);
		event BraviBexGlobal.TransferSvcHandler TransferSvcEvent;
	}
}
