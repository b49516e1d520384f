/*
 * Concrete FI message with free message type, function ID and payload. It is built from a native
 * pointer, from explicit fields, or empty, and prints its payload as hex.
 */
using System;

namespace SNPMasterMCPP
{
    public class SNPFIMsgGeneric : SNPFIMsg
    {
        public unsafe SNPFIMsgGeneric(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public SNPFIMsgGeneric(byte FIAddressee, byte FISender, EMsgType MsgType, UInt16 FunctID, byte[] Payload)
        {
            this.FIAddressee = FIAddressee;
            this.FISender = FISender;
            this.MsgType = MsgType;
            this.FunctID = FunctID;
            this.Payload = Payload;
        }
        public SNPFIMsgGeneric()
            : base()
        {
        }
        public override string ToString()
        {
            byte[] Payload = null;
            string PayloadStr = null;
            Payload = this.Payload;
            for (int i = 0; i < Payload.Length; i++)
            {
                // Each byte becomes two lowercase hex digits plus a comma: {0x0A, 0xFF} gives "0a,
                // ff, "; an empty payload leaves null, which string.Format prints as nothing.
                PayloadStr = PayloadStr + Payload[i].ToString("x2") + ", ";
            }
            string ret = string.Format("{0}, MsgType {1}, FunctID {2}, Data {3}", base.ToString(), this.MsgType, this.FunctID, PayloadStr);
            return ret;
        }
    }
}
