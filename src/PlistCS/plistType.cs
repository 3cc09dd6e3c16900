/*
 * Names the three plist format options: Auto, Binary and Xml.
 */
using System.Security.Cryptography;


namespace PlistCS
{
    public enum plistType
    {
        Auto,
        Binary,
        Xml
    }
}
