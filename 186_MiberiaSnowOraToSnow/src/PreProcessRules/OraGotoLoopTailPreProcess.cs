using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Marks simple statement-position <c>GOTO</c>s whose label is the final null statement of the
    /// innermost enclosing loop. Jumping to that label is the same transfer as <c>CONTINUE</c> in that
    /// loop, so such a GOTO can be emitted as <c>continue;</c>. Every other GOTO keeps its existing path.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraGotoLoopTailPreProcess : BaseSearchAstDelegate<SqlGoto, OraPreprocessContext>
    {
        protected override void Visit(SqlGoto node, OraPreprocessContext ctx)
        {
            // Only SnowScript output can use continue, so other targets keep the GOTO.
            if (!ctx.ShouldMigrateToSnowScript || node.Label == null)
            {
                return;
            }

            var labelName = node.Label.GetName(NameFormat.Original);
            var innermostLoop = FindInnermostLoopBody(node, ctx);
            if (innermostLoop == null || !EndsWithNullLabeled(innermostLoop, labelName))
            {
                return;
            }

            // Only rewrite a GOTO whose label occurs exactly once in the loop.
            if (CountLabeledStatements(innermostLoop, labelName) != 1)
            {
                return;
            }

            OraDecorations.SetGotoLoopTailContinue(node, ctx.ItemInstance);
        }

        private static SqlBaseLoopBody FindInnermostLoopBody(SqlGoto node, OraPreprocessContext ctx)
        {
            var parents = ctx.GetParents();
            // The first loop found on the way out is the innermost one. Any parent that is not a
            // branch or block, such as an expression or a CASE, ends the search with no match.
            for (var i = 0; i < parents.Count; i++)
            {
                var parent = parents[i];
                if (ReferenceEquals(parent, node))
                {
                    continue;
                }

                switch (parent)
                {
                    case OraPlForLoopStatement oraFor:
                        return oraFor.BasicLoop;
                    case SqlWhile sqlWhile:
                        return sqlWhile.Body;
                    case SqlLoop sqlLoop:
                        return sqlLoop.Body;
                    // Paths through branches and nested blocks keep the ancestor search going.
                    case SqlBaseLoopBody:
                    case OraStat:
                    case OraLabeledStat:
                    case SqlBaseIf:
                    case SqlElseIf:
                    case SqlElse:
                    case OraPlSqlBlock:
                    case OraPlBody:
                    case SqlExceptionHandlerSection:
                    case SqlExceptionHandler:
                        continue;
                    default:
                        return null;
                }
            }

            return null;
        }

        /// <summary>True when, after trailing null statements, the loop ends with a labeled null statement carrying the label.</summary>
        private static bool EndsWithNullLabeled(SqlBaseLoopBody loopBody, string labelName)
        {
            var statements = loopBody.Statements;
            // Walks backward over trailing null statements. A labeled all-null statement with
            // another label is skipped too, so the target label may sit before other empty labeled
            // tails.
            for (var i = statements.Count - 1; i >= 0; i--)
            {
                var statement = Unwrap(statements[i]);
                if (statement is OraLabeledStat { Statement: var nested } labeled
                    && nested.All(IsNullStatement))
                {
                    if (HasLabel(labeled, labelName))
                    {
                        return true;
                    }

                    continue;
                }

                if (!IsNullStatement(statement))
                {
                    return false;
                }
            }

            return false;
        }

        private static int CountLabeledStatements(SqlBaseLoopBody loopBody, string labelName)
        {
            return loopBody.Descendants(false)
                .OfType<OraLabeledStat>()
                .Count(labeled => HasLabel(labeled, labelName));
        }

        private static bool HasLabel(OraLabeledStat labeled, string labelName)
        {
            // Labels are compared case-insensitively.
            return labeled.Labels.Any(label => labelName.Equals(label.LabelName.GetName(NameFormat.Original), StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsNullStatement(ISqlStatement statement)
        {
            return Unwrap(statement) is SqlNullStatement;
        }

        private static ISqlStatement Unwrap(ISqlStatement statement)
        {
            return statement is OraStat oraStatement ? oraStatement.Stat : statement;
        }
    }
}
