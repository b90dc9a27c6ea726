namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

/// <summary>
/// Abstracts the BTEQ native binary discovery for <c>test doctor</c> and
/// <c>test gen information</c>. Injected as interface so tests can substitute
/// a hermetic probe without spawning subprocesses.
/// </summary>
public interface IBteqBinaryProbe
{
    /// <summary>
    /// Locates the BTEQ binary (PATH and well-known install locations). Never throws.
    /// </summary>
    BteqProbeResult Probe();
}
