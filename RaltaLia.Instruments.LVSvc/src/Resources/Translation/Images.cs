/*
 * Gives named access to SVG images embedded under the RaltaLia.Instruments.LVSvc.Resources.Images
 * resource namespace. Each getter builds a new SVGDocument on every access from that namespace and
 * a file name, so nothing is cached and no two callers share an instance. The images form three
 * groups: manual, voltage and reactive power.
 */
using System.Resources;
using RaltaLia.GarmeTec.SVG;

namespace RaltaLia.Instruments.LVSvc.Resources.Translation
{
    /// <summary>
    /// All members are static, so callers read them through the class name, and only code in this
    /// assembly can reach them.
    /// </summary>
    internal class Images
    {
        /// <summary>
        /// Every getter passes the same namespace string, and each file name is the property name
        /// plus ".svg". An added image should follow that pattern.
        /// </summary>
        internal static SVGDocument SVC_Manual
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Manual.svg"); }
        }
        internal static SVGDocument SVC_Manual_Facade
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Manual_Facade.svg"); }
        }
        /// <summary>
        /// The voltage group has six variants: base, facade, controller, scada, scada schematic and
        /// scada facade. The manual group has only base and facade.
        /// </summary>
        internal static SVGDocument SVC_Voltage
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Voltage.svg"); }
        }
        internal static SVGDocument SVC_Voltage_Facade
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Voltage_Facade.svg"); }
        }
        internal static SVGDocument SVC_Voltage_Controller
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Voltage_Controller.svg"); }
        }
        internal static SVGDocument SVC_Voltage_Scada
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Voltage_Scada.svg"); }
        }
        internal static SVGDocument SVC_Voltage_Scada_Schematic
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Voltage_Scada_Schematic.svg"); }
        }
        internal static SVGDocument SVC_Voltage_Scada_Facade
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Voltage_Scada_Facade.svg"); }
        }
        /// <summary>
        /// The reactive power group mirrors the voltage group's six variants one for one.
        /// </summary>
        internal static SVGDocument SVC_Reactive_Power
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Reactive_Power.svg"); }
        }
        internal static SVGDocument SVC_Reactive_Power_Facade
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Reactive_Power_Facade.svg"); }
        }
        internal static SVGDocument SVC_Reactive_Power_Controller
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Reactive_Power_Controller.svg"); }
        }
        internal static SVGDocument SVC_Reactive_Power_Scada
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Reactive_Power_Scada.svg"); }
        }
        internal static SVGDocument SVC_Reactive_Power_Scada_Schematic
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Reactive_Power_Scada_Schematic.svg"); }
        }
        internal static SVGDocument SVC_Reactive_Power_Scada_Facade
        {
            get { return new SVGDocument("RaltaLia.Instruments.LVSvc.Resources.Images", "SVC_Reactive_Power_Scada_Facade.svg"); }
        }
    }
}
