using System.Drawing;
using System.Runtime.InteropServices;
using Brimeto.TJ.ProdData;

namespace Brimeto.TJ.FIDarwinTrackerWrapper 
{
  /// <summary>
  /// Packed byte layout of the tracker calibration data; field order and types set the offsets, and
  /// Size=8 is smaller than the fields so the field list decides the length.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack=1, Size=8)]
  public struct FIDarwinTracker_ProdData 
  {
    /// <summary>
    /// UCHAR ucLengthOfProdData;
    /// </summary>
    public byte ucLengthOfProdData;
    /// <summary>
    /// UCHAR ucVersProdData; 
    /// </summary>
    public byte ucVersProdData;
    /// <summary>
    /// ULONG ulSerialNumber;
    /// </summary>
    [IgnoreOnImport]
      public uint ulSerialNumber;
    /// <summary>
    /// UL VersHardWare;/*hard Hardware version number*/
    /// </summary>
    [IgnoreOnImport]
      public uint ulVersHardWare;
    /// <summary>
    /// US Mode;/*1Q<<16 + 1 <<0 MODE_S_TRACKER_FIND_BLOB (tracker|one-shot)*/
    /// </summary>
    public ushort Mode;
    /// <summary>
    /// US FrameSize; default=0;/*what kind of pixel'size of CCD camera 0=752x480/1=376x240/2=188x120*/
    /// </summary>
    public ushort FrameSize;
    /// <summary>
    /// US Method;/*method for get the difference between the target and the surroundings, gobal option*/
    /// </summary>
    public ushort Method;
    /// <summary>
    /// S Shutter;	/*0<<16 + 16 <<0 SHUTTER_WIDTH/10 us (time for getting the pixle'value)*/
    /// </summary>
    public short Shutter;
    /// <summary>
    /// S Gain; default=10;/*amplification of CCD camera to avoild saturation MIN_ANALOG_GAIN 0    MAX_ANALOG_GAIN 72&gt;*/
    /// </summary>
    public short Gain;
    /// <summary>
    /// US Mirror;/*software mirror function, TRUE(1) or FALSE(else)*/
    /// </summary>
    public ushort Mirror;
    /// <summary>
    /// S Threshold; default=63;/*the threshold using on pass&lt;AvGrey&lt;upperlimt( can not exceed 255)*/
    /// </summary>
    public short Threshold;
    /// <summary>
    /// S UpperLumi; default=255;/*upper limit of Lumi use to calc Exposure time , set low value for lower sun stresse*/
    /// </summary>
    public short UpperLumi;
    /// <summary>
    /// S LowerLumi; default=30;/*lowerlimit of Lumi, bellow this value, the next Mode (Tracker or One-shot) is called to get the measure finished  can not exceed 255*/
    /// </summary>
    public short LowerLumi;
    /// <summary>
    /// F CenterPixel_X;/*the X center of IMS's 752*480 CCD*/
    /// </summary>
    public float CenterPixel_X;
    /// <summary>
    /// F CenterPixel_Y;/*the Y center of IMS's 752*480 CCD*/
    /// </summary>
    public float CenterPixel_Y;
    /// <summary>
    /// F FocalLength;/*current the focal lengrh of IMS module*/
    /// </summary>
    public float FocalLength;
    /// <summary>
    /// US AEControl;/*c FNumber wide-open to CalExposure : 0-1024 ; 20ms-- 28.3ms*/
    /// </summary>
    public byte AEControl;
    /// <summary>
    /// US AGControl; default=20;/*auto adjust the gain*/
    /// </summary>
    public byte AGControl;
   }
  
