/*
 * Fallback internal message read from a native pointer that prints its type and payload bytes in
 * hex.
 */
namespace SNPMasterMCPP
{
    public class SNPIntMsgGeneric : SNPIntMsg
    {
        public unsafe SNPIntMsgGeneric(CSNPMsg* pInMsg)
            : base(pInMsg)
        {
        }

        public override string ToString()
        {
            byte[] Payload = null;
            string PayloadStr = null;
            Payload = this.Payload;
            for (int i = 0; i < Payload.Length; i++)
            {
                PayloadStr = PayloadStr + Payload[i].ToString("x2") + ", ";
            }
            // {1,3} right-aligns to width 3: a named type such as REG prints as is, an unnamed
            // value 5 prints as "  5".
            string ret = string.Format("{0}, IntType {1,3}, Data {2}", base.ToString(), this.IntMsgType, PayloadStr);
            return ret;
        }
    }
}
