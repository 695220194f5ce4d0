namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// The OPC server's access to the SVC instrument: it updates the instrument from the OPC
    /// data (a DataInstSvc).
    /// </summary>
    internal interface IEmsOpcSvcProxy : IEmsOpcProxy
    {
    }
}
