/*
 * Internal network event message with a four-value event code, built from a native pointer or from
 * another internal message.
 */
namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // C# Counterpart of CSNPIntMsgNetEvent
    // -----------------------------------------------------------------------------
    public partial class SNPIntMsgNetEvent : SNPIntMsg
    {
        /// <summary>
        /// No values are written, so the members are 0 to 3 in declaration order: REG 0, UNREG 1,
        /// INIT 2, REJECT 3.
        /// </summary>
        public enum EEvent : byte
        {
            REG,
            UNREG,
            INIT,
            REJECT
        }
        /// <summary>
        /// Goes through the SNPIntMsg copy constructor, which also copies IntMsgType.
        /// </summary>
        public SNPIntMsgNetEvent(SNPIntMsg pInMsg) : base(pInMsg)
        {
        }

        public unsafe SNPIntMsgNetEvent(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            string ret = string.Format("{0}, NetEvent(Event {1}, FIID {2}, SerNum {3}, StrLen {4}, Str {5})", base.ToString(), this.Event, this.FIID.ToString("x2"), this.SerNum, this.StrLen, this.Str);
            return ret;
        }
    }
}
