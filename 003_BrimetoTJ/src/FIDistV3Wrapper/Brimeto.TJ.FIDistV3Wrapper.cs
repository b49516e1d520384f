using System;
using System.Runtime.InteropServices;
using Brimeto.TJ.ProdData;

namespace Brimeto.TJ.FIDistV3Wrapper {
  /// <summary>
  /// F_V1_MEASURE and EV_MEASURE are both 200; the message kind tells them apart.
  /// </summary>
  public enum FUNCID_FI_DIST_V3 : ushort {
    //COLD
    F_COLDSTART        = 197,
    EV_SELF_TEST       = 196,

    // MEASURE
    F_V1_MEASURE           = 200,
    F_V1_MEASURE_NO_INTERNAL = 201,
    EV_MEASURE             = 200,

    //LASER_PTR
    F_V1_LASER_PTR_ON       = 203,
    F_V1_LASER_PTR_OFF      = 204,
    F_DARWIN_MEASURE       = 205,

    // change current settings of pulse length and brightness
    F_V3_ADJLED       = 209,

    // read some analog values
    F_V3_ANAPWR       = 210,

    // read adc values verbose
    F_V3_AVRADC         = 211,

    F_V3_GWTEST2      = 213,
    F_V3_GW_FIND_OFFSET = 214, /* search Offset to Gw		*/
    F_V3_TESTMESS = 215, /* Testmessung with Avr_Reference	*/


    //BEGIN  DIST V1 functions
    F_V1_LF_ON        = 220,
    F_V1_LF_OFF       = 221,
    F_V1_INTERNAL     = 222,
    F_V1_EXTERNAL     = 223,
    F_V1_HV_UP        = 224,
    F_V1_HV_DOWN      = 225,
    F_V1_MEASURE_INT_INT   = 226,
    F_V1_PLL_F0       = 227,
    F_V1_PLL_F1       = 228,
    F_V1_PLL_F2       = 229,
    F_V1_PLL_F3       = 230,
    F_V1_PLL_F4       = 231,
    F_V1_PLL_F5       = 232,

    /// <summary>
    /// 233 is unassigned between the PLL and laser codes.
    /// </summary>
    F_V1_LASER_ON     = 234,
    F_V1_LASER_OFF    = 235,
    F_V1_ADC_SUM      = 236,
    F_V1_SIGNAL_NOISE = 237,
    F_V1_GW_OPEN      = 238,
    F_V1_POWER_OFF    = 239,
    F_V1_SET_DAC      = 240,
    F_V1_GET_ADC      = 241,
    F_V1_PLL_F6       = 242, // PLL Frequency F6 (ND)
    F_V3_RELATION		   = 243, // special measurement to adjust distance constants ()
    F_V1_GW_RELEASE    = 244, // schalte Motor ausser betrieb
    F_V1_GW_LOCK      = 245, // schaltet Gegenwellenmodulator aus
    F_V1_GW_STEP_OPEN  = 246, // Geht schrittweise von Aktueller Reflektormenge weg 8Ziel mueste schon anliegen
    F_V1_GW_STEP_CLOSE  = 247, // Geht schrittweise von Minimumreflektormenge hoch
    F_V1_HIGH_POWER     = 248,
    F_V1_LOW_POWER      = 249,
    F_V1_SET_CURRENT_PARAM = 250,
    //END    DIST V1 functions
  };
  /// <summary>
  /// enter SetMode Byte with all features
  /// </summary>
  [Flags]
  public enum SET_MEASURE_MODE : byte {
    MODE_LOW_POWER  = 0x00,
    MODE_HIGH_POWER = 0x01,
    MODE_PR         = 0x00,
    MODE_DR         = 0x02,
    /// <summary>
    /// normal
    /// </summary>
    MODE_TRACKING   = 0x10,  // sucessive measurements => Tracking mode
    MODE_FAST       = 0x20,  //  accuracy class FAST  6+6 ppm (RMS)
    MODE_STANDARD   = 0x40,  //  accuracy class NORMAL  4+4 ppm (RMS)
    MODE_PRECISION  = 0x80  //  accuracy class PRECISE  3+3 ppm (RMS)
  };

  /// <summary>
  /// Register numbers for the distance module; 160..175 map one to one onto scSinKorr0..15 of the
  /// prod data.
  /// </summary>
  public enum VARID_FI_DIST_V3 : ushort {
    //=====================================================================================================
    // INDEX
    VAR_PROG_VERSION           = 99,
    VAR_SERIAL_NR              = 98,
    VAR_DIST_V3_PRODUCTIONDATA = 107,
    VAR_LASTLOGGEDERROR        = 100,
    VAR_GWOPTO                 = 105,

