/*
 * Wraps ProtectedData from the Windows data protection API in the current user scope, so data
 * encrypted here can be decrypted only under the same user account. Decrypt must receive the same
 * entropy bytes that Encrypt used, otherwise Unprotect throws a CryptographicException.
 */
using System.Security.Cryptography;

namespace ZensaTro.Recorder.LocalStorage
{
    public interface IEncryptionHandler
    {
        byte[] Encrypt(byte[] input, byte[] entropyBytes);
        byte[] Decrypt(byte[] input, byte[] entropyBytes);
    }

    public class EncryptionHandler : IEncryptionHandler
    {
        private readonly DataProtectionScope scope;

        private EncryptionHandler(DataProtectionScope scope)
        {
            this.scope = scope;
        }

        public static EncryptionHandler New()
        {
            return new EncryptionHandler(DataProtectionScope.CurrentUser);
        }

        public byte[] Encrypt(byte[] input, byte[] entropyBytes = null)
        {
            return ProtectedData.Protect(input, entropyBytes, scope);
        }

        public byte[] Decrypt(byte[] input, byte[] entropyBytes = null)
        {
            return ProtectedData.Unprotect(input, entropyBytes, scope);
        }
    }
}
