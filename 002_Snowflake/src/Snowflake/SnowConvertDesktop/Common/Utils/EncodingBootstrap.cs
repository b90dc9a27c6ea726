using System.Text;

namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// Makes the legacy code pages (Windows-125x, EBCDIC, ...) available to Encoding.GetEncoding, so
/// source files in those encodings can be read.
/// </summary>
public static class EncodingBootstrap
{
    public static void RegisterCodePages() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
}
