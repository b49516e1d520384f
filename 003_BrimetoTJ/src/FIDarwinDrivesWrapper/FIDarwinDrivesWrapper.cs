/*
 * Builds and decodes the messages for the drive commands: enabling drives and traces, setting
 * angles, positioning, joystick turns, reset, modes and temperature. Each request constructor
 * passes eCONFIRMED_REQUEST and its opcode to SNPFIMsg, then appends fields with AddSNPData; that
 * call order is the byte layout on the wire. One-byte drive IDs, axes and flags are written with a
 * byte cast, and angles, speeds and temperatures are written as four bytes through BinConvert.
 * Every response class reads Status from Payload[0], and FGetTemperature_Res also reads a value
 * that follows it.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinDrivesWrapper
{
    public class FEnableDrives_Req : SNPFIMsg
    {
        public FEnableDrives_Req(Byte enable)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.F_ENABLE_DRIVES)
        {
            // The enable byte is sent as given, so any value from 0 to 255 goes through unchecked.
            AddSNPData(new Byte[] { enable});
        }
    }

    public class FEnableDrives_Res : SNPFIMsg
    {
        public FEnableDrives_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class FEnableControlTrace_Req : SNPFIMsg
    {
        public FEnableControlTrace_Req(F_ENABLE_CONTROL_TRACE_DRIVE_ID drive_id, Byte enable)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.F_ENABLE_CONTROL_TRACE)
        {
            // The drive ID byte goes first and the enable byte second, which makes a two-byte
            // payload.
            AddSNPData(new Byte[] { (byte)drive_id });
            AddSNPData(new Byte[] { enable});
        }
    }

    public class FEnableControlTrace_Res : SNPFIMsg
    {
        public FEnableControlTrace_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class FSetTargetAngle_Req : SNPFIMsg
    {
        public FSetTargetAngle_Req(F_SET_TARGET_ANGLE_DRIVE_ID drive_id, Int32 angle)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.F_SET_TARGET_ANGLE)
        {
            // The payload has five bytes: the drive ID, then the signed angle as four bytes from
            // Int32ToBytes, so a negative angle such as -1000 keeps its sign.
            AddSNPData(new Byte[] { (byte)drive_id });
            AddSNPData(BinConvert.Int32ToBytes(angle));
        }
    }

    public class FSetTargetAngle_Res : SNPFIMsg
    {
        public FSetTargetAngle_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class FSetCurrentAngle_Req : SNPFIMsg
    {
        public FSetCurrentAngle_Req(F_SET_CURRENT_ANGLE_DRIVE_ID drive_id, Int32 angle)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.F_SET_CURRENT_ANGLE)
        {
            AddSNPData(new Byte[] { (byte)drive_id });
            // Same five-byte layout as FSetTargetAngle_Req (drive ID, then signed angle) but with
            // the F_SET_CURRENT_ANGLE opcode.
            AddSNPData(BinConvert.Int32ToBytes(angle));
        }
    }

    public class FSetCurrentAngle_Res : SNPFIMsg
    {
        public FSetCurrentAngle_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

 
    public class FSetCurrentAngles_Req : SNPFIMsg
    {
        public FSetCurrentAngles_Req( Int32 angleH, Int32 angleV)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.F_SET_CURRENT_ANGLES)
        {
            // Both axes go in one eight-byte request with no drive ID: angleH first, then angleV.
            AddSNPData(BinConvert.Int32ToBytes(angleH));
            AddSNPData(BinConvert.Int32ToBytes(angleV));
        }
    }

    public class FSetCurrentAngles_Res : SNPFIMsg
    {
        public FSetCurrentAngles_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class FReset_Req : SNPFIMsg
    {
        public FReset_Req( Byte dummy)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.F_RESET)
        {
            // The one-byte argument is the whole payload and is passed through unchanged.
            AddSNPData(new Byte[] { dummy });
        }
    }

    public class FReset_Res : SNPFIMsg
    {
        public FReset_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }
    public class FSetWorkingMode_Req : SNPFIMsg
    {
        public FSetWorkingMode_Req(F_SET_WORKING_MODE_MODE mode)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FSetWorkingMode)
        {
            // The mode is widened to a four-byte UInt32, while the other enum arguments in this
            // file are sent as one byte.
            AddSNPData(BinConvert.UInt32ToBytes((UInt32)mode));
        }
    }

    public class FSetWorkingMode_Res : SNPFIMsg
    {
        public FSetWorkingMode_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class FSetHoldingMode_Req : SNPFIMsg
    {
        public FSetHoldingMode_Req(bool onOff)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FSetHoldingMode)
        {
            // true becomes 1 and false becomes 0 in a one-byte payload.
            byte[] data = new byte[] { onOff?(byte)1:(byte)0 };
            AddSNPData(data);
        }
    }

    public class FSetHoldingMode_Res : SNPFIMsg
    {
        public FSetHoldingMode_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class FDrivesPositionHV_Req : SNPFIMsg
    {
        public FDrivesPositionHV_Req(F_DRIVES_POSITION_H_V_AXIS axis,
                                  UInt32 hAngle,
                                  UInt32 vAngle, 
                                  UInt32 accuracy, 
                                  UInt32 speed, 
                                  UInt32 acceleration)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FDrivesPositionHV)
        {
            // The layout is one axis byte, then hAngle, vAngle, accuracy, speed and acceleration
            // as four bytes each, making 21 bytes. Both angles are sent whatever the axis value
            // is.
            AddSNPData(new Byte[] { (byte)axis });
            AddSNPData(BinConvert.UInt32ToBytes(hAngle));
            AddSNPData(BinConvert.UInt32ToBytes(vAngle));
            AddSNPData(BinConvert.UInt32ToBytes(accuracy));
            AddSNPData(BinConvert.UInt32ToBytes(speed));
            AddSNPData(BinConvert.UInt32ToBytes(acceleration));
        }
    }

    public class FDrivesPositionHV_Res : SNPFIMsg
    {
        public FDrivesPositionHV_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class FDrivesJoystickTurn_Req : SNPFIMsg
    {
        public FDrivesJoystickTurn_Req(Int32 hSpeed,
                                  Int32 vSpeed,
                                  UInt32 acceleration)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FDrivesJoystickTurn)
        {
            // The horizontal and vertical speeds are signed Int32 values and acceleration is
            // unsigned; together they make a 12-byte payload.
            AddSNPData(BinConvert.Int32ToBytes(hSpeed));
            AddSNPData(BinConvert.Int32ToBytes(vSpeed));
            AddSNPData(BinConvert.UInt32ToBytes(acceleration));
        }
    }

    public class FDrivesJoystickTurn_Res : SNPFIMsg
    {
        public FDrivesJoystickTurn_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }

    public class FGetTemperature_Req : SNPFIMsg
    {
        /// <summary>
        /// The request has an opcode and no payload data.
        /// </summary>
        public FGetTemperature_Req()
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FGetTemperature)
        {
        }
    }

    public class FGetTemperature_Res : SNPFIMsg
    {
        public FGetTemperature_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }

        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }

        public int Temperature
        {
            // Reads four bytes from offset 1, just after the status byte, so a reply needs at
            // least five payload bytes to hold a temperature.
            get { return BinConvert.BytesToInt32(this.Payload, 1); }
        }
    }

    public class FSetTemperature_Req : SNPFIMsg
    {
        public FSetTemperature_Req(Int32 temperature)
            : base(SNPFIMsg.EMsgType.eCONFIRMED_REQUEST, (UInt16)ENU_OPCODES.FSetTemperature)
        {
            // The temperature is the whole four-byte signed payload, with no status or ID byte
            // before it.
            AddSNPData(BinConvert.Int32ToBytes(temperature));
        }
    }

    public class FSetTemperature_Res : SNPFIMsg
    {
        public FSetTemperature_Res(SNPFIMsg Msg)
            : base(Msg)
        {
        }
        
        public FI_STATE Status
        {
            get { return (FI_STATE)Payload[0]; }
        }
    }
}
