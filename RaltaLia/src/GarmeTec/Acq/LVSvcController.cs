/*
 * Drives an SVC instrument on module 9063 by building byte commands and queuing them on the shared
 * data receiver. OpenSvc registers the controller with the receiver and queues an open command,
 * and CloseSvc queues a close command. Every setter stores its value and then calls SetInitControl
 * at once, which re-encodes the whole settings state into the inherited initCtrl buffer and queues
 * it, so each single change sends the full block. RefreshSvc queues a data request, and
 * ConvertData decodes the reply bytes into floats.
 */
using RaltaLia.GarmeTec.PrivoTia;

namespace RaltaLia.GarmeTec.Acq
{
    class LVSvcController : BraviBexInstrumentController
    {
        /// <summary>
        /// SetInitControl encodes these start values until the setters change them; with them, Kp
        /// becomes 1 × 512 = 512 and Ki becomes 4 / 200 × 32767 ≈ 655.3 before conversion.
        /// </summary>
        private float svcReference = 120;
        private float svcKp = 1;
        private float svcKi = 4;

        private BraviBexSvc.FunctionType svcType;
        private bool svcOpened;
        private bool svcPower;
        private BraviBexSvc.FiringAngleControlEnum svcFiringAngleControl;
        private float svcFiringAngle;
        private BraviBexSvc.CtrlModeSVC svcModeSVC;
        private BraviBexSvc.TscControlEnum svcTscControl;
        private BraviBexSvc.TscState svcTsc1 = BraviBexSvc.DEFAULT_TSC;
        private BraviBexSvc.TscState svcTsc2 = BraviBexSvc.DEFAULT_TSC;
        private float svcPhaseAdjuster;

        public LVSvcController(LVAcqEmsDaiDataReceiver dr)
        {
            instrument = BraviBexGlobal.Instrument.Svc;
            dataReceiver = dr;
        }

        /// <summary>
        /// Registers this controller with the receiver and sets the opened flag before queuing the
        /// one-byte open command; the flag is set whatever AddCommand9063 returns.
        /// </summary>
        public bool OpenSvc()
        {
            dataReceiver.SetSvcController(this);
            svcOpened = true;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.OpenSvc;
            cmd.command = new byte[1];
            cmd.command[0] = 0x0a;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }
        public bool CloseSvc()
        {
            svcOpened = false;
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.CloseSvc;
            cmd.command = new byte[1];
            cmd.command[0] = 0x0b;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }

        public void SetSvcType(BraviBexSvc.FunctionType type)
        {
            svcType = type;
            SetInitControl();
        }
        public BraviBexSvc.FunctionType GetSvcType()
        {
            return svcType;
        }
        public BraviBexSvc.FiringAngleControlEnum GetSvcFiringAngleControl()
        {
            return svcFiringAngleControl;
        }
        public void SetSvcFiringAngleControl(BraviBexSvc.FiringAngleControlEnum firingAngleControl)
        {
            svcFiringAngleControl = firingAngleControl;
            SetInitControl();
        }
        public void SetSvcFiringAngle(float firingAngle)
        {
            svcFiringAngle = firingAngle;
            SetInitControl();
        }
        public void SetSvcPower(bool power)
        {
            svcPower = power;
            SetInitControl();
        }
        public bool SvcOpened
        {
            get { return svcOpened; }
        }
        public bool GetSvcPower()
        {
            return svcPower;
        }
        public void SetSvcModeSVC(BraviBexSvc.CtrlModeSVC modeSVC)
        {
            svcModeSVC = modeSVC;
            SetInitControl();
        }
        public BraviBexSvc.CtrlModeSVC GetSvcModeSVC()
        {
            return svcModeSVC;
        }
        public void SetSvcTscControl(BraviBexSvc.TscControlEnum tscControl)
        {
            svcTscControl = tscControl;
            SetInitControl();
        }
        public void SetSvcTsc1(BraviBexSvc.TscState tsc1)
        {
            svcTsc1 = tsc1;
            SetInitControl();
        }
        public void SetSvcTsc2(BraviBexSvc.TscState tsc2)
        {
            svcTsc2 = tsc2;
            SetInitControl();
        }
        public void SetSvcReference(float reference)
        {
            svcReference = reference;
            SetInitControl();
        }
        public void SetSvcKp(float kp)
        {
            svcKp = kp;
            SetInitControl();
        }
        public void SetSvcKi(float ki)
        {
            svcKi = ki;
            SetInitControl();
        }
        public void SetSvcPhaseAdjuster(float phaseAdjuster)
        {
            svcPhaseAdjuster = phaseAdjuster;
            SetInitControl();
        }
        #region Receive data
        public void RefreshSvc(BraviBexGlobal.PoolAdding poolAdding)
        {
            AskSvcData(poolAdding);
        }
        /// <summary>
        /// Queues an empty request with length 20 using IfNotAdded, whereas the open, close and
        /// control commands use Always.
        /// </summary>
        private bool AskSvcData(BraviBexGlobal.PoolAdding poolAdding)
        {
            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.AskSvcData;
            cmd.command = new byte[0];
            cmd.length = 20;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.IfNotAdded);
        }
        /// <summary>
        /// Needs at least three input bytes and three output slots. Bytes 0 and 1 form a big-endian
        /// 16-bit value, so 0x01, 0x2C gives 300. Slot 1 is bit 0 of byte 2 (0 or 1), but slot 2
        /// keeps bit 1 in place, so it reads 0 or 2.
        /// </summary>
        public void ConvertData(byte[] data, float[] realData)
        {
            realData[0] = data[0] * 256 + data[1];
            realData[1] = data[2] & 0x01;
            realData[2] = data[2] & 0x02;
        }
        #endregion

