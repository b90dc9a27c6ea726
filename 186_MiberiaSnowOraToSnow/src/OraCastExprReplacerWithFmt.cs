/*
 * Translates cast expressions by routing each cast to one of two exported replacers, depending on
 * whether it has a format clause. The basic replacer takes casts with no format clause whose
 * operand is not a MULTISET query. The format replacer takes every cast that has a format clause.
 * Both replacers call CastUtilities.AddUnsupportedWarningsDecorations, which attaches issue
 * decorations and can mark the original function as pending. A cast of a COLLECT aggregate to a
 * user-defined type is neither reported nor kept as a cast. Formatted casts to numeric or
 * date/time targets are rebuilt by helper builders, then checked for day/month format text and NLS
 * parameters.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public static class CastUtilities
    {
        private static readonly HashSet<int> UnsupportedTypeValues = new HashSet<int>
        {
            Convert.ToInt32(OraType.OtherDatatype),
            Convert.ToInt32(OraType.OraOpaqueType)
        };

        /// <summary>
        /// Runs three independent checks: a DEFAULT clause, an unsupported operand type, and a
        /// user-defined target type. One cast can receive several decorations. Returns true if any
        /// check fired, and the format replacer uses that to stop before rebuilding the cast.
        /// </summary>
        public static bool AddUnsupportedWarningsDecorations(SqlExpr result, OraCastFunction node, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
        {
            var wasMissing = false;
            if (node.DefaultClause.HasValue)
            {
                ewiProcessor.AddEwiDecoration(result, ctx, (IssueName)NORVEVEX.EWI_SRW_176);
                wasMissing = true;
            }

            // When the solver yields no type, typeNode is null and the operand-type check is
            // skipped.
            var typeNode = OraTypeSolver.Instance.GetType(node.CastOperand.Operand)?.Value;
            if (typeNode != null && UnsupportedTypeValues.Contains(Convert.ToInt32(typeNode)))
            {
                ewiProcessor.AddEwiDecoration(result, ctx, (IssueName)NORVEVEX.EWI_SSC_380);
                wasMissing = true;
            }
            // The COLLECT test uses the context's original node when it is a cast, and falls back
            // to the current node otherwise.
            if (node.Target is SqlCastTargetType castTarget && castTarget.TypeTarget is SqlUserDefinedType)
            {
                // CAST(COLLECT(...) AS <type>) only wraps a collection aggregate and is not reported.
                if (!IsCollectionAggregateCast(ctx.OriginalNode as OraCastFunction ?? node))
                {
                    ewiProcessor.AddEwiDecoration(result, ctx, (IssueName)NORVEVEX.EWI_SSC_380);
                    wasMissing = true;
                }
            }
            // The pending status is set only when the original node is a function expression;
            // otherwise the decorations are the only trace.
            if (wasMissing && ctx.OriginalNode is SqlFunctionExpr functionExpr)
            {
                AssessmentDecorations.SetMigrationStatus(functionExpr, ctx.ItemInstance, FunctionMigrationStatus.Pending);
            }

            return wasMissing;
        }

        // True for CAST(COLLECT(...) AS <user-defined type>) without DEFAULT or format clauses.
        public static bool IsCollectionAggregateCast(OraCastFunction original)
        {
            // Any DEFAULT or format clause, or a target that is not a user-defined type, rules the
            // pattern out.
            if (original.DefaultClause.HasValue || original.FmtClause.HasValue
                || original.Target is not SqlCastTargetType { TypeTarget: SqlUserDefinedType })
                return false;
            var operand = original.CastOperand.Operand;
            return IsCollectAggregate(operand.Value1);
        }

        // True for CAST(MULTISET(query) AS <type>) without DEFAULT or format clauses.
        internal static bool IsMultisetCast(OraCastFunction original)
        {
            if (original.DefaultClause.HasValue || original.FmtClause.HasValue)
                return false;
            return original.CastOperand.Operand.Value is SqlExprByQuery { Keyword.Kind: OraToken.Multiset };
        }

        /// <summary>
        /// Matches a function named COLLECT after upper-casing and quote removal, so collect(x)
        /// matches. It also matches a subquery whose single projected column is such a call,
        /// recursing through nested subqueries: (SELECT COLLECT(x) FROM t) matches. A null operand
        /// gives a null inner expression and false.
        /// </summary>
        private static bool IsCollectAggregate(SqlExpr operand)
        {
            var inner = operand?.GetExpr();
            if (inner is SqlFunctionExpr { Name: SqlSingleNameExpr { Name: var name } }
                && "COLLECT".Equals(Miberia.Snow.Common.LiteralEmitterUtils.RemoveQuotes(name.Text.ToUpperInvariant()), StringComparison.Ordinal))
            {
                return true;
            }
            if (inner is SqlSubQuery subQuery && GetSingleProjectedColumn(subQuery) is { } projected)
            {
                return IsCollectAggregate(projected);
            }
            return false;
        }

        // Returns the only projected column of the innermost SELECT, or null.
        internal static SqlExpr GetSingleProjectedColumn(SqlSubQuery subQuery)
        {
            var query = subQuery.QueryExpression;
            // Descends through nested query wrappers until it reaches a query that is not nested.
            while (query is ISqlNestedQuery nested)
            {
                query = nested.GetInnerQuery();
            }
            // Returns null when the innermost query is not a SELECT or does not project exactly
            // one column.
            if (query is not SqlSelect select || !select.IsSingleColumnQuery())
            {
                return null;
            }
            return select.SelectBody.Columns.First;
        }
    }

    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCastBasicFunctionReplacer : OraSingleReplaceAstDelegate<OraCastFunction, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Together with the format replacer's test, this splits casts by format clause. A MULTISET
        /// cast without a format clause fails both tests.
        /// </summary>
        protected override bool IsApplicable(OraCastFunction node, OraToSnowContext context)
        {
            return !node.FmtClause.HasValue
                && (!(node.CastOperand.Operand.Value is SqlExprByQuery byQuery)
                || byQuery.Keyword.Kind != OraToken.Multiset);
        }

        protected override SqlExpr NewNode(OraCastFunction node, OraToSnowContext ctx)
        {
            // A cast over a COLLECT aggregate is dropped and its operand is kept.
            if (CastUtilities.IsCollectionAggregateCast(ctx.OriginalNode as OraCastFunction ?? node))
            {
                // When the operand has no Value1, the code falls through and builds an ordinary
                // cast instead.
                if (node.CastOperand.Operand.Value1 is { } wrappedOperand)
                {
                    return wrappedOperand;
                }
            }

            // Decorations are added to the rebuilt cast, and the cast is returned whether or not
            // any decoration fired.
            var castFunction = Sql.CastSpecification(node.CastOperand, node.Target);
            CastUtilities.AddUnsupportedWarningsDecorations(castFunction, node, ctx, EwiProcessor);
            return castFunction;
        }
    }

    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCastFmtFunctionReplacer : OraSingleReplaceAstDelegate<OraCastFunction, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Matched case-insensitively against the emitted target type name, and also includes the
        /// string form of the long-int alias.
        /// </summary>
        private static readonly HashSet<string> numberTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NUMBER", "FLOAT", "BINARY_FLOAT", "BINARY_DOUBLE", SqlTypeAlias.LongInt.ToString()
        };

        protected override bool IsApplicable(OraCastFunction node, OraToSnowContext context)
        {
            return node.FmtClause.HasValue;
        }

        protected override SqlExpr NewNode(OraCastFunction node, OraToSnowContext ctx)
        {
            // Starts from the original node, so an unsupported cast is returned unchanged with its
            // decorations attached.
            var result = node as SqlExpr;
            // IsSupportedWithFmt runs only when no warning was added, because of the
            // short-circuit. It adds its own decoration for targets that are neither numeric nor
            // date/time.
            if (CastUtilities.AddUnsupportedWarningsDecorations(result, node, ctx, EwiProcessor) || !IsSupportedWithFmt(ctx, node?.Target as SqlCastTargetType, node))
            {
                return result;
            }

            if (node?.Target is SqlCastTargetType targetNubmer && numberTypes.Contains(targetNubmer.TypeTarget.GetName(Emit)))
            {
                result = OraCastToNumberWithFmt.GetCastFunction(node, ctx, EwiProcessor);
            }

            // DATE targets go to the date builder, and timestamp-with-zone and plain timestamp
            // targets go to the timestamp builder. Other date/time kinds keep the current result.
            if (node?.Target is SqlCastTargetType targetTimestamp)
            {
                if (targetTimestamp.TypeTarget is SqlDateTimeType sqlType)
                {
                    if (sqlType.DateTime is SqlDate)
                    {
                        result = OraCastToDateWithFmt.GetCastFunction(node, ctx);
                    }
                    if (sqlType.DateTime is SnowFlake.Sql.Ast.SfTimestampTZ )
                    {
                        result = OraCastToTimeStampWithFmt.GetCastFunction(node, ctx);
                    }
                    if (sqlType.DateTime is SqlTimestamp)
                    {
                        result = OraCastToTimeStampWithFmt.GetCastFunction(node, ctx);
                    }
                }
            }
            // The test is case-insensitive: 'DD-MONTH-YYYY' contains "month" and is reported,
            // while 'DD-MON-YYYY' contains neither word and is not. The decoration goes on result,
            // which may be the rebuilt node.
            if (node.FmtClause.Value.Format is SqlLiteralExpr format) {
                if(format.Literal.Text.ToLower().Contains("month") || format.Literal.Text.ToLower().Contains("day"))
                {
                    EwiProcessor.AddEwiDecoration(result, ctx, (IssueName)NORVEVEX.EWI_SRW_163, default, format.Literal.Text);
                }
            }
            // Added whether or not a builder replaced the cast.
            if (node.FmtClause.Value.Nlsparam.HasValue)
            {
                // A literal NLS parameter is reported by its text; any other expression by its
                // string form.
                EwiProcessor.AddEwiDecoration(result, ctx, (IssueName)NORVEVEX.EWI_SRW_164, default, (node.FmtClause.Value.Nlsparam.Value as SqlLiteralExpr)?.Literal.Text ?? node.FmtClause.Value.Nlsparam.Value?.ToString());
            }

            return result;
        }

        /// <summary>
        /// Returns true for numeric names and for any date/time type; otherwise it decorates the
        /// original node and returns false.
        /// </summary>
        private bool IsSupportedWithFmt(OraToSnowContext ctx, SqlCastTargetType targetType, SqlExpr node)
        {
            if (numberTypes.Contains(targetType.TypeTarget.GetName(Emit)) || targetType.TypeTarget is SqlDateTimeType)
            {
                return true;
            }
            EwiProcessor.AddEwiDecoration(node, ctx, (IssueName)NORVEVEX.EWI_SSC_380);
            return false;
        }
    }
}
