namespace Miberia.Snow.Configuration;

/// <summary>
/// Values match .NET code page numbers, so a member can be passed to Encoding.GetEncoding; DEFAULT
/// (0) selects the platform default.
/// </summary>
public enum SupportedEncodings
{
    DEFAULT = 0,
    UTF16 = 1200,
    UNICODEFFFE = 1201,
    UTF32 = 12000,
    UTF32BE = 12001,
    USASCII = 20127,
    ISO88591 = 28591,
    UTF7 = 65000,
    UTF8 = 65001
}
