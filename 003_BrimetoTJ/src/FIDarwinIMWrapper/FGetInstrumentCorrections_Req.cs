/*
 * Builds function request 180 with nothing added to its payload.
 */
using SNPMasterMCPP;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FGetInstrumentCorrections_Req : SNPFIMsg
    {
        public FGetInstrumentCorrections_Req() : base(SNPFIMsg.EMsgType.FI_FUNCTION, 180)
        {
            //constructor
        }
    }
}