  /// <summary>
  /// Register numbers for the tracker; 201..229 hold the settings also sent through F_SET_MODE, and
  /// 300 upward read the laser diode data.
  /// </summary>
  public enum VARID_FI_DARWIN_TRACKER : ushort   {
    //=====================================================================================================
    // INDEX
    VAR_PROG_VERSION = 99,
    VAR_SERIAL_NR = 98,
    VAR_HW_VERSION = 95,
    VAR_DARWIN_TRACKER_PRODUCTIONDATA = 107,
    VAR_TRACKER_MODE = 201,
    VAR_TRACKER_FRAMESIZE = 202,
    VAR_TRACKER_METHOD = 203,
    VAR_TRACKER_SHUTTER = 204,
    VAR_TRACKER_GAIN = 205,
    VAR_TRACKER_MIRROR = 206,
    VAR_TRACKER_THRESHOLD = 207,
    VAR_TRACKER_UPPERLUMI = 208,
    VAR_TRACKER_LOWERLUMI = 209,
    VAR_TRACKER_CENTER_PIXEL_X = 210,
    VAR_TRACKER_CENTER_PIXEL_Y = 211,
    VAR_TRACKER_FOCAL_LENGTH = 212,
    VAR_TRACKER_PIXEL_WIDTH = 213,
    VAR_TRACKER_PIXEL_HEIGHT = 214,
    VAR_TRACKER_AE_CONTROL = 215,
    VAR_TRACKER_AG_CONTROL = 216,
    VAR_TRACKER_LASER_WARMUP = 217,
    VAR_TRACKER_EV_EXPCTRL = 218,
    VAR_TRACKER_EV_MEASURE = 219,
    VAR_TRACKER_EV_TARGET = 220,
    VAR_TRACKER_SHOW_DETAILS = 221,
    VAR_TRACKER_SHOW_RETICLE = 222,
    VAR_TRACKER_WORKING_MODE = 223,
    VAR_TRACKER_THRESHOLD_CR = 224,
    VAR_TRACKER_HYSTERESIS_CR = 225,
    VAR_TRACKER_THRESHOLD_LR = 226,
    VAR_TRACKER_HYSTERESIS_LR = 227,
    VAR_TRACKER_MAX_SHUTTER = 228,
    VAR_CAMERA_CONTROL_MODE = 229,
    
    //=====================================================================================================
    // READ TLD
    VAR_TLD_ENABLE_KEY = 300,
    VAR_TLD_PD_LENGTH = 301,
    VAR_TLD_PD_VERSION = 302,    
    VAR_TLD_SERIAL_NR = 303,
    VAR_TLD_HW_VERSION = 304,
    /// <summary>
    /// Numbers skip 305, 307 and 309, so the multi-byte values here may span two register slots; do
    /// not assign the gaps.
    /// </summary>
    VAR_TLD_DOC_NUMBER = 306,
    VAR_TLD_DOC_VERSION = 308,
    VAR_TLD_MANUFA_DATE = 310,
    VAR_TLD_N4_MAXIMUM = 311,
    VAR_TLD_LASER_POWER = 312,
    VAR_TLD_N4_SETTING = 313,
    VAR_TLD_N3_SETTING = 314,
    VAR_TLD_N3_MAXIMUM = 315,
    VAR_TLD_N3_MINIMUM = 316,
    VAR_TLD_LASER_PULSE = 317,
  };

