using System;
using SNPMasterMCPP;
using FIWrapper;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIAngle
{
    /// <summary>
    /// Adds no members of its own; both constructors pass every argument unchanged to FIWrapper and
    /// register the wrapper, as FIDarwinBase does.
    /// </summary>
    public class FIAngle : FIWrapper.FIWrapper
    {
        public FIAngle(Byte FIID, Byte FIIDDrv) : base(FIID, FIIDDrv)
        {
            RegisterDerivedFI(this);
        }

        public FIAngle(Byte FIID, Byte FIIDDrv, UInt32 deviceId, OnStatusChange onStatusChange)
            : base(FIID, FIIDDrv, deviceId, onStatusChange)
        {
            RegisterDerivedFI(this);
        }

     
   }
}