    //=====================================================================================================
    // READ REGISTER
    VAR_MEASMODUS        = 111,
    VAR_MEASERROR        = 112,
    VAR_SYNC             = 113, // old counter  // TDC  1
    VAR_PERIODS          = 114, // TOT          // TDC  4
    VAR_PHASE            = 115, // TVT          // TDC  5
    VAR_HIGHVOLTAGE      = 116, 
    VAR_UCDUMMY1         = 117, 
    VAR_UCDUMMY2         = 118, 
    VAR_SNR              = 119, 
    VAR_AMPMIN_REQUEST   = 120, // Ah=Ahmin

    VAR_ALLINTERFACEVERS = 121,

    VAR_DISTANCE         = 122,
    VAR_DEVIATION        = 123,
    VAR_DIST_F6          = 124, 
    VAR_SIDUMMY3         = 125,
    VAR_AMPNOISE         = 126,
    VAR_AMPINTERN        = 127,
    VAR_V1PD_NUMBER      = 128,    
    VAR_V1PD_ADDCO       = 129,
    VAR_PHAEXT_F0        = 130, 
    VAR_PHAEXT_F1        = 131, 
    VAR_PHAEXT_F2        = 132, 
    VAR_PHAEXT_F3        = 133, 
    VAR_PHAEXT_F4        = 134, 
    VAR_PHAEXT_F5        = 135, 
    VAR_DIST_F0          = 136, 
    VAR_DIST_F1          = 137, 
    VAR_DIST_F2          = 138, 
    VAR_DIST_F3          = 139, 
    VAR_DIST_F4          = 140,
    VAR_DIST_F5          = 141, 
    VAR_DACCHANNEL       = 142, 
    VAR_DACDATA          = 143, 
    VAR_ADCCHANNEL       = 144, 
    VAR_ADCDATA          = 145, 
    VAR_V1PD_TCXO        = 146,
    VAR_AMPEXTERN        = 147, 
    VAR_PHAEXT_F6        = 148,    
    VAR_SNR1_REQUEST     = 149, 
    VAR_PPM              = 150,      
    
    
    //=====================================================================================================
    // DEBUG VARIABLEN
    VAR_SNR_REQUEST      = 151, 
    VAR_TEMPERATUR       = 152,
    VAR_BATTVOLTAGE      = 153,
    VAR_VELCORROFF       = 154,
    VAR_PHAINT_F6        = 155,
    VAR_VELOCITY         = 156,
    VAR_LASER_PTR        = 157,
    VAR_V1PD_PPM0        = 158,
    VAR_SNR1             = 159,
    
    //=====================================================================================================
    // PRODUCTION DATA
    VAR_V1PD_SINCORR0    = 160, 
    VAR_V1PD_SINCORR1    = 161, 
    VAR_V1PD_SINCORR2    = 162, 
    VAR_V1PD_SINCORR3    = 163, 
    VAR_V1PD_SINCORR4    = 164, 
    VAR_V1PD_SINCORR5    = 165, 
    VAR_V1PD_SINCORR6    = 166, 
    VAR_V1PD_SINCORR7    = 167, 
    VAR_V1PD_SINCORR8    = 168, 
    VAR_V1PD_SINCORR9    = 169, 
    VAR_V1PD_SINCORR10   = 170, 
    VAR_V1PD_SINCORR11   = 171, 
    VAR_V1PD_SINCORR12   = 172, 
    VAR_V1PD_SINCORR13   = 173, 
    VAR_V1PD_SINCORR14   = 174, 
    VAR_V1PD_SINCORR15   = 175, 
    VAR_V3PD_ACCURACY    = 176, 
    VAR_V3PD_LASERCLASS  = 177, 
    VAR_V3PD_UCDUMMY1    = 178, 
    VAR_V3PD_UCDUMMY2    = 179, 
    VAR_V3PD_UIDUMMY1    = 180, 
    VAR_V3PD_ULDUMMY1    = 181, 
    VAR_V3PD_LASERTYPE   = 182, 
    VAR_V3PD_UCDUMMY3    = 183, 
    VAR_V3PD_UCDUMMY4    = 184, 
    VAR_V3PD_UCUSEDIN    = 185,
    VAR_V3PD_PL1BRIGHTNESS = 186,
    VAR_V3PD_PL2BRIGHTNESS = 187, 
    VAR_V3PD_CLIMATVERS  = 188,
    VAR_AVRADC_RESULT    = 189,
    VAR_V3PD_FILTERMOTORONTIME = 190,
    VAR_V3PD_OFFSREFPOS  = 191,
    VAR_MAXANGLEDR       = 192,
    VAR_MAXANGLEPR       = 193,
    VAR_MAXSPEED         = 194,
    VAR_MAXRAMP          = 195,
    VAR_LASTPOS_DR       = 196,
    VAR_LASTPOS_PR       = 197,
    VAR_INDEXWIDTH       = 198,
    VAR_OPTORAISE        = 199,
    VAR_OPTOFALL         = 200,
    VAR_MOTPLAY          = 201,
    VAR_WIDTHINTPATH     = 202,
    VAR_DELTOFFSETINT    = 203
  } ;

