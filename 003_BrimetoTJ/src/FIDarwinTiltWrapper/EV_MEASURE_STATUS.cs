/*
 * Tilt measurement status codes stored as ushort: TS_OK is 0, and each of the values 1–5 names a
 * non-OK case.
 */
namespace Brimeto.TJ.FIDarwinTiltWrapper {
	using System.Runtime.CompilerServices;
	using Brimeto.TJ;

	public enum EV_MEASURE_STATUS : ushort {
		TS_OK = 0,
		TS_PENDULUM_OUT_OF_RANGE = 1,
		TS_REGULATION_OUT_OF_RANGE = 2,
		TS_MEASCOUNT_OUT_OF_RANGE = 3,
		TS_DEVIATION_TO_LARGE = 4,
		TS_MEAS_ON_DEFAULT = 5,
	}
}
