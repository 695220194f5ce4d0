/*
 * Pairs a data instrument with a flag that marks initial data, for the event sink's
 * NotifyingOpcServer event; both values are read-only after construction.
 */
using System;

namespace RaltaLia.Instruments
{
	/// <summary>
	/// Summary description for OpcServerEventArgs.
	/// </summary>
    [Serializable]
    public class OpcServerEventArgs : EventArgs
	{
		private IDataInstrument dataInst;
		private bool initialData;
        
		public OpcServerEventArgs(IDataInstrument data, bool init)
		{
			this.dataInst=data;
			this.initialData = init;
		}

        public IDataInstrument DataInst
		{
            get { return dataInst; }
		}

        public bool InitialData
		{
			get{return initialData;}
		}
	}
    
}
