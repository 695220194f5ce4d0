/*
 * Declares what an instrument proxy must accept and answer. Configuration is pushed in through
 * callbacks: input types and limits, encoders, ranges, units, packages, network frequency, form
 * factor and board revision. It also covers per-instrument error queries, stop and reconnect
 * commands, connection and DAI module state, feature enables, and pausing and resuming. Only the
 * last-error getters, GetConnectionState, IsSolarInverter, IsBess and GetIndex return data.
 */
using RaltaLia.GarmeTec.PrivoTia;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal;

namespace RaltaLia.Instruments
{
    public interface IEmsProxy
    {
        void AIChanged(int[] types);
        void AIMaxChanged(float[] max);
        void AIMinChanged(float[] min);
        void EncoderChanged(BraviBexGlobal.EncoderEnum encoder, int index);
        void RangeChanged(int[] range, int index);
        void UnitsChanged(int unitsType);
        void AvailablePackages(int[] packages9063, int packages8960);
        void SetACNetwork(ACNetwork networkFreq);
        void SetFormFactor(FormFactor formfactor);
        void SetRevisionBoard(int revisionBoard);

        void ActivateInstrument(string instrument);

        /// <summary>
        /// Each getter returns a plain int error code for one instrument, and the interface gives
        /// the values no meaning.
        /// </summary>
        int GetSynchroscopeLastError();
        int GetChopperLastError();
        int GetThyristorLastError();
        int GetHomeEnergyLastError();
        int GetPwmRectifierLastError();
        int GetPmsmLastError();
        int GetGeneratorLastError();
        int GetSvcLastError();
        int GetStatComLastError();
        int GetDfigLastError();

        /// <summary>
        /// StopVelo, StopSynchroscope and Stop8540 have no Reconnect counterpart in this interface.
        /// </summary>
        void StopChopper();
        void StopPmsm();
        void StopVelo();
        void StopGeneratorCtrl();
        void StopHomeEnergy();
        void StopThyristor();
        void StopSvc();
        void StopHvdc();
        void StopPWMRectifier();
        void StopSynchroscope();
        void StopStatCom();
        void StopDfig();
        void Stop8960();
        void Stop8540();

        void Reconnect8960();
        void ReconnectChopper();
        void ReconnectThyristor();
        void ReconnectHomeEnergy();
        void ReconnectPWMRectifier();
        void ReconnectPmsm();
        void ReconnectGeneratorCtrl();
        void ReconnectHvdc();
        void ReconnectSvc();
        void ReconnectStatCom();
        void ReconnectDfig();
        /// <summary>
        /// The setter is keyed by serial number, but the getter takes no key, so it reports one
        /// state per proxy.
        /// </summary>
        void SetConnectionState(string serialNumber, ConnectionState state);
        ConnectionState GetConnectionState();
        void Set8960NotAvailable();
        void Set8960Available();
        void SetDAIOpened(int moduleIndex);
        void SetDAIClosed();
        void DAISlaveAvailable(bool value);
        /// <summary>
        /// Each passes both a module index and the controller that goes with it.
        /// </summary>
        void SetModuleIndexForScadaStatCom(int index, IEmsDaiController controller);
        void SetModuleIndexForPMSG(int index, IEmsDaiController controller);
        void SetModuleIndexForDFIGDual(int index, IEmsDaiController controller);

        /// <summary>
        /// Only the solar inverter and BESS enables can be read back, through IsSolarInverter and
        /// IsBess.
        /// </summary>
        void EnablePmsg(bool value);
        void EnableSolarInverter(bool value);
        void EnableBess(bool value);
        bool IsSolarInverter();
        bool IsBess();

        void EnableDfigDual(bool value);
        void EnableApp(bool value);


        void SetContRefAtOpening();
        int GetIndex();

        void PauseInstruments();
        void ResumeInstruments();
    }
}
