/*
 * Builds function request 163 with no payload.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FRestartFromFlash_Req : SNPFIMsg
    {
        public FRestartFromFlash_Req() : base(SNPFIMsg.EMsgType.FI_FUNCTION, 163) { }
    }
}
