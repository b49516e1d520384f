using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using SNPMasterMCPP;
using System.Reflection;
using System.IO;
using Microsoft.Win32;

namespace FIWrapper
{
  /// <summary>
  /// Wrapper class for SNP FIs providing high-level functions to handle the communication with the FI.
  /// </summary>
  /// <remarks>
  /// <font color="#000000">Any application using a library derived from the FI Wrapper to communicate with a Brimeto product has to ensure the following the following:
  /// <ul type=disc>
  /// <li>Locate the Device (optionally using the corresponding Device Manager class), register (optionally <see cref="SNPMasterMCPP.CSNPDll.StartGatherPeripherals">"SNPMaster.StartGatherPeripherals"</see>) and <see cref="SNPMasterMCPP.CSNPDll.DrvReg(bool)">"initialize"</see> the SNP master.
  /// <li>Create the corresponding FI Wrapper instance after the SNP master initialization; the constructor of the FI Wrapper <see cref="SNPMasterMCPP.FIEntry">registers</see> the first available instance of the corresponding FI or the instance with the corresponding device. If no instance was found then the application gets notified with the event <see cref="FIWrapper.OnUnassignedFI">"OnUnassignedFI"</see>.
  ///	<li>After Initialization of the instance of the FI Wrapper, the event <see cref="FIWrapper.OnStatusChange">"OnStatusChange"</see> informs the application that the FI Wrapper is initialized with an instance of the corresponding FI.
  ///	<li>Use of event <see cref="FIWrapper.raise_OnInternalSNPMsg">OnInternalSNPMsg</see> or <see cref="FIWrapper.ReqRes">ReqRes</see> to define the instance of the SNP master to use with the consecutive operations.
  ///	<li>Possibly use of the methods <see cref="SNPMasterMCPP.CSNPDll.SelectFI"/> and <see cref="SNPMasterMCPP.CSNPDll.SelectFIForGivenDev"/>.
  ///	<li>Instance of the FI Wrapper sends requests to the FI using the method <see cref="FIWrapper.ReqRes">"ReqRes"</see>.
  ///	<li>The event <see cref="FIWrapper.OnUnexpectedEvent">"OnUnexpectedEvent"</see> informs the application about unexpectedly received events from the FI.
  ///	<li>The methods <see cref="FIWrapper.ReqResEvt">ReqResEvt</see>, <see cref="FIWrapper.ReqResEvt_Special">ReqResEvt_Special</see>, <see cref="FIWrapper.WaitForEvt">WaitForEvt</see> use the ability of the FI to generate important events.
  ///	<li>When a low lewel of communication is required then the methods <see cref="FIWrapper.SendReq">"SendReq"</see> and <see cref="SNPMasterMCPP.SNPIntMsg.SNPIntMsg(ESNPInternalMsg, byte, int)">"SNPIntMsgSNPFIMsg"</see> can be used.
  ///	<li>Finally the application has to ensure correct closing of all opened channels using the methods <see cref="SNPMasterMCPP.CSNPDll.StopGatherPeripherals">"StopGatherPeripherals"</see>, <see cref="SNPMasterMCPP.CSNPDll.DrvUnreg">"DrvUnreg"</see>, and disposal of <see cref="SNPMasterMCPP.CSNPDll">SNPMaster class</see>.
  ///	</ul>
  /// </font>
  /// </remarks>
  public abstract class FIWrapper
  {
    private static uint DEF_SEND_TOUT = 1000;
    private static uint DEF_RESP_TOUT = 2000;
    private static uint DEF_FIDRV_SERNR = 1;
    private static CSNPDll _SNPDll;
    private static ArrayList _FIWrapperList = new ArrayList();
    private static ArrayList _PendReqList = new ArrayList();
    private static EDrvType _DrvType; // Internal Com port, Bluetooth, GPRS, ...
    private static bool _bLogOn = false;
    private static object _SynchObject = new object(); // object for thread synchronisation

    private EFIStatus _FIStatus = EFIStatus.NONE;
    private ArrayList _RegFIEntryList; // List of SNPMessage.FIEntry
    protected byte _FIID; // FI ID
    protected byte _FIDrvID; // SNP FIDrvID
    protected uint _DevID; // Device ID the FI Wrapper object is registered with the SNP master, uint.MaxValue if driver is registered itself

    /// <summary>Registry key holding the radio link layer settings.</summary>
    public static string RadioRegKey = "SOFTWARE\\Brimeto\\RadioLinkLayerSettings";

    /// <summary>Check All registered FI instances for a certain FI type.</summary>
    /// <param name="FIID">Check for registered FIs with this ID.</param>
    /// <returns>This function returns an array of FIEntry objects that contain the attributes of all registered FIs</returns>
    public static List<FIEntry> EnumerateFIInstances(byte FIID)
    {
      // Entries come from the SNP master at call time; the result is empty, never null, when no
      // registered FI has the given ID.
      int i;
      List<FIEntry> Entries = null;
      List<FIEntry> FIList = null;

      FIList = new List<FIEntry>();

      // _SNPDll must be assigned before this call, otherwise a NullReferenceException is thrown.
      Entries = _SNPDll.GetRegisteredFIList();

      for (i = 0; i < Entries.Count; i++)
      {
        if (Entries[i].btFIID == FIID)
        {
          FIList.Add(Entries[i]);
        }
      }
      return FIList;
    }

    /// <summary>Destroy all Instances of FIWrappers.
    /// <br> Called typically after CSNPDll class got destroyed to ensure destruction of all internal objects reference by the SNPMaster.
    /// <br> If an application wants to re-initialize the CSNPDll objects the SNPMaster has to destroy all FIWrapper instances before calling <see cref="SNPMasterMCPP.CSNPDll.DrvReg(bool)">"DrvReg"</see>.
    /// </summary>
    public static void DestroyAllWrapper()
    {
      // The wrapper list is replaced with a fresh instance after clearing; the pending list is
      // cleared under its own lock and kept, as other threads lock and release that object.
      if (_FIWrapperList != null)
      {
        _FIWrapperList.Clear();
        _FIWrapperList = new ArrayList();
      }
      if (_PendReqList != null)
      {
        Monitor.Enter(_PendReqList);
        _PendReqList.Clear();
        Monitor.Exit(_PendReqList);
      }
    }

    /// <summary>Constructor for FI wrappers that need multiple SNP interfaces (like DSNP-GSM-FI or DSNP-GSM-NTRIP-FI).</summary>
    /// <param name="FIID">FI ID of the managed FI.</param>
    /// <param name="FIDrvID">Driver ID used for the communication with the managed FI.</param>
    /// <param name="DevID">Device ID of the FI Wrapper, the FI Wrapper can only handle instances of the managed FI assigned to this device (use <see cref="CSNPDll.GetAttachedEDevices">GetAttachedEDevices</see>)."DevID" can be uint.MaxValue when the driver is registered itself.</param>
    /// <param name="OnSChange">Delegate function for event to signal changes in the FI Wrapper status.</param>
    protected FIWrapper(byte FIID, byte FIDrvID, uint DevID, OnStatusChange OnSChange)
    {
      _FIID = FIID;
      _FIDrvID = FIDrvID;
      _FIStatus = EFIStatus.NONE;
      _DevID = DevID;
      // Only this constructor subscribes a status handler; wrappers built with the single
      // interface constructor must subscribe to OnStatusChange themselves.
      OnStatusChange += OnSChange;
      _RegFIEntryList = new ArrayList();
    }

