/*
 * Checks the FI wrappers against the simulated instrument through SNPMaster. The tests cover
 * opening and reopening, driver registration, wrappers following FIs as units come and go, request
 * and event routing, failures surfacing as SNPException codes, internal messages, radio settings
 * and the wrapper log. Each test builds its instrument through Connection. Tests run one at a time
 * because SNPMaster, the wrapper registry and its events are static.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.TJ.FIAngle;
using Brimeto.TJ.FIBaseWrapper;
using FIWrapper;
using SNPMasterMCPP;
using Xunit;

namespace Brimeto.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void OpenRegisterUnregisterCloseAndOpenAgain()
        {
            using (Connection c = new Connection(Connection.NewUnit(10)))
            {
                // Register, unregister and GetFI each return only after their posted notification
                // arrives, so ERR_NO_ERROR here means the driver thread delivered a success code.
                Assert.Equal(EErrCode.ERR_NO_ERROR, c.Wrapper.RegisterAsFIDrv());
                Assert.Equal(EErrCode.ERR_NO_ERROR, c.Wrapper.UnregisterAsFIDrv());
                Assert.Equal(EErrCode.ERR_NO_ERROR, c.Wrapper.GetFI(false));
                Assert.Equal(EErrCode.ERR_NO_ERROR, c.Wrapper.Close());
                // After Close and DestroyAllWrapper a new wrapper must be able to open again on
                // the same instrument and reach READY.
                FIWrapper.FIWrapper.DestroyAllWrapper();

                FIDarwinBase again = new FIDarwinBase(10, 1);
                Assert.Equal(EErrCode.ERR_NO_ERROR, again.Open(EDrvType.USB, false, 0, EDrvParam.USB_NONE, 0));
                Connection.WaitFor(() => again.FIStatus == EFIStatus.READY);
                // DrvReg finds FI 10 in the instrument and posts REGSUCCESS. For FI 99 it posts
                // REGFAILED, which the wrapper turns into ERR_REGREJECT.
                Assert.Equal(EErrCode.ERR_NO_ERROR, again.RegisterAsFIDrv());
                // A driver for an FI the instrument lacks is refused
                Assert.Equal(EErrCode.ERR_REGREJECT, new FIDarwinBase(99, 1).RegisterAsFIDrv());
            }
        }

        [Fact]
        public void WrappersFollowTheirFIsAndUnwantedFIsAreReported()
        {
            // Both units are added only after the wrapper and handler exist, so their arrival is
            // observed rather than missed.
            Unit angle = Connection.NewUnit(20), other = Connection.NewUnit(30);
            using (Connection c = new Connection(Connection.NewUnit(10)))
            {
                // a wrapper made after its FI is there is READY at once
                Assert.Equal(EFIStatus.READY, new FIDarwinBase(10, 2).FIStatus);
                ConcurrentQueue<EFIStatus> states = new ConcurrentQueue<EFIStatus>();
                // FIAngle records every status change of FI 20. FI 30 gets no wrapper, so only its
                // arrival should raise OnUnassignedFI.
                FIAngle wrapper = new FIAngle(20, 1, uint.MaxValue, (s, status) => states.Enqueue(status));
                ConcurrentQueue<byte> unassigned = new ConcurrentQueue<byte>();
                OnUnassignedFI handler = e => unassigned.Enqueue(e.btFIID);
                // OnUnassignedFI is static, so the handler is removed in finally or it would keep
                // receiving events in later tests.
                FIWrapper.FIWrapper.OnUnassignedFI += handler;
                try
                {
                    c.Instrument.Add(angle);
                    c.Instrument.Add(other);
                    Connection.WaitFor(() => states.Contains(EFIStatus.READY) && unassigned.Contains((byte)30));
                    Assert.DoesNotContain((byte)20, unassigned);
                    // Exactly one wrapper exists for FI 20, the FIAngle. FI 99 was never wrapped
                    // here and has none.
                    Assert.Single(FIWrapper.FIWrapper.EnumerateFIInstances(20));
                    Assert.Empty(FIWrapper.FIWrapper.EnumerateFIInstances(99));

                    // Removing the unit must drop the wrapper's status back to NONE.
                    c.Instrument.Remove(angle);
                    Connection.WaitFor(() => states.Contains(EFIStatus.NONE));
                    Assert.Equal(EFIStatus.NONE, wrapper.FIStatus);
                }
                finally
                {
                    FIWrapper.FIWrapper.OnUnassignedFI -= handler;
                }
            }
        }

        [Fact]
        public void RequestsGetTheirResponsesAndFailuresThrowTheirErrorCode()
        {
            Unit silent = Connection.NewUnit(20);
            // A silent unit never answers, which gives the timeout case below.
            silent.Silent = true;
            using (Connection c = new Connection(Connection.NewUnit(10), silent))
            {
                // Each ReqRes overload, with default or explicit timeouts, must return the
                // response carrying the request's FunctID.
                Assert.Equal((ushort)ENU_OPCODES.FSelfTest, c.Wrapper.ReqRes(new FSelfTest_Req(1)).FunctID);
                Assert.Equal(FI_STATE.OK, new FSelfTest_Res(c.Wrapper.ReqRes(new FSelfTest_Req(1), 500)).Status);
                SNPFIMsg res = c.Wrapper.ReqRes(new FEnableIdleHeartbeat_Req(1), 500, 500);
                Assert.Equal(SNPFIMsg.EMsgType.RES, res.MsgType);
                Assert.Equal((ushort)ENU_OPCODES.FEnableIdleHeartbeat, res.FunctID);
                Assert.Equal(FI_STATE.OK, new FSelfTest_Res(c.Wrapper.ReqRes_Special(new FSelfTest_Req(2), new FSelfTest_Req(0), 500, 500)).Status);
                // SendReq does not wait, so its response arrives later with no waiter for it.
                c.Wrapper.SendReq(new FSelfTest_Req(3));

                // FI 99 is not in the instrument, so SNPMaster.Send returns ERR_DEVNOTLISTENING
                // before posting anything. ReqRes and SendReq both throw that code.
                SNPException sendFailure = Assert.Throws<SNPException>(() => new FIDarwinBase(99, 1).ReqRes(new FSelfTest_Req(1)));
                Assert.Equal(EErrCode.ERR_DEVNOTLISTENING, sendFailure.ErrCode);
                Assert.Equal(EErrCode.ERR_DEVNOTLISTENING, Assert.Throws<SNPException>(() => new FIDarwinBase(99, 1).SendReq(new FSelfTest_Req(1))).ErrCode);
                // FI 20 exists, so the send succeeds, but the silent unit never answers and the
                // 200 ms wait ends in ERR_TIMEOUT.
                SNPException timeout = Assert.Throws<SNPException>(() => new FIDarwinBase(20, 1).ReqRes(new FSelfTest_Req(1), 200));
                Assert.Equal(EErrCode.ERR_TIMEOUT, timeout.ErrCode);
            }
        }

        [Fact]
        public void EventsReachTheirWaitersOrTheWrappersOfTheirFI()
        {
            Unit unit = Connection.NewUnit(10);
            using (Connection c = new Connection(unit))
            {
                SNPFIMsg res = null, evt = null;
                // One call gets both the store response and event 93. Both carry VarID 200, and
                // the unit keeps the stored bytes under that ID.
                c.Wrapper.ReqResEvt(new FStoreVariable_Req(200, new byte[] { 7, 8 }), 500, 500, ref res, 93, 500, ref evt);
                FStoreVariable_Res stored = new FStoreVariable_Res(res);
                Assert.Equal(FI_STATE.OK, stored.Status);
                Assert.Equal(200, stored.VarID);
                StoreVariable_Evt storedEvt = new StoreVariable_Evt(evt);
                Assert.Equal(SNPFIMsg.EMsgType.EVT, evt.MsgType);
                Assert.Equal(200, storedEvt.VarID);
                Assert.Equal(new byte[] { 7, 8 }, unit.Variables[200]);

                // Reset so values left from the first call cannot satisfy the next asserts.
                res = evt = null;
                c.Wrapper.ReqResEvt_Special(new FStoreVariable_Req(201, new byte[] { 1 }), 500, 500, new FStoreVariable_Req(0, new byte[0]), ref res, 93, 500, ref evt);
                Assert.Equal(201, new StoreVariable_Evt(evt).VarID);

                // The event is posted to the driver thread 200 ms later, so WaitForEvt is already
                // waiting when it comes. It must return payload 5 within its 1000 ms.
                SNPMaster.Post(() => unit.SendEvent(300, 5), 200);
                Assert.Equal(new byte[] { 5 }, c.Wrapper.WaitForEvt(300, 1000).Payload);

                // An event nobody waits for and the response to a fire-and-forget SendReq must
                // both reach the wrapper's unexpected-message events.
                ConcurrentQueue<SNPFIMsg> events = new ConcurrentQueue<SNPFIMsg>(), responses = new ConcurrentQueue<SNPFIMsg>();
                c.Wrapper.OnUnexpectedEvent += (s, m) => events.Enqueue(m);
                c.Wrapper.OnUnexpectedResponse += (s, m) => responses.Enqueue(m);
                unit.SendEvent(301);
                c.Wrapper.SendReq(new FSelfTest_Req(1));
                Connection.WaitFor(() => events.Any(m => m.FunctID == 301) && responses.Any(m => m.FunctID == (ushort)ENU_OPCODES.FSelfTest));
            }
        }

        [Fact]
        public void AFailedReqResEvtLeavesNoWaiterForItsEvent()
        {
            Unit unit = Connection.NewUnit(10);
            // The silent unit makes both ReqResEvt calls fail before event 302 can arrive.
            unit.Silent = true;
            using (Connection c = new Connection(Connection.NewUnit(12), unit))
            {
                FIDarwinBase wrapper = new FIDarwinBase(10, 1);
                SNPFIMsg res = null, evt = null;
                Assert.Throws<SNPException>(() => wrapper.ReqResEvt(new FSelfTest_Req(1), 500, 100, ref res, 302, 500, ref evt));
                Assert.Throws<SNPException>(() => wrapper.ReqResEvt_Special(new FSelfTest_Req(1), 500, 100, new FSelfTest_Req(1), ref res, 302, 500, ref evt));
                // Had a failed call left a waiter for event 302, that waiter would swallow this
                // event and OnUnexpectedEvent would never see it.
                ConcurrentQueue<SNPFIMsg> events = new ConcurrentQueue<SNPFIMsg>();
                wrapper.OnUnexpectedEvent += (s, m) => events.Enqueue(m);
                unit.SendEvent(302);
                Connection.WaitFor(() => events.Any(m => m.FunctID == 302));
            }
        }

        [Fact]
        public void InternalMessagesReachTheWrappersWithTheirType()
        {
            using (Connection c = new Connection(Connection.NewUnit(10)))
            {
                ConcurrentQueue<SNPIntMsg> received = new ConcurrentQueue<SNPIntMsg>();
                c.Wrapper.OnInternalSNPMsg += (s, m) => received.Enqueue(m);
                // Adding unit 20 after opening must produce an INITIALIZED internal message with
                // its FIID and the serial 1020 from NewUnit.
                c.Instrument.Add(Connection.NewUnit(20));
                Connection.WaitFor(() => received.Any(m => m.IntMsgType == SNPIntMsg.EIntMsgType.INITIALIZED && m.FIID == 20 && m.SerNum == 1020));
            }
        }

        [Fact]
        public void RadioSettingsAreKeptInTheRegistry()
        {
            // Deleting the key with throwOnMissing false works whether or not it exists, so the
            // unset case reads uint.MaxValue regardless of earlier runs. The second delete leaves
            // nothing behind.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(FIWrapper.FIWrapper.RadioRegKey, false);
            Assert.Equal(uint.MaxValue, FIWrapper.FIWrapper.GetRadioChannel());
            Assert.Equal(uint.MaxValue, FIWrapper.FIWrapper.GetRadioNetworkID());
            FIWrapper.FIWrapper.SetRadioSettings(7, 4711);
            Assert.Equal(7u, FIWrapper.FIWrapper.GetRadioChannel());
            Assert.Equal(4711u, FIWrapper.FIWrapper.GetRadioNetworkID());
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(FIWrapper.FIWrapper.RadioRegKey, false);
        }

        [Fact]
        public void TheFIWrapperLogHasALinePerRequestAndReceivedMessage()
        {
            // The log file is deleted first so the counts below cover only this test. The
            // FIWrapper_MAIN filter turns that log on.
            File.Delete("FIWrapperLog.log");
            using (Connection c = new Connection(ELogFilter.FIWrapper_MAIN, Connection.NewUnit(10)))
            {
                bool answered = false;
                // Waiting for the SendReq response ensures both received messages are logged
                // before Dispose closes the wrapper.
                c.Wrapper.OnUnexpectedResponse += (s, m) => answered = true;
                c.Wrapper.ReqRes(new FSelfTest_Req(1));
                c.Wrapper.SendReq(new FSelfTest_Req(2));
                Connection.WaitFor(() => answered);
            }
            string[] log = File.ReadAllLines("FIWrapperLog.log");
            // Two Recv lines are expected, the responses to ReqRes and SendReq, plus one line for
            // each kind of request.
            Assert.Equal(2, log.Count(l => l.Contains(" - Recv ")));
            Assert.Single(log, l => l.Contains(" - ReqRes "));
            Assert.Single(log, l => l.Contains(" - SendReq "));
        }
    }
}
