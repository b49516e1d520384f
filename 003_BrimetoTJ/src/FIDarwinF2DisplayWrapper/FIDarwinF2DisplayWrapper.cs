using System;
using System.Runtime.InteropServices;
using Brimeto.TJ.ProdData;

namespace Brimeto.TJ.FIDarwinF2DisplayWrapper {
    /// <summary>
    /// As in the drives wrapper, the event codes 200, 201 and 210 collide with function codes, so a
    /// name lookup on the raw value is ambiguous.
    /// </summary>
    public enum FUNCID_FI_DARWIN_F2DISPLAY : ushort {
        F_GET_DISPLAY_CONFIG = 200,
        F_SET_DISPLAY_CONFIG = 201,
        F_SET_DISPLAY_DATA = 202,
        F_SET_DISPLAY_MODE = 203,
        F_DISPLAY_RESET = 204,
        F_DISPLAY_TEST = 205,
        F_ILLUMINATE_DISPLAY = 206,
        F_CHANGE_CONTRAST = 207,
        F_GET_TEMPERATURE = 208,
        F_GET_DISPLAY_STATUS = 209,
        F_HEATERON_FOR_5SEC = 210,

        EV_KEY = 200,
        EV_TEMPERATURE = 201,
        EV_HEATER_STATE = 210,
    }

