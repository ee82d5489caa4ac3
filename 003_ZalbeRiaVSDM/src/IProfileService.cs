using System.Security.Principal;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Interface defining how profile for Visual Studio user are handled
    /// </summary>
    public interface IProfileService
    {
        /// <summary>
        /// Returns the profile for the given identity.
        /// </summary>
        IUserProfile GetProfile(IIdentity identity);
        IUserProfile GetCurrentUserProfile();
    }

    /// <summary>
    /// Interface defining a user profile
    /// </summary>
    public interface IUserProfile
    {
        /// <summary>
        /// Domain of the user the profile belongs to.
        /// </summary>
        string UserDomain { get; set; }
    }
}
