/*
 * Defines the numbers used to talk to the FI_DARWIN_IM unit: variable ids, function and event ids,
 * and the argument, status and flag values those calls carry. All of them are enums with fixed
 * underlying types such as ushort, byte, uint and int, and nothing here runs. A number means
 * something only together with its enum type, because values recur across enums, and 98, 99 and
 * 107 are also used by the knobs and servo-focus variable ids. Many argument enums place
 * below_range and above_range entries on either side of their named values, which gives a numeric
 * window for validation.
 */
namespace Brimeto.TJ.FIDarwinIMWrapper {
	using System;
	using System.Runtime.CompilerServices;
	using Brimeto.TJ;
	using Brimeto.TJ.ProdData;

	/// <summary>
	/// Variable ids stored as ushort. The source order does not follow the numbers: 107 sits
	/// between 94 and 100, and 500–507 come before 123. Sort by value, not by position, when
	/// listing them.
	/// </summary>
	public enum VARID_FI_DARWIN_IM : ushort {
		VAR_PROG_VERSION = 99,
		VAR_SERIAL_NR = 98,
		VAR_BASE_CAPABILITIES = 97,
		VAR_FI_CAPABILITIES = 96,
		VAR_HW_VERSION = 95,
		VAR_BOOTSTRAP_VERSION = 94,
		VAR_DARWIN_IM_PRODUCTIONDATA = 107,
		VAR_REALTIME_OFFSET = 100,
		VAR_UNUSED1 = 101,
		VAR_BEEPER_OFFSET = 102,
		VAR_INSTR_MODEL_NUMBER = 103,
		VAR_INSTR_SERIAL_NUMBER = 104,
		VAR_RADIO_CHANNEL = 110,
		VAR_RADIO_ID = 111,
		VAR_RADIO_FREQBAND = 112,
		VAR_TILT_UX0 = 130,
		VAR_TILT_UY0 = 131,
		VAR_TILT_NZ0 = 132,
		VAR_TILT_NK0 = 133,
		VAR_TILT_NZB = 134,
		VAR_TILT_NKB = 135,
		VAR_TILT_KZX = 136,
		VAR_TILT_KZY = 137,
		VAR_TILT_KKX = 138,
		VAR_TILT_KKY = 139,
		VAR_VA_I_PROD = 140,
		VAR_VA_I_CUST = 141,
		VAR_VA_IPK = 142,
		VAR_HA_C_PROD = 143,
		VAR_HA_C_CUST = 144,
		VAR_HA_K_PROD = 145,
		VAR_HA_K_CUST = 146,
		VAR_HA_CPK = 147,
		VAR_EDM_MX = 148,
		VAR_EDM_AX = 149,
		VAR_TEMP_OFFSET = 150,
		VAR_AD_OFFSET_INTBAT = 170,
		VAR_AD_OFFSET_EXTBAT = 171,
		VAR_AD_OFFSET_BUPBAT = 172,
		VAR_AD_OFFSET_CURBAT = 173,
		VAR_COARSETILT_AX0 = 175,
		VAR_COARSETILT_AY0 = 176,
		VAR_INTBAT_LOW_LIMIT = 180,
		VAR_INTBAT_LOW_LEVEL2 = 181,
		VAR_INTBAT_LOW_LEVEL1 = 182,
		VAR_EXTBAT_LOW_LIMIT = 183,
		VAR_EXTBAT_LOW_LEVEL2 = 184,
		VAR_EXTBAT_LOW_LEVEL1 = 185,
		VAR_STANDBY_TIMEOUT = 190,
		VAR_USBDEV_INTERFACE_CFG = 191,
		VAR_SUSPEND_TIMEOUT = 192,
		VAR_COARSETILT_ATX = 193,
		VAR_COARSETILT_ATY = 194,
		VAR_COARSETILT_TREF = 195,
		/// <summary>
		/// The eight close-range tracker variables use 500–507, far above the other ids, which all
		/// stay at or below 217.
		/// </summary>
		VAR_VA_TRK_CLOSERANGE_POSITIVESIGN = 500,
		VAR_VA_TRK_CLOSERANGE_A = 501,
		VAR_VA_TRK_CLOSERANGE_B = 502,
		VAR_VA_TRK_CLOSERANGE_C = 503,
		VAR_HA_TRK_CLOSERANGE_POSITIVESIGN = 504,
		VAR_HA_TRK_CLOSERANGE_A = 505,
		VAR_HA_TRK_CLOSERANGE_B = 506,
		VAR_HA_TRK_CLOSERANGE_C = 507,
		VAR_PACKAGE_VERSION = 123,
		VAR_BRAND_STRING = 105,
		VAR_MODEL_STRING = 106,
		VAR_INSTRUMENT_NAME = 108,
		VAR_PRODUCTION_NUMBER = 109,
		VAR_RADIO_ADDPARAM = 113,
		VAR_NEXT_SERVICE_DATE = 114,
		VAR_INSTRUMENT_PIN = 115,
		VAR_OPTIONCODE1 = 200,
		VAR_OPTIONCODE2 = 201,
		VAR_OPTIONCODE3 = 202,
		VAR_OPTIONCODEHASH = 203,
		VAR_CUST_CI_SETDATE = 204,
		VAR_CUST_CI_HISTORY = 205,
		VAR_CUST_K_SETDATE = 206,
		VAR_CUST_K_HISTORY = 207,
		VAR_CUST_TILT_SETDATE = 208,
		VAR_CUST_TILT_HISTORY = 209,
		VAR_CUST_TRACKER_SETDATE = 210,
		VAR_CUST_TRACKER_HISTORY = 211,
		VAR_PRODUCTION_DATE = 212,
		VAR_CUST_TRACKER_C = 213,
		VAR_CUST_TRACKER_I = 214,
		VAR_LASERPLUMMET_LEVEL = 215,
		VAR_F2_LANGUAGEIDX = 216,
		VAR_EDM_ACCURACY = 217,
	}

