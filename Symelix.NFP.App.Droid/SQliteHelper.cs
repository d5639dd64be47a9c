/*
 * Registered with DependencyService as the ISQLite implementation. Each call opens a new async
 * connection to "history.db3" in the personal folder, and DateTime values are stored as ticks.
 */
using System;
using System.IO;
using Xamarin.Forms;
using SQLite;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Droid;

[assembly: Dependency(typeof(SQLiteHelper))]
namespace Symelix.NFP.App.Droid
{
    public class SQLiteHelper : ISQLite
    {
        public SQLiteAsyncConnection GetConnection()
        {
            var sqliteFilename = "history.db3";
            string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string path = Path.Combine(documentsPath, sqliteFilename);
            return new SQLiteAsyncConnection(path, storeDateTimeAsTicks: true);
        }
    }
}
