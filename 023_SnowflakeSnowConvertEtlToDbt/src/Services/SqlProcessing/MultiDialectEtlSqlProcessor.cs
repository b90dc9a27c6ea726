using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// Dialect-agnostic SQL processor: converts embedded SQL from any supported dialect
/// using the corresponding <see cref="ISnowConvertLight"/> converter from the registry.
/// </summary>
[Export(typeof(IMultiDialectEtlSqlProcessor))]
public class MultiDialectEtlSqlProcessor : IMultiDialectEtlSqlProcessor
{
    private readonly IEtlSqlDialectConverterRegistry converterRegistry;

    /// <summary>
    /// Created by MEF composition, which supplies the registry through this constructor.
    /// </summary>
    [ImportingConstructor]
    public MultiDialectEtlSqlProcessor(IEtlSqlDialectConverterRegistry converterRegistry)
    {
        // The registry is required because every parse and conversion looks up its dialect
        // converter here.
        ArgumentNullException.ThrowIfNull(converterRegistry);
        this.converterRegistry = converterRegistry;
    }

    /// <inheritdoc />
    public AstSource? ParseSqlQuery(string code, string? currentFileName, SourceLanguage dialect)
    {
        // Parses only; no hints or marks are applied, and null means the dialect parser rejected
        // the code.
        ISnowConvertLight converter = converterRegistry.GetConverter(dialect);
        return converter.ParseAndLoad(code, out var sourceAst, currentFileName)
            ? sourceAst
            : null;
    }

    /// <inheritdoc />
    public (AstSourceBuilder Source, IEnumerable<(IssueName Name, object?[] Args)> Ewis) TransformSqlQuery(
        string code, string currentFileName, SourceLanguage dialect,
        string? implicitScope = null,
        string? implicitLineageContext = null,
        Dictionary<string, string>? etlVariablePlaceholderMapping = null,
        bool outerJoinsToOnlyAnsiSyntax = false)
        => Transform(code, currentFileName, dialect, implicitScope, implicitLineageContext, etlVariablePlaceholderMapping, outerJoinsToOnlyAnsiSyntax, knownLobColumnTypes: null);

    /// <inheritdoc />
    public (AstSourceBuilder Source, IEnumerable<(IssueName Name, object?[] Args)> Ewis) TransformSqlQuery(
        string code, string currentFileName, SourceLanguage dialect,
        string? implicitScope,
        string? implicitLineageContext,
        Dictionary<string, string>? etlVariablePlaceholderMapping,
        bool outerJoinsToOnlyAnsiSyntax,
        IReadOnlyDictionary<string, Miberia.AnsiSql.AST.SqlType>? knownLobColumnTypes)
        => Transform(code, currentFileName, dialect, implicitScope, implicitLineageContext, etlVariablePlaceholderMapping, outerJoinsToOnlyAnsiSyntax, knownLobColumnTypes);

    /// <summary>
    /// Parses and marks an embedded SQL statement for lineage-only extraction.
    /// </summary>
    /// <param name="code">The SQL statement to parse.</param>
    /// <param name="currentFileName">Source file name used by parser diagnostics.</param>
    /// <param name="dialect">The embedded SQL dialect.</param>
    /// <param name="implicitLineageContext">The owning ETL context used for generated lineage package metadata.</param>
    /// <param name="implicitScope">Optional English lineage scope; controls whether the parser keeps the implicit table database name.</param>
    /// <returns>Marked parsed AST, or null when the dialect parser cannot parse the SQL.</returns>
    public AstSource? TransformSqlQueryForLineageOnly(
        string code,
        string currentFileName,
        SourceLanguage dialect,
        string implicitLineageContext,
        string? implicitScope = null)
    {
        ISnowConvertLight converter = converterRegistry.GetConverter(dialect);
        // Returns null on a parse failure instead of throwing, so lineage extraction can skip
        // statements it cannot parse.
        if (!converter.ParseAndLoad(code, out var sourceAst, currentFileName))
        {
            return null;
        }

        AstSourceBuilder builder = sourceAst.ToBuilder();
        builder.Root.MarkAsEtlEmbeddedSql(builder, implicitLineageContext);

        if (implicitScope != null)
        {
            EtlSqlImplicitScopeRewriter.AddImplicitDatabase(builder, implicitScope);
        }

        return builder.ToSource();
    }