	/// <summary>
	/// Function and event ids share one ushort number space. Three event names reuse the number of
	/// a function (162, 185 and 200). A switch therefore cannot have case labels for both names of
	/// a pair, and converting 162 back to a name gives only one of them.
	/// </summary>
	public enum FUNCID_FI_DARWIN_IM : ushort {
		F_GET_LOCK = 160,
		F_TRY_KEY = 161,
		F_SET_DATA_EVENT_RATE = 104,
		F_POSITION_H_V = 110,
		F_SWITCH_FACE = 124,
		F_SET_LASER_POINTER = 114,
		F_JOYSTICK_TURN = 115,
		F_START_MEASURE = 105,
		F_SEARCH = 107,
		F_SET_SEARCH_WINDOW = 109,
		F_SET_BACKLIGHT = 135,
		F_SET_INSTRUMENT_MODE = 153,
		F_START_CORRECTION = 119,
		EV_START_CORRECTION = 120,
		F_MEASURE_CORRECTION = 122,
		EV_MEASURE_CORRECTION = 123,
		EV_CORRECTION = 128,
		F_STORE_CORRECTION = 125,
		F_UPDATE_DISPLAY = 130,
		F_CLEAR_DISPLAY = 131,
		F_DRAW_STRING = 132,
		F_DRAW_BITMAP = 134,
		F_RETICLE_LIGHT = 150,
		F_TRACKLIGHT = 151,
		F_EXTERNAL_RETICLE_LIGHT = 152,
		F_SET_LASERPLUMMET = 156,
		F_GET_LASERPLUMMET = 157,
		F_SET_COMPENSATOR_ON_OFF = 158,
		F_GET_COMPENSATOR_ON_OFF = 159,
		F_DIAG_TEST = 162,
		EV_DIAG_TEST = 162,
		F_FLASH_RESTART = 163,
		F_SET_COMPENSATOR_LEVELLING_MODE = 164,
		F_SET_RADIO_PARAM = 165,
		F_GET_RADIO_PARAM = 166,
		F_CTRL_QUIMBY = 170,
		F_GET_CAPABILITIES = 171,
		F_GET_CONFIGURATION = 173,
		F_GET_FOCUSPOS_STEPS = 175,
		F_GET_FOCUSPOS_DIST = 176,
		F_SET_FOCUSPOS_STEPS = 177,
		F_SET_FOCUSPOS_DIST = 178,
		F_PREPARE_UPDATE = 179,
		F_GET_INSTRUMENT_CORRECTIONS = 180,
		F_SET_INSTRUMENT_CORRECTIONS = 181,
		F_COLLECT_SYSTEM_MONITOR_DATA = 185,
		EV_COLLECT_SYSTEM_MONITOR_DATA = 185,
		F_GET_SYSTEM_MONITOR_DATA = 186,
		F_GET_SERVICE_TIME = 191,
		F_TRY_PIN = 200,
		EV_PIN_REQUIRED = 200,
		F_SET_PIN = 201,
		F_TRY_PUK = 202,
		F_GET_TIME = 215,
		F_SET_TIME = 216,
		/// <summary>
		/// The I2C and memory access ids are the only ones at 300 or above.
		/// </summary>
		F_IM_READ_I2C = 300,
		F_IM_WRITE_I2C = 301,
		F_IM_READ_MEM = 302,
		F_IM_WRITE_MEM = 303,
		EV_DATA = 100,
		EV_INSTRUMENT_READY = 102,
		EV_BUTTON = 140,
		EV_SET_FOCUSPOS_COMPLETED = 141,
	}

