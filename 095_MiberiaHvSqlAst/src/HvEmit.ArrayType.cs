/*
 * Builds an ARRAY type node from the ANSI ARRAY keyword followed by an HvDataTypeArray of element
 * types.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvArrayType ArrayType(HvDataTypeArray ?dataTypeArray = null, Comments comments = default)
        {
            SqlKeyword arrayKeywordSqlArrayType = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Array, comments);
            HvDataTypeArray dataTypeArraySqlArrayType = dataTypeArray;
            // With no dataTypeArray the node gets DataTypeArray() rather than null; that default
            // holds an empty type list between the Ltype and Rtype punctuators.
            if (dataTypeArray == null)
            {
                dataTypeArraySqlArrayType = Instance.DataTypeArray();
            }
            return CreateArrayType(arrayKeywordSqlArrayType, dataTypeArraySqlArrayType);
        }
        
        [ExcludeFromCodeCoverage]
        internal HvArrayType CreateArrayType(SqlKeyword array, HvDataTypeArray dataTypeArray)
        {
            return new HvArrayType(array, dataTypeArray);
        }
    }
}
