/*
 * Decides when an identifier under a single-name, simple-name or member-access node must be
 * rewritten because of special characters, and rebuilds it through the supplied
 * IdentifierConverter. IsApplicable performs the check. ReplaceNode first counts the case for
 * assessment when any ancestor is a CREATE TABLE or an Oracle ALTER TABLE. It then emits a new
 * identifier of the same single-line or multi-line kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public static class IdentWithSpecialCharactersHelper
    {
        readonly static SqlEmit Sql = SqlEmit.Instance;

        public static bool IsApplicable(SqlIdent node, OraToSnowContext context)
        {
            var parent = context.Parent;
            if (parent is SqlSingleNameExpr || parent is SqlSimpleName || parent is SqlMemberAccessExpr)
            {
                // Only leading and trailing double quotes are trimmed before the alphanumeric
                // test, while the invalid-character test sees the raw text with its quotes.
                return (
                    !CommonUtils.ContainsOnlyAlphaNumericCharacters(node.Text.Trim('\"'))
                    && !CommonUtils.ContainsInvalidCharacters(node.Text));
            }

            return false;
        }

        static void UpdatePreConversionStorage(OraToSnowContext ctx, IAssessmentSourceCalculator sourceCalculator)
        {
            var parents = ctx.GetParents();
            if (parents.Any(ctx, (context, p) => p is SqlCreateTable || p is Miberia.Ora.Sql.Ast.OraAlterTableStatement))
            {
                sourceCalculator.Add("IdentifierRequiresDoubleQuotesInTables", 1, false);
            }
        }

        public static SqlIdent ReplaceNode(SqlIdent node, OraToSnowContext ctx, IAssessmentSourceCalculator sourceCalculator, IdentifierConverter identifierConverter, out bool replacedInvalidCharacters)
        {
            UpdatePreConversionStorage(ctx, sourceCalculator);
            if (node is SqlIdentMultipleLines)
            {
                return Sql.IdentMultipleLines(identifierConverter.TransformIdentifierName(node.Text, out replacedInvalidCharacters));
            }
            else
            {
                return Sql.Ident(identifierConverter.TransformIdentifierName(node.Text, out replacedInvalidCharacters));
            }
        }
    }
}