    /// <summary>Constructor for FI wrappers that need a single SNP interface.</summary>
    /// <param name="FIID">FI ID of the managed FI.</param>
    /// <param name="FIDrvID">Driver ID used for the communication with the managed FI.</param>
    /// <remarks>This constructor does not allow to select the device</remarks>
    /// <remarks>When the wrapper is called to wait for events the event corresponding to the serial number returned from the function [172] on an applied setting is handled by the FI.
    ///<br>(So the application should wait for the event only after application of FIStatus). 
    /// <br>The FIWrapper handles the event before the events for any outstanding applied receive status settings are sent to the application.
    /// <br>(Application should not add a pending request on the corresponding event for any outstanding applied receive status setting).</remarks>
    protected FIWrapper(byte FIID, byte FIDrvID)
    {
      _FIID = FIID;
      _FIDrvID = FIDrvID;
      _FIStatus = EFIStatus.NONE;
      // uint.MaxValue means the wrapper accepts any device: every matching routine treats it as a
      // wildcard on the device ID.
      _DevID = uint.MaxValue;
      _RegFIEntryList = new ArrayList();
    }

    /// <summary>Id of the connected FI.</summary>
    /// <remarks>Similar to the NMEA FIDIDs from the FITable document.</remarks>
    public byte FIID
    {
      get { return _FIID; }
    }

    /// <summary>Identifier for this instance in the communication with FIs</summary>
    public byte FIDrvID
    {
      get { return _FIDrvID; }
    }

    /// <summary>Status of the FI Wrapper.</summary>
    public EFIStatus FIStatus
    {
      get { return _FIStatus; }
    }

    /// <summary>ID of the device the wrapper is connected with.</summary>
    public uint DevID
    {
      get { return _DevID; }
    }

    /// <summary>Notifies application of new, not registered FI instances.</summary>
    /// <returns>Returns a list of not registered FI instances with their attributes.</returns>
    public static event OnUnassignedFI OnUnassignedFI; // static event

    /// <summary>Raises the event OnUnassignedFI.</summary>
    protected static void raise_OnUnassignedFI(FIEntry value0)
    {
      // The delegate is copied to a local first so an unsubscribe on another thread between the
      // null check and the call cannot cause a NullReferenceException.
      OnUnassignedFI Handler = OnUnassignedFI;
      if (Handler != null)
        Handler(value0);
    }

    /// <summary>Notifies app of changes in FIWrapper status.</summary>
    /// <returns>Returns the FI Mode of operation, FI Status, Device ID and FI ID.</returns>
    public event OnStatusChange OnStatusChange;  // Event to inform app about changes in the FI status

    /// <summary>Raises the event OnStatusChange.</summary>
    protected void raise_OnStatusChange(object value0, EFIStatus value1)
    {
      OnStatusChange Handler = OnStatusChange;
      if (Handler != null)
        Handler(value0, value1);
    }

    /// <summary>Notifies app of unexpectedly received SNP messages.</summary>
    /// <returns>Returns the unexpectedly received <see cref="SNPMasterMCPP.SNPFIMsg">SNPFIMessage</see>.</returns>
    public event OnUnexpectedEvent OnUnexpectedEvent;  // Event to inform app about unexpectedly events received from the FI

    /// <summary>Raises the event OnUnexpectedEvent.</summary>
    protected void raise_OnUnexpectedEvent(object value0, SNPFIMsg value1)
    {
      OnUnexpectedEvent Handler = OnUnexpectedEvent;
      if (Handler != null)
        Handler(value0, value1);
    }

    /// <summary>Notifies app of unexpectedly received SNP messages.</summary>
    /// <returns>Returns the unexpectedly received <see cref="SNPMasterMCPP.SNPFIMsg">"SNPFIMessage"</see>.</returns>
    public event OnUnexpectedResponse OnUnexpectedResponse; // Event to inform app about unexpectedly received response messages from the FI

    /// <summary>Raises the event OnUnexpectedResponse.</summary>
    protected void raise_OnUnexpectedResponse(object value0, SNPFIMsg value1)
    {
      OnUnexpectedResponse Handler = OnUnexpectedResponse;
      if (Handler != null)
        Handler(value0, value1);
    }

    /// <summary>Event to inform app about internal SNP messages.</summary>
    /// <returns>Returns <see cref="SNPMasterMCPP.SNPIntMsg">"SNPIntMsg"</see> that corresponds to the corresponding <see cref="SNPMasterMCPP.ESNPInternalMsg">"SNPMasterMCPP.ESNPInternalMsg"</see>.</returns>
    public event OnInternalSNPMsg OnInternalSNPMsg;  // Event to inform app about internal SNP messages

    /// <summary>Raises the event OnInternalSNPMsg.</summary>
    protected void raise_OnInternalSNPMsg(object value0, SNPIntMsg value1)
    {
      OnInternalSNPMsg Handler = OnInternalSNPMsg;
      if (Handler != null)
        Handler(value0, value1);
    }

    /// <summary>Returns the SNPFIMsg response on ReqMsg with the default timeout value.</summary>
    /// <param name="ReqMsg">Request for FI containing.</param>
    /// <returns>This function returns response on the request after a default timeout (uint nDefaultTimeout = 1000) or the timeout error message</returns>
    public SNPFIMsg ReqRes(SNPFIMsg ReqMsg)
    {
      SNPFIMsg ret = ReqRes(ReqMsg, DEF_SEND_TOUT, DEF_RESP_TOUT);
      return ret;
    }

    /// <summary>Returns the SNPFIMsg response on ReqMsg with the specified timeout value.</summary>
    /// <param name="ReqMsg">Request for FI containing.</param>
    /// <param name="RespTOut">Timeout for response.</param>
    /// <returns>This function returns response on the request after a timeout (uint nTimeout = [specified value]) or the timeout error message</returns>
    public SNPFIMsg ReqRes(SNPFIMsg ReqMsg, uint RespTOut)
    {
      SNPFIMsg ret = ReqRes(ReqMsg, DEF_SEND_TOUT, RespTOut);
      return ret;
    }

