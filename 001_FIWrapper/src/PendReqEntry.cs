using System.Threading;
using SNPMasterMCPP;

namespace FIWrapper
{
  /// <summary>
  /// A thread waiting in the pending request list: for the response to a request, for an event,
  /// or for the SNP master's answer to a driver request. The receive thread wakes it.
  /// </summary>
  internal class PendReqEntry
  {
    public enum EReqType
    {
      FIResp,
      FIEvent,
      DrvReg,
      DrvUnreg,
      GetFI,
      GiveFI
    }

    public EReqType _ReqType;
    public FIWrapper _FIWrapper;
    public SNPFIMsg _ReqMsg;
    public SNPFIMsg _RespMsg;
    public ushort _EventFunctID;
    public uint _DevID;
    public int _Result; // 1 success, 0 failure of a driver request
    private ManualResetEvent _WakeEvent = new ManualResetEvent(false);

    /// <summary>Waits for the response on ReqMsg.</summary>
    public PendReqEntry(FIWrapper FI, SNPFIMsg ReqMsg, uint DevID)
    {
      _ReqType = EReqType.FIResp;
      _FIWrapper = FI;
      _ReqMsg = ReqMsg;
      _DevID = DevID;
    }

    /// <summary>Waits for the event EventFunctID of the wrapper's FI.</summary>
    public PendReqEntry(FIWrapper FI, ushort EventFunctID, uint DevID)
    {
      _ReqType = EReqType.FIEvent;
      _FIWrapper = FI;
      _EventFunctID = EventFunctID;
      _DevID = DevID;
    }

    /// <summary>Waits for the answer to a driver request.</summary>
    public PendReqEntry(EReqType ReqType)
    {
      _ReqType = ReqType;
    }

    public bool Wait(uint TOut)
    {
      return _WakeEvent.WaitOne((int)TOut);
    }

    public void Wake(SNPFIMsg Msg)
    {
      _RespMsg = Msg;
      _WakeEvent.Set();
    }

    public void Wake(int Result)
    {
      _Result = Result;
      _WakeEvent.Set();
    }
  }
}
