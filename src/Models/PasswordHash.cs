using System;
using System.Security.Cryptography;

namespace RalteRex.Models
{
    // Salted PBKDF2 hashes of the patients' and doctors' passwords, as Status, Patients and Doctors keep them.
    // A password stored before hashing still compares as it is.
    public static class PasswordHash
    {
        public static string Hash(string password)
        {
            if (password == null)
            {
                return null;
            }
            using (var kdf = new Rfc2898DeriveBytes(password, 16, 10000))
            {
                return "PBKDF2:" + Convert.ToBase64String(kdf.Salt) + ":" + Convert.ToBase64String(kdf.GetBytes(32));
            }
        }

        // An update form sends the stored value back when the password is left as it is.
        public static string HashIfChanged(string sent, string stored)
        {
            return sent == stored ? stored : Hash(sent);
        }

        public static bool Verify(string password, string stored)
        {
            string[] parts = (stored ?? "").Split(':');
            if (parts.Length != 3 || parts[0] != "PBKDF2")
            {
                return stored != null && stored.Equals(password);
            }
            using (var kdf = new Rfc2898DeriveBytes(password ?? "", Convert.FromBase64String(parts[1]), 10000))
            {
                return Convert.ToBase64String(kdf.GetBytes(32)) == parts[2];
            }
        }
    }
}
