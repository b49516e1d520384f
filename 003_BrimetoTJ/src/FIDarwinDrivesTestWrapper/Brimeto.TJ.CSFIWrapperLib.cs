/*
 * Builds outgoing command messages and decodes received replies and events, all as SNPFIMsg
 * subclasses. Each request constructor passes EMsgType.CDC_CMD and a fixed command number to the
 * base, then appends its arguments to the payload with AddSNPData in parameter order. Id enums are
 * narrowed to one byte and integers are converted by BinConvert. Reply and event classes take an
 * already received SNPFIMsg and decode nothing up front: each property reads Payload at a fixed
 * offset on every access. So the AddSNPData order is the sent layout, and each getter offset is
 * tied to the received layout.
 */
using System;

using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;


#pragma warning disable 1591      // Disable CS1591 warning "Missing XML comment for publicly visible type or member"


namespace Brimeto.TJ.FIDarwinDrivesTestWrapper 
{ 
    /// <summary>
    /// Wraps a received message without parsing it. Status casts payload byte 0 to FI_STATE each
    /// time it is read, so a payload too short for a field only shows up when that field is read.
    /// </summary>
    public class FSetBrake_Res : SNPFIMsg
    {
        /// <summary>
        /// Hands the received message to the base constructor. The reply classes below follow this
        /// same pattern and add only getters.
        /// </summary>
        public FSetBrake_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FStartMotors_Req : SNPFIMsg
    {
        /// <summary>
        /// Payload is one byte, the motor id. The enum cast keeps only its low eight bits, so ids
        /// must lie in 0 to 255.
        /// </summary>
        public FStartMotors_Req(F_START_MOTORS_MOTOR_ID motor_id) : base(EMsgType.CDC_CMD, 104)
        {
            AddSNPData(new byte[] { (byte)motor_id });
        }
    }

    public class FStartMotors_Res : SNPFIMsg
    {
        public FStartMotors_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FStopMotors_Req : SNPFIMsg
    {
        /// <summary>
        /// Same one-byte layout as the start request; only the command number passed to the base
        /// differs.
        /// </summary>
        public FStopMotors_Req(F_STOP_MOTORS_MOTOR_ID motor_id) : base(EMsgType.CDC_CMD, 105)
        {
            AddSNPData(new byte[] { (byte)motor_id });
        }
    }

    public class FStopMotors_Res : SNPFIMsg
    {
        public FStopMotors_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FSetOutputs_Req : SNPFIMsg
    {
        /// <summary>
        /// Layout is drive id at byte 0, motor id at byte 1 and the four signal bytes at 2 to 5,
        /// six bytes in all. The order of the three AddSNPData calls fixes these positions.
        /// </summary>
        public FSetOutputs_Req(F_SET_OUTPUTS_DRIVE_ID drive_id, F_SET_OUTPUTS_MOTOR_ID motor_id, UInt32 signals) : base(EMsgType.CDC_CMD, 106)
        {
            AddSNPData(new byte[] { (byte)drive_id });
            AddSNPData(new byte[] { (byte)motor_id });
            // BinConvert decides the byte order of these four signal bytes.
            AddSNPData(BinConvert.UInt32ToBytes(signals));
        }
    }

    public class FSetOutputs_Res : SNPFIMsg
    {
        public FSetOutputs_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FEnableDrive_Req : SNPFIMsg
    {
        /// <summary>
        /// The enable flag is sent as the caller's raw byte, so any value 0 to 255 reaches the
        /// payload unchanged. The bool-based requests below differ: they map their flag to exactly
        /// 1 or 0.
        /// </summary>
        public FEnableDrive_Req(F_ENABLE_DRIVE_DRIVE_ID drive_id, Byte enable) : base(EMsgType.CDC_CMD, 107)
        {
            AddSNPData(new byte[] { (byte)drive_id });
            AddSNPData(new byte[] { enable });
        }
    }

