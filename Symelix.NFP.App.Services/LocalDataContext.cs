/*
 * Wraps one shared SQLite async connection and hands out queries over the tables that cache the
 * app's models. Every read of Instance refreshes the connection from the platform's ISQLite
 * dependency. Each table property first ensures its table exists, blocking until that finishes,
 * and only then returns a query, so callers never create tables themselves. Save, SaveAll and
 * Delete pass any model straight to the connection and report whether at least one row changed.
 * Each Recreate method drops and re-creates one table, which is how callers empty it.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.Services
{
    public class LocalDataContext
    {
        private static LocalDataContext _instance;
        private SQLite.SQLiteAsyncConnection _connection;

        public static LocalDataContext Instance
        {
            get
            {
                // The instance is created on first use and reused afterwards.
                _instance = _instance ?? new LocalDataContext();

                // The connection is reassigned on every access, not only when the instance is
                // created; if the lookup yields null, null is stored and the Connection getter
                // throws on its next use.
                _instance.Connection = DependencyService.Get<ISQLite>()?.GetConnection();
                return _instance;
            }
        }

        #region DataBase Tables

        protected SQLite.SQLiteAsyncConnection Connection
        {
            get
            {
                // Fails with an ArgumentNullException named Connection before any sqlite call is
                // attempted.
                if (_connection == null)
                    throw new ArgumentNullException("Connection");
                return _connection;
            }
            private set
            {
                _connection = value;
            }
        }

        public SQLite.AsyncTableQuery<BankModel> Banks
        {
            get
            {
                // Task.Run moves the async table creation onto the thread pool and Wait blocks
                // until it completes, which keeps the getter synchronous; a failure surfaces as an
                // AggregateException from Wait. The other table properties below follow the same
                // pattern.
                Task.Run(async () =>
                {
                    await Connection.CreateTableAsync<BankModel>();
                }).Wait();

                // The query is lazy; no rows are read until the caller runs it, for example with
                // ToListAsync or FirstOrDefaultAsync.
                return Connection.Table<BankModel>();
            }
        }

        public SQLite.AsyncTableQuery<CupomModel> Cupom
        {
            get
            {
                Task.Run(async () =>
                {
                    await Connection.CreateTableAsync<CupomModel>();
                }).Wait();

                return Connection.Table<CupomModel>();
            }
        }

        public SQLite.AsyncTableQuery<MunicipioModel> City
        {
            get
            {
                Task.Run(async () =>
                {
                    await Connection.CreateTableAsync<MunicipioModel>();
                }).Wait();

                return Connection.Table<MunicipioModel>();
            }
        }


        public SQLite.AsyncTableQuery<EntidadeFilantropicaModel> FavoritesEntities
        {
            get
            {
                Task.Run(async () =>
                {
                    await Connection.CreateTableAsync<EntidadeFilantropicaModel>();
                }).Wait();

                return Connection.Table<EntidadeFilantropicaModel>();
            }
        }

        public SQLite.AsyncTableQuery<LastDonationModel> LastDonation
        {
            get
            {
                Task.Run(async () =>
                {
                    await Connection.CreateTableAsync<LastDonationModel>();
                }).Wait();

                return Connection.Table<LastDonationModel>();
            }
        }


        public SQLite.AsyncTableQuery<LastSelectedOrganizationModel> LastSelectedOrganization
        {
            get
            {
                Task.Run(async () =>
                {
                    await Connection.CreateTableAsync<LastSelectedOrganizationModel>();
                }).Wait();

                return Connection.Table<LastSelectedOrganizationModel>();
            }
        }

        /// <summary>
        /// Ensures only the CupomModel table; the other tables are created on demand by their
        /// properties.
        /// </summary>
        public async Task CreateTables()
        {
            await Connection.CreateTableAsync<CupomModel>();
        }

        public async Task<bool> Save<T>(T model)
        {
            // InsertOrReplaceAsync returns the number of affected rows, so true means the row was
            // written; a row with the same primary key is overwritten.
            return await Connection.InsertOrReplaceAsync(model) > 0;
        }

        public async Task<bool> SaveAll<T>(T[] model)
        {
            // The true argument runs all inserts in one transaction; the result is true when at
            // least one row was inserted, so an empty array gives false.
            return await Connection.InsertAllAsync(model, true) > 0;
        }

        public async Task<bool> Delete<T>(T model)
        {
            // Deletes by the model's primary key; false when no row matched.
            return await Connection.DeleteAsync(model) > 0;
        }

        public async Task RecreateBankTable()
        {
            // Dropping and re-creating discards every row of the table, whichever user it belongs
            // to.
            await Connection?.DropTableAsync<BankModel>();
            await Connection?.CreateTableAsync<BankModel>();
        }

        public async Task RecreateCityTable()
        {
            await Connection?.DropTableAsync<MunicipioModel>();
            await Connection?.CreateTableAsync<MunicipioModel>();
        }

        public async Task RecreateLastDonationTable()
        {
            await Connection?.DropTableAsync<LastDonationModel>();
            await Connection?.CreateTableAsync<LastDonationModel>();
        }

        public async Task RecreateLastSelectedOrganizationTable()
        {
            await Connection?.DropTableAsync<LastSelectedOrganizationModel>();
            await Connection?.CreateTableAsync<LastSelectedOrganizationModel>();
        }

        public async Task RecreateFavoritesTable()
        {
            await Connection?.DropTableAsync<EntidadeFilantropicaModel>();
            await Connection?.CreateTableAsync<EntidadeFilantropicaModel>();
        }

        public async Task RecreateReceiptTable()
        {
            await Connection?.DropTableAsync<CupomModel>();
            await Connection?.CreateTableAsync<CupomModel>();
        }

        #endregion
    }
}
