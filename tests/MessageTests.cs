/*
 * Checks byte by byte how the request classes of the base, IM, IM test, drives and drives test
 * wrappers build their payloads, and at which offsets their response and event classes read fields
 * back. Requests go through AssertReq, which checks the message type, the function id and the
 * exact payload. Received messages are built by Msg from a hand-made payload and handed to the
 * reader's constructor. Multi-byte fields are little-endian throughout, so a value such as 0x1234
 * is written or expected as 0x34, 0x12. Most responses start with a status byte at offset 0, and
 * the other fields follow from offset 1.
 */
using System;
using System.Linq;
using Brimeto.TJ.FIBaseWrapper;
using Brimeto.TJ.FIDarwinDrivesTestWrapper;
using Brimeto.TJ.FIDarwinDrivesWrapper;
using Brimeto.TJ.FIDarwinIMTestWrapper;
using Brimeto.TJ.FIDarwinIMWrapper;
using SNPMasterMCPP;
using Xunit;

namespace Brimeto.Tests
{
    /// <summary>
    /// Checks the wire layout of the message classes: what each request encodes and where each
    /// response or event reads its fields. Values are picked so that every byte differs from its
    /// neighbours, so a swapped order, a wrong width or an off-by-one offset fails.
    /// </summary>
    public class MessageTests
    {
        /// <summary>A received message of the given type carrying the given payload.</summary>
        private static SNPFIMsg Msg(SNPFIMsg.EMsgType type, params byte[] payload)
        {
            // Every message built here has the same fixed header arguments, so only the type and
            // the payload differ between the messages the tests hand to readers.
            return new SNPFIMsgGeneric(0, 0, type, 1, payload);
        }

        /// <summary>A request must be typed REQ, carry its function id and encode exactly these bytes.</summary>
        private static void AssertReq(SNPFIMsg req, int functId, params byte[] payload)
        {
            Assert.Equal(SNPFIMsg.EMsgType.REQ, req.MsgType);
            Assert.Equal((ushort)functId, req.FunctID);
            // xUnit compares the two arrays element by element, so a payload that is longer,
            // shorter or reordered fails. Calling with no payload bytes asserts an empty payload.
            Assert.Equal(payload, req.Payload);
        }

        [Fact]
        public void BaseWrapperMessagesEncodeAndDecodeTheirFields()
        {
            // The variable id goes out as a 16-bit little-endian value, and the data bytes follow
            // unchanged.
            AssertReq(new FStoreVariable_Req(0x1234, new byte[] { 0xAA, 0xBB, 0xCC }), 93, 0x34, 0x12, 0xAA, 0xBB, 0xCC);
            AssertReq(new FSelfTest_Req(0x5A), 92, 0x5A);
            // The power state enum is sent as a single byte.
            AssertReq(new FSetPowerState_Req((F_SET_POWER_STATE_STATE)3), 94, 3);
            AssertReq(new FEnableIdleHeartbeat_Req(0x7E), 95, 0x7E);

            // The status is at byte 0 and the variable id is at bytes 1-2, so 0x34, 0x12 reads
            // back as 0x1234. The event at 46 uses the same layout.
            SNPFIMsg stored = Msg(SNPFIMsg.EMsgType.RES, 5, 0x34, 0x12);
            Assert.Equal((FI_STATE)5, new FStoreVariable_Res(stored).Status);
            Assert.Equal(0x1234, new FStoreVariable_Res(stored).VarID);
            SNPFIMsg storedEvt = Msg(SNPFIMsg.EMsgType.EVT, 5, 0x34, 0x12);
            Assert.Equal((FI_STATE)5, new StoreVariable_Evt(storedEvt).Status);
            Assert.Equal(0x1234, new StoreVariable_Evt(storedEvt).VarID);

            // Only byte 0 holds the status. The trailing 6 and 7 differ from it, so a reader
            // looking at the wrong offset fails.
            SNPFIMsg status = Msg(SNPFIMsg.EMsgType.RES, 5, 6, 7);
            Assert.Equal((FI_STATE)5, new FSelfTest_Res(status).Status);
            // ToString gives the status value as text, here "5".
            Assert.Equal("5", new FSelfTest_Res(status).ToString());
            Assert.Equal((FI_STATE)5, new FSetPowerState_Res(status).Status);
            Assert.Equal((FI_STATE)5, new IdleHeartbeat_Evt(Msg(SNPFIMsg.EMsgType.EVT, 5, 6)).Status);
            // MaxTimeIdleHeartBeat comes from byte 0 (0x21), not from byte 1 where a status-led
            // response would put it.
            Assert.Equal(0x21, new FEnableIdleHeartbeat_Res(Msg(SNPFIMsg.EMsgType.RES, 0x21, 0x22)).MaxTimeIdleHeartBeat);

            // The power state event has state first, status second.
            PowerStateSet_Evt power = new PowerStateSet_Evt(Msg(SNPFIMsg.EMsgType.EVT, 3, 5));
            Assert.Equal((F_SET_POWER_STATE_STATE)3, power.State);
            Assert.Equal((FI_STATE)5, power.Status);
        }