    public class FEnableDrive_Res : SNPFIMsg
    {
        public FEnableDrive_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FGetMotorPosition_Req : SNPFIMsg
    {
        public FGetMotorPosition_Req(F_GET_MOTOR_POSITION_MOTOR_ID motor_id) : base(EMsgType.CDC_CMD, 108)
        {
            AddSNPData(new byte[] { (byte)motor_id });
        }
    }

    /// <summary>
    /// Position is decoded by BinConvert.BytesToInt32 from payload bytes 1 to 4, directly after the
    /// status byte. The payload must hold at least five bytes for that read.
    /// </summary>
    public class FGetMotorPosition_Res : SNPFIMsg
    {
        public FGetMotorPosition_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        /// WARNING: Not supported by FDoSimulateAngles
        public Int32 Position { get { return BinConvert.BytesToInt32(Payload, 1); } }
    }


    public class FGetLostFineSteps_Req : SNPFIMsg
    {
        public FGetLostFineSteps_Req(F_GET_LOST_FINE_STEPS_DRIVE_ID drive_id) : base(EMsgType.CDC_CMD, 109)
        {
            AddSNPData(new byte[] { (byte)drive_id });
        }
    }

    /// <summary>
    /// LostSteps uses the same layout as the position reply: status at byte 0 and a signed 32-bit
    /// count at bytes 1 to 4.
    /// </summary>
    public class FGetLostFineSteps_Res : SNPFIMsg
    {
        public FGetLostFineSteps_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        /// WARNING: Not supported by FDoSimulateAngles
        public Int32 LostSteps { get { return BinConvert.BytesToInt32(Payload, 1); } }
    }


    public class FAdjustFineDrive_Req : SNPFIMsg
    {
        public FAdjustFineDrive_Req(F_ADJUST_FINE_DRIVE_DRIVE_ID driveId) : base(EMsgType.CDC_CMD, 117)
        {
            AddSNPData(new byte[] { (byte)driveId });
        }
    }

    public class FAdjustFineDrive_Res : SNPFIMsg
    {
        public FAdjustFineDrive_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FEnableLightBarrierChecks_Req : SNPFIMsg
    {
        public FEnableLightBarrierChecks_Req(F_ENABLE_LIGHTBARRIER_CHECKS_DRIVE_ID driveId, bool enable) : base(EMsgType.CDC_CMD, 118)
        {
            AddSNPData(new byte[] { (byte)driveId });
            // True becomes 1 and false becomes 0, so the payload is always two bytes: drive id,
            // then flag.
            AddSNPData(new byte[] { (byte)(enable ? 1 : 0) });
        }
    }

    public class FEnableLightBarrierChecks_Res : SNPFIMsg
    {
        public FEnableLightBarrierChecks_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FGetLightBarrierState_Req : SNPFIMsg
    {
        public FGetLightBarrierState_Req(F_GET_LIGHTBARRIER_STATE_DRIVE_ID driveId) : base(EMsgType.CDC_CMD, 115)
        {
            AddSNPData(new byte[] { (byte)driveId });
        }
    }

    /// <summary>
    /// Status sits at byte 0 and the two barrier states at bytes 1 and 2. They are returned as raw
    /// bytes, with no conversion to bool as in LightBarrierTrace_Evt.
    /// </summary>
    public class FGetLightBarrierState_Res : SNPFIMsg
    {
        public FGetLightBarrierState_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
        /// <summary>
        /// Interruption state of barrier #1
        /// </summary>
        public byte Barrier1State { get { return Payload[1]; } }
        /// <summary>
        /// Interruption state of barrier #2
        /// </summary>
        public byte Barrier2State { get { return Payload[2]; } }
    }


