/*
 * Decodes a reply laid out as status (byte 0) and year (bytes 1 and 2, via BinConvert). One byte
 * each follows for month, day, hour, minute and second, at bytes 3 to 7. After the status byte,
 * the fields are in the same order that FSetTime_Req writes them.
 */
using System;
using SNPMasterMCPP;
using Brimeto.TJ.FIBaseWrapper;

namespace Brimeto.TJ.FIDarwinIMWrapper
{
    public class FGetTime_Res : SNPFIMsg
    {

        public FGetTime_Res(SNPFIMsg Msg) : base(Msg) { }

        public FI_STATE Status
        {
            get
            {
                return (FI_STATE)Payload[0];
            }
        }

        public UInt16 Year
        {
            get
            {
                return BinConvert.BytesToUInt16(Payload, 1);
            }
        }

        public byte Month
        {
            get
            {
                return Payload[3];
            }
        }

        public byte Day
        {
            get
            {
                return Payload[4];
            }
        }

        /// <summary>
        /// Hour, minute and second are the single bytes at 5, 6 and 7.
        /// </summary>
        public byte Hour
        {
            get
            {
                return Payload[5];
            }
        }

        public byte Minute
        {
            get
            {
                return Payload[6];
            }
        }

        public byte Second
        {
            get
            {
                return Payload[7];
            }
        }
    }
}
