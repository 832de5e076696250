/*
 * Creates and checks salted hashes stored as Base64. ComputeHash appends salt bytes to the UTF-8
 * text and hashes the result with the chosen algorithm, falling back to MD5 for any value without
 * its own case. It returns Base64 of the digest followed by the salt. VerifyHash decodes a stored
 * value and uses the algorithm's digest length to split off the trailing salt. It then recomputes
 * with that salt and compares the strings, so both calls must use the same algorithm.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace WebProcessor
{
    public class Hash
    {
        public static string ComputeHash(string plainText, HASH_ALGORITHM algorithm, byte[] saltBytes)
        {
            //tao salt co do dai tu 4 - 7
            if (saltBytes == null)
            {
                // A missing salt is generated here; Random.Next excludes its upper bound, so the
                // size is 4 to 7 bytes.
                int minSaltSize = 4;
                int maxSaltSize = 8;

                Random random = new Random();
                int saltSize = random.Next(minSaltSize, maxSaltSize);
                saltBytes = new byte[saltSize];

                RNGCryptoServiceProvider rngCryptoServiceProvider = new RNGCryptoServiceProvider();
                // GetNonZeroBytes fills every salt byte with a value from 1 to 255.
                rngCryptoServiceProvider.GetNonZeroBytes(saltBytes);
                rngCryptoServiceProvider.Dispose();
            }

            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            // The buffer holds the text bytes, then the salt bytes; for example, 3 text bytes and
            // 5 salt bytes give 8 bytes.
            byte[] plainTextWithSaltBytes =
              new byte[plainTextBytes.Length + saltBytes.Length];

            for (int i = 0; i < plainTextBytes.Length; i++)
                plainTextWithSaltBytes[i] = plainTextBytes[i];

            for (int i = 0; i < saltBytes.Length; i++)
                plainTextWithSaltBytes[plainTextBytes.Length + i] = saltBytes[i];

            HashAlgorithm hash;

            switch (algorithm)
            {
                case HASH_ALGORITHM.SHA1:
                    hash = new SHA1Managed();
                    break;

                case HASH_ALGORITHM.SHA256:
                    hash = new SHA256Managed();
                    break;

                case HASH_ALGORITHM.SHA384:
                    hash = new SHA384Managed();
                    break;

                case HASH_ALGORITHM.SHA512:
                    hash = new SHA512Managed();
                    break;

                default:
                    hash = new MD5CryptoServiceProvider();
                    break;
            }

            byte[] hashBytes = hash.ComputeHash(plainTextWithSaltBytes);
            hash.Dispose();

            // The salt follows the digest so VerifyHash can recover it by skipping a fixed digest
            // length; SHA256 with a 5-byte salt gives 37 bytes, which is 52 Base64 characters.
            byte[] hashWithSaltBytes = new byte[hashBytes.Length +
                                                saltBytes.Length];
            for (int i = 0; i < hashBytes.Length; i++)
                hashWithSaltBytes[i] = hashBytes[i];
            for (int i = 0; i < saltBytes.Length; i++)
                hashWithSaltBytes[hashBytes.Length + i] = saltBytes[i];

            string hashValue = Convert.ToBase64String(hashWithSaltBytes);

            return hashValue;
        }

        public static bool VerifyHash(string plainText,
                                      HASH_ALGORITHM algorithm, string hashValue)
        {
            // FromBase64String throws FormatException on text that is not valid Base64, and this
            // method does not catch it.
            byte[] hashWithSaltBytes = Convert.FromBase64String(hashValue);

            int hashSizeInBits, hashSizeInBytes;

            // These sizes must equal the digest lengths of the algorithms chosen in ComputeHash,
            // including the 128-bit MD5 default.
            switch (algorithm)
            {
                case HASH_ALGORITHM.SHA1:
                    hashSizeInBits = 160;
                    break;

                case HASH_ALGORITHM.SHA256:
                    hashSizeInBits = 256;
                    break;

                case HASH_ALGORITHM.SHA384:
                    hashSizeInBits = 384;
                    break;

                case HASH_ALGORITHM.SHA512:
                    hashSizeInBits = 512;
                    break;

                default:
                    hashSizeInBits = 128;
                    break;
            }
            hashSizeInBytes = hashSizeInBits / 8;

            // Shorter data cannot hold a digest. Data of exactly digest length yields an empty
            // salt, which ComputeHash accepts because the salt is not null.
            if (hashWithSaltBytes.Length < hashSizeInBytes)
                return false;

            byte[] saltBytes = new byte[hashWithSaltBytes.Length -
                                        hashSizeInBytes];

            for (int i = 0; i < saltBytes.Length; i++)
                saltBytes[i] = hashWithSaltBytes[hashSizeInBytes + i];

            string expectedHashString = ComputeHash(plainText, algorithm, saltBytes);

            // Comparing the whole Base64 strings checks the digest and the salt together.
            return (hashValue == expectedHashString);
        }
    }
}