    public class FMove_Req : SNPFIMsg
    {
        /// <summary>
        /// Three one-byte fields in the order drive, motor, direction; each enum is narrowed to its
        /// low byte.
        /// </summary>
        public FMove_Req(F_MOVE_DRIVE_ID driveId, F_MOVE_MOTOR_ID motorId, F_MOVE_DIRECTION direction)
            : base(EMsgType.CDC_CMD, 121)
        {
            AddSNPData(new byte[] { (byte)driveId });
            AddSNPData(new byte[] { (byte)motorId });
            AddSNPData(new byte[] { (byte)direction });
        }
    }

    public class FMove_Res : SNPFIMsg
    {
        public FMove_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FStopMovement_Req : SNPFIMsg
    {
        public FStopMovement_Req(F_STOP_MOVEMENT_DRIVE_ID driveId) : base(EMsgType.CDC_CMD, 122)
        {
            AddSNPData(new byte[] { (byte)driveId });
        }
    }

    public class FStopMovement_Res : SNPFIMsg
    {
        public FStopMovement_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }



    public class FEnableLightBarrierTrace_Req : SNPFIMsg
    {
        /// <summary>
        /// Payload is drive id at byte 0, the 1-or-0 enable flag at byte 1 and the four-byte
        /// interval at bytes 2 to 5.
        /// </summary>
        public FEnableLightBarrierTrace_Req(F_ENABLE_LIGHTBARRIER_TRACE_DRIVE_ID driveId, bool enable, uint interval) : base(EMsgType.CDC_CMD, 123)
        {
            AddSNPData(new byte[] { (byte)driveId });
            AddSNPData(new byte[] { (byte)(enable ? 1 : 0) });
            AddSNPData(BinConvert.UInt32ToBytes(interval));
        }
    }

    public class FEnableLightBarrierTrace_Res : SNPFIMsg
    {
        public FEnableLightBarrierTrace_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FSetLightBarrierPower_Req : SNPFIMsg
    {
        public FSetLightBarrierPower_Req(F_SET_LIGHTBARRIER_POWER_DRIVE_ID driveId, bool on) : base(EMsgType.CDC_CMD, 114)
        {
            AddSNPData(new byte[] { (byte)driveId });
            AddSNPData(new byte[] { (byte)(on ? 1 : 0) });
        }
    }

    public class FSetLightBarrierPower_Res : SNPFIMsg
    {
        public FSetLightBarrierPower_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    /// <summary>
    /// Simulates Strales reactions for ADC_STRALES_SIM environment
    /// </summary>
    public class FSimTracker_Req : SNPFIMsg
    {
        /// <summary>
        /// ctor for FSimTracker_Req
        /// </summary>
        public FSimTracker_Req(bool onOff, int angleOffsetHz, int angleOffsetV) : base(EMsgType.CDC_CMD, 124)
        {
            // The flag byte comes first. The horizontal and vertical offsets follow as signed
            // four-byte values at bytes 1 to 4 and 5 to 8, nine bytes in all.
            AddSNPData(new byte[] { (byte)(onOff ? 1 : 0) });

            AddSNPData(BinConvert.Int32ToBytes(angleOffsetHz));
            AddSNPData(BinConvert.Int32ToBytes(angleOffsetV));
        }
    }

    /// <summary>
    /// Response related to FSimTracker_Req
    /// </summary>
    public class FSimTracker_Res : SNPFIMsg
    {
        public FSimTracker_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FInitGearbox_Req : SNPFIMsg
    {
        /// <summary>
        /// Unlike most requests here there is no id byte. Cycles fill bytes 0 to 3 and the signed
        /// maximum frequency fills bytes 4 to 7.
        /// </summary>
        public FInitGearbox_Req(uint cycles, int maxFrequency) : base(EMsgType.CDC_CMD, 125)
        {
            AddSNPData(BinConvert.UInt32ToBytes(cycles));
            AddSNPData(BinConvert.Int32ToBytes(maxFrequency));
        }
    }

