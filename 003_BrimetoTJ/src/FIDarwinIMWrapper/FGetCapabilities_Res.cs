/*
 * Decodes a capabilities reply from an instrument by wrapping a received SNPFIMsg and exposing
 * each payload field as a read-only property at a fixed byte offset. Single bytes are read
 * directly, and wider fields are converted by BinConvert from their start offset. Fields are
 * packed back to back with no padding, so the four-byte flag words sit at 59, 63, 67 and 71. The
 * nested flag enums name bits in the mode and function words, and values are cast without
 * filtering, so bits the enums do not name are kept. Nothing is cached: each getter reads Payload
 * again on every call.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;
using System.Xml.Serialization;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public partial class FGetCapabilities_Res : SNPFIMsg
    {
        /// <summary>
        /// Current revision numbers of the same kind as the IncompatibilityIncrement and
        /// FunctionalityIncrement values read from the payload at bytes 75 and 77.
        /// </summary>
        public const int CURRENT_INCOMPATIBILITY_INCREMENT = 1;
        public const int CURRENT_FUNCTIONALITY_INCREMENT = 0;

        /// <summary>
        /// Names bits of the first function-support word, read from bytes 59 to 62. Bits 0x1, 0x2
        /// and 0x10 to 0x80 have no name here. A received value that has them set still converts,
        /// because an enum cast accepts any int.
        /// </summary>
        [Flags]
        public enum EFunctionSupportFlags1 : int
        {
            FSF1_F_COMPABILITY_SUPPORT          = 0x00000004,
            FSF1_INSTRUMENT_TYPE_SUPPORT        = 0x00000008,

            FSF1_2NDANGLECORRECTION_SUPPORT     = 0x00000100,
            FSF1_LASER_PLUMMET_SUPPORT          = 0x00000200,
            FSF1_GET_CORRECTION_VALUES_SUPPORT  = 0x00000400,
            FSF1_POSITIONHV_IN_TRACKING_SUPPORT = 0x00000800
        }

        /// <summary>
        /// Measure modes combine. For example, a stored value of 5 means SINGLE (1) and CONTINOUS
        /// (4) together.
        /// </summary>
        [Flags]
        public enum EMeasureModes : int
        {
            IM_MEASUREMODE_SINGLE = 1,
            IM_MEASUREMODE_TRACKING = 2,
            IM_MEASUREMODE_CONTINOUS = 4,
            IM_MEASUREMODE_PRECISION = 8 //i.e. with total station stop at final destination
        }

        [System.Flags]
        public enum ETargetModes : int
        {
            IM_TARGETMODE_DR = 1,
            IM_TARGETMODE_PRISM = 2,
            IM_TARGETMODE_DR_LONGRANGE = 4,
            IM_TARGETMODE_PRISM_LONGRANGE = 8
        }

        /// <summary>
        /// Only one payload byte backs this enum (byte 58), so only the low eight bits can ever be
        /// set.
        /// </summary>
        [Flags]
        public enum EServoModes : int
        {
            IM_SERVOMODE_MANUAL = 1,
            IM_SERVOMODE_AUTOLOCK = 2,
            IM_SERVOMODE_SEARCHLOCK = 4,
        }

        [Flags]
        public enum EInstrumentType : int
        {
            INSTRUMENT_TYPE_SURVEY          = 1,
            INSTRUMENT_TYPE_CONSTRUCTION    = 2
        }

        /// <summary>
        /// Takes a message that has already been received. Decoding happens on demand in the
        /// getters, not here.
        /// </summary>
        public FGetCapabilities_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get
            {
                // Byte 0 is the status in every reply class of this namespace.
                return (FI_STATE)Payload[0];
            }
        }

        /// <summary>
        /// Bytes 1 to 11 are one-byte support indicators, one per property, returned as raw bytes
        /// without interpretation.
        /// </summary>
        public byte BluetoothSupport
        {
            get
            {
                return Payload[1];
            }
        }

        public byte OpticalLinkSupport
        {
            get
            {
                return Payload[2];
            }
        }

        public byte RadioSupport
        {
            get
            {
                return Payload[3];
            }
        }

        public byte TrackerSupport
        {
            get
            {
                return Payload[4];
            }
        }

        public byte TemperatureSupport
        {
            get
            {
                return Payload[5];
            }
        }

        public byte PressureSupport
        {
            get
            {
                return Payload[6];
            }
        }

        public byte PrismLongRangeSupport
        {
            get
            {
                return Payload[7];
            }
        }

        public byte LaserPointerSupport
        {
            get
            {
                return Payload[8];
            }
        }

        public byte DRSearchSectorSupport
        {
            get
            {
                return Payload[9];
            }
        }

        public byte DRAllowWeakSignalSupport // do we support to ALLOW -> really weak signals e.g. -20db below 4db, not whether we support setting this off/on
        {
            get
            {
                return Payload[10];
            }
        }

        public byte SearchSupport
        {
            get
            {
                return Payload[11];
            }
        }

        /// <summary>
        /// Covers bytes 12 and 13. AtmosphereCorrectionCoeff follows directly at bytes 14 to 17, so
        /// the single-byte block resumes at 18.
        /// </summary>
        public UInt16 MaxDataRate
        {
            get
            {
                return BinConvert.BytesToUInt16(Payload, 12);
            }
        }

        public UInt32 AtmosphereCorrectionCoeff
        {
            get
            {
                return BinConvert.BytesToUInt32(Payload, 14);
            }
        }

        /// <summary>
        /// Bytes 18 to 41 hold 24 accuracy bytes in a fixed grid. The index is 18 + 12 × target (DR
        /// 0, Prism 1) + 4 × mode (Single 0, Tracking 1, Continuous 2) + field (EDM mm 0, EDM ppm
        /// 1, HA 2, VA 3). For example, PrismTrackingAngleAccuracyHA is at 18 + 12 + 4 + 2 = 36.
        /// </summary>
        public byte DRSingleEDMAccuracyMM
        {
            get
            {
                return Payload[18];
            }
        }

        public byte DRSingleEDMAccuracyPPM
        {
            get
            {
                return Payload[19];
            }
        }

        public byte DRSingleAngleAccuracyHA
        {
            get
            {
                return Payload[20];
            }
        }

        public byte DRSingleAngleAccuracyVA
        {
            get
            {
                return Payload[21];
            }
        }

        public byte DRTrackingEDMAccuracyMM
        {
            get
            {
                return Payload[22];
            }
        }

        public byte DRTrackingEDMAccuracyPPM
        {
            get
            {
                return Payload[23];
            }
        }

        public byte DRTrackingAngleAccuracyHA
        {
            get
            {
                return Payload[24];
            }
        }

        public byte DRTrackingAngleAccuracyVA
        {
            get
            {
                return Payload[25];
            }
        }

        public byte DRContinuousEDMAccuracyMM
        {
            get
            {
                return Payload[26];
            }
        }

        public byte DRContinuousEDMAccuracyPPM
        {
            get
            {
                return Payload[27];
            }
        }

        public byte DRContinuousAngleAccuracyHA
        {
            get
            {
                return Payload[28];
            }
        }

        public byte DRContinuousAngleAccuracyVA
        {
            get
            {
                return Payload[29];
            }
        }

        public byte PrismSingleEDMAccuracyMM
        {
            get
            {
                return Payload[30];
            }
        }

        public byte PrismSingleEDMAccuracyPPM
        {
            get
            {
                return Payload[31];
            }
        }

        public byte PrismSingleAngleAccuracyHA
        {
            get
            {
                return Payload[32];
            }
        }

        public byte PrismSingleAngleAccuracyVA
        {
            get
            {
                return Payload[33];
            }
        }

        public byte PrismTrackingEDMAccuracyMM
        {
            get
            {
                return Payload[34];
            }
        }

        public byte PrismTrackingEDMAccuracyPPM
        {
            get
            {
                return Payload[35];
            }
        }

        public byte PrismTrackingAngleAccuracyHA
        {
            get
            {
                return Payload[36];
            }
        }

        public byte PrismTrackingAngleAccuracyVA
        {
            get
            {
                return Payload[37];
            }
        }

        public byte PrismContinuousEDMAccuracyMM
        {
            get
            {
                return Payload[38];
            }
        }

        public byte PrismContinuousEDMAccuracyPPM
        {
            get
            {
                return Payload[39];
            }
        }

        public byte PrismContinuousAngleAccuracyHA
        {
            get
            {
                return Payload[40];
            }
        }

        public byte PrismContinuousAngleAccuracyVA
        {
            get
            {
                return Payload[41];
            }
        }

        /// <summary>
        /// Covers bytes 42 to 45. MinDistance is a two-byte value at 46 and 47, so the four-byte
        /// TargetModes word starts at 48.
        /// </summary>
        public UInt32 MaxDistance
        {
            get
            {
                return BinConvert.BytesToUInt32(Payload, 42);
            }
        }

        public UInt16 MinDistance
        {
            get
            {
                return BinConvert.BytesToUInt16(Payload, 46);
            }
        }

        public ETargetModes TargetModes
        {
            get
            {
                // The full 32-bit word is cast, so bits beyond the four named target modes are
                // kept.
                return (ETargetModes)BinConvert.BytesToUInt32(Payload, 48);
            }
        }

        public EMeasureModes MeasureModes
        {
            get
            {
                return (EMeasureModes)BinConvert.BytesToUInt32(Payload, 52);
            }
        }

        public byte TrackerTargets
        {
            get
            {
                return Payload[56];
            }
        }

        public byte TrackerTargetIds
        {
            get
            {
                return Payload[57];
            }
        }

        public EServoModes ServoModes
        {
            get
            {
                // Unlike the other mode fields, this one is a single byte. That shifts everything
                // after it by one, so the flag words start at 59 rather than at a four-byte
                // boundary.
                return (EServoModes)Payload[58];
            }
        }

        public EFunctionSupportFlags1 FunctionSupportFlags1
        {
            get
            {
                // Flag words 1 to 4 are four bytes each, at 59, 63, 67 and 71, and together they
                // end at byte 74.
                return (EFunctionSupportFlags1)BinConvert.BytesToUInt32(Payload, 59);
            }
        }

        public EFunctionSupportFlags2 FunctionSupportFlags2
        {
            get
            {
                return (EFunctionSupportFlags2)BinConvert.BytesToUInt32(Payload, 63);
            }
        }

        public EFunctionSupportFlags3 FunctionSupportFlags3
        {
            get
            {
                return (EFunctionSupportFlags3)BinConvert.BytesToUInt32(Payload, 67);
            }
        }

        public EFunctionSupportFlags4 FunctionSupportFlags4
        {
            get
            {
                return (EFunctionSupportFlags4)BinConvert.BytesToUInt32(Payload, 71);
            }
        }

        public UInt16 IncompatibilityIncrement
        {
            get
            {
                // The instrument's incompatibility increment is at bytes 75 and 76, and the
                // functionality increment follows at 77 and 78.
                return BinConvert.BytesToUInt16(Payload, 75);
            }
        }

        public UInt16 FunctionalityIncrement
        {
            get
            {
                return BinConvert.BytesToUInt16(Payload, 77);
            }
        }

        public EInstrumentType InstrumentType
        {
            get
            {
                // Reads four bytes (79 to 82) for an enum with two named values. Because the enum
                // is marked Flags, a value of 3 means both SURVEY and CONSTRUCTION.
                return (EInstrumentType)BinConvert.BytesToUInt32(Payload, 79);
            }
        }

        public byte CameraSupport
        {
            get
            {
                // Byte 83. The last two fields are four-byte values at 84 to 87 and 88 to 91, so a
                // reply needs at least 92 payload bytes for every getter to read within it.
                return Payload[83];
            }
        }

        public UInt32 MaxScanAngleIncrement
        {
            get
            {
                return BinConvert.BytesToUInt32(Payload, 84);
            }
        }

        public UInt32 StandbyTimeoutTime
        {
            get
            {
                return BinConvert.BytesToUInt32(Payload, 88);
            }
        }
    }
}
