/*
 * For each Db2 SET variable element, tells the context's binding manager to ignore single-access
 * binding for the element's left-hand value within the current item instance.
 */
namespace Miberia.Snow.Db2ToSnow.Preprocess
{
    using global::Miberia.DB2.Sql.Ast;
    using global::Miberia.Snow.Common;
    using Zenletia.Common.AST;
    using System.ComponentModel.Composition;

    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2SetVariableElementPreProcess : BaseSearchAstDelegate<Db2SetVariableElement, Db2ToSnowPreProcessContext>
    {
        protected override void Visit(Db2SetVariableElement node, Db2ToSnowPreProcessContext context)
        {
            context.BindingManager.IgnoreSingleAccessBinding(node.LeftValue, context.ItemInstance);
        }
    }
}
