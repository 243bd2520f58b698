using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace Brimedor
{
    /// <summary>
    /// Encrypts text with a passphrase into Base64 of salt (32 bytes), IV (32 bytes) and
    /// ciphertext, in that order. Decrypt expects exactly this layout.
    /// </summary>
    public static class StringCipher
    {
        /// <summary>
        /// Serves as key size, block size, salt length and IV length alike: 256 bits, which is 32
        /// bytes.
        /// </summary>
        private const int Keysize = 256;
        /// <summary>
        /// PBKDF2 round count. Both methods must use the same value or decryption derives a
        /// different key.
        /// </summary>
        private const int DerivationIterations = 1000;

        public static string Encrypt(string plainText, string passPhrase)
        {
            var saltStringBytes = Generate256BitsOfRandomEntropy();
            var ivStringBytes = Generate256BitsOfRandomEntropy();
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations);
            var keyBytes = password.GetBytes(Keysize / 8);

            // A 256-bit block needs the 32-byte IV generated above. AES itself only allows 128-bit
            // blocks and .NET's Rijndael refuses any other, so BouncyCastle's Rijndael is used.
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(Keysize)), new Pkcs7Padding());
            cipher.Init(true, new ParametersWithIV(new KeyParameter(keyBytes), ivStringBytes));
            // DoFinal includes the final padded block. With 32-byte blocks, 5 bytes of text become
            // 32 bytes of ciphertext, or 96 bytes in all and 128 Base64 characters.
            // Concat builds new arrays, so the salt array itself is left unchanged.
            var cipherTextBytes = saltStringBytes;
            cipherTextBytes = cipherTextBytes.Concat(ivStringBytes).ToArray();
            cipherTextBytes = cipherTextBytes.Concat(cipher.DoFinal(plainTextBytes)).ToArray();
            return Convert.ToBase64String(cipherTextBytes);
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            // Splits the input back into salt, IV and ciphertext at the 32-byte boundaries Encrypt
            // wrote.
            var cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
            var saltStringBytes = cipherTextBytesWithSaltAndIv.Take(Keysize / 8).ToArray();
            var ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(Keysize / 8).Take(Keysize / 8).ToArray();
            var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip((Keysize / 8) * 2).Take(cipherTextBytesWithSaltAndIv.Length - ((Keysize / 8) * 2)).ToArray();

            var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations);
            var keyBytes = password.GetBytes(Keysize / 8);
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(Keysize)), new Pkcs7Padding());
            cipher.Init(false, new ParametersWithIV(new KeyParameter(keyBytes), ivStringBytes));
            var plainTextBytes = cipher.DoFinal(cipherTextBytes);
            return Encoding.UTF8.GetString(plainTextBytes, 0, plainTextBytes.Length);
        }

        /// <summary>
        /// A fresh salt and IV on every call make the same text and passphrase encrypt differently
        /// each time.
        /// </summary>
        private static byte[] Generate256BitsOfRandomEntropy()
        {
            var randomBytes = new byte[Keysize / 8];
            var rngCsp = new RNGCryptoServiceProvider();
            rngCsp.GetBytes(randomBytes);
            return randomBytes;
        }
    }
}
