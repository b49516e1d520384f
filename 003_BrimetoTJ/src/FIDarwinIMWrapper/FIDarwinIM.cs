using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    /// <summary>
    /// Driver address under which a unit's FI is acquired.
    /// </summary>
    public enum IMAcquireMode : byte
    {
        IM_MODE_SILENT = 1
    }

    /// <summary>
    /// Wrapper of the IM, the unit that reaches the other units and serves their update FIs.
    /// </summary>
    public class FIDarwinIM : FIDarwinBase
    {
        public FIDarwinIM()
            : base((byte)FInfo.FI_IM, 1)
        {
        }

        /// <summary>
        /// Tells the IM which update FIs to serve: F_PREPARE_UPDATE carries the list.
        /// </summary>
        public void SetFIUpdList(byte[] FIUpdList)
        {
            ReqRes(new SNPFIMsgGeneric(FIID, FIDrvID, SNPFIMsg.EMsgType.REQ, (UInt16)FUNCID_FI_DARWIN_IM.F_PREPARE_UPDATE, FIUpdList));
        }

        public uint CalcNewKey(uint Lock, uint Level)
        {
            // The instrument's unlock algorithm is not part of this library: no key is made.
            return 0;
        }
    }

    public class FGetLock_Req : SNPFIMsg
    {
        public FGetLock_Req(F_GET_LOCK_ACCESSLEVEL Level)
            : base(SNPFIMsg.EMsgType.FI_FUNCTION, (UInt16)FUNCID_FI_DARWIN_IM.F_GET_LOCK)
        {
            AddSNPData(BinConvert.UInt16ToBytes((UInt16)Level));
        }
    }

    /// <summary>
    /// Status at byte 0, the lock number at bytes 1-4.
    /// </summary>
    public class FGetLock_Res : SNPFIMsg
    {
        public FGetLock_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }

        public UInt32 Lock
        {
            get { return BinConvert.BytesToUInt32(Payload, 1); }
        }
    }

    public class FTryKey_Req : SNPFIMsg
    {
        public FTryKey_Req(UInt32 Key)
            : base(SNPFIMsg.EMsgType.FI_FUNCTION, (UInt16)FUNCID_FI_DARWIN_IM.F_TRY_KEY)
        {
            AddSNPData(BinConvert.UInt32ToBytes(Key));
        }
    }

    public class FTryKey_Res : SNPFIMsg
    {
        public FTryKey_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }
}
