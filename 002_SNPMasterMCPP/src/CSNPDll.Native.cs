/*
 * Wraps the native SNP master calls for managed callers, casting arguments to plain ints and each
 * native result back to EErrCode. Init passes the driver a function pointer to OnSNPMsgMethod and
 * stores the delegate's wrapper in a field. GetRegisteredFIList copies each native list entry into
 * a new FIEntry. Send checks the data length against CSNPMsg.MaxData, then builds a native message
 * on the stack and passes its address.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SNPMasterMCPP
{
    // -----------------------------------------------------------------------------
    // Calls into the native SNP master driver
    // -----------------------------------------------------------------------------
    public partial class CSNPDll
    {
        /// <summary>
        /// Starts the driver and hands it OnSNPMsgMethod as a function pointer; the wrapper that
        /// holds the delegate stays referenced in _CallbackWrapper.
        /// </summary>
        public EErrCode Init(EDrvType DrvType, bool bLogToFile, ELogFilter LogFilter, EDrvParam DrvParam, int LogSize)
        {
            OnSNPMsgWrapper Wrapper;
            unsafe
            {
                Wrapper._Delegate = new OnSNPMsg(OnSNPMsgMethod);
            }
            // Marshal.GetFunctionPointerForDelegate does not keep the delegate alive, so without
            // this field the garbage collector could collect it while the driver still calls the
            // pointer.
            this._CallbackWrapper = Wrapper;
            return (EErrCode)SNPMaster.Init(Marshal.GetFunctionPointerForDelegate(Wrapper._Delegate), (int)DrvType, bLogToFile, (int)LogFilter, (int)DrvParam, LogSize);
        }

        public EErrCode Exit()
        {
            return (EErrCode)SNPMaster.Exit();
        }

        public EErrCode DrvReg(byte FIDrvID, byte FIID)
        {
            return (EErrCode)SNPMaster.DrvReg(FIDrvID, FIID);
        }

        public EErrCode DrvUnreg(byte FIDrvID, byte FIID)
        {
            return (EErrCode)SNPMaster.DrvUnreg(FIDrvID, FIID);
        }

        public EErrCode GetFI(byte FIDrvID, byte FIID, bool bExclusive)
        {
            return (EErrCode)SNPMaster.GetFI(FIDrvID, FIID, bExclusive);
        }

        public List<FIEntry> GetRegisteredFIList()
        {
            List<FIEntry> FIList = new List<FIEntry>();
            // Each call builds a new list, so callers may change it freely; an empty native list
            // gives an empty list, not null.
            foreach (SNPFIListEntry Native in SNPMaster.GetFIList())
            {
                FIEntry Entry = new FIEntry();
                Entry.btFIID = Native.FIID;
                Entry.dwLocFIAdr = Native.LocFIAdr;
                Entry.dwSerNum = Native.SerNum;
                // An entry is valid once its FI has reported itself initialized.
                Entry.bValid = Native.Initialized;
                FIList.Add(Entry);
            }
            return FIList;
        }

        public unsafe EErrCode Send(SNPMsg Msg, UInt32 SendTOut, int DevID)
        {
            CSNPMsg NativeMsg = new CSNPMsg();
            // The copy into the native buffer does no bounds check of its own, so longer data is
            // turned away here with ERR_MSGLEN and nothing is sent.
            if (Msg._Data.Length > CSNPMsg.MaxData)
            {
                return EErrCode.ERR_MSGLEN;
            }
            NativeMsg.FIAddressee = Msg.FIAddressee;
            NativeMsg.FISender = Msg.FISender;
            NativeMsg.ProtFlags = Msg.ProtFlags;
            // The int DevID is cast unchecked, so a negative value becomes a large unsigned number
            // in the header, while Send still gets the int.
            NativeMsg.DevID = (UInt32)DevID;
            NativeMsg.DataLen = (UInt16)Msg._Data.Length;
            // NativeMsg is a stack local, so the address of its fixed Data buffer needs no pinning
            // and stays valid for this call only.
            Marshal.Copy(Msg._Data, 0, (IntPtr)NativeMsg.Data, Msg._Data.Length);
            return (EErrCode)SNPMaster.Send(&NativeMsg, SendTOut, DevID);
        }
    }
}
