/*
 * Builds and decodes messages for the basic commands: storing a variable, self test, power state
 * and idle heartbeat. Each request class passes eCONFIRMED_REQUEST and its opcode to SNPFIMsg,
 * then appends its arguments with AddSNPData in the order they are written. Each response or event
 * class wraps a received SNPFIMsg and reads its fields from fixed offsets in Payload each time a
 * property is read. FIDarwinBase registers itself with FIWrapper in the same way FIAngle does.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;


namespace Brimeto.TJ.FIBaseWrapper
{
    public class FStoreVariable_Req : SNPFIMsg
    {
        public FStoreVariable_Req(UInt16 VarID, Byte[] Data)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FStoreVariable)
        {
            // The two-byte VarID goes before Data, so the variable ID sits at the start of the
            // request payload and Data follows it unchanged.
            AddSNPData(BinConvert.UInt16ToBytes(VarID));
            AddSNPData(Data);
        }
    }


    public class FStoreVariable_Res : SNPFIMsg
    {
        public FStoreVariable_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            // Status takes the first payload byte, and the VarID sent back in the reply takes
            // offsets 1 and 2.
            get { return (FI_STATE)Payload[0]; }
        }

        public UInt16 VarID
        {
            get { return BinConvert.BytesToUInt16(Payload, 1); }
        }
    }


    /// <summary>
    /// Uses the same layout as FStoreVariable_Res: a status byte, then a two-byte VarID from offset
    /// 1.
    /// </summary>
    public class StoreVariable_Evt : SNPFIMsg
    {
        public StoreVariable_Evt(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }

        public UInt16 VarID
        {
            get { return BinConvert.BytesToUInt16(Payload, 1); }
        }
    }


    public class FSelfTest_Req : SNPFIMsg
    {
        public FSelfTest_Req(Byte TestID)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FSelfTest)
        {
            // The whole payload is the single TestID byte.
            AddSNPData(new Byte[] { TestID });
        }
    }


    public class FSelfTest_Res : SNPFIMsg
    {
        public FSelfTest_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }

        public override string ToString()
        {
            // Gives the FI_STATE name of the status byte, or its number if the byte matches no
            // named value.
            return Status.ToString();
        }
    }


    public class FSetPowerState_Req : SNPFIMsg
    {
        public FSetPowerState_Req(F_SET_POWER_STATE_STATE State)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FSetPowerState)
        {
            // The enum is cut down to one byte, so a state value above 255 would lose its high
            // bits.
            AddSNPData(new Byte[] { (byte)State });
        }
    }


    public class FSetPowerState_Res : SNPFIMsg
    {
        public FSetPowerState_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class PowerStateSet_Evt : SNPFIMsg
    {
        public PowerStateSet_Evt(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        /// <summary>
        /// Unlike the other decoders here, this event puts State at offset 0 and Status at offset
        /// 1.
        /// </summary>
        public F_SET_POWER_STATE_STATE State
        {
            get { return (F_SET_POWER_STATE_STATE)Payload[0]; }
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[1]; }
        }
    }


    public class FEnableIdleHeartbeat_Req : SNPFIMsg
    {
        public FEnableIdleHeartbeat_Req(Byte Enable)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FEnableIdleHeartbeat)
        {
            AddSNPData(new byte[] { Enable });
        }
    }


    public class FEnableIdleHeartbeat_Res : SNPFIMsg
    {
        public FEnableIdleHeartbeat_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public Byte MaxTimeIdleHeartBeat
        {
            // This reply has no status byte, and its first payload byte is returned raw as the
            // idle heartbeat time value.
            get { return Payload[0]; }
        }
    }


    public class IdleHeartbeat_Evt : SNPFIMsg
    {
        public IdleHeartbeat_Evt(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }


    public class FIDarwinBase : FIWrapper.FIWrapper
    {

        public FIDarwinBase(byte FIAdr, byte FIDrvAdr)
            : base(FIAdr, FIDrvAdr)
        {
            // Registers the wrapper right after FIWrapper's constructor has run on FIAdr and
            // FIDrvAdr.
            RegisterDerivedFI(this);
        }
    }
}