    public enum VARID_FI_DARWIN_F2DISPLAY : ushort {
        VAR_HW_VERSION = 95,
        VAR_SERIAL_NR = 98,
        VAR_PROG_VERSION = 99,
        VAR_LCD_BIAS_RATIO = 101,
        VAR_PANEL_LOADING = 102,
        VAR_VBIAS_POTENTIOMETER = 103,
        VAR_FRAME_RATE = 104,
        VAR_TEMP_COMPENSATION = 105,
        VAR_DISPLAY_BRIGHTNESS = 106,
        VAR_DARWIN_F2DISPLAY_PRODUCTIONDATA = 107,
        VAR_DB_MAX_BRIGHTNESS = 108,
        VAR_DB_SCALING_FACTOR = 109,
        VAR_CONTRAST_STEPPING = 110,
        VAR_KEYPRESS_HOLDTIME = 111,
        VAR_HEATER_CONTROL_MODE = 112,
        VAR_THRESHOLD_HEATEROFF = 113,
        VAR_THRESHOLD_HEATERON = 114,
        VAR_TEMPERATURE_OFFSET = 115,
    }
    /// <summary>
    /// Pack=1 removes padding between fields. The layout must match the stored record byte for
    /// byte, so any reordering or type change here alters every offset after it. Size=8 is only a
    /// lower bound; the marshalled size is the sum of the fields, 2+4+4+14 = 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack=1,Size=8)]
    public struct FIDarwinF2Display_ProdData {
        public byte ucLengthOfProdData;
        public byte ucVersProdData;
        /// <summary>
        /// The IgnoreOnImport attribute marks this field so that the ProdData import leaves it
        /// alone. The field still occupies its 4 bytes in the layout.
        /// </summary>
        [IgnoreOnImport]
        public UInt32 ulSerialNumber;
        [IgnoreOnImport]
        public UInt32 ulVersHardWare;
        public byte ucLcdBiasRatio;
        public byte ucPanelLoading;
        public byte ucVBiasPotentiometer;
        public byte ucFrameRate;
        public byte ucTempCompensation;
        public byte ucDisplayBrightness;
        public byte ucDBMaxBrightness;
        public byte ucDBScalingFactor;
        public byte ucContrastStepping;
        public byte ucKeypressHoldTime;
        public byte ucHeaterControlMode;
        /// <summary>
        /// These fields are signed bytes because the threshold ranges include negative values (down
        /// to -40).
        /// </summary>
        public sbyte scThresholdHeaterOff;
        public sbyte scThresholdHeaterOn;
        public sbyte scTemperatureOffset;
    }
    /// <summary>
    /// Each key code is a single bit, 0x10 to 0x80, so the same value can be tested as a flag in a
    /// combined key byte.
    /// </summary>
    public enum KEYCODE : short {
        IDK_BUTTON_1 = 0x0010, /* key code for any button with this value as also the flag for the flag byte */
        IDK_BUTTON_2 = 0x0020, /* key code for any button with this value as also the flag for the flag byte */
        IDK_BUTTON_3 = 0x0040, /* key code for any button with this value as also the flag for the flag byte */
        IDK_BUTTON_4 = 0x0080, /* key code for any button with this value as also the flag for the flag byte */
    };
    public enum F_CHANGE_CONTRAST_MODE : ushort {
        cc_inc = 0x0001, /* Increment display contrast, Display.ContrastStepping is added to contrast, maximum is 31 steps */
        cc_dec = 0x0002, /* Decrement display contrast, Display.ContrastStepping is subtracted from contrast, minimum is 0 steps */
    };
    public enum F_DISPLAY_RESET_MODE : ushort {
        rm_poweroff = 0x0000, /* power off and on display */
        rm_reconfig = 0x0001, /* reconfigure display */
        above_range_rm = 2,
    };
    public enum F_DISPLAY_TEST_SCREEN : ushort {
        dts_blank = 0, /* clear display to background color */
        dts_black = 0x0001, /* fill display with foreground color */
        dts_frame = 0x0002, /* draw a frame on display */
        dts_hblack1 = 0x0003, /* fill right half of display upper edge with foreground color */
        dts_hblack2 = 0x0004, /* fill left half of display upper edge with foreground color */
        dts_square1 = 0x0005, /* draw an 8x8 square in upper left corner with foreground color */
        dts_square2 = 0x0006, /* draw an 8x8 square in upper right corner with foreground color */
        above_range_dts = 7,
    };
    public enum F_GET_TEMPERATURE_MODE : ushort {
        gtEvOff = 0,
        gtEvOn = 1,
    };
    /// <summary>
    /// db_min and db_max are inclusive limits (1 to 15), not selectable modes. The same applies to
    /// the other _min and _max pairs in this file.
    /// </summary>
    public enum F_ILLUMINATE_DISPLAY_BRIGHTNESS : ushort {
        db_min = 1,
        db_max = 15,
    };
    public enum F_ILLUMINATE_DISPLAY_MODE : ushort {
        di_off = 0,
        di_on = 1,
        di_onb = 0x0002, /* light on, option: control light automatically (Trivex) */
    };
    public enum F_SET_DISPLAY_MODE_MODE : ushort {
        dm_regular = 0x0000, /* Set regular display mode, foreground color is black */
        dm_inverse = 0x0001, /* Set inverse display mode, foreground color is white */
        above_range_dm = 2,
    };
    public enum F_SET_VARIABLE_CONTRAST_STEPPING : ushort {
        cs_min = 0x0001, /* Minimum value */
        cs_max = 0x0005, /* Maximum value */
    };
    public enum F_SET_VARIABLE_DB_MAX_BRIGHTNESS : ushort {
        mb_min = 4,
        mb_max = 96,
    };
    public enum F_SET_VARIABLE_DB_SCALING_FACTOR : ushort {
        sf_min = 1,
        sf_max = 7,
    };
    public enum F_SET_VARIABLE_DISPLAY_BRIGHTNESS : ushort {
        db_min = 1,
        db_max = 15,
    };
    public enum F_SET_VARIABLE_FRAMERATE : ushort {
        fr_80 = 0, /* 80 Hz frame rate */
        fr_100 = 0x0001, /* 100 Hz frame rate */
        above_range_fr = 2,
    };
    public enum F_SET_VARIABLE_HEATER_CONTROL_MODE : ushort {
        hc_off = 0x0000, /* Heater off, F2Display.Heater.ControlMode will be set accordingly */
        hc_on = 0x0001, /* Heater on, F2Display.Heater.ControlMode will be set accordingly */
        above_range_hc = 2,
    };
    public enum F_SET_VARIABLE_KEYPRESS_HOLDTIME : ushort {
        kh_min = 50,
        kh_max = 255,
    };
    public enum F_SET_VARIABLE_LCDBIASRATIO : ushort {
        br_6 = 0x0000, /* 6 */
        br_7 = 0x0001, /* 7 */
        br_8 = 0x0002, /* 8 */
        br_9 = 0x0003, /* 9 */
        above_range_lbr = 4,
    };
    public enum F_SET_VARIABLE_PANELLOADING : ushort {
        pl_le15 = 0x0000, /* 15 and lower */
        pl_gt15 = 0x0001, /* greater than 15 */
        above_range_pl = 0x0002,
    };
    public enum F_SET_VARIABLE_TEMPCOMPENSATION : ushort {
        tc_05 = 0x0000, /* 0.5% */
        tc_10 = 0x0001, /* 1.0% */
        tc_15 = 0x0002, /* 1.5% */
        tc_20 = 0x0003, /* 2.0% */
        above_range_tc = 4,
    };
    /// <summary>
    /// The -128 to 127 range matches the sbyte scTemperatureOffset field. The enum is short only so
    /// that it can hold negative values.
    /// </summary>
    public enum F_SET_VARIABLE_TEMPERATURE_OFFSET : short {
        to_min = -128,
        to_max = 127,
    };
    public enum F_SET_VARIABLE_THRESHOLD_HEATEROFF : short {
        hf_min = -40, /* Minimum value */
        hf_max = 50, /* Maximum value */
    };
    public enum F_SET_VARIABLE_THRESHOLD_HEATERON : short {
        hn_min = -40, /* Minimum value */
        hn_max = 50, /* Maximum value */
    };
    public enum F_SET_VARIABLE_VBIASPOTENTIOMETER : ushort {
        vp_min = 0,
        vp_max = 255,
    };
}
