using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// ArgumentList PreProcess responsible for handling the scenario of Oracle outer joins decoration, where the join
/// condition is in the from clause but the outer join operator appears for a table referenced in the select columns.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraArgumentListPreProcess : Common.BaseSearchAstDelegate<SqlArgumentList, OraPreprocessContext>
{
    protected override void Visit(SqlArgumentList node, OraPreprocessContext ctx)
    {
        // Pushes outer-join decoration up from the argument list so a (+) in select columns pairs
        // with a join condition in the FROM clause.
        SelectOuterJoinTransformationUtils.DecorateParentNode(node, ctx);

        base.EnterNode(node, ctx);
    }
}
