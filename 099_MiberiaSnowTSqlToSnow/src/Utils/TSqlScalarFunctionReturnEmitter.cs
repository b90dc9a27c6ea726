/*
 * Builds the SELECT that stands in for a T-SQL scalar function body. CreateBaseScenarioWithoutWith
 * emits one CASE whose WHEN comes from the first IF and whose ELSE is the main return, then adds
 * the SELECT to a target slot. CreateReturnStatement emits either a CASE with one WHEN per
 * return/IF pair plus an ELSE for the main return, or a single column for the main return. Each
 * return value tries the boolean emitter first, then a cast to a scaled decimal type, then a cast
 * to DATE, and otherwise uses a plain transform. ctx.IsInsideMainReturn is saved, set and restored
 * around transforms so that only the main return is transformed in main-return mode.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.TSqlToSnow.Utils.TSqlScalarUdfReturningBranchShape;
using static Miberia.Snow.TSqlToSnow.TSqlToSnowTransformationUtilities;
using static Miberia.Snow.TSqlToSnow.TSqlTransformerExtensions;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Emits the SqlSelect body of a T-SQL scalar UDF: the CASE shape for multiple
    /// return statements and the main return (+ date cast).
    /// </summary>
    public static class TSqlScalarFunctionReturnEmitter
    {
        /// <summary>Null literal used as the default condition value.</summary>
        private static readonly Miberia.AnsiSql.AST.SqlExpr DefaultConditionValue = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(
            AnsiSql.AST.LiteralValue.Null,
            default(Zenletia.Common.AST.Comments)
        ));

        private static readonly TSqlEmit TSql = TSqlEmit.Instance;

        /// <summary>
        /// Produces SELECT CASE WHEN &lt;if condition&gt; THEN &lt;if value&gt; ELSE &lt;main
        /// return&gt; END and appends it to target; nothing is added to target until the whole tree
        /// is assembled.
        /// </summary>
        public static void CreateBaseScenarioWithoutWith(
            TSqlFunctionToSqlContext ctx,
            IBuilderSlot target)
        {
            var sqlSelect = new SqlSelect.Builder(null);
            var selectBodyBuilder = sqlSelect.GetSelectBodyBuilder(SfSelectBody.Factory);
            var caseExpr = new SqlCaseExpr.Builder(null);
            var caseWhen = new SqlCaseWhen.Builder(null);
            var caseElse = new SqlCaseElse.Builder(null);

            // First() throws InvalidOperationException when the body has no SqlBaseIf, so callers
            // must only use this path when at least one IF exists; any later IFs are not emitted
            // here.
            var ifStatement = ctx.FunctionPattern.SqlFunctionBodyPatterns
                .OfType<SqlBaseIf>()
                .First();

            // The null literal field is passed as the extra argument to the condition's SetTarget.
            ifStatement.ConditionalExpression
                .SetTarget(caseWhen.GetConditionSlot(), DefaultConditionValue, ctx);

            AddThenValue(ifStatement, caseWhen, ctx);

            // The ELSE value goes through MainReturnValue, which applies the boolean emitter and
            // the plain transform but not the decimal or DATE casts that AddReturnValue applies.
            caseElse.Expr = MainReturnValue(ctx);

            // Ensamblado
            selectBodyBuilder.ColumnsBuilder
                .AddExprWithBuilder<SqlCaseExpr, SqlCaseExpr.Builder>(caseExpr);

            // WHEN is added before ELSE because SQL requires the ELSE option to come last in a
            // CASE.
            caseExpr.CaseOptionBuilder
                .AddCaseOptionWithBuilder<SqlCaseWhen, SqlCaseWhen.Builder>(caseWhen);

            caseExpr.CaseOptionBuilder
                .AddCaseOptionWithBuilder<SqlCaseElse, SqlCaseElse.Builder>(caseElse);

            target.AddWithBuilder<SqlSelect, SqlSelect.Builder>(sqlSelect);
        }

        public static void CreateReturnStatement(
            TSqlFunctionToSqlContext ctx,
            TSqlSelectBody.Builder selectBodyBuilder)
        {
            // With several RETURNs, each becomes a CASE option inside one column; otherwise the
            // main return alone fills the column.
            if (ctx.FunctionPattern.HasMultipleReturnStatements)
            {
                var caseExpr = new Miberia.AnsiSql.AST.SqlCaseExpr.Builder(null);
                CreateBaseIf(caseExpr.CaseOptionBuilder, ctx);

                selectBodyBuilder.ColumnsBuilder.AddExprWithBuilder<SqlCaseExpr, SqlCaseExpr.Builder>(caseExpr);
            }
            else
            {
                AddReturnValue(ctx, ctx.FunctionPattern?.MainReturnStatement, selectBodyBuilder);
            }
        }

        /// <summary>
        /// Both checks are needed because ReturnType is tested for null before its Value is read.
        /// </summary>
        private static bool ReturnsDateType(TSqlFunctionToSqlContext ctx) =>
            ctx.FunctionPattern.ReturnType is not null
            && ctx.FunctionPattern.ReturnType.Value == SqlType.Date;

        /// <summary>
        /// Writes one column for return_ and stops at the first rule that applies: boolean value,
        /// then cast to a scaled decimal type, then cast to DATE, then the plain transform. For
        /// example, a DECIMAL(10,2) function gets CAST(&lt;value&gt; AS &lt;transformed type&gt;);
        /// if that cast cannot be built, it falls through to the DATE check and then to the plain
        /// transform.
        /// </summary>
        private static void AddReturnValue(
            TSqlFunctionToSqlContext ctx,
             SqlReturnStatement return_,
            TSqlSelectBody.Builder selectBody)
        {

            var boolExpr = BooleanValue(ctx, return_);
            if (boolExpr != null)
            {
                selectBody.ColumnsBuilder.Add(boolExpr);
            }
            else
            {
                var scaled = ScaledDecimalReturnType(ctx);
                if (scaled is not null)
                {
                    var coerced = CoerceToDeclaredReturnType(ctx, return_, scaled);
                    if (coerced is not null)
                    {
                        selectBody.ColumnsBuilder.Add(coerced);
                        return;
                    }
                }
                if (!ReturnsDateType(ctx))
                {
                    // Se resuelve el código asociado a la instrucción RETURN de TSQL.
                    return_.ReturnValue.Value
                        .SetTarget(selectBody.ColumnsBuilder, ctx);
                }
                else
                {
                    // Se agrega un cast a DATE a la instrucción RETURN de TSQL.
                    AddExplicitCastToDate(ctx, return_, selectBody);
                }
            }
        }

        /// <summary>
        /// Casts the transformed return value to the transformed declared return type, so the
        /// result keeps the declared precision and scale. Returns null when either side does
        /// not transform into an expression or a data type.
        /// </summary>
        private static SqlExpr CoerceToDeclaredReturnType(
           TSqlFunctionToSqlContext ctx,
           SqlReturnStatement return_,
           SqlDataType declaredType)
        {
            // The flag is true only when return_ is the same object as the main return, and its
            // old value is put back straight after the transform so later transforms see it
            // unchanged.
            IAst returnValue = return_.ReturnValue.Value;
            var previousInsideMainReturn = ctx.IsInsideMainReturn;
            ctx.IsInsideMainReturn = ReferenceEquals(return_, ctx.FunctionPattern?.MainReturnStatement);
            ApplyTransformToSnowForFunctions(ref returnValue, ctx);
            ctx.IsInsideMainReturn = previousInsideMainReturn;
            IAst type = declaredType;
            // The declared type is transformed too, so the cast targets the Snowflake form of the
            // type rather than the T-SQL one.
            ApplyTransformToSnowForFunctions(ref type, ctx);

            // Null here tells AddReturnValue to try the DATE and plain paths instead.
            if (returnValue is not SqlExpr operand || type is not SqlDataType snowType)
            {
                return null;
            }

            return SqlEmit.Instance.CastSpecification(
                SqlEmit.Instance.CastOperand(operand),
                SqlEmit.Instance.CastTargetType(snowType));
        }

        /// <summary>
        /// The declared return type, but only when it is a decimal-like type that carries
        /// both precision and scale.
        /// </summary>
        private static SqlDataType ScaledDecimalReturnType(TSqlFunctionToSqlContext ctx)
        {
            var returnType = ctx.FunctionPattern?.ReturnDataType;
            // Decimal, Numeric and Float all qualify, but only if the size carries both precision
            // and scale; a type with precision but no scale yields null, so no cast is added.
            var exactDecimal = returnType?.Value is SqlType.Decimal or SqlType.Numeric or SqlType.Float;
            return exactDecimal && returnType.GetSize() is { HasPrecision: true, HasScale: true }
                ? returnType
                : null;
        }

        /// <summary>
        /// Returns the boolean form when one applies; otherwise it transforms the main return
        /// value. The direct cast throws InvalidCastException if the transform yields something
        /// that is not an SqlExpr.
        /// </summary>
        private static SqlExpr MainReturnValue(TSqlFunctionToSqlContext ctx)
        {
            var mainReturntn = ctx.FunctionPattern?.MainReturnStatement;

            var boolExpr = BooleanValue(ctx, mainReturntn);
            if (boolExpr != null)
            {
                return boolExpr;
            }

            IAst returnValue = mainReturntn.ReturnValue.Value;
            ApplyTransformToSnowForFunctions(ref returnValue, ctx);
            return (SqlExpr)returnValue;
        }

        private static void AddThenValue(
            SqlBaseIf ifStat,
            SqlCaseWhen.Builder caseWhen,
            TSqlFunctionToSqlContext ctx)
        {
            // The return used for the boolean check is the first SqlReturnStatement key in
            // ReturnsCteCollection, found by enumeration order and not matched to ifStat.
            var returnStatement = ctx.FunctionPattern.ReturnsCteCollection.Keys
                .OfType<SqlReturnStatement>()
                .FirstOrDefault();
            if (returnStatement != null)
            {
                var boolExpr = BooleanValue(ctx, returnStatement);
                if (boolExpr != null)
                {
                    caseWhen.Expr = boolExpr;
                    return;
                }
            }

            (LoneReturnStatements(ifStat.Statements) ?? ifStat.Statements)
                .SetTarget(caseWhen.GetExprSlot(), ctx);
        }

        private static Miberia.AnsiSql.AST.SqlExpr BooleanValue(
            TSqlFunctionToSqlContext ctx,
            Miberia.AnsiSql.AST.SqlReturnStatement return_)
        {
            // Both the function's boolean return and a present value are required, so a bare
            // RETURN never takes the boolean path.
            if (TSqlBooleanReturnValueEmitter.ReturnsBoolean(ctx) && return_.ReturnValue.HasValue)
            {
                return TSqlBooleanReturnValueEmitter.BooleanReturnValue(return_, ctx);
            }
            return null;
        }

        private static void AddExplicitCastToDate(
            TSqlFunctionToSqlContext ctx,
            Miberia.AnsiSql.AST.SqlReturnStatement return_,
            TSqlSelectBody.Builder selectBodyBuilder)
        {
            var selectBuilder = new SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(null);
            return_?.ReturnValue.Value.SetTarget(selectBuilder, ctx);

            // The original value is transformed again here so it can be wrapped in an explicit
            // cast.
            IAst expression = return_?.ReturnValue.Value;

            // The flag is true only when the cast return is the main return, so branch returns are
            // transformed outside main-return mode.
            var previousInsideMainReturn = ctx.IsInsideMainReturn;
            ctx.IsInsideMainReturn = ReferenceEquals(return_, ctx.FunctionPattern?.MainReturnStatement);
            ApplyTransformToSnowForFunctions(ref expression, ctx);
            ctx.IsInsideMainReturn = previousInsideMainReturn;

            // Wraps the value as CAST(<expr> AS DATE); the cast to SqlExpr throws if the transform
            // produced some other node.
            var explicitCastBuilder = new Miberia.AnsiSql.AST.SqlExplicitCast.Builder(null)
            {
                DataType = SqlEmit.Instance.DateTimeType(SqlEmit.Instance.Date()),
                Expr = (Miberia.AnsiSql.AST.SqlExpr)expression
            };

            selectBodyBuilder.ColumnsBuilder.AddWithBuilder(explicitCastBuilder);
        }

        private static void CreateBaseIf(
            IBuilderSlot caseBuilder,
            TSqlFunctionToSqlContext ctx)
        {
            // WHEN options follow the collection's enumeration order, and in SQL the first WHEN
            // whose condition is true wins, so this order decides which return applies when
            // conditions overlap.
            foreach (var item in ctx.FunctionPattern.ReturnsCteCollection)
            {
                CreateReturnStatForIfStat(caseBuilder, ctx, item);
            }

            // The main return is added after every WHEN so it becomes the closing ELSE.
            CreateMainReturn(caseBuilder, ctx);
        }

        private static void CreateReturnStatForIfStat(
            IBuilderSlot caseBuilder,
            TSqlFunctionToSqlContext ctx,
            KeyValuePair<IAst, IAst> pair)
        {
            // Pairs whose value is not an IF or whose key is not a RETURN are skipped without
            // adding any WHEN.
            if (pair.Value is not SqlBaseIf sqlBaseIf || pair.Key is not SqlReturnStatement sqlReturnStatement)
            {
                return;
            }

            var caseWheBuilder = new Miberia.AnsiSql.AST.SqlCaseWhen.Builder(null);

            // SqlDefaults.DefaultCondition is passed as the extra argument, where
            // CreateBaseScenarioWithoutWith passes the null literal instead.
            sqlBaseIf.ConditionalExpression
                .SetTarget(caseWheBuilder.GetConditionSlot(), Miberia.Snow.Common.SqlDefaults.DefaultCondition, ctx);

            var boolExpr = BooleanValue(ctx, sqlReturnStatement);

            if (boolExpr != null)
            {
                caseWheBuilder.Expr = boolExpr;
            }
            else
            {
                // A non-boolean value is wrapped in a scalar subquery so it goes through
                // AddReturnValue and gets the same decimal and DATE casts as a single-return
                // function.
                var selectExprBuilder = new Miberia.AnsiSql.AST.SqlSelectExpr.Builder(null);
                CreateReturnSelect(selectExprBuilder, ctx, sqlReturnStatement);
                caseWheBuilder.SetExprBuilder(selectExprBuilder);
            }

            caseBuilder.AddCaseOptionWithBuilder<SqlCaseWhen, SqlCaseWhen.Builder>(caseWheBuilder);
        }

        private static void CreateMainReturn(
            IBuilderSlot caseBuilder,
            TSqlFunctionToSqlContext ctx)
        {
            var mainReturntn = ctx.FunctionPattern?.MainReturnStatement;

            var caseElseBuilder = new Miberia.AnsiSql.AST.SqlCaseElse.Builder(null);

            // The main return is handled the same way as a WHEN branch, but it goes into an ELSE
            // option.
            var boolExpr = BooleanValue(ctx, mainReturntn);
            if (boolExpr != null)
            {
                caseElseBuilder.Expr = boolExpr;
            }
            else
            {
                var selectExprBuilder = new Miberia.AnsiSql.AST.SqlSelectExpr.Builder(null);
                CreateReturnSelect(selectExprBuilder, ctx, mainReturntn);
                caseElseBuilder.SetExprBuilder(selectExprBuilder);
            }

            caseBuilder.AddCaseOptionWithBuilder<SqlCaseElse, SqlCaseElse.Builder>(caseElseBuilder);
        }

        /// <summary>
        /// Builds the inner SELECT with the T-SQL select body factory, then fills its single column
        /// through AddReturnValue.
        /// </summary>
        private static void CreateReturnSelect(
            Miberia.AnsiSql.AST.SqlSelectExpr.Builder selectExpr,
            TSqlFunctionToSqlContext ctx,
            Miberia.AnsiSql.AST.SqlReturnStatement return_)
        {
            var selectBodyBuilder = selectExpr
                .GetSelectBuilder(Miberia.AnsiSql.AST.SqlSelect.Factory)
                .GetSelectBodyBuilder(TSqlSelectBody.Factory);

            AddReturnValue(ctx, return_, selectBodyBuilder);
        }
    }

}
