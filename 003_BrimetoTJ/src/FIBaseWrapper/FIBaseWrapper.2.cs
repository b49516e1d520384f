using System;
using System.Linq;
using SNPMasterMCPP;
using Brimeto.TJ.FIDarwinIMWrapper;

namespace Brimeto.TJ.FIBaseWrapper
{
    /// <summary>
    /// Version of a program as the instrument keeps it: "V1.2.3" is Type 'V', Major 1, Sub 2,
    /// Steps 3.
    /// </summary>
    public struct VersionInfo
    {
        public byte Type;
        public byte Major;
        public byte Sub;
        public byte Steps;

        public override string ToString()
        {
            return string.Format("{0}{1}.{2}.{3}", (char)Type, Major, Sub, Steps);
        }
    }

    /// <summary>
    /// Variables every unit has, with the numbers of the modules' VARID enums.
    /// </summary>
    public enum VARIABLEIDs : ushort
    {
        VAR_VERSION = VARID_FI_DARWIN_IM.VAR_PROG_VERSION,
        VAR_HARDWARE_VERSION = VARID_FI_DARWIN_IM.VAR_HW_VERSION,
        VAR_BOARD_SERNO = VARID_FI_DARWIN_IM.VAR_SERIAL_NR,
        VAR_PACKAGE_VERSION = VARID_FI_DARWIN_IM.VAR_PACKAGE_VERSION
    }

    public enum EventIDs : ushort
    {
        EV_ERROR = 96,
        EV_LONG_ERROR = 97
    }

    /// <summary>
    /// FIIDs of units; FI_IM is the IM, which is updated through its own FI.
    /// </summary>
    public enum FInfo : byte
    {
        FI_IM = 3,
        FI_ANT = 80,
        FI_INC = 81,
        FI_SPS = 82
    }

    public class FGetVariable_Req : SNPFIMsg
    {
        public FGetVariable_Req(UInt16 VarID)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FGetVariable)
        {
            AddSNPData(BinConvert.UInt16ToBytes(VarID));
        }
    }

    /// <summary>
    /// Status at byte 0, the variable id at bytes 1-2, then the value.
    /// </summary>
    public class FGetVariable_Res : SNPFIMsg
    {
        public FGetVariable_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }

        public Byte[] Var
        {
            get { return Payload.Skip(3).ToArray(); }
        }
    }

    public class FStop_Req : SNPFIMsg
    {
        public FStop_Req(Byte StopMode)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FStop)
        {
            AddSNPData(new Byte[] { StopMode });
        }
    }

    public class Error_Evt : SNPFIMsg
    {
        public Error_Evt(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public UInt16 Error
        {
            get { return BinConvert.BytesToUInt16(Payload, 0); }
        }
    }

    /// <summary>
    /// Error code at bytes 0-1, the FI that reported it at byte 2, more information at bytes 3-6.
    /// </summary>
    public class LongError_Evt : SNPFIMsg
    {
        public LongError_Evt(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public UInt16 Error
        {
            get { return BinConvert.BytesToUInt16(Payload, 0); }
        }

        public Byte ReportingFI
        {
            get { return Payload[2]; }
        }

        public UInt32 Info
        {
            get { return BinConvert.BytesToUInt32(Payload, 3); }
        }
    }
}