	/// <summary>
	/// The named rates 1–7 lie strictly between below_range_sder (0) and above_range_sder (8).
	/// SET_DATA_EVENT_SHORT is 128 (0x80), so a check of below &lt; value &lt; above rejects it
	/// even though it has a name.
	/// </summary>
	public enum F_SET_DATA_EVENT_RATE_RATE : ushort {
		below_range_sder = 0,
		SET_DATA_ALL_EVENT_RATE_ZERO = 1,
		SET_DATA_TMO_TRG_EVENT_RATE_ZERO = 2,
		SET_DATA_EVE_TRG_EVENT_RATE_ZERO = 3,
		SET_DATA_EVENT_RATE_LOW = 4,
		SET_DATA_EVENT_RATE_NORMAL = 5,
		SET_DATA_EVENT_RATE_HIGH = 6,
		SET_DATA_EVENT_RATE_VERYHIGH = 7,
		above_range_sder = 8,
		SET_DATA_EVENT_SHORT = 128,
	}

	/// <summary>
	/// Byte-sized levels: LP_OFF through LP_HIGHEST are 1–8, with the sentinels 0 and 9 on either
	/// side.
	/// </summary>
	public enum F_SET_LASERPLUMMET_BRIGHTNESS : byte {
		below_range_lp = 0,
		LP_OFF = 1,
		LP_LOWEST = 2,
		LP_LEVEL1 = 3,
		LP_LEVEL2 = 4,
		LP_LEVEL3 = 5,
		LP_LEVEL4 = 6,
		LP_LEVEL5 = 7,
		LP_HIGHEST = 8,
		above_range_lp = 9,
	}

	/// <summary>
	/// below_range_mt and MT_NONE are both 0. A strict test between the sentinels admits only
	/// MT_ANGLE and MT_BOTH, and a byte 0 converts back to just one of the two names.
	/// </summary>
	public enum F_START_MEASURE_TYPE : byte {
		below_range_mt = 0,
		MT_NONE = 0,
		MT_ANGLE = 1,
		MT_BOTH = 2,
		above_range_mt = 3,
	}

	public enum F_SEARCH_MODE : ushort {
		below_range_smode = 0,
		SMODE_CONTINUOUS = 1,
		SMODE_SINGLE = 2,
		above_range_smode = 3,
	}

	public enum F_SEARCH_METHOD : ushort {
		below_range_sme = 0,
		SM_HORIZONTAL = 1,
		SM_SPIRAL = 2,
		above_range_sme = 3,
	}

	/// <summary>
	/// This enum has three named methods, so its upper sentinel is 4 rather than the 3 used by the
	/// two search enums above.
	/// </summary>
	public enum F_SEARCH_SPEEDMETHOD : ushort {
		below_range_sspm = 0,
		SSM_FAST_SLOW = 1,
		SSM_FAST = 2,
		SSM_SLOW = 3,
		above_range_sspm = 4,
	}

	public enum F_POSITION_H_V_AXIS : ushort {
		below_range_phv = 0,
		PHV_HORIZONTAL = 1,
		PHV_VERTICAL = 2,
		PHV_BOTH = 3,
		above_range_phv = 4,
	}

