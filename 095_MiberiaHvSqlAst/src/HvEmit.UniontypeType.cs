/*
 * Builds a UNIONTYPE type node from the dialect UNIONTYPE keyword and a list of member types made
 * by DataTypeArray. Unlike in ArrayType and MapType, the keyword here comes from Instance.Keyword.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvUniontypeType UniontypeType(HvDataTypeArray ?dataTypeArray = null, Comments comments = default)
        {
            HvKeyword uniontypeKeywordHvUniontypeType = Instance.Keyword(Ast.Keyword.Uniontype, comments);
            HvDataTypeArray dataTypeArrayHvUniontypeType = dataTypeArray;
            // A null dataTypeArray is replaced with DataTypeArray(), so UniontypeType() holds the
            // keyword followed by an empty type list between Ltype and Rtype.
            if (dataTypeArray == null)
            {
                dataTypeArrayHvUniontypeType = Instance.DataTypeArray();
            }
            return CreateUniontypeType(uniontypeKeywordHvUniontypeType, dataTypeArrayHvUniontypeType);
        }
        
        [ExcludeFromCodeCoverage]
        internal HvUniontypeType CreateUniontypeType(HvKeyword uniontype, HvDataTypeArray dataTypeArray)
        {
            return new HvUniontypeType(uniontype, dataTypeArray);
        }
    }
}