        [Fact]
        public void IMWrapperMessagesEncodeAndDecodeTheirFields()
        {
            // Requests without parameters must send an empty payload.
            AssertReq(new FGetInstrumentCorrections_Req(), 180);
            AssertReq(new FGetSystemMonitorData_Req(), 186);
            AssertReq(new FGetTime_Req(), 215);
            AssertReq(new FRestartFromFlash_Req(), 163);
            // The year goes out as a 16-bit little-endian value (0x1A2B as 0x2B, 0x1A), and month
            // and date follow as single bytes.
            AssertReq(new FGetServiceTime_Req(0x1A2B, 0x3C, 0x4D), 191, 0x2B, 0x1A, 0x3C, 0x4D);
            AssertReq(new FIMReadI2C_Req(0x51), 300, 0x51);
            AssertReq(new FIMWriteI2C_Req(0x51, 0x62), 301, 0x51, 0x62);
            // The 16-bit year comes first, then five single bytes, here 3 to 7.
            AssertReq(new FSetTime_Req(0x1A2B, 3, 4, 5, 6, 7), 216, 0x2B, 0x1A, 3, 4, 5, 6, 7);
            // Each correction word is a little-endian uint32, sent in the order H angle, V angle,
            // misc. So 0x04030201 becomes 1, 2, 3, 4, and the three words together make the bytes
            // 1 to 12.
            AssertReq(new FSetInstrumentCorrections_Req((F_FI_DARWIN_IM_CORRECTIONS_HANGLE)0x04030201,
                                                        (F_FI_DARWIN_IM_CORRECTIONS_VANGLE)0x08070605,
                                                        (F_FI_DARWIN_IM_CORRECTIONS_MISC)0x0C0B0A09),
                      181, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);

            SNPFIMsg status = Msg(SNPFIMsg.EMsgType.RES, 5, 6, 7);
            // Each reader gets the same message and must take its status from byte 0.
            foreach (Func<SNPFIMsg, FI_STATE> read in new Func<SNPFIMsg, FI_STATE>[] {
                m => new FIMWriteI2C_Res(m).Status, m => new FRestartFromFlash_Res(m).Status,
                m => new FSetInstrumentCorrections_Res(m).Status, m => new FSetTime_Res(m).Status })
            {
                Assert.Equal((FI_STATE)5, read(status));
            }

            // The I2C value is the single byte after the status.
            FIMReadI2C_Res i2c = new FIMReadI2C_Res(Msg(SNPFIMsg.EMsgType.RES, 5, 0xA7));
            Assert.Equal((FI_STATE)5, i2c.Status);
            Assert.Equal(0xA7, i2c.Value);

            // The three correction words are read as uint32 values at bytes 1-4, 5-8 and 9-12. For
            // example, 0x11, 0x12, 0x13, 0x14 becomes 0x14131211.
            FGetInstrumentCorrections_Res corr = new FGetInstrumentCorrections_Res(Msg(SNPFIMsg.EMsgType.RES,
                5, 0x11, 0x12, 0x13, 0x14, 0x21, 0x22, 0x23, 0x24, 0x31, 0x32, 0x33, 0x34));
            Assert.Equal((FI_STATE)5, corr.Status);
            Assert.Equal(0x14131211u, (uint)corr.Corrections_HAngle);
            Assert.Equal(0x24232221u, (uint)corr.Corrections_VAngle);
            Assert.Equal(0x34333231u, (uint)corr.Corrections_Misc);

            // The year is at bytes 1-2, the month at byte 3 and the date at byte 4. The run-time
            // hours are a uint32 at bytes 5-8.
            FGetServiceTime_Res service = new FGetServiceTime_Res(Msg(SNPFIMsg.EMsgType.RES,
                5, 0x2B, 0x1A, 0x3C, 0x4D, 0x61, 0x62, 0x63, 0x64));
            Assert.Equal((FI_STATE)5, service.Status);
            Assert.Equal(0x1A2B, service.NextServiceYear);
            Assert.Equal(0x3C, service.NextServiceMonth);
            Assert.Equal(0x4D, service.NextServiceDate);
            Assert.Equal(0x64636261u, service.RunTimeHoursLeft);

            // The year bytes 0xE8, 0x07 form 0x07E8, which is 2024. Month, day, hour, minute and
            // second follow as one byte each.
            FGetTime_Res time = new FGetTime_Res(Msg(SNPFIMsg.EMsgType.RES, 9, 0xE8, 0x07, 12, 31, 23, 59, 58));
            Assert.Equal((FI_STATE)9, time.Status);
            Assert.Equal(new[] { 2024, 12, 31, 23, 59, 58 },
                         new int[] { time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second });

            // Byte k of the capabilities payload is k + 0x10.
            byte[] p = Enumerable.Range(0, 92).Select(i => (byte)(i + 0x10)).ToArray();
            // Because byte k holds k + 0x10, every expected value below shows the offsets it came
            // from. The status comes from byte 0, which is 0x10.
            FGetCapabilities_Res cap = new FGetCapabilities_Res(Msg(SNPFIMsg.EMsgType.RES, p));
            Assert.Equal((FI_STATE)0x10, cap.Status);
            // Bytes 1 to 11 are eleven one-byte support flags, in the order listed.
            Assert.Equal(p.Skip(1).Take(11), new[] {
                cap.BluetoothSupport, cap.OpticalLinkSupport, cap.RadioSupport, cap.TrackerSupport,
                cap.TemperatureSupport, cap.PressureSupport, cap.PrismLongRangeSupport, cap.LaserPointerSupport,
                cap.DRSearchSectorSupport, cap.DRAllowWeakSignalSupport, cap.SearchSupport });
            // MaxDataRate is the 16-bit value at bytes 12-13 (0x1C, 0x1D).
            // AtmosphereCorrectionCoeff is the uint32 at bytes 14-17.
            Assert.Equal(0x1D1C, cap.MaxDataRate);
            Assert.Equal(0x21201F1Eu, cap.AtmosphereCorrectionCoeff);
            // Bytes 18 to 41 are twenty-four one-byte accuracy values. They come as six groups of
            // four (EDM mm, EDM ppm, H angle, V angle): DR single, tracking and continuous, then
            // prism single, tracking and continuous.
            Assert.Equal(p.Skip(18).Take(24), new[] {
                cap.DRSingleEDMAccuracyMM, cap.DRSingleEDMAccuracyPPM, cap.DRSingleAngleAccuracyHA, cap.DRSingleAngleAccuracyVA,
                cap.DRTrackingEDMAccuracyMM, cap.DRTrackingEDMAccuracyPPM, cap.DRTrackingAngleAccuracyHA, cap.DRTrackingAngleAccuracyVA,
                cap.DRContinuousEDMAccuracyMM, cap.DRContinuousEDMAccuracyPPM, cap.DRContinuousAngleAccuracyHA, cap.DRContinuousAngleAccuracyVA,
                cap.PrismSingleEDMAccuracyMM, cap.PrismSingleEDMAccuracyPPM, cap.PrismSingleAngleAccuracyHA, cap.PrismSingleAngleAccuracyVA,
                cap.PrismTrackingEDMAccuracyMM, cap.PrismTrackingEDMAccuracyPPM, cap.PrismTrackingAngleAccuracyHA, cap.PrismTrackingAngleAccuracyVA,
                cap.PrismContinuousEDMAccuracyMM, cap.PrismContinuousEDMAccuracyPPM, cap.PrismContinuousAngleAccuracyHA, cap.PrismContinuousAngleAccuracyVA });
            // MaxDistance is at bytes 42-45 and MinDistance at 46-47. The target and measure modes
            // are 32-bit values at 48-51 and 52-55.
            Assert.Equal(0x3D3C3B3Au, cap.MaxDistance);
            Assert.Equal(0x3F3E, cap.MinDistance);
            Assert.Equal(0x43424140, (int)cap.TargetModes);
            Assert.Equal(0x47464544, (int)cap.MeasureModes);
            // TrackerTargets, TrackerTargetIds and ServoModes are the single bytes 56, 57 and 58.
            Assert.Equal(0x48, cap.TrackerTargets);
            Assert.Equal(0x49, cap.TrackerTargetIds);
            Assert.Equal(0x4A, (int)cap.ServoModes);
            // The four function support flag words are at bytes 59-62, 63-66, 67-70 and 71-74.
            Assert.Equal(0x4E4D4C4B, (int)cap.FunctionSupportFlags1);
            Assert.Equal(0x5251504F, (int)cap.FunctionSupportFlags2);
            Assert.Equal(0x56555453, (int)cap.FunctionSupportFlags3);
            Assert.Equal(0x5A595857, (int)cap.FunctionSupportFlags4);
            // The incompatibility and functionality increments are 16-bit values at 75-76 and
            // 77-78. InstrumentType is at 79-82.
            Assert.Equal(0x5C5B, cap.IncompatibilityIncrement);
            Assert.Equal(0x5E5D, cap.FunctionalityIncrement);
            Assert.Equal(0x6261605F, (int)cap.InstrumentType);
            // CameraSupport is byte 83. The last two uint32 fields are at 84-87 and 88-91, so the
            // 92-byte payload is used to its end.
            Assert.Equal(0x63, cap.CameraSupport);
            Assert.Equal(0x67666564u, cap.MaxScanAngleIncrement);
            Assert.Equal(0x6B6A6968u, cap.StandbyTimeoutTime);
        }