	/// <summary>
	/// States run 0–9 with no gaps and no sentinels. IMSTATE_INIT is 0, so it is also the value of
	/// an INSTRUMENT_STATE field that was never assigned.
	/// </summary>
	public enum INSTRUMENT_STATE : ushort {
		IMSTATE_INIT = 0,
		IMSTATE_STANDBY = 1,
		IMSTATE_IDLE = 2,
		IMSTATE_MEASURE = 3,
		IMSTATE_POSITION = 4,
		IMSTATE_CORRECTION = 5,
		IMSTATE_JOYSTICK = 6,
		IMSTATE_BALANCING = 7,
		IMSTATE_SEARCHING = 8,
		IMSTATE_LOCKED = 9,
	}

	/// <summary>
	/// Holds a single value, 1, and carries no [Flags] attribute.
	/// </summary>
	public enum F_PREPARE_UPDATE_FLAGS : ushort {
		PUF_TRACKER_DISABLED = 1,
	}

	public enum F_TRACKLIGHT_MODE : ushort {
		below_range_tl = 0,
		TL_OFF = 1,
		TL_SLOW = 2,
		TL_FAST = 3,
		TL_TRACKER_LOCK = 4,
		above_range_tl = 5,
	}

	/// <summary>
	/// Levels rise numerically from ACC_INVALID (0) to ACC_UNLOCKED (400), so they can be ordered
	/// with &lt; and &gt;. Level is an alias equal to ACC_SERVICE_LEVEL (200), and converting 200
	/// to a name may give either of the two.
	/// </summary>
	public enum F_GET_LOCK_ACCESSLEVEL : ushort {
		ACC_INVALID = 0,
		ACC_BARRED = 1,
		ACC_LOCKED = 2,
		ACC_SURVEY_CONTROLLER_LEVEL = 100,
		ACC_SERVICE_LEVEL = 200,
		ACC_PRODUCTION_LEVEL = 300,
		ACC_UNLOCKED = 400,
		Level = ACC_SERVICE_LEVEL,
	}

	public enum F_START_CORRECTION_MODE : ushort {
		below_range_scm = 0,
		OPTICAL_COLL = 1,
		TRUNNION_AXIS_TILT_COLL = 2,
		TRACKER_COLL = 3,
		TILT_CORR = 4,
		above_range_scm = 5,
	}

	public enum F_MEASURE_CORRECTION_REASON : ushort {
		MCR_NO_REASON = 0,
		MCR_TILT_BAT_MISSING = 1,
		MCR_TILT_OUT_OF_RANGE = 2,
	}

	public enum F_MEASURE_CORRECTION_FACE : ushort {
		MCF_FACE_ONE = 0,
		MCF_FACE_TWO = 1,
	}

	public enum TILT_STATUS : ushort {
		TILTSTATUS_OK = 0,
		TILTSTATUS_OK_BUT_MOVING = 1,
		TILTSTATUS_REDUCED_ACCURACY = 2,
		TILTSTATUS_DIRECTION_ONLY = 3,
		TILTSTATUS_OUT_OF_RANGE = 4,
		TILTSTATUS_FAIL = 5,
		TILTSTATUS_MISSING = 6,
	}

	/// <summary>
	/// Each _PREC mode is its plain counterpart plus 4. For example, MM_TRACKING 2 becomes
	/// MM_TRACKING_PREC 6, and MM_SINGLE_FINELOCK 4 becomes MM_SINGLE_PREC_FINELOCK 8.
	/// </summary>
	public enum F_SET_INSTRUMENT_MODE_MEASURINGMODE : ushort {
		below_range_smm = 0,
		MM_SINGLE = 1,
		MM_TRACKING = 2,
		MM_CONTINUOUS = 3,
		MM_SINGLE_FINELOCK = 4,
		MM_SINGLE_PREC = 5,
		MM_TRACKING_PREC = 6,
		MM_CONTINUOUS_PREC = 7,
		MM_SINGLE_PREC_FINELOCK = 8,
		above_range_smm = 9,
	}

	public enum F_SET_INSTRUMENT_MODE_TARGETMODE : ushort {
		below_range_set_tm = 0,
		TM_IM_DR = 1,
		TM_IM_PRISM = 2,
		above_range_set_tm = 3,
	}

	public enum F_SET_INSTRUMENT_MODE_WORKINGMODE : ushort {
		below_range_set_wm = 0,
		WM_MANUAL = 1,
		WM_AUTOLOCK = 2,
		WM_SEARCHLOCK = 3,
		above_range_set_wm = 4,
	}

