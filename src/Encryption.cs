/*
 * Helpers for symmetric string encryption and for hashing. Encrypt derives a 256-bit key from the
 * password and the fixed salt, runs the UTF-8 text through Rijndael in CBC mode with the fixed IV,
 * and returns Base64. Decrypt reverses each of these steps with the same key, IV and salt, then
 * strips the trailing zero bytes that the padding left behind. The two methods only work as a pair
 * when both see identical saltKey and viKey values, because changing either makes earlier
 * ciphertext unreadable. PHPMd5Sum stands apart and returns an MD5 digest as lowercase
 * hexadecimal.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Generates Encryption helper functions
/// </summary>
public static class Encryption
{
    /// <summary>
    /// Salt for key derivation; its ASCII bytes feed Rfc2898DeriveBytes in both Encrypt and
    /// Decrypt, so both must see the same value.
    /// </summary>
    private static readonly string saltKey = "SALT_PLACEHOLDER";
    /// <summary>
    /// IV for CBC mode; its ASCII bytes must number exactly the block size, 16 bytes for the
    /// default 128-bit Rijndael block, or creating the encryptor or decryptor throws.
    /// </summary>
    private static readonly string viKey = "IV_PLACEHOLDER16";
    /// <summary>
    /// Encrypts data using rijndael algorhythm
    /// </summary>
    /// <param name="plainText">plain text which need to be encrypted</param>
    /// <param name="passwordHash">Password for encryption</param>
    public static string Encrypt(string plainText, string passwordHash)
    {
        byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

        // PBKDF2 yields 256 / 8 = 32 bytes, which is a 256-bit key; Decrypt repeats this exact
        // derivation.
        byte[] keyBytes = new Rfc2898DeriveBytes(passwordHash, Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);
        // Zero padding fills out the last block with zero bytes, so 20 bytes of UTF-8 become 32
        // bytes of ciphertext and then 44 Base64 characters.
        var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
        var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(viKey));

        byte[] cipherTextBytes;

        using (var memoryStream = new MemoryStream())
        {
            using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
            {
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                cryptoStream.FlushFinalBlock();
                // The array is read after FlushFinalBlock so that the final padded block has
                // already been written into the memory stream.
                cipherTextBytes = memoryStream.ToArray();
                cryptoStream.Close();
            }
            memoryStream.Close();
        }
        return Convert.ToBase64String(cipherTextBytes);
    }
    /// <summary>
    /// Decryption of data which is encrypted with rijndael algorhythm
    /// </summary>
    /// <param name="encryptedText">Text to be decryped</param>
    /// <param name="passwordHash">Password for data to be decrypted</param>
    public static string Decrypt(string encryptedText, string passwordHash)
    {
        // Throws FormatException when the input is not valid Base64.
        byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
        byte[] keyBytes = new Rfc2898DeriveBytes(passwordHash, Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);
        // No padding is removed at this step; the zero bytes added by Encrypt come back as NUL
        // characters and are trimmed at the end.
        var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

        var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(viKey));
        var memoryStream = new MemoryStream(cipherTextBytes);
        var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
        // Plain text can never be longer than the ciphertext, so a buffer of the cipher length is
        // large enough.
        byte[] plainTextBytes = new byte[cipherTextBytes.Length];

        int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
        memoryStream.Close();
        cryptoStream.Close();
        // Example: "abc" encrypts to one 16-byte block, and decrypting gives "abc" followed by 13
        // NULs, which TrimEnd removes. Text that itself ends in NUL characters loses them as well.
        return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
    }

    /// <summary>
    /// Encodes string to MD5
    /// </summary>
    /// <param name="strToEncrypt">String to be encoded</param>
    public static string PHPMd5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits; PadLeft turns byte 10 into "0a" rather
            // than "a", so the 16-byte digest gives 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
