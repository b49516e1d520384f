/*
 * Opens the FI wrapper stack on an instrument the test builds. The constructor adds the units,
 * installs the instrument as SNPMaster's and opens an FIDarwinBase for the first unit's FI, then
 * waits until it is READY. Dispose closes the wrapper, destroys every wrapper and clears the
 * instrument, so no later test inherits them.
 */
using System;
using System.Threading;
using Brimeto.TJ.FIBaseWrapper;
using FIWrapper;
using SNPMasterMCPP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brimeto.Tests
{
    /// <summary>Opens the SNP master stand-in on an instrument built by the test, and closes it.</summary>
    class Connection : IDisposable
    {
        public Instrument Instrument = new Instrument();
        public FIDarwinBase Wrapper;

        public Connection(ELogFilter LogFilter, params Unit[] Units)
        {
            Instrument.Units.AddRange(Units);
            SNPMaster.Instrument = Instrument;
            // Units[0] supplies the wrapper's FI, so at least one unit must be passed.
            Wrapper = new FIDarwinBase(Units[0].FIID, 1);
            Assert.Equal(EErrCode.ERR_NO_ERROR, Wrapper.Open(EDrvType.USB, false, LogFilter, EDrvParam.USB_NONE, 0));
            WaitFor(() => Wrapper.FIStatus == EFIStatus.READY);
        }

        public Connection(params Unit[] Units) : this(0, Units)
        {
        }

        public static Unit NewUnit(byte FIID)
        {
            // Serial numbers are 1000+FIID, so FI 20 has serial 1020, which the internal-message
            // test checks.
            return new Unit("Unit" + FIID, FIID, (byte)(FIID + 2), 1, 1000u + FIID, "V1.2.3", 1);
        }

        public static void WaitFor(Func<bool> Condition)
        {
            // Polls up to 500 times at 10 ms, about 5 s, then asserts once more so a condition
            // that never holds fails the test.
            for (int i = 0; i < 500 && !Condition(); i++)
                Thread.Sleep(10);
            Assert.True(Condition());
        }

        public void Dispose()
        {
            Wrapper.Close();
            FIWrapper.FIWrapper.DestroyAllWrapper();
            SNPMaster.Instrument = null;
        }
    }
}