        [Fact]
        public void IMTestWrapperMessagesEncodeAndDecodeTheirFields()
        {
            // The repeat event mode goes out as the byte 0x01, followed by the 0x2A argument.
            AssertReq(new FGetCoarseTiltData_Req(FGetCoarseTiltData_Req.CTEVENTMODE.T_CTEV_REPEAT_MODE, 0x2A), 216, 0x01, 0x2A);
            Assert.Equal((FI_STATE)5, new FGetCoarseTiltData_Res(Msg(SNPFIMsg.EMsgType.RES, 5, 6)).Status);

            // Four little-endian 32-bit fields follow the status byte, at bytes 1-4, 5-8, 9-12 and
            // 13-16.
            CoarseTiltData_Evt tilt = new CoarseTiltData_Evt(Msg(SNPFIMsg.EMsgType.EVT,
                5, 0x01, 0x02, 0x03, 0x04, 0x11, 0x12, 0x13, 0x14, 0x21, 0x22, 0x23, 0x24, 0x9C, 0xFE, 0xFD, 0xFC));
            Assert.Equal((FI_STATE)5, tilt.Status);
            Assert.Equal(0x04030201, tilt.AccX);
            Assert.Equal(0x14131211, tilt.AccY);
            Assert.Equal(0x24232221, tilt.CTiltX);
            Assert.Equal(-50463076, tilt.CTiltY); // 0xFCFDFE9C read as signed

            // Background byte i is i + 1 (never zero); the fields under test are overwritten.
            byte[] p = Enumerable.Range(0, 94).Select(i => (byte)(i + 1)).ToArray();
            p[0] = 5;
            // Current is a signed 16-bit value at bytes 11-12. 0xFF9C reads as -100, and the
            // reader appends " mA".
            p[11] = 0x9C; p[12] = 0xFF;                    // Current: -100
            // Day and month are single bytes at 41 and 42. The year is 16-bit at 43-44, where
            // 0x07E4 is 2020.
            p[41] = 5; p[42] = 3; p[43] = 0xE4; p[44] = 0x07; // ManDate: 5.3.2020
            // The name text starts at byte 48. Reading stops at the zero at byte 51, even though
            // the background bytes after it are nonzero.
            p[47] = 8; p[48] = (byte)'A'; p[49] = (byte)'B'; p[50] = (byte)'C'; p[51] = 0; // ManName: "ABC", zero-terminated
            // VCell1 is the 16-bit value in the last two bytes of the 94-byte payload. 0x0FAC is
            // 4012, and the reader appends " mV".
            p[92] = 0xAC; p[93] = 0x0F;                    // VCell1: 4012
            IntBatteryData_Evt bat = new IntBatteryData_Evt(Msg(SNPFIMsg.EMsgType.EVT, p));
            Assert.Equal((FI_STATE)5, bat.Status);
            Assert.Equal("-100 mA", bat.Current);
            Assert.Equal("5.3.2020", bat.ManDate);
            Assert.Equal("ABC", bat.ManName);
            Assert.Equal("4012 mV", bat.VCell1);
            // Alarm word from the background bytes 29-30 (0x1E, 0x1F), status 31 (0x20), error 32 (33).
            Assert.Equal("Alarm Bits:1F1E, Status Bits:20, Error Code:33", bat.BStatus);
        }

