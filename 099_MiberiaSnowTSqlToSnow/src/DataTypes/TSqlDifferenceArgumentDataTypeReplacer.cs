/*
 * Matches data types decorated as DIFFERENCE-argument equivalents and keeps them, running at
 * post-process priority.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes;
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlDifferenceArgumentDataTypeReplacer
    : TSqlSingleReplaceAstDelegate<SqlDataType, SqlDataType, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.PostProcess;


    protected override bool IsApplicable(SqlDataType node, TSqlToSnowContext context)
    {
        return TSqlDecorations.IsDifferenceArgumentEquivalentDataType(node, context.ItemInstance);
    }

    protected override SqlDataType? NewNode(SqlDataType node, TSqlToSnowContext ctx)
    {
        // The node is returned as it is, so a matched type keeps whatever form earlier replacers
        // gave it.
        return node;
    }
}