  /// <summary>
  /// F_* and EV_* values overlap (200..206), so the message kind decides whether a code is a
  /// function or an event.
  /// </summary>
  public enum FUNCID_FI_DARWIN_TRACKER : ushort   {
    /// <summary>
    /// Returns the current tracker mode
    /// Se F_SET_MODE ff.
    /// </summary>
    F_GET_MODE = 200,
    /// <summary>
    /// Configures the tracker
    /// Loads configuration from TLD
    /// </summary>
    F_SET_MODE = 201,
    /// <summary>
    /// Start Measuring in tracker mode and notifies sucess
    /// </summary>
    F_START_MEASURE = 202,
    /// <summary>
    /// Transmit gray scale image to tracker display
    /// </summary>
    F_TRANSMIT_FRAME = 203,
    F_GET_REGISTER = 204,
    F_SET_REGISTER = 205,
    /// <summary>
    /// Reads power potentiometer
    /// </summary>
    F_READ_POWER_POT = 206,
    /// <summary>
    /// Writes power potentiometer
    /// </summary>
    F_WRITE_POWER_POT = 207,
    /// <summary>
    /// Reads power potentiometer setting tolerances
    /// </summary>
    F_READ_POWER_TOL = 208,
    F_READ_SAFETY_POT = 209,
    F_WRITE_SAFETY_POT = 210,
    F_READ_SAFETY_TOL = 211,
    /// <summary>
    /// Reads TLD Data
    /// </summary>
    F_READ_TLD_EEPROM = 212,
    F_WRITE_TLD_PRODATA = 214,
    F_MAX_RESOLUTION = 215,
    F_TRK_GET_WORKING_MODE = 216,
    F_TRK_SET_WORKING_MODE = 217,

    // other functions
    F_TRACE_MEASURE = 241,
    /// <summary>
    /// F_RESET is 245, the same number as the distance module's F_V1_GW_LOCK; codes only have
    /// meaning within one module.
    /// </summary>
    F_RESET = 245,
    F_READ_FRAME = 300,
    F_WRITE_PORT = 302,
    // EV
    /// <summary>
    /// need to change exposure settings; old target is no longer valid
    /// </summary>
    EV_EXPCTRL = 200,
    EV_MEASURE = 201,
    EV_FRAME_BLOCK = 202,
    EV_FRAME_BLOCK_ACK = 203,
    /// <summary>
    /// could not start tracker mode
    /// </summary>
    EV_STOPPED = 204,
    EV_TARGET = 205,
    EV_STARTED = 206,
  };

  /// <summary>
  /// Status sent with EV_STOPPED; the 100..102 codes match those of F_START_MEASURE_STATUS.
  /// </summary>
  public enum EV_STOPPED_STATUS : byte {
    TS_OK = 0,
    TS_CAMREG_ACCESS_FAILED = 100,
    TS_PROCESSFRAME_TIMEOUT = 101,
    TS_TLDATA_ACCESS_FAILED = 102
  };

  /// <summary>
  /// Superset of EV_STOPPED_STATUS adding busy (98) and access denied (88).
  /// </summary>
  public enum F_START_MEASURE_STATUS : byte {
    TS_OK = 0,
    TS_BUSY = 98,
    TS_ACCESS_DENIED = 88,
    TS_CAMREG_ACCESS_FAILED = 100,
    TS_PROCESSFRAME_TIMEOUT = 101,
    TS_TLDATA_ACCESS_FAILED = 102
  };

  /// <summary>
  /// Zero-based centre of the 752x480 sensor: 752/2 - 1 = 375 and 480/2 - 1 = 239.
  /// </summary>
  public enum DEFAULT_CENTER_PIXEL : int {
    X = 375,
    Y = 239
  };

  // -----------------------------------------------------------------------------------------------------------------
  // restrictions for mode parameters
  // -----------------------------------------------------------------------------------------------------------------
  public enum F_SET_MODE_MODE : ushort {
    /// <summary>
    /// below_range_* and above_range_* members are exclusive limits: a valid value v satisfies
    /// below &lt; v &lt; above, so Tracker and OneShot (1, 2) are the only valid modes.
    /// </summary>
    below_range_mode = 0,
    /// <summary>
    /// detects reflecting targets in the CCD image (Sector Part Algorithm)
    /// </summary>
    Tracker = 1, // MODE_S_TRACKER_FIND_BLOB (tracker|one-shot)
    /// <summary>
    /// PInpoints of small slopes within a defined reticle (Threshold Algorithm)
    /// </summary>
    OneShot = 2, // MODE_ONESHOT_RETICLE 0<<4
    above_range_mode = 3,
  };
        
