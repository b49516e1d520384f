/*
 * Checks which message class a raw SNP frame turns into and how that class prints its header and
 * fields, and separately checks that Centroid keeps each reading in its entries. Make fills a
 * CSNPMsg struct with fixed addressee, sender and device id and the given protocol flags and data,
 * then passes its address to Module1.dm. With protocol flags 0x08 the first data byte picks an
 * internal message type, while flags 0 give a generic FI message.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Brimeto.TJ.FIDarwinTrackerWrapper;
using SNPMasterMCPP;
using Xunit;

namespace Brimeto.Tests
{
    public class SNPMessageTests
    {
        /// <summary>
        /// The struct lives on the stack and is passed by address. Data must fit the struct's fixed
        /// Data buffer, because Marshal.Copy writes Data.Length bytes through the pointer.
        /// </summary>
        static unsafe SNPMsg Make(byte ProtFlags, params byte[] Data)
        {
            CSNPMsg m = new CSNPMsg();
            m.FIAddressee = 1;
            m.FISender = 0x0a;
            m.ProtFlags = ProtFlags;
            m.DevID = 9;
            m.DataLen = (ushort)Data.Length;
            Marshal.Copy(Data, 0, (IntPtr)m.Data, Data.Length);
            return Module1.dm(&m);
        }

        [Fact]
        public void EachMessageClassIsMadeAndPrintsItsFields()
        {
            // type, FIID, SerNum, FIStatus, NetID, Event, StrLen, Str
            Func<SNPIntMsg.EIntMsgType, SNPMsg> intMsg = t => Make(0x08, (byte)t, 0x0a, 4, 3, 2, 1, 3, 7, 2, 3, (byte)'a', (byte)'b', (byte)'c');
            // The fixed header fields from Make appear in every printed message: addressee 1 as
            // "01", sender 0x0a as "0a", and device id 9.
            string head = "FIA 01, FIS 0a, DevID 9, ";
            // SerNum 16909060 is 0x01020304, read little-endian from the bytes 4, 3, 2, 1. Event
            // byte 2 prints as INIT.
            var expected = new[]
            {
                Tuple.Create(SNPIntMsg.EIntMsgType.REG, typeof(SNPIntMsgFIReg), "FIReg(FIID 0a, SerNum 16909060, StrLen 3, Str abc)"),
                Tuple.Create(SNPIntMsg.EIntMsgType.REG_ACK, typeof(SNPIntMsgFIRegACK), "FIRegACK(FIStatus 3, FIID 0a, SerNum 16909060)"),
                Tuple.Create(SNPIntMsg.EIntMsgType.UNREG, typeof(SNPIntMsgFIUnReg), "FIUnReg(FIID 0a, SerNum 16909060)"),
                Tuple.Create(SNPIntMsg.EIntMsgType.UNREG_ACK, typeof(SNPIntMsgFIUnRegACK), "FIUnRegACK(FIStatus 3, FIID 0a, SerNum 16909060)"),
                Tuple.Create(SNPIntMsg.EIntMsgType.NETEVENT, typeof(SNPIntMsgNetEvent), "NetEvent(Event INIT, FIID 0a, SerNum 16909060, StrLen 3, Str abc)"),
                Tuple.Create(SNPIntMsg.EIntMsgType.ENUMERATE_FI, typeof(SNPIntMsgEnumerate), "Enumerate()"),
                Tuple.Create(SNPIntMsg.EIntMsgType.NETQUERY, typeof(SNPIntMsgNetQuery), "NetQuery()"),
                Tuple.Create(SNPIntMsg.EIntMsgType.NETQUERY_RES, typeof(SNPIntMsgNetQueryResp), "NetQueryResp(NetID 7, SerNum 16909060, StrLen 3, Str abc)"),
                Tuple.Create(SNPIntMsg.EIntMsgType.INITIALIZED, typeof(SNPIntMsgFIInit), "FIInit(FIID 0a, SerNum 16909060)"),
                Tuple.Create(SNPIntMsg.EIntMsgType.INITIALIZED_RES, typeof(SNPIntMsgFIInitACK), "FIInitACK(FIStatus 3, FIID 0a, SerNum 16909060)"),
            };
            // Each type byte must give its own subclass and print the text above after the header.
            // Wrapping the message in SNPIntMsg must read the same type back.
            foreach (var e in expected)
            {
                SNPMsg msg = intMsg(e.Item1);
                Assert.IsType(e.Item2, msg);
                Assert.Equal(head + e.Item3, msg.ToString());
                Assert.Equal(e.Item1, new SNPIntMsg(msg).IntMsgType);
            }
            // A type byte of 5 gives the generic form, which prints the type and then each
            // remaining data byte in hex followed by ", ".
            Assert.Equal(head + "IntType   5, Data 0a, ", Make(0x08, 5, 0x0a).ToString());

            // With flags 0 the first two data bytes give function id 42 and the RES type. The
            // remaining bytes 0x10 and 0xff are printed in hex as data.
            SNPFIMsg fiMsg = Assert.IsType<SNPFIMsgGeneric>(Make(0, 0x2a, 0x80, 0x10, 0xff));
            Assert.Equal(SNPFIMsg.EMsgType.RES, fiMsg.MsgType);
            Assert.Equal(42, fiMsg.FunctID);
            Assert.Equal(head + "MsgType RES, FunctID 42, Data 10, ff, ", fiMsg.ToString());

            // An enumerate message built directly has the same protocol flags, 0x08, that Make
            // uses for internal messages.
            SNPIntMsgEnumerate enumerate = new SNPIntMsgEnumerate(5);
            Assert.Equal(SNPIntMsg.EIntMsgType.ENUMERATE_FI, enumerate.IntMsgType);
            Assert.Equal(0x08, enumerate.ProtFlags);
        }

        [Fact]
        public void CentroidRecordsItsReadingsInItsEntries()
        {
            Centroid centroid = new Centroid();
            centroid.Initialise();
            // The arguments go to Quantity, Luminance, Radius, x, y, X, Y and D in that order.
            centroid.Add(5, 100, 1.5, 2, 3, 0.25, 0.5, 0.75);
            // A reading with quantity 0 adds no value to any of the entries checked below, and D
            // counts it as invalid.
            centroid.Add(0, 7, 9, 9, 9, 9, 9, 9);
            Assert.Equal(new[] { 5.0 }, centroid.Quantity.Values);
            Assert.Equal(new[] { 100.0 }, centroid.Luminance.Values);
            Assert.Equal(new[] { 1.5 }, centroid.Radius.Values);
            Assert.Equal(new[] { 2.0, 3.0, 0.25, 0.5, 0.75 }, new[] { centroid.x, centroid.y, centroid.X, centroid.Y, centroid.D }.Select(e => e.Values.Single()));
            Assert.Equal(1, centroid.D.InvalidCount);

            // Initialise clears both the values and the invalid count, so a reused Centroid starts
            // empty.
            centroid.Initialise();
            Assert.Empty(centroid.Quantity.Values);
            Assert.Equal(0, centroid.Quantity.InvalidCount);
        }
    }
}
