/*
 * Decodes a reply with the status at byte 0 and the next service date as year (bytes 1 and 2),
 * month (3) and day (4). The remaining run-time hours follow as a four-byte value.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FGetServiceTime_Res : SNPFIMsg
    {
        public FGetServiceTime_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get
            {
                return (FI_STATE)Payload[0];
            }
        }

        public UInt16 NextServiceYear
        {
            get
            {
                return BinConvert.BytesToUInt16(Payload, 1);
            }
        }

        public byte NextServiceMonth
        {
            get
            {
                return Payload[3];
            }
        }

        public byte NextServiceDate
        {
            get
            {
                return Payload[4];
            }
        }

        public UInt32 RunTimeHoursLeft
        {
            get
            {
                // Reads bytes 5 to 8, the last field, so the reply carries at least 9 payload
                // bytes.
                return BinConvert.BytesToUInt32(Payload, 5);
            }
        }
    }
}
