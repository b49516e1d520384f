using System.Drawing;
using System.Runtime.InteropServices;
using Brimeto.TJ.ProdData;

namespace Brimeto.TJ.FIDarwinTiltWrapper {
    /// <summary>
    /// Pack=1 keeps fields byte-adjacent with no padding, so member order and types must match the
    /// module's calibration byte layout exactly; reordering or retyping a field shifts every later
    /// offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1, Size=8)]
    public struct FIDarwinTilt_ProdData  {

        public byte ucLengthOfProdData;
        public byte ucVersProdData;
        /// <summary>
        /// Fields marked IgnoreOnImport are part of the layout but are skipped when calibration
        /// data is imported, so each unit keeps its own serial number and hardware version.
        /// </summary>
        [IgnoreOnImport]
        public uint ulSerialNumber;
        [IgnoreOnImport]
        public byte ucVersHardWare;
        /// <summary>
        /// Signed byte, so the stored value is limited to -128..127.
        /// </summary>
        public sbyte scTempKorr;
        public int slZ0X;
        public int slZ0Y;
        /// <summary>
        /// distance in µrad between two adjacent pixels
        /// </summary>
        public ushort uiPX;
        /// <summary>
        /// Per-pixel spacing in the Y direction, paired with uiPX.
        /// </summary>
        public ushort uiPY;
        public short siSinX;
        public short siCosX;
        /// <summary>
        /// distance in µrad between sensor and plumb line
        /// </summary>
        public short siSa;
        public short siU0X;
        public short siU0Y;
        public short siTempKorrX;
        public short siTempKorrY;
        /// <summary>
        /// Signed 32-bit, unlike the 16-bit linear terms above, so these fields take four bytes
        /// each in the layout.
        /// </summary>
        public int slQuadKorrX;
        public int slQuadKorrY;
        public short siTempAblKorr;
        public byte ucLED_Offset;
        public byte ucPendulumRef;
        public byte ucThreshold;
        public byte ucColumnCnt;
        public byte ucRowCnt;
        public byte ucSkipPx;
        public byte ucWindowShiftY;
        public byte ucCTCalibDone;
        public short siCTCalibY;
        public short siCTCalibZ;
        public byte ucDarkCorrEnable;
        public ushort uiLedCurOffset;
        public byte ucLedCurFactor;
        public byte ucAdcOffset;
        /// <summary>
        /// Padding bytes still occupy layout positions; removing them shifts nothing before them
        /// but changes the total length.
        /// </summary>
        public byte ucDummy2;
        public byte ucDummy3;
    }    

  /// <summary>
  /// Function codes and event codes share one numeric space, so F_MEASURE and EV_MEASURE are both
  /// 200; whether 200 is a call or an event depends on the message type.
  /// </summary>
  public enum FUNCID_FI_TILT : ushort {
    /// <summary>
    /// measure the pendulum position
    /// </summary>
    F_MEASURE = 200,
    /// <summary>
    /// set the unit for measured results
    /// </summary>
    F_SET_UNIT = 201,
    /// <summary>
    /// configure the level's operation mode
    /// </summary>
    F_SET_MODE = 202,
    /// <summary>
    /// measure temperature
    /// </summary>
    F_TEMP_MEASURE = 205,
    /// <summary>
    /// automatic tilt measurement has finished
    /// </summary>
    EV_MEASURE = 200
  } ;

  /// <summary>
  /// Register numbers read or written by the tilt module; the ProdData group mirrors individual
  /// fields of FIDarwinTilt_ProdData.
  /// </summary>
  public enum VARID_FI_TILT : ushort {
    //=====================================================================================================
    // INDEX
    VAR_PROG_VERSION = 99,
    VAR_SERIAL_NR = 98,
    VAR_HW_VERSION = 95,
    VAR_DARWIN_TILT_PRODUCTIONDATA = 107,
    VAR_TILTREGISTER = 121,
    /// <summary>
    /// Same value as VAR_TILTREGISTER, so converting 121 back to a name may give either member.
    /// </summary>
    IDXREGLASTFI = 121,