  /// <summary>
  /// Three 2-bit fields packed in one byte: bits 7-6 PMLP, bits 5-4 PMHP, bits 3-2 DRHP; isolate
  /// one with its *_MASK before comparing.
  /// </summary>
  [Flags]
  public enum EEDMAccuracy : byte {
    /// <summary>
    /// 0x00
    /// </summary>
    PMLP_05 = 0x00,
    /// <summary>
    /// 0x40
    /// </summary>
    PMLP_10 = 0x40,
    /// <summary>
    /// 0x80
    /// </summary>
    PMLP_20 = 0x80,
    /// <summary>
    /// 0xc0
    /// </summary>
    PMLP_30 = 0xc0,
    /// <summary>
    /// 0xc0
    /// </summary>
    PMLP_MASK = 0xc0,

    /// <summary>
    /// 0x00
    /// </summary>
    PMHP_05 = 0x00,
    /// <summary>
    /// 0x10
    /// </summary>
    PMHP_10 = 0x10,
    /// <summary>
    /// 0x20
    /// </summary>
    PMHP_20 = 0x20,
    /// <summary>
    /// 0x30
    /// </summary>
    PMHP_30 = 0x30,
    /// <summary>
    /// 0x30
    /// </summary>
    PMHP_MASK = 0x30,

    /// <summary>
    /// 0x00
    /// </summary>
    DRHP_05 = 0x00,
    /// <summary>
    /// 0x04
    /// </summary>
    DRHP_10 = 0x04,
    /// <summary>
    /// 0x08
    /// </summary>
    DRHP_20 = 0x08,
    /// <summary>
    /// 0x0c
    /// </summary>
    DRHP_30 = 0x0c,
    /// <summary>
    /// 0x0c
    /// </summary>
    DRHP_MASK = 0x0c
  };

  /// <summary>
  /// Single-bit values, so several conditions can be set in one status byte; test with a bit mask,
  /// and 0 alone means OK.
  /// </summary>
  public enum MEASURE_STATUS : byte {
    /// <summary>
    /// 0x00
    /// </summary>
    STATUS_OK             = 0x00,
    /// <summary>
    /// 0x01
    /// </summary>
    STATUS_LOW_ACCURACY   = 0x01,
    /// <summary>
    /// 0x02
    /// </summary>
    STATUS_COLLECTING     = 0x02,
    /// <summary>
    /// 0x04
    /// </summary>
    STATUS_START_EXTERNAL = 0x04,
    /// <summary>
    /// 0x10
    /// </summary>
    STATUS_TEST           = 0x10,
    /// <summary>
    /// 0x20
    /// </summary>
    STATUS_TIME_OUT       = 0x20,
    /// <summary>
    /// 0x40
    /// </summary>
    STATUS_TO_STRONG_SIGNAL = 0x40,
    /// <summary>
    /// 0x80
    /// </summary>
    STATUS_FATAL_ERROR    = 0x80
  };


