/*
 * Builds a ColumnSymbol for each column definition during both partial and full analysis.
 * Column-level constraints are merged with table-level constraints and foreign keys that the
 * context collects per column key. The result also records the column's type, check predicate,
 * enum domain and collation.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.SymbolTable.Interfaces;
using System.Runtime.InteropServices.ComTypes;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlColumnLoader : SymbolLoaderDelegate<SqlColumnDefinition, SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override void EnterNode(SqlColumnDefinition node, SqlSymbolLoaderContext ctx)
    {
        // Error nodes and columns outside a named top-level object are skipped. The base EnterNode
        // still runs after the skip.
        if (node.IsError || string.IsNullOrEmpty(ctx.CurrentTopLevelName))
            ctx.Visitor.SkipCurrent();
        base.EnterNode(node, ctx);
    }

    protected override IEnumerable<SymbolData> CreateSymbolData(SqlColumnDefinition node, SqlSymbolLoaderContext ctx)
    {
        yield return new SymbolData(node.ColumnName.GetName(NameFormat.SimpleQualified));
    }

    protected override ISymbol? CreateSymbol(SqlColumnDefinition node, SqlSymbolLoaderContext ctx, ref SymbolData data)
    {
        // This call also returns the column's initialization and domain value filter through out
        // parameters.
        var constraintHashSet = ColumnSymbolLoaderLogic.GetColumnConstraintHashSet(node, out var initialization, out var domainValueFilter);
        var enumDomainValues = node.GetEnumDomainValues();
        var foreignKeyTarget = node.GetForeignKeyTarget();
        var checkPredicate = node.GetCheckPredicate();
        // The decomposition is null when the column has no check condition.
        var checkDecomposition = node.GetCheckCondition()?.DecomposePredicate(checkPredicate);
        var typeAnalyzer = ctx.TypeAnalyzer;
        // The null-forgiving operator makes a column type a precondition of this method.
        var type = typeAnalyzer.CreateType(node.ColumnType!.Value);
        var newName = ColumnSymbolLoaderLogic.GetColumnNewName(node.ColumnName, ctx.IsColumnNameAReservedWordInTargetSource);
        var scope = ctx.SymbolTableLoader.CurrentScope.ToScope();
        var constraintType = node.GetColumnConstraints();

        // A null per-column dictionary counts as no entry. Otherwise the flags are combined with
        // OR, so table-level constraints add to the column-level ones.
        if (ctx.TableConstraintsByColumn?.TryGetValue(data.Key, out var tableLevelConstraint) == true)
            constraintType |= tableLevelConstraint;

        if (node.ColumnOptions.OfType<ISqlNotNullColumnOption>().Any(option => option.IsNotNull))
            constraintType |= SqlConstraintType.NotNull;

        // Inline keys get a name derived from the column, so column "CustId" gives "#cfk:CustId".
        var inlineForeignKeyConstraintName = foreignKeyTarget is not null
            ? "#cfk:" + data.Name
            : null;
        var foreignKeyColumnIndex = 0;

        // Cross-statement synthesized foreign keys are also copied to the column symbol.
        if (foreignKeyTarget is null &&
            ctx.TableForeignKeysByColumn?.TryGetValue(data.Key, out var synthesizedFk) == true)
        {
            // The synthesized entry supplies the target pair, the constraint name and the column's
            // position in the key. It is used only when the column has no inline foreign key.
            foreignKeyTarget = (synthesizedFk.Item1, synthesizedFk.Item2);
            inlineForeignKeyConstraintName = synthesizedFk.Item3;
            foreignKeyColumnIndex = synthesizedFk.Item4;
        }

        return new ColumnSymbol(data.Key,
            data.Name,
            type,
            constraintHashSet.ToImmutableHashSet(),
            newName,
            scope,
            initialization,
            domainValueFilter,
            constraintType,
            enumDomainValues,
            foreignKeyTarget?.Item1,
            foreignKeyTarget?.Item2,
            checkPredicate,
            inlineForeignKeyConstraintName,
            foreignKeyColumnIndex,
            checkDecomposition,
            null,
            WrittenCollationName(node));
    }

    /// <summary>
    /// Returns the first COLLATE option in the column options, or null when there is none.
    /// </summary>
    private static string? WrittenCollationName(SqlColumnDefinition node)
    {
        foreach (var option in node.ColumnOptions)
        {
            if (option is SqlCollate collate)
                return collate.CollationName.GetName(NameFormat.SimpleQualified);
        }

        return null;
    }
}
