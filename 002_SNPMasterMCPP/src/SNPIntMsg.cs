/*
 * Base for internal messages, whose Payload is a new copy of _Data after its first byte. Building
 * one from a native pointer marks ProtFlags with 0x08, the bit OnSNPMsgMethod uses to raise
 * SNPInternalMsgRecv.
 */
using System;

namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsg
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsg : SNPMsg
    {
        /// <summary>
        /// No member has value 5 or 8, so such a byte prints as its number.
        /// </summary>
        public enum EIntMsgType : byte
        {
            REG = 1,
            REG_ACK = 2,
            UNREG = 3,
            UNREG_ACK = 4,
            NETEVENT = 6,
            ENUMERATE_FI = 7,
            NETQUERY = 9,
            NETQUERY_RES = 10,
            INITIALIZED = 11,
            INITIALIZED_RES = 12
        };

        public byte[] Payload
        {
            get
            {
                byte[] Payload = null;
                // _Data of length 4 gives a 3-byte copy of _Data[1] to _Data[3].
                Payload = new byte[(this._Data.Length - 1)];
                Array.Copy(this._Data, 1, Payload, 0, (this._Data.Length - 1));
                return Payload;
            }
        }

        public SNPIntMsg(SNPMsg Msg)
            : base(Msg)
        {
        }

        public SNPIntMsg(SNPIntMsg Msg)
            : base(Msg)
        {
            this.IntMsgType = Msg.IntMsgType;
        }

        public unsafe SNPIntMsg(CSNPMsg* pInMsg)
            : base(pInMsg) 
        {
            // OR keeps the other flag bits: 0x01 becomes 0x09.
            this._ProtFlags |= (byte)0x08;
        }
    }
}