    public class FInitGearbox_Res : SNPFIMsg
    {
        public FInitGearbox_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FMoveCoarse_Req : SNPFIMsg
    {
        /// <summary>
        /// Payload is drive id at byte 0, then frequency, steps and signals as three four-byte
        /// integers at 1 to 4, 5 to 8 and 9 to 12, thirteen bytes in all.
        /// </summary>
        public FMoveCoarse_Req(F_MOVE_COARSE_DRIVE_ID drive_id, int frequency, int steps, VIRTUAL_MOTOR_SIGNALS signals) : base(EMsgType.CDC_CMD, 128)
        {
            AddSNPData(new byte[] { (byte)drive_id });
            AddSNPData(BinConvert.Int32ToBytes(frequency));
            AddSNPData(BinConvert.Int32ToBytes(steps));
            // Signals is first narrowed to a byte, dropping any bits above the low eight, then
            // widened back to Int32. It therefore occupies four bytes, and its value is at most
            // 255.
            AddSNPData(BinConvert.Int32ToBytes(((byte)signals)));
        }
    }

    public class FMoveCoarse_Res : SNPFIMsg
    {
        public FMoveCoarse_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FMoveFine_Req : SNPFIMsg
    {
        /// <summary>
        /// Same thirteen-byte layout as FMoveCoarse_Req, including the byte-then-Int32 handling of
        /// signals; only the command number differs.
        /// </summary>
        public FMoveFine_Req(F_MOVE_FINE_DRIVE_ID drive_id, int frequency, int steps, VIRTUAL_MOTOR_SIGNALS signals) : base(EMsgType.CDC_CMD, 129)
        {
            AddSNPData(new byte[] { (byte)drive_id });
            AddSNPData(BinConvert.Int32ToBytes(frequency));
            AddSNPData(BinConvert.Int32ToBytes(steps));
            AddSNPData(BinConvert.Int32ToBytes(((byte)signals)));
        }
    }

    public class FMoveFine_Res : SNPFIMsg
    {
        public FMoveFine_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FSimulateStepLoss_Req : SNPFIMsg
    {
        /// <summary>
        /// Five bytes: the drive id, then the step count as a signed four-byte value, so negative
        /// counts can be sent.
        /// </summary>
        public FSimulateStepLoss_Req(F_SIMULATE_STEP_LOSS_DRIVE_ID drive_id, int steps) : base(EMsgType.CDC_CMD, 130)
        {
            AddSNPData(new byte[] { (byte)drive_id });
            AddSNPData(BinConvert.Int32ToBytes(steps));
        }
    }

    public class FSimulateStepLoss_Res : SNPFIMsg
    {
        public FSimulateStepLoss_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FCenterFineDrive_Req : SNPFIMsg
    {
        /// <summary>
        /// Nine bytes: drive id, then target position at bytes 1 to 4 and current speed at bytes 5
        /// to 8.
        /// </summary>
        public FCenterFineDrive_Req(F_CENTER_FINE_DRIVE_DRIVE_ID drive_id, int targetPosition, int currentSpeed) : base(EMsgType.CDC_CMD, 127)
        {
            AddSNPData(new byte[] { (byte)drive_id });
            AddSNPData(BinConvert.Int32ToBytes(targetPosition));
            AddSNPData(BinConvert.Int32ToBytes(currentSpeed));
        }
    }

    /// <summary>
    /// Unlike the other replies shown, this one also echoes a drive id, decoded from payload byte 1
    /// into F_CENTER_FINE_DRIVE_DRIVE_ID.
    /// </summary>
    public class FCenterFineDrive_Res : SNPFIMsg
    {
        public FCenterFineDrive_Res(SNPFIMsg Msg) : base(Msg) { }

        /// Global status of the operation
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        /// Identifies the drive
        public F_CENTER_FINE_DRIVE_DRIVE_ID DriveId { get { return (F_CENTER_FINE_DRIVE_DRIVE_ID)Payload[1]; } }
    }


