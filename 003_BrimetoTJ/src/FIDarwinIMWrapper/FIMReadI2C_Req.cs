/*
 * Builds function request 300 whose one-byte payload is the Slave value given to the constructor.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FIMReadI2C_Req : SNPFIMsg
    {
        public FIMReadI2C_Req(Byte Slave) : base(SNPFIMsg.EMsgType.FI_FUNCTION, 300)
        {
            Byte[] AddBytes = new Byte[1];

            AddBytes[0] = Slave;

            AddSNPData(AddBytes);
        }
    }
}
