/*
 * Managed message classes that match the native CSNPMsg. SNPMsg holds the header bytes, DevID and
 * a data array; it can be built empty, from another message (which shares the array), or from a
 * native pointer (which copies DataLen bytes). SNPFIMsg keeps a two-byte header at the start of
 * _Data, with the message type in the top two bits and the function id in the low fourteen, and
 * appends the payload after it. SNPIntMsg reads fixed offsets of a ten-byte internal layout,
 * followed by a string.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPMsg
    // -----------------------------------------------------------------------------
    public class SNPMsg
    {
        protected byte _FIAddressee;
        protected byte _FISender;
        protected byte _ProtFlags;
        protected UInt32 _DevID;
        /// <summary>
        /// An empty array rather than null, so code that reads _Data.Length, such as CSNPDll.Send,
        /// works on a message built with no data.
        /// </summary>
        protected internal byte[] _Data = new byte[0];

        public SNPMsg()
        {
        }

        /// <summary>
        /// Copies the header; the data array is shared, as in the SNPFIMsg copy.
        /// </summary>
        public SNPMsg(SNPMsg pInMsg)
        {
            this._FIAddressee = pInMsg._FIAddressee;
            this._FISender = pInMsg._FISender;
            this._ProtFlags = pInMsg._ProtFlags;
            this._DevID = pInMsg._DevID;
            // Bytes written into the shared array later show in both messages; AddSNPData and
            // SetFIPayload make a new array and end the sharing.
            this._Data = pInMsg._Data;
        }

        public unsafe SNPMsg(CSNPMsg* pInMsg)
        {
            this._FIAddressee = pInMsg->FIAddressee;
            this._FISender = pInMsg->FISender;
            this._ProtFlags = pInMsg->ProtFlags;
            this._DevID = pInMsg->DevID;
            // The message owns its own copy, so it stays usable whatever happens to the native
            // buffer; DataLen 0 gives an empty array and copies nothing.
            this._Data = new byte[pInMsg->DataLen];
            Marshal.Copy((IntPtr)pInMsg->Data, this._Data, 0, this._Data.Length);
        }

        public byte FIAddressee
        {
            get { return this._FIAddressee; }
            set { this._FIAddressee = value; }
        }

        public byte FISender
        {
            get { return this._FISender; }
            set { this._FISender = value; }
        }

        public byte ProtFlags
        {
            get { return this._ProtFlags; }
        }

        /// <summary>
        /// Device the message came from (the local address of its FI).
        /// </summary>
        public UInt32 DevID
        {
            get { return this._DevID; }
        }

        public override string ToString()
        {
            return string.Format("FIA {0}, FIS {1}, DevID {2}", this._FIAddressee.ToString("x2"), this._FISender.ToString("x2"), this._DevID);
        }
    }

    public abstract partial class SNPFIMsg
    {
        public SNPFIMsg()
        {
            // Two zero bytes reserve the header, so MsgType and FunctID read as 0 until they are
            // set.
            this._Data = new byte[2];
        }

        public SNPFIMsg(EMsgType MsgType, UInt16 FunctID)
            : this()
        {
            this.MsgType = MsgType;
            this.FunctID = FunctID;
        }

        /// <summary>
        /// The first two bytes of _Data, little-endian: message type in the top two bits, function
        /// id below.
        /// </summary>
        private UInt16 Header
        {
            // Example: Data[0]=0x5A, Data[1]=0x40 gives 0x405A, so the type bits are 0x4000 and
            // FunctID is 0x5A = 90.
            get { return (UInt16)(this._Data[0] | (this._Data[1] << 8)); }
            set { this._Data[0] = (byte)value; this._Data[1] = (byte)(value >> 8); }
        }

        public EMsgType MsgType
        {
            get { return (EMsgType)(this.Header & 0xC000); }
            // The mask keeps the function id, so the EMsgType value must use only bits 14-15, the
            // bits the getter reads.
            set { this.Header = (UInt16)((this.Header & 0x3FFF) | (UInt16)value); }
        }

        public UInt16 FunctID
        {
            get { return (UInt16)(this.Header & 0x3FFF); }
            // Only 14 bits are kept: 0x4005 is stored as 5, and ids run from 0 to 16383.
            set { this.Header = (UInt16)((this.Header & 0xC000) | (value & 0x3FFF)); }
        }

        public void AddSNPData(byte[] Data)
        {
            // Each call copies the whole array once, and appended blocks follow in call order.
            byte[] NewData = new byte[this._Data.Length + Data.Length];
            this._Data.CopyTo(NewData, 0);
            Data.CopyTo(NewData, this._Data.Length);
            this._Data = NewData;
        }

        public void SetFIPayload(byte[] Payload)
        {
            // Cutting to two bytes keeps the header and drops the old payload; a shorter array
            // would be padded with zero bytes.
            Array.Resize(ref this._Data, 2);
            this.AddSNPData(Payload);
        }
    }

    // _Data of an internal message: type, FIID, SerNum (4 bytes), FIStatus, NetID, Event, StrLen, Str
    public partial class SNPIntMsg
    {
        public SNPIntMsg()
        {
            // Ten bytes cover offsets 0-9, so every fixed getter works on a new message; flag 0x08
            // is the bit that dm tests to pick an internal class.
            this._Data = new byte[10];
            this._ProtFlags = 0x08;
        }

        public EIntMsgType IntMsgType
        {
            get { return (EIntMsgType)this._Data[0]; }
            set { this._Data[0] = (byte)value; }
        }

        public byte FIID
        {
            get { return this._Data[1]; }
        }

        public UInt32 SerNum
        {
            // BitConverter reads in the machine's byte order, unlike the explicit little-endian
            // BinConvert.
            get { return BitConverter.ToUInt32(this._Data, 2); }
        }

        public byte FIStatus
        {
            get { return this._Data[6]; }
        }

        public byte NetID
        {
            get { return this._Data[7]; }
        }

        public SNPIntMsgNetEvent.EEvent Event
        {
            get { return (SNPIntMsgNetEvent.EEvent)this._Data[8]; }
        }

        public byte StrLen
        {
            get { return this._Data[9]; }
        }

        public string Str
        {
            // The string starts after the ten fixed bytes and is at most 255 bytes long; ASCII
            // decoding turns bytes above 0x7F into '?'.
            get { return Encoding.ASCII.GetString(this._Data, 10, this.StrLen); }
        }
    }
}
