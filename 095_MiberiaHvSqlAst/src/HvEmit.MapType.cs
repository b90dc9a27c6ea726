/*
 * Builds a MAP type node from the ANSI MAP keyword and a list of element types made by
 * DataTypeArray.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvMapType MapType(HvDataTypeArray? dataTypeArray = null, Comments comments = default)
        {
            SqlKeyword mapKeywordSqlMapType = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Map, comments);
            HvDataTypeArray dataTypeArraySqlMapType = dataTypeArray;
            // A null dataTypeArray is replaced with DataTypeArray(), so MapType() holds MAP
            // followed by an empty type list between Ltype and Rtype.
            if (dataTypeArray == null)
            {
                dataTypeArraySqlMapType = Instance.DataTypeArray();
            }

            return CreateMapType(mapKeywordSqlMapType, dataTypeArraySqlMapType);
        }
        
        [ExcludeFromCodeCoverage]
        internal HvMapType CreateMapType(SqlKeyword map, HvDataTypeArray dataTypeArray)
        {
            return new HvMapType(map, dataTypeArray);
        }
    }
}
