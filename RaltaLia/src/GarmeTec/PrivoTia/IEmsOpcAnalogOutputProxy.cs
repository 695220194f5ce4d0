namespace RaltaLia.GarmeTec.PrivoTia
{
    /// <summary>
    /// The OPC server's access to an Analog Output instrument: it updates the instrument from
    /// the OPC data (a DataInstAnalogOutput).
    /// </summary>
    internal interface IEmsOpcAnalogOutputProxy : IEmsOpcProxy
    {
    }
}
