/*
 * Describes the IM module's binary production-data record as a byte-packed struct, and declares
 * enums naming its display, battery, tilt, correction-reason and USB device values. The struct is
 * laid out for interop marshalling, so its field order and types define the record layout. The
 * enums are plain named constants with no behaviour.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.TJ.FIDarwinIMWrapper {
    /// <summary>
    /// Pack=1 removes all alignment padding, so each field starts right after the previous one. The
    /// two bytes sit at offsets 0 and 1, the UInt16 at offset 2, ulSerialNumber at 4,
    /// ucVersHardWare at 8 and RealtimeOffset at 12. Reordering or retyping any field shifts every
    /// later offset. Size=8 is smaller than the fields' total, and a Size below the fields' own
    /// size does not shrink the struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack=1,Size=8)]
    public struct FIDarwinIM_ProdData {
        public byte ucLengthOfProdData;
        public byte ucVersProdData;
        public UInt16 ucLengthOfProdData16;
        public UInt32 ulSerialNumber;
        public UInt32 ucVersHardWare;
        public UInt32 RealtimeOffset;
        public int Unused1;
        public int BeeperOffset;
        public UInt16 InstrModelNumber;
        public UInt32 InstrSerialNumber;
        public byte RadioChannel;
        public byte RadioID;
        public byte RadioFrequencyBand;
        public int TiltCorrUX0;
        public int TiltCorrUY0;
        public int TiltCorrNZ0;
        public int TiltCorrNK0;
        public int TiltCorrNZb;
        public int TiltCorrNKb;
        public double TiltCorrKZX;
        public double TiltCorrKZY;
        public double TiltCorrKKX;
        public double TiltCorrKKY;
        public int VACorrIProd;
        public int VACorrICust;
        public float VACorrIPK;
        public int HACorrCProd;
        public int HACorrCCust;
        public int HACorrKProd;
        public int HACorrKCust;
        public float HACorrCPK;
        public double EDMCorrMx;
        public int EDMCorrAx;
        public int TempOffset;
        public int ADOffsetIntBat;
        public int ADOffsetExtBat;
        public int ADOffsetBupBat;
        public int ADOffsetCurrentBat;
        public int CoarseTiltCorrAX0;
        public int CoarseTiltCorrAY0;
        public int IntBatLowLimit;
        public int IntBatLowLevel2;
        public int IntBatLowLevel1;
        public int ExtBatLowLimit;
        public int ExtBatLowLevel2;
        public int ExtBatLowLevel1;
        public UInt32 StandbyTimeout;
        public byte USBDevInterfaceCfg;
        public UInt32 SuspendTimeout;
        public int CoarseTiltCorrATX;
        public int CoarseTiltCorrATY;
        public int CoarseTiltCorrTRef;
        /// <summary>
        /// No padding follows this byte, so the next double starts directly after it rather than on
        /// an 8-byte boundary; the horizontal group below is laid out the same way.
        /// </summary>
        public byte VATrkCloseRangePositiveSign;
        public double VATrkCloseRangeA;
        public double VATrkCloseRangeB;
        public double VATrkCloseRangeC;
        public byte HATrkCloseRangePositiveSign;
        public double HATrkCloseRangeA;
        public double HATrkCloseRangeB;
        public double HATrkCloseRangeC;
    }
    public enum FACE2_DISPLAY : ushort {
        HEIGHT = 48, /* darwin height */
        WIDTH = 96, /* darwin width */
    }
    public enum DISPLAY : ushort {
        LOCAL_DISPLAY = 0, /* darwin display with icons */
        REMOTE_DISPLAY = 1,
    }
    public enum BATTERY_STATE : ushort {
        BS_BATTERY_VOLTAGE_TO_HIGH = 0,
        BS_BATTERY_VOLTAGE_OKAY = 1,
        BS_BELOW_THRESHOLD_VALUE_1 = 2, /* first qualifying measurement is performed */
        BS_BELOW_THRESHOLD_VALUE_2 = 3, /* second consecutive qualifying measurement is performed */
        BS_BATTERY_VOLTAGE_TO_LOW = 4,
        BS_NO_BATTERY_CONNECTED = 5,
        BS_UNKNOWN = 6,
    }
    public enum EForceTiltMode : int {
        TM_AUTO = 0, /* automatic mode. Fine axis in operation up to coarse tilt limit, than coarse axis will be used in operation */
        TM_FINE = 1, /* use fine axis only */
        TM_COARSE = 2, /* use coarse axis only */
        TM_PLANE = 3, /* use coarse tilt axis only for 3d plane measurement */
    }
    /// <summary>
    /// Values are grouped by prefix rather than numeric order: tracker codes 13 and 14 follow 7,
    /// and tilt codes take 8 to 12, so the next unused value is 15.
    /// </summary>
    public enum EV_CORRECTION_REASON : ushort {
        NO_REASON = 0,
        OPTCOLL_VA_WRONG = 1,
        OPTCOLL_BIG_ERR = 2,
        OPTCOLL_TRUNN_BIG_ERR = 3,
        TRKCOLL_NO_TARGET = 4,
        TRKCOLL_SHORT_DIST = 5,
        TRKCOLL_DEV_ERR = 6,
        TRKCOLL_F1F2_ERR = 7,
        TRKCOLL_OFFSET_ERR = 13,
        TRKCOLL_TRKCI_ERR = 14,
        TILTCORR_NO_VALID_MEAS = 8,
        TILTCORR_TILT_DEV_ERR = 9,
        TILTCORR_COARSETILT_DEV_ERR = 10,
        TILTCORR_TILT_BIG_ERR = 11,
        TILTCORR_COARSETILT_BIG_ERR = 12,
    }

    public enum EUSBDevStatus : byte {
        USBDEV_ALWAYSOFF = 0,
        USBDEV_ALWAYSON = 1,
        USBDEV_TEMPON = 2,
    }
}
