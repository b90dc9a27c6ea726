/*
 * Runs a pre-order replacer pass, registered under the "DynamicSqlBackPropContract" key, over a
 * source builder, carrying the item instance and an optional EWI context in one context object.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Contexts;

namespace Miberia.Snow.Common.Traversals.DynamicSqlBackPropagation;

public class DynamicSqlBackPropagationTraversal
{
    /// <summary>
    /// Takes the visitors and item instance from the ToSnow context, and also passes that context
    /// as the EWI context.
    /// </summary>
    public DynamicSqlBackPropagationTraversal(ToSnowContext context)
        : this(context.TransformationVisitors, context.ItemInstance, context)
    {
    }

    public DynamicSqlBackPropagationTraversal(TransformationVisitors visitors, IDecorable itemInstance, IReplacerEwiProcessorContext ewiContext = null)
    {
        Replacer = visitors.GetReplacer<DynamicSqlBackPropContext>("DynamicSqlBackPropContract", Traversal.PreOrder);
        Context = new DynamicSqlBackPropContext { ItemInstance = itemInstance, EwiContext = ewiContext };
    }

    private DynamicSqlBackPropContext Context { get; }
    private Replacer<DynamicSqlBackPropContext> Replacer { get; }

    public bool Run(ref AstSourceBuilder builder)
    {
        // The replacer and context are built once in the constructor, so repeated Run calls share
        // one context object.
        return Replacer.Execute(builder, Context, true);
    }
}
