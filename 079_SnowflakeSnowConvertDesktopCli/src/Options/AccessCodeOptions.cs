/*
 * Holds either of two ways to supply an access code: the code text itself, or a path to a file
 * containing it.
 */
namespace Snowflake.SnowConvertDesktop.Cli.Options;

public class AccessCodeOptions
{
    public string AccessCode { get; set; }

    public string AccessCodeFilePath { get; set; }

    public AccessCodeOptions()
    {
    }

    /// <summary>
    /// In this form only the code is set, and the file path is explicitly null.
    /// </summary>
    public AccessCodeOptions(string accessCode)
    {
        AccessCode = accessCode;
        AccessCodeFilePath = null;
    }
}
