namespace Snowflake.SnowConvert.Cli.Services.Sandbox
{
    /// <summary>
    ///     One image in the sandbox catalogue: the engine base, the service image, and an optional
    ///     bridge image.
    /// </summary>
    /// <param name="Base">Which engine base this image sits on.</param>
    /// <param name="Image">The service image, as a <c>repository:tag</c> reference.</param>
    /// <param name="BridgeImage">The bridge image, when one is named.</param>
    public sealed record SandboxCatalogImage(
        SandboxCatalogBase Base,
        string Image,
        string? BridgeImage = null,
        string Type = "linux");
}
