// Written for this build from its callers (SsisEmbeddedSqlEnumerator, SsisFullReplaceAnalyzer,
// SsisNonAstLineageEmissionTask, the SSIS pre-conversion collectors ...); the first commit does not hold it.
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Walks the control flow of a package: each executable, then the executables of its containers,
/// depth first. Event handlers are not entered; callers walk their executables themselves.
/// </summary>
public static class DtsxExecutableWalker
{
    public static IEnumerable<DtsxControlFlowExecutable> WalkAll(IEnumerable<DtsxControlFlowExecutable> executables)
        => WalkWithScopes(executables, []).Select(pair => pair.Executable);

    /// <summary>
    /// Every executable of the package with the variables in scope there, innermost first: its own,
    /// those of its containers, then the package's.
    /// </summary>
    public static IEnumerable<(DtsxControlFlowExecutable Executable, IReadOnlyList<IEnumerable<DtsxVariable>> VariableScopes)> WalkWithVariableScopes(DtsxExecutable package)
        => package.Executables.HasValue
            ? WalkWithScopes(package.Executables.Value.Executables, [package.Variables])
            : [];

    private static IEnumerable<(DtsxControlFlowExecutable Executable, IReadOnlyList<IEnumerable<DtsxVariable>> VariableScopes)> WalkWithScopes(
        IEnumerable<DtsxControlFlowExecutable> executables, IReadOnlyList<IEnumerable<DtsxVariable>> outerScopes)
    {
        foreach (var executable in executables)
        {
            IReadOnlyList<IEnumerable<DtsxVariable>> scopes = [executable.Variables, .. outerScopes];
            yield return (executable, scopes);
            foreach (var children in executable.Executables)
            {
                foreach (var child in WalkWithScopes(children.Executables, scopes))
                {
                    yield return child;
                }
            }
        }
    }
}
