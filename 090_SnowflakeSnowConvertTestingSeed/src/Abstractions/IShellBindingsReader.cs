using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Services;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Loads the enclosing shell's <c>.SET</c> declarations and resolves them through the BTEQ
/// variable-binding pipeline.
/// </summary>
internal interface IShellBindingsReader
{
    /// <summary>
    /// Reads and resolves the options' <c>--shell</c> script.
    /// </summary>
    ShellBindingsParse Read(SeedOptions options);
}
