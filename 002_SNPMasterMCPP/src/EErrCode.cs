using System;

namespace SNPMasterMCPP
{
    public enum EErrCode
    {
        // Returnvalues
        ERR_SUCCESS = 0,	// Success (any message)
        ERR_NO_ERROR = ERR_SUCCESS,
        ERR_FAILED = 1,	// General failure (any message)
        ERR_PARAM = 2,	// Wrong Parameter  (any message)
        ERR_MEMORY = 3,	// Memory failure (any message)
        ERR_NEW = 4,	// Firmware-ErrorCode 0x0c (not handled messages only)
        ERR_TIMEOUT = 5,	// Firmware-ErrorCode 0x0b (not handled messages only)
        ERR_BUFOVER = 6,	// Firmware-ErrorCode 0x0e (not handled messages only)
        ERR_APPHANDLE = 7,	// Firmware-ErrorCode 0x07 (not handled messages only)
        ERR_APPLIMIT = 8,	// Firmware-ErrorCode 0x10 (not handled messages only)
        ERR_REGREJECT = 9,	// Firmware-ErrorCode 0x0d (not handled messages only)
        ERR_NAK = 10,	// Firmware-ErrorCode 0x09 (not handled messages only)
        ERR_CRC = 11,	// Firmware-ErrorCode 0x0a (not handled messages only)
        ERR_MSG = 100,	// Firmware-ErrorCode 0x08 (not handled messages only)
        ERR_MSGLEN = 101,	// Firmware-ErrorCode 0x11 (not handled messages only)

        /// <summary>
        /// Warnings are negative so a caller can test for errors with a value greater than zero.
        /// </summary>
        WARN_SENDREPEATED = -1,	// maybe the last message was not sent by you (special returnvalue for this app only)
        WARN_FIALREADYREG = -2,	// FI is already registered, this app seems to be registered too (special returnvalue for this app only)
        // MsgError
        ERR_FINOTREGISTERD = 200,	// source application did not register itself for this FI (special returnvalue for this app only)
        ERR_DEVNOTLISTENING = 201	// Did not receive a pulse from the device behind the FI (maybe you have to search for it and register it again)
    }
}
