/*
 * Decorates each variable name in a SET statement that the context resolves as a session variable
 * reference, and leaves other names untouched.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQSetPreProcess : BaseSearchAstDelegate<BQSetLocalVariable, BQToSnowPreProcessContext>
    {
        protected override void EnterNodeLogic(BQSetLocalVariable node, BQToSnowPreProcessContext ctx)
        {
            // A SET can assign several names at once, and each name is checked on its own.
            foreach (var name in node.VariableName)
            {
                if (ctx.IsSessionVariableReference(name))
                {
                    BQDecorations.SetDecorationUsesSessionVariable(name, ctx.ItemInstance);
                }
            }
        }
    }
}
