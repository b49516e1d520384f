/*
 * Decodes a status byte followed by three four-byte correction words at offsets 1, 5 and 9. These
 * are in the same order that FSetInstrumentCorrections_Req writes them.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FGetInstrumentCorrections_Res : SNPFIMsg
    {

        public FGetInstrumentCorrections_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get
            {
                return (FI_STATE)Payload[0];
            }
        }

        public F_FI_DARWIN_IM_CORRECTIONS_HANGLE Corrections_HAngle
        {
            get
            {
                // Reads bytes 1 to 4. The cast to the corrections type keeps every bit of the
                // word, named or not.
                return (F_FI_DARWIN_IM_CORRECTIONS_HANGLE)BinConvert.BytesToUInt32(Payload, 1);
            }
        }

        public F_FI_DARWIN_IM_CORRECTIONS_VANGLE Corrections_VAngle
        {
            get
            {
                return (F_FI_DARWIN_IM_CORRECTIONS_VANGLE)BinConvert.BytesToUInt32(Payload, 5);
            }
        }

        public F_FI_DARWIN_IM_CORRECTIONS_MISC Corrections_Misc
        {
            get
            {
                return (F_FI_DARWIN_IM_CORRECTIONS_MISC)BinConvert.BytesToUInt32(Payload, 9);
            }
        }

    }
}
