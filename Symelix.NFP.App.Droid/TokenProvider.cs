/*
 * Implements ITokenProvider by passing the user identifier to a new TokenFactory on each call.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Security;

namespace Symelix.NFP.App.Droid
{
    internal class TokenProvider : ITokenProvider
    {
        public string GetToken(string userIdentificator)
        {
            return new TokenFactory().GetToken(userIdentificator);
        }
    }
}
