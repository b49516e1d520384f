/*
 * Wraps a received message and exposes only its first payload byte, cast to FI_STATE.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FIMWriteI2C_Res : SNPFIMsg
    {

        public FIMWriteI2C_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get
            {
                return (FI_STATE)Payload[0];
            }
        }
    }
}