    //=====================================================================================================
    // READ REGISTER
    VAR_RESULT = 124,
    VAR_TEMPERATURE = 125,
    VAR_LINEDATA = 126,
    VAR_CISDATA = 127,
    VAR_SENSOR = 128,
    VAR_MEASREADY = 129,
    VAR_MODE0 = 130,
    VAR_MODE1 = 131,
    VAR_MODE2 = 132,
    VAR_MEASREQ = 133,
    VAR_TILTERROR = 134,
    VAR_UX = 135,
    VAR_UY = 136,
    VAR_UV = 137, // Ah=Ahmin
    VAR_UH = 138, // Ah=Ahmin
    VAR_REGULATED = 139,
    VAR_REGULDISABLE = 140,
    VAR_REGULMEMO = 141,
    VAR_EXPOSURE = 142,
    VAR_LEDCURR = 143,
    VAR_DISABLEWDT = 144, // =Reset

    //=====================================================================================================
    // ProdData
    VAR_PD_LENGTH = 145,
    VAR_PD_VERSPD = 146,
    VAR_LED_ONRATIO = 147,
    VAR_LED_FINE = 148,
    VAR_PD_TEMPKORR = 149,
    VAR_PD_Z0X = 150,
    VAR_PD_Z0Y = 151,
    VAR_PD_PX = 152,
    VAR_PD_PY = 153,
    VAR_PD_SINX = 154,
    VAR_PD_COSX = 155,
    VAR_PD_SA = 156,
    VAR_PD_U0X = 157,
    VAR_PD_U0Y = 158, // =16
    VAR_PD_TEMPKORRX = 159,
    VAR_PD_TEMPKORRY = 160,
    VAR_PD_QUADKORRX = 161,
    VAR_PD_QUADKORRY = 162,
    VAR_PD_TEMPABLKORR = 163,
    VAR_PD_LEDOFFSET = 164,
    VAR_PD_PENDULUMREF = 165,
    VAR_PD_THRESHOLD = 166,
    VAR_PD_COLUMNCOUNT = 167,
    VAR_PD_ROWCOUNT = 168,
    VAR_UNIT = 169,
    VAR_SA = 170,

    //=====================================================================================================
    // DEBUG VARIABLEN
    VAR_ADMAX = 171,
    VAR_ADC_VALUE = 172,
    VAR_PD_PX_SKIP = 173,
    VAR_TESTMODE = 174,
    VAR_PD_CTCalibDone = 175,
    VAR_PD_CTCalibY = 176,
    VAR_PD_CTCalibZ = 177,
    VAR_PD_ALLOWEDERRPX = 178,
    VAR_PD_LEDCUROFFSET = 179,
    VAR_PD_LEDCURFACTOR = 180,
    VAR_PD_ADCOFFSET = 181,
    VAR_PD_WINDOWSHIFTY = 182 
  } ;

  /// <summary>
  /// All three members are 0, so this parameter is always 0 whichever mode is set, and ToString
  /// cannot tell them apart.
  /// </summary>
  public enum F_SET_MODE_PARAM2 : ushort {
    MODE_LEVELLING_PARAM2 = 0,
    MODE_HIGH_PRECISION_PARAM2 = 0,
    MODE_LOW_PRECISION_PARAM2 = 0

  } ;

  /// <summary>
  /// Values are single bits but not contiguous (1, 4, 8); use only the listed values unless the
  /// firmware accepts combinations.
  /// </summary>
  public enum F_SET_MODE_PARAM1 : ushort {
    /// <summary>
    /// switch off average of the given mode
    /// </summary>
    NO_AVERAGE = 0x0001,
    /// <summary>
    /// extend the given mode by averaging
    /// </summary>
    WITH_AVERAGE = 0x0004,
    /// <summary>
    /// extend the given mode by averaging,
    /// take in this case a 0.5Hz/2s phase of the pendulum into account
    /// </summary>
    HIGH_AVERAGE = 0x0008
  } ;

  /// <summary>
  /// Goes in the first mode parameter, alongside F_SET_MODE_PARAM1 for averaging.
  /// </summary>
  public enum F_SET_MODE_PARAM0 : ushort {
    /// <summary>
    /// single mode
    /// </summary>
    MODE_SINGLE = 0x0012,
    /// <summary>
    /// continous mode
    /// </summary>
    MODE_CONTINOUS = 0x0014
  } ;

  public enum F_SET_UNIT_MODE : ushort {
    UNIT_CC = 0x0000,     // (gon)
    /// <summary>
    /// Full circle maps to 2^32, so one unit is 360/4294967296 degrees, about 0.3 microdegrees, and
    /// angles wrap at uint overflow.
    /// </summary>
    UNIT_2POW32 = 0x0001, // (2^32 equals 360 deg)
    UNIT_MICRORAD = 0x0002,
    UNIT_ARCSEC = 0x0003
  } ;

}
