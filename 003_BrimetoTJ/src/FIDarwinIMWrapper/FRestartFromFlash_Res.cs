/*
 * Wraps a received message and exposes only its first payload byte as the status.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FRestartFromFlash_Res : SNPFIMsg
    {

        public FRestartFromFlash_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get
            {
                return (FI_STATE)Payload[0];
            }
        }

    }
}
