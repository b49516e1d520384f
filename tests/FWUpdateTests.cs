/*
 * Runs the firmware updater FWUpdate against the simulated instrument. Each test installs an
 * Instrument as SNPMaster's, loads a package XML, runs StartUpdate or the example program, then
 * checks what reached the units (Images, Stored) and the status lines raised through the static
 * OnSendStatus event. Package variants are made by copying the sample package folder to a fresh
 * temporary folder and rewriting Package.xml with chosen Unit elements. Cases cover forced and
 * version-based updates, file choice by hardware range, missing files, missing units under each
 * Behavior, and errors reported by the instrument.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using Brimeto.TJ.FWUpdate;
using Xunit;

namespace Brimeto.Tests
{
    public class FWUpdateTests
    {
        const string Sample = "package/Package.xml";
        /// <summary>
        /// A Unit element for FI 40, which no instrument built here has, so a package containing it
        /// names a missing FI.
        /// </summary>
        static readonly string MissingUnit = "<Unit FI=\"40\" FI_UPDATE=\"42\" Name=\"Dist\" Version=\"V2.0.0\"><HW HWMin=\"0\" HWMax=\"\"><File FileID=\"1\" Final=\"1\">im_loader.img</File></HW></Unit>";

        static Instrument NewInstrument(string IMVersion, out Unit IM, out Unit Drives)
        {
            Instrument inst = new Instrument { RebootMs = 200 };
            // IM at FI 3, and Drives at FI 10 with 12 matching the FI_UPDATE of Drives packages.
            // IMVersion lets a test make the IM already current at the package's V2.0.0 or out of
            // date.
            inst.Units.Add(IM = new Unit("IM", 3, 3, 2, 1001, IMVersion, 12, 4));
            inst.Units.Add(Drives = new Unit("Drives", 10, 12, 1, 2001, "V1.0.0", 1));
            return inst;
        }

        /// <summary>Copies the sample package with its Units replaced, and returns the new XML's path.</summary>
        static string CopySample(string Units)
        {
            // A new folder per call keeps packages apart, and the copied image files sit beside
            // the rewritten XML.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles("package"))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            File.WriteAllText(Path.Combine(dir, "Package.xml"), "<Package Version=\"V2.0.0\">" + Units + "</Package>");
            return Path.Combine(dir, "Package.xml");
        }

        static string SampleUnits(params string[] Names)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Sample);
            // Keeps the top-level sample elements whose Name is in Names, in document order, and
            // joins their XML. Unknown names add nothing.
            return string.Concat(doc.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => Names.Contains(e.GetAttribute("Name"))).Select(e => e.OuterXml));
        }

        /// <summary>Runs an update of the package on the instrument and returns its status lines.</summary>
        static List<string> Run(string Package, Instrument Inst, Action<FWUpdate> Setup = null, Action<string> OnLine = null)
        {
            SNPMaster.Instrument = Inst;
            FWUpdate update = new FWUpdate();
            update.xmldoc = new XmlDocument();
            update.xmldoc.Load(Package);
            // The package's own folder, with a trailing separator.
            update.xmlrootpath = Path.GetDirectoryName(Path.GetFullPath(Package)) + Path.DirectorySeparatorChar;
            if (Setup != null)
                Setup(update);
            List<string> lines = new List<string>();
            FWUpdate.OnStatus handler = (s, m, r, p, a, c, n) =>
            {
                // Locked because status may be raised from another thread while lines is being
                // filled.
                lock (lines)
                    lines.Add(s + ": " + m);
                if (OnLine != null)
                    OnLine(m);
            };
            FWUpdate.OnSendStatus += handler;
            try
            {
                update.StartUpdate();
            }
            finally
            {
                FWUpdate.OnSendStatus -= handler;
                // Cleared in finally so a throwing update does not leave its instrument installed
                // for the next test.
                SNPMaster.Instrument = null;
            }
            return lines;
        }

        static byte[] Version(char Type)
        {
            // Version('v') yields { 'v', 2, 0, 0 }. The test expects a lower-case then an
            // upper-case variant stored under ID 123, in that order.
            return new byte[] { (byte)Type, 2, 0, 0 };
        }

        [Fact]
        public void TheExampleUpdatesEveryUnitOfTheSamplePackage()
        {
            // Loads the Instrument.xml description, as SNPMaster does by default; its first two
            // units are taken as IM and Drives.
            Instrument inst = Instrument.Load(null);
            Unit im = inst.Units[0], drives = inst.Units[1];
            SNPMaster.Instrument = inst;
            List<string> lines = new List<string>();
            Stopwatch clock = Stopwatch.StartNew();
            long restartSent = 0, closed = 0;
            FWUpdate.OnStatus handler = (s, m, r, p, a, c, n) =>
            {
                lines.Add(s + ": " + m);
                // Timestamps of the restart line and of the close line, compared further down.
                if (m == "Send Restart From Flash") restartSent = clock.ElapsedMilliseconds;
                if (m == "SNP connection closed") closed = clock.ElapsedMilliseconds;
            };
            FWUpdate.OnSendStatus += handler;
            try
            {
                Assert.Equal(0, FWUpdateExample.Program.Main(new[] { Sample }));
            }
            finally
            {
                FWUpdate.OnSendStatus -= handler;
                SNPMaster.Instrument = null;
            }
            // Each package file must arrive byte for byte under the image key the test expects for
            // it.
            Assert.Equal(File.ReadAllBytes("package/im_loader.img"), im.Images[12]);
            Assert.Equal(File.ReadAllBytes("package/im_application.img"), im.Images[4]);
            Assert.Equal(File.ReadAllBytes("package/drives_application.img"), drives.Images[1]);
            List<byte[]> stored = im.Stored.Where(v => v.Key == 123).Select(v => v.Value).ToList();
            Assert.Equal(new[] { Version('v'), Version('V') }, stored);
            Assert.Contains("OK: F_GET_LOCK - Status OK", lines);
            Assert.Contains("OK: F_TRY_KEY - Status 1", lines);
            // EV_INSTRUMENT_READY ends the wait after the restart, long before its 30 s
            Assert.InRange(closed - restartSent, 0, 10000);
            Assert.Equal("UPDATE_SUCCESSFULL: !!! Update Successful !!!", lines.Last());

            // A file missing: reported, and nothing is sent
            string missing = CopySample(SampleUnits("IM", "Drives").Replace("drives_application.img", "gone.img"));
            Unit im2, drives2;
            SNPMaster.Instrument = NewInstrument("V1.0.0", out im2, out drives2);
            Assert.Equal(1, FWUpdateExample.Program.Main(new[] { missing }));
            SNPMaster.Instrument = null;
            Assert.Empty(im2.Stored);
            Assert.Empty(drives2.Images);
            // Repeated on a fresh instrument through Run to read the warning, error and final
            // status lines.
            lines = Run(missing, NewInstrument("V1.0.0", out im2, out drives2));
            Assert.Contains(lines, l => l.StartsWith("WARNING: ") && l.Contains("gone.img"));
            Assert.Contains(lines, l => l.StartsWith("ERROR: "));
            Assert.Equal("UPDATE_FAILED: !!! Update FAILED !!!", lines.Last());
        }

        [Fact]
        public void OnlyUnitsOfAnotherVersionAreUpdatedAndNoRestartIsSuppressedToo()
        {
            Unit im, drives;
            // With ForceAllUpdates off, the IM already at V2.0.0 is skipped and only Drives at
            // V1.0.0 is written. SuppressRestart removes the restart line.
            List<string> lines = Run(Sample, NewInstrument("V2.0.0", out im, out drives), u => { u.ForceAllUpdates = false; u.SuppressRestart = true; });
            Assert.Empty(im.Images);
            Assert.Equal(File.ReadAllBytes("package/drives_application.img"), drives.Images[1]);
            Assert.DoesNotContain("OK: Send Restart From Flash", lines);
            Assert.Equal("UPDATE_SUCCESSFULL: !!! Update Successful !!!", lines.Last());
        }

        [Fact]
        public void OnlyTheFilesOfTheFittingHardwareAreSent()
        {
            Unit im, drives;
            // Two HW ranges for Drives: 1..1 names drives_application.img, 2 upwards names
            // im_application.img. The test expects the Drives unit to fit only the first range.
            string package = CopySample("<Unit FI=\"10\" FI_UPDATE=\"12\" Name=\"Drives\" Version=\"V2.0.0\">" +
                "<HW HWMin=\"1\" HWMax=\"1\"><File FileID=\"1\" Final=\"1\">drives_application.img</File></HW>" +
                "<HW HWMin=\"2\" HWMax=\"\"><File FileID=\"1\" Final=\"1\">im_application.img</File></HW></Unit>");
            List<string> lines = Run(package, NewInstrument("V1.0.0", out im, out drives), u => u.SuppressRestart = true);
            Assert.Equal(File.ReadAllBytes("package/drives_application.img"), drives.Images[1]);
            // A single running line shows the second range was not processed as well.
            Assert.Single(lines, l => l.StartsWith("INFO: Update Drives ... running"));
            Assert.Equal("UPDATE_SUCCESSFULL: !!! Update Successful !!!", lines.Last());

            // A later round asks for a program type the package lacks for this hardware: reported, and no image sent for it
            Instrument inst = NewInstrument("V1.0.0", out im, out drives);
            // The unit lists program types 1 and 3, and with Final set to 0 the package still has
            // a file only for type 1. The test expects an error naming PRG_TYPE_COMM and no image
            // under 3.
            drives.Programs = new ushort[] { 1, 3 };
            lines = Run(CopySample(SampleUnits("Drives").Replace("Final=\"1\"", "Final=\"0\"")), inst, u => u.SuppressRestart = true);
            Assert.False(drives.Images.ContainsKey(3));
            Assert.Contains(lines, l => l.StartsWith("ERROR: Couldn't find file") && l.EndsWith("ProgType PRG_TYPE_COMM"));
            Assert.Equal("UPDATE_FAILED: !!! Update FAILED !!!", lines.Last());
        }

        [Fact]
        public void AMissingUnitIsHandledAsTheBehaviorSays()
        {
            string package = CopySample(SampleUnits("IM", "Drives") + MissingUnit);
            Unit im, drives;
            Action<FWUpdate> setup = null;
            // With the IM current and forcing off, Drives is written unless the behavior is
            // ABORT_IF_A_FI_IS_MISSING. Only UPDATE_ALL_REGISTERED_FI ends in success despite the
            // missing FI 40, so NORMAL writes Drives yet reports failure.
            foreach (Behavior behavior in new[] { Behavior.ABORT_IF_A_FI_IS_MISSING, Behavior.NORMAL, Behavior.UPDATE_ALL_REGISTERED_FI })
            {
                setup = u => { u.behavior = behavior; u.ForceAllUpdates = false; };
                List<string> lines = Run(package, NewInstrument("V2.0.0", out im, out drives), setup);
                Assert.Equal(behavior != Behavior.ABORT_IF_A_FI_IS_MISSING, drives.Images.ContainsKey(1));
                Assert.Equal(behavior == Behavior.UPDATE_ALL_REGISTERED_FI, lines.Last() == "UPDATE_SUCCESSFULL: !!! Update Successful !!!");
            }
        }

        [Fact]
        public void ErrorsOfTheInstrumentAreReportedAndAFailedSectorFailsTheUpdate()
        {
            Unit im, drives;
            Instrument inst = NewInstrument("V2.0.0", out im, out drives);
            // The Drives unit's sector write fails, which must fail the whole update.
            drives.FailWriteSector = true;
            List<string> lines = Run(CopySample(SampleUnits("Drives")), inst, u => u.SuppressRestart = true, m =>
            {
                // The IM sends its events once the Drives update is running, while the updater is
                // listening. The expected texts match the payloads read little-endian: 0x01,0x02
                // gives 513; 0x03,0x02 gives 515, then 10, then 0x10,0x27,0,0 gives 10000.
                if (m.StartsWith("Update Drives ... running"))
                {
                    im.SendEvent(96, 0x01, 0x02);
                    im.SendEvent(97, 0x03, 0x02, 10, 0x10, 0x27, 0, 0);
                }
            });
            Assert.Contains(lines, l => l.StartsWith("ERROR: Error: F_WRITE_SECTOR failed"));
            Assert.Contains("ERROR: Error: 513", lines);
            Assert.Contains("ERROR: Error: 515, ReportingFI: 10, Info: 10000", lines);
            Assert.Equal("UPDATE_FAILED: !!! Update FAILED !!!", lines.Last());
        }
    }
}
