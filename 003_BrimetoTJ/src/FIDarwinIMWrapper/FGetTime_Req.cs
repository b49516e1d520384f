/*
 * Builds function request 215 with an empty payload.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FGetTime_Req : SNPFIMsg
    {
        public FGetTime_Req() : base(SNPFIMsg.EMsgType.FI_FUNCTION, 215)
        {
            //constructor
        }
    }
}
