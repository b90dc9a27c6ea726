using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// Builds an <see cref="SsisFullReplaceIndex"/> for a DTSX package.
/// The analyzer is pure (no I/O) and can be called from tests with inline XML,
/// or from a host with a live package path.
/// </summary>
public interface ISsisFullReplaceAnalyzer
{
    /// <summary>
    /// Analyses <paramref name="package"/> and returns a fully populated index.
    /// </summary>
    /// <param name="package">Converted package executable.</param>
    /// <param name="definitions">
    ///   Flat variable definitions accumulated by the conversion pipeline.
    ///   Only the subset whose <see cref="EtlVariableDefinition.PackagePath"/>
    ///   matches <paramref name="packagePath"/> is used.
    /// </param>
    /// <param name="packagePath">
    ///   Normalized package key used to scope variable records.
    /// </param>
    SsisFullReplaceIndex Analyze(
        DtsxExecutable                            package,
        IReadOnlyList<EtlVariableDefinition>      definitions,
        string                                    packagePath);
}
