/*
 * Replaces a simple data type whose alias text is XML, in any letter case, with a Snowflake
 * VARIANT type. It then attaches an issue that names both the old and the new type. The two
 * constants supply those names to the decoration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlSimpleDataType, Miberia.AnsiSql.AST.SqlDataType, Miberia.Snow.Db2ToSnow.Db2ToSnowContext>;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2XmlTypeReplacer : SingleReplaceAstDelegate<SqlSimpleDataType, SqlDataType, Db2ToSnowContext>
    {
        private const string XmlType = "XMLTYPE";
        private const string Variant = "VARIANT";
        protected override bool IsApplicable(SqlSimpleDataType node, Db2ToSnowContext context)
        {
            // Case-insensitive comparison on the alias text.
            return string.Equals(node.TypeAlias.Text, "XML", System.StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlDataType NewNode(SqlSimpleDataType node, Db2ToSnowContext ctx)
        {
            // A new VARIANT node is created. Nothing of the original XML type node is kept.
            SqlVariantType variantNode = Sql.VariantType();
            // The issue goes on the new node, positioned with CommentPos.Rigth, and takes XMLTYPE
            // and VARIANT as its arguments.
            EwiProcessor.AddEwiDecoration(variantNode, ctx, IssueName.SINTAX_ERROR_XMLSMDT_148, CommentPos.Rigth, XmlType, Variant, string.Empty);
            return variantNode;           
        }
    }
}
