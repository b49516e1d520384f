// STAND-IN: replaces the native SNP master driver (the C++ library behind CSNPDll that reaches
// the instrument over USB, serial or radio) and the instrument itself. It is not that driver:
// it keeps the list of registered FIs, takes CSNPDll's callback as a function pointer and calls
// it from its own thread with notification codes and CSNPMsg pointers, and hands every FI request
// to the simulated instrument (Instrument.cs), which is described in Instrument.xml beside this
// assembly or built in code by a test.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

/// <summary>The native message layout: header fields, then DataLen bytes of Data.</summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct CSNPMsg
{
    public const int MaxData = 1024;
    public UInt32 Notification;
    public byte FIAddressee;
    public byte FISender;
    public byte ProtFlags;
    public UInt32 DevID;
    public UInt16 DataLen;
    public fixed byte Data[MaxData];
}

/// <summary>One entry of the native list of registered FIs.</summary>
public struct SNPFIListEntry
{
    public byte FIID;
    public UInt32 LocFIAdr;
    public UInt32 SerNum;
    public bool Initialized;
}

public static unsafe class SNPMaster
{
    // Notification codes and return values of the native header
    public const uint ON_SNPMSG_RECV = 1, ON_SNPFI_NEW = 2, ON_SNPFI_GONE = 3, ON_SNPDRV_REGSUCCESS = 4,
        ON_SNPDRV_REGFAILED = 5, ON_SNPDRV_UNREGSUCCESS = 6, ON_SNPFI_GET_SUCCESS = 7, ON_SNPFI_GIVE_SUCCESS = 8;
    public const int ERR_SUCCESS = 0, ERR_FAILED = 1, ERR_MSGLEN = 101, ERR_DEVNOTLISTENING = 201;

    [return: MarshalAs(UnmanagedType.I1)]
    private delegate bool Callback(UInt32 wParam, CSNPMsg* pMsg);

    private static Callback _Callback;
    private static BlockingCollection<Action> _Queue;
    private static Thread _Thread;
    private static Instrument _Instrument;

    /// <summary>The simulated instrument; the one in Instrument.xml unless a test sets another.</summary>
    public static Instrument Instrument
    {
        get { return _Instrument ?? (_Instrument = Instrument.Load(null)); }
        set { _Instrument = value; }
    }

    /// <summary>
    /// Starts the driver's thread and powers the instrument on. There is no link to open and no
    /// log to keep, so the connection and log settings are not used.
    /// </summary>
    public static int Init(IntPtr pfnCallback, int DrvType, bool bLogToFile, int LogFilter, int DrvParam, int LogSize)
    {
        // Mono hands back the managed delegate behind the pointer, not a delegate of this type
        Delegate d = Marshal.GetDelegateForFunctionPointer(pfnCallback, typeof(Callback));
        _Callback = d as Callback ?? (Callback)Delegate.CreateDelegate(typeof(Callback), d.Target, d.Method);
        _Queue = new BlockingCollection<Action>();
        BlockingCollection<Action> queue = _Queue;
        _Thread = new Thread(() => { foreach (Action a in queue.GetConsumingEnumerable()) a(); });
        _Thread.IsBackground = true;
        _Thread.Start();
        Post(Instrument.PowerOn);
        return ERR_SUCCESS;
    }

    public static int Exit()
    {
        if (_Queue == null)
            return ERR_FAILED;
        _Queue.CompleteAdding();
        if (Thread.CurrentThread != _Thread)
            _Thread.Join();
        _Queue = null;
        Instrument.PowerOff();
        return ERR_SUCCESS;
    }

    /// <summary>Registers a driver for an FI; refused when the instrument has no such FI.</summary>
    public static int DrvReg(byte DrvID, byte FIID)
    {
        bool ok = Instrument.Find(FIID) != null;
        Post(() => Notify(ok ? ON_SNPDRV_REGSUCCESS : ON_SNPDRV_REGFAILED));
        return ERR_SUCCESS;
    }

    public static int DrvUnreg(byte DrvID, byte FIID)
    {
        Post(() => Notify(ON_SNPDRV_UNREGSUCCESS));
        return ERR_SUCCESS;
    }

    public static int GetFI(byte DrvID, byte FIID, bool bExclusive)
    {
        Post(() => Notify(ON_SNPFI_GET_SUCCESS));
        return ERR_SUCCESS;
    }

    public static SNPFIListEntry[] GetFIList()
    {
        return _Queue == null ? new SNPFIListEntry[0] : Instrument.List();
    }

    /// <summary>Hands a message to the unit behind its FI; fails for an FI the instrument lacks.</summary>
    public static int Send(CSNPMsg* pMsg, UInt32 SendTOut, int DevID)
    {
        Instrument.Fi fi = Instrument.Find(pMsg->FIAddressee);
        if (_Queue == null || fi == null)
            return ERR_DEVNOTLISTENING;
        byte[] data = new byte[pMsg->DataLen];
        Marshal.Copy((IntPtr)pMsg->Data, data, 0, data.Length);
        byte sender = pMsg->FISender;
        Post(() => fi.Unit.Handle(fi, sender, data));
        return ERR_SUCCESS;
    }

    /// <summary>Runs an action on the driver's thread, after a delay when one is given.</summary>
    public static void Post(Action a, int DelayMs = 0)
    {
        BlockingCollection<Action> queue = _Queue;
        if (queue == null)
            return;
        if (DelayMs > 0)
        {
            Task.Delay(DelayMs).ContinueWith(t => Post(a));
            return;
        }
        try { queue.Add(a); }
        catch (InvalidOperationException) { }
    }

    internal static void Notify(uint Code)
    {
        _Callback(Code, null);
    }

    /// <summary>Delivers a received message through the callback (flag 0x08 marks an internal one).</summary>
    internal static void Deliver(byte FIAddressee, byte FISender, byte ProtFlags, UInt32 DevID, byte[] Data)
    {
        CSNPMsg m = new CSNPMsg();
        m.Notification = ON_SNPMSG_RECV;
        m.FIAddressee = FIAddressee;
        m.FISender = FISender;
        m.ProtFlags = ProtFlags;
        m.DevID = DevID;
        m.DataLen = (UInt16)Data.Length;
        Marshal.Copy(Data, 0, (IntPtr)m.Data, Data.Length);
        _Callback(ON_SNPMSG_RECV, &m);
    }
}
