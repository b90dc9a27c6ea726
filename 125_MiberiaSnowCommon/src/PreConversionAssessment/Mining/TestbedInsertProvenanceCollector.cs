using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// Records per-column provenance for plain INSERT INTO t (…) SELECT ….
//
// Each select item is assigned positionally to the insert's column list. For a physical target the written
// column's role (a statically-null value or a GROUP BY key) and the origin of the column it copies are
// recorded on InsertTargetColumnRoles and InsertTargetColumns.
//
// TABLE-VARIABLE ORIGINS: an insert INTO a temporary table routes its per-column source-origin records into
// MiningObjectRecord.TempColumnOrigins instead of InsertTargetColumns. When the source expression is itself
// a column out of another temporary table (the temp→temp chain) ResolveTempEndpoint flattens the hop HERE,
// at collection — the record stores temp→term, never temp→temp.
[Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TestbedInsertProvenanceCollector : TestbedMiningCollectorBase<SqlSelectBody>
{
    private readonly IMigrationDataService migrationDataService;
    private readonly IColumnOriginResolver originResolver;
    private readonly IInsertColumnDerivationFinder derivationFinder;

    [ImportingConstructor]
    public TestbedInsertProvenanceCollector(ITestbedMiningStore store,
                                            IMigrationDataService migrationDataService,
                                            IColumnOriginResolver originResolver,
                                            IInsertColumnDerivationFinder derivationFinder)
        : base(store, migrationDataService)
    {
        this.migrationDataService = migrationDataService;
        this.originResolver = originResolver;
        this.derivationFinder = derivationFinder;
    }

    protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope) return;

        // Two ways to the insert target:
        //   • the body has its own INTO clause: target name and column list are read straight off the node;
        //   • otherwise the SqlSelectBody must BE the source arm of the innermost INSERT INTO…SELECT frame.
        ISqlName? targetName; IReadOnlyList<string>? columnNames;
        // A SELECT … INTO body takes its column names from its own output list, so an item with
        // neither alias nor simple name yields a null entry that later skips origin recording.
        if (node.IntoClause != null) { targetName = node.GetName(); columnNames = OutputColumnNames(node); }
        else
        {
            var target = ctx.CurrentInsertTarget;
            // The frame belongs to an enclosing INSERT; only its own source body may record
            // against it, so a nested or unrelated SELECT under the same insert returns here.
            if (target?.TargetName == null || target.ColumnNames == null || !ReferenceEquals(node, target.SourceBody))
                return;
            targetName = target.TargetName;
            columnNames = target.ColumnNames;
        }
        string? simpleName = targetName?.GetName(NameFormat.Simple);
        if (string.IsNullOrEmpty(simpleName)) return;
        // Decided before symbol lookup because temporary targets skip both the symbol-table check
        // and role stamping.
        bool isTempTarget = IsQueryLocalScratchTarget(simpleName, ctx);
        string? logicalName = MiningResolution.ResolveInsertTargetTableName(targetName!, ctx.SymbolResolver);
        if (logicalName == null || logicalName.Length == 0) return;
        // Temporary targets may live on neither the symbol table nor the physical catalog.
        if (!isTempTarget && ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol>(targetName!, false) == null) return;

        MiningObjectRecord record = GetObjectRecord(ctx);
        Sequence<SqlExpr, SqlComma> columns = node.Columns;
        // An item of a grouped source that is not already known to be a GROUP BY column is deferred on the
        // context (PreConversionAssessmentContext.DeferGroupByRole); ExitNode attributes it once the GROUP BY
        // expressions' tokens can be compared with its own.
        GroupedSet? grouped = isTempTarget ? null : GroupedExpressions(node, ctx);
        // Extra select items or extra target columns beyond the shorter list are ignored; with 3
        // target columns and 5 select items only positions 0–2 are recorded.
        int count = Math.Min(columnNames.Count, columns.Count);
        var inserted = new List<InsertedColumn>();
        for (int i = 0; i < count; i++)
        {
            SqlExpr element = columns[i];
            SqlExpr value = element is ISqlColumnAlias aliased ? aliased.GetExpression() : element;

            // Write roles are stamped here where the GroupedSet already knows its inputs — the statically-null
            // rule (literal / variable) and the GROUP BY deferral above. Stays silent for temporary targets and
            // for written columns that do not resolve on the target.
            if (!isTempTarget && value != null)
            {
                var role = RoleOf(value, grouped, ctx);
                // The role is recorded against the target's resolved column name, not the name as
                // written; an unresolved column records no role and is left out of the derivation
                // input.
                string? roleTarget = MiningResolution.ResolveInsertTargetColumn(targetName!, columnNames[i], ctx.SymbolResolver)?.Name;
                if (!string.IsNullOrEmpty(roleTarget))
                {
                    inserted.Add(new InsertedColumn(i, roleTarget!, value));
                    if (role is { } known)
                    {
                        record.InsertTargetColumnRoles.Add(new InsertColumnRoleRecord(
                            logicalName, roleTarget!, known, i));
                    }
                    else if (grouped is not null)
                    {
                        grouped.Defer(node, value, new InsertColumnRoleRecord(logicalName, roleTarget!, InsertColumnRole.GroupBy, i), ctx);
                    }
                }
                // A statically-null value copies no column.
                if (role == InsertColumnRole.StatementConstant) continue;
            }

            var sourceColumn = CopiedColumn(value, ctx);
            if (sourceColumn is null) continue;   // a written expression is not a copied column

            // Both flags are null for a direct column; a conversion sets the width flag and marks
            // the operand type as not approximated.
            var (sourceSymbol, widthBounded, operandTypeApproximated) = sourceColumn.Value;
            ColumnOrigin origin = OriginOf(value, sourceSymbol, record, ctx);
            string written = columnNames[i];
            // An origin with no table cannot be recorded for either kind of target.
            if (string.IsNullOrEmpty(origin.Table) || string.IsNullOrEmpty(written)) continue;

            if (isTempTarget)
            {
                // Table-variable target: the written column keys on the name as written.
                record.TempColumnOrigins.Add(new TempColumnOriginRecord(
                    logicalName, written, origin.Table, origin.Column));
            }
            else
            {
                string? mappedColumn = MiningResolution.ResolveInsertTargetColumn(targetName!, written, ctx.SymbolResolver)?.Name;
                // A temporary target may record a null origin column, but a physical one needs
                // both the mapped target column and the origin column.
                if (!string.IsNullOrEmpty(mappedColumn) && !string.IsNullOrEmpty(origin.Column))
                {
                    record.InsertTargetColumns.Add(new InsertColumnOriginRecord(
                        logicalName, mappedColumn!, origin.Table, origin.Column, i,
                        widthBounded, operandTypeApproximated));
                }
            }
        }

        // Derivation records pair each written column with its value and the statement's position.
        var position = new StatementPosition(record.NextStatementSequence(), ctx.ControlFlowArmsOf(node));
        foreach (var derivation in derivationFinder.Find(logicalName, inserted, position, ctx))
            record.InsertTargetDerivations.Add(derivation);
    }

    protected sealed override void ExitNode(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // The items deferred on entering the SELECT list are classified now. TakeDeferredGroupByRoles
        // removes the deferral, so it is consumed exactly once.
        var deferred = ctx.TakeDeferredGroupByRoles(node);
        if (deferred is null) return;

        // A deferred item is a GROUP BY key when its tokens match those of a GROUP BY expression.
        var groupExpressions = GroupByExpressionsOf(node)
            .Select(ctx.TakeTokens)
            .OfType<IReadOnlyList<IAtom>>()
            .ToList();
        MiningObjectRecord record = GetObjectRecord(ctx);
        foreach (var (value, role) in deferred)
        {
            var valueTokens = ctx.TakeTokens(value);
            // An item whose tokens were not kept cannot be matched and gets no role.
            if (valueTokens is null) continue;
            if (groupExpressions.Any(expression => SameTokens(expression, valueTokens, ctx.SymbolResolver)))
                record.InsertTargetColumnRoles.Add(role);
        }
    }

    // A copied column is named by the source operand, either directly or through a conversion. For a
    // conversion the result also tells whether the cast's string bound holds the source column.
    private (IColumnSymbol Source, bool? WidthBounded, bool? OperandTypeApproximated)? CopiedColumn(SqlExpr? value, PreConversionAssessmentContext ctx)
    {
        var direct = MiningResolution.ResolveNamedColumnOperand(value!, ctx.SymbolResolver);
        if (direct is not null) return (direct, (bool?)null, (bool?)null);
        var converted = MiningResolution.ResolveConvertedColumnOperand(value!, ctx.SymbolResolver);
        // A converted column never sets the approximation flag; only the width bound is computed.
        return converted is null ? null : (converted, BoundsWidth(value!, converted, ctx), false);
    }

    private static bool IsStringType(SqlDataType? dataType, PreConversionAssessmentContext ctx)
        => dataType is not null && ctx.Mappings.StringTypes.Contains(dataType.Value);

    // A string cast bounds the source when it is MAX, when the source is not a string, or when the source's
    // declared width fits the cast's; an unknown width does not count as bounded.
    private bool BoundsWidth(SqlExpr value, IColumnSymbol source, PreConversionAssessmentContext ctx)
    {
        SqlDataType? target = MiningResolution.ConvertedDataType(value);
        if (!IsStringType(target, ctx)) return false;
        // A MAX length holds any source width, so no further check is needed.
        if (target?.GetSize() is SqlDataTypeSize targetSize
            && targetSize.TypePrecision is SqlMaxArgument)
            return true;
        long? targetWidth = DeclaredWidth(target?.GetSize());
        if (targetWidth is null) return false;

        (bool IsString, long? Width)? sourcePrecision = SourceShape(source, ctx);
        if (sourcePrecision is null) return false;
        // A non-string source is treated as fitting any sized string cast.
        if (!sourcePrecision.Value.IsString) return true;
        long? sourceWidth = sourcePrecision.Value.Width;
        // For example a VARCHAR(50) source fits a VARCHAR(100) cast but not a VARCHAR(30) one; an
        // unknown source width counts as not bounded.
        return sourceWidth is long width && targetWidth.Value >= width;
    }

    private (bool IsString, long? Width)? SourceShape(IColumnSymbol source, PreConversionAssessmentContext ctx)
    {
        SqlSymbolType? type = source.Type;
        if (type is null) return null;
        if (type.Value != SqlType.UserDefined)
            return (ctx.Mappings.StringTypes.Contains(type.Value), DeclaredWidth(type.GetSize()));
        // Sysname is handled as a 128-wide string before looking up any user type.
        if (TestbedTypeClassifier.IsSysname(type, migrationDataService.SourceLanguage))
            return (true, 128);

        var userType = ctx.SymbolResolver.GetSymbol<ISqlCustomTypeSymbol>(type.Name);
        var kind = userType?.Kind as SqlSymbolType;
        // A user type that resolves only to another UDT, or not at all, gives no shape, so the
        // cast counts as not bounded.
        return kind is null || kind.Value == SqlType.UserDefined
            ? null
            : (ctx.Mappings.StringTypes.Contains(kind.Value), DeclaredWidth(kind.GetSize()));
    }

    private static long? DeclaredWidth(ITypeSize? size)
        => size is { HasPrecision: true, Precision: >= 0 } ? size.Precision : null;

    // The role of a written value: a statement constant is StatementConstant, a GROUP BY column is GroupBy.
    // Returns null when the role is not decided here.
    private InsertColumnRole? RoleOf(SqlExpr? value, GroupedSet? grouped, PreConversionAssessmentContext ctx)
    {
        // Checked before the GROUP BY test, so a constant that also appears in GROUP BY is
        // classified StatementConstant.
        if (IsStatementConstant(value, ctx)) return InsertColumnRole.StatementConstant;
        if (grouped is not null && grouped.ContainsColumn(value, ctx)) return InsertColumnRole.GroupBy;
        return null;
    }

    // A value constant across the statement's rows: a literal, or an unqualified name that is a variable —
    // either by its variable prefix or, when it resolves to no base table column, by being a declared
    // routine variable.
    private bool IsStatementConstant(SqlExpr? value, PreConversionAssessmentContext ctx)
    {
        if (value is ISqlLiteral) return true;
        var name = value as ISqlName;
        if (name is null or ISqlQualifiedName) return false;
        string? simpleName = name.GetName(NameFormat.SimpleQualified);
        if (simpleName is not { Length: > 0 }) return false;
        // A name that loses characters when normalised carries a variable prefix and is a variable
        // without further lookup.
        if (MiningResolution.NormalizeVariableName(simpleName).Length < simpleName.Length) return true;
        var resolvedColumn = MiningResolution.ResolveNamedColumnOperand(value!, ctx.SymbolResolver);
        // A name that resolves to a real base-table column is a column even if a routine variable
        // of the same name is declared.
        if (resolvedColumn is not null
            && !string.IsNullOrEmpty(originResolver.ResolveBaseColumnIdentity(resolvedColumn).Table))
            return false;
        return ctx.DeclaresRoutineVariable(simpleName);
    }

    // The select body's GROUP BY expressions as a grouped set, or null when it has none.
    private static GroupedSet? GroupedExpressions(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        var expressions = GroupByExpressionsOf(node).ToList();
        return expressions.Count == 0 ? null : new GroupedSet(expressions, ctx);
    }

    private static IEnumerable<SqlExpr> GroupByExpressionsOf(SqlSelectBody node)
        => node.GroupByClause
                   ?.Columns
                   .OfType<SqlGroupingExpr>()
                   .Select(element => element.Expr)
                   .OfType<SqlExpr>()
            ?? [];

    private static bool SameTokens(IReadOnlyList<IAtom> left, IReadOnlyList<IAtom> right, IAnsiSymbolResolver resolver)
        => left.Count == right.Count
           && left.Zip(right).All(pair => SameToken(pair.First, pair.Second, resolver));

    // Identifiers compare by the resolver's key (by their text when either has none), literals compare
    // exactly, and other tokens of the same kind compare case-insensitively.
    private static bool SameToken(IAtom left, IAtom right, IAnsiSymbolResolver resolver)
    {
        if (left is IIdentifier && right is IIdentifier)
        {
            string? leftKey = resolver.KeyFactory.CreateKey(left.Text)?.Key;
            string? rightKey = resolver.KeyFactory.CreateKey(right.Text)?.Key;
            // When either side has no key the identifiers fall back to exact, case-sensitive text.
            if (string.IsNullOrEmpty(leftKey) || string.IsNullOrEmpty(rightKey))
                return string.Equals(left.Text, right.Text, StringComparison.Ordinal);
            return string.Equals(leftKey, rightKey, StringComparison.Ordinal);
        }
        if (left.GetType() != right.GetType()) return false;
        // Literal text is case-sensitive, so 'A' and 'a' differ while keywords and operators do
        // not.
        if (left is IAtomWithKind<LiteralKind>)
            return string.Equals(left.Text, right.Text, StringComparison.Ordinal);
        return string.Equals(left.Text, right.Text, StringComparison.OrdinalIgnoreCase);
    }

    // A source column out of a temporary table this object has already written resolves through that
    // temp's recorded origins to its terminal table; anything else resolves to its base column identity.
    private ColumnOrigin OriginOf(SqlExpr? value, IColumnSymbol sourceColumn, MiningObjectRecord record, PreConversionAssessmentContext ctx)
    {
        if (value != null)
        {
            string? tempTable = MiningResolution.TemporaryOperandTableName(value, ctx.SymbolResolver);
            if (tempTable != null)
            {
                string? columnName = (value as ISqlName)?.GetName(NameFormat.Simple);
                if (!string.IsNullOrEmpty(columnName))
                {
                    // Only temporary tables already written by this same object can be followed;
                    // otherwise the base column identity is used.
                    string? tempColumn = OwnTempColumn(record, tempTable, columnName, ctx.SymbolResolver);
                    if (tempColumn != null)
                    {
                        ColumnOrigin endpoint = originResolver.ResolveTempEndpoint(tempTable, tempColumn, record.TempColumnOrigins);
                        // An endpoint that is still the same temp table, or has no table, is not a
                        // resolved hop and falls back to the base identity.
                        if (!string.IsNullOrEmpty(endpoint.Table)
                            && !string.Equals(endpoint.Table, tempTable, StringComparison.OrdinalIgnoreCase))
                            return endpoint;
                    }
                }
            }
        }
        return originResolver.ResolveBaseColumnIdentity(sourceColumn);
    }

    private static string? OwnTempColumn(MiningObjectRecord record, string temp, string written, IAnsiSymbolResolver resolver)
    {
        string? wanted = resolver.KeyFactory.CreateKey(written)?.Key;
        if (string.IsNullOrEmpty(wanted)) return null;
        // Columns compare by resolver key and tables case-insensitively; the first matching
        // record's name as written is returned.
        return record.TempColumnOrigins
            .Where(origin => string.Equals(origin.TempTable, temp, StringComparison.OrdinalIgnoreCase)
                             && string.Equals(resolver.KeyFactory.CreateKey(origin.TempColumn)?.Key, wanted, StringComparison.Ordinal))
            .Select(origin => origin.TempColumn)
            .FirstOrDefault();
    }

    private static bool IsQueryLocalScratchTarget(string targetSimpleName, PreConversionAssessmentContext ctx)
        => ctx.SymbolResolver.IsTemporaryTable(targetSimpleName);

    // The names of a SELECT … INTO body's output columns: the alias, or the column's own name.
    private static IReadOnlyList<string> OutputColumnNames(SqlSelectBody node)
        => node.Columns.Select(column => column switch
        {
            ISqlColumnAlias alias => alias.GetAliasName(),
            ISqlName name => name.GetName(NameFormat.Simple),
            _ => null,
        }).ToList()!;

    // Holds the GROUP BY expressions of a grouped insert source and the columns they name.
    private sealed class GroupedSet
    {
        private readonly List<SqlExpr> expressions;
        private bool expressionsRegistered;
        /// <summary>
        /// Reference equality: a column counts as grouped only when the same symbol instance was
        /// resolved from a GROUP BY expression.
        /// </summary>
        private readonly HashSet<IColumnSymbol> columns = new(ReferenceEqualityComparer.Instance);

        public GroupedSet(IEnumerable<SqlExpr> expressions, PreConversionAssessmentContext ctx)
        {
            this.expressions = expressions.ToList();
            foreach (var expression in this.expressions)
            {
                var column = MiningResolution.ResolveNamedColumnOperand(expression, ctx.SymbolResolver);
                if (column is not null) columns.Add(column);
            }
        }

        public bool ContainsColumn(SqlExpr? value, PreConversionAssessmentContext ctx)
        {
            var column = MiningResolution.ResolveNamedColumnOperand(value!, ctx.SymbolResolver);
            return column is not null && columns.Contains(column);
        }

        public void Defer(SqlSelectBody body, SqlExpr value, InsertColumnRoleRecord role,
                          PreConversionAssessmentContext ctx)
        {
            // The GROUP BY expressions are registered once per body, on the first deferral.
            if (!expressionsRegistered)
            {
                foreach (var expression in expressions)
                    ctx.RegisterTokenRoot(expression);
                expressionsRegistered = true;
            }

            // Registering keeps the item's tokens until the exit-time matcher has classified it.
            ctx.RegisterTokenRoot(value);
            ctx.DeferGroupByRole(body, value, role);
        }
    }
}
