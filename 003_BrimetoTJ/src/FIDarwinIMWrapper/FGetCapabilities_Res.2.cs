using System;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public partial class FGetCapabilities_Res
    {
        /// <summary>
        /// The flag words at offsets 63, 67 and 71; no bit of them has a name yet.
        /// </summary>
        [Flags]
        public enum EFunctionSupportFlags2 : int
        {
        }

        [Flags]
        public enum EFunctionSupportFlags3 : int
        {
        }

        [Flags]
        public enum EFunctionSupportFlags4 : int
        {
        }
    }
}
