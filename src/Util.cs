using System;
using System.Security.Cryptography;

namespace SdsApi
{
	internal class Util
	{
        /// <summary>
        /// Generates a url compatible random base 64 string.
        /// </summary>
        /// <param name="byteCount">Number of random bytes to encode.</param>
        /// <returns></returns>
        internal static String GenerateRandomBase64(Int32 byteCount)
        {
            // The result is longer than byteCount: every 3 bytes become 4 characters and padding is
            // dropped, so 16 bytes give 22 characters.
            var rng = new RNGCryptoServiceProvider();
            byte[] randomBytes = new byte[byteCount];
            rng.GetBytes(randomBytes);
            return EncodeByteArrayToUrlEncodedBase64(randomBytes);
        }

        /// <summary>
        /// Applies the RFC 4648 encoding to a byte array.
        /// </summary>
        /// <param name="bytes">The bytes to encode.</param>
        /// <returns></returns>
        internal static String EncodeByteArrayToUrlEncodedBase64(Byte[] bytes)
        {
            // The standard alphabet's '+', '/' and '=' must not appear in a URL, so they are
            // mapped to '-', '_' or removed; callers decoding this must restore the padding first.
            String output = Convert.ToBase64String(bytes);
            output = output.Replace("+", "-");
            output = output.Replace("/", "_");
            output = output.Replace("=", "");
            return output;
        }
    }
}
