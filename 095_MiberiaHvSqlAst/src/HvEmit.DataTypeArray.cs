/*
 * Builds a type list enclosed by Ltype and Rtype punctuators from SqlEmit. ArrayType, MapType and
 * UniontypeType use DataTypeArray() as their default element list.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDataTypeArray DataTypeArray(Sequence<SqlDataType, SqlComma>? types = null, Comments comments = default)
        {
            // A null types argument becomes an empty sequence, so the default node holds only the
            // two enclosing punctuators, each carrying the same comments.
            return CreateDataTypeArray
            (
                ltype: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Ltype, comments),
                types: types is null ? Sequence<SqlDataType, SqlComma>.Empty : types,
                rtype: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rtype, comments)
            );
        }
        
        [ExcludeFromCodeCoverage]
        internal HvDataTypeArray CreateDataTypeArray(SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> types, SqlPunctuator rtype)
        {
            return new HvDataTypeArray(ltype, types, rtype);
        }
    }
}
