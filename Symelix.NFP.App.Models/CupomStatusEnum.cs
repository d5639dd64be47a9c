/*
 * Lists the states of a receipt; UNKNOWN is zero, so it is the default of an unset value.
 */
namespace Symelix.NFP.App.Models
{
    public enum CupomStatusEnum
    {
        UNKNOWN = 0,
        QUEUED = 1,
        ERROR = 2,
        OK = 3
    }
}
