/*
 * Turns T-SQL WAITFOR DELAY statements into Snowflake SYSTEM$WAIT calls. NewNode chooses a path
 * from the shape of the delay. A literal becomes a fixed wait in seconds or milliseconds. A
 * procedure variable is handled by its resolved type: a string or datetime becomes a clock-based
 * millisecond wait, and an integer becomes a seconds wait. Other delays become a guarded seconds
 * wait or a SYSTEM$WAIT call that carries an issue decoration. The current node holds the delay as
 * a host parameter, while ctx.OriginalNode still holds the source @-name, so several checks read
 * both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces <c>WAITFOR DELAY ...</c> statements with the equivalent
    /// Snowflake <c>SYSTEM$WAIT(duration, unit)</c> call, marking the delays
    /// that cannot be converted.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWaitForReplacer
        : BaseTopLevelReplaceAstDelegate<TSqlWaitFor, ISqlStatement,
            TSqlToSnowContext>
    {
        /// <summary>
        /// Second SYSTEM$WAIT argument, added only when CreateSystemWaitCall is asked for
        /// millisecond units.
        /// </summary>
        private const string MillisecondsTimeUnit = "MILLISECONDS";
        /// <summary>
        /// DATEDIFF start point: a time value's distance from midnight becomes the delay length, so
        /// '00:00:01.500' gives 1500 milliseconds.
        /// </summary>
        private const string MidnightTime = "00:00:00";
        /// <summary>
        /// Name of the BIGINT variable declared in the clock-based wait block.
        /// </summary>
        private const string WaitForDelayMillisecondsVariable =
            "WAITFOR_DELAY_MILLISECONDS";
        /// <summary>
        /// Used instead of the default name when the delay variable itself has that name, so the
        /// declaration does not reuse the input variable's name.
        /// </summary>
        private const string AlternateWaitForDelayMillisecondsVariable =
            "WAITFOR_DELAY_MILLISECONDS_VALUE";
        /// <summary>
        /// Matches four colon-separated numeric parts, where the last part has up to three digits,
        /// such as '1:2:3:45'.
        /// </summary>
        private const string ColonMillisecondsPattern =
            @"^[0-9][0-9]?:[0-9][0-9]?:[0-9][0-9]?:[0-9][0-9]?[0-9]?$";
        /// <summary>
        /// Accepts hh:mm or hh:mm:ss with an optional one- to three-digit fraction after a dot.
        /// String values matching neither pattern are replaced with NULL.
        /// </summary>
        private const string ClockTimePattern =
            @"^([0-9][0-9]?:[0-9][0-9]?|" +
            @"[0-9][0-9]?:[0-9][0-9]?:[0-9][0-9]?([.][0-9][0-9]?[0-9]?)?)$";

        /// <summary>
        /// Only the DELAY form is handled, and only when migrating to Snowflake Scripting. WAITFOR
        /// TIME and other items are left to other code.
        /// </summary>
        protected override bool IsApplicable(
            TSqlWaitFor node,
            TSqlToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript &&
                node.Item is TSqlWaitForTimeOrDelay waitForDelay &&
                waitForDelay.TimeOrDelay.Kind ==
                    Miberia.Transact.Sql.Ast.Keyword.Delay;
        }

        protected override ISqlStatement NewNode(
            TSqlWaitFor node,
            TSqlToSnowContext ctx)
        {
            // Repeats the IsApplicable shape check. An unexpected item gets the node-level
            // MissingDetails decoration.
            if (node.Item is not TSqlWaitForTimeOrDelay waitForDelay)
            {
                return CreateMarkedFallback(node, ctx);
            }

            // Literal delays never reach the variable paths below.
            if (waitForDelay.Expression is SqlLiteralExpr literalExpr)
            {
                return CreateLiteralWaitOrFallback(node, literalExpr, ctx);
            }

            // Outside a procedure, or when the original expression is not an @-name, there is no
            // variable to type-check, so only the seconds path remains.
            if (!TryBindProcedureDelay(
                waitForDelay,
                ctx,
                out var delayReference,
                out var originalDelayReference))
            {
                return CreateSecondsWaitOrFallback(
                    waitForDelay.Expression,
                    ctx);
            }

            // The reference must be a parameter, or a variable that an earlier pass decorated as
            // proven. Otherwise its type is not relied on.
            if (!IsSourceVisibleVariableReference(
                originalDelayReference,
                ctx))
            {
                return CreateSecondsWaitOrFallback(
                    waitForDelay.Expression,
                    ctx);
            }

            // The type is resolved on the original @-name, not on the rewritten host parameter.
            var type = ctx.TypeSolver.GetType(
                originalDelayReference,
                key => ctx.SymbolResolver.GetSymbol(key));

            // A string may hold any text, so the clock conversion is used only when its value
            // shape has been proven.
            if (type is not null && type.Value.IsString())
            {
                return CreateStringVariableWaitOrFallback(
                    delayReference,
                    originalDelayReference,
                    waitForDelay.Expression,
                    ctx);
            }

            // Datetime values go straight to TO_TIME without string normalization, and no proof
            // decoration is required.
            if (type is not null && type.Value == SqlType.Datetime)
            {
                return CreateClockVariableWait(
                    delayReference,
                    delayReference.Copy(
                        trackerTokenSource: ctx),
                    ctx);
            }

            // A null type yields false here, so an unresolved type falls through to the seconds
            // path.
            if (IsWaitForDelayIntegerType(type?.Value))
            {
                return CreateIntegerVariableWaitOrFallback(
                    delayReference,
                    originalDelayReference,
                    waitForDelay.Expression,
                    ctx);
            }

            return CreateSecondsWaitOrFallback(waitForDelay.Expression, ctx);
        }

        private ISqlStatement CreateLiteralWaitOrFallback(
            TSqlWaitFor node,
            SqlLiteralExpr literalExpr,
            TSqlToSnowContext ctx)
        {
            // If the utility cannot give an exact duration, the whole statement is kept and marked
            // instead of being rewritten.
            if (TSqlWaitForUtilities.TryGetExactSystemWaitDuration(
                literalExpr,
                out var duration))
            {
                return CreateLiteralWait(
                    literalExpr,
                    duration,
                    ctx.ItemInstance);
            }

            return CreateMarkedFallback(node, ctx);
        }

        /// <summary>
        /// Returns both forms of the delay variable: the rewritten host parameter used in output,
        /// and the original @-name used for type and decoration lookups.
        /// </summary>
        private static bool TryBindProcedureDelay(
            TSqlWaitForTimeOrDelay waitForDelay,
            TSqlToSnowContext ctx,
            out SqlHostParameterName delayReference,
            out TSqlAtNameExpr originalDelayReference)
        {
            // Outputs are cleared first, so every false return leaves both outputs null.
            delayReference = null;
            originalDelayReference = null;

            if (!ctx.IsInsideProcedure ||
                waitForDelay.Expression is not SqlHostParameterName reference)
            {
                return false;
            }

            // The original node must have the same WAITFOR DELAY shape with an @-name. Otherwise
            // the binding fails.
            if (ctx.OriginalNode is not TSqlWaitFor originalNode ||
                originalNode.Item is not TSqlWaitForTimeOrDelay originalDelay ||
                originalDelay.Expression is not TSqlAtNameExpr originalReference)
            {
                return false;
            }

            delayReference = reference;
            originalDelayReference = originalReference;
            return true;
        }

        private ISqlStatement CreateStringVariableWaitOrFallback(
            SqlHostParameterName delayReference,
            TSqlAtNameExpr originalDelayReference,
            SqlExpr fallbackExpression,
            TSqlToSnowContext ctx)
        {
            // Without the string-shape proof, the delay is emitted as an unsupported-expression
            // SYSTEM$WAIT call.
            return TSqlDecorations.IsWaitForDelayStringValueProven(
                originalDelayReference,
                ctx.ItemInstance)
                ? CreateStringVariableWait(delayReference, ctx)
                : CreateMarkedFallback(fallbackExpression, ctx);
        }

        private ISqlStatement CreateIntegerVariableWaitOrFallback(
            SqlHostParameterName delayReference,
            TSqlAtNameExpr originalDelayReference,
            SqlExpr fallbackExpression,
            TSqlToSnowContext ctx)
        {
            // Without the non-negative integer proof, the wait falls back to the seconds path,
            // which adds its own >= 0 guard and issue.
            return TSqlDecorations.IsWaitForDelayNonNegativeIntegerValueProven(
                originalDelayReference,
                ctx.ItemInstance)
                ? CreateIntegerVariableWait(delayReference, ctx)
                : CreateSecondsWaitOrFallback(fallbackExpression, ctx);
        }

        /// <summary>
        /// A parameter counts on its own. A local variable needs the proven-reference decoration.
        /// </summary>
        private static bool IsSourceVisibleVariableReference(
            TSqlAtNameExpr reference,
            TSqlToSnowContext ctx)
        {
            return reference.IsParameter(ctx.SymbolResolver) ||
                TSqlDecorations.IsWaitForDelayVariableReferenceProven(
                    reference,
                    ctx.ItemInstance);
        }

        /// <summary>
        /// Only int, smallint and tinyint qualify. Bigint and other numeric types take the other
        /// paths.
        /// </summary>
        private static bool IsWaitForDelayIntegerType(SqlType? type) =>
            type is SqlType.Int or
                SqlType.Smallint or
                SqlType.Tinyint;

        private static ISqlStatement CreateLiteralWait(
            SqlLiteralExpr literalExpr,
            TimeSpan duration,
            IDecorable instance)
        {
            // Millisecond precision selects the unit. A 1.5-second literal becomes
            // SYSTEM$WAIT(1500, 'MILLISECONDS'). Convert.ToInt32 rounds doubles to the nearest
            // even integer and throws on overflow.
            if (TSqlWaitForUtilities.HasMillisecondPrecision(literalExpr))
            {
                return CreateSystemWaitCall(
                    Sql.LiteralExpr(
                        Convert.ToInt32(
                            duration.TotalMilliseconds)),
                    instance,
                    includeMillisecondsUnit: true);
            }

            // Without millisecond precision, the whole-second total is passed with no unit
            // argument, which Snowflake reads as seconds.
            return CreateSystemWaitCall(
                Sql.LiteralExpr(
                    Convert.ToInt32(duration.TotalSeconds)),
                instance);
        }

        private ISqlStatement CreateStringVariableWait(
            SqlHostParameterName delayReference,
            TSqlToSnowContext ctx)
        {
            // The string is first normalized to a time literal form, then timed the same way as a
            // datetime value.
            return CreateClockVariableWait(
                delayReference,
                CreateNormalizedStringDelay(delayReference, ctx),
                ctx);
        }

        /// <summary>
        /// Builds IF v IS NOT NULL THEN, a block declaring a BIGINT set to DATEDIFF(MILLISECOND,
        /// '00:00:00', TO_TIME(value)), then SYSTEM$WAIT(that variable, 'MILLISECONDS'). For
        /// '00:00:02', the variable holds 2000.
        /// </summary>
        private ISqlStatement CreateClockVariableWait(
            SqlHostParameterName delayReference,
            SqlExpr clockValue,
            TSqlToSnowContext ctx)
        {
            var millisecondsVariableName =
                GetMillisecondsVariableName(delayReference);
            var wait = Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_TIME"),
                Sql.ArgumentList(
                    Sql.Argument(clockValue)));
            var delay = Sql.FunctionExpr(
                Sql.SingleNameExpr("DATEDIFF"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.LiteralExpr("MILLISECOND")),
                    Sql.Argument(Sql.TimeLiteral(MidnightTime)),
                    Sql.Argument(wait)));
            var milliseconds = Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(
                    AssignOperators.Equal)),
                delay);
            var declare = Sql.LocalVariableDeclare(
                Sql.NameList(new List<SqlName> { Sql.SimpleName(
                    millisecondsVariableName) }),
                Sql.DataTypeAttribute(Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Bigint))),
                milliseconds);
            var waitCall = CreateSystemWaitCall(
                Sql.HostParameterName(
                    Sql.SingleNameExpr(
                        millisecondsVariableName)),
                ctx.ItemInstance,
                includeMillisecondsUnit: true);
            // The declaration and the wait share one compound block, so the declared variable
            // stays local to this statement.
            var block = Sf.CompoundStat(
                statements:
                [
                    Sf.Stat(Sf.InlineDeclaration(declare), semicolon: true),
                    Sf.Stat(waitCall, semicolon: true)
                ]);
            // A NULL delay variable skips the block entirely.
            return Sf.IfStatement(
                CreateIsNotNullCondition(delayReference, ctx),
                [Sf.Stat(block, semicolon: true)]);
        }

        private static string GetMillisecondsVariableName(
            SqlHostParameterName delayReference)
        {
            // Compared using the Snowflake identifier comparer on the actual name of the delay
            // variable.
            return SnowflakeIdentifierComparer.Instance.Equals(
                    delayReference.GetName(NameFormat.Actual),
                    WaitForDelayMillisecondsVariable)
                ? AlternateWaitForDelayMillisecondsVariable
                : WaitForDelayMillisecondsVariable;
        }

        /// <summary>
        /// Produces IFF(colon match, rebuilt value, IFF(clock match, trimmed value, NULL)). For
        /// example, '1:2:3:45' is rebuilt part by part as '01:02:03.045'.
        /// </summary>
        private static SqlExpr CreateNormalizedStringDelay(
            SqlHostParameterName delayReference,
            TSqlToSnowContext ctx)
        {
            var colonAwareMatch = CreateFunction(
                "REGEXP_LIKE",
                CreateTrimmedDelayReference(delayReference, ctx),
                Sql.LiteralExpr(ColonMillisecondsPattern));
            var colonAwareDelay = Concatenate(
                CreatePaddedDelayPart(delayReference, 1, 2, ctx),
                Sql.LiteralExpr(":"),
                CreatePaddedDelayPart(delayReference, 2, 2, ctx),
                Sql.LiteralExpr(":"),
                CreatePaddedDelayPart(delayReference, 3, 2, ctx),
                Sql.LiteralExpr("."),
                CreatePaddedDelayPart(delayReference, 4, 3, ctx));
            var clockTimeMatch = CreateFunction(
                "REGEXP_LIKE",
                CreateTrimmedDelayReference(delayReference, ctx),
                Sql.LiteralExpr(ClockTimePattern));
            var invalidDelay = CreateFunction(
                "IFF",
                clockTimeMatch,
                CreateTrimmedDelayReference(delayReference, ctx),
                Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null)));
            return CreateFunction(
                "IFF",
                colonAwareMatch,
                colonAwareDelay,
                invalidDelay);
        }

        private static SqlExpr CreateTrimmedDelayReference(
            SqlHostParameterName delayReference,
            TSqlToSnowContext ctx)
        {
            // Each call copies the reference, so every place in the generated expression gets its
            // own node.
            return CreateFunction(
                "TRIM",
                delayReference.Copy(
                    trackerTokenSource: ctx));
        }

        private static SqlExpr CreatePaddedDelayPart(
            SqlHostParameterName delayReference,
            int part,
            int width,
            TSqlToSnowContext ctx)
        {
            // SPLIT_PART indexes from 1. Each part is left-padded with zeros to the given width,
            // so '7' with width 2 becomes '07'.
            var split = CreateFunction(
                "SPLIT_PART",
                CreateTrimmedDelayReference(delayReference, ctx),
                Sql.LiteralExpr(":"),
                Sql.LiteralExpr(part));
            return CreateFunction(
                "LPAD",
                split,
                Sql.LiteralExpr(width),
                Sql.LiteralExpr("0"));
        }

        /// <summary>
        /// Left fold into nested concatenations: a, b, c gives (a || b) || c. At least one
        /// expression is required, because index 0 is read unconditionally.
        /// </summary>
        private static SqlExpr Concatenate(params SqlExpr[] expressions)
        {
            var expression = expressions[0];
            for (var i = 1; i < expressions.Length; i++)
            {
                expression = Sql.Concatenation(
                    expression,
                    expressions[i]);
            }

            return expression;
        }

        private static SqlFunctionExpr CreateFunction(
            string name,
            params SqlExpr[] expressions)
        {
            // Each expression is wrapped as one positional argument, keeping the given order.
            var arguments = new List<SqlArgumentBase>(
                expressions.Length);
            foreach (var expression in expressions)
            {
                arguments.Add(Sql.Argument(expression));
            }

            return Sql.FunctionExpr(
                Sql.SingleNameExpr(name),
                Sql.ArgumentList(arguments));
        }

        private static SqlExpr CreateIsNotNullCondition(
            SqlHostParameterName delayReference,
            TSqlToSnowContext ctx)
        {
            // Builds "reference IS NOT NULL" on a fresh copy, so each generated IF condition owns
            // its own reference node.
            return Sql.NullPredicate(
                delayReference.Copy(
                    trackerTokenSource: ctx),
                Sql.NullPredicateIsNotNull(
                    Sql.NotKeyword()));
        }

        private ISqlStatement CreateIntegerVariableWait(
            SqlHostParameterName delayReference,
            TSqlToSnowContext ctx)
        {
            // A proven non-negative integer is passed unchanged as seconds. Only the null check
            // guards it, with no issue added.
            var waitCall = CreateSystemWaitCall(
                delayReference.Copy(
                    trackerTokenSource: ctx),
                ctx.ItemInstance);
            return Sf.IfStatement(
                CreateIsNotNullCondition(delayReference, ctx),
                [Sf.Stat(waitCall, semicolon: true)]);
        }

        /// <summary>
        /// Returns the original statement itself with a MissingDetails issue placed before it.
        /// Nothing is rewritten on this path.
        /// </summary>
        private ISqlStatement CreateMarkedFallback(
            TSqlWaitFor unsupportedNode,
            TSqlToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(
                unsupportedNode,
                ctx,
                IssueName.MissingDetails,
                CommentPos.Before,
                nameof(TSqlWaitFor));

            return unsupportedNode;
        }

        private ISqlStatement CreateSecondsWaitOrFallback(
            SqlExpr expression,
            TSqlToSnowContext ctx)
        {
            // Only a host parameter whose declared or resolved type is a small integer qualifies.
            // Anything else becomes an unsupported-expression call.
            if (expression is not SqlHostParameterName delayReference ||
                !IsSecondsOperand(ctx))
            {
                return CreateMarkedFallback(expression, ctx);
            }

            // Guards against negative values, because a negative integer delay is not passed to
            // SYSTEM$WAIT.
            var isNonNegative = Sql.GtEq(
                delayReference.Copy(trackerTokenSource: ctx),
                Sql.LiteralExpr(0));
            var waitCall = CreateSystemWaitCall(delayReference, ctx.ItemInstance);
            var condition = Sql.And(
                CreateIsNotNullCondition(delayReference, ctx),
                isNonNegative);
            // The guarded wait is emitted together with a unit-value issue naming the printed
            // delay expression.
            var fallback = Sf.IfStatement(condition, [Sf.Stat(waitCall, semicolon: true)]);
            var prettyPrintedExpression = expression.PrettyPrint();
            EwiProcessor.AddEwiDecoration(
                fallback,
                ctx,
                IssueName.TSqlWaitForUnitValue,
                CommentPos.Before,
                prettyPrintedExpression);
            return fallback;
        }

        private static bool IsSecondsOperand(TSqlToSnowContext ctx)
        {
            // Decides from the original node: it needs an @-name delay and the batch declaration
            // map attached as a decoration.
            if (ctx.OriginalNode is not TSqlWaitFor waitFor ||
                waitFor.Item is not TSqlWaitForTimeOrDelay waitForDelay ||
                waitForDelay.Expression is not SqlExprName delayReference ||
                TSqlDecorations.GetWaitForBatchDeclarations(
                    waitFor,
                    ctx.ItemInstance) is not { } declarations)
            {
                return false;
            }

            // Leading '@' and ':' are stripped before the lookup, so '@d' and ':d' both find the
            // declaration keyed 'd'.
            if (declarations.TryGetValue(
                delayReference.GetName(
                        NameFormat.Original)
                    .TrimStart('@', ':'),
                out var declaration))
            {
                // The declaration must carry an explicit data type attribute, and that type must
                // be int, smallint or tinyint.
                return declaration.DataType is {
                        HasValue: true,
                        Value: SqlDataTypeAttribute dataType
                    } && dataType.DataType is not null &&
                    IsWaitForDelayIntegerType(
                        dataType.DataType.Value);
            }

            // With no batch declaration, the type solver is consulted only inside CREATE
            // PROCEDURE. Its integer result decides the outcome.
            return ctx.GetParents().HasOfType<SqlCreateProcedure>(ctx) &&
                IsWaitForDelayIntegerType(ctx.TypeSolver.GetType(
                        delayReference,
                        key => ctx.SymbolResolver.GetSymbol(key),
                        null,
                        true)?
                    .Value);
        }

        /// <summary>
        /// Keeps the original expression as the single SYSTEM$WAIT argument and adds an
        /// unsupported-expression issue naming it.
        /// </summary>
        private ISqlStatement CreateMarkedFallback(
            SqlExpr expression,
            TSqlToSnowContext ctx)
        {
            var unsupportedDelay = CreateSystemWaitCall(expression, ctx.ItemInstance);
            var prettyPrintedExpression = expression.PrettyPrint();
            EwiProcessor.AddEwiDecoration(
                unsupportedDelay,
                ctx,
                IssueName.TSqlWaitForUnsupportedExpression,
                CommentPos.Before,
                prettyPrintedExpression);
            return unsupportedDelay;
        }

        /// <summary>
        /// Builds CALL SYSTEM$WAIT(delay) or SYSTEM$WAIT(delay, 'MILLISECONDS'). Every call is
        /// marked as conversion-synthesised against the given decorable instance.
        /// </summary>
        private static SqlCall CreateSystemWaitCall(
            SqlExpr delay,
            IDecorable instance,
            bool includeMillisecondsUnit = false)
        {
            var waitArguments = new List<SqlArgumentBase>
            {
                Sql.Argument(delay)
            };
            if (includeMillisecondsUnit)
            {
                waitArguments.Add(Sql.Argument(Sql.LiteralExpr(MillisecondsTimeUnit)));
            }

            var waitName = Sql.RoutineInvocation(
                Sql.SimpleName("SYSTEM$WAIT"),
                Sql.ArgumentList(waitArguments));
            var unsupportedDelay = Sql.Call(waitName);
            unsupportedDelay.MarkAsConversionSynthesisedCall(instance);
            return unsupportedDelay;
        }
    }
}
