/*
 * Puts Python AST nodes into builder slots for the target-neutral Add, Insert and AddRange
 * helpers. AddPython and InsertPython report through handled whether the target was a Python slot,
 * so a caller can try other arms when it was not. Statement slots take statements, and expression
 * slots take nodes as they are.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;

namespace Miberia.Snow.Common;

// The Python members of TargetUtils, moved unchanged out of TargetUtils.cs so that the rest of the class
// builds while 076_MiberiaPythonAST does not; the Python arms of Add and Insert are hooked there through
// the partial methods AddPython/InsertPython.
public static partial class TargetUtils
{
    static partial void AddPython<TItem>(IBuilderSlot target, TItem node, ref bool handled) where TItem : IAst
    {
        // Set first so that every matched case can return directly; only a target that fits no
        // case reaches the reset to false below.
        handled = true;
        switch (target)
        {
            case ISequenceBuilder<PyStat> or IBuilderSlot<PyStat>:
                {
                    var stat = node as PyStat;
                    var expr = node as PyExpr;
                    // An expression given to a statement slot is wrapped in an expression
                    // statement, so `f(x)` is added as the statement `f(x)`.
                    if (expr is not null)
                    {
                        stat = PyEmit.Instance.ExprStat(expr);
                    }
                    switch (target)
                    {
                        case IBuilderSlot<PyStat> builder:
                            builder.AddToBuilder(stat);
                            return;
                        case ISequenceBuilder<PyStat> builder:
                            builder.AddToBuilder(stat);
                            return;
                        default: return;
                    };
                }
            case IBuilderSlot<PyExpr> builder:
                builder.AddToBuilder(node);
                return;
        }
        handled = false;
    }

    static partial void InsertPython<TItem>(IBuilderSlot target, TItem node, int index, ref bool handled) where TItem : class, IAst
    {
        // Only sequence targets are handled; for any other target, handled keeps the value the
        // caller passed.
        if (target is ISequenceBuilder<PyStat> builder)
        {
            builder.Insert(index, node as PyStat);
            handled = true;
        }
    }

    public static void AddRange(this IBuilderSlot target, IEnumerable<PyStat> sql_stmts)
    {
        switch (target)
        {
            case ISequenceBuilder<PyStat> builder:
                builder.AddRange(sql_stmts);
                break;
            // A single-statement slot takes a list of exactly one statement; two statements, or a
            // sequence that is not an IList, end in the exception below.
            case IBuilderSlot<PyStat> builder when sql_stmts is IList<PyStat> list
                && list.Count == 1:
                builder.Add(list[0]);
                break;
            default:
                throw new NotImplementedException($"Not implemented statement addition for target of type {target.GetType()}");
        }
    }


    public static TBuilder? AddStat<TNode, TBuilder>(this IBuilderSlot slot, IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PyStat, ICompound
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    => slot switch
    {
        // Returns the builder of the new compound statement, or null when the slot is not a Python
        // statement slot.
        ISequenceBuilder<PyStat> builder => builder.AddWithFactory(factory),
        IBuilderSlot<PyStat> builder => builder.GetBuilder(factory),
        _ => default
    };

}
