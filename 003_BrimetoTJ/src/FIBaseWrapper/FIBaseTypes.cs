/*
 * Shared definitions for the FI wrappers: the status byte, the function ids (module ids are taken
 * from FUNCID_FI_DARWIN_DRIVES) and BinConvert. BinConvert packs and unpacks little-endian
 * integers and four-byte version records whatever the machine's byte order. Request classes append
 * these bytes to a message with AddSNPData, and response classes read them back at fixed payload
 * offsets, so both sides must use the same order.
 */
using System;
using Brimeto.TJ.FIDarwinDrivesWrapper;

namespace Brimeto.TJ.FIBaseWrapper
{
    /// <summary>
    /// Status byte at the start of a response or event payload.
    /// </summary>
    public enum FI_STATE : byte
    {
        OK = 0,
        /// <summary>
        /// Both names have the value 0, so a status of 0 equals either one.
        /// </summary>
        XLATE_API_OK = OK
    }

    /// <summary>
    /// Function ids: the base functions every module has lie below 100, the module functions
    /// from 100 on.
    /// </summary>
    public enum ENU_OPCODES : ushort
    {
        FGetVariable = 90,
        FStop = 91,
        FSelfTest = 92,
        FStoreVariable = 93, // answered by the event of the same number
        FSetPowerState = 94,
        FEnableIdleHeartbeat = 95,

        F_ENABLE_DRIVES = FUNCID_FI_DARWIN_DRIVES.F_ENABLE_DRIVES,
        F_ENABLE_CONTROL_TRACE = FUNCID_FI_DARWIN_DRIVES.F_ENABLE_CONTROL_TRACE,
        F_SET_TARGET_ANGLE = FUNCID_FI_DARWIN_DRIVES.F_SET_TARGET_ANGLE,
        F_SET_CURRENT_ANGLE = FUNCID_FI_DARWIN_DRIVES.F_SET_CURRENT_ANGLE,
        F_SET_CURRENT_ANGLES = FUNCID_FI_DARWIN_DRIVES.F_SET_CURRENT_ANGLES,
        FSetWorkingMode = FUNCID_FI_DARWIN_DRIVES.F_SET_WORKING_MODE,
        FSetHoldingMode = FUNCID_FI_DARWIN_DRIVES.F_SET_HOLDING_MODE,
        FDrivesPositionHV = FUNCID_FI_DARWIN_DRIVES.F_DRIVES_POSITION_H_V,
        FDrivesJoystickTurn = FUNCID_FI_DARWIN_DRIVES.F_DRIVES_JOYSTICK_TURN,
        FGetTemperature = FUNCID_FI_DARWIN_DRIVES.F_GET_TEMPERATURE,
        FSetTemperature = FUNCID_FI_DARWIN_DRIVES.F_SET_TEMPERATURE,
        F_RESET = FUNCID_FI_DARWIN_DRIVES.F_RESET
    }

    public enum F_SET_POWER_STATE_STATE : byte
    {
    }

    /// <summary>
    /// Conversions between numbers and the little-endian bytes of a payload.
    /// </summary>
    public static class BinConvert
    {
        public static UInt16 BytesToUInt16(byte[] Bytes, int Offset)
        {
            // Low byte first: bytes 0x34, 0x12 give 0x1234; Offset+1 must lie inside the array.
            return (UInt16)(Bytes[Offset] | (Bytes[Offset + 1] << 8));
        }

        public static Int16 BytesToInt16(byte[] Bytes, int Offset)
        {
            // The cast reinterprets the bits: 0xFFFF becomes -1.
            return (Int16)BytesToUInt16(Bytes, Offset);
        }

        public static UInt32 BytesToUInt32(byte[] Bytes, int Offset)
        {
            // Example: bytes 01 02 03 04 give 0x0201 | 0x0403 << 16 = 0x04030201.
            return (UInt32)(BytesToUInt16(Bytes, Offset) | (BytesToUInt16(Bytes, Offset + 2) << 16));
        }

        public static Int32 BytesToInt32(byte[] Bytes, int Offset)
        {
            return (Int32)BytesToUInt32(Bytes, Offset);
        }

        public static byte[] UInt16ToBytes(UInt16 Value)
        {
            // The inverse of BytesToUInt16: 0x1234 gives {0x34, 0x12}.
            return new byte[] { (byte)Value, (byte)(Value >> 8) };
        }

        public static byte[] Int16ToBytes(Int16 Value)
        {
            return UInt16ToBytes((UInt16)Value);
        }

        public static byte[] UInt32ToBytes(UInt32 Value)
        {
            // Each byte cast keeps only the low eight bits of its shift, so the bytes run from
            // lowest to highest.
            return new byte[] { (byte)Value, (byte)(Value >> 8), (byte)(Value >> 16), (byte)(Value >> 24) };
        }

        public static byte[] Int32ToBytes(Int32 Value)
        {
            return UInt32ToBytes((UInt32)Value);
        }

        /// <summary>
        /// Reads "V1.2.3" as Type 'V', Major 1, Sub 2, Steps 3.
        /// </summary>
        public static VersionInfo String2VersInfo(string Text)
        {
            // "V1.2.3" splits into "V1", "2", "3"; fewer than three parts throws
            // IndexOutOfRangeException, a non-number throws FormatException and a value above 255
            // throws OverflowException.
            string[] Words = Text.Split('.');
            VersionInfo Info;
            // The char code is cast to a byte, so a character above 255 loses its high bits.
            Info.Type = (byte)Words[0][0];
            Info.Major = Convert.ToByte(Words[0].Substring(1));
            Info.Sub = Convert.ToByte(Words[1]);
            Info.Steps = Convert.ToByte(Words[2]);
            return Info;
        }

        public static VersionInfo Bytes2VersInfo(byte[] Bytes, int Offset)
        {
            VersionInfo Info;
            // The order matches VersInfoToBytes, so the two round-trip.
            Info.Type = Bytes[Offset];
            Info.Major = Bytes[Offset + 1];
            Info.Sub = Bytes[Offset + 2];
            Info.Steps = Bytes[Offset + 3];
            return Info;
        }

        public static byte[] VersInfoToBytes(VersionInfo Info)
        {
            return new byte[] { Info.Type, Info.Major, Info.Sub, Info.Steps };
        }
    }
}
