using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public static class ReaderWriterOptionsUtils
{
    /// <summary>
    /// Sensible options are sanitized to avoid exposing sensitive information (e.g. passwords) in inventory outputs.
    /// </summary>
    private static readonly IReadOnlyList<string> SensitiveOptions = [
        "url",
        "dbtable",
        "user",
        "password",
        "query",
        "prepareQuery",
        "sessionInitStatement" ];

    /// <summary>
    /// Sensible options are sanitized to avoid exposing sensitive information (e.g. passwords) in inventory outputs.
    /// </summary>
    public static KeyValuePair<string, string> CleanOptionValue(KeyValuePair<string, string> option)
    {
        var optionName = option.Key;
        // A null key yields a default pair whose key and value are both null.
        if (optionName is null)
            return default;

        // If is not a sensitive option return as is
        if (!SensitiveOptions.Contains(optionName, StringComparer.OrdinalIgnoreCase))
            return option;

        // Remove query parameters from the url, so they don't get exposed
        if (string.Equals(optionName, "url", StringComparison.OrdinalIgnoreCase))
        {
            var sanitizedValue = RemoveQueryStrings(option.Value);
            return new KeyValuePair<string, string>(optionName, sanitizedValue);
        }

        // Any other sensitive option keeps its key so the usage stays counted, but its value is
        // emptied.
        return new KeyValuePair<string, string>(optionName, string.Empty);
    }

    private static string RemoveQueryStrings(string url)
    {
        try
        {
            // Relative or malformed strings, and a null value, throw here and fall through to the
            // catch.
            var uri = new Uri(url);
            var sanitized = uri.GetComponents(UriComponents.SchemeAndServer | UriComponents.Path, UriFormat.UriEscaped);
            var semicolon = sanitized.IndexOf(';');
            if (semicolon >= 0)
                sanitized = sanitized.Substring(0, semicolon);
            var at = sanitized.LastIndexOf('@');
            if (at >= 0)
            {
                var start = sanitized.LastIndexOf("//", at, StringComparison.Ordinal);
                if (start >= 0 && sanitized.IndexOf('/', start + 2, at - start - 2) < 0)
                    sanitized = sanitized.Remove(start + 2, at - start - 1);
            }
            return sanitized;
        }
        catch (Exception)
        {
            // Not a valid URL, return an empty value
            return string.Empty;
        }
    }
}
