/*
 * Reads the application serial through an open connection that the caller supplies and owns.
 */
using Dapper;
using System.Data;

namespace HR.API.Installer.Shared.Services.Repositories
{
    public interface IEpsilonPayrollRepo
    {
        public string GetAppSerial(IDbConnection db);
    }
}
