/*
 * Defines what a code-unit build needs and a generic base class that narrows the untyped item to
 * the provider's own item type before building. Callers pass a CodeUnitBuildContext to the public
 * BuildForSource or BuildForTarget. If the item is a TItem, the matching protected overload does
 * the work; otherwise the call throws InvalidOperationException.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment.Providers;

/// <summary>
/// The optional members default to null. The builders below read SourceLanguage with a
/// null-forgiving dereference, use TopLevelReport to choose how a target is built, and use
/// SourceDatabaseBindable to format the source database.
/// </summary>
public readonly record struct CodeUnitBuildContext(
    ICodeUnitItem Item,
    AnsiSql.SymbolTable.Interfaces.IAnsiSymbolResolver Resolver,
    Interfaces.IOutCursorTypeCollector CursorTypeCollector,
    string? SourceLanguage = null,
    TopLevelCodeUnitReportItem? TopLevelReport = null,
    Mapping.SourceDatabaseBindableFormatter? SourceDatabaseBindable = null);

public abstract class CodeUnitBuilderProvider<TItem> : ICodeUnitBuilderProvider
    where TItem : ICodeUnitItem
{
    public abstract CodeUnitBuilderProviderKind ProviderKind { get; }

    protected abstract CodeUnit BuildForSource(CodeUnitBuildContext context, TItem item);

    protected abstract CodeUnit BuildForTarget(
        CodeUnitBuildContext context,
        TItem item,
        string convertedFilePath,
        bool includeSource);

    public CodeUnit BuildForSource(CodeUnitBuildContext context)
    {
        // A null Item also fails this pattern match, so it throws the same exception as an item of
        // the wrong type.
        if (context.Item is not TItem typed)
            throw new InvalidOperationException(
                $"Failed to create code unit of kind {ProviderKind} because of wrong metadata");
        return BuildForSource(context, typed);
    }

    /// <summary>
    /// With includeSource left at false, the derived builders return a unit that has only target
    /// data.
    /// </summary>
    public CodeUnit BuildForTarget(
        CodeUnitBuildContext context,
        string convertedFilePath,
        bool includeSource = false)
    {
        if (context.Item is not TItem typed)
            throw new InvalidOperationException(
                $"Failed to create code unit of kind {ProviderKind} because of wrong metadata");
        return BuildForTarget(context, typed, convertedFilePath, includeSource);
    }
}
