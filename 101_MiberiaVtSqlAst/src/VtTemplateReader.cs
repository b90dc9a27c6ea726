/*
 * Supplies the SqlTemplateReader base with a table that maps category names to arrays of
 * VtConstants ids. The table is built by the overridden Setup. A constant may appear under several
 * keys: Mergeout sits under both AlterTableSetAction and Compound, and AllProjections under both
 * Compound and ProjectionsOption.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast;

/// <summary>
/// Excludes the class from code-coverage measurement; the attribute does not change run-time
/// behaviour.
/// </summary>
[ExcludeFromCodeCoverage]
public class VtTemplateReader : SqlTemplateReader
{
    /// <summary>
    /// Builds and returns a new dictionary on every call, so separate calls never share one mutable
    /// table.
    /// </summary>
    protected override Dictionary<string, int[]> Setup()
    {
        Dictionary<string, int[]> table = new Dictionary<string, int[]>();
        // Each array's declared length must equal its initializer count, or the code does not
        // compile. Dictionary.Add throws ArgumentException on a repeated key, so every key here
        // must stay unique.
        table.Add("AlterTableSetAction", new int[3]{VtConstants.Mergeout, VtConstants.SetActivePartitionCount, VtConstants.SetSchema});
        table.Add("Keyword", new int[10]{VtConstants.AllFirst, VtConstants.DeletePreserveKeyword, VtConstants.EncodingKeyword, VtConstants.EventEvents, VtConstants.FlexibleKeyword, VtConstants.IncludeExcludeMaterializeKeyword, VtConstants.InheritedViewPrivilegesKeyword, VtConstants.LanguageNameKeyword, VtConstants.LocalGlobalKeyword, VtConstants.SetDropKeyword});
        table.Add("Operator", new int[2]{VtConstants.LikeOperator, VtConstants.RegexOperator});
        table.Add("BinaryOperatorBase", new int[4]{VtConstants.DivisionOperator, VtConstants.EqualVariantOperator, VtConstants.ExclusiveOrOperator, VtConstants.ExponentiationOperator});
        table.Add("UnaryOperatorBase", new int[4]{VtConstants.AbsoluteOperator, VtConstants.CubeRootOperator, VtConstants.FactorialPrefixOperator, VtConstants.SquareRootOperator});
        // Compound is the largest entry, with 25 ids. It includes all three AlterTableSetAction
        // ids and both SegmentationSpec ids.
        table.Add("Compound", new int[25]{VtConstants.Mergeout, VtConstants.SetActivePartitionCount, VtConstants.SetSchema, VtConstants.AutoIncrementSequence, VtConstants.AsCopyColumns, VtConstants.AsCopyFromSource, VtConstants.FromSourceOn, VtConstants.DefineBodyClauses, VtConstants.DefineEvent, VtConstants.MatchClauseBody, VtConstants.MatchRule, VtConstants.PatternClause, VtConstants.AccessrankClause, VtConstants.AllProjections, VtConstants.EnabledDisabledConstraintOption, VtConstants.EncodedByClause, VtConstants.EncodingClause, VtConstants.GroupByClause, VtConstants.GroupedClause, VtConstants.SegmentationSpec, VtConstants.HashSegmentationClause, VtConstants.InheritedPrivileges, VtConstants.OnCommitScope, VtConstants.ProjectionsList, VtConstants.UnsegmentedClause});
        table.Add("EpochQuery", new int[2]{VtConstants.Epoch, VtConstants.EpochTime});
        table.Add("ProjectionsOption", new int[2]{VtConstants.AllProjections, VtConstants.ProjectionsList});
        table.Add("SegmentationSpec", new int[2]{VtConstants.HashSegmentationClause, VtConstants.UnsegmentedClause});
        return table;
    }
}
