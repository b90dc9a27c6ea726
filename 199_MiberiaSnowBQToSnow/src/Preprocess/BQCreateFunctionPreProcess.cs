/*
 * For a CREATE FUNCTION statement that has a language clause, this decorates the parameter list
 * and the returns clause as JavaScript function parts. Functions without such a clause are left
 * unchanged.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQCreateFunctionPreProcess : BaseSearchAstDelegate<SqlCreateFunction, BQToSnowPreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override void EnterNodeLogic(SqlCreateFunction node, BQToSnowPreProcessContext ctx)
        {
            // Any SqlLanguageClause in Specs qualifies, whatever language it names.
            var containsSqlLanguageClause = node.Specs.Any(clause => clause is SqlLanguageClause);

            if (!containsSqlLanguageClause)
                return;

            Decorations.SetDecorationJavascriptFunction(node.ParameterList.Value, ctx.ItemInstance);
            Decorations.SetDecorationJavascriptFunction(node.ReturnsClause.Value, ctx.ItemInstance);
        }
    }
}
