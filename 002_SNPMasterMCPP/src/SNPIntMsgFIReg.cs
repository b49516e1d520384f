/*
 * Internal FI registration message read from a native pointer, printed with hex FIID, serial
 * number and string.
 */
namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgFIReg
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsgFIReg : SNPIntMsg
    {
        public unsafe SNPIntMsgFIReg(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            string ret = string.Format("{0}, FIReg(FIID {1}, SerNum {2}, StrLen {3}, Str {4})", base.ToString(), this.FIID.ToString("x2"), this.SerNum, this.StrLen, this.Str);
            return ret;
        }
    }
}
