/*
 * Registration acknowledgement, unregistration and unregistration acknowledgement messages, each
 * read only from a native pointer. Their ToString texts share one layout: base text, a tag, then
 * the fields, FIID in hex.
 */
namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgFIRegACK
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsgFIRegACK : SNPIntMsg
    {
        public unsafe SNPIntMsgFIRegACK(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            // FIStatus is printed as given, while FIID is padded to two hex digits, so 0x0C prints
            // as 0c.
            string ret = string.Format("{0}, FIRegACK(FIStatus {1}, FIID {2}, SerNum {3})", base.ToString(), this.FIStatus, this.FIID.ToString("x2"), this.SerNum);
            return ret;
        }
    }

    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgFIUnReg
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsgFIUnReg : SNPIntMsg
    {
        public unsafe SNPIntMsgFIUnReg(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            // Prints no status field, unlike the two acknowledgements around it.
            string ret = string.Format("{0}, FIUnReg(FIID {1}, SerNum {2})", base.ToString(), this.FIID.ToString("x2"), this.SerNum);
            return ret;
        }
    }

    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgFIUnRegACK
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsgFIUnRegACK : SNPIntMsg
    {
        public unsafe SNPIntMsgFIUnRegACK(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            // Same layout as FIRegACK, so the two answers line up in a log.
            string ret = string.Format("{0}, FIUnRegACK(FIStatus {1}, FIID {2}, SerNum {3})", base.ToString(), this.FIStatus, this.FIID.ToString("x2"), this.SerNum);
            return ret;
        }
    }
}
