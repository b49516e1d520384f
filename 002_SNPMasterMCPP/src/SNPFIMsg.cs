/*
 * Abstract FI message built on SNPMsg whose Payload is _Data without its first two bytes. Reading
 * it returns a new copy and writing it goes through SetFIPayload. Instances come from another FI
 * message, a plain SNPMsg or a native message pointer.
 */
using System;

namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPFIMsg
    // -----------------------------------------------------------------------------
    public abstract partial class SNPFIMsg : SNPMsg
    {
        /// <summary>
        /// Values use the top two bits of a 16-bit word, and the last three names alias REQ, so
        /// 0x4000 may print as any of the four.
        /// </summary>
        public enum EMsgType : ushort
        {
            EVT = 0xC000,
            RES = 0x8000,
            REQ = 0x4000,
            eCONFIRMED_REQUEST = REQ,
            FI_FUNCTION = REQ,
            CDC_CMD = REQ
        }

        public byte[] Payload
        {
            get
            {
                byte[] Payload = null;
                // With _Data of length 5 this copies _Data[2] to _Data[4] into a new 3-byte array;
                // changing it leaves the message untouched.
                Payload = new byte[(this._Data.Length - 2)];
                Array.Copy(this._Data, 2, Payload, 0, (this._Data.Length - 2));
                return Payload;
            }
            set
            {
                this.SetFIPayload(value);
            }
        }

        public SNPFIMsg(SNPFIMsg pInMsg)
        {
            this._FIAddressee = pInMsg._FIAddressee;
            this._FISender = pInMsg._FISender;
            this._ProtFlags = pInMsg._ProtFlags;
            // Arrays are references, so both messages share one _Data buffer.
            this._Data = pInMsg._Data;
        }

        public SNPFIMsg(SNPMsg pInMsg)
            : base(pInMsg)
        {
        }

        public unsafe SNPFIMsg(CSNPMsg* pInMsg) : base(pInMsg)
        {
        }
    }
}