    public class FTestResponse_Req : SNPFIMsg
    {
        /// <summary>
        /// Two signed 16-bit values: a at bytes 0 to 1 and b at bytes 2 to 3.
        /// </summary>
        public FTestResponse_Req(Int16 a, Int16 b) : base(EMsgType.CDC_CMD, 200)
        {
            AddSNPData(BinConvert.Int16ToBytes(a));
            AddSNPData(BinConvert.Int16ToBytes(b));
        }
    }

    public class FTestResponse_Res : SNPFIMsg
    {
        public FTestResponse_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        /// <summary>
        /// Sum is read from payload bytes 1 to 2 and Diff from bytes 3 to 4, so the reply needs at
        /// least five bytes.
        /// </summary>
        public Int16 Sum { get { return BinConvert.BytesToInt16(Payload, 1); } }
        public Int16 Diff { get { return BinConvert.BytesToInt16(Payload, 3); } }
    }


    public class FTestEvent_Req : SNPFIMsg
    {
        /// <summary>
        /// Same four-byte layout as FTestResponse_Req with only the command number changed. Its
        /// reply decodes Sum and Diff from the same offsets.
        /// </summary>
        public FTestEvent_Req(Int16 a, Int16 b) : base(EMsgType.CDC_CMD, 201)
        {
            AddSNPData(BinConvert.Int16ToBytes(a));
            AddSNPData(BinConvert.Int16ToBytes(b));
        }
    }

    public class FTestEvent_Res : SNPFIMsg
    {
        public FTestEvent_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        public Int16 Sum { get { return BinConvert.BytesToInt16(Payload, 1); } }
        public Int16 Diff { get { return BinConvert.BytesToInt16(Payload, 3); } }
    }


    public class FAddErrorEntry_Req : SNPFIMsg
    {
        /// <summary>
        /// Twelve bytes: error at 0 to 1, param_0 at 2 to 3, param_1 at 4 to 7 and param_2 at 8 to
        /// 11.
        /// </summary>
        public FAddErrorEntry_Req(UInt16 error, UInt16 param_0, UInt32 param_1, UInt32 param_2) : base(EMsgType.CDC_CMD, 202)
        {
            AddSNPData(BinConvert.UInt16ToBytes(error));
            AddSNPData(BinConvert.UInt16ToBytes(param_0));
            AddSNPData(BinConvert.UInt32ToBytes(param_1));
            AddSNPData(BinConvert.UInt32ToBytes(param_2));
        }
    }

    /// <summary>
    /// ErrorCount is a signed 16-bit value from payload bytes 1 to 2, after the status byte.
    /// </summary>
    public class FAddErrorEntry_Res : SNPFIMsg
    {
        public FAddErrorEntry_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        /// WARNING: Not supported by FDoSimulateAngles
        public Int16 ErrorCount { get { return BinConvert.BytesToInt16(Payload, 1); } }
    }


    public class FAllocMem_Req : SNPFIMsg
    {
        /// <summary>
        /// The requested size is the whole payload: four bytes from BinConvert.
        /// </summary>
        public FAllocMem_Req(UInt32 size) : base(EMsgType.CDC_CMD, 203)
        {
            AddSNPData(BinConvert.UInt32ToBytes(size));
        }
    }

    public class FAllocMem_Res : SNPFIMsg
    {
        public FAllocMem_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FAllocObject_Req : SNPFIMsg
    {
        public FAllocObject_Req(UInt32 size) : base(EMsgType.CDC_CMD, 204)
        {
            AddSNPData(BinConvert.UInt32ToBytes(size));
        }
    }

    public class FAllocObject_Res : SNPFIMsg
    {
        public FAllocObject_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FInvalidateApplication_Req : SNPFIMsg
    {
        /// <summary>
        /// The key is widened to UInt32 and sent as four bytes, unlike the id enums elsewhere that
        /// are narrowed to a single byte.
        /// </summary>
        public FInvalidateApplication_Req(F_INVALIDATE_APPLICATION_KEY key) : base(EMsgType.CDC_CMD, 205)
        {
            AddSNPData(BinConvert.UInt32ToBytes((UInt32)key));
        }
    }

