/*
 * Declares a provider of an asynchronous SQLite database connection.
 */
using SQLite;

namespace Symelix.NFP.App.Base
{
    public interface ISQLite
    {
        SQLiteAsyncConnection GetConnection();
    }
}