	/// <summary>
	/// Bit flags in a uint: bits 0–6 hold the individual terms and CVA_ZENITH is bit 12. Combine
	/// them with |, for example CVA_PROD_I | CVA_NZ = 0x11, and test them with (value &amp; flag)
	/// != 0.
	/// </summary>
	[System.FlagsAttribute()]
	public enum F_FI_DARWIN_IM_CORRECTIONS_VANGLE : uint {
		CVA_PROD_I = 0x01,
		CVA_CUST_I = 0x02,
		CVA_ILP = 0x04,
		CVA_VT = 0x08,
		CVA_NZ = 0x10,
		CVA_PROD_ANGLE2NDORDER = 0x20,
		CVA_TRK_CLOSERANGE = 0x40,
		CVA_ZENITH = 0x1000,
	}

	/// <summary>
	/// Horizontal counterpart using bits 0–8 plus bits 12 and 13. CHA_ZENITH has the same 0x1000 as
	/// CVA_ZENITH, but the two enums are different types, so comparing them needs a cast.
	/// </summary>
	[System.FlagsAttribute()]
	public enum F_FI_DARWIN_IM_CORRECTIONS_HANGLE : uint {
		CHA_PROD_C = 0x01,
		CHA_CUST_C = 0x02,
		CHA_NK = 0x04,
		CHA_PROD_K = 0x08,
		CHA_CUST_K = 0x10,
		CHA_ILP = 0x20,
		CHA_HT = 0x40,
		CHA_PROD_ANGLE2NDORDER = 0x80,
		CHA_TRK_CLOSERANGE = 0x100,
		CHA_ZENITH = 0x1000,
		CHA_ACTIVECORRECTION = 0x2000,
	}

	/// <summary>
	/// Tilt terms use bits 0–3, CCTILT_A0 is bit 8, and the distance terms are bits 12–13. For
	/// example, CTILT_K | CDIST_M = 0x1001.
	/// </summary>
	[System.FlagsAttribute()]
	public enum F_FI_DARWIN_IM_CORRECTIONS_MISC : uint {
		CTILT_K = 0x01,
		CTILT_XY0 = 0x02,
		CTILT_ZK0 = 0x04,
		CTILT_B = 0x08,
		CCTILT_A0 = 0x100,
		CDIST_M = 0x1000,
		CDIST_A = 0x2000,
	}

	public enum F_CTRL_QUIMBY_CMD : ushort {
		CU_SIGNAL_SUSPEND = 0,
		CU_SIGNAL_WAKEUP = 1,
		CU_SET_PWRURGE = 2,
		CU_CLEAR_PWRURGE = 3,
		CU_OFF = 4,
		CU_ON = 5,
		CU_NORMAL_BOOT = 6,
		CU_OSDLOAD_BOOT = 7,
	}

	/// <summary>
	/// Test selectors run 0–26 with no gaps.
	/// </summary>
	public enum F_DIAG_TEST_TEST : ushort {
		EDM_ADJLED = 0,
		DRIVE_ACTIVE = 1,
		DRIVE_HOLDINGMODE = 2,
		SF_ADJUST = 3,
		SF_GETPOS = 4,
		POWER_SETSOURCE = 5,
		POWER_SHUTDOWN = 6,
		BEEPER = 7,
		TILT_SET_NEUTRAL_CALIB_VAR = 8,
		COARSETILT_GETVALUES = 9,
		TOGGLE_PIOC_O_USBMUX1 = 10,
		FORCE_TILT_MODE = 11,
		FORCE_LED_STATE = 12,
		FORCE_EDM_LOWPOWER = 13,
		FORCE_EDM_HIGHPOWER = 14,
		ENABLE_BACKUP_POWER_MODULE = 15,
		DRIVE_DIAG_TEST = 16,
		SF_SELFTEST = 17,
		COARSETILT_TRACELEVEL = 18,
		INTBATTERY_TRACELEVEL = 19,
		TRACKER_LASTTARGETEVENT = 20,
		DRIVE_HUBS_RESET = 21,
		DRIVE_DIAGNOSIS_ON_OFF = 22,
		REINIT_OPTIONS_AND_CONFIGUATION = 23,
		SF_GET_HYSTERESIS = 24,
		FINETILT_POWERON = 25,
		REINIT_INSTRUMENT_CORRECTIONS = 26,
	}