    /// <summary>
    /// Converts a single embedded SQL string and collects any resulting EWIs.
    /// </summary>
    /// <param name="code">The SQL statement to convert.</param>
    /// <param name="currentFileName">Source file name used by parser diagnostics.</param>
    /// <param name="dialect">The source SQL dialect.</param>
    /// <param name="implicitScope">Optional English lineage scope; also controls whether the parser keeps the implicit table database name.</param>
    /// <param name="implicitLineageContext">The owning ETL context used for generated lineage package metadata.</param>
    /// <param name="etlVariablePlaceholderMapping">Optional SnowConvert variable token map used to preserve generated placeholders in SQL transliteration.</param>
    /// <param name="outerJoinsToOnlyAnsiSyntax">If true, outer joins in embedded SQL SELECT statements are normalized to ANSI join syntax before conversion.</param>
    /// <returns>The converted embedded SQL and emitted EWIs.</returns>
    /// <exception cref="NotSupportedException">The dialect parser cannot parse the SQL, or its SnowConvert admission step rejects the SQL.</exception>
    private (AstSourceBuilder Source, IEnumerable<(IssueName Name, object?[] Args)> Ewis) Transform(
        string code,
        string currentFileName,
        SourceLanguage dialect,
        string? implicitScope,
        string? implicitLineageContext,
        Dictionary<string, string>? etlVariablePlaceholderMapping,
        bool outerJoinsToOnlyAnsiSyntax,
        IReadOnlyDictionary<string, Miberia.AnsiSql.AST.SqlType>? knownLobColumnTypes)
    {
        ISnowConvertLight converter = converterRegistry.GetConverter(dialect);
        // Despite the name, this list is filled only after a successful conversion, from the EWI
        // decorations on the target tree; no entries are added when parsing or conversion fails,
        // because both failures throw instead.
        List<(IssueName Name, object?[] Args)> admissionEwis = [];
        // A parse failure throws here rather than returning null, unlike ParseSqlQuery and the
        // lineage-only path, so callers of TransformSqlQuery must handle NotSupportedException.
        if (!converter.ParseAndLoad(code, out AstSource sourceAst, currentFileName))
        {
            throw new NotSupportedException("Unsupported embedded SQL query");
        }

        AstSourceBuilder sourceBuilder = sourceAst.ToBuilder();
        // Lineage marking is optional in full conversion, but the lineage-only path always marks,
        // since its context argument is required there.
        if (implicitLineageContext != null)
        {
            sourceBuilder.Root.MarkAsEtlEmbeddedSql(sourceBuilder, implicitLineageContext);
        }

        if (implicitScope != null)
        {
            // The scope name is recorded on the root for later stages, in addition to the database
            // rewrite on the next line; the lineage-only path does only the rewrite.
            sourceBuilder.Root.SetImplicitScopeName(sourceBuilder, implicitScope);
            EtlSqlImplicitScopeRewriter.AddImplicitDatabase(sourceBuilder, implicitScope);
        }

        if (etlVariablePlaceholderMapping != null)
        {
            sourceBuilder.SetEtlVariablePlaceholderMapping(etlVariablePlaceholderMapping);
        }

        // A plain dictionary only sets the placeholder map; the declared placeholder types are
        // added only when the caller passes the metadata-aware subclass, so that subclass must be
        // kept to carry them through.
        if (etlVariablePlaceholderMapping is EtlVariablePlaceholderMapping metadataAwareMapping)
        {
            AssessmentDecorations.SetEtlVariablePlaceholderTypes(sourceBuilder, metadataAwareMapping.DeclaredTypes);
        }

        if (outerJoinsToOnlyAnsiSyntax)
        {
            sourceBuilder.MarkAsOuterJoinsToOnlyAnsiSyntax();
        }

        if (knownLobColumnTypes != null)
        {
            AssessmentDecorations.SetEmbeddedLobColumnTypes(sourceBuilder, knownLobColumnTypes);
        }

        // Marked last (the scope rewrite may replace the root): an embedded statement is written only inside
        // its ETL output, never as a file of its own.
        sourceBuilder.Root.MarkAsEphemeral(sourceBuilder);
        AstSource sourceForParser = sourceBuilder.ToSource();

        // Conversion runs on a fresh source built after every hint is set, so the scope,
        // placeholder, join and LOB settings must all be applied before this point or the
        // converter never sees them.
        if (!converter.Convert(sourceForParser, out AstSourceBuilder targetAstBuilder, 0, 0, 0))
        {
            throw new NotSupportedException("Unsupported embedded SQL query");
        }

        AddEwisToList(targetAstBuilder, admissionEwis);

        // The implicit database is added twice, once on the source before parsing and once on the
        // converted target, because conversion produces a new tree that does not keep the earlier
        // rewrite.
        if (implicitScope != null)
        {
            targetAstBuilder = EtlSqlImplicitScopeRewriter.AddImplicitDatabase(targetAstBuilder, implicitScope);
        }

        return (targetAstBuilder, admissionEwis);
    }

    /// <summary>
    /// Collects EWIs stored as decorations on the transformed AST into the provided list.
    /// </summary>
    private void AddEwisToList(AstSourceBuilder astSourceBuilder, List<(IssueName Name, object?[] Args)> ewiCodes)
    {
        var searcher = new Searcher
        {
            Spec = Spec.New<ICompound>(
            compound =>
            {
                foreach (var ewi in compound.GetDecorationEwis(astSourceBuilder))
                {
                    // A null argument list becomes an empty array so every collected EWI carries a
                    // non-null Args array.
                    ewiCodes.Add((ewi.IssueName, ewi.EwiDescriptionArguments?.ToArray() ?? Array.Empty<object>()));
                }
            })
        };
        // The search is top-down over every compound node, so EWIs are listed in tree order from
        // root to leaves, and duplicates on different nodes are kept.
        searcher.Execute(astSourceBuilder.Root, Traversal.TopDown);
    }
}
