using System.Security.Cryptography;
using System.Text;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Helpers shared by the converters.
    /// </summary>
    public abstract class ConverterBase
    {
        /// <summary>
        /// The MD5 hash of the UTF-8 text, as 32 lowercase hex digits.
        /// </summary>
        public static string CalculateMd5StringHash(string p_strText)
        {
            using (var l_oMd5 = MD5.Create())
            {
                var l_oHash = new StringBuilder();
                foreach (var l_bByte in l_oMd5.ComputeHash(Encoding.UTF8.GetBytes(p_strText)))
                    l_oHash.Append(l_bByte.ToString("x2"));
                return l_oHash.ToString();
            }
        }
    }
}
