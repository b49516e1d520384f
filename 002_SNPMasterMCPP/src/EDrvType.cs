/*
 * Numbers the driver kinds 1 to 7; no member has value zero.
 */
namespace SNPMasterMCPP
{
    public enum EDrvType
    {
        USB = 1,
        SCB = 2,
        SLIP = 3,
        IMUSB = 4,
        IMSERIAL = 5,
        IMRADIO = 6,
        SNPDRV_FILE = 7
    }
}
