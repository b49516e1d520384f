/*
 * Function ids switch the FI_DARWIN_TELESCOPELIGHT lights on and off. Brightness levels are 1–15,
 * between the sentinels 0 and 16.
 */
namespace Brimeto.TJ.FIDarwinTelescopelightWrapper {
	using System.Runtime.CompilerServices;
	using Brimeto.TJ;

	public enum FUNCID_FI_DARWIN_TELESCOPELIGHT : ushort {
		F_RL_ON = 201,
		F_RL_OFF = 202,
		F_TL_RED_ON = 203,
		F_TL_RED_OFF = 204,
		F_TL_GREEN_ON = 205,
		F_TL_GREEN_OFF = 206,
		F_RL_EXT_ON = 301,
		F_RL_EXT_OFF = 302,
	}

	public enum F_RL_ON_RL_BRIGHTNESS : int {
		below_range_rlbn = 0,
		rlbrightness_min = 1,
		rlbrightness_max = 15,
		above_range_rlbn = 16,
	}
}
