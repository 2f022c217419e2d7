/*
 * Binds the ADR touch product code to the shared ADR device base.
 */
namespace BRAMEDEX
{
    public class DeviceADRTouch : DeviceADR
    {
        public DeviceADRTouch(CommsInterface commsifc) : base(Device.BRAMEDEXProduct.ADRTouch, commsifc) { }
    }
}
