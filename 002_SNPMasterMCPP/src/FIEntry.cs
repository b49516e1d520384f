using System;

namespace SNPMasterMCPP
{
    public class FIEntry : EventArgs
    {
        //this class contains all the data contained in a inner representation of a FI entry
        //inside the master lib

        public byte btFIID = 0;
        public byte btFILink = 0;
        public uint dwFILinkAdr = 0;
        public uint dwLocFIAdr = 0;
        public uint dwSerNum = 0;
        public bool bValid = false;
        /// <summary>
        /// Used only as a scratch mark during a list update, then cleared or the entry removed.
        /// </summary>
        public bool bGone = false;
        public EFIType fiType = EFIType.EFI_Unknown;
        public byte btFIDrvID = 0;

        public FIEntry()
            : base()
        {
        }

        //give back string representation of FI entry
        //by using this string can be used in a list control
        public override string ToString()
        {
            // Only the local address is shown, so two entries with the same address look alike in
            // a list.
            return this.dwLocFIAdr.ToString();
        }
    }
}
