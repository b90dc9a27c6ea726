/*
 * Builds a WITH SERDEPROPERTIES part from the ANSI WITH keyword, the dialect SERDEPROPERTIES
 * keyword and a parenthesized expression; RowFormatSerde and StoredByBody take the result as
 * optional parts.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvWithSerdeProperties WithSerdeProperties(SqlParenthesizedExpr? properties = null, Comments comments = default)
        {
            SqlKeyword withTableWith = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments);
            HvKeyword serdepropertiesHiveKeyword = Instance.Keyword(Ast.Keyword.Serdeproperties, comments);
            SqlParenthesizedExpr propertiesSqlFieldsOptions = properties;
            // A null properties argument is replaced with
            // SqlEmit.Instance.ParenthesizedExpr(null), so the node always holds a parenthesized
            // part. Both keywords receive the same comments.
            if (properties == null)
            {
                propertiesSqlFieldsOptions = SqlEmit.Instance.ParenthesizedExpr(null);
            }
            return CreateWithSerdeProperties(withTableWith, serdepropertiesHiveKeyword, propertiesSqlFieldsOptions);
        }
        [ExcludeFromCodeCoverage]
        internal HvWithSerdeProperties CreateWithSerdeProperties(SqlKeyword with, HvKeyword serdeproperties, SqlParenthesizedExpr properties)
        {
            return new HvWithSerdeProperties(with, serdeproperties, properties);
        }
    }
}
