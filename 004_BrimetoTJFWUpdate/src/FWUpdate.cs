/*
 * Runs a complete firmware update of an instrument and its sub-units from an XML package
 * description. StartUpdate parses the Unit elements into one entry per hardware range and checks
 * that every listed file exists. It then opens the SNP connection and polls until the
 * OnStatusChange handler has registered the drivers. Next it reads each unit's hardware and
 * firmware versions, streams the selected binaries sector by sector, stores the package version
 * and finally requests a restart that OnUnexpectedEvent confirms. The callbacks and the update
 * thread share the static entry list and the registration and restart flags, and every progress or
 * result message leaves through the static OnSendStatus event.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.IO;
using System.Xml;
using System.Collections;
using Brimeto.TJ.FIBaseWrapper;
using Brimeto.TJ.FIDarwinIMWrapper;
using SNPMasterMCPP;
using Brimeto.TJ.FIDarwinUpdateWrapper;
using FIWrapper;


namespace Brimeto.TJ.FWUpdate
{

	/// <summary>
	/// Holds the state of one update run. StartUpdate resets the instance flags on each call, but
	/// _FIArrayList and OnSendStatus are static, so every instance shares them.
	/// </summary>
	public class FWUpdate
	{
		public FWUpdate() { }

		/// <summary>
		/// When true, StartUpdate skips the restart-from-flash request and the wait of up to 30 s
		/// for the instrument-ready event; all other steps still run.
		/// </summary>
		public bool SuppressRestart
		{
			get;
			set;
		}

		/// <summary>
		/// progressBarRange and progressBarPosition are zero except in sector-write messages, where
		/// they carry the file length and position (in 128-byte units on success, in bytes on
		/// failure). curFile and FileCount then carry _UpdateRunningCount and _UpdateRequiredCount.
		/// </summary>
		public delegate void OnStatus(Status status, string message, int progressBarRange, int progressBarPosition, string appltype, int curFile, int FileCount);
		/// <summary>
		/// One entry per hardware child of a Unit element. Because it is a struct stored boxed in
		/// an ArrayList, every change is made on a copy and only takes effect once it is written
		/// back with _FIArrayList[i] = entry.
		/// </summary>
		private struct FIentry
		{
			/// <summary>
			/// Function ID from the Unit's FI attribute; used for the silent FIDarwinBase query and
			/// for the per-unit delays and stop requests.
			/// </summary>
			public byte FI;
			/// <summary>
			/// ID from FI_UPDATE; used to build the update wrappers, to find the Unit again when a
			/// file is selected, and to match the sender in OnStatusChange.
			/// </summary>
			public byte FIUpdate;
			public string name;
			/// <summary>
			/// Exactly the text "true" sets it; any other value or a missing attribute leaves it
			/// false. When set, only the first start-update attempt uses the bootloader request.
			/// </summary>
			public bool forceBootloader;
			/// <summary>
			/// Inclusive lower bound of the hardware versions this entry covers.
			/// </summary>
			public int HWMin;
			/// <summary>
			/// Inclusive upper bound; an empty HWMax attribute becomes int.MaxValue, meaning no
			/// upper limit.
			/// </summary>
			public int HWMax;
			/// <summary>
			/// Taken from the Unit's Version attribute, then overwritten by the hardware element's
			/// Version when that one parses; stays default if neither parses.
			/// </summary>
			public VersionInfo NewVersion;
			/// <summary>
			/// Set when the unit did not answer or its hardware version lies outside HWMin..HWMax;
			/// the update loop skips such entries.
			/// </summary>
			public bool Ignore;
			/// <summary>
			/// Set from a successful hardware-version read, and also set to true by OnStatusChange
			/// when the unit's update driver reports READY.
			/// </summary>
			public bool registered;
			/// <summary>
			/// Hardware version read from VAR_HARDWARE_VERSION; it drives both the range check and
			/// the file selection.
			/// </summary>
			public uint hwversion;
			/// <summary>
			/// Application version read through the silent FIDarwinBase instance; it is the version
			/// compared against NewVersion.
			/// </summary>
			public VersionInfo FIAppVersion;
			/// <summary>
			/// Version read through the update wrapper; only reported in the status line.
			/// </summary>
			public VersionInfo FIUpdVersion;
			public uint SerialNumber;
			/// <summary>
			/// True when Type, Major, Sub or Steps of FIAppVersion differs from NewVersion.
			/// </summary>
			public bool UpdateRequired;
		}

		/// <summary>
		/// Event function IDs: the first three are passed to ReqResEvt as the event to wait for,
		/// and EV_INSTRUMENT_READY is compared with Msg.FunctID in OnUnexpectedEvent.
		/// </summary>
		private const ushort EV_START_UPDATE = 20;
		private const ushort EV_UPDATE_COMPLETED = 21;
		private const ushort EV_STORE_VARIABLE = 93;
		private const ushort EV_INSTRUMENT_READY = 102;

		/// <summary>
		/// Lock object used only by OnUnexpectedEvent, so that its calls from driver callbacks
		/// never run concurrently.
		/// </summary>
		private object SyncLock_Frame = new object();
		/// <summary>
		/// Starts true on each run and is cleared by any missing unit, missing file or exhausted
		/// retry loop. It decides whether the ABORT behaviour stops before updating and whether the
		/// final package version is stored.
		/// </summary>
		private bool _bAllUpdatesSuccessfull = true;
		/// <summary>
		/// Keeps Open from running twice and tells the close step whether there is a connection to
		/// tear down.
		/// </summary>
		private bool _snpConnectionOpened;

		/// <summary>
		/// Instrument-manager wrapper, created fresh on each run and set to null when the
		/// connection closes.
		/// </summary>
		private FIDarwinIM _FIIM;
		/// <summary>
		/// Update driver that OnStatusChange registers as FI driver once the IM reports READY.
		/// </summary>
		private Brimeto.TJ.FIDarwinUpdateWrapper.FIDarwinUpdate _FIUpdateIM;
		/// <summary>
		/// FIUpdate IDs of all entries in XML order; an ID repeats when a Unit has several hardware
		/// children. It is handed to every update wrapper and to SetFIUpdList.
		/// </summary>
		private byte[] _FIUpdList;
		/// <summary>
		/// Set by OnStatusChange once the IM driver is registered. StartUpdate polls it after
		/// opening the connection and after flashloader transfers, and clears it before each file
		/// transfer.
		/// </summary>
		private bool _bFIUpdateRegistered;
		/// <summary>
		/// When true, OnStatusChange registers the drivers but skips the lock and key exchange.
		/// </summary>
		private bool _bFlashloader;
		/// <summary>
		/// Set by OnUnexpectedEvent on EV_INSTRUMENT_READY; StartUpdate waits on it for up to 30000
		/// ms after sending the restart request.
		/// </summary>
		private AutoResetEvent _RestartInstrumentEvent = new AutoResetEvent(false);
		/// <summary>
		/// Copy of _bAllUpdatesSuccessfull taken after the update loop; it selects the final
		/// UPDATE_SUCCESSFULL or UPDATE_FAILED message.
		/// </summary>
		private bool _bUpdateSuccessfullFinal;
		/// <summary>
		/// True by default: then every registered, in-range unit is updated and counted whatever
		/// its version comparison says.
		/// </summary>
		public bool ForceAllUpdates = true;

        #region InternalData

        /// <summary>
        /// 1-based index of the entry the update loop is working on.
        /// </summary>
        private int _curunit;
        /// <summary>
        /// Number of entries in the list when the update loop begins, counting ignored ones too.
        /// </summary>
        private int _unitcount;
        /// <summary>
        /// Number of units whose update has started so far; reported as curFile in progress
        /// messages.
        /// </summary>
        private int _UpdateRunningCount;
        /// <summary>
        /// Number of units to update (UpdateRequired or ForceAllUpdates); reported as FileCount in
        /// progress messages.
        /// </summary>
        private int _UpdateRequiredCount;
        /// <summary>
        /// Recreated at the start of each run. OnStatusChange reads and writes it from driver
        /// callbacks while StartUpdate also writes it back after changes.
        /// </summary>
        private static ArrayList _FIArrayList;

		#endregion

		/// <summary>
		/// Must be set before StartUpdate. The root's Version attribute gives the package version.
		/// Unit children carry FI, FI_UPDATE, Name and the optional Version and ForceBootloader;
		/// their children carry HWMin, HWMax and optional Version; those children's children name a
		/// file by inner text, with FileID and Final attributes.
		/// </summary>
		public XmlDocument xmldoc = null;
		/// <summary>
		/// Prepended to each file path by plain string concatenation, so a non-empty value needs
		/// its own trailing path separator.
		/// </summary>
		public string xmlrootpath = "";
		/// <summary>
		/// ABORT_IF_A_FI_IS_MISSING stops the run after discovery if any unit failed.
		/// UPDATE_ALL_REGISTERED_FI sends IM requests only while the IM status has the READY flag
		/// and skips units whose update wrapper is not READY.
		/// </summary>
		public Behavior behavior = Behavior.ABORT_IF_A_FI_IS_MISSING;

		/// <summary>
		/// Static, so a handler attached through any instance receives messages from every
		/// instance's run.
		/// </summary>
		public static event OnStatus OnSendStatus;
		/// <summary>
		/// Invokes OnSendStatus directly, so a handler must be attached before StartUpdate; with
		/// none attached the call throws NullReferenceException.
		/// </summary>
		protected virtual void RaiseOnSendStatus(Status state, string msg, int progressBarRange, int progressBarPosition, string appltype , int curFile, int FileCount)
		{
			OnSendStatus(state,msg,progressBarRange,progressBarPosition,appltype, curFile, FileCount);
		}

		/// <summary>
		/// Runs the whole update synchronously on the calling thread and blocks for long sleeps and
		/// waits. Only ThreadAbortException is caught here, so an exception from XML parsing or
		/// from a Final attribute that is not numeric propagates to the caller.
		/// </summary>
		public void StartUpdate( )
		{
			try
			{
				// Resets the per-run flags and rebuilds the entry list so that nothing from an
				// earlier run carries over.
				this._bAllUpdatesSuccessfull = true;
				this._bUpdateSuccessfullFinal = false;
				this._RestartInstrumentEvent.Reset();
				FWUpdate._FIArrayList = new ArrayList();

				XmlElement root = xmldoc.DocumentElement;
				// Package version string, converted by GetPackageVersion before it is stored in
				// the instrument.
				string version = root.GetAttribute("Version");
				foreach (XmlNode fileinfo in root.ChildNodes)
				{
					if (fileinfo.Name == "Unit")
					{
						// Each child of a Unit yields its own entry with the Unit's FI, FI_UPDATE
						// and Name copied in. A unit with two hardware ranges therefore appears
						// twice, both in the list and in _FIUpdList.
						foreach (XmlNode hw in fileinfo)
						{
							FIentry FI = new FIentry();
							// A missing FI or FI_UPDATE attribute causes a NullReferenceException,
							// and a value that is not a number from 0 to 255 makes Convert.ToByte
							// throw; neither is caught before StartUpdate exits.
							FI.FI = Convert.ToByte(fileinfo.Attributes["FI"].InnerText);
							FI.FIUpdate = Convert.ToByte(fileinfo.Attributes["FI_UPDATE"].InnerText);
							FI.name = fileinfo.Attributes["Name"].InnerText;

							// The Unit-level Version is optional; a missing or unparsable value is
							// swallowed and leaves NewVersion at its default.
							try
							{
								FI.NewVersion =BinConvert.String2VersInfo(fileinfo.Attributes["Version"].InnerText);

							}
							catch (Exception ) { }

							try
							{
								FI.forceBootloader = (fileinfo.Attributes["ForceBootloader"].InnerText == "true");
							}
							catch (Exception )
							{
								FI.forceBootloader = false;
							}

							// HWMin is required and must be numeric. For example HWMin="2" with
							// HWMax="" covers hardware 2 and every version above it.
							FI.HWMin = Convert.ToInt32(hw.Attributes["HWMin"].InnerText);
							if (hw.Attributes["HWMax"].InnerText != "")
								FI.HWMax = Convert.ToInt32(hw.Attributes["HWMax"].InnerText);
							else
								FI.HWMax = ((System.Int32.MaxValue));

							// A Version on the hardware element takes precedence over the one on
							// the Unit, because it is assigned second.
							try
							{
								FI.NewVersion = BinConvert.String2VersInfo(hw.Attributes["Version"].InnerText);
							}
							catch (Exception ) { }

							_FIArrayList.Add(FI);
						}
					}
				}



				//---------------------------------------------------------------

				bool bCheckdone = true;
				// Checks every file named in the package before any connection is made. Each
				// missing file gives one warning, and a single miss aborts the whole run.
				foreach (XmlNode fileinfo in root.ChildNodes)
				{
					if (fileinfo.Name == "Unit")
					{
						foreach (XmlNode hw in fileinfo.ChildNodes)
						{
							foreach (XmlNode file in hw.ChildNodes)
							{
								if (!File.Exists(xmlrootpath + file.InnerText))
								{
									RaiseOnSendStatus(Status.WARNING," File " + xmlrootpath + file.InnerText.ToString() + " doesn't exist - it is defined in the Update XML file",0, 0, "",0,0);
									bCheckdone = false;
								}
							}
						}
					}
				}

				// Locals declared once and reused for every unit and every pass of the retry loops
				// below.
				FileStream fs;
				byte FinalSector;
				long fslength, filepos;
				byte Sector;
				int bytesRead;
				byte[] buffer;

				SNPFIMsg OptFIEvnt = null;
				SNPFIMsg ResultFIEvent = null;
				FUpdateWriteSector_Res res;
				FUpdateWriteSector_Res res1;
				FUpdateWriteSector_Res res2;
				short seclen;
				SNPFIMsg OptFIEvntPackage = null;
				SNPFIMsg ResultFIEventPackage = null;
				VersionInfo data;
				FStoreVariable_Res res3;
				StoreVariable_Evt evt1;

                // With missing files the run reports ERROR and UPDATE_FAILED and skips all
                // instrument communication; the close and final-status steps below still run.
                if (!bCheckdone)
                {
					RaiseOnSendStatus(Status.ERROR, "Missing some binary files. The firmware update package is corrupt!",0, 0, "",0,0);
					RaiseOnSendStatus(Status.UPDATE_FAILED, "", 0, 0, "", 0, 0);
                }
                else
                {
                    #region Update

                    // Built in list order, so index i of _FIUpdList belongs to entry i.
                    _FIUpdList = new byte[_FIArrayList.Count];
                    for (int i = 0; i < _FIArrayList.Count; i++)
                    {
                        FIentry findname = (FIentry)(_FIArrayList[i]);
                        _FIUpdList[i] = findname.FIUpdate;
                    }

                    // Registration at the FIIM
                    _FIIM = new FIDarwinIM();
                    _FIIM.OnStatusChange +=new OnStatusChange(OnStatusChange);
                    _FIIM.OnUnexpectedEvent += new OnUnexpectedEvent(OnUnexpectedEvent);
                    // Update driver created with FI ID 3, the same ID that later switches on
                    // flashloader mode; OnStatusChange registers it once the IM reports READY.
                    _FIUpdateIM = new Brimeto.TJ.FIDarwinUpdateWrapper.FIDarwinUpdate((byte)3, _FIUpdList);

                    try
                    {
                        // Opens only if no connection is open yet. A failure is reported as a
                        // warning, and the run goes on to the registration wait.
                        if (!_snpConnectionOpened)
                        {
                            // Open SNP-Connection and register as handler driver
                            this._FIIM.Open(EDrvType.SNPDRV_FILE, false, ELogFilter.SNP_LOG_ALL_REL | ELogFilter.UDS_MEMORY, EDrvParam.DONT_RETRY, 4096);

                            this._snpConnectionOpened = true;
                            RaiseOnSendStatus(Status.OK, "SNP connection opened",0, 0, "",0,0);
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseOnSendStatus(Status.WARNING, "Exception in OpenSNP" + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
                    }

                    // Polls up to 200 times every 100 ms (about 20 s) for OnStatusChange to set
                    // _bFIUpdateRegistered, then allows a further 2 s. If registration never
                    // happens, the run continues anyway.
                    for (int i = 0; i < 200; i++)
                    {
                        Thread.Sleep(100);
                        if (_bFIUpdateRegistered)
                        {
                            Thread.Sleep(2000);
                            break;
                        }
                    }
                    RaiseOnSendStatus(Status.INFO, "",0, 0, "",0,0);


                    // Same gate as used throughout: with any behaviour other than
                    // UPDATE_ALL_REGISTERED_FI the request is sent unconditionally; with it, only
                    // when the IM status has the READY flag.
                    if ((this.behavior != Behavior.UPDATE_ALL_REGISTERED_FI) || (((_FIIM.FIStatus & EFIStatus.READY))==EFIStatus.READY))
                    {
                        try
                        {
                            // Reads the package version currently stored in the instrument, for
                            // information only; failures are warnings.
                            FGetVariable_Res res4 = new FGetVariable_Res(_FIIM.ReqRes(new FGetVariable_Req((ushort)VARIABLEIDs.VAR_PACKAGE_VERSION)));
                            if (res4.Status == FI_STATE.OK)
                            {
                                VersionInfo xx = BinConvert.Bytes2VersInfo(res4.Var, 0);
                                xx.ToString();
                                RaiseOnSendStatus(Status.INFO, "Package version in the instrument: " + xx.ToString(),0, 0, "",0,0);

                            }
                            else
                            {
                                RaiseOnSendStatus(Status.WARNING, "Unable to get package version from the instrument!",0, 0, "",0,0);
                            }
                        }
                        catch (Exception ex)
                        {
                            RaiseOnSendStatus(Status.WARNING, "Exception in GetVariable(VAR_PACKAGE_VERSION)" + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
                        }
                    }

                    // Collects one line per unit that failed to answer; it is reported as a single
                    // ERROR after discovery.
                    string txt = "";
                    _UpdateRequiredCount = 0;

                    // Discovery pass: for each entry it reads the application version, hardware
                    // version, serial number and update-side version, decides Ignore and
                    // UpdateRequired, and writes the entry back.
                    for (int i = 0; i < _FIArrayList.Count; i++)
                    {
                        FIentry findname = (FIentry)(_FIArrayList[i]);

                        // A separate update wrapper per entry, used only for the version queries
                        // here. With UPDATE_ALL_REGISTERED_FI, entries whose wrapper is not READY
                        // are passed over without any queries.
                        Brimeto.TJ.FIDarwinUpdateWrapper.FIDarwinUpdate _xFIUpdateIM = new Brimeto.TJ.FIDarwinUpdateWrapper.FIDarwinUpdate(findname.FIUpdate, _FIUpdList);
                        if ((this.behavior != Behavior.UPDATE_ALL_REGISTERED_FI) || ((_xFIUpdateIM.FIStatus & EFIStatus.READY) == EFIStatus.READY))
                        {
                            // Pause between requests, depending on the unit: 250 ms for FI_ANT and
                            // FI_INC, 400 ms for FI_SPS, and 0 for all others.
                            int SleepDelay = 0;
                            switch (findname.FI)
                            {
                                case (byte)FInfo.FI_ANT:
                                case (byte)FInfo.FI_INC:
                                    SleepDelay = 250;
                                    break;
                                case (byte)FInfo.FI_SPS:
                                    SleepDelay = 400;
                                    break;
                            }

                            bool registered = false;
                            bool registered2 = false;
                            // At most two passes (re1 = 0 and 1). The loop ends early once both
                            // the application version (registered) and the update-side data
                            // (registered2) have been read.
                            for (int re1 = 0; (!registered2 || !registered) && re1 <= 1; re1++)
                            {
                                try
                                {
                                    // Acquires the unit silently and stops it before asking for
                                    // its version. For FI_SPS the stop is followed by a 2 × 400 =
                                    // 800 ms pause.
                                    FIDarwinBase _xmi = new FIDarwinBase(findname.FI, (byte)IMAcquireMode.IM_MODE_SILENT);
                                    _xmi.GetFI(false);
                                    Thread.Sleep(200);
                                    _xmi.SendReq(new FStop_Req(0));
                                    Thread.Sleep(2 * SleepDelay);

                                    FGetVariable_Res resx1 = new FGetVariable_Res(_xmi.ReqRes(new FGetVariable_Req((ushort)VARIABLEIDs.VAR_VERSION)));
                                    // Only a successful reply sets registered; otherwise
                                    // FIAppVersion keeps its previous value, which is the default
                                    // on the first pass.
                                    if (resx1.Status == FI_STATE.OK)
                                    {
                                        findname.FIAppVersion = BinConvert.Bytes2VersInfo(resx1.Var, 0);
                                        registered = true;
                                    }
                                    else
                                    {
                                        RaiseOnSendStatus(Status.WARNING, "Status != OK while fetching subunit app version",0, 0, "",0,0);
                                    }
                                    Thread.Sleep(SleepDelay);

                                }
                                catch (Exception ex)
                                {
                                    RaiseOnSendStatus(Status.WARNING, findname.name + " Exception while fetching subunit app version " + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
                                }

                                // Second part of a pass, through the update wrapper: the hardware
                                // version decides whether the unit counts as present.
                                try
                                {
                                    FGetVariable_Res resx = new FGetVariable_Res(_xFIUpdateIM.ReqRes(new FGetVariable_Req((ushort)VARIABLEIDs.VAR_HARDWARE_VERSION)));
                                    if (resx.Status == FI_STATE.OK)
                                    {
                                        uint hw = BinConvert.BytesToUInt32(resx.Var, 0);
                                        findname.hwversion = hw;
                                        findname.registered = true;
                                    }
                                    else
                                    {
                                        // The unit is counted as missing: overall success is
                                        // cleared, which stops the run later under
                                        // ABORT_IF_A_FI_IS_MISSING.
                                        txt = txt + " FIUpdate " + findname.FIUpdate.ToString() + " is not registered but should be there according to xml-file.\n";
                                        this._bAllUpdatesSuccessfull = false;
                                        findname.registered = false;
                                    }
                                    Thread.Sleep(SleepDelay);

                                    if (!findname.registered)
                                    {
                                        findname.Ignore = true;
                                    }
                                    else
                                    {
                                        // Inclusive range check. For example HWMin 2 and HWMax 4
                                        // accept hardware 2, 3 and 4, while hardware 5 sets
                                        // Ignore.
                                        if ((findname.HWMin <= findname.hwversion) && (findname.hwversion <= findname.HWMax))
                                        {
                                            findname.Ignore = false;
                                        }
                                        else
                                        {
                                            findname.Ignore = true;
                                        }
                                    }

                                    if (findname.Ignore)
                                    {
                                        // This continue moves to the next pass of the retry loop,
                                        // not to the next unit. The entry is written back first,
                                        // so the update loop skips it whatever OnStatusChange
                                        // marks later.
                                        FWUpdate._FIArrayList[i] = findname;
                                        continue;
                                    }

                                    // The serial number and the update-side version below are
                                    // informational; a failed read leaves the field at its
                                    // previous value.
                                    resx = new FGetVariable_Res(_xFIUpdateIM.ReqRes(new FGetVariable_Req((ushort)VARIABLEIDs.VAR_BOARD_SERNO)));
                                    if (resx.Status == FI_STATE.OK)
                                    {
                                        findname.SerialNumber = BinConvert.BytesToUInt32(resx.Var, 0);
                                    }
                                    Thread.Sleep(SleepDelay);

                                    resx = new FGetVariable_Res(_xFIUpdateIM.ReqRes(new FGetVariable_Req((ushort)VARIABLEIDs.VAR_VERSION)));
                                    if (resx.Status == FI_STATE.OK)
                                    {
                                        findname.FIUpdVersion = BinConvert.Bytes2VersInfo(resx.Var, 0);
                                    }
                                    Thread.Sleep(SleepDelay);

                                    // A unit counted on an earlier pass is counted anew on this one.
                                    if (registered2 && (findname.UpdateRequired || ForceAllUpdates))
                                        _UpdateRequiredCount--;

                                    // For example, if NewVersion has Steps 4 and the unit reports
                                    // Steps 3, the update is required; identical Type, Major, Sub
                                    // and Steps give false.
                                    findname.UpdateRequired =
                                        (findname.FIAppVersion.Type != findname.NewVersion.Type) ||
                                        (findname.FIAppVersion.Major != findname.NewVersion.Major) ||
                                        (findname.FIAppVersion.Sub != findname.NewVersion.Sub) ||
                                        (findname.FIAppVersion.Steps != findname.NewVersion.Steps);

                                    // The count is taken after the compare so that it matches the
                                    // flag stored with the entry.
                                    if (findname.UpdateRequired || ForceAllUpdates)
                                        _UpdateRequiredCount++;


                                    // Writes the updated copy back; without this, the update loop
                                    // would see the entry as it was parsed.
                                    FWUpdate._FIArrayList[i] = findname;

                                    if (findname.registered)
                                    {
                                        // One line per online unit; "!=" marks a version
                                        // difference and "==" a match.
                                        string s1 =
                                            String.Format("Unit {0,-15} with FI {1,3} is online - " +
                                                        "BoardSerNo: {2,6}, HWVersion: {3,2}, " +
                                                        "NewAppVer: {4,-10}   {5}     " +
                                                        "FIAppVer: {6,-55}, FIUpdVer: {7,-55}", findname.name, findname.FI, findname.SerialNumber, findname.hwversion,
                                                                                                findname.NewVersion, findname.UpdateRequired ? "!=" : "==", findname.FIAppVersion, findname.FIUpdVersion);
                                        RaiseOnSendStatus(Status.INFO, s1,0, 0, "",0,0);
                                        // Ending the retry loop depends on this flag together with
                                        // registered; a unit that answered on the update side but
                                        // not through FIDarwinBase is queried a second time.
                                        registered2 = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception marks the unit as missing and ignored and
                                    // writes it back; the second pass of the retry loop may still
                                    // recover it.
                                    RaiseOnSendStatus(Status.WARNING, findname.name + " Exception while fetching subunit data " + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
                                    txt = txt + " FIUpdate " + findname.FIUpdate.ToString() + " is not registered but should be there according to the configuration. Do you want to continue anyway? \n";
                                    this._bAllUpdatesSuccessfull = false;
                                    findname.registered = false;
                                    findname.Ignore = true;
                                    FWUpdate._FIArrayList[i] = findname;

                                }

                            }

                        }
                    }

                    RaiseOnSendStatus(Status.INFO, "",0, 0, "",0,0);
                    if (txt != "")
                    {
                        RaiseOnSendStatus(Status.ERROR, txt,0, 0, "",0,0);
                    }

                    // Equivalent to proceeding when everything was found or when the behaviour is
                    // not ABORT_IF_A_FI_IS_MISSING.
                    if (this._bAllUpdatesSuccessfull || !this._bAllUpdatesSuccessfull && this.behavior != Behavior.ABORT_IF_A_FI_IS_MISSING)
                    {
                        // Before any unit is updated, the package version is stored with its type
                        // letter in lower case. The version as written is stored only after a
                        // fully successful run, so an incomplete run leaves the lower-case value
                        // in the instrument.
                        if ((this.behavior != Behavior.UPDATE_ALL_REGISTERED_FI) || ((_FIIM.FIStatus & EFIStatus.READY)== EFIStatus.READY))
                        {
                            try
                            {
                                ResultFIEvent = null;
                                OptFIEvntPackage = null;

                                VersionInfo res5 = GetPackageVersion(version, true);
                                // OptFIEvntPackage receives the direct response and ResultFIEvent
                                // the EV_STORE_VARIABLE event; the null checks below treat either
                                // one staying null as not received.
                                _FIIM.ReqResEvt(new FStoreVariable_Req((ushort)VARIABLEIDs.VAR_PACKAGE_VERSION, BinConvert.VersInfoToBytes(res5)), 1000, 2000, ref OptFIEvntPackage, EV_STORE_VARIABLE, 10000, ref ResultFIEvent);

                                if (OptFIEvntPackage != null)
                                {
                                    FStoreVariable_Res resx = new FStoreVariable_Res(OptFIEvntPackage);
                                    // For this request success is XLATE_API_OK, not FI_STATE.OK.
                                    if (resx.Status != FI_STATE.XLATE_API_OK)
                                    {
                                        RaiseOnSendStatus(Status.WARNING, "F_STORE_VARIABLE package version Error - Status:" + resx.Status.ToString(), 0,0,"",0,0);
                                    }

                                }
                                else
                                {
                                    RaiseOnSendStatus(Status.WARNING, "Response F_STORE_VARIABLE package version MISSING",0, 0, "",0,0);
                                }

                                if (ResultFIEvent != null)
                                {
                                    StoreVariable_Evt resx = new StoreVariable_Evt(ResultFIEvent);
                                    RaiseOnSendStatus(Status.OK, "EV_STORE_VARIABLE package version Status: " + resx.Status.ToString(),0, 0, "",0,0);
                                }
                                else
                                {
                                    RaiseOnSendStatus(Status.WARNING, "Event EV_STORE_VARIABLE package version MISSING",0, 0, "",0,0);
                                }

                            }
                            catch (Exception ex)
                            {
                                RaiseOnSendStatus(Status.WARNING, "Exception store package version to zero: " + ex.Message, 0, 0, "", 0, 0);
                            }
                        }

                        // The update loop walks all entries, including ignored ones, so _curunit
                        // counts positions in the list, not updated units.
                        _unitcount = _FIArrayList.Count;
                        _UpdateRunningCount = 0;

                        // Update
                        for (int i = 0; i < _FIArrayList.Count; i++)
                        {
                            _curunit = i + 1;
                            FIentry entry = (FIentry)_FIArrayList[i];
                            // Only entries that answered and whose hardware lies within range are
                            // updated; with ForceAllUpdates true, UpdateRequired makes no
                            // difference.
                            if ((entry.registered == true) && (entry.Ignore == false))
                            {
                                if ((ForceAllUpdates == true) || (entry.UpdateRequired == true))
                                {
                                    _UpdateRunningCount++;
                                    RaiseOnSendStatus(Status.INFO, "",0, 0, "",0,0);
                                    RaiseOnSendStatus(Status.INFO, "Update " + entry.name + " ... running. Use files for HWVersion: " + entry.hwversion,0, 0, "",0,0);

                                    // Create an update instance
                                    Brimeto.TJ.FIDarwinUpdateWrapper.FIDarwinUpdate FIUpdateIM = new Brimeto.TJ.FIDarwinUpdateWrapper.FIDarwinUpdate(entry.FIUpdate, _FIUpdList);
                                    FIUpdateIM.OnStatusChange += new OnStatusChange(OnStatusChange);
                                    FIUpdateIM.OnUnexpectedEvent += new OnUnexpectedEvent(OnUnexpectedEvent);
                                    // PrgType stays UPDATE_PRG_FIRMWARE until an EV_START_UPDATE
                                    // event reports the program type the unit wants; seclen starts
                                    // at 128 bytes.
                                    EV_UPDATE_PRG_TYPE PrgType = EV_UPDATE_PRG_TYPE.UPDATE_PRG_FIRMWARE;
                                    seclen = 128;

                                    string FileName = "";
                                    bool Final = false;
                                    // FI_ANT, FI_INC and FI_SPS receive a stop request and a 1 s
                                    // pause before the first start-update request.
                                    switch (entry.FI)
                                    {
                                        case (byte)FInfo.FI_ANT:
                                        case (byte)FInfo.FI_INC:
                                        case (byte)FInfo.FI_SPS:
                                            FIUpdateIM.SendReq(new FStop_Req(0));
                                            System.Threading.Thread.Sleep(1000);
                                            break;
                                    }


                                    // Each pass sends start-update, learns the wanted program
                                    // type, sends the matching file and waits for re-registration.
                                    // Passes repeat until a file marked Final has gone through,
                                    // with at most 11 passes (loop 0 to 10); the twelfth check
                                    // marks failure.
                                    int loop = 0;
                                    // The bootloader variant is used once per unit, on the first
                                    // pass only; addw is cleared right after it.
                                    bool addw = entry.forceBootloader;
                                    do
                                    {   // Loop till "Finale is found"
                                        if (loop > 10)
                                        {
                                            this._bAllUpdatesSuccessfull = false;
                                            break;
                                        }
                                        else
                                        {
                                            loop++;

                                            OptFIEvnt = null;
                                            OptFIEvntPackage = null;
                                            try
                                            {
                                                // - Send F_START_UPDATE eventex and check the return value. 
                                                //   The Evt should have two byte Update-String, all other Events will be ignored.

                                                if (addw)
                                                {
                                                    // Sends the bootloader start request together with
                                                    // FStartUpdate_Req, collecting the response and
                                                    // EV_START_UPDATE the same way as the plain call
                                                    // below.
                                                    FIUpdateIM.ReqResEvt_Special(new FStartUpdateBootloader_Req(0), 3000, 20000, new FStartUpdate_Req(0), ref OptFIEvnt, EV_START_UPDATE, 30000, ref OptFIEvntPackage);
                                                    addw = false;
                                                }
                                                else
                                                {
                                                    FIUpdateIM.ReqResEvt(new FStartUpdate_Req(0), 3000, 20000, ref OptFIEvnt, EV_START_UPDATE, 30000, ref OptFIEvntPackage);
                                                }

                                                if (OptFIEvnt != null)
                                                {
                                                    FStartUpdate_Res resx = new FStartUpdate_Res(OptFIEvnt);
                                                    if (resx.Status != FI_STATE.OK)
                                                    {
                                                        RaiseOnSendStatus(Status.WARNING, "F_START_UPDATE Error - Status:" + resx.Status.ToString(),0, 0, "",0,0);
                                                    }

                                                }
                                                else
                                                {
                                                    RaiseOnSendStatus(Status.WARNING, "Response F_START_UPDATE MISSING",0, 0, "",0,0);
                                                    if (Final)
                                                    {	// at the end it is possible that the instrument reboots..
                                                        Final = false;
                                                    }
                                                }




                                                if (OptFIEvntPackage != null)
                                                {
                                                    Update_Evt resx = new Update_Evt(OptFIEvntPackage);
                                                    RaiseOnSendStatus(Status.OK, "F_START_UPDATE PrgType:" + resx.PrgType.ToString(),0, 0, "",0,0);
                                                    // The event decides which file is sent. If it is
                                                    // missing, PrgType keeps its previous value, which
                                                    // on the first pass is UPDATE_PRG_FIRMWARE.
                                                    PrgType = resx.PrgType;
                                                }
                                                else
                                                {
                                                    RaiseOnSendStatus(Status.WARNING, "Event EV_START_UPDATE MISSING",0, 0, "",0,0);
                                                    if (Final)
                                                    {	// at the end it is possible that the instrument reboots..
                                                        Final = false;
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                RaiseOnSendStatus(Status.WARNING, "F_START_UPDATE Request Error:" + ex.Message,0, 0, "",0,0);
                                                if (Final)
                                                {	// at the end it is possible that the instrument reboots..
                                                    Final = false;
                                                }
                                                // Jumps to the do-while condition; Final is false
                                                // there, so another pass starts and uses up one of
                                                // the 11 attempts.
                                                continue;
                                            }

                                            //-----------------------------------------------------
                                            //Select the file
                                            //-----------------------------------------------------
                                            FileName = "";
                                            foreach (XmlNode fileinfo in root.ChildNodes)
                                            {
                                                if (fileinfo.Name == "Unit")
                                                {
                                                    if (fileinfo.Attributes["FI_UPDATE"].InnerText == FIUpdateIM.FIID.ToString())
                                                    {
                                                        foreach (XmlNode hw in fileinfo.ChildNodes)
                                                        {
                                                            if (entry.hwversion >= Convert.ToInt32(hw.Attributes["HWMin"].InnerText))
                                                            {
                                                                if (hw.Attributes["HWMax"].InnerText == "")
                                                                {
                                                                    foreach (XmlNode file in hw.ChildNodes)
                                                                    {
                                                                        if (PrgType == (EV_UPDATE_PRG_TYPE)(Convert.ToUInt16(file.Attributes["FileID"].InnerText)))
                                                                        {
                                                                            if (File.Exists(xmlrootpath + file.InnerText))
                                                                            {
                                                                                FileName = xmlrootpath + file.InnerText;
                                                                                RaiseOnSendStatus(Status.OK, "Get File " + xmlrootpath + file.InnerText.ToString(),0, 0, "",0,0);
                                                                                // Final is read as a number (0 or 1) and converted
                                                                                // to bool. Text such as "true" throws
                                                                                // FormatException, and that exception is not caught
                                                                                // inside StartUpdate.
                                                                                Final = Convert.ToBoolean(Convert.ToByte(file.Attributes["Final"].InnerText));
                                                                            }
                                                                            else
                                                                            {
                                                                                RaiseOnSendStatus(Status.WARNING, "Error: unable to get File " + xmlrootpath + file.InnerText.ToString(),0, 0, "",0,0);
                                                                                // A listed file that has vanished since the initial
                                                                                // check clears overall success; FileName may stay
                                                                                // empty and stop this unit below.
                                                                                _bAllUpdatesSuccessfull = false;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else if (entry.hwversion <= Convert.ToInt32(hw.Attributes["HWMax"].InnerText))
                                                                {
                                                                    foreach (XmlNode file in hw.ChildNodes)
                                                                    {
                                                                        if (PrgType == (EV_UPDATE_PRG_TYPE)(Convert.ToUInt16(file.Attributes["FileID"].InnerText)))
                                                                        {
                                                                            if (File.Exists(xmlrootpath + file.InnerText))
                                                                            {
                                                                                FileName = xmlrootpath + file.InnerText;
                                                                                RaiseOnSendStatus(Status.OK, "Get File " + xmlrootpath + file.InnerText.ToString(),0, 0, "",0,0);
                                                                                Final = Convert.ToBoolean(Convert.ToByte(file.Attributes["Final"].InnerText));
                                                                            }
                                                                            else
                                                                            {
                                                                                RaiseOnSendStatus(Status.WARNING, "Error: unable to get File " + xmlrootpath + file.InnerText.ToString(),0, 0, "",0,0);
                                                                                _bAllUpdatesSuccessfull = false;
                                                                            }
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            //-----------------------------------------------------
                                            //Send the file sector by sector
                                            //-----------------------------------------------------
                                            if (FileName == "")
                                            {
                                                // With no matching file the unit is abandoned:
                                                // overall success is cleared and the break leaves
                                                // the pass loop, so the next unit follows.
                                                RaiseOnSendStatus(Status.ERROR, "Couldn't find file to update FI " + FIUpdateIM.FIID + " HwVers " + entry.hwversion + " ProgType " + PrgType,0, 0, "",0,0);
                                                _bAllUpdatesSuccessfull = false;
                                                break;
                                            }

                                            // Opened for read only; it is closed after the sector
                                            // loop, which catches its own exceptions.
                                            fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);

                                            FinalSector = 0;
                                            filepos = 0;
                                            fslength = fs.Length;
                                            Sector = 0;

                                            bytesRead = 0;

                                            // Cleared before the transfer so that the wait after a
                                            // flashloader write only ends on a registration that
                                            // happens after this file.
                                            _bFIUpdateRegistered = false;

                                            // Flashloader mode applies to the wrapper with FIID 3
                                            // while the file is not Final; in that mode
                                            // OnStatusChange skips the lock and key exchange on
                                            // re-registration.
                                            if ((FIUpdateIM.FIID == 3) && (Final == false))
                                            {
                                                _bFlashloader = true;
                                            }
                                            else
                                            {
                                                _bFlashloader = false;
                                            }


                                            // Reads up to seclen bytes per sector, and the unit's
                                            // reply sets the next length. For example, a 300-byte
                                            // file with a constant 128-byte length gives sectors
                                            // of 128, 128 and 44 bytes, and the third one reaches
                                            // the end and is final.
                                            do
                                            {   // Check if file is ready ( End of File)

                                                buffer = new byte[seclen];
                                                bytesRead = fs.Read(buffer, 0, seclen);
                                                filepos = filepos + bytesRead;

                                                // An empty file reaches this on its first read (0 ==
                                                // 0), so a single final sector with 0 bytes is sent.
                                                if (filepos == fslength)
                                                {	// Finalize 
                                                    FinalSector = 1;
                                                }

                                                try
                                                {
                                                    // The final sector waits for EV_UPDATE_COMPLETED.
                                                    // Every path through this branch ends in break, so
                                                    // the plain write further down only ever sends
                                                    // non-final sectors.
                                                    if (FinalSector == 1)
                                                    {
                                                        OptFIEvnt = null;
                                                        ResultFIEvent = null;
                                                        try
                                                        {
                                                            FIUpdateIM.ReqResEvt(new FUpdateWriteSector_Req(FinalSector, Sector, (ushort)bytesRead, buffer), 2000, 10000, ref OptFIEvnt, EV_UPDATE_COMPLETED, 30000, ref ResultFIEvent);

                                                            if (OptFIEvnt != null)
                                                            {
                                                                res2 = new FUpdateWriteSector_Res(OptFIEvnt);
                                                                if (res2.Status == FI_STATE.OK)
                                                                {	// ok , proceed with next block
                                                                    Sector++;
                                                                    // Progress in 128-byte units: after 256 bytes of a
                                                                    // 300-byte file the range is 2 and the position is
                                                                    // 2.
                                                                    RaiseOnSendStatus(Status.INFO, "Write Sector " + FinalSector.ToString() + " " + Sector.ToString() + " " + bytesRead.ToString(), (int)fslength / 128, (int)filepos / 128, PrgType.ToString(), _UpdateRunningCount,_UpdateRequiredCount);
                                                                    // The unit dictates the next block length; a reply
                                                                    // of 0 makes the next read return 0 bytes, which
                                                                    // ends the loop without a final sector.
                                                                    seclen = res2.NextBlockLen;
                                                                }
                                                                else
                                                                {
                                                                    RaiseOnSendStatus(Status.ERROR, "Error: F_WRITE_SECTOR failed" + res2.Status.ToString() + " " + FinalSector.ToString() + " " + Sector.ToString() + " " + bytesRead.ToString(), (int)fslength, (int)filepos, PrgType.ToString(),0,0);
                                                                    if (Final)
                                                                    {	// at the end it is possible that the instrument reboots immediate..
                                                                        Final = false;
                                                                    }
                                                                    break;
                                                                }
                                                            }
                                                            if (ResultFIEvent != null)
                                                            {
                                                                try
                                                                {
                                                                    // The block length is reset to 128 for the next file
                                                                    // or pass.
                                                                    seclen = 128;
                                                                    new Update_Completed_Evt(OptFIEvntPackage);
                                                                    RaiseOnSendStatus(Status.OK, "EV_UPDATE_COMPLETED", (int)fslength / 128, (int)filepos / 128, "" + PrgType.ToString(),0,0);
                                                                    // Completion is reported for the unit only when the
                                                                    // file was marked Final; an intermediate file just
                                                                    // ends this pass.
                                                                    if (Final == true)
                                                                    {
                                                                        RaiseOnSendStatus(Status.INFO, "Update " + entry.name + " completed",0, 0, "",0,0);
                                                                    }
                                                                    break;

                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    RaiseOnSendStatus(Status.WARNING, "Exeception Update Completed Evt: " + ex.Message,0, 0, "",0,0);
                                                                    if (Final)
                                                                    {	// at the end it is possible that the instrument reboots..
                                                                        Final = false;
                                                                    }
                                                                    break;

                                                                }
                                                            }
                                                            // Reaching this means the response arrived without
                                                            // the completion event. Final is cleared so the pass
                                                            // loop tries again.
                                                            RaiseOnSendStatus(Status.WARNING, "Error: EV_UPDATE_COMPLETETD missed",0, 0, "",0,0);
                                                            if (Final)
                                                            {	// at the end it is possible that the instrument reboots..
                                                                Final = false;
                                                            }
                                                            break;


                                                        }
                                                        catch (Exception )
                                                        {
                                                            // ReqResEvt may throw after the response has already
                                                            // been stored in the ref parameters, so the same
                                                            // checks are repeated on whatever arrived.
                                                            if (OptFIEvnt != null)
                                                            {
                                                                res1 = new FUpdateWriteSector_Res(OptFIEvnt);
                                                                if (res1.Status == FI_STATE.OK)
                                                                {	// ok , proceed with next block
                                                                    Sector++;
                                                                    RaiseOnSendStatus(Status.INFO, "Write Sector " + FinalSector.ToString() + " " + Sector.ToString() + " " + bytesRead.ToString(), (int)fslength / 128, (int)filepos / 128, PrgType.ToString(), _UpdateRunningCount, _UpdateRequiredCount);
                                                                    seclen = res1.NextBlockLen;
                                                                }
                                                                else
                                                                {
                                                                    RaiseOnSendStatus(Status.ERROR, "Error: F_WRITE_SECTOR failed" + res1.Status.ToString() + " " + FinalSector.ToString() + " " + Sector.ToString() + " " + bytesRead.ToString(), (int)fslength, (int)filepos, PrgType.ToString(),0,0);
                                                                    if (Final)
                                                                    {	// at the end it is possible that the instrument reboots immediate..
                                                                        Final = false;
                                                                    }
                                                                    break;
                                                                }

                                                            }

                                                            if (ResultFIEvent != null)
                                                            {
                                                                try
                                                                {
                                                                    seclen = 128;
                                                                    new Update_Completed_Evt(OptFIEvntPackage);
                                                                    RaiseOnSendStatus(Status.OK, "EV_UPDATE_COMPLETED", (int)fslength / 128, (int)filepos / 128, "" + PrgType.ToString(),0,0);
                                                                    if (Final == true)
                                                                    {
                                                                        RaiseOnSendStatus(Status.INFO, "Update " + entry.name + " completed",0, 0, "",0,0);
                                                                    }
                                                                    break;

                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    RaiseOnSendStatus(Status.WARNING, "Exeception Update Completed Evt: " + ex.Message,0, 0, "",0,0);
                                                                    if (Final)
                                                                    {	// at the end it is possible that the instrument reboots..
                                                                        Final = false;
                                                                    }
                                                                    break;

                                                                }
                                                            }

                                                            RaiseOnSendStatus(Status.WARNING, "Error: EV_UPDATE_COMPLETETD missed",0, 0, "",0,0);
                                                            if (Final)
                                                            {	// at the end it is possible that the instrument reboots..
                                                                Final = false;
                                                            }
                                                            break;

                                                        }

                                                    }

                                                    // Non-final sector: a plain request and response
                                                    // with no event. A status other than OK abandons the
                                                    // file, and Final is cleared so the pass loop
                                                    // retries.
                                                    res = new FUpdateWriteSector_Res(FIUpdateIM.ReqRes(new FUpdateWriteSector_Req(FinalSector, Sector, (ushort)bytesRead, buffer)));
                                                    if (res.Status == FI_STATE.OK)
                                                    {	// ok , proceed with next block
                                                        Sector++;
                                                        RaiseOnSendStatus(Status.INFO, "Write Sector " + FinalSector.ToString() + " " + Sector.ToString() + " " + bytesRead.ToString(), (int)fslength / 128, (int)filepos / 128, PrgType.ToString(), _UpdateRunningCount, _UpdateRequiredCount);
                                                        seclen = res.NextBlockLen;
                                                    }
                                                    else
                                                    {
                                                        RaiseOnSendStatus(Status.ERROR, "Error: F_WRITE_SECTOR failed" + res.Status.ToString() + " " + FinalSector.ToString() + " " + Sector.ToString() + " " + bytesRead.ToString(), (int)fslength, (int)filepos, PrgType.ToString(),0,0);
                                                        if (Final)
                                                        {	// at the end it is possible that the instrument reboots immediate..
                                                            Final = false;
                                                        }
                                                        break;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A transport exception abandons the file in the
                                                    // same way as a failed status.
                                                    RaiseOnSendStatus(Status.WARNING, "F_WRITE_SECTOR Request Error:" + ex.Message,0, 0, "",0,0);
                                                    if (Final)
                                                    {	// at the end it is possible that the instrument reboots..
                                                        Final = false;
                                                    }
                                                    break;
                                                }

                                            } while ((bytesRead != 0) && (FinalSector != 1));
                                            fs.Close();

                                            // --------------------------------------------------------------
                                            // Event will loose for FIs using a flashloader,hence do nothing 
                                            // and wait until the FI reregisters at the IM
                                            // --------------------------------------------------------------
                                            if ((entry.FIUpdate == (byte)FInfo.FI_IM) && (PrgType != EV_UPDATE_PRG_TYPE.UPDATE_PRG_Update_App))
                                            {
                                                for (int i1 = 0; i1 < 300; i1++)
                                                {
                                                    Thread.Sleep(100);
                                                    if (_bFIUpdateRegistered)
                                                    {	// When the FI reregisters , then continue
                                                        Thread.Sleep(1000);
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                Thread.Sleep(8000);
                                            }
                                        }
                                    } while (Final == false);
                                }
                            }
                        }
                    }

                    // Taken before the package-version store and the restart, so later warnings do
                    // not change the final result.
                    this._bUpdateSuccessfullFinal = this._bAllUpdatesSuccessfull;

                    // Write new package version to the IM
                    if (this._bAllUpdatesSuccessfull)
                    {
                        if ((this.behavior != Behavior.UPDATE_ALL_REGISTERED_FI) || ((_FIIM.FIStatus & EFIStatus.READY)== EFIStatus.READY))
                        {
                            try
                            {
                                OptFIEvntPackage = null;
                                ResultFIEventPackage = null;

                                // Stores the package version with its type letter as written,
                                // which replaces the lower-case value stored before the update
                                // loop.
                                data = GetPackageVersion(version, false);
                                _FIIM.ReqResEvt(new FStoreVariable_Req((ushort)VARIABLEIDs.VAR_PACKAGE_VERSION, BinConvert.VersInfoToBytes(data)), 1000, 2000, ref OptFIEvntPackage, EV_STORE_VARIABLE, 10000, ref ResultFIEventPackage);

                                if (OptFIEvntPackage != null)
                                {
                                    res3 = new FStoreVariable_Res(OptFIEvntPackage);
                                    if (res3.Status != FI_STATE.XLATE_API_OK)
                                    {
                                        RaiseOnSendStatus(Status.WARNING, "F_STORE_VARIABLE package version Error - Status:" + res3.Status.ToString(),0, 0, "",0,0);
                                    }
                                }
                                else
                                {
                                    RaiseOnSendStatus(Status.WARNING, "Response F_STORE_VARIABLE package version MISSING",0, 0, "",0,0);
                                }


                                if (ResultFIEventPackage != null)
                                {
                                    evt1 = new StoreVariable_Evt(ResultFIEventPackage);
                                    RaiseOnSendStatus(Status.OK, "EV_STORE_VARIABLE package version Status: " + evt1.Status.ToString(),0, 0, "",0,0);
                                }
                                else
                                {
                                    RaiseOnSendStatus(Status.WARNING, "Event EV_STORE_VARIABLE package version MISSING",0, 0, "",0,0);
                                }
                            }
                            catch (Exception ex)
                            {
                                RaiseOnSendStatus(Status.WARNING, "Exception store package version: " + ex.Message, 0, 0, "", 0, 0);
                            }
                        }
                    }

                    // Restart the instrument
                    if (!SuppressRestart)
                    {
                        if ((this.behavior != Behavior.UPDATE_ALL_REGISTERED_FI) || ((_FIIM.FIStatus & EFIStatus.READY) == EFIStatus.READY))
                        {
                            try
                            {
                                // Reset before sending, so that an earlier instrument-ready event
                                // cannot end the wait early. A timeout of WaitOne is not reported.
                                _RestartInstrumentEvent.Reset();
                                Trace.WriteLine("Restarting IM");
                                _FIIM.SendReq(new FRestartFromFlash_Req());
                                RaiseOnSendStatus(Status.OK, "Send Restart From Flash",0, 0, "",0,0);
                                _RestartInstrumentEvent.WaitOne(30000);
                            }
                            catch (Exception ex)
                            {
                                RaiseOnSendStatus(Status.WARNING, "Exception in Restart instrument" + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
                            }
                        }
                    }
                    #endregion
                }

                #region Close SNPConnection
                // Runs on every path, including the missing-file abort; it does nothing when no
                // connection was opened.
                try
                {
                    if (_snpConnectionOpened)
                    {
                        // OnStatusChange is detached first, so unregistering and closing no longer
                        // re-register drivers or change flags.
                        _FIIM.OnStatusChange -= new OnStatusChange(OnStatusChange);
                        // Unregister as FI driver for FI's
                        if ((this.behavior != Behavior.UPDATE_ALL_REGISTERED_FI) || ((_FIIM.FIStatus & EFIStatus.READY) == EFIStatus.READY))
                        {
                            // A non-zero result is only traced and reported; the close goes ahead
                            // anyway.
                            EErrCode State = _FIIM.UnregisterAsFIDrv();
                            if (State != 0)
                            {
                                Trace.WriteLine(String.Format("FIIM.UnregisterAsFIDrv failed - State: {0}", State));
                                RaiseOnSendStatus(Status.WARNING, "UnregisterAsFIDrv problem" ,0, 0, "",0,0);
                                Thread.Sleep(500);
                            }
                        }

                        // Close SNP-Connection
                        if (_FIIM.Close() != 0)
                        {
                            RaiseOnSendStatus(Status.WARNING, "Close FIIM problem",0, 0, "",0,0);
                            Thread.Sleep(500);
                        }
                        _FIIM = null;

                        FIWrapper.FIWrapper.DestroyAllWrapper();

                        // Cleared so that the next StartUpdate on this instance opens a new
                        // connection.
                        this._snpConnectionOpened = false;
                        Thread.Sleep(500);
                        RaiseOnSendStatus(Status.OK, "SNP connection closed",0, 0, "",0,0);
                    }
                }
                catch (Exception ex)
                {
                    RaiseOnSendStatus(Status.WARNING, "Exception in Close_SNP" + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
                }
                #endregion

                // UPDATE_SUCCESSFULL requires that every discovered unit answered, every selected
                // file was found and every unit finished within its pass limit.
                if (_bUpdateSuccessfullFinal)
                {
                    RaiseOnSendStatus(Status.UPDATE_SUCCESSFULL, "!!! Update Successful !!!",0, 0, "",0,0);
                }
                else
                {
                    RaiseOnSendStatus(Status.UPDATE_FAILED, "!!! Update FAILED !!!",0, 0, "",0,0);
                }
        }
            catch (ThreadAbortException ex)
            {
                RaiseOnSendStatus(Status.WARNING, "Update thread aborted: " + ex.Message, 0, 0, "", 0, 0);
            }

		}



		/// <summary>
		/// Parses a package version such as "X12.3.4": the first character becomes Type (as its
		/// ASCII byte, lower-cased when asked), the rest of the first part becomes Major (12), then
		/// Sub (3) and Steps (4). Fewer than three dot-separated parts throw
		/// IndexOutOfRangeException, and a number above 255 throws OverflowException.
		/// </summary>
		private static VersionInfo GetPackageVersion(string PackageVersionXML, bool ForceTypeInLowerCase)
		{
			string st = PackageVersionXML;
			string[] words = st.Split(new char[] { '.', '.' });
			VersionInfo xx;
			byte[] type = new byte[1];
			char[] ch = new char[1];
			if (!ForceTypeInLowerCase)
				ch[0] = Convert.ToChar(words[0].Substring(0, 1));
			else
				ch[0] = Convert.ToChar(words[0].Substring(0, 1).ToLower());
			// ASCII encoding turns a non-ASCII first character into '?' instead of throwing.
			type = System.Text.Encoding.ASCII.GetBytes(ch);
			xx.Type = type[0];
			xx.Major = Convert.ToByte(words[0].Substring(1));
			xx.Sub = Convert.ToByte(words[1]);
			xx.Steps = Convert.ToByte(words[2]);
			return xx;
		}



		//-----------------------------------------------------------
		// Unlock instrument
		//-----------------------------------------------------------
		internal void tryUnlockInstrument(object dummy)
		{
			for (int i1 = 0; i1 < 30; i1++)
			{
				try
				{
					FGetLock_Res res = new FGetLock_Res(_FIIM.ReqRes(new FGetLock_Req(F_GET_LOCK_ACCESSLEVEL.Level)));
					if (res.Status == FI_STATE.OK)
					{
						RaiseOnSendStatus(Status.OK, String.Format("F_GET_LOCK Status {0}, Lock {1}", res.Status, res.Lock),0, 0, "",0,0);
						uint key = _FIIM.CalcNewKey(res.Lock, (uint)F_GET_LOCK_ACCESSLEVEL.Level);
						FTryKey_Res res2 = new FTryKey_Res(_FIIM.ReqRes(new FTryKey_Req(key)));
						RaiseOnSendStatus(Status.OK, String.Format("F_TRY_KEY Status {0}", res2.Status),0, 0, "",0,0);
						break;
					}
					Thread.Sleep(1000);
				}
				catch (Exception ex)
				{
					RaiseOnSendStatus(Status.WARNING, "Exception_GetLock_TryKey" + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
				}
			}
			Thread.Sleep(1000);
		}



		//-----------------------------------------------------------
		// OnStatusChange Event Handler
		// - Called if FI gets registered or unregistered
		//-----------------------------------------------------------
		private void OnStatusChange(Object sender, EFIStatus FIStatus)
		{
			if (sender == _FIIM)
			{	// Event for FIIM

				Trace.WriteLine(string.Format("OnStatusChange IM - New state: {0}", FIStatus));

				if (FIStatus == EFIStatus.READY)
				{
					RaiseOnSendStatus(Status.OK, "FIDarwinIM registered",0, 0, "",0,0);
					try
					{
						// Re-checks the live status for exact equality with READY, so a status
						// that carries further flags besides READY skips registration.
						if (_FIIM.FIStatus == EFIStatus.READY)
						{
							// The update list is handed over before either driver registers.
							_FIIM.SetFIUpdList(_FIUpdList);
							if (_FIUpdateIM.RegisterAsFIDrv() == 0)
							{
								RaiseOnSendStatus(Status.OK, "FIDarwinIMUpdate Drv registered",0, 0, "",0,0);
							}
							else
							{
								RaiseOnSendStatus(Status.WARNING, "FIDarwinIMUpdate Drv registration FAILED!",0, 0, "",0,0);
							}

							// Only a successful IM driver registration sets _bFIUpdateRegistered;
							// a failed update-driver registration above still lets the run
							// continue.
							if (_FIIM.RegisterAsFIDrv() == 0)
							{
								RaiseOnSendStatus(Status.OK, "FIDarwinIM Drv registered",0, 0, "",0,0);
								if (!_bFlashloader)
								{
									// The lock and key exchange is skipped in flashloader mode;
									// its status results are reported but not checked.
									FGetLock_Res res = new FGetLock_Res(_FIIM.ReqRes(new FGetLock_Req(F_GET_LOCK_ACCESSLEVEL.Level)));
									RaiseOnSendStatus(Status.OK, String.Format("F_GET_LOCK - Status {0}", res.Status),0, 0, "",0,0);
									uint key = _FIIM.CalcNewKey(res.Lock, (uint)F_GET_LOCK_ACCESSLEVEL.Level);
									FTryKey_Res res2 = new FTryKey_Res(_FIIM.ReqRes(new FTryKey_Req(key)));
									RaiseOnSendStatus(Status.OK, String.Format("F_TRY_KEY - Status {0}", res2.Status),0, 0, "",0,0);
								}
								_bFIUpdateRegistered = true;
							}
							else
							{
								RaiseOnSendStatus(Status.WARNING, "FIDarwinIM Drv registration FAILED!",0, 0, "",0,0);
							}
						}
					}
					catch (Exception ex)
					{
						Trace.WriteLine( ex.ToString());
						RaiseOnSendStatus(Status.WARNING, "Exeption_RegisterAsFIDrv - " + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
					}
				}
				else
				{
					RaiseOnSendStatus(Status.OK, "Unregistration: FIIM unregistered",0, 0, "",0,0);
				}
			}

			// Event for FIs - File Update is registered 
			for (int i = 0; i < _FIArrayList.Count; i++)
			{
				if (sender != _FIIM)
				{
					try
					{
						FIentry f = (FIentry)_FIArrayList[i];
						Brimeto.TJ.FIDarwinUpdateWrapper.FIDarwinUpdate FI = (Brimeto.TJ.FIDarwinUpdateWrapper.FIDarwinUpdate)sender;
						// Every entry with a matching FIUpdate is marked, so a unit with several
						// hardware ranges has all of its entries flagged together.
						if (FI.FIID == f.FIUpdate)
						{
							if (FIStatus == EFIStatus.READY)
							{
								f.registered = true;
							}
							// Written back even when the status was not READY, which leaves the
							// entry unchanged.
							_FIArrayList[i] = f;
						}
					}
					catch (Exception ex)
					{
						RaiseOnSendStatus(Status.WARNING, "Exeption set registered flag in Arraylist" + String.Format("Msg: {0}", ex.Message),0, 0, "",0,0);
					}
				}
			}
		}

		//-------------------------------------------------------------------
		// Unexpected event handler
		// - Instrument ready after restart, error reports
		//-------------------------------------------------------------------
		private void OnUnexpectedEvent(Object sender, SNPFIMsg Msg)
		{

			lock (SyncLock_Frame)
			{
				try
				{
					if (Msg.FunctID == EV_INSTRUMENT_READY)
					{
						Trace.WriteLine("EV_INSTRUMENT_READY received");
						// Releases the wait in StartUpdate after the restart request; if the event
						// arrives before Reset is called there, it is discarded.
						_RestartInstrumentEvent.Set();
					}
					if (Msg.FunctID == (ushort)EventIDs.EV_ERROR)
					{
						Error_Evt ev = new Error_Evt(Msg);
						RaiseOnSendStatus(Status.ERROR, string.Format("Error: {0}", ev.Error.ToString()),0, 0, "",0,0);
					}
					if (Msg.FunctID== (ushort)EventIDs.EV_LONG_ERROR)
					{
						LongError_Evt ev = new LongError_Evt(Msg);
						RaiseOnSendStatus(Status.ERROR, string.Format("Error: {0}, ReportingFI: {1}, Info: {2}", ev.Error.ToString(), ev.ReportingFI.ToString(), ev.Info),0, 0, "",0,0);
					}

				}
				catch (Exception ex)
				{
					RaiseOnSendStatus(Status.WARNING, "Exception in OnIMUnexpectedEvent " + String.Format("{0}", ex.Message),0, 0, "",0,0);
				}
			}
		}
	}
}