        [Fact]
        public void DrivesWrapperMessagesEncodeAndDecodeTheirFields()
        {
            AssertReq(new FEnableDrives_Req(0x5A), 101, 0x5A);
            // The vertical drive id goes out as the byte 1, before the enable flag.
            AssertReq(new FEnableControlTrace_Req(F_ENABLE_CONTROL_TRACE_DRIVE_ID.F_ENABLE_CONTROL_TRACE_DRIVE_ID_VERTICAL, 0x5A), 102, 1, 0x5A);
            // -123456789 is 0xF8A432EB.
            AssertReq(new FSetTargetAngle_Req(F_SET_TARGET_ANGLE_DRIVE_ID.F_SET_TARGET_ANGLE_DRIVE_ID_VERTICAL, -123456789), 103, 1, 0xEB, 0x32, 0xA4, 0xF8);
            // The drive id byte comes first, then the angle as a little-endian int32.
            AssertReq(new FSetCurrentAngle_Req(F_SET_CURRENT_ANGLE_DRIVE_ID.F_SET_CURRENT_ANGLE_DRIVE_ID_VERTICAL, 0x0A0B0C0D), 104, 1, 0x0D, 0x0C, 0x0B, 0x0A);
            // The two angles go out back to back as int32 values, with no drive id.
            AssertReq(new FSetCurrentAngles_Req(0x04030201, 0x08070605), 105, 1, 2, 3, 4, 5, 6, 7, 8);
            // The working mode takes four bytes: SEARCHLOCK is sent as 2, 0, 0, 0.
            AssertReq(new FSetWorkingMode_Req(F_SET_WORKING_MODE_MODE.F_SET_WORKING_MODE_MODE_SEARCHLOCK), 106, 2, 0, 0, 0);
            // A bool becomes a single byte, 1 for true and 0 for false.
            AssertReq(new FSetHoldingMode_Req(true), 107, 1);
            AssertReq(new FSetHoldingMode_Req(false), 107, 0);
            // DRV_PHV_BOTH goes out as 3, followed by five int32 values. The values are chosen so
            // that the expected payload is 3 followed by the consecutive bytes 0x10 to 0x23.
            AssertReq(new FDrivesPositionHV_Req(F_DRIVES_POSITION_H_V_AXIS.DRV_PHV_BOTH,
                                                0x13121110, 0x17161514, 0x1B1A1918, 0x1F1E1D1C, 0x23222120),
                      110, new byte[] { 3 }.Concat(Enumerable.Range(0x10, 20).Select(b => (byte)b)).ToArray());
            // The joystick request has three int32 values and no axis byte. The first value is
            // negative to check the sign bytes.
            AssertReq(new FDrivesJoystickTurn_Req(-123456789, 0x08070605, 0x0C0B0A09), 115,
                      0xEB, 0x32, 0xA4, 0xF8, 5, 6, 7, 8, 9, 10, 11, 12);
            AssertReq(new FGetTemperature_Req(), 119);
            AssertReq(new FSetTemperature_Req(-123456789), 120, 0xEB, 0x32, 0xA4, 0xF8);
            AssertReq(new FReset_Req(0x77), 200, 0x77);

            // All twelve readers take the status from byte 0 of this one message.
            SNPFIMsg status = Msg(SNPFIMsg.EMsgType.RES, 5, 6, 7, 8, 9);
            foreach (Func<SNPFIMsg, FI_STATE> read in new Func<SNPFIMsg, FI_STATE>[] {
                m => new FEnableDrives_Res(m).Status, m => new FEnableControlTrace_Res(m).Status,
                m => new FSetTargetAngle_Res(m).Status, m => new FSetCurrentAngle_Res(m).Status,
                m => new FSetCurrentAngles_Res(m).Status, m => new FReset_Res(m).Status,
                m => new FSetWorkingMode_Res(m).Status, m => new FSetHoldingMode_Res(m).Status,
                m => new FDrivesPositionHV_Res(m).Status, m => new FDrivesJoystickTurn_Res(m).Status,
                m => new FGetTemperature_Res(m).Status, m => new FSetTemperature_Res(m).Status })
            {
                Assert.Equal((FI_STATE)5, read(status));
            }

            // The temperature is a signed int32 at bytes 1-4, so 0xF8A432EB reads as -123456789.
            FGetTemperature_Res temp = new FGetTemperature_Res(Msg(SNPFIMsg.EMsgType.RES, 5, 0xEB, 0x32, 0xA4, 0xF8));
            Assert.Equal(-123456789, temp.Temperature);
        }

