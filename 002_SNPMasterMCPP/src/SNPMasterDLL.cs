/*
 * Log filter flags and an exception type that carries an EErrCode beside its message.
 */
using System;

namespace SNPMasterMCPP
{
    #region Logfilter enumeration
    // -----------------------------------------------------------------------------
    // Enums for C# API
    // -----------------------------------------------------------------------------
    [Flags]
    public enum ELogFilter
    {
        SNPMasterDLL_MAIN = 0x0001,
        SNPMasterDLL_INTERNAL = 0x0002,
        /// <summary>
        /// Equals 0x0003, so UDS_MEMORY and FIWrapper_MAIN have to be added separately.
        /// </summary>
        SNP_LOG_ALL_REL = SNPMasterDLL_MAIN | SNPMasterDLL_INTERNAL,
        UDS_MEMORY = 0x0004,

        FIWrapper_MAIN = 0x1000
    }
    #endregion

    // -----------------------------------------------------------------------------
    // Supplementary Classes
    // -----------------------------------------------------------------------------
    public class SNPException : Exception
    {
        private EErrCode _ErrCode;

        public SNPException(string str, EErrCode ErrCode)
            : base(str)
        {
            this._ErrCode = ErrCode;
        }

        /// <summary>
        /// Leaves _ErrCode at its default of 0, which ErrCode reports as ERR_SUCCESS.
        /// </summary>
        public SNPException()
            : base()
        {
        }

        public EErrCode ErrCode
        {
            get
            {
                return this._ErrCode;
            }
        }
    }
}
