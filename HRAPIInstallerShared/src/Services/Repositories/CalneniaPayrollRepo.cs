/*
 * Reads the application serial from the APP table with Dapper: the first row's S1 value is passed
 * through Dec, cut to its first 11 characters and formatted by
 * GetSerialWithDashesForCalneniaPayroll. An empty table or a null S1 gives an empty string.
 */
using Dapper;
using CalneniaPayrollSvc.Shared.Extensions;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Utilities;
using System.Data;

namespace HR.API.Installer.Shared.Services.Repositories
{
    public class CalneniaPayrollRepo : IEpsilonPayrollRepo
    {
        public string GetAppSerial(IDbConnection db)
        {
            string appSerial = string.Empty;
            if (db.State != ConnectionState.Open)
                db.Open();

            IList<APP> applist = db.Query<APP>("SELECT PRODUCTNAME,VERSION,S1,S3 FROM APP", null).ToList();
            if (applist is not null)
            {
                APP current = applist.FirstOrDefault();
                appSerial = (current is not null && current.S1 is not null) ?
                    current.S1.Dec().Substring(0, 11).GetSerialWithDashesForCalneniaPayroll() : string.Empty;
            }


            // The connection is closed on return even if the caller passed it in open; an
            // exception skips this close.
            if (db.State == ConnectionState.Open)
                db.Close();
            return appSerial;
        }
    }
}
