/*
 * Shows one of four fixed help texts in a read-only memo box, chosen by the MessageInfoType passed
 * to the constructor. The text fields are set by their initializers before the constructor body
 * runs, so the switch can copy one of them into the memo right after InitializeComponent has built
 * the controls. Changing a field later does not update the memo that is already shown. The OK
 * button only closes the form.
 */
using DevExpress.XtraEditors;
using HR.API.Installer.Shared.Utilities;
using System;
using System.Windows.Forms;

namespace HR.API.Installer.Forms
{
    public partial class UfMessageHelperInfo : Form
    {
        /// <summary>
        /// Help for the IIS fields (physical path, site name, site port), followed by a note about
        /// adding an https binding with a certificate after installation.
        /// </summary>
        public string iisInfo = "• Physical path : Επιλέγετε τη διαδρομή στον δίσκο όπου θα τοποθετηθεί ο φάκελος με τα αρχεία του Contoso HR API." + Environment.NewLine + Environment.NewLine +
                                "• Site name : Το όνομα του website που θα δημιουργηθεί στον IIS. Με το ίδιο όνομα θα δημιουργηθεί αντίστοιχο Application" + Environment.NewLine + Environment.NewLine + "• Pool καθώς και θα ονομαστεί ο φάκελος με τα αρχεία του Contoso HR API (που θα βρίσκεται στο παραπάνω Physical Path)." + Environment.NewLine + Environment.NewLine +
                                "• Site port : To port που θα ανατεθεί στο αρχικό binding του παραπάνω website, το οποίο θα δημιουργηθεί." + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                                "* Σημαντικό : Μετά την ολοκλήρωση της εγκατάστασης είναι απαραίτητο να δημιουργήσετε νέο binding προς το παραπάνω website, το οποίο θα έχει δημιουργηθεί στον IIS, με Type: https, διαφορετικό port (ή με το default port 443) και νέο συγκεκριμένο Host Name για το οποίο θα επιλέξετε και έγκυρο αντίστοιχο SSL certificate το οποίο θα πρέπει να έχετε δημιουργήσει για το σκοπό αυτό.";


        /// <summary>
        /// Help for the SQL Server connection fields: server, database, username and password.
        /// </summary>
        public string dbInfoSQL = "Εάν το προϊόν μισθοδοσίας που χρησιμοποιείτε διαθέτει βάση δεδομένων MS SQL Server :" + Environment.NewLine + Environment.NewLine +
                                  "• Server : Συμπληρώστε τη διεύθυνση του SQL Server (με το ανάλογο port και το σωστό instance)" + Environment.NewLine + Environment.NewLine +
                                  "• Database : Συμπληρώστε το όνομα της βάσης δεδομένων της μισθοδοσίας που βρίσκεται στον SQL Server" + Environment.NewLine + Environment.NewLine +
                                  "• Username : Συμπληρώστε το username με το οποίο έχετε πρόσβαση στην παραπάνω βάση δεδομένων του SQL Server" + Environment.NewLine + Environment.NewLine +
                                  "• Password : Συμπληρώστε το password με το οποίο έχετε πρόσβαση στην παραπάνω βάση δεδομένων του SQL Server";

        /// <summary>
        /// Help for the API username and password fields when a single shared pair is used.
        /// </summary>
        public string apiInfo = "• Username : Συμπληρώστε το username που επιθυμείτε να ορίσετε, ώστε να επιτρέπετε την πρόσβαση στο Contoso HR API (σε συνδυασμό με το παρακάτω password)." + Environment.NewLine + Environment.NewLine +
                                "• Password : Συμπληρώστε το password που επιθυμείτε να ορίσετε, ώστε να επιτρέπετε την πρόσβαση στο Contoso HR API (σε συνδυασμό με το παραπάνω username).";

        /// <summary>
        /// The same text as apiInfo, plus a paragraph on setting separate username/password pairs
        /// per company and on the '*' shown when such pairs are set.
        /// </summary>
        public string apiInfoMulti = "• Username : Συμπληρώστε το username που επιθυμείτε να ορίσετε, ώστε να επιτρέπετε την πρόσβαση στο Contoso HR API (σε συνδυασμό με το παρακάτω password)." + Environment.NewLine + Environment.NewLine +
                                     "• Password : Συμπληρώστε το password που επιθυμείτε να ορίσετε, ώστε να επιτρέπετε την πρόσβαση στο Contoso HR API (σε συνδυασμό με το παραπάνω username)." + Environment.NewLine + Environment.NewLine +
                                     "• Multiple Users: Σε περίπτωση που η εγκατάσταση του Contoso HR API χρησιμοποιείται από διαφορετικές εταιρείες,συνίσταται η ανάθεση διαφορετικών ζευγών username/password ανά ΑΦΜ εταιρείας που το χρησιμοποιεί. " + Environment.NewLine + "Για να θέσετε τα διαφορετικά ζεύγη username/password ανά ΑΦΜ εταιρείας, πατήστε το κουμπί πολλαπλών χρηστών (στην περίπτωση που θέσετε πολλαπλούς χρήστες, δεν θα είναι διαθέσιμο κοινό ζεύγος username/password  στο Contoso HR API και στα ανάλογα πεδία θα εμφανίζεται ο χαρακτήρας '*')."; 
        public UfMessageHelperInfo(MessageInfoType messageInfoType)
        {
            InitializeComponent();
            this.memInfo.ReadOnly = false;

            // The switch has no default branch. A value outside these four cases leaves the memo
            // with whatever text InitializeComponent gave it, and that method sets no text.
            switch (messageInfoType)
            {
                case MessageInfoType.Database:
                    this.memInfo.Text = dbInfoSQL;
                    break;
                case MessageInfoType.IIS:
                    this.memInfo.Text = iisInfo;
                    break;
                case MessageInfoType.API_Settings:
                    this.memInfo.Text = apiInfo;
                    break;
                case MessageInfoType.API_SettingsAndMulti:
                    this.memInfo.Text = apiInfoMulti;
                    break;
            }
            this.memInfo.ReadOnly = true;


        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing is the button's only action. The form returns no result of its own.
            this.Close();
        }

    }
}