    /// <summary>Returns the SNPFIMsg response on ReqMsg with the specified timeout value.</summary>
    /// <param name="ReqMsg">Request for FI containing.</param>
    /// <param name="SendTOut">Timeout for sending the request.</param>
    /// <param name="RespTOut">Timeout for response.</param>
    /// <returns>This function returns response on the request after a timeout (uint nTimeout = [specified value]) or the timeout error message</returns>
    public SNPFIMsg ReqRes(SNPFIMsg ReqMsg, uint SendTOut, uint RespTOut)
    {
      PendReqEntry PRE = null;
      SNPFIMsg RespMsg = null;

      // Addressee and sender are overwritten on the caller's message object, so any values set by
      // the caller are lost.
      ReqMsg.FIAddressee = FIID; // Copying FIAddressee from FIID
      ReqMsg.FISender = FIDrvID; // Copying FISender from FIDrvID

      if (_bLogOn)
        WriteLog("ReqRes     FIA: " + ReqMsg.FIAddressee.ToString("x02") + ", FIS: " + ReqMsg.FISender.ToString("x02") + ", Msg: " + MsgToString(ReqMsg));

      // Create a pending request entry in the list, so that the recv thread can pickup the correct response in OnSNPMsgRecv, and wake this thread
      PRE = new PendReqEntry(this, ReqMsg, _DevID);

      // Add the pending requst handle to the pending request list (as it was not be possible to add it in OnSNPMsgRecv)
      Monitor.Enter(_PendReqList);
      _PendReqList.Add(PRE);
      Monitor.Exit(_PendReqList);

      EErrCode eErr = _SNPDll.Send(ReqMsg, SendTOut, (int)_DevID);
      if (eErr != EErrCode.ERR_NO_ERROR)
      {
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PRE);
        Monitor.Exit(_PendReqList);
        throw new SNPException("Failed to send request - Request: " + MsgToString(ReqMsg), eErr);
      }

      // On timeout the entry is removed before throwing, so a late response no longer matches and
      // goes to OnUnexpectedResponse.
      if (PRE.Wait(RespTOut) == false) // Timed out
      {
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PRE);
        Monitor.Exit(_PendReqList);

        throw new SNPException("TOut while waiting for the response on request: " + MsgToString(ReqMsg), EErrCode.ERR_TIMEOUT);
      }

      // The response is read before the entry is removed; removal only stops further matching and
      // does not clear _RespMsg.
      RespMsg = PRE._RespMsg;

      Monitor.Enter(_PendReqList);
      _PendReqList.Remove(PRE); 
      Monitor.Exit(_PendReqList);

