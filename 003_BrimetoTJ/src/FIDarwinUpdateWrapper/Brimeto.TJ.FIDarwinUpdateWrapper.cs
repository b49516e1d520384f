using Brimeto.TJ.ProdData;

namespace Brimeto.TJ.FIDarwinUpdateWrapper {
  /// <summary>
  /// Interface numbers are not in declaration order (17 lies between 12 and 22); match by value,
  /// not by position.
  /// </summary>
  public enum FI_UPDATE_INTERFACES : byte {
    FI_DARWIN_IM_UPDATE        = 3, //IM separat
    FI_DARWIN_DRIVES_UPDATE    = 12,
    FI_ANGLE_HZ_UPDATE         = 22,
    FI_ANGLE_VE_UPDATE         = 27,
    FI_DARWIN_F2DISPLAY_UPDATE = 32,
    FI_DARWIN_TILT_UPDATE      = 37,
    FI_DIST_V3_UPDATE          = 42,
    FI_DIST_VENUS_UPDATE       = 17,
    FI_DARWIN_SERVOFOCUS_UPDATE = 52,
    FI_DARWIN_TRACKER_UPDATE = 62,
  };

  /// <summary>
  /// The bootloader start uses 201, outside the 102..105 range of the application calls.
  /// </summary>
  public enum FUNCID_FI_DARWIN_UPDATE : ushort {
    /// <summary>
    ///  is not valid for boot loader and greater than that for SW 5.49 (N Variante)
    /// </summary>
    F_START_UPDATE             = 102,
    /// <summary>
    ///  is not valid for boot loader and greater than that for SW 5.49 (N Variante)
    /// </summary>
    F_UPDATE_WRITE_SECTOR      = 103,
    /// <summary>
    ///  is not valid for boot loader and greater than that for SW 5.49 (N Variante)
    /// </summary>
    F_RESTART_FROM_FLASH       = 104,
    /// <summary>
    ///  is not valid for boot loader and greater than that for SW 5.49 (N Variante)
    /// </summary>
    F_READ_HW_BININFO          = 105,
    F_START_UPDATE_BOOTLOADER  = 201,
    // EV's
    /// <summary>
    ///  is not valid for boot loader and greater than that for SW 5.49 (N Variante)
    /// </summary>
    EV_UPDATE                  = 20,
    /// <summary>
    ///  is not valid for boot loader and greater than that for SW 5.49 (N Variante)
    /// </summary>
    EV_UPDATE_COMPLETED        = 21,
  };

  /// <summary>
  /// Trailing comments mark access: RO read only, R read, W write, RW read and write.
  /// </summary>
  public enum VARID_FI_AVR_UPD : ushort {
    // index --------------------------------------
    VAR_FIRSTLASTSC_VERS   = 94,  //RO
    VAR_HARDWARE_VERS      = 95,  //RO
    VAR_SERIALNUMBER       = 98,  //RO
    VAR_COMMUPD_VERS       =  99, //RO
    VAR_LASTLOGGEDERROR    = 100, //RO
    VAR_UPDATEERROR        = 101, //RO
    //OSEE              
    VAR_OSEEWORK0          = 102, //R
    VAR_OSEEWORK1          = 103, //R
    VAR_TRACE              = 104, //RW
    VAR_ERRORLOG           = 105, //RO
    VAR_RESETSTATUS        = 106, //RO
    //FLASH UPD         
    VAR_PRODDATAHEADER     = 107, //W
    VAR_UPDSTATUS          = 108, //RO
    VAR_FLASHRD            = 109, //W
    //RAMRDWR
    VAR_EEPROMRDWR         = 110, //W
    VAR_RAMRDWR            = 111, //W
    VAR_MEMADDRESS         = 112, //W
    VAR_UPDMEMTYPE         = 113, //W
    VAR_SATSTATUSFLAGS     = 114, //RO
    VAR_DATABUFFER         = 115, //W
    VAR_UPDBLOCKSIZE       = 116, //RO
    VAR_BYTECNT            = 117, //RW
    VAR_KEY                = 118, //W
    VAR_WORK_C             = 119, //RW
    VAR_LOADER_VERS        = 120, //RO
    VAR_ALLIF_VERS         = 121, //RO
  };

  
  /// <summary>
  /// Program type codes are sparse; 0x000c for IM_COMMLOAD sits beside 0x0004, so values are not a
  /// bit set.
  /// </summary>
  public enum EV_UPDATE_PRG_TYPE : ushort {
    PRG_TYPE_APPL             = 0x0001,
    PRG_TYPE_COMMLOAD         = 0x0002,
    PRG_TYPE_COMM             = 0x0003,
    PRG_TYPE_IM_APPL          = 0x0004,
    PRG_TYPE_IM_COMMLOAD      = 0x000c,
    PRG_TYPE_FIRST            = 0x0010,
    PRG_TYPE_LAST             = 0x0011,
    PRG_TYPE_EEPROM           = 0x0012,
    PRG_TYPE_U51C0            = 0x0014,
    PRG_TYPE_U51C1            = 0x0015,
    PRG_TYPE_CAMERATAB        = 0x0019,
    PRG_TYPE_BOOTLDR          = 0x0024,
    PRG_TYPE_LANG             = 0x0030,
    PRG_TYPE_FONT             = 0x0034,
    UPDATE_PRG_FIRMWARE       = PRG_TYPE_APPL,
    UPDATE_PRG_Update_App     = PRG_TYPE_IM_APPL
  };

  /// <summary>
  /// Consecutive codes, not flags; only one status applies per event.
  /// </summary>
  public enum EV_MEASURE_STATUS : ushort {
    TS_OK                     = 0x0000,
    TS_PENDULUM_OUT_OF_RANGE  = 0x0001,
    TS_REGULATION_OUT_OF_RANGE= 0x0002,
    TS_MEASCOUNT_OUT_OF_RANGE = 0x0003,
    TS_DEVIATION_TO_LARGE     = 0x0004,
    TS_MEAS_ON_DEFAULT        = 0x0005
	
  };
}
