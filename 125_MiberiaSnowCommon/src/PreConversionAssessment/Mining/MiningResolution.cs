using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common.DynamicSql.Markers;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Symbol-resolution, variable, operand and type-classification helpers the miners share.
/// </summary>
public static class MiningResolution
{
    private static readonly char[] VariableSigils = new[] { '@', ':' };

    private static readonly SplicedVariableReader Splices = new SplicedVariableReader();

    public static string? StringLiteralText(IValueExpressionShape node) => node switch
    {
        SqlNLiteralExpr literal => literal.GetLiteral(LiteralFormat.Raw),
        SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NString } literal
            => literal.GetLiteral(LiteralFormat.Raw),
        _ => null,
    };

    #region Column reference names

    /// <summary>
    /// The table that actually declares the column. A column carries no name of its own on this path; its parent does.
    /// </summary>
    public static string? GetDeclaringTableName(IColumnSymbol? column)
        => (column?.Parent as ISqlQualifiedSymbol)?.ObjectName ?? (column?.Parent as ISqlSymbol)?.Name;

    /// <summary>
    /// Returns the qualified name of the table or object that declares a column, if known.
    /// </summary>
    public static string? GetQualifiedDeclaringTableName(IColumnSymbol? column)
    {
        return column?.Parent switch
        {
            ICommonTableExpressionSymbol cte => cte.CteName,
            IReferenceSymbol reference => reference.GetQualifiedName(),
            ISqlQualifiedSymbol qualifiedSymbol => string.IsNullOrEmpty(qualifiedSymbol.SchemaName)
                ? qualifiedSymbol.ObjectName
                : $"{qualifiedSymbol.SchemaName}.{qualifiedSymbol.ObjectName}",
            ISqlSymbol symbol => symbol.Name,
            _ => null,
        };
    }

    /// <summary>
    /// The declared base name of a column. Where the resolver records the underlying name - the
    /// canonical key behind a renamed column - that name is preferred over the symbol's own name.
    /// </summary>
    public static string GetDeclaringColumnName(IColumnSymbol column, IAnsiSymbolResolver resolver)
    {
        var factory = resolver.KeyFactory;
        var origin = column.OriginName;

        // A column whose symbol name differs from its origin is a renamed column (an `AS` alias, with a
        // qualified source like `t.name` renamed to `alias`). Reporting the symbol's name would report
        // `alias`, which the schema doesn't declare as a column at all, so the anchor never resolves and
        // the subject is silently discarded (XPAS-2833). Report the underlying `OriginName` - the declared
        // column - instead.
        //
        // The rename check is KEY-based, not string-based: the resolver name-normalises symbol keys (ANSI
        // double-quoted identifiers fold to a case-insensitive key), so `"beta"` keyed under `beta` carries
        // `OriginName = "beta"` with quotes while its `Name` is `beta`. A raw inequality sees those as
        // different and mis-renames (XPAS-2838). Comparing canonical keys decides true renames only.
        if (origin != null && !string.Equals(factory.CreateKey(origin)?.Key, factory.CreateKey(column.Name)?.Key, StringComparison.Ordinal)
            && column?.Parent is not ICommonTableExpressionSymbol)
        {
            return origin;
        }

        return column.Name;
    }

    /// <summary>
    /// The qualified (possibly multi-part) name of a DDL object, dropping the database part. B02 reports
    /// the decomposed parts (table, column) separately rather than as one dotted qualification.
    /// </summary>
    public static string? GetQualifiedName(IDdlSymbol? symbol)
        => symbol is ISqlQualifiedSymbol qualified
            ? string.IsNullOrEmpty(qualified.SchemaName) ? qualified.ObjectName : $"{qualified.SchemaName}.{qualified.ObjectName}"
            : ((ISqlSymbol?)symbol)?.Name;

    internal static bool TryResolveViewColumn(IColumnSymbol column, out string? table, out string? columnName)
    {
        table = null;
        columnName = null;

        // Only a column whose parent is a view is looked through; any other parent leaves both
        // outputs null and returns false.
        if ((column?.Parent as IViewSymbol) is not { } view)
        {
            return false;
        }

        // The view column is matched by name ignoring case, and the first match in the view
        // query's symbol order is taken.
        var viewColumn = view.Query?.Symbols?.OfType<IColumnSymbol>()
            .FirstOrDefault(candidate => string.Equals(candidate.Name, column.Name, StringComparison.OrdinalIgnoreCase));
        if (viewColumn is null)
        {
            return false;
        }

        var table2 = GetQualifiedDeclaringTableName(viewColumn);
        // A column whose declaring table is the view itself gives no base table, so this returns
        // false rather than naming the view back.
        if (string.IsNullOrEmpty(table2) || string.Equals(table2, GetQualifiedName(view), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        table = table2;
        columnName = viewColumn.Name;
        return true;
    }

    internal static string? TryResolveViewBaseTable(IViewSymbol view)
    {
        // Take(2) is enough to tell one base table from several: the view maps to a base table
        // only when every column outside the view itself comes from exactly one table.
        var candidates = view.Query?.Symbols?.OfType<IColumnSymbol>()
            .Select(GetQualifiedDeclaringTableName)
            .Where(name => !string.IsNullOrEmpty(name) && !string.Equals(name, GetQualifiedName(view), StringComparison.OrdinalIgnoreCase))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Take(2)
            .ToList();
        // No candidate or two or more candidates both give null.
        return candidates is { Count: 1 } ? candidates[0] : null;
    }

    /// <summary>
    /// Returns the qualified name of the table or object that the name qualifier resolves to.
    /// </summary>
    public static string? GetQualifiedOperandTableName(SqlExpr operand, IColumnSymbol column, IAnsiSymbolResolver resolver)
    {
        var qualifier = (operand as SqlQualifiedNameExprBase)?.GetLeftPart();
        // A qualifier that names a CTE, directly or through an alias, wins over the column's own
        // parent, so the finding names the CTE the query wrote.
        if (qualifier is not null && ResolveCteName(qualifier, resolver) is { Length: > 0 } cteName)
        {
            return cteName;
        }

        // A null column gives null even when the operand has a qualifier that is not a CTE.
        return column is null ? null : GetQualifiedDeclaringTableName(column);
    }

    #endregion
    #region Table operands

    /// <summary>
    /// Returns the qualified name of a temporary table (a <c>#</c>/<c>##</c> reference), or <c>null</c> if not.
    /// </summary>
    public static string? TemporaryOperandTableName(SqlExpr operand, IAnsiSymbolResolver resolver)
    {
        if ((operand as SqlQualifiedNameExprBase)?.GetLeftPart() is not { } qualifier)
        {
            return null;
        }

        // Resolve the name through the scope chain.
        var symbol = resolver.GetSymbol<ISymbol>(qualifier, false);
        // An alias is followed to its table so `FROM #t AS x` with `x.col` still reports the
        // temporary table.
        var table = symbol as ITableSymbol ?? (symbol as IAliasSymbol)?.GetReference<ITableSymbol>();
        // The object name is preferred over the symbol name for the temporary-table test; an empty
        // name or a non-temporary table gives null.
        if ((table?.ObjectName ?? ((ISqlSymbol?)table)?.Name) is not { Length: > 0 } name || !resolver.IsTemporaryTable(name))
        {
            return null;
        }

        return table?.GetQualifiedName();
    }

    #endregion
    #region Operand resolution (JOIN-004 / PRED-006)

    private static string? ResolveCteName(ISqlName qualifier, IAnsiSymbolResolver resolver)
        => GetCteSymbol(qualifier, resolver)?.CteName;

    /// <summary>
    /// The common-table-expression named by a qualifier, if it resolves to one (directly or via an alias).
    /// </summary>
    internal static ICommonTableExpressionSymbol? GetCteSymbol(ISqlName? qualifier, IAnsiSymbolResolver resolver)
    {
        var symbol = resolver.GetSymbol<ISymbol>(qualifier, false);
        return symbol as ICommonTableExpressionSymbol
            ?? (symbol as IAliasSymbol)?.GetReference<ICommonTableExpressionSymbol>();
    }

    /// <summary>
    /// Resolves the column a predicate operand names, looking through synonyms. Returns
    /// <c>null</c> for an unparsed (Null-Object) operand or when the name does not resolve.
    /// </summary>
    public static IColumnSymbol? ResolveNamedColumnOperand(SqlExpr? expression, IAnsiSymbolResolver resolver)
        => (expression?.GetExpr() as ISqlName) is { } name ? ResolveColumn(name, resolver) : null;

    /// <summary>
    /// The converted column is the second argument of CONVERT or TRY_CONVERT, after the type
    /// argument; a call with fewer arguments gives null.
    /// </summary>
    public static IColumnSymbol? ResolveConvertedColumnOperand(SqlExpr? expression, IAnsiSymbolResolver resolver)
        => (expression?.GetExpr() as SqlFunctionExpr) is { } call && IsConversionCall(call)
            ? ResolveNamedColumnOperand(call.GetArguments().ElementAtOrDefault(1), resolver)
            : null;

    public static SqlDataType? ConvertedDataType(SqlExpr? expression)
        => (expression?.GetExpr() as SqlFunctionExpr) is { } call && IsConversionCall(call)
            ? call.GetArguments().OfType<ISqlDataTypeArgument>().FirstOrDefault()?.GetDataType()
            : null;

    private static bool IsConversionCall(SqlFunctionExpr call)
        => string.Equals(call.GetNodeName(), "CONVERT", StringComparison.OrdinalIgnoreCase)
            || string.Equals(call.GetNodeName(), "TRY_CONVERT", StringComparison.OrdinalIgnoreCase);

    public static IColumnSymbol? ResolveDefaultedColumnOperand(SqlExpr? expression, IAnsiSymbolResolver resolver)
        => expression is null ? null : ResolveNamedColumnOperand(FilteredColumnSubject.Unwrap(expression) as SqlExpr, resolver);

    /// <summary>
    /// The simple textual name of a column operand, or <c>null</c> for a non-name operand.
    /// <c>COALESCE(x, …)</c> and <c>Lhs = Rhs</c> carry their operands as expressions; these read the
    /// single named column out of one (a bare name, or the inner name of a wrapper such as
    /// <c>CONVERT(int, x)</c>).
    /// </summary>
    public static string? GetSimpleColumnName(SqlExpr? expression) => expression is ISqlName name ? name.GetName(NameFormat.SimpleQualified) : null;

    /// <summary>
    /// The name of the table an <c>INSERT</c> targets — the qualified name of the table symbol, or of the
    /// CTE when the target is one — or <c>null</c> when the target does not resolve to a table. Declared
    /// columns anchor at their declaring table (JOIN-0006 grammar), so a write finding must name the same
    /// declaring table for its anchor to resolve.
    /// </summary>
    public static string? ResolveInsertTargetTableName(ISqlName target, IAnsiSymbolResolver resolver)
    {
        var symbol = resolver.GetSymbol<ISymbol>(target, false);
        return symbol is ICommonTableExpressionSymbol cte ? cte.CteName : (symbol as IReferenceSymbol)?.GetQualifiedName();
    }

    /// <summary>
    /// Resolves an <c>INSERT</c> target column by name to the column symbol the columnlist listed, so a
    /// write finding anchors on the same column symbol a SELECT finding's join column resolves to. <c>null</c>
    /// when the target does not resolve, the name is empty, or no column of that name is declared.
    /// </summary>
    public static IColumnSymbol? ResolveInsertTargetColumn(ISqlName? target, string columnName, IAnsiSymbolResolver resolver)
    {
        if (target is null || string.IsNullOrEmpty(columnName))
        {
            return null;
        }

        // The target must resolve as a table symbol; a CTE target gives null here, unlike
        // ResolveInsertTargetTableName.
        var table = resolver.GetSymbol<ITableSymbol>(target, false);
        return table is null ? null : FindColumn(table, columnName, resolver);
    }

    public static IColumnSymbol? ResolveColumn(ISqlName name, IAnsiSymbolResolver resolver)
    {
        // Try the name as a column first. An aliased derived / VALUES table used to poison this lookup:
        // the resolver's alias index held an entry for the alias that names no symbol, so a column named
        // the same as the alias (`x` / `y` over `(VALUES (1, 1)) AS x (x, y)`) collapsed to that empty
        // entry and the predicate dropped (EASSESS-591). The alias registration now only covers a real
        // symbol (SymbolTable.RegisterAliasSymbol), so resolving a column name here falls through to the
        // column — which is also what SQL actually means when an alias shadows a column name.
        var column = resolver.GetSymbol<IColumnSymbol>(name, false);
        // The synonym path is tried only when direct column resolution finds nothing.
        return column ?? ResolveColumnThroughSynonym(name, resolver);
    }

    #endregion
    #region Synonym resolution (routine analysis DEF-1)

    /// <summary>
    /// Follows a synonym reference (direct or through an alias) to the object it names, or <c>null</c> when
    /// the symbol is not a synonym or its target is unknown.
    /// </summary>
    internal static IDdlSymbol? FollowSynonym(ISymbol? reference, IAnsiSymbolResolver resolver)
    {
        var symbol = reference;
        if (symbol is IAliasSymbol alias)
        {
            symbol = alias.GetReference<ISymbol>();
        }

        return (symbol as SqlSynonymSymbol)?.ResolveTargetObject(resolver);
    }

    private static IColumnSymbol? ResolveColumnThroughSynonym(ISqlName name, IAnsiSymbolResolver resolver)
    {
        // Only a qualified name can reach a column through a synonym, because the qualifier is the
        // part that names the synonym.
        if (name is not SqlQualifiedNameExprBase qualified
            || qualified.GetLeftPart() is not { } qualifier
            || FollowSynonym(resolver.GetSymbol<ISymbol>(qualifier, false), resolver) is not { } table)
        {
            return null;
        }

        return FindColumn(table, name.GetName(NameFormat.SimpleQualified), resolver);
    }

    private static IColumnSymbol? FindColumn(IScope table, string? columnName, IAnsiSymbolResolver resolver)
    {
        var wanted = resolver.KeyFactory.CreateKey(columnName)?.Key;
        // When two columns fold to one key, the first in the scope's symbol order wins.
        return string.IsNullOrEmpty(wanted)
            ? null
            : table.Symbols.OfType<IColumnSymbol>().FirstOrDefault(column => string.Equals(resolver.KeyFactory.CreateKey(column.Name)?.Key, wanted, StringComparison.Ordinal));
    }

    #endregion
    #region Rendering

    /// <summary>
    /// The measurable text of an <c>UPDATE</c> assignment value or an <c>AND_PROPORTION_ELIG</c>
    /// comparison operand. The <c>PrettyPrinter</c> marker printer splices a replaced node with the
    /// marker string (XPAS-2663), so a value holding a migratable checksum expression would render
    /// its marker instead of the expression whenever the owning statement is migratable — readable
    /// here (XPAS-2664): migratable values print live, non-migratable ones are the node's own
    /// <c>UnparsedStatement</c> text (equal, in BQE, to <c>Print</c>), and only a genuinely unparsed
    /// shape returns <c>null</c>. A parsed <c>String</c> literal value prints with its quotes — its
    /// token text per the <c>StringNode</c> contract.
    /// </summary>
    public static string? RenderValue(SqlExpr value, PreConversionAssessmentContext ctx)
        => Splices.ReadLiteralText(value)
            // A string literal reads from its token text with its quotes (XPAS-2851 text form applied
            // to values): `'02/1'` keeps its quotes wherever it sits as a value/argument. NOT applied
            // to the compared literal of a predicate miner (`SqlLiteralExpr` there keeps its unquoted
            // legacy value).
            ?? (value as ISqlLiteral)?.GetLiteral(LiteralFormat.Raw)
            ?? Print(value, ctx);

    /// <summary>
    /// The measurable comparison <b>operand as literal</b> (XPAS-2856): a parser literal — numeric or
    /// string — reads from its resolved value unquoted (the precedent every predicate miner lived by
    /// before the SqlExpr migration); every non-literal operand keeps its declared SQL text
    /// (<see cref="RenderValue"/>'s spliced / `UnparsedStatement` and <c>Print</c> paths). Contrast
    /// <see cref="RenderValue"/>, which keeps literals QUOTED for the UPDATE-assignment and
    /// RECORD-PRR-031 dynamic-SQL contexts — the predicate miners previously performed this kind-free
    /// detour implicitly because their inputs were flattened text; now they render the operand
    /// structurally.
    /// </summary>
    public static string? RenderPredicateValue(SqlExpr? value, PreConversionAssessmentContext ctx)
        => TryReadPredicateLiteral(value, out var literal) ? literal : RenderValue(value!, ctx);

    /// <summary>
    /// The operand's <c>SqlLiteralExpr</c> literal VALUE (unquoted) and <c>true</c> — but ONLY when the
    /// underlying value node is a parser literal AND no Tokenizer splice applies (the same value-level
    /// carve-outs as <see cref="RenderValue"/>: a spliced or unparsed operand keeps its declared SQL
    /// text). Otherwise <c>false</c>. XPAS-2870: the non-throwing structural literal read miners use
    /// instead of <c>(expression as SqlLiteralExpr)?.Literal.Value</c>, hardened for a BQE shape whose
    /// <c>Literal</c> is unset (was <c>LiteralKind.Unknown</c>) — <see cref="SqlValueNodeVisitor"/>
    /// refuses such a literal (no honest resolved value) and this returns <c>false</c> rather than
    /// letting the <c>Value</c> read throw.
    /// </summary>
    public static bool TryReadPredicateLiteral(SqlExpr? value, out string? literal)
    {
        var underlying = value?.GetExpr();
        // A value the splice reader recognises must keep its declared SQL text, so it is refused
        // here even if the underlying node is a parser literal; the caller then renders it through
        // RenderValue.
        if (Splices.ReadLiteral(underlying) is not null)
        {
            // The out value is set only to satisfy the out contract; callers must read the false
            // return, not this text.
            literal = string.Empty;
            return false;
        }

        // The visitor returns false for a literal with no resolved value, so a literal whose Value
        // read would throw falls through to rendering instead.
        return SqlValueNodeVisitor.TryLiteral(underlying, LiteralFormat.Raw, out literal);
    }

    /// <summary>
    /// The plain SQL text of an AST node, for the un-migratable fallback on a <c>WHERE</c> value or a
    /// <c>RECORD</c>/<c>set_*</c> argument — after pruning marker COMMENTS (see <see cref="Splices"/>).
    /// </summary>
    public static string Print(ICompound node, PreConversionAssessmentContext ctx)
        => MarkerCommentFilter.StripMarkerSubstrings(
            NodePrinter.PrettyPrint(node, null, ctx.CurrentFileLocator) ?? string.Empty).Trim();

    #endregion
    #region STP-05 - predicate column operands

    /// <summary>
    /// Resolves a cluster's <b>outermost</b> name occurrences (deepest unresolved combination roots first) into
    /// structured records. A name that does not resolve to its column but is declared by the sproc as one of its
    /// variables (<paramref name="variableBindings"/>) is reported as that variable's column, type included; anything
    /// else is skipped — the cluster stays observable (the aggregated phrase remains) but carries no typed operands.
    /// </summary>
    public static IReadOnlyList<ResolvedColumnRef> ResolveOperands(
        IReadOnlyList<ISqlName> outermostNames, IAnsiSymbolResolver? resolver, IReadOnlyCollection<VariableBindingRecord> variableBindings, ILanguageMappings? mappings)
        => ResolveOperandsMapped(outermostNames, resolver, variableBindings, mappings, out _);

    /// <summary>
    /// <see cref="ResolveOperands"/> plus the same resolution keyed by the operand's <b>qualified text</b>
    /// (XPAS-2481): a destructured combination (a GEQ) names its condition as <c>left THEN right</c>, so the
    /// renderer looks each leaf's ref up by the exact <c>t.a</c>/<c>v</c> (or <c>dbo.t.a</c>) text of the
    /// operand it prints and marks that one — the same column appearing unqualified elsewhere in the statement
    /// keeps its plain rendering. The flat emission shape is untouched.
    /// </summary>
    public static IReadOnlyList<ResolvedColumnRef> ResolveOperandsMapped(
        IReadOnlyList<ISqlName> outermostNames, IAnsiSymbolResolver? resolver, IReadOnlyCollection<VariableBindingRecord> variableBindings, ILanguageMappings? mappings,
        out IReadOnlyDictionary<string, ResolvedColumnRef> byQualifiedName)
    {
        var refs = new List<ResolvedColumnRef>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var map = new Dictionary<string, ResolvedColumnRef>(StringComparer.OrdinalIgnoreCase);

        void Process(ISqlName nameExpr)
        {
            // The qualifier is kept in the dedup key, so `t.a` and `a` are processed separately
            // while a repeated `t.a` is handled once; the comparison ignores case.
            var qualified = nameExpr.GetName(NameFormat.SimpleQualified | NameFormat.Qualified);
            // An empty name, or one already seen, adds nothing, so each qualified text yields at
            // most one ref and the map never overwrites an entry.
            if (string.IsNullOrEmpty(qualified) || !seen.Add(qualified))
            {
                return;
            }

            // Column resolution is tried before variable lookup, so a name that resolves to a
            // column never reports as a variable even when a binding of the same name exists.
            if (ResolveColumn(nameExpr, resolver!) is { } column)
            {
                // XPAS-2588: classify the STRUCTURED ISqlDataTypeArgument — Parameters of
                // a four-element system type (`decimal(p,s)` forms like DECIMAL, NUMERIC,
                // SMALLMONEY, MONEY) instead of the Name+Value flattening the class
                // declares for parser-recognized built-ins.
                var classification = ClassifyType(column.Type, mappings);
                var category = classification.Category;
                var cref = ResolvedColumnRef.FromCategory(
                    GetDeclaringColumnName(column, resolver!), GetQualifiedDeclaringTableName(column), column.Type?.ToString(), viaVariable: null, source: null,
                    category: category, precision: classification.Precision, scale: classification.Scale);
                refs.Add(cref);
                map[qualified] = cref;
            }
            else if (nameExpr is not ISqlQualifiedName
                     && ResolveVariable(nameExpr.GetName(NameFormat.SimpleQualified), variableBindings) is { } variableRef)
            {
                // A local variable, optionally inside a module/db (label-qualified) — qualifier chains don't resolve
                // to the variable symbol, so resolve the leaf name. EASSESS-605 step 4: a declared variable's bound
                // column provenance (ResolvedVariable) wins over the bare VariableRef so the consumer sees the column.
                refs.Add(variableRef);
                map[qualified] = variableRef;
            }
        }

        // The out map is assigned before the loop and filled by Process, so the caller receives
        // the same instance the local function writes into.
        byQualifiedName = map;
        foreach (var name in outermostNames)
        {
            // Null entries in the input list are skipped rather than failing the whole cluster.
            if (name is not null)
            {
                Process(name);
            }
        }

        return refs;
    }

    /// <summary>
    /// The column a sproc variable provably holds, making it a RESOLVED variable ref (operand provenance, ADR: a declared variable reports its
    /// bound column's table + type). Bindings are filtered to those whose variable
    /// matches (T-SQL <c>@x</c> and ANSI <c>:x</c>, case-insensitively, bare or sigiled), then:
    /// <list type="bullet">
    /// <item><description>All bindings name the <b>same</b> physical column (table + column) — e.g. a sproc parameter assigned in <c>IF/ELSE</c> branches
    /// from the same column — resolve to it via <see cref="ResolvedColumnRef.ForResolvedVariable"/>, XPAS-2465: the same-keyed <see cref="ResolvedColumnRef.VariableRef"/>
    /// (<paramref name="variable"/> + <paramref name="source"/>) is the column's copy and keeps A03/XPAS-2353/XPAS-2356 reporting it as the variable.</description></item>
    /// <item><description><b>Different</b> columns → ambiguous → <c>null</c> (not a RESOLVED variable; XPAS-2361 still resolves each informationally per binding).</description></item>
    /// </list>
    /// </summary>
    private static ResolvedColumnRef? ResolveVariable(string? variableName, IReadOnlyCollection<VariableBindingRecord> variableBindings)
    {
        var normalizedName = NormalizeVariableName(variableName);
        var matching = variableBindings
            .Where(b => b.Column is not null && string.Equals(NormalizeVariableName(b.Variable), normalizedName, StringComparison.OrdinalIgnoreCase))
            .ToList();
        // A variable counts as resolved only when every matching binding names the same table and
        // column; zero matches or two distinct columns both give null. Take(2) stops the scan once
        // ambiguity is proven.
        if (matching.Select(b => $"{b.Table}|{b.Column}").Distinct(StringComparer.OrdinalIgnoreCase).Take(2).Count() != 1)
        {
            return null;
        }

        // Several bindings may name that one column from different sources; ordering by Source
        // ordinally makes the reported binding stable across runs instead of depending on
        // collection order.
        var first = matching.OrderBy(b => b.Source, StringComparer.Ordinal).First();
        var category = first.Category;
        return ResolvedColumnRef.FromCategory(
            first.Column, first.Table, first.Type, viaVariable: variableName, source: first.Source,
            category: category, precision: first.Precision, scale: first.Scale);
    }

    /// <summary>Strips any SQL variable sigil (<c>@x</c> T-SQL / <c>:x</c> ANSI) for matching — the binding's variable name may carry one.</summary>
    internal static string NormalizeVariableName(string name) => name.TrimStart(VariableSigils);

    /// <summary>Whether a name starts with a SQL variable sigil (<c>@</c> T-SQL / <c>:</c> ANSI).</summary>
    internal static bool HasVariableSigil(string name) => name.Length > 0 && VariableSigils.Contains(name[0]);

    /// <summary>
    /// The DECLARED type of a SQL variable <c>@x</c> / <c>:x</c>, read off the proc-body symbol it declares (the <c>SqlVariableSymbol</c> <c>DECLARE</c> registers) — the
    /// parser-surface type the visitor can yield nothing on (a variable is not a column). XPAS-2676: the HAVING operand-type path resolves a variable operand
    /// (<c>X OP @v</c> / <c>X OP :v</c>, incl. the <c>:named</c> spelling) to its declared type through this; <c>SqlAssignExpr</c> writes rendered as <c>@x = expr</c>
    /// / <c>:x = expr</c> resolve their target's declared type too. <c>null</c> when undeclared/unparsed —
    /// the caller then falls back to the rendered text.
    /// </summary>
    public static SqlSymbolType? DeclaredVariableType(ISqlName name, IAnsiSymbolResolver resolver)
    {
        var qualified = name.GetName(NameFormat.SimpleQualified | NameFormat.Qualified);
        if (string.IsNullOrEmpty(qualified))
        {
            return null;
        }

        // The name is tried as written first, then with the sigil stripped, so a symbol registered
        // either way is found.
        return resolver.GetSymbol<ISqlTypeSymbol>(qualified)?.Type
           ?? resolver.GetSymbol<ISqlTypeSymbol>(NormalizeVariableName(qualified))?.Type;
    }

    /// <summary>
    /// Classifies a declared type into a <see cref="TestbedTypeCategory"/>, also returning size/precision/scale where the family carries them. A
    /// <c>LanguageMappedTypeNode</c> is unwrapped to its <c>SqlSymbolType</c> (the mapped label is not name-recognisable on its own), which is exactly
    /// the type-mapping seam (ADR 0011). XPAS-2588: <c>[Parameters]</c> facets resolve through the
    /// structured <c>ISqlDataTypeArgument</c>, so <c>decimal(p,s)</c> carries its precision/scale.
    /// </summary>
    internal static ColumnTypeClassification ClassifyType(SqlSymbolType? type, ILanguageMappings? mappings)
    {
        // Facets are resolved from the same type and mappings as the category, so size, precision
        // and scale agree with the classification; a null type is passed through.
        var (precision, scale) = TestbedTypeClassifier.ResolveFacets(type?.GetSize(), type, mappings);
        return new ColumnTypeClassification(TestbedTypeClassifier.Classify(type, mappings), precision, scale);
    }

    #endregion
}