    public class FInvalidateApplication_Res : SNPFIMsg
    {
        public FInvalidateApplication_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }
    }


    public class FDrivesGetHeapInfo_Req : SNPFIMsg
    {
        /// <summary>
        /// Takes no arguments yet still appends a four-byte zero word, so the sent payload is four
        /// bytes rather than empty.
        /// </summary>
        public FDrivesGetHeapInfo_Req() : base(EMsgType.CDC_CMD, 207)
        {
            AddSNPData(BinConvert.UInt32ToBytes(0));
        }
    }

    /// <summary>
    /// Status sits at byte 0 and seven UInt32 counters follow back to back, the nth (counting from
    /// zero) at offset 1 + 4n. FreeSpace is at 1, FreeBlocks at 5, up to BlocksSmaller at 25, so
    /// reading every field needs 29 bytes.
    /// </summary>
    public class FDrivesGetHeapInfo_Res : SNPFIMsg
    {
        public FDrivesGetHeapInfo_Res(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        /// WARNING: Not supported by FDoSimulateAngles
        public UInt32 FreeSpace { get { return BinConvert.BytesToUInt32(Payload, 1); } }
        /// WARNING: Not supported by FDoSimulateAngles
        public UInt32 FreeBlocks { get { return BinConvert.BytesToUInt32(Payload, 5); } }
        /// WARNING: Not supported by FDoSimulateAngles
        public UInt32 LargestBlock { get { return BinConvert.BytesToUInt32(Payload, 9); } }
        /// WARNING: Not supported by FDoSimulateAngles
        public UInt32 Blocks64k { get { return BinConvert.BytesToUInt32(Payload, 13); } }
        /// WARNING: Not supported by FDoSimulateAngles
        public UInt32 Blocks8k { get { return BinConvert.BytesToUInt32(Payload, 17); } }
        /// WARNING: Not supported by FDoSimulateAngles
        public UInt32 Blocks1k { get { return BinConvert.BytesToUInt32(Payload, 21); } }
        /// WARNING: Not supported by FDoSimulateAngles
        public UInt32 BlocksSmaller { get { return BinConvert.BytesToUInt32(Payload, 25); } }
    }
    /// <summary>
    /// Emitted at the completion of FAdjustFineDrive-Request
    /// </summary>
    public class AdjustFinedrive_Evt : SNPFIMsg
    {
        /// <summary>
        /// Status here is the raw byte at offset 0, not cast to FI_STATE as in the replies.
        /// </summary>
        public AdjustFinedrive_Evt(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public byte Status { get { return Payload[0]; } }

        /// <summary>
        /// Byte 1 is cast to the nested enum without a range check. A value other than 0 or 1
        /// yields an unnamed enum value rather than an error.
        /// </summary>
        public EV_ADJUST_FINE_DRIVE_DRIVE_ID DriveId { get { return (EV_ADJUST_FINE_DRIVE_DRIVE_ID)Payload[1]; } }

        public enum EV_ADJUST_FINE_DRIVE_DRIVE_ID
        {
            HORIZONTAL = 0,
            VERTICAL = 1
        }
    }


