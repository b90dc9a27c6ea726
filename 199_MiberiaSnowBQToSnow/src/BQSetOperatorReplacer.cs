using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQSetOperatorReplacer : SingleReplaceAstDelegate<SqlSetOperator, SqlSetOperator, BQToSnowContext>
{
    /// <summary>
    /// INTERSECT and EXCEPT are rebuilt without their quantifier, for example "EXCEPT DISTINCT"
    /// becomes "EXCEPT"; every other operator is returned as the same instance.
    /// </summary>
    protected override SqlSetOperator NewNode(SqlSetOperator node, BQToSnowContext ctx)
    {
        return EmitNewOperator(node);
    }

    /// <summary> Create a new operator without quantifiers. </summary>
    /// <param name="originalOperator"> The original operator. </param>
    /// <returns> Set operator. </returns>
    private SqlSetOperator EmitNewOperator(SqlSetOperator originalOperator)
    {
        if (originalOperator is SqlIntersect)
        {
            return Sql.Intersect();
        }
        else if (originalOperator is SqlExcept)
        {
            return Sql.Except();
        }
        else
        {
            // If not changed, can return the original instance.
            return originalOperator;
        }
    }
}
