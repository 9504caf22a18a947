/*
 * Holds an integer Value and its display Name as public fields.
 */
using System.Web;

public class NameValuePair
{
    public int Value;
    public string Name;
}
