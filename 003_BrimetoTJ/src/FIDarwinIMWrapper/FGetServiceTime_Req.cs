/*
 * Builds function request 191 carrying a date as four payload bytes: the year as two bytes from
 * BinConvert, then the month, then the day of the month.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FGetServiceTime_Req : SNPFIMsg
    {
        public FGetServiceTime_Req(UInt16 Year, Byte Month, Byte Date) : base(SNPFIMsg.EMsgType.FI_FUNCTION, 191)
        {
            AddSNPData(BinConvert.UInt16ToBytes(Year));

            Byte[] AddBytes = new Byte[1];

            AddBytes[0] = Month;

            AddSNPData(AddBytes);

            AddBytes[0] = Date;

            AddSNPData(AddBytes);
        }
    }
}
