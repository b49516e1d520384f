/*
 * Decodes a reply holding a status byte at index 0 and a single data byte at index 1.
 */
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FIMReadI2C_Res : SNPFIMsg
    {

        public FIMReadI2C_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get
            {
                return (FI_STATE)Payload[0];
            }
        }

        public byte Value
        {
            get
            {
                // Returns the one byte at index 1 as is.
                return Payload[1];
            }
        }
    }
}
