/*
 * Defines the variable ids, function and event ids, and event argument values for the
 * FI_DARWIN_KNOBS unit. It also defines a packed production-data struct whose calibration fields
 * match the VAR_ ids by name.
 */
namespace Brimeto.TJ.FIDarwinKnobsWrapper {
	using System.Runtime.InteropServices;
	using Brimeto.TJ;
	using Brimeto.TJ.ProdData;

	public enum VARID_FI_DARWIN_KNOBS : ushort {
		VAR_PROG_VERSION = 99,
		VAR_SERIAL_NR = 98,
		VAR_HORIZONTAL_OFFSET_SIN = 101,
		VAR_HORIZONTAL_AMPLITUDE_SIN = 102,
		VAR_HORIZONTAL_OFFSET_COS = 103,
		VAR_HORIZONTAL_AMPLITUDE_COS = 104,
		VAR_VERTICAL_OFFSET_SIN = 105,
		VAR_VERTICAL_AMPLITUDE_SIN = 106,
		VAR_DARWIN_KNOBS_PRODUCTIONDATA = 107,
		VAR_VERTICAL_OFFSET_COS = 108,
		VAR_VERTICAL_AMPLITUDE_COS = 109,
		VAR_FOCUS_OFFSET_SIN = 110,
		VAR_FOCUS_AMPLITUDE_SIN = 111,
		VAR_FOCUS_OFFSET_COS = 112,
		VAR_FOCUS_AMPLITUDE_COS = 113,
		VAR_POLLRATE = 114,
		VAR_STEPANGLE = 115,
		VAR_STEPANGLE_FOCUS = 116,
		VAR_FOCUS_HYSTERESIS = 117,
	}

	public enum FUNCID_FI_DARWIN_KNOBS : ushort {
		F_ENABLE_KNOBS_RAW_DATA_EVENTS = 101,
		EV_KNOBS_RAW_DATA = 200,
		EV_FOCUS_KNOB_TURNED = 203,
		EV_KNOB_TURNING_STATE_CHANGED = 204,
	}

	public enum EV_KNOB_TURNING_STATE_CHANGED_AXIS : int {
		HORIZONTAL = 0,
		VERTICAL = 1,
	}

	/// <summary>
	/// No member is 0, so a field of this type that was never assigned holds a value with no name.
	/// </summary>
	public enum EV_KNOB_TURNING_STATE_CHANGED_TURNING_STATE : int {
		STOPPED = 1,
		TURNING = 2,
	}

	/// <summary>
	/// Pack=1 removes padding, so the byte offsets follow from the field sizes. ulSerialNumber sits
	/// at 2, the twelve ushorts at 10–33, pollrate at 34, and focusHysteresis ends at byte 50.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=8, Pack=1, CharSet=CharSet.Ansi)]
	public struct FIDarwinKnobs_ProdData {
		public byte ucLengthOfProdData;
		public byte ucVersProdData;
		[IgnoreOnImport] public uint ulSerialNumber;
		/// <summary>
		/// This field is a four-byte uint. Together with ulSerialNumber, it is one of the two
		/// fields marked IgnoreOnImport.
		/// </summary>
		[IgnoreOnImport] public uint ucVersHardWare;
		public ushort horizontalOffsetSin;
		public ushort horizontalAmplitudeSin;
		public ushort horizontalOffsetCos;
		public ushort horizontalAmplitudeCos;
		public ushort verticalOffsetSin;
		public ushort verticalAmplitudeSin;
		public ushort verticalOffsetCos;
		public ushort verticalAmplitudeCos;
		public ushort focusOffsetSin;
		public ushort focusAmplitudeSin;
		public ushort focusOffsetCos;
		public ushort focusAmplitudeCos;
		public uint pollrate;
		public uint stepAngle;
		public uint stepAngleFocus;
		public int focusHysteresis;
	}
}