  /// <summary>
  /// Packed byte layout of the distance meter calibration data; the 16 scSinKorr fields stand in
  /// for one 16-byte array and must stay in order 0..15.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack=1, Size=8)]
  public struct FIDarwinDistV3_ProdData 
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
    /// dummy, try to set to zero
    /// </summary>
    [IgnoreOnImport]
    public uint ulSerialNumber;
    /// <summary>
    /// UL VersHardWare;/*hard Hardware version number*/
    /// dummy, try to set to zero
    /// </summary>
    [IgnoreOnImport]
    public uint ulVersHardWare;
    /// <summary>
    /// UI Number;     /* Ident-Number innerhalb V1*/
    /// dummy, try to set to zero
    /// </summary>
    [IgnoreOnImport]
    public ushort uiNumber;
    /// <summary>
    /// SI AddKo;      /* Distance korrection */
    /// </summary>
    public short siAddKo;
    /// <summary>
    /// SI Ppm0;/* ppm (rescaled!!!) */
    /// </summary>
    public short siPpm0;
    /// <summary>
    /// UC TCXOData; /* Parameters for TCXO-Heater */
    /// dummy, try to set to zero
    /// </summary>
    [IgnoreOnImport]
    public byte ucTCXOData;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr0;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr1;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr2;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr3;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr4;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr5;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr6;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr7;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr8;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr9;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr10;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr11;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr12;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr13;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr14;
    /// <summary>
    /// SC SinKorr[16];
    /// </summary>
    public sbyte scSinKorr15;
    /// <summary>
    /// UC Accuracy;EEDMAccuracy
    /// </summary>
    public byte ucAccuracy;
    /// <summary>
    /// UC LaserClass;
    /// </summary>
    public byte ucLaserClass;
    /// <summary>
    /// UC VpBusMin4;/* Busspannung fuer Laserlicht-Gen. 3.6 V * 16 */
    /// dummy, try to set to zero
    /// </summary>
    public byte ucVpBusMin4;
    /// <summary>
    /// SC Dummy1;/* Windfaktor DIST  */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scDummy1;
    /// <summary>
    /// SI AddKoHP;/* additive Korrektionsterm */
    /// </summary>
    public short siAddKoHP;
    /// <summary>
    /// UL Dummy1;/* Windfaktor DIST  */
    /// dummy, try to set to zero
    /// </summary>
    public uint ulDummy1;
    /// <summary>
    /// UC LaserType;/* Y_LaserType                       */  
    /// </summary>
    public byte ucLaserType;
    /// <summary>
    /// SC CrossA7;/* Komponente zykl. Fehler Addition */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossA7;
    /// <summary>
    /// SC CrossB7;/* Komponente zykl. Fehler Bffset   */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossB7;
    /// <summary>
    /// UC UsedIn;/*!!!!!!!!!!NEU:Kennung,ob DR Prismenk. im Einsatz */
    /// </summary>
    public byte ucUsedIn;
    /// <summary>
    /// UC QMUse1;/*!!!!!!!!!!VERSCHOBEN:von den Fehlerkoeff f.Prismen */
    /// </summary>
    public byte ucQMUse1;
    /// <summary>
    /// UC QMUse2;/*!!!!!!!!!!VERSCHOBEN:von den Fehlerkoeff f.Prismen */
    /// </summary>
    public byte ucQMUse2;
    /// <summary>
    /// UC ClimatVers;
    /// </summary>
    public byte ucClimatVers;
    /// <summary>
    /// UI FilterMotorOnTime;/* in ms (max. allowed) */
    /// dummy, try to set to zero
    /// </summary>
    public ushort uiFilterMotorOnTime;
    /// <summary>
    /// SI OffsRefPos;/* DrMotor-Steps  */
    /// dummy, try to set to zero
    /// </summary>
    public short siOffsRefPos;

    /// <summary>
    /// SC CrossA0;/* Komponente zykl. Fehler Addition */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossA0;
    /// <summary>
    /// SC CrossA1;/* Komponente zykl. Fehler Addition */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossA1;
    /// <summary>
    /// SC CrossA2;/* Komponente zykl. Fehler Addition */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossA2;
    /// <summary>
    /// SC CrossA3;/* Komponente zykl. Fehler Addition */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossA3;
    /// <summary>
    /// SC CrossA4;/* Komponente zykl. Fehler Addition */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossA4;
    /// <summary>
    /// SC CrossA5;/* Komponente zykl. Fehler Addition */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossA5;
    /// <summary>
    /// SC CrossA6;/* Komponente zykl. Fehler Addition */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossA6;
    /// <summary>
    /// SC CrossB0;/* Komponente zykl. Fehler Bffset   */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossB0;
    /// <summary>
    /// SC CrossB1;/* Komponente zykl. Fehler Bffset   */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossB1;
    /// <summary>
    /// SC CrossB2;/* Komponente zykl. Fehler Bffset   */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossB2;
    /// <summary>
    /// SC CrossB3;/* Komponente zykl. Fehler Bffset   */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossB3;
    /// <summary>
    /// SC CrossB4;/* Komponente zykl. Fehler Bffset   */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossB4;
    /// <summary>
    /// SC CrossB5;/* Komponente zykl. Fehler Bffset   */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossB5;
    /// <summary>
    /// SC CrossB6;/* Komponente zykl. Fehler Bffset   */
    /// dummy, try to set to zero
    /// </summary>
    public sbyte scCrossB6;
  }	
}
