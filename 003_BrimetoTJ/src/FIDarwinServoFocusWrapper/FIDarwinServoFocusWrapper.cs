/*
 * Declares the ids, status codes, value bounds and packed production-data layout for the
 * FI_DARWIN_SERVO_FOCUS unit. Variables and functions use ushort ids, while the stopped-event
 * status and the bound pairs are int enums. Each bound enum holds only a _MIN and a _MAX number
 * for one setting. Several of them match struct fields by name, so a value checked against them
 * must also fit that field's type. The struct is sequential with Pack=1, so its byte offsets
 * follow directly from field order and size.
 */
namespace Brimeto.TJ.FIDarwinServoFocusWrapper {
	using System;
	using System.Runtime.InteropServices;
	using Brimeto.TJ;
	using Brimeto.TJ.ProdData;

	/// <summary>
	/// Uses 98, 99 and 107, the same numbers as the knobs and IM variable enums, so a number
	/// identifies a variable only together with this type.
	/// </summary>
	public enum VARID_FI_DARWIN_SERVO_FOCUS : ushort {
		VAR_PROG_VERSION = 99,
		VAR_SERIAL_NR = 98,
		VAR_ADJUST_OFFSET = 101,
		VAR_MIN_POSITION = 102,
		VAR_MAX_POSITION = 103,
		VAR_ADJUST_SPEED = 104,
		VAR_ADJUST_TRIGGER = 105,
		VAR_ADJ_HYSTERESIS = 106,
		VAR_DARWIN_SERVOFOCUS_PRODUCTIONDATA = 107,
		VAR_DEF_POSITION = 108,
		VAR_REPEAT_DEVIATION = 109,
		VAR_TEMP_CALOFFS = 110,
		VAR_TORQUE_LEVEL = 111,
		VAR_STOP_POWER_MODE = 112,
		VAR_CHECK_LIMITS = 113,
		VAR_CONT_TEST = 114,
		VAR_ADC_VALUES = 115,
		VAR_TEMPERATURE = 116,
		VAR_POSITION = 117,
		VAR_TLFB_ENABLE_KEY = 118,
		VAR_TLFB_PD_LENGTH = 119,
		VAR_TLFB_PD_VERSION = 120,
		VAR_TLFB_SERIAL_NR = 121,
		VAR_TLFB_HW_VERSION = 122,
		VAR_TLFB_DOC_NUMBER = 123,
		VAR_TLFB_DOC_VERSION = 124,
		VAR_TLFB_MANUFA_DATE = 125,
		VAR_TLFB_MAX_BR_GN = 126,
		VAR_TLFB_MAX_BR_RD = 127,
		VAR_INF_POSITION = 128,
		VAR_SF_HYSTERESIS = 129,
		VAR_SEND_EVPOSITION = 130,
	}

	/// <summary>
	/// Function ids are 217–222, 248 and 250. The events 239 and 240 are listed last, but their
	/// numbers fall between those groups.
	/// </summary>
	public enum FUNCID_FI_DARWIN_SERVO_FOCUS : ushort {
		F_STP_MOVE_STEPS = 217,
		F_STP_MOVE_UNTIL = 218,
		F_STP_MOVE_TO = 219,
		F_STP_ADJUST = 220,
		F_STP_STOP = 221,
		F_GET_SF_HYSTERESIS = 222,
		F_READ_TLFB_EEPROM = 248,
		F_WRITE_TLFB_PRODATA = 250,
		EV_STEPPER_POSITION = 239,
		EV_STEPPER_STOPPED = 240,
	}

	/// <summary>
	/// TS_OK is 0 and every named failure lies in 100–108, so testing value != 0 separates success
	/// from the listed failures.
	/// </summary>
	public enum EV_STEPPER_STOPPED_STATUS : int {
		TS_OK = 0,
		TS_TEMP_SENSOR_ON = 100,
		TS_OUT_OF_RANGE_L = 101,
		TS_MIN_STOP_REACHED = 102,
		TS_MAX_STOP_REACHED = 103,
		TS_MIN_STOP_FAILURE = 104,
		TS_MAX_STOP_FAILURE = 105,
		TS_POS_OUT_OF_RANGE = 106,
		TS_ADJUST_TRUNCATED = 107,
		TS_RPTDEV_TOO_LARGE = 108,
	}

	/// <summary>
	/// Both bounds are negative, -200 to -20, and both fit the short AdjustOffset field.
	/// </summary>
	public enum ADJUST_OFFSET : int {
		ADJUST_OFFSET_MIN = -200,
		ADJUST_OFFSET_MAX = -20,
	}

	/// <summary>
	/// The range 32–254 fits the byte AdjustSpeed field.
	/// </summary>
	public enum ADJUST_SPEED : int {
		ADJUST_SPEED_MIN = 32,
		ADJUST_SPEED_MAX = 254,
	}

	public enum CHECK_LIMITS : int {
		CHECK_LIMITS_MIN = 0,
		CHECK_LIMITS_MAX = 2,
	}

	public enum DEF_POSITION : int {
		DEF_POSITION_MIN = 0,
		DEF_POSITION_MAX = 3,
	}

	/// <summary>
	/// The range 1000–2000 lies well within the range of the short MaxPosition field.
	/// </summary>
	public enum MAX_POSITION : int {
		MAX_POSITION_MIN = 1000,
		MAX_POSITION_MAX = 2000,
	}

	/// <summary>
	/// The range -5 to 5 fits the sbyte TempCalOffs field.
	/// </summary>
	public enum TEMP_CALOFFS : int {
		TEMP_CALOFFS_MIN = -5,
		TEMP_CALOFFS_MAX = 5,
	}

