namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// The OPC server's access to the Digital Output instrument: it updates the instrument from
    /// the OPC data (a DataInstDigitalOutputModule).
    /// </summary>
    internal interface IEmsOpcDigitalOutputModuleProxy : IEmsOpcProxy
    {
    }
}
