/*
 * Holds a shared Portuguese message shown when no server connection can be made.
 */
namespace Symelix.NFP.App.Base
{
    public static class AppMessages
    {
        public const string ESERVICE_UNAVAILABLE = "Não foi possível estabelecer uma conexão com o servidor.";
    }
}
