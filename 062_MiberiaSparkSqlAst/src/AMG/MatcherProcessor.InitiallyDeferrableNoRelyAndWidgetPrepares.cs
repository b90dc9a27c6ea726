/*
 * Maps Spark construct ids to the methods that turn a pattern node into a matcher, and defines the
 * matcher for the SparkInitiallyDeferrable node. The constructor fills the `functions` table, so a
 * construct id can be looked up to find its prepare method. Each prepare method casts the pattern
 * node to its concrete type, prepares a sub-matcher for every child property, and passes them to
 * `Factory`, which builds the finished matcher. `SparkInitiallyDeferrableMatcher` checks its two
 * optional properties with the same presence rule, both for a single yes/no answer and for a lazy
 * sequence of every binding that fits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Spark.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	/// <summary>
	/// Shared by every prepare method as the single place where finished matchers are built, so
	/// swapping this instance changes the matcher objects produced for all constructs.
	/// </summary>
	public ASTMatcherFactory Factory = new ASTMatcherFactory();

	/// <summary>
	/// The base constructor runs first, then the table is replaced wholesale, so this array is the
	/// one used after construction.
	/// </summary>
	public MatcherProcessor() : base()
    {
        // The table has 101 slots, so every SparkConstants value stored below must lie in 0..100
        // or the constructor throws IndexOutOfRangeException. Slots that no line assigns stay
        // null, and a constant that repeats an earlier index replaces that entry.
        functions = new System.Func<ICompound, IPrepareContext, IMatcher>[101];
        functions[SparkConstants.InitiallyDeferrable] = PrepareInitiallyDeferrableMatcher;
        functions[SparkConstants.NoRelyConstraint] = PrepareNoRelyConstraintMatcher;
        functions[SparkConstants.TimeSeriesColumnItem] = PrepareTimeSeriesColumnItemMatcher;
        functions[SparkConstants.AlterColumnComment] = PrepareAlterColumnCommentMatcher;
        functions[SparkConstants.AlterColumnDefinition] = PrepareAlterColumnDefinitionMatcher;
        functions[SparkConstants.MaskDrop] = PrepareMaskDropMatcher;
        functions[SparkConstants.MaskSet] = PrepareMaskSetMatcher;
        functions[SparkConstants.SetDropNotNull] = PrepareSetDropNotNullMatcher;
        functions[SparkConstants.SyncIdentity] = PrepareSyncIdentityMatcher;
        functions[SparkConstants.DropAlterTableAction] = PrepareDropAlterTableActionMatcher;
        functions[SparkConstants.DropConstraint] = PrepareDropConstraintMatcher;
        functions[SparkConstants.DropForeignKey] = PrepareDropForeignKeyMatcher;
        functions[SparkConstants.DropPartition] = PrepareDropPartitionMatcher;
        functions[SparkConstants.DropPrimaryKey] = PrepareDropPrimaryKeyMatcher;
        functions[SparkConstants.DropRowFilter] = PrepareDropRowFilterMatcher;
        functions[SparkConstants.AddPartition] = PrepareAddPartitionMatcher;
        functions[SparkConstants.DropColumnDefinition] = PrepareDropColumnDefinitionMatcher;
        functions[SparkConstants.PartitionSetLocation] = PreparePartitionSetLocationMatcher;
        functions[SparkConstants.RecoverPartitions] = PrepareRecoverPartitionsMatcher;
        functions[SparkConstants.RenamePartition] = PrepareRenamePartitionMatcher;
        functions[SparkConstants.SetLocation] = PrepareSetLocationMatcher;
        functions[SparkConstants.SetOwnerTo] = PrepareSetOwnerToMatcher;
        functions[SparkConstants.SetRowFilter] = PrepareSetRowFilterMatcher;
        functions[SparkConstants.SetSerde] = PrepareSetSerdeMatcher;
        functions[SparkConstants.SetUnsetTags] = PrepareSetUnsetTagsMatcher;
        functions[SparkConstants.WithSerdeProperties] = PrepareWithSerdePropertiesMatcher;
        functions[SparkConstants.AlterViewOwnerTo] = PrepareAlterViewOwnerToMatcher;
        functions[SparkConstants.AnalyzeTable] = PrepareAnalyzeTableMatcher;
        functions[SparkConstants.ComputeStatistics] = PrepareComputeStatisticsMatcher;
        functions[SparkConstants.ComputeStatisticsOptions] = PrepareComputeStatisticsOptionsMatcher;
        functions[SparkConstants.ForClause] = PrepareForClauseMatcher;
        functions[SparkConstants.CreateDbSchemaComment] = PrepareCreateDbSchemaCommentMatcher;
        functions[SparkConstants.WithDatabaseProperties] = PrepareWithDatabasePropertiesMatcher;
        functions[SparkConstants.CreateDatabaseSchema] = PrepareCreateDatabaseSchemaMatcher;
        functions[SparkConstants.TableCloneClause] = PrepareTableCloneClauseMatcher;
        functions[SparkConstants.TableContentsSourceOption] = PrepareTableContentsSourceOptionMatcher;
        functions[SparkConstants.DataSourceOptions] = PrepareDataSourceOptionsMatcher;
        functions[SparkConstants.DescribeTable] = PrepareDescribeTableMatcher;
        functions[SparkConstants.BinaryArgumentExpr] = PrepareBinaryArgumentExprMatcher;
        functions[SparkConstants.BinaryExpr] = PrepareBinaryExprMatcher;
        functions[SparkConstants.IntervalUnitValue] = PrepareIntervalUnitValueMatcher;
        functions[SparkConstants.MultiUnitsIntervalExpr] = PrepareMultiUnitsIntervalExprMatcher;
        functions[SparkConstants.FileFromElement] = PrepareFileFromElementMatcher;
        functions[SparkConstants.LateralTableFactor] = PrepareLateralTableFactorMatcher;
        functions[SparkConstants.InsertIntoBody] = PrepareInsertIntoBodyMatcher;
        functions[SparkConstants.InsertStatementBody] = PrepareInsertStatementBodyMatcher;
        functions[SparkConstants.ReplaceWhereClause] = PrepareReplaceWhereClauseMatcher;
        functions[SparkConstants.MergeInsertSpecification] = PrepareMergeInsertSpecificationMatcher;
        functions[SparkConstants.MergeUpdateSpecification] = PrepareMergeUpdateSpecificationMatcher;
        functions[SparkConstants.SelectExceptClause] = PrepareSelectExceptClauseMatcher;
        functions[SparkConstants.FromInSchema] = PrepareFromInSchemaMatcher;
        functions[SparkConstants.LikeSqlNameOrRegex] = PrepareLikeSqlNameOrRegexMatcher;
        functions[SparkConstants.ShowFunctions] = PrepareShowFunctionsMatcher;
        functions[SparkConstants.ShowTablesViews] = PrepareShowTablesViewsMatcher;
        functions[SparkConstants.AsColumnNameTypes] = PrepareAsColumnNameTypesMatcher;
        functions[SparkConstants.Comment] = PrepareCommentMatcher;
        functions[SparkConstants.ConcatStat] = PrepareConcatStatMatcher;
        functions[SparkConstants.DatabaseProperties] = PrepareDatabasePropertiesMatcher;
        functions[SparkConstants.DeleteStatement] = PrepareDeleteStatementMatcher;
        functions[SparkConstants.LateralView] = PrepareLateralViewMatcher;
        functions[SparkConstants.LocalVariableSet] = PrepareLocalVariableSetMatcher;
        functions[SparkConstants.LocalVariableSetParen] = PrepareLocalVariableSetParenMatcher;
        functions[SparkConstants.MaskClause] = PrepareMaskClauseMatcher;
        functions[SparkConstants.Name] = PrepareNameMatcher;
        functions[SparkConstants.Optimize] = PrepareOptimizeMatcher;
        functions[SparkConstants.Options] = PrepareOptionsMatcher;
        functions[SparkConstants.ParameterDeclarationValue] = PrepareParameterDeclarationValueMatcher;
        functions[SparkConstants.PartitionLocation] = PreparePartitionLocationMatcher;
        functions[SparkConstants.PositionIdentifierAfter] = PreparePositionIdentifierAfterMatcher;
        functions[SparkConstants.PositionIdentifierFirst] = PreparePositionIdentifierFirstMatcher;
        functions[SparkConstants.QueryParameter] = PrepareQueryParameterMatcher;
        functions[SparkConstants.QueryParameterName] = PrepareQueryParameterNameMatcher;
        functions[SparkConstants.QueryParameterNameExpr] = PrepareQueryParameterNameExprMatcher;
        functions[SparkConstants.Refresh] = PrepareRefreshMatcher;
        functions[SparkConstants.RowFilter] = PrepareRowFilterMatcher;
        functions[SparkConstants.RowFilterStatement] = PrepareRowFilterStatementMatcher;
        functions[SparkConstants.SetStatement] = PrepareSetStatementMatcher;
        functions[SparkConstants.Stat] = PrepareStatMatcher;
        functions[SparkConstants.TransformFunctionExpr] = PrepareTransformFunctionExprMatcher;
        functions[SparkConstants.Using] = PrepareUsingMatcher;
        functions[SparkConstants.UsingColumns] = PrepareUsingColumnsMatcher;
        functions[SparkConstants.UsingCommandOrScript] = PrepareUsingCommandOrScriptMatcher;
        functions[SparkConstants.ZOrderClause] = PrepareZOrderClauseMatcher;
        functions[SparkConstants.CreateWidget] = PrepareCreateWidgetMatcher;
        functions[SparkConstants.RemoveWidget] = PrepareRemoveWidgetMatcher;
    }

	#region From File SparkSqlConstructDdl.cs

	/// <summary>
	/// Matches a SparkInitiallyDeferrable node by checking its `Initially` and `Not` optionals
	/// against two option matchers. For each property, a value present with a Specified matcher is
	/// delegated to that matcher, both absent counts as success, and any other mix fails.
	/// </summary>
	public class SparkInitiallyDeferrableMatcher : BaseTypeMatcher
    {

        private OptionMatcher InitiallyPropMatcher;

        private OptionMatcher NotPropMatcher;

        public SparkInitiallyDeferrableMatcher(OptionMatcher InitiallyPropMatcher, OptionMatcher NotPropMatcher)
        {
            this.InitiallyPropMatcher = InitiallyPropMatcher;
            this.NotPropMatcher = NotPropMatcher;
        }

        /// <summary>
        /// Gives one result. Anything that is not a SparkInitiallyDeferrable fails at once.
        /// Otherwise the result starts as a success and absorbs each property's result through
        /// Combine, returning the first failed result as it stands. For example, if the pattern
        /// specifies `Initially` but the node has none, Fail comes back and `Not` is never checked.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is SparkInitiallyDeferrable)
            {
                IMatchResult auxRes;
                SparkInitiallyDeferrable typedatom = (SparkInitiallyDeferrable)compound;
                res = new MatchResult(true);
                // `Initially` is matched as an atom and `Not` (below) as a compound, so the two
                // option matchers must hold inner matchers that accept those kinds.
                if (typedatom.Initially.HasValue && this.InitiallyPropMatcher.Specified)
                {
                    auxRes = this.InitiallyPropMatcher.Matcher.MatchAtom(typedatom.Initially.Value);
                }
                else if (!typedatom.Initially.HasValue && !this.InitiallyPropMatcher.Specified)
                {
                    auxRes = new MatchResult(true);
                }
                else
                {
                    auxRes = MatchResult.Fail;
                }
                // The early return keeps a failed `Initially` check from being combined into `res`
                // or followed by the `Not` check.
                if (! auxRes.Success)
                {
                    return auxRes;
                }
                res = res.Combine(auxRes);
                if (typedatom.Not.HasValue && this.NotPropMatcher.Specified)
                {
                    auxRes = this.NotPropMatcher.Matcher.MatchCompound(typedatom.Not.Value);
                }
                else if (!typedatom.Not.HasValue && !this.NotPropMatcher.Specified)
                {
                    auxRes = new MatchResult(true);
                }
                else
                {
                    auxRes = MatchResult.Fail;
                }
                if (! auxRes.Success)
                {
                    return auxRes;
                }
                res = res.Combine(auxRes);
            }
            else
            {
                res = MatchResult.Fail;
            }
            return res;
        }

        /// <summary>
        /// Yields every binding in which both properties match, starting from `currBs`. Each result
        /// for `Initially` is extended by every result for `Not`, so 2 results for `Initially` and
        /// 3 for `Not` yield 6. A type mismatch or a presence mismatch on `Initially` gives an
        /// empty sequence. The sequence is lazy, so nothing is matched until it is enumerated.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult previousRes = currBs;
            if (compound is SparkInitiallyDeferrable)
            {
                SparkInitiallyDeferrable typedPatternAtom = (SparkInitiallyDeferrable)compound;
                IEnumerable<IMatchResult> results;
                if (typedPatternAtom.Initially.HasValue && this.InitiallyPropMatcher.Specified)
                {
                    results = this.InitiallyPropMatcher.Matcher.MultiMatchAtom(typedPatternAtom.Initially.Value, previousRes, ctxt);
                }
                else if (!typedPatternAtom.Initially.HasValue && !this.InitiallyPropMatcher.Specified)
                {
                    // With both sides absent, the incoming binding passes through unchanged as a
                    // single result.
                    results = MatchResult.SingleElementSequence(previousRes);
                }
                else
                {
                    yield break;
                }
                foreach (IMatchResult initiallyMatchResult in results)
                {
                    IEnumerable<IMatchResult> notResults;
                    // Resetting `previousRes` to the current `Initially` binding makes the `Not`
                    // match extend that binding and not one left from an earlier iteration.
                    previousRes = initiallyMatchResult;
                    if (typedPatternAtom.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        notResults = this.NotPropMatcher.Matcher.MultiMatchCompound(typedPatternAtom.Not.Value, previousRes, ctxt);
                    }
                    else if (!typedPatternAtom.Not.HasValue && !this.NotPropMatcher.Specified)
                    {
                        notResults = MatchResult.SingleElementSequence(previousRes);
                    }
                    else
                    {
                        // The `Not` presence check does not depend on the loop variable, so a
                        // mismatch here would fail for every `Initially` result. Leaving the loop
                        // therefore yields nothing.
                        break;
                    }
                    foreach (IMatchResult notMatchResult in notResults)
                    {
                        previousRes = notMatchResult;
                        yield return previousRes;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the text form `(SparkInitiallyDeferrable _: ((@`_.Initially` :…)&amp;(@`_.Not`
        /// :…)))`, and each option matcher writes its own part where the ellipses are. The Append
        /// order fixes the bracket nesting, so changing it changes the generated pattern text.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SparkInitiallyDeferrable _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Initially` :");
            this.InitiallyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Not` :");
            this.NotPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

	public partial class SparkNoRelyConstraintMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// A plain IMatcher, unlike the OptionMatcher fields of the matcher above.
        /// </summary>
        private IMatcher RelyNorelyPropMatcher;
	}

	#endregion From File SparkSqlConstructDdl.cs

    #region Missing Elements from File SparkSqlTokens.cs

    /// <summary>
    /// The cast throws InvalidCastException if `xP` is not a SparkUsingCommandOrScript. The path is
    /// prepared as an atom value, and the optional `AsColumns` is wrapped by
    /// PrepareOptionTypeMatcher. That call is always given true as its first argument.
    /// </summary>
    public virtual IMatcher PrepareUsingCommandOrScriptMatcher(ICompound xP, IPrepareContext ctxt)
	{
		SparkUsingCommandOrScript typedAtom = (SparkUsingCommandOrScript)xP;
		
		var CommandOrScriptPathMatcher = PrepareAtomValueMatcher(typedAtom.CommandOrScriptPath, ctxt);
		// When `AsColumns` has no value, no type matcher is prepared and null is passed as the
		// inner matcher.
		var AsColumnsMatcher = PrepareOptionTypeMatcher(true, typedAtom.AsColumns.HasValue ? PrepareTypeMatcher(typedAtom.AsColumns.Value, ctxt) : null);
		
		return Factory.CreateSparkUsingCommandOrScriptMatcher(CommandOrScriptPathMatcher, AsColumnsMatcher);
	}

	/// <summary>
	/// The `Columns` list is prepared as one sequence matcher rather than as a matcher per column,
	/// and then handed to the factory.
	/// </summary>
	public virtual IMatcher PrepareZOrderClauseMatcher(ICompound xP, IPrepareContext ctxt)
	{
		SparkZOrderClause typedAtom = (SparkZOrderClause)xP;
		
		var ColumnsMatcher = PrepareCompoundSequenceTypeMatcher(typedAtom.Columns, ctxt);
		
		return Factory.CreateSparkZOrderClauseMatcher(ColumnsMatcher);
	}


	/// <summary>
	/// Both `Name` and `DefaultClause` go through PrepareTypeMatcher directly, with no optional
	/// wrapper.
	/// </summary>
	public virtual IMatcher PrepareCreateWidgetMatcher(ICompound xP, IPrepareContext ctxt)
	{
		SparkCreateWidget typedAtom = (SparkCreateWidget)xP;
		
		var NameMatcher = PrepareTypeMatcher(typedAtom.Name, ctxt);
		var DefaultClauseMatcher = PrepareTypeMatcher(typedAtom.DefaultClause, ctxt);
		
		return Factory.CreateSparkCreateWidgetMatcher(NameMatcher, DefaultClauseMatcher);
	}

	/// <summary>
	/// Only `Name` is prepared, so the factory receives a single sub-matcher for the removal node.
	/// </summary>
	public virtual IMatcher PrepareRemoveWidgetMatcher(ICompound xP, IPrepareContext ctxt)
	{
		SparkRemoveWidget typedAtom = (SparkRemoveWidget)xP;
		
		var NameMatcher = PrepareTypeMatcher(typedAtom.Name, ctxt);
		
		return Factory.CreateSparkRemoveWidgetMatcher(NameMatcher);
	}

    #endregion Missing Elements from File SparkSqlTokens.cs
}
