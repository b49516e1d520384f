using System;
using System.Linq;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinUpdateWrapper
{
    /// <summary>
    /// Wrapper of an update FI, which the IM serves for a unit while its firmware is updated.
    /// </summary>
    public class FIDarwinUpdate : FIDarwinBase
    {
        /// <param name="FIID">The update FI.</param>
        /// <param name="FIUpdList">The update FIs of the package; the IM is told them through FIDarwinIM.SetFIUpdList.</param>
        public FIDarwinUpdate(byte FIID, byte[] FIUpdList)
            : base(FIID, 1)
        {
        }
    }

    public class FStartUpdate_Req : SNPFIMsg
    {
        public FStartUpdate_Req(Byte Flags)
            : base(SNPFIMsg.EMsgType.FI_FUNCTION, (UInt16)FUNCID_FI_DARWIN_UPDATE.F_START_UPDATE)
        {
            AddSNPData(new Byte[] { Flags });
        }
    }

    /// <summary>
    /// Starts the update in the boot loader; it is answered as F_START_UPDATE.
    /// </summary>
    public class FStartUpdateBootloader_Req : SNPFIMsg
    {
        public FStartUpdateBootloader_Req(Byte Flags)
            : base(SNPFIMsg.EMsgType.FI_FUNCTION, (UInt16)FUNCID_FI_DARWIN_UPDATE.F_START_UPDATE_BOOTLOADER)
        {
            AddSNPData(new Byte[] { Flags });
        }
    }

    public class FStartUpdate_Res : SNPFIMsg
    {
        public FStartUpdate_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    /// <summary>
    /// Final flag, sector number, the 2-byte length, then that many bytes of Buffer.
    /// </summary>
    public class FUpdateWriteSector_Req : SNPFIMsg
    {
        public FUpdateWriteSector_Req(Byte FinalSector, Byte Sector, UInt16 Length, Byte[] Buffer)
            : base(SNPFIMsg.EMsgType.FI_FUNCTION, (UInt16)FUNCID_FI_DARWIN_UPDATE.F_UPDATE_WRITE_SECTOR)
        {
            AddSNPData(new Byte[] { FinalSector, Sector });
            AddSNPData(BinConvert.UInt16ToBytes(Length));
            AddSNPData(Buffer.Take(Length).ToArray());
        }
    }

    /// <summary>
    /// Status at byte 0, then the length the next sector is to have.
    /// </summary>
    public class FUpdateWriteSector_Res : SNPFIMsg
    {
        public FUpdateWriteSector_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }

        public Int16 NextBlockLen
        {
            get { return BinConvert.BytesToInt16(Payload, 1); }
        }
    }

    /// <summary>
    /// EV_UPDATE: the two bytes name the program type the unit wants next.
    /// </summary>
    public class Update_Evt : SNPFIMsg
    {
        public Update_Evt(SNPFIMsg Msg) : base(Msg) { }

        public EV_UPDATE_PRG_TYPE PrgType
        {
            get { return (EV_UPDATE_PRG_TYPE)BinConvert.BytesToUInt16(Payload, 0); }
        }
    }

    public class Update_Completed_Evt : SNPFIMsg
    {
        public Update_Completed_Evt(SNPFIMsg Msg) : base(Msg) { }
    }
}