        /// <summary>
        /// Rebuilds the control block from the current fields on every call. Bytes 1, 2 and 9 to 20
        /// are not written here and keep whatever the buffer already holds.
        /// </summary>
        public bool SetInitControl()
        {
            initCtrl[0] = 0x00;
            // Byte 0 stays zero unless the type is StaticVarCompensator, where Manual mode gets
            // one code and every other mode another.
            if (svcType == BraviBexSvc.FunctionType.StaticVarCompensator)
            {
                if (svcModeSVC == BraviBexSvc.CtrlModeSVC.Manual) initCtrl[0] += 0x4e;
                else initCtrl[0] += 0x4f;
            }
            // The upper bits carry the receiver's AC network index plus one, times 0x20. For index
            // 0 that is 0x20, and with AI1 firing control, DI TSC control and power on, the byte
            // becomes 0x27.
            initCtrl[3] = (byte)((((int)dataReceiver.ACNetwork) + 1) * 0x20);
            if (svcFiringAngleControl == BraviBexSvc.FiringAngleControlEnum.AI1) initCtrl[3] += 0x02;
            if (svcTscControl == BraviBexSvc.TscControlEnum.DI) initCtrl[3] += 0x04;
            initCtrl[3] |= (byte)(svcPower ? 0x01 : 0x00);
            initCtrl[4] = 0;
            if (svcTsc1 == BraviBexSvc.TscState.SwitchedIn) initCtrl[4] += 0x04;
            if (svcTsc2 == BraviBexSvc.TscState.SwitchedIn) initCtrl[4] += 0x08;
            // Mode bits in byte 4 are added only for StaticVarCompensator in the two automatic
            // modes; any other mode adds nothing.
            if (svcType == BraviBexSvc.FunctionType.StaticVarCompensator)
                switch (svcModeSVC)
                {
                    case BraviBexSvc.CtrlModeSVC.AutomaticReactivePower: initCtrl[4] += 0xc0; break;
                    case BraviBexSvc.CtrlModeSVC.AutomaticVoltage: initCtrl[4] += 0xa0; break;
                }
            // Bytes 5 and 6 carry the reference in the non-Manual StaticVarCompensator modes.
            // Otherwise they carry the firing angle scaled so that 180 maps to 4095, so 90 gives
            // 2047.5.
            if (svcType == BraviBexSvc.FunctionType.StaticVarCompensator && svcModeSVC != BraviBexSvc.CtrlModeSVC.Manual)
            {
                Utils.ConvertFloatInTwoBytes(svcReference, ref initCtrl[5], ref initCtrl[6]);
            }
            else
            {
                Utils.ConvertFloatInTwoBytes(svcFiringAngle * 4095f / 180f, ref initCtrl[5], ref initCtrl[6]);
            }
            // The phase adjuster is offset by 90, so -90 encodes as 0 and +90 as 180.
            Utils.ConvertFloatInTwoBytes(svcPhaseAdjuster + 90f, ref initCtrl[7], ref initCtrl[8]);
            Utils.ConvertFloatInTwoBytes(svcKp * 512f, ref initCtrl[21], ref initCtrl[22]);
            Utils.ConvertFloatInTwoBytes(svcKi / 200 * 32767f, ref initCtrl[23], ref initCtrl[24]);

            BraviBexCommand cmd = new BraviBexCommand();
            cmd.name = BraviBexGlobal.Commands.SetInitSvc;
            // The command refers to the initCtrl array itself; no copy is made here.
            cmd.command = initCtrl;
            cmd.length = 0;
            cmd.module = BraviBexGlobal.Module.Module9063;
            return dataReceiver.AddCommand9063(cmd, BraviBexGlobal.PoolAdding.Always);
        }
    }
}