	/// <summary>
	/// The range 0–511 needs nine bits, one more than a byte holds.
	/// </summary>
	public enum TLFB_MAX_BR_GN : int {
		TLFB_MAXBRGN_MIN = 0,
		TLFB_MAXBRGN_MAX = 511,
	}

	public enum TLFB_MAX_BR_RD : int {
		TLFB_MAXBRRD_MIN = 0,
		TLFB_MAXBRRD_MAX = 511,
	}

	/// <summary>
	/// The range 0–255 is the full range of the byte Torquelevel field, so any stored byte already
	/// lies within these bounds.
	/// </summary>
	public enum TORQUE_LEVEL : int {
		TORQUE_LEVEL_MIN = 0,
		TORQUE_LEVEL_MAX = 255,
	}

	public enum TEMPERATURE : int {
		TEMPERATURE_MIN = -35,
		TEMPERATURE_MAX = 50,
	}

	/// <summary>
	/// With Pack=1 the layout is as follows. Header bytes sit at 0–1, the two uints at 2–9 and the
	/// three shorts at 10–15. Four 18-byte tables start at 16, 34, 52 and 70, single bytes fill
	/// 88–94, fifteen UInt16 RLBrightness fields span 95–124, and InfPosition and SF_Hysteresis end
	/// the layout at byte 129.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=8, Pack=1, CharSet=CharSet.Ansi)]
	public struct FIDarwinServoFocus_ProdData {
		public byte ucLengthOfProdData;
		public byte ucVersProdData;
		[IgnoreOnImport] public uint ulSerialNumber;
		[IgnoreOnImport] public uint ulVersHardWare;
		public short AdjustOffset;
		public short MinPosition;
		public short MaxPosition;
		/// <summary>
		/// Each table is 18 separate byte fields numbered 0–17. Adding or removing any one of them
		/// shifts the offset of every later field.
		/// </summary>
		public byte acceleration_period0;
		public byte acceleration_period1;
		public byte acceleration_period2;
		public byte acceleration_period3;
		public byte acceleration_period4;
		public byte acceleration_period5;
		public byte acceleration_period6;
		public byte acceleration_period7;
		public byte acceleration_period8;
		public byte acceleration_period9;
		public byte acceleration_period10;
		public byte acceleration_period11;
		public byte acceleration_period12;
		public byte acceleration_period13;
		public byte acceleration_period14;
		public byte acceleration_period15;
		public byte acceleration_period16;
		public byte acceleration_period17;
		public byte deceleration_period0;
		public byte deceleration_period1;
		public byte deceleration_period2;
		public byte deceleration_period3;
		public byte deceleration_period4;
		public byte deceleration_period5;
		public byte deceleration_period6;
		public byte deceleration_period7;
		public byte deceleration_period8;
		public byte deceleration_period9;
		public byte deceleration_period10;
		public byte deceleration_period11;
		public byte deceleration_period12;
		public byte deceleration_period13;
		public byte deceleration_period14;
		public byte deceleration_period15;
		public byte deceleration_period16;
		public byte deceleration_period17;
		public byte steps_per_stair0;
		public byte steps_per_stair1;
		public byte steps_per_stair2;
		public byte steps_per_stair3;
		public byte steps_per_stair4;
		public byte steps_per_stair5;
		public byte steps_per_stair6;
		public byte steps_per_stair7;
		public byte steps_per_stair8;
		public byte steps_per_stair9;
		public byte steps_per_stair10;
		public byte steps_per_stair11;
		public byte steps_per_stair12;
		public byte steps_per_stair13;
		public byte steps_per_stair14;
		public byte steps_per_stair15;
		public byte steps_per_stair16;
		public byte steps_per_stair17;
		public byte minimum_period0;
		public byte minimum_period1;
		public byte minimum_period2;
		public byte minimum_period3;
		public byte minimum_period4;
		public byte minimum_period5;
		public byte minimum_period6;
		public byte minimum_period7;
		public byte minimum_period8;
		public byte minimum_period9;
		public byte minimum_period10;
		public byte minimum_period11;
		public byte minimum_period12;
		public byte minimum_period13;
		public byte minimum_period14;
		public byte minimum_period15;
		public byte minimum_period16;
		public byte minimum_period17;
		public byte deceleration_steps_per_stair;
		public byte hold_mode_periods;
		public byte AdjustSpeed;
		public sbyte DefPosition;
		public sbyte TempCalOffs;
		public byte Torquelevel;
		public byte StopPwrMode;
		/// <summary>
		/// The brightness words start at the odd offset 95, which Pack=1 allows.
		/// </summary>
		public UInt16 RLBrightness0;
		public UInt16 RLBrightness1;
		public UInt16 RLBrightness2;
		public UInt16 RLBrightness3;
		public UInt16 RLBrightness4;
		public UInt16 RLBrightness5;
		public UInt16 RLBrightness7;
		public UInt16 RLBrightness8;
		public UInt16 RLBrightness9;
		public UInt16 RLBrightness10;
		public UInt16 RLBrightness11;
		public UInt16 RLBrightness12;
		public UInt16 RLBrightness13;
		public UInt16 RLBrightness14;
		public UInt16 RLBrightness15;
		/// <summary>
		/// InfPosition and SF_Hysteresis are signed shorts at offsets 125 and 127 and form the last
		/// four bytes of the layout.
		/// </summary>
		public short InfPosition;
		public short SF_Hysteresis;
	}

}
