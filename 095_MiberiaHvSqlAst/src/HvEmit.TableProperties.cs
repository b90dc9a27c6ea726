/*
 * Builds a TBLPROPERTIES clause with parentheses around a comma-separated list of DDL options;
 * SetTableProperties and ViewTableProperties use TableProperties() as their default. TBLPROPERTIES
 * is a dialect keyword and the parentheses come from SqlEmit, all with the same comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvTableProperties TableProperties(Sequence<ISqlDdlOption, SqlComma>? arguments = null, Comments comments = default)
        {
            // The parentheses are always created, and a null arguments list becomes an empty
            // sequence, so the default holds TBLPROPERTIES followed by an empty pair of
            // parentheses.
            return CreateTableProperties
            (
                tblProperties: Instance.Keyword(Ast.Keyword.TblProperties, comments),
                lpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                arguments: arguments is null ? Sequence<ISqlDdlOption, SqlComma>.Empty : arguments,
                rpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal HvTableProperties CreateTableProperties(HvKeyword tblProperties, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> arguments, SqlPunctuator rpar)
        {
            return new HvTableProperties
            (
                tblProperties: tblProperties,
                lpar: lpar,
                arguments: arguments,
                rpar: rpar
            );
        }
    }
}