	public enum TARGET_STATUS : ushort {
		TS_TARGET_UNLOCKED = 0,
		TS_TARGET_FOUND = 1,
		TS_TARGET_TEMPORARY_LOST = 2,
		TS_TARGET_LOCKED_PRISM = 3,
	}

	public enum POWER_SOURCE : ushort {
		PS_INTERNAL_BATTERY = 0,
		PS_EXTERNAL_BATTERY = 1,
		PS_UNKNOWN = 2,
		PS_INTERNAL_BACKUP = 3,
	}

	/// <summary>
	/// Flags that all fit in the low byte. For example, NEW_ANGLES | NEW_DIST = 0x0C, and
	/// MEASUREMENT_COMPLETE is tested with (value &amp; 0x1) != 0.
	/// </summary>
	[System.FlagsAttribute()]
	public enum MEASUREMENT_DATA_CONTENTS : ushort {
		MEASUREMENT_COMPLETE = 0x1,
		NEW_IDLE_ANGLES = 0x2,
		NEW_ANGLES = 0x4,
		NEW_DIST = 0x8,
		NEW_IDLE_TILT = 0x10,
		NEW_TILT = 0x20,
		NEW_PREDICTED_DIST = 0x40,
		NEW_PREDICTED_ANGLES = 0x80,
	}

	/// <summary>
	/// Model codes are ints from 862 to 893, listed out of numeric order. The RX models are lowest
	/// at 862–865, the three Focus_35 1s models take 879–881, and the POS codes 885–887 fall
	/// between the Focus_35 Robotic and LockNGo codes. The numbers 866–869 have no name, so casting
	/// them gives an unnamed value.
	/// </summary>
	public enum InstrModelCode : int {
		Focus_30_Robotic_2s = 870,
		Focus_30_Robotic_3s = 871,
		Focus_30_Robotic_5s = 872,
		Focus_30_LockNGo_2s = 873,
		Focus_30_LockNGo_3s = 874,
		Focus_30_LockNGo_5s = 875,
		Focus_30_StepDrv_2s = 876,
		Focus_30_StepDrv_3s = 877,
		Focus_30_StepDrv_5s = 878,
		Focus_35_Robotic_1s = 879,
		Focus_35_Robotic_2s = 882,
		Focus_35_Robotic_3s = 883,
		Focus_35_Robotic_5s = 884,
		Focus_35_LockNGo_1s = 880,
		Focus_35_LockNGo_2s = 888,
		Focus_35_LockNGo_3s = 889,
		Focus_35_LockNGo_5s = 890,
		Focus_35_StepDrv_1s = 881,
		Focus_35_StepDrv_2s = 891,
		Focus_35_StepDrv_3s = 892,
		Focus_35_StepDrv_5s = 893,
		Focus_35_RX_1s = 862,
		Focus_35_RX_2s = 863,
		Focus_35_RX_3s = 864,
		Focus_35_RX_5s = 865,
		POS_150_Robotic_5s = 885,
		POS_180_Robotic_3s = 886,
		POS_xxx_Robotic_2s = 887,
	}

	/// <summary>
	/// Three pairs of names share 1 and 0, so value 1 converts back to only one of T_ON, T_TRUE or
	/// T_ENABLE. Compare by number rather than by name string.
	/// </summary>
	public enum T_Status : byte {
		T_ON = 1,
		T_OFF = 0,
		T_TRUE = 1,
		T_FALSE = 0,
		T_ENABLE = 1,
		T_DISABLE = 0,
	}

	/// <summary>
	/// Bits 0–3 name the individual options, and Marker is 262144, which equals 1 &lt;&lt; 18.
	/// </summary>
	[System.FlagsAttribute()]
	public enum OptionCodes1 : int {
		TrackerEnabled = 1,
		RadioEnabled = 2,
		EDMPrecModeEnabled = 4,
		LaserPlummetEnabled = 8,
		Marker = 262144,
	}

	/// <summary>
	/// Holds only Marker, 8388608 = 1 &lt;&lt; 23, and unlike OptionCodes1 has no [Flags]
	/// attribute.
	/// </summary>
	public enum OptionCodes2 : int {
		Marker = 8388608,
	}

	/// <summary>
	/// Marker here is 536870912 = 1 &lt;&lt; 29, again without [Flags].
	/// </summary>
	public enum OptionCodes3 : int {
		Marker = 536870912,
	}
}
