using Zenletia.Common.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common.BindableDatabase;

/// <summary>
/// Consumer-side helper: returns no registry for a source that is an ETL
/// SQL fragment, so database bindings apply to plain SQL conversion only.
/// </summary>
public static class BindableDatabaseRegistryExtensions
{
    /// <summary>
    /// A null source keeps the registry. Only a known ETL fragment source turns it off, and callers
    /// must accept a null registry.
    /// </summary>
    public static IBindableDatabaseRegistry? ForSqlConversionOnly(
        this IBindableDatabaseRegistry? registry, AstSource? source)
        => source is not null && AssessmentDecorations.IsEtlSqlFragmentSource(source)
            ? null
            : registry;
}
