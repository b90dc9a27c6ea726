using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;
using Miberia.Snow.Common;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdReturnsClauseReplacer : TdSingleReplaceAstDelegate<SqlReturnsClause, SqlReturnsClause, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Only procedures get their return type converted; for anything else the clause is
        /// returned unchanged.
        /// </summary>
        protected override SqlReturnsClause NewNode(SqlReturnsClause node, T12ToSnowReplacerContext ctx)
        {
            var result = node;
            // ReturnsType is cast with "as", so a return type that is not a data type gives null
            // and is left as it is.
            var returnType = node.ReturnsType as SqlReturnsDataType;
            if (ctx.IsProcedure && returnType != null)
            {
                var transformExistingType = TdToSnowTransformationUtilities.TransformType(returnType.DataType);
                result = node.Copy(Sql.ReturnsDataType(transformExistingType));
            }
            return result;
        }
    }
}
