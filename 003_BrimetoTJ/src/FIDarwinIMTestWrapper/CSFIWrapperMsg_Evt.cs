/*
 * Typed views over the byte payload of SNP messages. One battery-data event decodes its fields
 * into display strings, one coarse-tilt request builds its payload from two bytes, and a response
 * and a coarse-tilt event read their fields back. The event and response classes take a received
 * SNPFIMsg through their base constructor. Their getters read Payload at fixed offsets on every
 * call and cache nothing. In every message that is read, byte 0 holds an FI_STATE status. Fields
 * inside a message do not depend on one another, so the getters can be called in any order.
 */
using System;
using System.Text;

namespace Brimeto.TJ.FIDarwinIMTestWrapper
{
    /// <summary>
    /// Fields sit at fixed offsets up to byte 93. A payload shorter than a field's offset makes the
    /// direct index reads for that field throw. Multi-byte fields are read through BinConvert.
    /// </summary>
    public class IntBatteryData_Evt : SNPMasterMCPP.SNPFIMsg
    {
        public IntBatteryData_Evt(SNPMasterMCPP.SNPFIMsg Msg)
            : base(Msg)
        { }


        public FIBaseWrapper.FI_STATE Status
        {
            get { return (FIBaseWrapper.FI_STATE)Payload[0]; }
        }
        public string RCAlarm
        {
            get { return String.Format("{0}", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 1)); }
        }
        public string RTAlarm
        {
            get { return String.Format("{0}", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 3)); }
        }
        public string BatMode
        {
            get { return String.Format("{0:X}", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 5)); }
        }

        public string CelTemp
        {
            // The raw value is divided by 10.0 and formatted with one decimal. For example, a raw
            // 2981 becomes "298.1 °K", with the current culture's separators.
            get { return String.Format("{0:N1} °K", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 7) / 10.0); }
        }
        public string Voltage
        {//mV Unit
            get { return String.Format("{0} mV", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 9)); }
        }
        public string Current
        {// mA Unit
            // This read is signed, unlike the unsigned fields around it, so raw values above 32767
            // print as negative currents. AvCrrnt below reads the same way.
            get { return String.Format("{0} mA", FIBaseWrapper.BinConvert.BytesToInt16(Payload, 11)); }
        }
        public string AvCrrnt
        {// mA Unit
            get { return String.Format("{0} mA", FIBaseWrapper.BinConvert.BytesToInt16(Payload, 13)); }
        }

        public string MxError
        {
            get { return String.Format("{0} %", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 15)); }
        }

        public string RCharge
        {// %
            get { return String.Format("{0} %", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 17)); }
        }

        public string ACharge
        {
            get { return String.Format("{0} %", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 19)); }
        }
        public string RemainC
        {
            get { return String.Format("{0} mAh", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 21)); }
        }
        public string FullChC
        {
            get { return String.Format("{0} mAh", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 23)); }
        }
        public string RTEmpty
        {
            get { return String.Format("{0} min", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 25)); }
        }
        public string ATEmpty
        {
            get { return String.Format("{0} min", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 27)); }
        }
        public string BStatus
        {
            // Joins the 16-bit value at bytes 29–30 with single bytes 31 and 32. The first two
            // print as hex with no prefix, so 64 shows as "40".
            get { return String.Format("Alarm Bits:{0:X}, Status Bits:{1:X}, Error Code:{2}", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 29), Payload[31], Payload[32]); }
        }
        public string CyCount
        {
            get { return String.Format("{0}", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 33)); }
        }
        public string DesignC
        {// mAh
            get { return String.Format("{0} mAh", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 35)); }
        }
        public string DesignV
        {// mV
            get { return String.Format("{0} mV", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 37)); }
        }

        public string SpcInfo
        {
            get { return String.Format("{0:X}", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 39)); }
        }

        public string ManDate
        {
            // Two single bytes and then the 16-bit value at 43, joined by dots. Bytes 3 and 7 with
            // a value of 100 give "3.7.100".
            get { return String.Format("{0}.{1}.{2}", Payload[41], Payload[42], FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 43)); }
        }

        public string SerNmbr
        {
            get { return String.Format("{0}", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 45)); }
        }

        public string ManName
        {
            get
            {
                // Byte 47 is a length count and the text starts at 48. The loop stops at that
                // count or at the first 0x00 byte, whichever comes first. With a count of 5 and
                // bytes 'A','B',0, the result is "AB".
                int i = 0;
                for (; ((i < Payload[47]) && (Payload[48 + i] != 0x00)); i++);
                return Encoding.ASCII.GetString(Payload, 48, i);
            }
        }
        public string DevName
        {
            get
            {
                // Same scan as ManName: the count is in byte 60 and the text starts at 61.
                int i = 0;
                for (; ((i < Payload[60]) && (Payload[61 + i] != 0x00)); i++);
                return Encoding.ASCII.GetString(Payload, 61, i);
            }
        }
        public string DevChem
        {
            get
            {
                // Same scan again: the count is in byte 69 and the text starts at 70.
                int i = 0;
                for (; ((i < Payload[69]) && (Payload[70 + i] != 0x00)); i++);
                return Encoding.ASCII.GetString(Payload, 70, i);
            }
        }
        public string ManData
        {
            // Five single bytes at 77–81 and a 16-bit value at 82, each printed in decimal under
            // its label.
            get { return String.Format("CM:{0}, DF:{1}, SD:{2}, BL:{3}, NF:{4}, TV:{5}", Payload[77], Payload[78], Payload[79], Payload[80], Payload[81], FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 82)); }
        }
        public string PStatus
        {
            get { return String.Format("Status:{0:X}", Payload[84]); }
        }
        public string PConfig
        {
            get { return String.Format("Configuration:{0:X}", Payload[85]); }
        }
        /// <summary>
        /// The cell offsets run in reverse of the names: VCell4 is at 86 and VCell1 is at 92.
        /// </summary>
        public string VCell4
        {
            get { return String.Format("{0} mV", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 86)); }
        }
        public string VCell3
        {
            get { return String.Format("{0} mV", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 88)); }
        }
        public string VCell2
        {
            get { return String.Format("{0} mV", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 90)); }
        }
        public string VCell1
        {
            get { return String.Format("{0} mV", FIBaseWrapper.BinConvert.BytesToUInt16(Payload, 92)); }
        }            
    }

    /// <summary>
    /// Outgoing request whose payload is only the bytes added in its constructor.
    /// </summary>
    public class FGetCoarseTiltData_Req : SNPMasterMCPP.SNPFIMsg
    {
        public enum CTEVENTMODE : byte
        {
            T_CTEV_SINGLE_SHOT = 0x00,
            T_CTEV_REPEAT_MODE = 0x01
        };

        /// <summary>
        /// The base call passes the fixed type 0x4000 and the value 216 as given. CTEventTime is
        /// passed through as a raw byte, unchanged.
        /// </summary>
        public FGetCoarseTiltData_Req(CTEVENTMODE CTEventMode, byte CTEventTime) 
            : base((SNPMasterMCPP.SNPFIMsg.EMsgType)0x4000, 216)
        {
            // Each AddSNPData call appends one single-byte array, so the mode byte must come
            // before the time byte. Swapping the two calls would swap their positions in the
            // payload.
            byte[] d1 = new byte[1]; d1[0] = (byte)CTEventMode;
            AddSNPData(d1);
            byte[] d2 = new byte[1]; d2[0] = CTEventTime;
            AddSNPData(d2);
        }
    }

    public class FGetCoarseTiltData_Res : SNPMasterMCPP.SNPFIMsg
    {
        /// <summary>
        /// Exposes only the status byte of the reply.
        /// </summary>
        public FGetCoarseTiltData_Res(SNPMasterMCPP.SNPFIMsg Msg)
            : base(Msg)
        { }

        public FIBaseWrapper.FI_STATE Status
        {
            get { return (FIBaseWrapper.FI_STATE)Payload[0]; }
        }

    }


    public class CoarseTiltData_Evt : SNPMasterMCPP.SNPFIMsg
    {
        public CoarseTiltData_Evt(SNPMasterMCPP.SNPFIMsg Msg)
            : base(Msg)
        { }

        public FIBaseWrapper.FI_STATE Status
        {
            get { return (FIBaseWrapper.FI_STATE)Payload[0]; }
        }

        /// <summary>
        /// Four signed 32-bit values at offsets 1, 5, 9 and 13, so the payload needs 17 bytes.
        /// Unlike the battery event, they are returned as plain ints with no unit scaling or string
        /// formatting.
        /// </summary>
        public int AccX
        {
            get { return FIBaseWrapper.BinConvert.BytesToInt32(Payload, 1); }
        }
        public int AccY
        {
            get { return FIBaseWrapper.BinConvert.BytesToInt32(Payload, 5); }
        }
        public int CTiltX
        {
            get { return FIBaseWrapper.BinConvert.BytesToInt32(Payload, 9); }
        }
        public int CTiltY
        {
            get { return FIBaseWrapper.BinConvert.BytesToInt32(Payload, 13); }
        }

    }

}
