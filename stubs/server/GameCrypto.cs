// Stand-in for the game server and the exchange-code server: the client's field encryption, mirrored.
// Same calls as GlobalFunction.encrypted3Des / decrypted3Des (3DES, ECB, default PKCS7 padding, key = UTF-8 bytes
// of JsonCommon.TRIPLE_DES_SECRET_KEY, Base64, then Unity's WWW.EscapeURL) and GetSHA1HashString (ASCII, lowercase hex).
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace StubServer
{
    public static class GameCrypto
    {
        public const string DefaultTripleDesKey = "YOUR_TRIPLE_DES_KEY_HERE"; // JsonCommon.TRIPLE_DES_SECRET_KEY
        public const string DefaultSecretKey = "YOUR_SECRET_KEY";            // JsonCommon.SECRET_KEY
        public const string NullValue = "valueisnull";                        // what encrypted3Des sends for null/""

        // GlobalFunction.encrypted3Des: null or "" becomes "valueisnull" (unless emptyAsMarker is false, as the
        // server's replies use it: "" then decrypts back to ""); the result is URL-escaped Base64.
        public static string Encrypt(string value, string key = DefaultTripleDesKey, bool emptyAsMarker = true)
        {
            if (string.IsNullOrEmpty(value)) value = emptyAsMarker ? NullValue : "";
            byte[] data = Encoding.UTF8.GetBytes(value);
            using TripleDES des = new TripleDESCryptoServiceProvider();
            des.Key = Encoding.UTF8.GetBytes(key);
            des.Mode = CipherMode.ECB;
            byte[] enc = des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            return EscapeURL(Convert.ToBase64String(enc));
        }

        // GlobalFunction.decrypted3Des, for one value that was already taken out of the form (one layer of
        // form-urlencoding removed). The remaining EscapeURL layer is undone without turning '+' into a space,
        // so raw Base64 (a client that skipped EscapeURL) decodes too.
        public static string Decrypt(string value, string key = DefaultTripleDesKey)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            byte[] raw = Convert.FromBase64String(Uri.UnescapeDataString(value).Replace(' ', '+'));
            using TripleDES des = new TripleDESCryptoServiceProvider();
            des.Key = Encoding.UTF8.GetBytes(key);
            des.Mode = CipherMode.ECB;
            return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(raw, 0, raw.Length));
        }

        // GlobalFunction.GetSHA1HashString.
        public static string Sha1(string unhashed)
        {
            byte[] hash = SHA1.HashData(Encoding.ASCII.GetBytes(unhashed));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        // Unity's WWW.EscapeURL (WWWTranscoder.URLEncode): space -> '+', forbidden, control and non-ASCII bytes -> %xx.
        // WWWForm.AddField applies the same encoding once more to the field, so a field is escaped twice on the wire.
        public static string EscapeURL(string s)
        {
            const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                if (b == (byte)' ') sb.Append('+');
                else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
                else sb.Append((char)b);
            }
            return sb.ToString();
        }

        // One layer of application/x-www-form-urlencoded decoding ('+' -> space, %xx -> byte).
        public static string FormDecode(string s) => WebUtility.UrlDecode(s);
    }
}
