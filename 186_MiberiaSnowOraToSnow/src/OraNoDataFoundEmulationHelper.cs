using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Builds the Snowflake pieces that reproduce Oracle's NO_DATA_FOUND behaviour: one exception
    /// declaration per decorated unit and an ACTIVITY_COUNT check after each guarded query.
    /// </summary>
    public static class OraNoDataFoundEmulationHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly OraEmit Ora = OraEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// The name, code and message are shared with the source rules, which match handlers and
        /// declarations against ExceptionName by exact, case-sensitive comparison.
        /// </summary>
        public const string ExceptionName = "NO_DATA_FOUND";
        public const int ExceptionCode = -20403;
        public const string ExceptionMessage = "ORA-01403: no data found";

        /// <summary>
        /// Returns a single Snowflake <c>DECLARE</c> item declaring
        /// the <see cref="ExceptionName"/> exception, or an empty list when the
        /// unit is not decorated to need the declaration.
        /// </summary>
        public static List<SqlDeclarationItemWithSemiColon> BuildDeclarationItems(
            Zenletia.Common.AST.ICompound unit, Zenletia.Common.AST.IDecorable instance)
        {
            // Without the decoration nothing is declared, so a RAISE from BuildRowCheck would
            // refer to an undeclared exception.
            if (!OraDecorations.GetNoDataFoundDeclaration(unit, instance))
            {
                return new List<SqlDeclarationItemWithSemiColon>();
            }
            SfExceptionDeclaration declaration = Sf.ExceptionDeclaration(
                Sql.SimpleName(Sql.Ident(ExceptionName)),
                Sf.ExceptionData(ExceptionCode, ExceptionMessage));
            return new List<SqlDeclarationItemWithSemiColon> {
                Sql.DeclarationItemWithSemiColon(declaration)
            };
        }

        /// <summary>
        /// Emits the compiled form of
        /// <c>IF ACTIVITY_COUNT = 0 THEN RAISE NO_DATA_FOUND; END IF;</c> to be
        /// placed directly after the first converted statement of a guarded region.
        /// </summary>
        public static OraStat BuildRowCheck()
        {
            // Raises by name, so it relies on BuildDeclarationItems having declared ExceptionName
            // in an enclosing scope.
            SqlRaise raise = Sql.Raise(new ISqlRaiseOption[] {
                Sql.SingleNameExpr(Sql.Ident(ExceptionName))
            });
            // ACTIVITY_COUNT reflects the statement that ran just before, which is why the check
            // has to follow the query with nothing in between.
            SqlEql condition = Sql.Eql(Sql.SingleNameExpr(Sql.Ident("ACTIVITY_COUNT")), Sql.LiteralExpr(0));
            SfIfStatement ifStatement = Sf.IfStatement(condition, new SqlStat[] {
                Sf.Stat(raise)
            });
            return Ora.Stat(ifStatement);
        }

        /// <summary>
        /// When the original statement is decorated for the row check and the first
        /// converted statement is an executable data-insertion query with an INTO clause,
        /// the row check is placed right after it. When the exception name is shadowed
        /// instead, that statement gets an EWI.
        /// </summary>
        public static OraStat[] ApplyEmulation(OraStat[] nodes, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
        {
            // Without an original statement there are no decorations to read, so the nodes pass
            // through unchanged.
            if (ctx.OriginalNode is not OraStat original)
            {
                return nodes;
            }

            bool rowCheck = OraDecorations.GetNoDataFoundRowCheck(original, ctx.ItemInstance);
            // Only an executable first statement that stores values through INTO can raise no data
            // found; every other shape is returned untouched.
            if (!(rowCheck || OraDecorations.GetNoDataFoundShadowed(original, ctx.ItemInstance)) ||
                nodes.Length == 0 ||
                nodes[0].Stat is not ISqlDataInsertionQuery insertion ||
                !insertion.TryGetIntoClause(out _) ||
                EmptyBranchGuard.IsNonExecutable(nodes[0], ctx.ItemInstance))
            {
                return nodes;
            }

            if (rowCheck)
            {
                // The check goes at index 1; for three nodes [q, a, b] the result is [q, check, a,
                // b].
                return [nodes[0], BuildRowCheck(), .. nodes[1..]];
            }

            // A shadowed name means a local NO_DATA_FOUND would capture the raise, so the
            // statement is flagged and left unchanged.
            ewiProcessor.AddEwiDecoration(
                nodes[0],
                ctx,
                IssueName.NoDataFoundEmulationShadowed,
                CommentPos.Before);
            return nodes;
        }
    }
}
