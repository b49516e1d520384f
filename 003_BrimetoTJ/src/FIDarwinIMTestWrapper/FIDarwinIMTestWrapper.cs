namespace Brimeto.TJ.FIDarwinIMTestWrapper {
    /// <summary>
    /// Function codes 215 and 216 have an event of the same number, which delivers the data they
    /// request.
    /// </summary>
    public enum FUNCID_FI_DARWIN_IM_TEST : ushort {
        F_SET_USBH_PORTPOWER = 208,
        F_ECHO = 210,
        F_SET_PIO_PORT = 211,
        F_GET_PIO_PORT = 212,
        F_GET_ADC_VALUE = 213,
        F_GET_INTBATTERY_DATA = 215,
        F_GET_COARSETILT_DATA = 216,
        F_GET_POWERSOURCE_VOLTAGE = 217,
        F_GET_INSTRUMENT_TEMPERATURE = 218,

        EV_INTBATTERY_DATA = 215,
        EV_COARSETILT_DATA = 216,
    }

    /// <summary>
    /// The hub ports are numbered hub then slot: USBD_11 to USBD_14 are 6 to 9, and USBD_21 to
    /// USBD_24 are 10 to 13.
    /// </summary>
    public enum F_SET_USBH_PORTPOWER_DEVID : ushort {
        USBD_FOOTCONNECTOR = 0x0000, /* USB device footconnector */
        USBD_CU_A = 0x0001, /* USB device CU_A */
        USBD_CU_B = 0x0002, /* USB device CU_B */
        USBD_EDM = 0x0003, /* USB device EDM */
        USBD_TRACKER = 0x0004, /* USB device tracker */
        USBD_SFC = 0x0005, /* USB device Spot Function Controller */
        USBD_11 = 0x0006, /* USB peripheral port 1 1 (hub slot port 1) */
        USBD_12 = 0x0007, /* USB peripheral port 1 2 (hub slot port 2) */
        USBD_13 = 0x0008, /* USB peripheral port 1 3 (hub slot port 3) */
        USBD_14 = 0x0009, /* USB peripheral port 1 4 (hub slot port 4) */
        USBD_21 = 0x000A, /* USB peripheral port 2 1 (hub slot port 1) */
        USBD_22 = 0x000B, /* USB peripheral port 2 2 (hub slot port 2) */
        USBD_23 = 0x000C, /* USB peripheral port 2 3 (hub slot port 3) */
        USBD_24 = 0x000D, /* USB peripheral port 2 4 (hub slot port 4) */
    };
    public enum F_SET_USBH_PORTPOWER_PORTSTATUS : byte {
        PORT_OFF = 0,
        PORT_ON = 1,
    };
}