      return RespMsg;
    }

    /// <summary>Returns the SNPFIMsg response on ReqMsg with the specified timeout value.</summary>
    /// <param name="ReqMsg">Request for FI containing.</param>
    /// <param name="SpecialRespMsg">The message is added to the pending request list instead of the request message.</param>
    /// <param name="SendTOut">Timeout for sending the request.</param>
    /// <param name="RespTOut">Timeout for response.</param>
    /// <returns>This function returns response on the request after a timeout (uint nTimeout = [specified value]) or the timeout error message</returns>
    /// <remarks>The function is used when the FIAck message corresponding to the request is sent to the log device on another port and not the port of request</remarks>
    public SNPFIMsg ReqRes_Special(SNPFIMsg ReqMsg, SNPFIMsg SpecialRespMsg, uint SendTOut, uint RespTOut)
    {
      PendReqEntry PRE = null;
      SNPFIMsg RespMsg = null;

      ReqMsg.FIAddressee = FIID; // Copying FIAddressee from FIID
      ReqMsg.FISender = FIDrvID; // Copying FISender from FIDrvID

      // SpecialRespMsg gets the same addressee and sender as the request, because matching in
      // OnSNPMsgRecv compares them swapped against the incoming response.
      SpecialRespMsg.FIAddressee = FIID; // Copying FIAddressee from FIID
      SpecialRespMsg.FISender = FIDrvID; // Copying FISender from FIDrvID

      if (_bLogOn)
        WriteLog("ReqRes_Special     FIA: " + ReqMsg.FIAddressee.ToString("x02") + ", FIS: " + ReqMsg.FISender.ToString("x02") + ", Msg: " + MsgToString(ReqMsg));

      // Create a pending request entry in the list, so that the recv thread can pickup the correct response in OnSNPMsgRecv, and wake this thread
      PRE = new PendReqEntry(this, SpecialRespMsg, _DevID);

      // Add the pending requst handle to the pending request list (as it was not be possible to add it in OnSNPMsgRecv)
      Monitor.Enter(_PendReqList);
      _PendReqList.Add(PRE);
      Monitor.Exit(_PendReqList);

      EErrCode eErr = _SNPDll.Send(ReqMsg, SendTOut, (int)_DevID);
      if (eErr != EErrCode.ERR_NO_ERROR)
      {
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PRE);
        Monitor.Exit(_PendReqList);
        throw new SNPException("Failed to send request - Request: " + MsgToString(ReqMsg), eErr);
      }

      if (PRE.Wait(RespTOut) == false) 
      {
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PRE);
        Monitor.Exit(_PendReqList);
        throw new SNPException("TOut while waiting for the response on request: " + MsgToString(ReqMsg), EErrCode.ERR_TIMEOUT);
      }

      RespMsg = PRE._RespMsg;

      Monitor.Enter(_PendReqList);
      _PendReqList.Remove(PRE);
      Monitor.Exit(_PendReqList);

      return RespMsg;
    }

    /// <summary>Returns the SNPFIMsg response and event corresponding to the FIAck.</summary>
    /// <param name="ReqMsg">Request for FI containing.</param>
    /// <param name="SendTOut">Timeout for sending request.</param>
    /// <param name="RespTOut">Timeout for response.</param>
    /// <param name="RespMsg">An instance of FI message containing the FIAck.</param>
    /// <param name="EventFunctID">Function ID of the event that indicates the status settings.</param>
    /// <param name="EventTOut">Timeout for event that indicates the status settings.</param>
    /// <param name="EventMsg">An instance of FI message containing the event that indicates the status settings.</param>
    /// <returns>This function returns response (<see cref="SNPMasterMCPP.SNPAckNackMsg">"SNPAckNackMsg"</see> and event(<see cref="SNPMasterMCPP.SNPFIMsg">"SNPFIMsg"</see>) on the request after a timeout (uint nTimeout = [specified value]) or the timeout error message</returns>
    /// <remarks>This method doesn't call the general SNPFIMessage handler. It registers a one-time event handler in form of a PendReqEntry object.</remarks>
    public void ReqResEvt(SNPFIMsg ReqMsg, uint SendTOut, uint RespTOut, ref SNPFIMsg RespMsg, ushort EventFunctID, uint EventTOut, ref SNPFIMsg EventMsg)
    {
      PendReqEntry PREv = null;

      ReqMsg.FIAddressee = FIID; // Copying FIAddressee from FIID
      ReqMsg.FISender = FIDrvID; // Copying FISender from FIDrvID

      if (_bLogOn)
        WriteLog(String.Format("ReqResEvt  FIA: {0}, FIS: {1}, Msg: {2}, EVFunctID: {3}", ReqMsg.FIAddressee.ToString("x02"), ReqMsg.FISender.ToString("x02"), MsgToString(ReqMsg), EventFunctID.ToString()));

      // The event entry is registered before the request is sent through ReqRes, so an event the
      // FI sends right after its acknowledgement cannot slip past unobserved.
      PREv = new PendReqEntry(this, EventFunctID, _DevID);

      // Add the pending requst handle to the pending request list (as it was not be possible to add it in OnSNPMsgRecv)
      Monitor.Enter(_PendReqList);
      _PendReqList.Add(PREv);
      Monitor.Exit(_PendReqList);

      // If ReqRes throws on send failure or timeout, the event entry registered above is removed
      // before the exception goes on, so it takes no later event.
      try
      {
        RespMsg = ReqRes(ReqMsg, SendTOut, RespTOut);
      }
      catch
      {
        RemovePendReq(PREv);
        throw;
      }

      if (PREv.Wait(EventTOut) == false) // Timed out
      {
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PREv);
        Monitor.Exit(_PendReqList);

        throw new SNPException(String.Format("TOut while waiting for the event with ID {0} on request: {1}", EventFunctID.ToString(), MsgToString(ReqMsg)), EErrCode.ERR_TIMEOUT);
      }
      else
      {
        EventMsg = PREv._RespMsg;
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PREv);
        Monitor.Exit(_PendReqList);
      }
    }

    /// <summary>Returns the SNPFIMsg response and event corresponding to the FIAck.</summary>
    /// <param name="ReqMsg">Request for FI containing</param>
    /// <param name="SpecialRespMsg">The message is added to the pending request handles instead of the request message.</param>
    /// <param name="SendTOut">Timeout for sending request</param>
    /// <param name="RespTOut">Timeout for response</param>
    /// <param name="RespMsg">An instance of FI message containing the FIAck</param>
    /// <param name="EventFunctID">Function ID of the event that indicates the status settings</param>
    /// <param name="EventTOut">Timeout for event that indicates the status settings</param>
    /// <param name="EventMsg">An instance of FI message containing the event that indicates the status settings</param>
    /// <returns>This function returns response (<see cref="SNPMasterMCPP.SNPAckNackMsg">"SNPAckNackMsg"</see> and event(<see cref="SNPMasterMCPP.SNPFIMsg">"SNPFIMsg"</see>) on the request after a timeout (uint nTimeout = [specified value]) or the timeout error message</returns>
    /// <remarks>The function is used when the FIAck message corresponding to the request is sent to the log device on another port and not the port of request</remarks>
    public void ReqResEvt_Special(SNPFIMsg ReqMsg, uint SendTOut, uint RespTOut, SNPFIMsg SpecialRespMsg, ref SNPFIMsg RespMsg, ushort EventFunctID, uint EventTOut, ref SNPFIMsg EventMsg)
    {
      PendReqEntry PREv = null;

      ReqMsg.FIAddressee = FIID; // Copying FIAddressee from FIID
      ReqMsg.FISender = FIDrvID; // Copying FISender from FIDrvID

      if (_bLogOn)
        WriteLog(String.Format("ReqResEvt_Special  FIA: {0}, FIS: {1}, Msg: {2}, EVFunctID: {3}", ReqMsg.FIAddressee.ToString("x02"), ReqMsg.FISender.ToString("x02"), MsgToString(ReqMsg), EventFunctID.ToString()));

      PREv = new PendReqEntry(this, EventFunctID, _DevID);

      // Add the pending requst handle to the pending request list (as it was not be possible to add it in OnSNPMsgRecv)
      Monitor.Enter(_PendReqList);
      _PendReqList.Add(PREv);
      Monitor.Exit(_PendReqList);

      // Same ordering as in ReqResEvt: the event entry is already waiting when the request goes
      // out, and an exception here removes it from the pending list.
      try
      {
        RespMsg = ReqRes_Special(ReqMsg, SpecialRespMsg, SendTOut, RespTOut);
      }
      catch
      {
        RemovePendReq(PREv);
        throw;
      }

      if (PREv.Wait(EventTOut) == false) // Timed out
      {
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PREv);
        Monitor.Exit(_PendReqList);

        throw new SNPException(String.Format("TOut while waiting for the event with ID {0} on request: {1}", EventFunctID.ToString(), MsgToString(ReqMsg)), EErrCode.ERR_TIMEOUT);
      }
      else
      {
        EventMsg = PREv._RespMsg;
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PREv);
        Monitor.Exit(_PendReqList);
      }
    }

    /// <summary>Waits for event indicating the unsolicited output or the status change.</summary>
    /// <param name="FunctID">Function ID of the event. For example, [146] for StatusChanges.</param>
    /// <param name="TOut">Timeout for waiting for response.</param>
    /// <returns>The function returns an instance of FI message containing event.</returns>
    public SNPFIMsg WaitForEvt(ushort FunctID, uint TOut)
    {
      PendReqEntry PRE = null;
      SNPFIMsg RespMsg = null;

      if (_bLogOn)
        WriteLog("WaitForEvt EVFunctID: " + FunctID.ToString());

      // Create a pending request entry in the list, so that the recv thread can pickup the correct response in OnSNPMsgRecv, and wake this thread
      PRE = new PendReqEntry(this, FunctID, _DevID);

      // Add the pending requst handle to the pending request list (as it was not be possible to add it in OnSNPMsgRecv)
      Monitor.Enter(_PendReqList);
      _PendReqList.Add(PRE);
      Monitor.Exit(_PendReqList);

      if (PRE.Wait(TOut) == false) // Timed out
      {
        Monitor.Enter(_PendReqList);
        _PendReqList.Remove(PRE);
        Monitor.Exit(_PendReqList);

        throw new SNPException("TOut while waiting for the event with ID " + FunctID.ToString(), EErrCode.ERR_TIMEOUT);
      }

      RespMsg = PRE._RespMsg;

      Monitor.Enter(_PendReqList);
      _PendReqList.Remove(PRE); 
      Monitor.Exit(_PendReqList);

      return RespMsg;
    }

    /// <summary>Sends a SNPFIMsg without waiting for an answer on that request.</summary>
    /// <param name="ReqMsg">Request for FI containing.</param>
    /// <returns>This function returns no value.</returns>
    public void SendReq(SNPFIMsg ReqMsg)
    {
      SendReq(ReqMsg, DEF_SEND_TOUT);
    }

    /// <summary>Sends a SNPFIMsg without waiting for an answer on that request.</summary>
    /// <param name="ReqMsg">Request for FI containing.</param>
    /// <param name="SendTOut">Timeout for sending the request.</param>
    /// <returns>This function returns no value.</returns>
    public void SendReq(SNPFIMsg ReqMsg, uint SendTOut)
    {
      ReqMsg.FIAddressee = FIID; // Copying FIAddressee from FIID
      ReqMsg.FISender = FIDrvID; // Copying FISender from FIDrvID

      if (_bLogOn)
        WriteLog("SendReq    FIA: " + ReqMsg.FIAddressee.ToString("x02") + ", FIS: " + ReqMsg.FISender.ToString("x02") + ", Msg: " + MsgToString(ReqMsg));

      EErrCode eErr = _SNPDll.Send(ReqMsg, SendTOut, (int)_DevID);
      if (eErr != EErrCode.ERR_NO_ERROR)
      {
        throw new SNPException("Failed to send request: " + MsgToString(ReqMsg), eErr);
      }
    }

    /// <summary>Gets the radio channel as given in the registry.</summary>
    /// <returns>Returns the radio channel as given in the registry.</returns>
    public static uint GetRadioChannel()
    {
      RegistryKey pRegKey = null;
      uint nChannel;

      // RadioRegKey as defined in the header is the registry key used for GPS800/GPS5700 on a PC
      //   OpenRegistry looks for the radio channel registry settings
      pRegKey = Registry.CurrentUser.OpenSubKey(RadioRegKey);
      if (pRegKey != null)
      {
        // The stored value must be a DWORD; it is unboxed as int and then reinterpreted as uint,
        // so a negative registry value such as -1 comes back as 4294967295. A missing value
        // throws.
        try
        {
          nChannel = (uint)(int)pRegKey.GetValue("HopPattern");
        }
        finally
        {
          pRegKey.Close();
        }
      }
      else
      {
        // uint.MaxValue signals that the registry key does not exist.
        nChannel = uint.MaxValue;
      }
      return (nChannel);
    }

    /// <summary>Gets the radio network ID as given in the registry.</summary>
    /// <returns>Returns the radio network ID as given in the registry.</returns>
    public static uint GetRadioNetworkID()
    {
      RegistryKey pRegKey = null;
      uint nNetworkID;

      // RadioRegKey as defined in the header is the registry key used for GPS800/GPS5700 on a PC
      //   OpenRegistry looks for the radio channel registry settings
      pRegKey = Registry.CurrentUser.OpenSubKey(RadioRegKey);
      if (pRegKey != null)
      {
        // Same conversion as the channel: DWORD read as int, reinterpreted as uint; a missing
        // "Key" value throws.
        try
        {
          nNetworkID = (uint)(int)pRegKey.GetValue("Key");
        }
        finally
        {
          pRegKey.Close();
        }
      }
      else
      {
        nNetworkID = uint.MaxValue;
      }
      return (nNetworkID);
    }

    /// <summary>Sets the radio channel and radio network ID as given in the registry.</summary>
    /// <param name="Channel">The radio channel to be applied.</param>
    /// <param name="NetworkID">The radio network ID to be applied.</param>  
    /// <returns>This method does not return a value.</returns>
    public static void SetRadioSettings(uint Channel, uint NetworkID)
    {
      RegistryKey pRegKey = null;
      uint nTmp;

      // RadioRegKey as defined in the header is the registry key used for GPS800/GPS5700 on a PC
      pRegKey = Registry.CurrentUser.OpenSubKey(RadioRegKey, true);
      // OpenSubKey is opened writable; CreateSubKey is used only when the key is absent.
      if (pRegKey == null)
      {
        // Not found - Create it, and set it to the first instance IDs
        pRegKey = Registry.CurrentUser.CreateSubKey(RadioRegKey);
      }

      nTmp = (uint)Channel;
      // The value is passed as a decimal string and the registry API converts it to a DWORD, so
      // channel values above int.MaxValue fail that conversion and throw.
      pRegKey.SetValue("HopPattern", nTmp.ToString(), RegistryValueKind.DWord);

      nTmp = (uint)NetworkID;
      pRegKey.SetValue("Key", nTmp.ToString(), RegistryValueKind.DWord);
      pRegKey.Close();
    }

    /// <summary>Opens the connection to the SNP master; the FIs it reports reach the wrappers from then on.</summary>
    /// <param name="DrvType">Driver (link) to the instrument.</param>
    /// <param name="bLogToFile">Passed to the SNP master with its log settings.</param>
    /// <param name="LogFilter">Log filter; <see cref="ELogFilter.FIWrapper_MAIN"/> turns the FIWrapper log on.</param>
    /// <param name="DrvParam">Parameters of the driver.</param>
    /// <param name="LogSize">Passed to the SNP master with its log settings.</param>
    public EErrCode Open(EDrvType DrvType, bool bLogToFile, ELogFilter LogFilter, EDrvParam DrvParam, int LogSize)
    {
      _DrvType = DrvType;
      _bLogOn = ((LogFilter & ELogFilter.FIWrapper_MAIN) != 0);
      _SNPDll = new CSNPDll();
      _SNPDll.SNPNewFI += OnSNPNewFI;
      _SNPDll.SNPGoneFI += OnSNPGoneFI;
      _SNPDll.SNPDrvRegSuccess += OnSNPDrvRegSuccess;
      _SNPDll.SNPDrvRegFailed += OnSNPDrvRegFailed;
      _SNPDll.SNPDrvUnRegSuccess += OnSNPDrvUnRegSuccess;
      _SNPDll.SNPGetFISuccess += OnSNPGetFISuccess;
      _SNPDll.SNPGiveFISuccess += OnSNPGiveFISuccess;
      _SNPDll.SNPMsgRecv += OnSNPMsgRecv;
      _SNPDll.SNPInternalMsgRecv += OnSNPInternalMsgRecv;
      return _SNPDll.Init(DrvType, bLogToFile, LogFilter, DrvParam, LogSize);
    }

    /// <summary>Closes the connection to the SNP master.</summary>
    public EErrCode Close()
    {
      if (_SNPDll != null)
      {
        _SNPDll.Dispose();
        _SNPDll = null;
      }
      return EErrCode.ERR_NO_ERROR;
    }

    /// <summary>Registers this wrapper at the SNP master as the driver of its FI.</summary>
    /// <returns>ERR_NO_ERROR, ERR_REGREJECT when the SNP master refused, ERR_TIMEOUT without an answer.</returns>
    public EErrCode RegisterAsFIDrv()
    {
      return WaitForDrvAnswer(PendReqEntry.EReqType.DrvReg, delegate { return _SNPDll.DrvReg(_FIDrvID, _FIID); });
    }

    /// <summary>Unregisters this wrapper as the driver of its FI.</summary>
    public EErrCode UnregisterAsFIDrv()
    {
      return WaitForDrvAnswer(PendReqEntry.EReqType.DrvUnreg, delegate { return _SNPDll.DrvUnreg(_FIDrvID, _FIID); });
    }

    /// <summary>Gets the FI for this wrapper's driver.</summary>
    /// <param name="bExclusive">Passed to the SNP master.</param>
    public EErrCode GetFI(bool bExclusive)
    {
      return WaitForDrvAnswer(PendReqEntry.EReqType.GetFI, delegate { return _SNPDll.GetFI(_FIDrvID, _FIID, bExclusive); });
    }

    // Sends a driver request and waits until OnSNPDrvRegSuccess & Co. wake its pending entry
    private static EErrCode WaitForDrvAnswer(PendReqEntry.EReqType ReqType, Func<EErrCode> Request)
    {
      PendReqEntry PRE = new PendReqEntry(ReqType);

      Monitor.Enter(_PendReqList);
      _PendReqList.Add(PRE);
      Monitor.Exit(_PendReqList);

      EErrCode eErr = Request();
      if (eErr == EErrCode.ERR_NO_ERROR)
      {
        if (PRE.Wait(DEF_RESP_TOUT) == false)
          eErr = EErrCode.ERR_TIMEOUT;
        else if (PRE._Result == 0)
          eErr = EErrCode.ERR_REGREJECT;
      }
      RemovePendReq(PRE);
      return eErr;
    }

    private static void RemovePendReq(PendReqEntry PRE)
    {
      Monitor.Enter(_PendReqList);
      _PendReqList.Remove(PRE);
      Monitor.Exit(_PendReqList);
    }

    // Protected methods
    protected static void RegisterDerivedFI(FIWrapper FI)
    {
      int i;
      int IsAlreadyAdded = 0;
      List<FIEntry> FIEntries = null;
      if ( _bLogOn )
      {
        WriteLog("RegisterDerivedFI " + FI.ToString() + ", FI " + FI.FIID + ", DevID " + FI.DevID);
      }

      // The duplicate check compares references, so two distinct wrappers with the same FI ID and
      // device can both be registered.
      for (i = _FIWrapperList.Count-1; i >= 0 ; i--)
      {
        if ((FIWrapper)_FIWrapperList[i] == FI)
        {
          IsAlreadyAdded = 1;
          if ( _bLogOn )
            WriteLog("... FIWrapper already in the list");
          break;
        }
      }
      if (IsAlreadyAdded == 0)
      {
        _FIWrapperList.Add(FI);
        // Before Open there is no connection: the FIs are reported to the wrapper when it opens
        if (_SNPDll == null)
          return;
        // Search for already registered FIs
        FIEntries = _SNPDll.GetRegisteredFIList();
        // Only the first registered FI that matches is attached, even if several instances with
        // the same FI ID exist.
        for (i = 0; i < FIEntries.Count; i++)
        {
          // A wrapper with device uint.MaxValue matches by FI ID alone; otherwise the FI's local
          // address must also equal the wrapper's device ID.
          if ((FI.DevID == uint.MaxValue && FI.FIID == FIEntries[i].btFIID) ||
              ((FI.DevID != uint.MaxValue) && (FI.FIID == FIEntries[i].btFIID) &&
               (FI.DevID == FIEntries[i].dwLocFIAdr)))
          {
            // Found a PC with the same information --> The new Wrapper must be informed
            FI.AddRegFIEntry(FIEntries[i]);
            if ( _bLogOn )
              WriteLog("... Already registered FI found - Add to wrapper and inform app");
            break;
          }
        }
      }
    }

    // Private member functions
    private static void OnSNPNewFI(object sender, FIEntry Entry)
    {
      FIWrapper FI = null;
      int i;
      bool FIFound = false;

      // A new FI is given to the first matching wrapper only; if none matches, the application is
      // told through OnUnassignedFI.
      for (i = 0; i < _FIWrapperList.Count; i++)
      {
        FI = (FIWrapper)_FIWrapperList[i];
        if ((FI.DevID == uint.MaxValue && FI.FIID == Entry.btFIID) ||
            ((FI.DevID != uint.MaxValue) && (FI.FIID == Entry.btFIID) &&
             (FI.DevID == Entry.dwLocFIAdr)))
        {
          FI.AddRegFIEntry(Entry);
          FIFound = true;
          break;
        }
      }
      if (!FIFound)
        InformAppNewUnassignedFI(Entry);
    }

    private static void OnSNPGoneFI(object sender, FIEntry Entry)
    {
      FIWrapper FI = null;
      int i;
      // Only the first matching wrapper is asked to drop the entry; the entry is then found there
      // by serial number.
      for (i = 0; i < _FIWrapperList.Count; i++)
      {
        FI = (FIWrapper)_FIWrapperList[i];
        if ((FI.DevID == uint.MaxValue && FI.FIID == Entry.btFIID) ||
            ((FI.DevID != uint.MaxValue) && (FI.FIID == Entry.btFIID) &&
             (FI.DevID == Entry.dwLocFIAdr)))
        {
          FI.RemoveRegFIEntry(Entry);
          break;
        }
      }
    }

    private static void OnSNPDrvRegSuccess(object sender)
    {
      int i;
      PendReqEntry Entry = null;

      // Driver register, unregister and FI get/give callbacks wake only the first pending entry of
      // the matching request type; 1 signals success and 0 failure.
      Monitor.Enter(_PendReqList);
      for (i = 0; i < _PendReqList.Count; i++)
      {
        Entry = (PendReqEntry)_PendReqList[i];
        if (Entry._ReqType == PendReqEntry.EReqType.DrvReg)
        {
          Entry.Wake(1);
          break;
        }
      }
      Monitor.Exit(_PendReqList);
    }

    private static void OnSNPDrvRegFailed(object sender)
    {
      int i;
      PendReqEntry Entry = null;

      Monitor.Enter(_PendReqList);
      for (i = 0; i < _PendReqList.Count; i++)
      {
        Entry = (PendReqEntry)_PendReqList[i];
        if (Entry._ReqType == PendReqEntry.EReqType.DrvReg)
        {
          Entry.Wake(0);
          break;
        }
      }
      Monitor.Exit(_PendReqList);
    }

    private static void OnSNPDrvUnRegSuccess(object sender)
    {
      int i;
      PendReqEntry Entry = null;

      Monitor.Enter(_PendReqList);
      for (i = 0; i < _PendReqList.Count; i++)
      {
        Entry = (PendReqEntry)_PendReqList[i];
        if (Entry._ReqType == PendReqEntry.EReqType.DrvUnreg)
        {
          Entry.Wake(1);
          break;
        }
      }
      Monitor.Exit(_PendReqList);
    }

    private static void OnSNPGetFISuccess(object sender)
    {
      int i;
      PendReqEntry Entry = null;

      Monitor.Enter(_PendReqList);
      for (i = 0; i < _PendReqList.Count; i++)
      {
        Entry = (PendReqEntry)_PendReqList[i];
        if (Entry._ReqType == PendReqEntry.EReqType.GetFI)
        {
          Entry.Wake(1);
          break;
        }
      }
      Monitor.Exit(_PendReqList);
    }

    private static void OnSNPGiveFISuccess(object sender)
    {
      int i;
      PendReqEntry Entry = null;

      Monitor.Enter(_PendReqList);
      for (i = 0; i < _PendReqList.Count; i++)
      {
        Entry = (PendReqEntry)_PendReqList[i];
        if (Entry._ReqType == PendReqEntry.EReqType.GiveFI)
        {
          Entry.Wake(1);
          break;
        }
      }
      Monitor.Exit(_PendReqList);
    }

    /// <summary>
    /// Internal message proceptor, calls the public event OnInternalSNPMsg
    /// </summary>
    /// <param name="Msg">Internal SNP message received from the SNP master.</param>
    private static void OnSNPInternalMsgRecv(object sender, SNPMsg Msg)
    {
      FIWrapper FI = null;
      int i;

      // Hack ... when FIInit message arrives, the status of the corresponding FIWrapper gets changed
      if (typeof(SNPIntMsgFIInit) == Msg.GetType())
      {
        SNPIntMsgFIInit FIInitMsg = (SNPIntMsgFIInit)Msg;
        for (i = 0; i < _FIWrapperList.Count; i++)
        {
          FI = (FIWrapper)_FIWrapperList[i];
          if ((FI.DevID == uint.MaxValue && FI.FIID == FIInitMsg.FIID) ||
             ((FI.DevID != uint.MaxValue) && (FI.FIID == FIInitMsg.FIID) &&
              (FI.DevID == FIInitMsg.DevID)))
          {
            FI._FIStatus |= EFIStatus.FIInit;
            break;
          }
        }
      }

      // Inform all FIWrappers about the new SNPIntMessage coming from the FI
      for (i = 0; i < _FIWrapperList.Count; i++)
      {
        FI = (FIWrapper)_FIWrapperList[i];
        ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadOnInternalSNPMsg.CallOnInternalSNPMsg), new ThreadOnInternalSNPMsg(FI, new SNPIntMsg(Msg)));
      }
    }

    private static void OnSNPMsgRecv(object sender, SNPMsg Msg)
    {
      int i;
      bool FoundPendReq = false;
      PendReqEntry PRE = null;
      SNPFIMsg FIMsg = (SNPFIMsg)Msg;
      FIWrapper FI = null;

      if (_bLogOn)
        WriteLog("Recv       FIA: " + ((SNPMsg)FIMsg).FIAddressee.ToString("x02") + ", FIS: " + ((SNPMsg)FIMsg).FISender.ToString("x02") + ", Msg: " + MsgToString(FIMsg));

      switch (FIMsg.MsgType)
      {
        case SNPFIMsg.EMsgType.REQ: // Not valid to receive FI requests by the application.
          // We are receiving a message for which we are not waiting ??
          return;
        case SNPFIMsg.EMsgType.RES: // Responses to requests or FIAck for delayed responses.
          {
            byte bFIAdressee = ((SNPMsg)FIMsg).FIAddressee;
            byte bFISender = ((SNPMsg)FIMsg).FISender;
            ushort iFunctID = FIMsg.FunctID;
            uint dwDevID = ((SNPMsg)FIMsg).DevID;
            FoundPendReq = false;
            Monitor.Enter(_PendReqList);
            for (i = 0; i < _PendReqList.Count; i++)
            {
              PRE = (PendReqEntry)_PendReqList[i];
              // A response matches a pending request when its sender and addressee are the
              // request's addressee and sender swapped, the function IDs agree, and the entry's
              // device ID is uint.MaxValue (any device) or equals the message's device ID. Only
              // the first matching entry is woken, so two threads waiting for the same request on
              // the same FI are served one response each, in list order.
              if ((PRE._ReqType == PendReqEntry.EReqType.FIResp) &&
                  ((PRE._ReqMsg).FIAddressee == bFISender) &&
                  ((PRE._ReqMsg).FISender == bFIAdressee) &&
                  (PRE._ReqMsg.FunctID == iFunctID) &&
                  ((PRE._DevID == uint.MaxValue) || (PRE._DevID == dwDevID)))
              {
                if (_bLogOn)
                  WriteLog("           ...Found thread waiting on this response after request: " + MsgToString(PRE._ReqMsg));
                PRE.Wake(FIMsg);
                FoundPendReq = true;
                break;
              }
            }
            Monitor.Exit(_PendReqList);
            // The unmatched response is handed to every wrapper whose FI ID equals the sender and
            // whose device matches, each on its own thread pool work item, so the receive thread
            // never blocks on application handlers.
            if (FoundPendReq == false)
            {
              // Check the FIWrappers if someone wants to get it
              // This can occur when the application sent a response when it is not asked for by the FI Wrapper
              for (i = 0; i < _FIWrapperList.Count; i++)
              {
                FI = (FIWrapper)_FIWrapperList[i];
                if ((FI._FIID == Msg.FISender) &&
                    (((FI._DevID == uint.MaxValue)) ||
                     ((FI._DevID == ((SNPFIMsg)Msg).DevID))))
                {
                  ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadOnUnexpectedResponse.CallOnUnexpectedResponse), new ThreadOnUnexpectedResponse(FI, (SNPFIMsg)Msg));
                }
              }
            }
          }
          break;
        case SNPFIMsg.EMsgType.EVT: // Autonomous event messages
          FoundPendReq = false;
          Monitor.Enter(_PendReqList);
          for (i = 0; i < _PendReqList.Count; i++)
          {
            PendReqEntry Entry = (PendReqEntry)_PendReqList[i];
            // Unlike responses, an event wakes every matching waiting entry, not just the first,
            // so several threads waiting for the same event function ID all receive the same
            // message.
            if ((Entry._ReqType == PendReqEntry.EReqType.FIEvent) &&
                (Entry._EventFunctID == ((SNPFIMsg)Msg).FunctID) &&
                (Entry._FIWrapper.FIID == Msg.FISender) &&
                ((Entry._DevID == uint.MaxValue) ||
                 (Entry._DevID == ((SNPFIMsg)Msg).DevID)))
            {
              if (_bLogOn)
              {
                if (Entry._ReqMsg != null)
                  WriteLog("           ...Found thread waiting for EVFunctID: " + ((SNPFIMsg)Msg).FunctID.ToString() + " after request: " + MsgToString(Entry._ReqMsg));
                else
                  WriteLog("           ...Found thread waiting for EVFunctID: " + ((SNPFIMsg)Msg).FunctID.ToString());
              }
              Entry.Wake(FIMsg);
              FoundPendReq = true;
            }
          }
          Monitor.Exit(_PendReqList);
          if (FoundPendReq == false)
          {
            // Check the FIWrappers if someone wants to get it
            // This can occur when the application sent a response when it is not asked for by the FI Wrapper
            for (i = 0; i < _FIWrapperList.Count; i++)
            {
              FI = (FIWrapper)_FIWrapperList[i];
              if ((FI._FIID == Msg.FISender) &&
                  ((FI._DevID == uint.MaxValue) ||
                   ((FI._DevID == ((SNPFIMsg)Msg).DevID))))
              {
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadOnUnexpectedEvent.CallOnUnexpectedEvent), new ThreadOnUnexpectedEvent(FI, (SNPFIMsg)Msg));
              }
            }
          }
          break;
        default:
          // Any message type other than request, response or event throws on the receive thread,
          // carrying ERR_TIMEOUT as its error code.
          throw new SNPException("Received unknown SNP/FI message type", EErrCode.ERR_TIMEOUT);
      }
    }

    private static void InformAppNewUnassignedFI(FIEntry Entry)
    {
      ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadOnUnassignedFI.CallOnUnassignedFI), new ThreadOnUnassignedFI(Entry));
    }

    private void AddRegFIEntry(FIEntry Entry)
    {
      _RegFIEntryList.Add(Entry);
      _FIStatus |= EFIStatus.FIReg;
      // An entry the SNP master marks valid belongs to an FI that has already reported itself initialized
      if (Entry.bValid)
        _FIStatus |= EFIStatus.FIInit;
      // The status passed along is copied now, so handlers see the status at the time of the
      // change even if it changes again before they run.
      ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadOnStatusChanged.CallOnStatusChange), new ThreadOnStatusChanged(this, _FIStatus));
    }

    private void RemoveRegFIEntry(FIEntry Entry)
    {
      int i;
      FIEntry Tmp = null;
      for (i = 0; i < _RegFIEntryList.Count; i++)
      {
        Tmp = (FIEntry)_RegFIEntryList[i];
        // Entries are identified by serial number only; the status drops to NONE, clearing every
        // flag including FIInit, once the last entry is removed.
        if (Tmp.dwSerNum == Entry.dwSerNum)
        {
          _RegFIEntryList.Remove(Tmp);
          if (_RegFIEntryList.Count == 0)
          {
            _FIStatus = EFIStatus.NONE;
          }
          ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadOnStatusChanged.CallOnStatusChange), new ThreadOnStatusChanged(this, _FIStatus));
          break;
        }
      }
    }

    private static string MsgToString(SNPFIMsg Msg)
    {
      int i;
      string ret = "";
      PropertyInfo[] pInfo = null;
      Exception ex = null;

      try
      {
        ret = "";
        ret += Msg.ToString() + "(";
        pInfo = Msg.GetType().GetProperties();
        for (i = 0; i < pInfo.Length; i++)
        {
          // Payload, length, data, address and flag properties are skipped to keep log lines
          // short; a property returning null throws, and the exception text is appended instead.
          if ((pInfo[i].Name != "Payload") && (pInfo[i].Name != "DataLen") &&
              (pInfo[i].Name != "Data") && (pInfo[i].Name != "FISender") &&
              (pInfo[i].Name != "FIAddressee") && (pInfo[i].Name != "Length") &&
              (pInfo[i].Name != "ProtFlags"))
          {
            ret += (pInfo[i].Name + ": ");
            ret += (pInfo[i].GetValue(Msg, null).ToString() + ", ");
          }
        }
        ret += ")";
      }
      catch (Exception e)
      {
        ex = e;
        ret += ("*** Exception: " + ex.Message + "***");
      }
      return ret;
    }

    private static void WriteLog(string Text)
    {
      StreamWriter sw = null;
      // One writer at a time: a second thread opening the file meanwhile would fail and lose its line
      lock (_SynchObject)
      try
      {
        // The log file is opened, appended and closed on every write, relative to the current
        // directory; any I/O failure is swallowed so logging never disturbs message handling.
        sw = new StreamWriter("FIWrapperLog.log", true);
        DateTime dt = DateTime.Now;
        sw.WriteLine(dt.ToLongTimeString() + " - " + Text);
        sw.Close();
      }
      catch (Exception) { }
    }

    protected class ThreadOnUnassignedFI
    {
      public FIEntry _FIEntry;

      public ThreadOnUnassignedFI(FIEntry FIEntry)
      {
        _FIEntry = FIEntry;
      }

      public static void CallOnUnassignedFI(Object stateInfo)
      {
        ThreadOnUnassignedFI TOUFI = null;

        TOUFI = (ThreadOnUnassignedFI)stateInfo;
        FIWrapper.raise_OnUnassignedFI(TOUFI._FIEntry);
      }
    }

    protected class ThreadOnStatusChanged
    {
      public FIWrapper _pThis;
      public EFIStatus _FIStatus;

      public ThreadOnStatusChanged(FIWrapper pThis, EFIStatus FIStatus)
      {
        _pThis = pThis;
        _FIStatus = FIStatus;
      }

      public static void CallOnStatusChange(Object stateInfo)
      {
        ThreadOnStatusChanged TOSC = null;

        TOSC = (ThreadOnStatusChanged)stateInfo;
        if (_bLogOn)
          WriteLog("CallOnStatusChange " + TOSC._pThis + ", FI " + TOSC._pThis._FIID + ", DevID " + TOSC._pThis._DevID);
        TOSC._pThis.raise_OnStatusChange(TOSC._pThis, TOSC._FIStatus);
      }
    }

    protected class ThreadOnUnexpectedEvent
    {
      public FIWrapper _pThis;
      public SNPFIMsg _EventMsg;

      public ThreadOnUnexpectedEvent(FIWrapper pThis, SNPFIMsg EventMsg)
      {
        _pThis = pThis;
        _EventMsg = EventMsg;
      }

      public static void CallOnUnexpectedEvent(Object eventInfo)
      {
        ThreadOnUnexpectedEvent TOUE = null;

        TOUE = (ThreadOnUnexpectedEvent)eventInfo;
        TOUE._pThis.raise_OnUnexpectedEvent(TOUE._pThis, TOUE._EventMsg);
      }
    }

    protected class ThreadOnUnexpectedResponse
    {
      public FIWrapper _pThis;
      public SNPFIMsg _EventMsg;

      public ThreadOnUnexpectedResponse(FIWrapper pThis, SNPFIMsg EventMsg)
      {
        _pThis = pThis;
        _EventMsg = EventMsg;
      }

      public static void CallOnUnexpectedResponse(Object eventInfo)
      {
        ThreadOnUnexpectedResponse TOUE = null;

        TOUE = (ThreadOnUnexpectedResponse)eventInfo;
        TOUE._pThis.raise_OnUnexpectedResponse(TOUE._pThis, TOUE._EventMsg);
      }
    }

    protected class ThreadOnInternalSNPMsg
    {
      public FIWrapper _pThis;
      public SNPIntMsg _IntMsg;

      public ThreadOnInternalSNPMsg(FIWrapper pThis, SNPIntMsg IntMsg)
      {
        _pThis = pThis;
        _IntMsg = IntMsg;
      }

      public static void CallOnInternalSNPMsg(Object eventInfo)
      {
        ThreadOnInternalSNPMsg TOIM = null;

        TOIM = (ThreadOnInternalSNPMsg)eventInfo;
        TOIM._pThis.raise_OnInternalSNPMsg(TOIM._pThis, TOIM._IntMsg);
      }
    }
  }
}
