/*
 * Declares two byte-backed enums, Status and Behavior, whose members take consecutive values
 * counting up from zero.
 */
using System.IO.Ports;
using System.Windows.Forms;


namespace Brimeto.TJ.FWUpdate
{
    public enum Status : byte
    {
        /// <summary>
        /// Inserting a member shifts the value of every later one.
        /// </summary>
        OK = 0
        ,INFO
        ,UPDATE_SUCCESSFULL
        ,UPDATE_FAILED
        ,ERROR
        ,PROGRESSBAR
        ,WARNING
        ,LISTBOX
    };

    public enum Behavior : byte
    {
        NORMAL = 0
        ,ABORT_IF_A_FI_IS_MISSING
        ,UPDATE_ALL_REGISTERED_FI
    }
}
