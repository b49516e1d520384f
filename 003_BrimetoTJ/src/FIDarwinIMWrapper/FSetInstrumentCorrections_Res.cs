/*
 * Wraps a received message and exposes only its first payload byte, cast to FI_STATE, as the
 * result status.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FSetInstrumentCorrections_Res : SNPFIMsg
    {

        public FSetInstrumentCorrections_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get
            {
                return (FI_STATE)Payload[0];
            }
        }
    }
}
