/*
 * Internal FI init message and its acknowledgement, each read from a native pointer and printed
 * with the FI ID as two hex digits.
 */
namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgFIInit
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsgFIInit : SNPIntMsg
    {
        public unsafe SNPIntMsgFIInit(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            // x2 pads to two lowercase digits: FIID 5 prints 05 and 0xAB prints ab.
            string ret = string.Format("{0}, FIInit(FIID {1}, SerNum {2})", base.ToString(), this.FIID.ToString("x2"), this.SerNum);
            return ret;
        }
    }

    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgFIInitACK
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsgFIInitACK : SNPIntMsg
    {
        public unsafe SNPIntMsgFIInitACK(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            // The acknowledgement adds FIStatus ahead of the same FIID and SerNum fields.
            string ret = string.Format("{0}, FIInitACK(FIStatus {1}, FIID {2}, SerNum {3})", base.ToString(), this.FIStatus, this.FIID.ToString("x2"), this.SerNum);
            return ret;
        }
    }
}
