/*
 * Holds one user's Afm, username and password, which are set through the properties after the
 * empty constructor runs.
 */
namespace HR.API.Installer.Shared.Models.Installer
{
    public class User
    {
        public string Afm { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public User()
        {
            
        }
    }
}
