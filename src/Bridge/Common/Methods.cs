using System;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace lorrevia.com.Bridge.Common
{
    public static class CheckMethod
    {
        private const string c_MailAddrPattern = "^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@[A-Za-z0-9-]+(\\.[A-Za-z0-9-]+)*\\.[A-Za-z]{2,}\\z";

        /// <summary>
        /// One address: a local part, '@', and a domain with at least one dot.
        /// </summary>
        public static bool IsMailAddr(string inMailAddr)
        {
            return RegularExpression(inMailAddr, c_MailAddrPattern, true);
        }

        /// <summary>
        /// One or more addresses separated by ',' or ';'; each one, trimmed, must be an address.
        /// </summary>
        public static bool IsMailAddr_Multi(string inMailAddrs)
        {
            if (string.IsNullOrEmpty(inMailAddrs) == true)
            {
                return false;
            }
            foreach (string tMailAddr in inMailAddrs.Split(',', ';'))
            {
                if (IsMailAddr(tMailAddr.Trim()) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Matches the value against the pattern, case-sensitively. inNullIsFalse: a null value
        /// fails when true, and is matched as an empty string when false.
        /// </summary>
        public static bool RegularExpression(string inValue, string inPattern, bool inNullIsFalse)
        {
            if (inValue == null)
            {
                if (inNullIsFalse == true)
                {
                    return false;
                }
                inValue = string.Empty;
            }
            return Regex.IsMatch(inValue, inPattern, RegexOptions.CultureInvariant);
        }
    }

    public static class EnumMethod
    {
        /// <summary>
        /// True when the number is the value of a member of T.
        /// </summary>
        public static bool IsDefined_Number<T>(int inNumber) where T : struct, Enum
        {
            return Enum.IsDefined(typeof(T), Enum.ToObject(typeof(T), inNumber));
        }

        /// <summary>
        /// The member of T with the number; false, and default(T), when none has it.
        /// </summary>
        public static bool TryParse_Number<T>(int inNumber, out T outValue) where T : struct, Enum
        {
            if (IsDefined_Number<T>(inNumber) == false)
            {
                outValue = default(T);
                return false;
            }
            outValue = (T)Enum.ToObject(typeof(T), inNumber);
            return true;
        }
    }

    public static class GUID
    {
        /// <summary>
        /// True for a GUID written without format: 32 hex digits, no hyphens or braces.
        /// </summary>
        public static bool CheckGUIDString_UnFormat(string inGUID)
        {
            return CheckMethod.RegularExpression(inGUID, "^[0-9A-Fa-f]{32}\\z", true);
        }
    }

    public static class GenerateMethod
    {
        private const string c_Letters = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ";
        private const string c_Digits = "23456789";

        /// <summary>
        /// A random 12-character password of letters and digits with at least one of each, so
        /// Code_WebUserPassword accepts it.
        /// </summary>
        public static string GeneratePassword()
        {
            string tAll = c_Letters + c_Digits;
            char[] tPassword = new char[12];
            for (int i = 0; i < tPassword.Length; i++)
            {
                tPassword[i] = tAll[RandomNumberGenerator.GetInt32(tAll.Length)];
            }
            tPassword[RandomNumberGenerator.GetInt32(6)] = c_Letters[RandomNumberGenerator.GetInt32(c_Letters.Length)];
            tPassword[6 + RandomNumberGenerator.GetInt32(6)] = c_Digits[RandomNumberGenerator.GetInt32(c_Digits.Length)];
            return new string(tPassword);
        }
    }
}
