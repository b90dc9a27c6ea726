/*
 * Rewrites a COLLATE expression by classifying its collation name: a binary collation with no
 * insensitivity and one with no Snowflake equivalent are both removed, leaving the bare operand
 * with an issue note, while a mapped collation is replaced by its Snowflake specification.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraExprCollateReplacer : OraSingleReplaceAstDelegate<SqlExprCollate, SqlExpr, OraToSnowContext>
    {
        protected override SqlExpr NewNode(SqlExprCollate node, OraToSnowContext ctx)
        {
            var collationName = node.Collate.CollationName.GetName();

            switch (OraCollationMapper.Classify(collationName, out var specification))
            {
                case OraCollationKind.Strip:
                    // The binary collation is dropped and the removal is noted on the expression.
                    EwiProcessor.AddEwiDecoration(node.Value, ctx, IssueName.CollateClauseRemoved);
                    return node.Value;

                case OraCollationKind.Mapped:
                    return EmitSpecification(node, specification, ctx);

                // Reached only for the Unsupported kind, such as BINARY_CI or a name with no known
                // locale.
                default:
                    // No Snowflake equivalent: the clause is dropped and reported with its name.
                    EwiProcessor.AddEwiDecoration(node.Value, ctx, IssueName.CollationNotSupported,
                        CommentPos.After, collationName);
                    return node.Value;
            }
        }

        private SqlExpr EmitSpecification(SqlExprCollate node, string specification, OraToSnowContext ctx)
        {
            // The specification is wrapped in single quotes, so a mapped collation is emitted as,
            // for example, COLLATE 'es-ci-ai'.
            var replacement = node.Copy(
                collate: SqlEmit.Instance.Collate(SqlEmit.Instance.SimpleName("'" + specification + "'")),
                trackerTokenSource: ctx);

            // Both 'es-ci' and 'es-ci-ai' match, because an _AI suffix also sets the case flag.
            if (specification.Contains("ci", System.StringComparison.Ordinal))
            {
                EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.CaseInsensitiveCollation);
            }

            return replacement;
        }
    }
}
