namespace ZensaTro.Common.Environment
{
    /// <summary>
    /// Reference to System.Environment to improve testability.
    /// </summary>
    public class Environment : IEnvironment
    {
        /// <summary>
        /// Private so callers must go through New(), which hands back the interface type and keeps
        /// call sites swappable for a test double.
        /// </summary>
        private Environment()
        { }

        /// <summary>
        /// Read on every access, not cached, so it reflects the current process identity.
        /// </summary>
        public string UserName => System.Environment.UserName;

        public static IEnvironment New()
        {
            return new Environment();
        }
    }

    public interface IEnvironment
    {
        /// <summary>
        /// Gets the user name of the person who is currently logged on to the Windows operating system.
        /// </summary>
        /// <exception cref="System.Security.SecurityException"> The caller does not have the required permission.</exception>
        /// <exception cref="System.PlatformNotSupportedException"> The platform is Windows 95 or Windows 98, which do not support retrieving user names.</exception>
        string UserName { get; }
    }
}
