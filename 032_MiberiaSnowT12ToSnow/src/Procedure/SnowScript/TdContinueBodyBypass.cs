using System.Collections.Generic;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript
{
    /// <summary>
    /// Builds the local-flag migration for CONTINUE handlers that cannot be
    /// converted as normal SnowScript handlers.
    /// </summary>
    public static class TdContinueBodyBypass
    {
        /// <summary>
        /// The flag is a local of the generated procedure, so its name can collide with the
        /// procedure's own identifiers. Reserve picks a free variant.
        /// </summary>
        private const string FlagName = "continue_handler_raised";

        private static SqlEmit Sql => SqlEmit.Instance;

        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Chooses a local-flag name that does not collide with declarations
        /// or procedure parameters.
        /// </summary>
        public static string Reserve(ToSnowContext ctx)
        {
            // Null means no flag is used: either the context cannot track declarations, or the
            // procedure is not migrated to SnowScript.
            if (ctx is not T12ToSnowReplacerContext replacerContext
                || !ctx.ShouldMigrateToSnowScript)
            {
                return null;
            }

            var tracker = replacerContext.ProcedureDeclarationItemTracker;
            string candidate = FlagName;
            int suffix = 1;
            // Suffixes start at 2, so the names tried run continue_handler_raised,
            // continue_handler_raised_2, continue_handler_raised_3, and so on. The loop ends at
            // the first name that is neither a declaration nor a parameter.
            while (tracker.HasDeclarationNamed(candidate)
                || replacerContext.ProcedureParameterNames.Contains(candidate))
            {
                suffix++;
                // InvariantCulture keeps the digits plain regardless of the machine's culture
                // settings.
                candidate = FlagName + "_" + suffix.ToString(CultureInfo.InvariantCulture);
            }

            return candidate;
        }

        /// <summary>
        /// Declares the BOOLEAN flag in the outermost block.
        /// </summary>
        public static bool Declare(ToSnowContext ctx, string flag)
        {
            if (ctx is not T12ToSnowReplacerContext replacerContext)
            {
                return false;
            }

            // The declared default is FALSE, so guards see a cleared flag until a CONTINUE body
            // sets it.
            List<SqlName> names = new() { Sql.SimpleName(flag) };
            SqlLocalVariableDeclare declaration = Sql.LocalVariableDeclare(
                Sql.NameList(names),
                Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(
                    SqlTypeAlias.BOOLEAN))),
                Sql.LocalVariableAssignExpression(
                    Sql.AssignDefault(),
                    BooleanLiteral(false)));

            // The caller gets the result of AddOutermostDeclarationItem, so a declaration that was
            // not added is reported and not assumed.
            return replacerContext.AddOutermostDeclarationItem(declaration);
        }

        /// <summary>
        /// Brackets the CONTINUE body with assignments setting and clearing
        /// the flag.
        /// </summary>
        public static Sequence<ISqlStatement> AroundContinueBody(
            string flag,
            Sequence<ISqlStatement> body)
        {
            // The flag is set before the body runs and cleared after it. A guard therefore sees
            // TRUE only after a CONTINUE body has started and has not reached its final clear.
            List<ISqlStatement> statements = new() { Assign(flag, true) };
            // A null body still yields the set and clear pair, so the flag goes up and straight
            // back down.
            if (body is not null)
            {
                statements.AddRange(body);
            }

            statements.Add(Assign(flag, false));
            return Sequence.Create(statements);
        }

        /// <summary>
        /// Builds the IF &lt;flag&gt; THEN guard for the following statement.
        /// </summary>
        public static ISqlStatement ExitGuard(string flag)
        {
            // There is no ELSE and no ELSEIF. When the flag is false the guard does nothing and
            // the following statement runs.
            Sequence<ISqlStatement> thenBody =
                Sequence.Create(ClearAndReRaise(flag));
            SfIfStatement guard = Sf.IfStatement(
                Sql.SingleNameExpr(Sql.Ident(flag)),
                thenBody,
                Sequence.Create(new List<SqlElseIf>()));
            return Sf.Stat(guard, semicolon: true);
        }

        /// <summary>
        /// Builds the THEN arm that clears the flag, then re-raises.
        /// </summary>
        public static List<ISqlStatement> ClearAndReRaise(string flag)
        {
            // The flag is cleared before RAISE, so after the error is re-raised an outer guard
            // does not see the flag still set.
            return new List<ISqlStatement>
            {
                Assign(flag, false),
                Sf.Stat(Sql.Raise(), semicolon: true)
            };
        }

        private static ISqlStatement Assign(string flag, bool value)
        {
            return Sf.Stat(
                Sf.AssignStat(Sql.SimpleName(flag), BooleanLiteral(value)),
                semicolon: true);
        }

        private static SqlLiteralExpr BooleanLiteral(bool value)
        {
            // The literal is emitted as the keyword text TRUE or FALSE, not as a quoted string.
            string text = value ? "TRUE" : "FALSE";
            return Sql.LiteralExpr(Sql.Literal(
                text,
                LiteralKind.Boolean));
        }
    }
}