    /// <summary>
    /// Emitted for every step during centering.
    /// </summary>
    public class CenteringTrace_Evt : SNPFIMsg
    {
        /// <summary>
        /// Header layout is status at byte 0, drive id at byte 1, three Int32 values at 2, 6 and
        /// 10, and the Int16 step count at 14 to 15. Bytes 16 to 19 are read by no property, and
        /// step records begin at 20.
        /// </summary>
        public CenteringTrace_Evt(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        public EV_CENTERING_TRACE_DRIVE_ID DriveId { get { return (EV_CENTERING_TRACE_DRIVE_ID)Payload[1]; } }

        public Int32 AnglePerStepFine { get { return BinConvert.BytesToInt32(Payload, 2); } }

        public Int32 AnglePerStepCoarse { get { return BinConvert.BytesToInt32(Payload, 6); } }

        public Int32 CurrentFineSpeed { get { return BinConvert.BytesToInt32(Payload, 10); } }

        public Int16 StepCount { get { return BinConvert.BytesToInt16(Payload, 14); } }

        public CENTER_STEP_DATA[] StepData
        {
            get
            {
                // Each read of StepData builds a fresh array, so changing its elements does not
                // touch Payload. StepCount is decoded again on each loop test; a count of zero
                // returns an empty array, and a negative count makes the allocation throw.
                CENTER_STEP_DATA[] data = new CENTER_STEP_DATA[StepCount];

                for(int i=0; i<StepCount; i++)
                {
                    // Records lie SizeOf(CENTER_STEP_DATA) bytes apart, which is 16 for four Int32
                    // fields, so record 0 starts at 20, record 1 at 36 and record 2 at 52. Within
                    // a record, the field offsets below are fixed at 0, 4, 8 and 12.
                    int index = 20 + i * System.Runtime.InteropServices.Marshal.SizeOf(data[0]);
                    data[i] = new CENTER_STEP_DATA();
                    
                    data[i].FineFrequency	= BinConvert.BytesToInt32(Payload, index + 0);
                    data[i].FinePulses   	= BinConvert.BytesToInt32(Payload, index + 4);  
                    data[i].CoarseFrequency	= BinConvert.BytesToInt32(Payload, index + 8);  
                    data[i].CoarsePulses 	= BinConvert.BytesToInt32(Payload, index + 12);   
                }
                
                return data;
            }
        }
    }

    /// <summary>
    /// Holds one 16-byte step record. Its size, taken through Marshal.SizeOf, sets the stride in
    /// StepData, so adding or reordering fields moves the stride while the hard-coded field offsets
    /// stay put.
    /// </summary>
    public struct CENTER_STEP_DATA
    {
        public Int32 FineFrequency;
        public Int32 FinePulses;
        public Int32 CoarseFrequency;
        public Int32 CoarsePulses;
        
        /// <summary>
        /// Formats all four fields as name-value pairs in declaration order.
        /// </summary>
        public override string ToString() 
        { 
            return string.Format("FineFrequency: {0}, FinePulses: {1}, CoarseFrequency: {2}, CoarsePulses: {3}",
                FineFrequency, FinePulses, CoarseFrequency, CoarsePulses); 
        }
    }


    public class LightBarrierTrace_Evt : SNPFIMsg
    {
        public LightBarrierTrace_Evt(SNPFIMsg Msg) : base(Msg) { }

        /// WARNING: Not supported by FDoSimulateAngles
        public FI_STATE Status { get { return (FI_STATE)Payload[0]; } }

        /// <summary>
        /// Layout is status at 0, drive id at 1, timestamp at 2 to 5 and the two barrier bytes at 6
        /// and 7, so eight bytes cover every property. The barrier getters treat any nonzero byte
        /// as blocked.
        /// </summary>
        public EV_LIGHTBARRIER_TRACE_DRIVE_ID DriveId { get { return (EV_LIGHTBARRIER_TRACE_DRIVE_ID)Payload[1]; } }
        /// <summary>
        /// Timestamp reads the four bytes 2 to 5, between the drive id and the barrier states.
        /// </summary>
        public UInt32 Timestamp { get { return BinConvert.BytesToUInt32(Payload, 2); } }
        // Interruption state of barrier #1. True, if the light beam is blocked.
        public bool Barrier1Blocked { get { return (Payload[6] != 0); } }
        // Interruption state of barrier #2. True, if the light beam is blocked.
        public bool Barrier2Blocked { get { return (Payload[7] != 0); } }
    }    
}
