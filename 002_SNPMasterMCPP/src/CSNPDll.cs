/*
 * Turns native notifications into .NET events and keeps a managed copy of the registered FI list.
 * The static OnSNPMsgMethod takes a notification code and a message pointer. Received messages are
 * raised at once as a plain or internal event, split on a ProtFlags bit, and driver and FI status
 * codes raise their events at once. FI new or gone codes queue handleUpdateFIList, which under
 * _listAccessLock reconciles _FIList with a fresh list and queues each SNPNewFI or SNPGoneFI as
 * its own pool work item. Every static path reaches the instance through _pThis, so a CSNPDll has
 * to exist before the first callback.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;

namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // Enums for C# API
    // -----------------------------------------------------------------------------
    [FlagsAttribute]
    public enum EDrvParam
    {
        /// <summary>
        /// USB_NONE and IMUSB_NONE are 0, so they set no bits and are what an empty parameter word
        /// holds.
        /// </summary>
        USB_NONE = 0x00,
        IMUSB_NONE = 0x00,

        /// <summary>
        /// The baud rate is a two-bit field at 0x3000: 115200 is 0x1000 | 0x2000, so it has to be
        /// read as (value &amp; 0x3000) and compared, not tested bit by bit, and 9600 is the field
        /// left at zero.
        /// </summary>
        SLIP_BAUDRATE_9600 = 0x0000,
        SLIP_BAUDRATE_19200 = 0x1000,
        SLIP_BAUDRATE_57600 = 0x2000,
        SLIP_BAUDRATE_115200 = 0x3000,
        SLIP_PVX = 0x0100,
        /// <summary>
        /// The low nibble is masked by SLIP_MASK_COMPORT and by the SCB, IMSERIAL and IMRADIO names
        /// that share 0x000F, so SLIP_BAUDRATE_57600 | 3 gives 0x2003 and masking with 0x000F
        /// returns 3.
        /// </summary>
        SLIP_MASK_COMPORT = 0x000F,

        SCB_MASK_COMPORT = 0x000F,

        IMSERIAL_COMPORT = 0x000F,
        IMRADIO_COMPORT = 0x000F,

        /// <summary>
        /// Sits above the baud field, so it combines with any rate: SLIP_BAUDRATE_115200 |
        /// DONT_RETRY is 0x7000.
        /// </summary>
        DONT_RETRY = 0x4000
    };

    // -----------------------------------------------------------------------------
    // Delegates
    // -----------------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.I1)]
    unsafe delegate Boolean OnSNPMsg(UInt32 wParam, CSNPMsg* pMsg);

    /// <summary>
    /// Sequential layout with one field marshalled as FunctionPtr, so marshalling this struct hands
    /// the delegate to native code as a plain function pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct OnSNPMsgWrapper
    {
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public OnSNPMsg _Delegate;
    }

    /// <summary>
    /// The FI events carry an FIEntry, the two message events carry an SNPMsg, and the rest pass
    /// only the sender.
    /// </summary>
    public delegate void SNPNewFI(object sender, FIEntry EventArgs);
    public delegate void SNPGoneFI(object sender, FIEntry EventArgs);
    public delegate void SNPDrvRegSuccess(object sender);
    public delegate void SNPDrvRegFailed(object sender);
    public delegate void SNPDrvUnRegSuccess(object sender);
    public delegate void SNPGetFISuccess(object sender);
    public delegate void SNPGiveFISuccess(object sender);
    public delegate void SNPMsgRecv(object sender, SNPMsg Msg);
    public delegate void SNPInternalMsgRecv(object sender, SNPMsg Msg);

    // -----------------------------------------------------------------------------
    // C# Wrapper of CSNPDll
    // -----------------------------------------------------------------------------
    public partial class CSNPDll : IDisposable
    {
        /// <summary>
        /// Read by OnSNPMsgMethod, handleUpdateFIList and the static raise helpers; any of them
        /// throws NullReferenceException if no constructor has run yet.
        /// </summary>
        public static CSNPDll _pThis;

        /// <summary>
        /// Typed ValueType, so a struct stored here, such as an OnSNPMsgWrapper, is held boxed on
        /// the heap.
        /// </summary>
        private ValueType _CallbackWrapper;

        public event SNPNewFI SNPNewFI;
        public event SNPGoneFI SNPGoneFI;
        public event SNPDrvRegSuccess SNPDrvRegSuccess;
        public event SNPDrvRegFailed SNPDrvRegFailed;
        public event SNPDrvUnRegSuccess SNPDrvUnRegSuccess;
        public event SNPGetFISuccess SNPGetFISuccess;
        public event SNPGiveFISuccess SNPGiveFISuccess;
        public event SNPMsgRecv SNPMsgRecv;
        public event SNPInternalMsgRecv SNPInternalMsgRecv;

        /// <summary>
        /// Null until handleUpdateFIList first runs; that method creates it and mutates it while
        /// holding _listAccessLock.
        /// </summary>
        public List<FIEntry> _FIList = null;
        /// <summary>
        /// Static, and made by the first constructor only, so every instance locks the same object.
        /// </summary>
        public static object _listAccessLock;

        /// <summary>
        /// Each of the nine raise_ methods copies the event to a local before the null check, so a
        /// handler removed on another thread between check and call cannot leave a null to invoke;
        /// handlers run on the caller's thread.
        /// </summary>
        protected void raise_SNPNewFI(object sender, FIEntry entry)
        {
            SNPNewFI handler = this.SNPNewFI;
            if (handler != null)
            {
                handler(sender, entry);
            }
        }

        protected void raise_SNPGoneFI(object sender, FIEntry entry)
        {
            SNPGoneFI handler = this.SNPGoneFI;
            if (handler != null)
            {
                handler(sender, entry);
            }
        }

        protected void raise_SNPDrvRegSuccess(object sender)
        {
            SNPDrvRegSuccess handler = this.SNPDrvRegSuccess;
            if (handler != null)
            {
                handler(sender);
            }
        }

        protected void raise_SNPDrvRegFailed(object sender)
        {
            SNPDrvRegFailed handler = this.SNPDrvRegFailed;
            if (handler != null)
            {
                handler(sender);
            }
        }

        protected void raise_SNPDrvUnRegSuccess(object sender)
        {
            SNPDrvUnRegSuccess handler = this.SNPDrvUnRegSuccess;
            if (handler != null)
            {
                handler(sender);
            }
        }

        protected void raise_SNPGetFISuccess(object sender)
        {
            SNPGetFISuccess handler = this.SNPGetFISuccess;
            if (handler != null)
            {
                handler(sender);
            }
        }

        protected void raise_SNPGiveFISuccess(object sender)
        {
            SNPGiveFISuccess handler = this.SNPGiveFISuccess;
            if (handler != null)
            {
                handler(sender);
            }
        }

        protected void raise_SNPMsgRecv(object sender, SNPMsg Msg)
        {
            SNPMsgRecv handler = this.SNPMsgRecv;
            if (handler != null)
            {
                handler(sender, Msg);
            }
        }

        protected void raise_SNPInternalMsgRecv(object sender, SNPMsg Msg)
        {
            SNPInternalMsgRecv handler = this.SNPInternalMsgRecv;
            if (handler != null)
            {
                handler(sender, Msg);
            }
        }

        public CSNPDll()
        {
            Module1.bi = 0;

            // Save my object instance to static variable,
            // in order to have access to this object from
            // void CallBackMethod() which is fixed by delegate
            // prototype. Nevertheless use of lock() strongly
            // suggested as multiple instance of CSNPDll could
            // overwrite static field _pThis
            _pThis = this;
            // Stores a new object only when the field is still null, so constructors racing on
            // different threads still share one lock object and the losing object is dropped.
            Interlocked.CompareExchange(ref _listAccessLock, new object(), null);
        }

        // This is the method which calles back from the unmanaged code
        [return: MarshalAs(UnmanagedType.U1)]
        protected static unsafe bool OnSNPMsgMethod(UInt32 wParam, CSNPMsg* pMsg)
        {
            SNPMsg Msg = null;

            // Codes not matched by any case fall through with nothing raised.
            switch (wParam)
            {
                case (UInt32)SNPMasterMCPP.ENotification.ON_SNPMSG_RECV:
                    {
                        // The pointer must be non-null and carry the same code as wParam,
                        // otherwise the message is dropped.
                        if (pMsg != null && pMsg->Notification == (UInt32)SNPMasterMCPP.ENotification.ON_SNPMSG_RECV)
                        {
                            Msg = Module1.dm(pMsg);
                            // Bit 0x08 is the bit SNPIntMsg's pointer constructor sets: ProtFlags
                            // 0x09 gives 0x08 and goes to SNPInternalMsgRecv, 0x01 gives 0 and
                            // goes to SNPMsgRecv.
                            if (((Msg.ProtFlags) & ((byte)0x08)) == 0)
                            {
                                _pThis.raise_SNPMsgRecv(_pThis, Msg);
                            }
                            else
                            {
                                _pThis.raise_SNPInternalMsgRecv(_pThis, Msg);
                            }
                        }
                        break;
                    }
                case (UInt32)SNPMasterMCPP.ENotification.ON_SNPFI_NEW:
                    {
                        // The list update leaves the callback thread. Several notifications in a
                        // row queue several updates, which serialize on _listAccessLock; each
                        // compares against the newest list, so a later run finds no change and
                        // fires nothing twice. The state object is never read.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(handleUpdateFIList), new object());
                        break;
                    }
                // A gone device is found by the same complete list update as a new one.
                case (UInt32)SNPMasterMCPP.ENotification.ON_SNPFI_GONE:
                    {
                        // New and gone FI are handled through one complete list update..
                        ThreadPool.QueueUserWorkItem(new WaitCallback(handleUpdateFIList), new object());
                        break;
                    }
                // These status cases raise synchronously, so the callback does not return to
                // native code until every handler has finished.
                case (UInt32)SNPMasterMCPP.ENotification.ON_SNPDRV_REGSUCCESS:
                    {
                        _pThis.raise_SNPDrvRegSuccess(_pThis);
                        break;
                    }
                case (UInt32)SNPMasterMCPP.ENotification.ON_SNPDRV_UNREGSUCCESS:
                    {
                        _pThis.raise_SNPDrvUnRegSuccess(_pThis);
                        break;
                    }
                case (UInt32)SNPMasterMCPP.ENotification.ON_SNPFI_GET_SUCCESS:
                    {
                        _pThis.raise_SNPGetFISuccess(_pThis);
                        break;
                    }
                case (UInt32)SNPMasterMCPP.ENotification.ON_SNPFI_GIVE_SUCCESS:
                    {
                        _pThis.raise_SNPGiveFISuccess(_pThis);
                        break;
                    }
                case (UInt32)SNPMasterMCPP.ENotification.ON_SNPDRV_REGFAILED:
                    {
                        _pThis.raise_SNPDrvRegFailed(_pThis);
                        break;
                    }
            }
            // Every path returns false, whatever the notification.
            return false;
        }

        /// <summary>
        /// Has the shape of a WaitCallback and raises SNPDrvRegSuccess on _pThis with the passed
        /// object as sender rather than _pThis.
        /// </summary>
        static void CallDelegate(object Sender)
        {
            _pThis.raise_SNPDrvRegSuccess(Sender);
        }

        /// <summary>
        /// Mark and sweep keyed on btFIID plus dwLocFIAdr. With local {A,B} and fresh {B,C}, both A
        /// and B are marked gone, B is matched and cleared, C is appended with SNPNewFI, and the
        /// sweep removes A with SNPGoneFI, leaving {B,C}.
        /// </summary>
        static void handleUpdateFIList(object dummy)
        {
            List<FIEntry> FIList = null;

            // Lock access to _FIList (Note: see also raiseSNPGoneFI / raiseSNPNewFI
            // which will use the same semaphore to sync list access..)
            Monitor.Enter(_listAccessLock);

            // Fetched inside the lock, so two queued updates cannot interleave their fetch and
            // compare steps.
            FIList = _pThis.GetRegisteredFIList();
            if (_pThis._FIList == null)
            {
                _pThis._FIList = new List<FIEntry>();
            }

            // Mark all old entry to /gone/
            for (int i = 0; i < _pThis._FIList.Count; i++)
            {
                _pThis._FIList[i].bGone = true;
            }

            // For every new entry in FIList..
            for (int i = 0; i < FIList.Count; i++)
            {
                bool bdiff = true;
                // If this entry is already in local _FIList array, mark all as 
                // /notGone/ = preserved
                for (int j = 0; j < _pThis._FIList.Count; j++)
                {
                    if ((_pThis._FIList[j].btFIID == FIList[i].btFIID) &&
                        (_pThis._FIList[j].dwLocFIAdr == FIList[i].dwLocFIAdr))
                    {
                        bdiff = false;
                        _pThis._FIList[j].bGone = false;
                    }
                }

                // This entry is added to _FIList..
                // (because even local adr is new)
                if (bdiff == true)
                {
                    // Stores the fresh list's own FIEntry object, not a copy.
                    _pThis._FIList.Add(FIList[i]);

                    // Event SNPNewFI
                    _pThis.RaiseSNPNewFI(FIList[i]);
                }
            }

            // Remove all gone entries and rise event..
            for (int i = _pThis._FIList.Count - 1; i >= 0; i--)
            {
                if (_pThis._FIList[i].bGone == true)
                {
                    _pThis.RaiseSNPGoneFI(_pThis._FIList[i]);
                    _pThis._FIList.RemoveAt(i);
                }
            }

            Monitor.Exit(_listAccessLock);
        }

        /// <summary>
        /// First stage, on the updating thread: logs with tag (1) and queues raiseSNPNewFI with the
        /// entry as state.
        /// </summary>
        private void RaiseSNPNewFI(FIEntry entry)
        {
            Trace.WriteLine(String.Format("RaiseSNPNewFI(1): " + entry.btFIID.ToString()));
            ThreadPool.QueueUserWorkItem(new WaitCallback(raiseSNPNewFI), entry);

        }

        /// <summary>
        /// Second stage, on a pool thread: logs with tag (2) and raises SNPNewFI with _pThis as
        /// sender.
        /// </summary>
        static private void raiseSNPNewFI(Object entry)
        {
            Trace.WriteLine(String.Format("RaiseSNPNewFI(2): " + ((FIEntry)entry).btFIID.ToString()
));
            _pThis.raise_SNPNewFI(_pThis, (FIEntry)entry);
        }

        /// <summary>
        /// Same two-stage queueing as RaiseSNPNewFI, ending in raiseSNPGoneFI.
        /// </summary>
        private void RaiseSNPGoneFI(FIEntry entry)
        {
            Trace.WriteLine(String.Format("RaiseSNPGoneFI(1): " + entry.btFIID.ToString()));
            ThreadPool.QueueUserWorkItem(new WaitCallback(raiseSNPGoneFI), entry);
        }

        static private void raiseSNPGoneFI(Object entry)
        {
            Trace.WriteLine(String.Format("raiseSNPGoneFI(2): " + ((FIEntry)entry).btFIID.ToString()
));
            _pThis.raise_SNPGoneFI(_pThis, (FIEntry)entry);
        }

        // -------------------------------------------------------------------------
        // Implementation of IDisposable pattern
        // -------------------------------------------------------------------------
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Exit runs only when disposing is true; a call with false does nothing.
            if (disposing)
            {
                this.Exit();
            }
        }

        public void Dispose()
        {
            // Dispose of unmanaged resources associated with this object
            this.Dispose(true);
            // Suppress finalization Finalization is not needed since
            // we disposed of all unmanaged resources above.
            GC.SuppressFinalize(this);
        }
    }
}
