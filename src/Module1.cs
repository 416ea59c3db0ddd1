/*
 * XORs each character of a string with an integer key and returns the result, but only when the
 * caller is in the same assembly.
 */
using System.Reflection;
using System.Text;

internal class Module1
{
    public static string SERT(string e, int n)
    {
        if (Assembly.GetExecutingAssembly().FullName != Assembly.GetCallingAssembly().FullName) return null;
        StringBuilder stringBuilder = new StringBuilder();
        string text = e;
        int i = 0;
        while (i < text.Length)
        {
            char c = text[i];
            // The cast to char keeps only the low 16 bits of the XOR result.
            stringBuilder.Append((char)(c ^ n));
            i++;
        }
        return stringBuilder.ToString();
    }
}
