/*
 * Declares a lookup that returns a token string for a user identifier.
 */
namespace Symelix.NFP.App.Base
{
    public interface ITokenProvider
    {
        string GetToken(string userIdentificator);
    }
}
