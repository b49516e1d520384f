namespace Brimeto.TJ.FIDarwinDrivesWrapper {
    /// <summary>
    /// Function and event codes share one ushort space, so an event may carry the same number as
    /// the function that triggers it (102, 108, 110, 122, 199). Enum.GetName or ToString on such a
    /// value returns only one of the names.
    /// </summary>
    public enum FUNCID_FI_DARWIN_DRIVES : ushort {
        F_ENABLE_DRIVES = 101,
        F_ENABLE_CONTROL_TRACE = 102,
        F_SET_TARGET_ANGLE = 103,
        F_SET_CURRENT_ANGLE = 104,
        F_SET_CURRENT_ANGLES = 105,
        F_SET_WORKING_MODE = 106,
        F_SET_HOLDING_MODE = 107,
        F_DRIVES_SEARCH = 108,
        F_DRIVES_SET_SEARCH_WINDOW = 109,
        F_DRIVES_POSITION_H_V = 110,
        F_DRIVES_JOYSTICK_TURN = 115,
        F_GET_TEMPERATURE = 119,
        F_SET_TEMPERATURE = 120,
        F_DRIVES_SET_TARGET_LOST_SCAN_TIME = 121,
        F_FINE_LOCK = 122,
        F_SET_V_ORIENTATION = 123,
        F_DRIVES_CORRECT_POSITION_H_V = 126,
        F_SINGLE_CONTROL_TRACE = 127,
        F_GET_PC_STATE = 128,
        F_GET_FUSE = 195,
        F_SET_FUSE = 196,
        F_READ_MEM = 197,
        F_WRITE_MEM = 198,
        F_DRIVES_DIAG_TEST = 199,
        F_RESET = 200,
        F_ENABLE_POSITION_HV_ERRORS = 202,
        F_GET_LAST_POSITION_HV_ERROR = 203,

        /// <summary>
        /// These event codes reuse the function numbers on purpose. Read an incoming code only
        /// against the EV_ members, and never switch over both kinds in one statement, where the
        /// duplicate case labels will not compile.
        /// </summary>
        EV_CONTROL_TRACE = 102,
        EV_DRIVES_SEARCH = 108,
        EV_DRIVES_POSITION_H_V = 110,
        EV_FINE_LOCK = 122,
        EV_TARGET_STATE_CHANGED = 124,
        EV_DRIVES_DIAG_TEST = 199,
        EV_DRIVES_NOTIFICATION = 201,
    }

    /// <summary>
    /// The identifiers are grouped in numbered blocks, one for each axis. The horizontal block
    /// starts at 100 and the vertical block at 150, so a vertical id is its horizontal twin plus
    /// 50. For example, VAR_MAX_SPEED_FINE_HZ 102 pairs with VAR_MAX_SPEED_FINE_V 152.
    /// </summary>
    public enum VARID_FI_DARWIN_DRIVES : ushort {
        VAR_PROG_VERSION = 99,
        VAR_SERIAL_NR = 98,
        VAR_HW_VERSION = 95,

        VAR_ANGLE_PER_STEP_FINE_HZ = 100,
        VAR_DEFAULT_TORQUE_FINE_HZ = 101,
        VAR_MAX_SPEED_FINE_HZ = 102,
        VAR_MAX_ACCELERATION_FINE_HZ = 103,
        VAR_MIN_STEPPOSITION_FINE_HZ = 104,
        VAR_MAX_STEPPOSITION_FINE_HZ = 105,
        VAR_ANGLE_PER_STEP_COARSE_HZ = 106,
        /// <summary>
        /// The production data record has no vertical twin. 157 is left unused, so the plus-50
        /// pairing skips this slot.
        /// </summary>
        VAR_DARWIN_DRIVES_PRODUCTIONDATA = 107,
        VAR_DEFAULT_TORQUE_COARSE_HZ = 108,
        VAR_MAX_SPEED_COARSE_HZ = 109,
        VAR_MAX_ACCELERATION_COARSE_HZ = 110,
        VAR_RAMP_THRESHOLD_UP_HZ = 111,
        VAR_RAMP_THRESHOLD_DOWN_HZ = 112,
        VAR_MAX_DEVIATION_HZ = 113,
        VAR_CONTROL_GAIN_HZ = 114,
        VAR_T_SAMPLE_HZ = 115,
        VAR_T_INTEGRATION_HZ = 116,
        VAR_T_DIFFERENTIATION_HZ = 117,
        VAR_CONTROL_GAIN_2_HZ = 118,
        VAR_T_INTEGRATION_2_HZ = 119,
        VAR_T_DIFFERENTIATION_2_HZ = 120,
        VAR_CONTROL_GAIN_3_HZ = 121,
        VAR_T_INTEGRATION_3_HZ = 122,
        VAR_T_DIFFERENTIATION_3_HZ = 123,
        VAR_MAX_USEABLE_SPEED_FINE_HZ = 124,
        VAR_SWITCHOFF_THESHOLD_FINE_HZ = 125,
        VAR_SWITCHOFF_THESHOLD_COARSE_HZ = 126,
        VAR_MA_FILTER_LENGTH_HZ = 127,
        VAR_SWITCHOFF_STEPS_HZ = 128,
        VAR_WEIGHT_P_HZ = 129,
        VAR_WEIGHT_D_HZ = 130,
        VAR_WEIGHT_P2_HZ = 131,
        VAR_WEIGHT_D2_HZ = 132,
        VAR_WEIGHT_P3_HZ = 133,
        VAR_WEIGHT_D3_HZ = 134,
        VAR_CONTROL_GAIN_C_HZ = 135,
        VAR_T_SAMPLE_C_HZ = 136,
        VAR_T_INTEGRATION_C_HZ = 137,
        VAR_T_DIFFERENTIATION_C_HZ = 138,
        VAR_CONTROL_GAIN_C2_HZ = 139,
        VAR_T_INTEGRATION_C2_HZ = 140,
        VAR_T_DIFFERENTIATION_C2_HZ = 141,
        VAR_SWITCHON_DELAY_HZ = 142,
        VAR_SWITCHON_THRESHOLD_HZ = 143,
        VAR_MAX_JERK_HZ = 144,
        VAR_TBRAKE_CLOSE_HZ = 145,
        VAR_TBRAKE_OPEN_HZ = 146,
        VAR_TBRAKE_DELAY_HZ = 147,
        VAR_TBRAKE_HOLD_HZ = 148,

        /// <summary>
        /// The __MIN and __MAX members are inclusive bounds of the block above and duplicate its
        /// first and last ids. If a variable is added at the end of a block, raise the matching
        /// __MAX too, or range checks will drop it.
        /// </summary>
        __VAR_HZ_MIN = 100,
        __VAR_HZ_MAX = 148,

        VAR_ANGLE_PER_STEP_FINE_V = 150,
        VAR_DEFAULT_TORQUE_FINE_V = 151,
        VAR_MAX_SPEED_FINE_V = 152,
        VAR_MAX_ACCELERATION_FINE_V = 153,
        VAR_MIN_STEPPOSITION_FINE_V = 154,
        VAR_MAX_STEPPOSITION_FINE_V = 155,
        VAR_ANGLE_PER_STEP_COARSE_V = 156,
        VAR_DEFAULT_TORQUE_COARSE_V = 158,
        VAR_MAX_SPEED_COARSE_V = 159,
        VAR_MAX_ACCELERATION_COARSE_V = 160,
        VAR_RAMP_THRESHOLD_UP_V = 161,
        VAR_RAMP_THRESHOLD_DOWN_V = 162,
        VAR_MAX_DEVIATION_V = 163,
        VAR_CONTROL_GAIN_V = 164,
        VAR_T_SAMPLE_V = 165,
        VAR_T_INTEGRATION_V = 166,
        VAR_T_DIFFERENTIATION_V = 167,
        VAR_CONTROL_GAIN_2_V = 168,
        VAR_T_INTEGRATION_2_V = 169,
        VAR_T_DIFFERENTIATION_2_V = 170,
        VAR_CONTROL_GAIN_3_V = 171,
        VAR_T_INTEGRATION_3_V = 172,
        VAR_T_DIFFERENTIATION_3_V = 173,
        VAR_MAX_USEABLE_SPEED_FINE_V = 174,
        VAR_SWITCHOFF_THESHOLD_FINE_V = 175,
        VAR_SWITCHOFF_THESHOLD_COARSE_V = 176,
        VAR_MA_FILTER_LENGTH_V = 177,
        VAR_SWITCHOFF_STEPS_V = 178,
        VAR_WEIGHT_P_V = 179,
        VAR_WEIGHT_D_V = 180,
        VAR_WEIGHT_P2_V = 181,
        VAR_WEIGHT_D2_V = 182,
        VAR_WEIGHT_P3_V = 183,
        VAR_WEIGHT_D3_V = 184,
        VAR_CONTROL_GAIN_C_V = 185,
        VAR_T_SAMPLE_C_V = 186,
        VAR_T_INTEGRATION_C_V = 187,
        VAR_T_DIFFERENTIATION_C_V = 188,
        VAR_CONTROL_GAIN_C2_V = 189,
        VAR_T_INTEGRATION_C2_V = 190,
        VAR_T_DIFFERENTIATION_C2_V = 191,
        VAR_SWITCHON_DELAY_V = 192,
        VAR_SWITCHON_THRESHOLD_V = 193,
        VAR_MAX_JERK_V = 194,
        VAR_TBRAKE_CLOSE_V = 195,
        VAR_TBRAKE_OPEN_V = 196,
        VAR_TBRAKE_DELAY_V = 197,
        VAR_TBRAKE_HOLD_V = 198,

        __VAR_V_MIN = 150,
        __VAR_V_MAX = 198,

        /// <summary>
        /// The extended blocks follow a different pattern. The vertical ids are the horizontal ones
        /// plus 20 (200 to 203 against 220 to 223), not plus 50.
        /// </summary>
        VAR_CURVE_MODE_HZ = 200,
        VAR_CURVE_THRESHOLD_HZ = 201,
        VAR_CURVE_THRESHOLD_2_HZ = 202,
        VAR_LT_JERK_HZ = 203,

        __VAREX_HZ_MIN = 200,
        __VAREX_HZ_MAX = 203,

        VAR_CURVE_MODE_V = 220,
        VAR_CURVE_THRESHOLD_V = 221,
        VAR_CURVE_THRESHOLD_2_V = 222,
        VAR_LT_JERK_V = 223,

        __VAREX_V_MIN = 220,
        __VAREX_V_MAX = 223,
    }
    /// <summary>
    /// Drive ids are zero based (horizontal 0, vertical 1). The axis masks in
    /// F_DRIVES_POSITION_H_V_AXIS and F_DRIVES_CORRECT_POSITION_H_V_AXIS are one based bit flags,
    /// so the two must not be interchanged.
    /// </summary>
    public enum F_ENABLE_CONTROL_TRACE_DRIVE_ID : byte {
        F_ENABLE_CONTROL_TRACE_DRIVE_ID_HORIZONTAL = 0, /* FI_DARWIN_DRIVES.NETWORK_HORIZONTAL_DRIVE */
        F_ENABLE_CONTROL_TRACE_DRIVE_ID_VERTICAL = 1, /* FI_DARWIN_DRIVES.NETWORK_VERTICAL_DRIVE */
    }
    public enum F_SET_TARGET_ANGLE_DRIVE_ID : byte {
        F_SET_TARGET_ANGLE_DRIVE_ID_HORIZONTAL = 0, /* FI_DARWIN_DRIVES.NETWORK_HORIZONTAL_DRIVE */
        F_SET_TARGET_ANGLE_DRIVE_ID_VERTICAL = 1, /* FI_DARWIN_DRIVES.NETWORK_VERTICAL_DRIVE */
    }
    /// <summary>
    /// This is the only drive option sent as a 32 bit uint. The others are byte or int, and the
    /// declared base type fixes the width each value occupies when it is marshalled.
    /// </summary>
    public enum F_SET_WORKING_MODE_MODE : uint {
        F_SET_WORKING_MODE_MODE_MANUAL = 0, /* Manual working mode */
        F_SET_WORKING_MODE_MODE_AUTOLOCK = 1, /* Autolock working mode */
        F_SET_WORKING_MODE_MODE_SEARCHLOCK = 2, /* Searchlock working mode */
    }
    /// <summary>
    /// The member names repeat those of F_ENABLE_CONTROL_TRACE_DRIVE_ID, but this is a separate
    /// type. Converting between the two needs an explicit cast.
    /// </summary>
    public enum F_SINGLE_CONTROL_TRACE_DRIVE_ID : byte {
        F_ENABLE_CONTROL_TRACE_DRIVE_ID_HORIZONTAL = 0, /* FI_DARWIN_DRIVES.NETWORK_HORIZONTAL_DRIVE */
        F_ENABLE_CONTROL_TRACE_DRIVE_ID_VERTICAL = 1, /* FI_DARWIN_DRIVES.NETWORK_VERTICAL_DRIVE */
    }
    /// <summary>
    /// The values are bit flags: BOTH (3) is HORIZONTAL (1) OR VERTICAL (2). This type is int,
    /// while the matching F_DRIVES_POSITION_H_V_AXIS is byte.
    /// </summary>
    public enum F_DRIVES_CORRECT_POSITION_H_V_AXIS : int {
        DRV_CPHV_HORIZONTAL = 0x01, /* correct horizontal axis */
        DRV_CPHV_VERTICAL = 0x02, /* correct vertical axis */
        DRV_CPHV_BOTH = 0x03, /* correct horizontal and vertical axis */
    }
    public enum F_FINE_LOCK_MODE : byte {
        OFF = 0, /* fine lock off */
        ON = 1,
        PRECISE = 2, /* manually correct position failures */
    }
    public enum F_DRIVES_NOTIFICATION_EVENT : int {
        DRV_NTEV_BLOCKED = 0x01, /* drive blocked. This won't block powertrain. */
        DRV_NTEV_UNBLOCKED = 0x02, /* drive deblocked. */
        DRV_NTEV_POSITION_REACHED = 0x03, /* target position reached. Deprecated: use EV_DRIVES_POSITION_H_V instead. */
        DRV_NTEV_STOPPED = 0x04, /* drive stopped. */
        DRV_NTEV_FAILURE = 0x05, /* FI error occured. Arg_1 will contain the error code. */
    }

    public enum F_DRIVES_DIAG_TEST_TEST : int {
        DDTID_INVALID = 0x0000, /* invalid (Shouldn't be used!) */
        DDTID_PING = 0x0001, /* Ping - Checks if the drive interface task responds. */
        DDTID_ENABLE_CONTROL = 0x0002, /* Enable the control track the drive positions are tracked */
        DDTID_DISABLE_CONTROL = 0x0003, /* Disable the control track the drive positions are no longer tracked */
        DDTID_BRAKE_OFF = 0x0004, /* Release all brakes if successful all brakes are released */
        DDTID_BRAKE_ON = 0x0005, /* Close all brakes if successful brakes are closed */
        DDTID_COARSE_MOVE = 0x0006, /* Drive in steps from the current position in the defined direction in coarse move mode */
        DDTID_FINE_MOVE = 0x0007, /* Drive in from the current position in the defined direction in fine move mode */
        DDTID_ENABLE_LB_CHECKS = 0x0008, /* Enable drive limits check. If drive limits are hit the drive will be automatically stopped. It is recommended to always use this command if not done automatic. */
        DDTID_DISABLE_LB_CHECKS = 0x0009, /* Disable drive limits check */
        DDTID_GET_DRIVE_STATE = 0x000A, /* Request drive diagnostic data like current angle, etc. */
        DDTID_ADJUST_FINE_DRIVE = 0x000B, /* Adjust position of the fine stepping drive */
        DDTID_SET_OUTPUTS_COARSE = 0x000C, /* Activate output PWM, Current, low and high Side and Direction outputs */
        DDTID_SET_OUTPUTS_FINE = 0x000D, /* Activate output PWM, Current, low and high Side and Direction outputs for fine stepping drive */
        DDTID_CENTER_FINE_DRIVE = 0x000E, /* Center fine drive */
        DDTID_ENABLE_POSITION_HV_ERRORS = 0x000F, /* Enable/Disable position errors */
    };

    public enum F_DRIVES_POSITION_H_V_AXIS : byte {
        DRV_PHV_HORIZONTAL = 0x01, /* Drive in a horizontal axis */
        DRV_PHV_VERTICAL = 0x02, /* Drive in a vertical axis */
        DRV_PHV_BOTH = 0x03, /* Drive in horizontal and vertical axis */
    }
    /// <summary>
    /// The lowercase below_range and above_range members are exclusive bounds. A valid method lies
    /// strictly between them (1 or 2), and the same holds for the two search enums that follow.
    /// </summary>
    public enum F_DRIVES_SEARCH_METHOD : byte {
        drv_below_range_sme = 0,
        DRV_SM_HORIZONTAL = 0x01,
        DRV_SM_SPIRAL = 0x02,
        drv_above_range_sme = 3,
    }
    public enum F_DRIVES_SEARCH_MODE : byte {
        drv_below_range_smode = 0,
        DRV_SMODE_CONTINUOUS = 0x01, /* Drive till further event occurs, */
        DRV_SMODE_SINGLE = 0x02, /* Drive only one revolution. If target not found, Drive will stop after one revolution. */
        drv_above_range_smode = 3,
    }
    public enum F_DRIVES_SEARCH_SPEEDMETHOD : byte {
        drv_below_range_sspm = 0,
        DRV_SSM_FAST_SLOW = 0x01, /* fast search, then slow search */
        DRV_SSM_FAST = 0x02, /* only fast search */
        DRV_SSM_SLOW = 0x03, /* only slow search */
        drv_above_range_sspm = 4,
    }
    public enum F_SET_CURRENT_ANGLE_DRIVE_ID : byte {
        F_SET_CURRENT_ANGLE_DRIVE_ID_HORIZONTAL = 0, /* FI_DARWIN_DRIVES.NETWORK_HORIZONTAL_DRIVE */
        F_SET_CURRENT_ANGLE_DRIVE_ID_VERTICAL = 1, /* FI_DARWIN_DRIVES.NETWORK_VERTICAL_DRIVE */
    }
    /// <summary>
    /// The values are not contiguous: 3, 9 and 11 to 19 have no member. A received value can
    /// therefore lie outside the named set.
    /// </summary>
    public enum TrackControlStrategyMode : int {
        TCSM_OFF = 0, /* DRV_TrackControl is off */
        TCSM_TRACKING = 1,
        TCSM_PREDICTION = 2,
        TCSM_TEMP_LOST_CENTER = 4,
        TCSM_TEMP_LOST_BORDER = 5, /* Tracking possible but target is close to beam steering range border  */
        TCSM_FETCH = 6,
        TCSM_REFETCH = 7, /* Fast search in a adjusted range */
        TCSM_MOVE_TO_LOST_POS = 8,
        TCSM_SKIP_CYCLES = 10, /* Wait for next cycle */
        TCSM_BLOCKED = 20, /* Drive blocked */
    };
}
