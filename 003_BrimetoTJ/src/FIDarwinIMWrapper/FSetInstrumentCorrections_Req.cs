/*
 * Builds function request 181 whose payload is three four-byte words: horizontal, vertical and
 * miscellaneous corrections. Each is cast to uint and converted by BinConvert. The order matches
 * the offsets 1, 5 and 9 that FGetInstrumentCorrections_Res reads after its status byte.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FSetInstrumentCorrections_Req : SNPFIMsg
    {
        public FSetInstrumentCorrections_Req(F_FI_DARWIN_IM_CORRECTIONS_HANGLE Corrections_HAngle,
                                             F_FI_DARWIN_IM_CORRECTIONS_VANGLE Corrections_VAngle,
                                             F_FI_DARWIN_IM_CORRECTIONS_MISC Corrections_Misc)
            : base(SNPFIMsg.EMsgType.FI_FUNCTION, 181)
        {
            //constructor

            AddSNPData(BinConvert.UInt32ToBytes((uint)Corrections_HAngle));
            AddSNPData(BinConvert.UInt32ToBytes((uint)Corrections_VAngle));
            AddSNPData(BinConvert.UInt32ToBytes((uint)Corrections_Misc));
        }
    }
}
