namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// A tar holding a sandbox build context, ready to publish. Disposing removes the tar only when the preparation
/// created it in a temporary directory; a caller's own tar is never deleted.
/// </summary>
public sealed class SandboxPreparedArchive : IDisposable
{
    /// <summary>Path of the prepared tar.</summary>
    public required string TarPath
    {
        get;
        init;
    }

    /// <summary>
    /// Platform to stamp when the caller gave none. For the Windows SSIS base this carries the recipe's tag as
    /// <c>windows-ssis:&lt;tag&gt;</c> — the platform version is what identifies which SQL Server the image
    /// installs, and registry platform listing renders only the name, never the version.
    /// </summary>
    public string Platform
    {
        get;
        init;
    }

    /// <summary>True when the tar was created by the preparation and will be deleted after the publish.</summary>
    public bool OwnsTar
    {
        get;
        init;
    }

    /// <summary>Removes the preparation's temporary tar; the caller's own tar is never deleted.</summary>
    public void Dispose()
    {
        // Checking OwnsTar first keeps a caller-supplied tar on disk; the existence check lets
        // Dispose run twice, or after the file is gone, without throwing.
        if (OwnsTar && File.Exists(TarPath))
        {
            File.Delete(TarPath);
        }
    }
}
