/*
 * Builds function request 186 with nothing added to its payload.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FGetSystemMonitorData_Req : SNPFIMsg
    {
        //no payload
        public FGetSystemMonitorData_Req() : base((SNPFIMsg.EMsgType.FI_FUNCTION), 186)
        {
            //constructor
        }
    }
}
