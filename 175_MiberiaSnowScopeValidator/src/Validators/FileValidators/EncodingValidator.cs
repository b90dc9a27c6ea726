/*
 * A file passes when its detected code page, as text, equals the configured one; no detection
 * counts as a failure.
 */
using Miberia.Snow.Common;
using Miberia.Snow.ScopeValidator.EncodingUtils;

namespace Miberia.Snow.ScopeValidator.Validators.FileValidators;

public class EncodingValidator : IFileValidator
{
    public bool IsValidEncoding(string filePath, string encoding)
    {
        var detectedEncoding = EncodingDetector.DetectEncoding(filePath)?.CodePage.ToString();
        return detectedEncoding != null && encoding.Equals(detectedEncoding);
    }
}
