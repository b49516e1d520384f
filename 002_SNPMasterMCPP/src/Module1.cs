/*
 * Turns a native CSNPMsg into the managed message class that fits it and counts each message it
 * makes in bi. The choice is made in dm: a clear 0x08 protocol flag gives an FI message, and a set
 * flag lets the first data byte pick the internal message class. A type not in the switch still
 * yields SNPIntMsgGeneric, so every message gets some class. The enums give the driver's
 * notification codes and FI types.
 */
namespace SNPMasterMCPP
{
    public static class Module1
    {
        /// <summary>
        /// Messages made by dm since the last CSNPDll was created.
        /// </summary>
        public static int bi;

        /// <summary>
        /// Makes the message class that fits a native message: an FI message, or the internal
        /// message of its type (flag 0x08).
        /// </summary>
        public static unsafe SNPMsg dm(CSNPMsg* pMsg)
        {
            // Counted before the branch, so FI and internal messages both add one.
            bi++;
            // Example: ProtFlags 0x09 & 0x08 = 0x08, so the message is internal; 0x01 & 0x08 = 0,
            // so it becomes an FI message.
            if ((pMsg->ProtFlags & 0x08) == 0)
            {
                return new SNPFIMsgGeneric(pMsg);
            }
            // Byte 0 is the type in the internal layout that SNPIntMsg reads; values outside the
            // case list fall to the default.
            switch ((SNPIntMsg.EIntMsgType)pMsg->Data[0])
            {
                case SNPIntMsg.EIntMsgType.REG: return new SNPIntMsgFIReg(pMsg);
                case SNPIntMsg.EIntMsgType.REG_ACK: return new SNPIntMsgFIRegACK(pMsg);
                case SNPIntMsg.EIntMsgType.UNREG: return new SNPIntMsgFIUnReg(pMsg);
                case SNPIntMsg.EIntMsgType.UNREG_ACK: return new SNPIntMsgFIUnRegACK(pMsg);
                case SNPIntMsg.EIntMsgType.NETEVENT: return new SNPIntMsgNetEvent(pMsg);
                case SNPIntMsg.EIntMsgType.ENUMERATE_FI: return new SNPIntMsgEnumerate(pMsg);
                case SNPIntMsg.EIntMsgType.NETQUERY: return new SNPIntMsgNetQuery(pMsg);
                case SNPIntMsg.EIntMsgType.NETQUERY_RES: return new SNPIntMsgNetQueryResp(pMsg);
                case SNPIntMsg.EIntMsgType.INITIALIZED: return new SNPIntMsgFIInit(pMsg);
                case SNPIntMsg.EIntMsgType.INITIALIZED_RES: return new SNPIntMsgFIInitACK(pMsg);
                default: return new SNPIntMsgGeneric(pMsg);
            }
        }
    }

    public enum ENotification : uint
    {
        ON_SNPMSG_RECV = 1,
        ON_SNPFI_NEW = 2,
        ON_SNPFI_GONE = 3,
        ON_SNPDRV_REGSUCCESS = 4,
        ON_SNPDRV_REGFAILED = 5,
        ON_SNPDRV_UNREGSUCCESS = 6,
        ON_SNPFI_GET_SUCCESS = 7,
        ON_SNPFI_GIVE_SUCCESS = 8
    }

    public enum EFIType
    {
        EFI_Unknown = 0
    }
}
