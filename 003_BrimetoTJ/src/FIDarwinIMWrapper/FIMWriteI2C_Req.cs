/*
 * Builds function request 301 whose two-byte payload is the Slave byte followed by the Value byte,
 * appended in that order.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FIMWriteI2C_Req : SNPFIMsg
    {
        public FIMWriteI2C_Req(Byte Slave, Byte Value) : base(SNPFIMsg.EMsgType.FI_FUNCTION, 301)
        {
            //Write a value
            Byte[] AddBytes = new Byte[1];

            AddBytes[0] = Slave;
            AddSNPData(AddBytes);

            AddBytes[0] = Value;
            AddSNPData(AddBytes);
        }
    }
}
