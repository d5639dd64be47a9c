/*
 * Declares queries for the device's ID, operating system and details as strings.
 */
namespace Symelix.NFP.App.Base
{
    public interface IPhoneProperties
    {
        string GetID();
        string GetOS();
        string GetDetails();
    }
}
