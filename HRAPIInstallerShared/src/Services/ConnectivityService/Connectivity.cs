/*
 * Checks whether remote web servers answer and whether the configured port is already bound by an
 * IIS site, returning each outcome as a ResultData with a Result flag and a user-facing message.
 * CheckInternetConnectivity and CheckLorleNexConnectivity share the private CheckConnectivity
 * probe, which turns every exception into false. CheckForInternetConnection makes its own
 * HttpWebRequest and adds the exception text to the failure message. CheckIfPortFree reads the IIS
 * site bindings through ServerManager. No state is kept between calls, so they can be made in any
 * order.
 */
using HR.API.Installer.Shared.Exceptions;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using Microsoft.Web.Administration;
using System;
using System.Net;

namespace HR.API.Installer.Shared.Services.ConnectivityService
{
    /// <summary>
    /// Reachability checks and an IIS port check, each reported as ResultData.
    /// </summary>
    public class Connectivity : IConnectivity
    {
        public ResultData CheckInternetConnectivity()
        {
            ResultData result = new ResultData();
            // Probes a different host from CheckLorleNexConnectivity; the two results are
            // independent.
            bool resultTemp = CheckConnectivity("https://www.orvento.example/");
            if (!resultTemp)
            {
                result.Result = false;
                result.Message = "Δεν υπάρχει ενεργή σύνδεση (internet) με τους servers της Orvento!";
                return result;
            }
            result.Result = true;
            result.Message = "Υπάρχει ενεργή σύνδεση (internet) με τους servers της Orvento.";
            return result;
        }
        public ResultData CheckLorleNexConnectivity()
        {
            ResultData result = new ResultData();
            var resultTemp = CheckConnectivity("https://services3.orvento.example");

            if (!resultTemp)
            {
                result.Result = false;
                result.Message = "Αποτυχία σύνδεσης με τους servers της Orvento!";
                return result;
            }
            result.Result = true;
            result.Message = "Επιτυχία σύνδεσης με τους servers της Orvento.";
            return result;
        }
        /// <summary>
        /// The bare catch means DNS errors, timeouts and error status codes all give false, with no
        /// detail kept.
        /// </summary>
        private static bool CheckConnectivity(string webAddress)
        {
            try
            {
                // Success only means the response stream could be opened; its content is never
                // read.
                using (var client = new WebClient())
                using (client.OpenRead(webAddress))
                    return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// GetResponse throws a WebException for error status codes such as 404, so only a
        /// successful response reaches the true result.
        /// </summary>
        public ResultData CheckForInternetConnection()
        {
            try
            {
                // KeepAlive is turned off so the probe does not keep the connection open after the
                // check.
                var client = (HttpWebRequest)(WebRequest.Create("https://www.orvento.example"));
                client.KeepAlive = false;
                using var response = (HttpWebResponse)client.GetResponse();
                return new ResultData
                {
                    Result = true,
                    Message = "Υπάρχει σύνδεση στο (internet) με τους servers της Orvento!",
                };
            }
            catch (WebApiException apiEx)
            {
                // This is the only branch that fills ApiException; every other failure carries
                // only its message.
                return new ResultData
                {
                    Result = false,
                    Message = "Δεν υπάρχει ενεργή σύνδεση (internet) με τους servers της Orvento! (" + apiEx.Message + ")",
                    ApiException = apiEx
                };
            }
            catch (Exception ex)
            {
                return new ResultData
                {
                    Result = false,
                    Message = "Δεν υπάρχει ενεργή σύνδεση (internet) με τους servers της Orvento! (" + ex.Message + ")",
                };
            }
        }
        public ResultData CheckIfPortFree(AppSettingsConfig appSettingsConfig)
        {
            ResultData resultTemp = new ResultData();
            // 80 is kept when Port is missing or not a number.
            int portNumber = 80;

            try
            {
                // int.Parse throws on null or non-numeric text such as "abc", which is caught so
                // the default stays in use.
                portNumber = int.Parse(appSettingsConfig.Port);
            }
            catch (Exception ex)
            {

            }

            // The using disposes ServerManager at the end of the method; any exception from
            // reading the IIS configuration is not caught here and reaches the caller.
            using var manager = new ServerManager();
            bool portIsFree = true;
            foreach (Site site in manager.Sites)
            {
                foreach (Binding b in site.Bindings)
                {
                    // Both values are read by attribute name and cast to string, with no null
                    // check.
                    string protocol = (string)b["protocol"];
                    string bindingInformation = (string)b["bindingInformation"];

                    // The "http" prefix matches both http and https bindings, so an https site on
                    // the same port also marks it as taken.
                    if (protocol.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                    {
                        // IIS binding information has the form "ip:port:host", e.g. "*:8080:"
                        // gives the parts "*", "8080" and "".
                        string[] bindingParts = bindingInformation.Split(':');

                        // Compares port text exactly, e.g. Port "8080" against "*:8080:" gives
                        // parts[1] "8080", so the port counts as in use.
                        if (bindingParts.Length == 3 && bindingParts[1] == portNumber.ToString())
                        {
                            portIsFree = false;
                            // Ends only the inner loop; the remaining sites are still scanned,
                            // with the same result.
                            break;
                        }
                    }
                }
            }


            // A single matching binding on any site is enough for the failure result.
            if (!portIsFree)
            {
                resultTemp.Result = false;
                resultTemp.Message = "Δεν μπορεί να χρησιμοποιηθεί ο IIS γιατί η port " + portNumber.ToString() + " χρησιμοποιείται από άλλη εφαρμογή!";
                return resultTemp;
            }
            else
            {
                resultTemp.Result = true;
                resultTemp.Message = @"H port " + portNumber.ToString() + @" είναι ελεύθερη και μπορεί να χρησιμοποιηθεί.'";
                return resultTemp;
            }
        }
    }   
}
