/*
 * Records every CURRVAL/NEXTVAL expression under a PL/SQL scope into an
 * OraSequenceCurrvalScopeUsage stored as a decoration on that scope; the usage is created at the
 * first occurrence. This happens only when migrating to Snowflake Scripting. Each record holds the
 * statement-index path from the scope down to the expression. For a NEXTVAL it also holds the
 * enclosing statement, but only in the INSERT ... VALUES pattern that ComputeOccurrence detects.
 * OraSequenceCurrvalScopeFinalizer later reads these records.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using Miberia.Ora.Sql.Ast;

using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraSequenceCurrvalUsagePreProcess
        : BaseSearchAstDelegate<OraSeqCurrvalNextvalExpr, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => (PriorityLevel) (-10);

        protected override void Visit(
            OraSeqCurrvalNextvalExpr node,
            OraPreprocessContext ctx)
        {
            if (!ctx.ShouldMigrateToSnowScript)
            {
                return;
            }

            var scope = ResolveScope(ctx);

            if (scope == null)
            {
                return;
            }

            var isNextval = node.Keyword.Kind.Equals((Miberia.Ora.Sql.Ast.Keyword)CurrValNextVal.Nextval);
            var (occurrencePath, insideStatement, isStatementConditional) =
                ComputeOccurrence(node, scope, ctx);
            var usage = OraDecorations.GetSequenceCurrvalUsage(scope, ctx.ItemInstance);

            if (usage == null)
            {
                usage = new OraSequenceCurrvalScopeUsage();
                OraDecorations.SetSequenceCurrvalUsage(scope, ctx.ItemInstance, usage);
            }

            // A NEXTVAL outside the detected INSERT pattern gets a null statement, which makes the
            // finalizer skip its whole sequence.
            usage.Record(
                node,
                isNextval,
                occurrencePath,
                isNextval && isStatementConditional
                    ? insideStatement
                    : null);
        }

        /// <summary>
        /// Parents are walked innermost first. The nearest procedure declare-section body wins even
        /// over nearer blocks. Without one, fallback ends as the last, and so outermost, PL/SQL
        /// block seen; it is null when there is neither.
        /// </summary>
        private static ICompound ResolveScope(OraPreprocessContext ctx)
        {
            OraPlSqlBlock fallback = null;

            foreach (var parent in ctx.GetParents())
            {
                if (parent is OraPlProcedureDeclareSectionBody plScope)
                {
                    return plScope;
                }

                if (parent is OraPlSqlBlock block)
                {
                    fallback = block;
                }
            }

            return fallback;
        }

        /// <summary>
        /// Walks up from the expression to the scope, keeping child as the node one level below
        /// parent. Each parent that holds child in a statement list adds a (parent, index) pair.
        /// For example, an expression in statement 0 of an IF, where the IF is statement 2 of the
        /// body, yields [(body,2),(if,0)] after the reverse. insideStatement is the first child
        /// found directly in an OraPlBody.
        /// </summary>
        private static (
            IReadOnlyList<(ICompound Parent, int Index)> OccurrencePath,
            ICompound InsideStatement,
            bool IsStatementConditional) ComputeOccurrence(
            OraSeqCurrvalNextvalExpr node,
            ICompound scope,
            OraPreprocessContext ctx)
        {
            var path = new List<(ICompound Parent, int Index)>();
            ICompound insideStatement = null;
            SqlInsertValuesConstructor newlyInsertedValuesConstructor = null;
            SqlInsertStatement valuesConstructorInsertStatement = null;
            SqlBaseIf newlyInsertedIf = null;

            ICompound child = node;

            foreach (var parent in ctx.GetParents())
            {
                // The pattern is detected in three steps, each needing the one before. First, the
                // expression is directly one of a VALUES constructor's values. Second, an INSERT's
                // body is that constructor. Third, a statically true IF has that INSERT as its
                // first statement.
                if (parent is SqlInsertValuesConstructor insertValuesConstructor
                    && insertValuesConstructor.TableValueConstructor.Any(value => value == node))
                {
                    newlyInsertedValuesConstructor = insertValuesConstructor;
                }

                if (newlyInsertedValuesConstructor is not null
                    && parent is SqlInsertStatement insertStatement
                    && insertStatement.Body is SqlInsertIntoBody insertIntoBody
                    && insertIntoBody.InsertBody is
                        { HasValue: true, Value: var insertBody }
                    && insertBody == newlyInsertedValuesConstructor)
                {
                    valuesConstructorInsertStatement = insertStatement;
                }

                if (valuesConstructorInsertStatement is not null
                    && parent is SqlBaseIf newIf
                    && IsStaticallyTrue(newIf.ConditionalExpression)
                    && newIf.Statements.FirstOrDefault() is { } firstStatement
                    && Wraps(firstStatement, valuesConstructorInsertStatement))
                {
                    newlyInsertedIf = newIf;
                }

                if (TryGetStatementIndex(parent, child, out var index))
                {
                    path.Add((parent, index));

                    if (parent is OraPlBody && insideStatement == null)
                    {
                        insideStatement = child;
                    }
                }

                if (parent == scope)
                {
                    break;
                }

                child = parent;
            }

            path.Reverse();

            return (
                path,
                insideStatement,
                valuesConstructorInsertStatement != null
                && (Wraps(insideStatement, valuesConstructorInsertStatement)
                    || (newlyInsertedIf != null
                        && Wraps(insideStatement, newlyInsertedIf))));
        }

        /// <summary>
        /// This accepts only an equality of two signed numeric literals that compare equal, such as
        /// 1 = 1. Both 1 = 2 and any other condition give false.
        /// </summary>
        private static bool IsStaticallyTrue(SqlExpr expression)
        {
            if (CommonUtils.GetSingleInnerExpr(expression) is not SqlEql comparison)
            {
                return false;
            }

            var left = CommonUtils.GetSingleInnerExpr(comparison.Left)
                as SqlSignedNumericLiteral;
            var right = CommonUtils.GetSingleInnerExpr(comparison.Right)
                as SqlSignedNumericLiteral;

            return left != null && right != null && left.SEquals(right);
        }

        /// <summary>
        /// A statement in a body may appear bare or wrapped in an OraStat, so both forms count.
        /// </summary>
        private static bool Wraps(ICompound candidate, ICompound statement)
        {
            return ReferenceEquals(candidate, statement)
                   || (candidate is OraStat oraStatement && oraStatement.Stat == statement);
        }

        /// <summary>
        /// The position is found by reference in the container's statement list. If the container
        /// has no statement list, or child is not one of its statements (for example, an IF
        /// condition), the result is false with index -1 and that level adds nothing to the path.
        /// </summary>
        private static bool TryGetStatementIndex(
            ICompound container,
            ICompound child,
            out int index)
        {
            var statements = container switch
            {
                OraPlBody body => body.Stats,
                SqlBaseIf baseIf => baseIf.Statements,
                SqlElseIf elseIf => elseIf.Statements,
                SqlElse elseBody => elseBody.Statements,
                SqlBaseLoopBody loopBody => loopBody.Statements,
                _ => null,
            };

            index = -1;

            if (statements == null)
            {
                return false;
            }

            var currentIndex = 0;

            foreach (var statement in statements)
            {
                if (ReferenceEquals(statement, child))
                {
                    index = currentIndex;
                    return true;
                }

                currentIndex++;
            }

            return false;
        }
    }
}
