using FluentValidation;
using HR.API.Installer.Shared.Models.Settings;

namespace HR.API.Installer.Shared.Validators.UI.Installer
{
    /// <summary>
    /// Requires every field that the installation view fills.
    /// </summary>
    public class InstallerUIValidator : AbstractValidator<AppSettingsConfig>
    {
        /// <summary>
        /// NotEmpty fails on null, empty or whitespace-only text and on a type's default value, so
        /// a zero Port fails too if Port is numeric.
        /// </summary>
        public InstallerUIValidator()
        {
            RuleFor(x => x.FilesLocation).NotEmpty();
            RuleFor(x => x.SiteName).NotEmpty();
            RuleFor(x => x.Port).NotEmpty();
            RuleFor(x => x.DatabaseServer).NotEmpty();
            RuleFor(x => x.DatabaseName).NotEmpty();
            RuleFor(x => x.DatabaseUsername).NotEmpty();
            RuleFor(x => x.DatabasePassword).NotEmpty();
            RuleFor(x => x.APIUsername).NotEmpty();
            RuleFor(x => x.APIPassword).NotEmpty();
        }
    }
}
