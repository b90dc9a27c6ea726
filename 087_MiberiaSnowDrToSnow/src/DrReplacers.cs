/*
 * Druid-to-Snowflake AST replacers. The two SET-statement replacers use opposite tests on the same
 * key lookup, so any SET statement meets exactly one of them: a mapped key becomes a Snowflake
 * ALTER SESSION SET, and an unmapped key is commented out with a no-equivalent-directive issue.
 * The native-query unit transformer runs under its own contract. EnterNode records the first
 * native query as the code unit and marks it Success or Failed. Transform then clears the target
 * sequence and rebuilds it from the unit's statements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Script.Ast;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// Converts a Druid SET statement whose query-context key has a mapping to a Snowflake
    /// ALTER SESSION SET directive.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrSetVariableToAlterSessionReplacer
        : SingleReplaceAstDelegate<DrSetVariableStatement, SqlStat, DrToSnowContext>
    {
        /// <summary>
        /// The same key derivation is used in NewNode and the unsupported replacer, so the three
        /// always agree on which keys are mapped.
        /// </summary>
        protected override bool IsApplicable(DrSetVariableStatement node, DrToSnowContext ctx)
        {
            return DrQueryContextParams.Mappable.ContainsKey(DrQueryContextParams.KeyName(node));
        }

        protected override SqlStat NewNode(DrSetVariableStatement node, DrToSnowContext ctx)
        {
            // Relies on IsApplicable having passed, because the dictionary indexer throws for an
            // unmapped key. The statement's value node is reused unchanged as the session
            // parameter value.
            var parameter = DrQueryContextParams.Mappable[DrQueryContextParams.KeyName(node)];
            var assignment = Sf.AlterSessionSetParameter(
                Sql.SimpleName(parameter),
                node.Value);
            return Sf.AlterSession(Sf.AlterSessionSet(new List<SfAlterSessionSetParameter> { assignment }));
        }
    }

    /// <summary>Reports directives that have no proved Snowflake session equivalent.</summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrSetVariableUnsupportedReplacer
        : BaseCommentOutEwiReplacer<DrSetVariableStatement, DrToSnowContext>
    {
        protected override bool IsApplicable(DrSetVariableStatement node, DrToSnowContext ctx)
        {
            // This is the exact negation of the mappable check above.
            return !DrQueryContextParams.Mappable.ContainsKey(DrQueryContextParams.KeyName(node));
        }

        protected override IssueName IssueToApply(DrSetVariableStatement node, DrToSnowContext ctx)
        {
            return IssueName.NoEquivalentDirective;
        }

        protected override string[] EwiArguments(DrSetVariableStatement node, DrToSnowContext ctx)
        {
            // The unmapped key name becomes the single EWI argument, so the issue message names
            // the directive.
            return new[] { DrQueryContextParams.KeyName(node) };
        }
    }

    /// <summary>
    /// Unit rewriter for CAL native-query units. It removes the CAL container and emits the
    /// translated native queries in its place; rejected-query markers are dropped.
    /// </summary>
    [Export("DrNativeQuery->Snow", typeof(IExtensibleAstDelegate))]
    public class DrsNativeQueryUnitTransformer : BaseTransformAstDelegate<CalsUnit, DrNativeQueryToSqlContext>
    {
        /// <summary>
        /// The handler is optional through AllowDefault. When it is null, EnterNode records
        /// nothing.
        /// </summary>
        private readonly ISqlCodeUnitStateHandler? codeUnitStateHandler;

        [ImportingConstructor]
        public DrsNativeQueryUnitTransformer([Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler? codeUnitStateHandler)
        {
            this.codeUnitStateHandler = codeUnitStateHandler;
        }

        /// <summary>
        /// Stops at the first native query of any kind. A supported one marks the unit Success, and
        /// an unsupported one, including a rejected marker, marks it Failed. Later queries in the
        /// same unit are not registered.
        /// </summary>
        protected override void EnterNode(CalsUnit node, DrNativeQueryToSqlContext ctx)
        {
            if (this.codeUnitStateHandler is null || ctx.ReplacerContext is null)
            {
                return;
            }

            foreach (var stat in node.Stats)
            {
                if (stat is CalsStatWithTermination { Stat: DrNativeAggregationQuery or DrNativeScanQuery or DrNativeSearchQuery } supported)
                {
                    this.codeUnitStateHandler.AddCodeUnit(supported.Stat, ctx.ReplacerContext);
                    SetIntrinsicStatus(
                        ctx.ReplacerContext,
                        Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Success);
                    break;
                }

                if (stat is CalsStatWithTermination { Stat: DrNativeUnsupportedQuery unsupported })
                {
                    this.codeUnitStateHandler.AddCodeUnit(unsupported, ctx.ReplacerContext);
                    SetIntrinsicStatus(
                        ctx.ReplacerContext,
                        Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Failed);
                    break;
                }
            }
        }

        protected override void Transform(CalsUnit node, IBuilderSlot target, DrNativeQueryToSqlContext ctx)
        {
            // The cast requires the slot to be a sequence of script statements. Removing from the
            // end empties it before the unit's statements are re-added in order.
            var builder = (ISequenceBuilder<IScriptStat>)target;
            while (builder.Count > 0)
            {
                builder.RemoveAt(builder.Count - 1);
            }

            // This flag is set only by native queries that produce output. Rejected markers and
            // ordinary statements do not set it.
            var replacedAnyStatement = false;
            foreach (var stat in node.Stats)
            {
                if (stat is CalsStatWithTermination { Stat: DrNativeAggregationQuery or DrNativeScanQuery or DrNativeSearchQuery } supported)
                {
                    replacedAnyStatement = true;
                    supported.Stat.SetTarget(builder, ctx);
                    continue;
                }

                if (stat is CalsStatWithTermination { Stat: DrNativeUnsupportedQuery unsupported })
                {
                    if (IsRejectedQueryAssessmentMarker(unsupported))
                    {
                        continue;
                    }

                    replacedAnyStatement = true;
                    unsupported.SetTarget(builder, ctx);
                    continue;
                }

                // Statements that are not native queries, such as other CAL statements, are kept
                // as they are.
                builder.Add(stat);
            }

            // When nothing was translated, a partial-conversion EWI is sent to the file-level
            // processor and, if there is one, to the current code unit. An empty file name is used
            // when no replacer context exists.
            if (!replacedAnyStatement)
            {
                EwiProcessor.ProcessEWI(
                    IssueName.ExpressionConversionPartial,
                    ctx.ReplacerContext?.CurrentFileName ?? string.Empty);
                ctx.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.AddEwi(
                    IssueName.ExpressionConversionPartial);
            }
        }

        /// <summary>
        /// A query counts as a rejected marker when it has no query type, or when its value or raw
        /// literal text contains "__rejected_native_query__". For example, a literal
        /// "__rejected_native_query__scan" returns true. Any other query-type node returns false.
        /// </summary>
        internal static bool IsRejectedQueryAssessmentMarker(DrNativeUnsupportedQuery query)
        {
            if (!query.QueryType.HasValue)
            {
                return true;
            }

            var queryType = query.QueryType.Value;
            if (queryType is ISqlExpressionWithValue withValue)
            {
                return (withValue.GetValue() ?? string.Empty)
                    .Contains("__rejected_native_query__", StringComparison.Ordinal);
            }

            if (queryType is ISqlLiteral literal)
            {
                return (literal.GetLiteral(LiteralFormat.Raw) ?? string.Empty)
                    .Contains("__rejected_native_query__", StringComparison.Ordinal);
            }

            return false;
        }

        /// <summary>
        /// The status is stored as the enum's name, for example "Success". Nothing happens when
        /// there is no current code unit.
        /// </summary>
        private static void SetIntrinsicStatus(DrToSnowContext ctx, Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult status)
        {
            var currentUnit = ctx.CodeUnitInformationHierarchy.GetCurrentCodeUnit();
            if (currentUnit is not null)
            {
                currentUnit.IntrinsicConversionStatus = status.ToString();
            }
        }
    }
}
