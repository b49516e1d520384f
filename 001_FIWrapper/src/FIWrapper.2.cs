using SNPMasterMCPP;
using System;

namespace FIWrapper
{
    /// <summary>
    /// Represents the current state of the field interface.
    /// Intended to work like bit flags, where the status is INIT, REG, or both.
    /// </summary>
    [Flags]
    public enum EFIStatus : ushort
    {
        /// <summary>
        /// Zero means neither flag is set, so test with HasFlag or a mask, since HasFlag(NONE) is
        /// always true.
        /// </summary>
        NONE = 0x0000,   // Field interface is inoperative
        FIReg = 0x0001,  // Field interface is registered
        /// <summary>
        /// Values are distinct bits, so FIReg | FIInit gives 0x0003 for both states.
        /// </summary>
        FIInit = 0x0002,  // Field interface is initialized
        READY = FIReg | FIInit  // Field interface is registered and initialized
    }

    //Define the events that can be registered on a FIWrapper
    public delegate void OnUnassignedFI(FIEntry Entry);
    public delegate void OnUnexpectedEvent(object sender, SNPFIMsg EvMsg);
    public delegate void OnUnexpectedResponse(object sender, SNPFIMsg EvMsg);
    public delegate void OnStatusChange(object sender, EFIStatus FIStatus);
    public delegate void OnInternalSNPMsg(object sender, SNPIntMsg IntMsg);
}