  /// <summary>
  /// The FS_* and BINNING* names reuse values 1..5 of the AOI/B names, and above_range_framesize is
  /// 6 although members go up to 13, so values 6..13 fall outside the range these limits describe.
  /// </summary>
  public enum F_SET_MODE_FRAMESIZE : ushort {
    below_range_framesize = 0,
    AOI_752_480 = 1,
    AOI_376_240 = 2,
    AOI_188_120 = 3,
    B22_376_240 = 4,
    B44_752_480 = 5,
    AOI_752__96 = 6,
    B22_752__96 = 7,
    AOI_752__48 = 8,
    B22_752__48 = 9,
    AOI_632__96 = 10,
    B22_632__96 = 11,
    AOI_632__48 = 12,
    B22_632__48 = 13,
    /// <summary>
    /// pixel'size of CCD camera 752x480
    /// </summary>
    FS_752x480 = 1,
    /// <summary>
    /// pixel'size of CCD camera 376x240
    /// </summary>
    FS_376x240 = 2,
    /// <summary>
    /// pixel'size of CCD camera 188x120
    /// </summary>
    FS_188x120 = 3,
    BINNING2x2 = 4,
    BINNING4x4 = 5,
    above_range_framesize = 6,
  };

  // IN_DATA.Method
  public enum F_SET_MODE_METHOD : ushort {
    /// <summary>
    /// M_Calc_Off is 0 and there is no below_range member, so 0 counts as valid here.
    /// </summary>
    M_Calc_Off = 0,
    /// <summary>
    /// method for get the difference between the target and the surroundings, global option
    /// </summary>
    M_CalcDiff = 1, //current not support
    /// <summary>
    /// only partial CCD (4 pixels) area will be judged with the comparision of intersection mean value
    /// </summary>
    M_CalcSad4 = 2,
    /// <summary>
    /// only partial CCD (8 pixels) area will be judged with the comparision of intersection mean value
    /// </summary>
    M_CalcSad8 = 3,
    /// <summary>
    /// standard procedure - judge the overall CCD area with the comparision of intersection mean value
    /// </summary>
    M_CalcSad6 = 4,
    /// <summary>
    /// default for IMS station cooperation - operates exactly like M_CalcSad6, but provides more details to logic
    /// </summary>
    M_CalcTrck = 5,
    above_range_method = 6
  };

  // IN_DATA.Mirror
  public enum F_SET_MODE_MIRROR : ushort {
    /// <summary>
    /// software mirror function off
    /// </summary>
    MIRROR_NONE  = 0,
    /// <summary>
    /// software mirror function, vertical on
    /// </summary>
    MIRROR_VERTICAL = 1,
    /// <summary>
    /// software mirror function, horizontal on
    /// </summary>
    MIRROR_HORIZONTAL = 2,
    /// <summary>
    /// software mirror function, vertical and horizontal on
    /// </summary>
    MIRROR_HOR_VER = 3,
    above_range_mirror = 4
  };

  // IN_DATA.Shutter
  public enum F_SET_MODE_SHUTTER : short {
    /// <summary>
    /// Shutter is in 10 µs steps, so the open range 1..2047 spans 10 µs to 20.47 ms.
    /// </summary>
    below_range_shutter = 0,
    /// <summary>
    /// shutter time in multiples of 10µs (time for getting the pixel value)
    /// </summary>
    above_range_shutter = 2048
  };

  // IN_DATA.Gain
  public enum F_SET_MODE_GAIN : short {
    /// <summary>
    /// Exclusive gain limits, so 16..64 are accepted.
    /// </summary>
    below_range_gain = 15,
    /// <summary>
    /// amplification of CCD camera to avoid saturation
    /// </summary>
    above_range_gain = 65
  };

