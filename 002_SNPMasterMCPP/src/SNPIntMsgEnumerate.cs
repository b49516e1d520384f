/*
 * Three internal message types: enumerate and net query requests, and a net query response. The
 * two requests can be built from a sender byte alone, with addressee 0 and the matching
 * IntMsgType, or read from a native pointer. The response is only read from a pointer, and every
 * ToString appends a tag to the base text.
 */
namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgEnumerate
    // -----------------------------------------------------------------------------
    public class SNPIntMsgEnumerate : SNPIntMsg
    {
        public unsafe SNPIntMsgEnumerate(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        /// <summary>
        /// No initializer is written, so the parameterless base constructor runs implicitly, the
        /// same call SNPIntMsgNetQuery writes out as : base().
        /// </summary>
        public SNPIntMsgEnumerate(byte FISender)
        {
            this.FIAddressee = 0;
            this.FISender = FISender;
            this.IntMsgType = EIntMsgType.ENUMERATE_FI;
        }

        public override string ToString()
        {
            string ret = string.Format("{0}, Enumerate()", base.ToString());
            return ret;
        }
    }

    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgNetQuery
    // -----------------------------------------------------------------------------
    public class SNPIntMsgNetQuery : SNPIntMsg
    {
        public unsafe SNPIntMsgNetQuery(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public SNPIntMsgNetQuery(byte FISender)
            : base()
        {
            this.FIAddressee = 0;
            this.FISender = FISender;
            this.IntMsgType = EIntMsgType.NETQUERY;
        }

        public override string ToString()
        {
            string ret = string.Format("{0}, NetQuery()", base.ToString());
            return ret;
        }
    }

    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgNetQueryResp
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsgNetQueryResp : SNPIntMsg
    {
        public unsafe SNPIntMsgNetQueryResp(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            // Prints the four response fields after the base text, with StrLen next to Str so the
            // two can be checked against each other in a trace.
            string ret = string.Format("{0}, NetQueryResp(NetID {1}, SerNum {2}, StrLen {3}, Str {4})", base.ToString(), this.NetID, this.SerNum, this.StrLen, this.Str);
            return ret;
        }
    }
}
