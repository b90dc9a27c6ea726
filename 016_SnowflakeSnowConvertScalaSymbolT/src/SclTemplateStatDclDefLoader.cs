using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Tracks the access modifier of declarations and definitions. For class definitions it also tracks
/// the implicit modifier.
/// </summary>
public abstract class SclTemplateStatDclDefLoader<T> : SclLoaderDelegate<T>
    where T : class, ISclTemplateStatDclDef
{
    public override int Priority => 0; //! Ensure class is processed before any other instance.

    protected override void Visit1(T node, ISclSymbolTableLoaderContext ctx)
    {
        var modifier = ModifierHelper.GetAccessModifier(node.GetModifiers());
        if (node.GetDef() is SclDefTmplDef { TmplDef: SclTmplDefClassDef })
        {
            ctx.IsCurrentTopStatImplicit = ModifierHelper.GetImplicitModifier(node.GetModifiers()) is not null;
        }
        // Every push here is matched by the pop in ExitNode1. The stack depth therefore follows
        // the nesting of declarations.
        ctx.AccessModifierStack.Push(modifier);
    }

    protected override void ExitNode1(T node, ISclSymbolTableLoaderContext ctx)
    {
        // The implicit flags are reset for class definitions only, the same nodes whose flag was
        // set in Visit1.
        ctx.AccessModifierStack.Pop();
        if (node.GetDef() is SclDefTmplDef { TmplDef: SclTmplDefClassDef })
        {
            //I reset these values to ensure the variables don't carry incorrect information if they weren't reset.
            ctx.IsCurrentTopStatImplicit = false;
            ctx.CurrentImplicitType = null;
        }
    }
}