  // IN_DATA.Threshold
  public enum F_SET_MODE_THRESHOLD : short {
    /// <summary>
    /// Because the lower limit is exclusive, the default of 63 shown in the prod data would itself
    /// lie outside 64..254 if checked against this range.
    /// </summary>
    below_range_threshold = 63,
    /// <summary>
    /// the threshold for detecting the target area
    /// </summary>
    above_range_threshold = 255
  };

  // IN_DATA.UpperLumi
  public enum F_SET_MODE_UPPERLUMI : short {
    below_range_upperlumi = 10,
    /// <summary>
    /// upper limit of Lumi use to calc exposure time, set low value for lower sun stress
    /// </summary>
    above_range_upperlumi = 255
  };

  // IN_DATA.LowerLumi
  public enum F_SET_MODE_LOWERLUMI : short {
    /// <summary>
    /// With UpperLumi sharing this range, LowerLumi is meant to stay below UpperLumi for the mode
    /// switch to trigger.
    /// </summary>
    below_range_lowerlumi = 10,
    /// <summary>
    /// lower limit of Lumi, bellow this value, the next Mode (Tracker or One shot) is called to get the measure finished
    /// </summary>
    above_range_lowerlumi = 255
  };

  // IN_DATA.AEControl
  public enum F_SET_MODE_EXPOSCTRL : ushort {
    ExpCtrl_Off = 0,
    ExpCtrl_Max = 1,
    ExpCtrl_Dyn = 2,
    ExpCtrl_Mec = 3,
    above_range_exposctrl = 4
  };

  /// <summary>
  /// Sent as a byte; 3 is the exclusive upper limit.
  /// </summary>
  public enum F_MAX_RESOLUTION_MODE : byte {
    Off = 0,
    Measuring = 1,
    Searching = 2,
    above_range_maxresmode = 3
  };

  public enum F_TRANSMIT_FRAME_REQUEST : ushort {
    below_range_request = 0,
    ReqNextLOnFrame = 1,
    ReqNextLOffFrame = 2,
    ReqNextDoubleFrame = 3,
    ReqNextDiffFrame = 4,
    above_range_request = 5
  };

  public enum F_SET_MODE_RANKORDER : ushort {
    below_range_rankorder = 0,
    /// <summary>
    /// reticle with closest distance to reticle center will be selected
    /// </summary>
    close_to_the_center = 1,
    /// <summary>
    /// reticle with highest target area will be selected
    /// </summary>
    ordered_by_quantity = 2,
    /// <summary>
    /// reticle with the highest reticle area luminance will be selected
    /// </summary>
    ordered_by_luminance = 3,
    /// <summary>
    /// reticle with closest distance to last measured reticle will be selected
    /// </summary>
    stick_to_the_target = 4,
    above_range_rankorder = 5
  };
  
  // TLD
  public enum F_READ_POWER_POT_REGID : int {
    /// <summary>
    /// The same register pair is declared in four enums, so a change to one register code must be
    /// repeated in all four.
    /// </summary>
    AD5259_RDAC = 0,
    AD5259_EEPROM = 0x20 // AD5259_TOL_RDAC
  };

  public enum F_WRITE_POWER_POT_REGID : int {
    AD5259_RDAC = 0,
    AD5259_EEPROM = 0x20 // AD5259_TOL_RDAC
  };

  public enum F_READ_SAFETY_POT_REGID : int {
    AD5259_RDAC = 0,
    AD5259_EEPROM = 0x20 // AD5259_TOL_RDAC
  };
  
  public enum F_WRITE_SAFETY_POT_REGID : int {
    AD5259_RDAC = 0,
    AD5259_EEPROM = 0x20 // AD5259_TOL_RDAC
  };

  /// <summary>
  /// POS_PRESET follows as 1 and above_range_preset as 2 by implicit numbering; inserting a member
  /// shifts both.
  /// </summary>
  public enum F_TRK_WORKING_MODE_PRESET : byte {
    F30_PRESET = 0,
    POS_PRESET,
    above_range_preset
  };
}
