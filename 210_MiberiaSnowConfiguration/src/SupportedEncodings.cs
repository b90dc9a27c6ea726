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
    UTF8 = 65001,
    // Names the callers use for the same code pages; the default (0) is also the autodetect/no-encoding choice.
    LegacyAutodetect = DEFAULT,
    Encoding_Auto = DEFAULT,
    Standard = DEFAULT,
    NoEncoding = DEFAULT,
    UTF8NoBom = UTF8,
    UTF_7_65000 = UTF7,
    UTF_8_65001 = UTF8,
    UTF_16_1200 = UTF16,
    UTF_16_BE_1201 = UNICODEFFFE,
    UTF_32_12000 = UTF32,
    UTF_32_BE_12001 = UTF32BE,
    Latin_1_XEROX_ISO_DANISH_NORWEGIAN_28591 = ISO88591,
    US_ASCII_20127 = USASCII,
}
