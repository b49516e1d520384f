/*
 * Builds function request 216 with a seven-byte payload: the year as two bytes, then month, day,
 * hour, minute and second.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FSetTime_Req : SNPFIMsg
    {
        public FSetTime_Req(UInt16 Year, Byte Month, Byte Day, Byte Hour, Byte Minute, Byte Second)
            : base(SNPFIMsg.EMsgType.FI_FUNCTION, 216)
        {

            AddSNPData(BinConvert.UInt16ToBytes(Year));

            // The five one-byte fields go into one array and are appended in a single AddSNPData
            // call. Their order in the array sets their order on the wire.
            byte[] AddBytes = new byte[5];

            AddBytes[0] = Month;

            AddBytes[1] = Day;

            AddBytes[2] = Hour;

            AddBytes[3] = Minute;

            AddBytes[4] = Second;

            AddSNPData(AddBytes);
        }
    }
}