        [Fact]
        public void DrivesTestWrapperMessagesEncodeAndDecodeTheirFields()
        {
            // These constants are cast to each request's own drive id enum, so one value serves
            // all of them.
            const byte V = 1, H = 0; // vertical / horizontal drive id
            AssertReq(new FStartMotors_Req((F_START_MOTORS_MOTOR_ID)0x21), 104, 0x21);
            AssertReq(new FStopMotors_Req((F_STOP_MOTORS_MOTOR_ID)0x21), 105, 0x21);
            // The drive and motor ids take one byte each, followed by a little-endian uint32.
            AssertReq(new FSetOutputs_Req((F_SET_OUTPUTS_DRIVE_ID)V, (F_SET_OUTPUTS_MOTOR_ID)0x21, 0x0D0C0B0A), 106, V, 0x21, 0x0A, 0x0B, 0x0C, 0x0D);
            AssertReq(new FEnableDrive_Req((F_ENABLE_DRIVE_DRIVE_ID)V, 0x5A), 107, V, 0x5A);
            AssertReq(new FGetMotorPosition_Req((F_GET_MOTOR_POSITION_MOTOR_ID)0x21), 108, 0x21);
            AssertReq(new FGetLostFineSteps_Req((F_GET_LOST_FINE_STEPS_DRIVE_ID)V), 109, V);
            // The drive id byte is followed by the bool as a single byte.
            AssertReq(new FSetLightBarrierPower_Req((F_SET_LIGHTBARRIER_POWER_DRIVE_ID)H, true), 114, H, 1);
            AssertReq(new FGetLightBarrierState_Req((F_GET_LIGHTBARRIER_STATE_DRIVE_ID)V), 115, V);
            AssertReq(new FAdjustFineDrive_Req((F_ADJUST_FINE_DRIVE_DRIVE_ID)V), 117, V);
            AssertReq(new FEnableLightBarrierChecks_Req((F_ENABLE_LIGHTBARRIER_CHECKS_DRIVE_ID)H, true), 118, H, 1);
            AssertReq(new FMove_Req((F_MOVE_DRIVE_ID)V, (F_MOVE_MOTOR_ID)0x21, (F_MOVE_DIRECTION)0x32), 121, V, 0x21, 0x32);
            AssertReq(new FStopMovement_Req((F_STOP_MOVEMENT_DRIVE_ID)V), 122, V);
            AssertReq(new FEnableLightBarrierTrace_Req((F_ENABLE_LIGHTBARRIER_TRACE_DRIVE_ID)H, true, 0x0D0C0B0A), 123, H, 1, 0x0A, 0x0B, 0x0C, 0x0D);
            // The simulator request has no drive id. It sends the bool byte, a uint32 and then a
            // signed int32.
            AssertReq(new FSimTracker_Req(true, 0x05040302, -123456789), 124, 1, 2, 3, 4, 5, 0xEB, 0x32, 0xA4, 0xF8);
            AssertReq(new FInitGearbox_Req(0x04030201, -123456789), 125, 1, 2, 3, 4, 0xEB, 0x32, 0xA4, 0xF8);
            // The drive id byte is followed by two little-endian 32-bit values.
            AssertReq(new FCenterFineDrive_Req((F_CENTER_FINE_DRIVE_DRIVE_ID)V, 0x05040302, 0x09080706), 127, V, 2, 3, 4, 5, 6, 7, 8, 9);
            // Only the low byte of the signal flags is sent, widened to four bytes.
            AssertReq(new FMoveCoarse_Req((F_MOVE_COARSE_DRIVE_ID)V, 0x05040302, 0x09080706, (VIRTUAL_MOTOR_SIGNALS)0x1234), 128, V, 2, 3, 4, 5, 6, 7, 8, 9, 0x34, 0, 0, 0);
            // The fine move uses the same layout as the coarse move above, including the four-byte
            // signal field that carries only 0x34.
            AssertReq(new FMoveFine_Req((F_MOVE_FINE_DRIVE_ID)V, 0x05040302, 0x09080706, (VIRTUAL_MOTOR_SIGNALS)0x1234), 129, V, 2, 3, 4, 5, 6, 7, 8, 9, 0x34, 0, 0, 0);
            AssertReq(new FSimulateStepLoss_Req((F_SIMULATE_STEP_LOSS_DRIVE_ID)V, -123456789), 130, V, 0xEB, 0x32, 0xA4, 0xF8);
            // -292 is 0xFEDC.
            AssertReq(new FTestResponse_Req(0x1234, -292), 200, 0x34, 0x12, 0xDC, 0xFE);
            // The test event request encodes the same two 16-bit values as the test response
            // request.
            AssertReq(new FTestEvent_Req(0x1234, -292), 201, 0x34, 0x12, 0xDC, 0xFE);
            // Two 16-bit values (0x0201, 0x0403) are followed by two 32-bit values, all
            // little-endian.
            AssertReq(new FAddErrorEntry_Req(0x0201, 0x0403, 0x08070605, 0x0C0B0A09), 202, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
            AssertReq(new FAllocMem_Req(0x04030201), 203, 1, 2, 3, 4);
            AssertReq(new FAllocObject_Req(0x04030201), 204, 1, 2, 3, 4);
            AssertReq(new FInvalidateApplication_Req((F_INVALIDATE_APPLICATION_KEY)0x04030201), 205, 1, 2, 3, 4);
            // The heap info request takes no arguments but still sends four zero bytes.
            AssertReq(new FDrivesGetHeapInfo_Req(), 207, 0, 0, 0, 0);

            SNPFIMsg status = Msg(SNPFIMsg.EMsgType.RES, 5, 6, 7);
            // Each of these thirty readers, event readers included, must take its status from byte
            // 0. AdjustFinedrive_Evt exposes its Status as another type, so it is cast before the
            // comparison.
            foreach (Func<SNPFIMsg, FI_STATE> read in new Func<SNPFIMsg, FI_STATE>[] {
                m => new FSetBrake_Res(m).Status, m => new FStartMotors_Res(m).Status, m => new FStopMotors_Res(m).Status,
                m => new FSetOutputs_Res(m).Status, m => new FEnableDrive_Res(m).Status, m => new FAdjustFineDrive_Res(m).Status,
                m => new FEnableLightBarrierChecks_Res(m).Status, m => new FMove_Res(m).Status, m => new FStopMovement_Res(m).Status,
                m => new FEnableLightBarrierTrace_Res(m).Status, m => new FSetLightBarrierPower_Res(m).Status,
                m => new FSimTracker_Res(m).Status, m => new FInitGearbox_Res(m).Status, m => new FMoveCoarse_Res(m).Status,
                m => new FMoveFine_Res(m).Status, m => new FSimulateStepLoss_Res(m).Status, m => new FTestEvent_Res(m).Status,
                m => new FAllocMem_Res(m).Status, m => new FAllocObject_Res(m).Status, m => new FInvalidateApplication_Res(m).Status,
                m => new FGetMotorPosition_Res(m).Status, m => new FGetLostFineSteps_Res(m).Status,
                m => new FGetLightBarrierState_Res(m).Status, m => new FCenterFineDrive_Res(m).Status,
                m => new FTestResponse_Res(m).Status, m => new FAddErrorEntry_Res(m).Status,
                m => new FDrivesGetHeapInfo_Res(m).Status, m => new LightBarrierTrace_Evt(m).Status,
                m => new CenteringTrace_Evt(m).Status, m => (FI_STATE)new AdjustFinedrive_Evt(m).Status })
            {
                Assert.Equal((FI_STATE)5, read(status));
            }

            // Position and lost steps are both signed int32 values at bytes 1-4.
            SNPFIMsg int32At1 = Msg(SNPFIMsg.EMsgType.RES, 5, 0xEB, 0x32, 0xA4, 0xF8);
            Assert.Equal(-123456789, new FGetMotorPosition_Res(int32At1).Position);
            Assert.Equal(-123456789, new FGetLostFineSteps_Res(int32At1).LostSteps);

            // Two 16-bit fields are at bytes 1-2 and 3-4. Sum reads 0x1234, and Diff reads 0xFEDC
            // as signed, -292. ErrorCount uses the first field.
            SNPFIMsg int16s = Msg(SNPFIMsg.EMsgType.RES, 5, 0x34, 0x12, 0xDC, 0xFE);
            Assert.Equal(0x1234, new FTestResponse_Res(int16s).Sum);
            Assert.Equal(-292, new FTestResponse_Res(int16s).Diff);
            Assert.Equal(0x1234, new FAddErrorEntry_Res(int16s).ErrorCount);

            // The two barrier states are the single bytes at 1 and 2.
            FGetLightBarrierState_Res barrier = new FGetLightBarrierState_Res(Msg(SNPFIMsg.EMsgType.RES, 5, 0x61, 0x62));
            Assert.Equal(0x61, barrier.Barrier1State);
            Assert.Equal(0x62, barrier.Barrier2State);
            // A drive id byte of 1 at offset 1 maps to the vertical member in both the response
            // and the event enum.
            Assert.Equal(F_CENTER_FINE_DRIVE_DRIVE_ID.F_CENTER_FINE_DRIVE_DRIVE_ID_VERTICAL,
                         new FCenterFineDrive_Res(Msg(SNPFIMsg.EMsgType.RES, 5, 1)).DriveId);
            Assert.Equal(AdjustFinedrive_Evt.EV_ADJUST_FINE_DRIVE_DRIVE_ID.VERTICAL,
                         new AdjustFinedrive_Evt(Msg(SNPFIMsg.EMsgType.EVT, 5, 1)).DriveId);

            // The status comes from byte 0 (0x10). Seven uint32 values follow at bytes 1-28, so
            // the first one is 0x14131211.
            FDrivesGetHeapInfo_Res heap = new FDrivesGetHeapInfo_Res(Msg(SNPFIMsg.EMsgType.RES, Enumerable.Range(0, 29).Select(i => (byte)(i + 0x10)).ToArray()));
            Assert.Equal(new uint[] { 0x14131211, 0x18171615, 0x1C1B1A19, 0x201F1E1D, 0x24232221, 0x28272625, 0x2C2B2A29 },
                         new[] { heap.FreeSpace, heap.FreeBlocks, heap.LargestBlock, heap.Blocks64k, heap.Blocks8k, heap.Blocks1k, heap.BlocksSmaller });

            // Byte 6 is zero, byte 7 any nonzero value: only the second barrier is blocked.
            LightBarrierTrace_Evt trace = new LightBarrierTrace_Evt(Msg(SNPFIMsg.EMsgType.EVT, 5, 1, 0x11, 0x12, 0x13, 0x14, 0x00, 0x07));
            // The drive id is byte 1 and the timestamp is the uint32 at bytes 2-5. Each barrier
            // flag is then one byte.
            Assert.Equal(EV_LIGHTBARRIER_TRACE_DRIVE_ID.EV_LIGHTBARRIER_TRACE_DRIVE_ID_VERTICAL, trace.DriveId);
            Assert.Equal(0x14131211u, trace.Timestamp);
            Assert.False(trace.Barrier1Blocked);
            Assert.True(trace.Barrier2Blocked);

            // Header fields at 1-15, two 16-byte step records from byte 20 on (bytes 16-19 unused).
            byte[] c = Enumerable.Range(0, 52).Select(i => (byte)(i + 0x10)).ToArray();
            // Byte 1 sets the vertical drive id. Bytes 14-15 make the 16-bit StepCount 2. The
            // remaining header bytes keep their background values.
            c[1] = 1; c[14] = 2; c[15] = 0;
            CenteringTrace_Evt centering = new CenteringTrace_Evt(Msg(SNPFIMsg.EMsgType.EVT, c));
            Assert.Equal(EV_CENTERING_TRACE_DRIVE_ID.EV_CENTERING_TRACE_DRIVE_ID_VERTICAL, centering.DriveId);
            // The two angles per step and the fine speed are 32-bit values at bytes 2-5, 6-9 and
            // 10-13.
            Assert.Equal(0x15141312, centering.AnglePerStepFine);
            Assert.Equal(0x19181716, centering.AnglePerStepCoarse);
            Assert.Equal(0x1D1C1B1A, centering.CurrentFineSpeed);
            Assert.Equal(2, centering.StepCount);
            // SelectMany flattens the records in order. The first four values come from bytes
            // 20-35 and the last four from 36-51, the end of the 52-byte payload.
            Assert.Equal(new[] { 0x27262524, 0x2B2A2928, 0x2F2E2D2C, 0x33323130, 0x37363534, 0x3B3A3938, 0x3F3E3D3C, 0x43424140 },
                         centering.StepData.SelectMany(s => new[] { s.FineFrequency, s.FinePulses, s.CoarseFrequency, s.CoarsePulses }));
        }
    }
}
