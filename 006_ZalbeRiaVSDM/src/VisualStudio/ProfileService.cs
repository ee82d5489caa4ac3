using System.Security.Principal;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// Profiles of Visual Studio users: the domain of a user is the domain part of the identity
    /// name ("DOMAIN\user"), empty when the name has none.
    /// </summary>
    public class ProfileService : IProfileService
    {
        public IUserProfile GetProfile(IIdentity identity)
        {
            Guard.ArgumentNotNull(identity, "identity");
            var name = identity.Name ?? string.Empty;
            var index = name.IndexOf('\\');
            return new UserProfile { UserDomain = index > 0 ? name.Substring(0, index) : string.Empty };
        }

        public IUserProfile GetCurrentUserProfile()
        {
            return GetProfile(WindowsIdentity.GetCurrent());
        }

        private class UserProfile : IUserProfile
        {
            public string UserDomain { get; set; }
        }
    }
}
