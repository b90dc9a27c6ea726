/*
 * Routes JavaScript and SQL AST nodes, and the builders that produce them, into typed builder
 * slots by pattern-matching the runtime type of an IBuilderSlot. SetTarget hands a compound node
 * to the SetTarget overload that fits the slot. Add, AddRange and Insert convert or cast the node
 * to the slot's element type and throw NotImplementedException when no arm matches. The
 * WithBuilder and factory helpers instead return false or null, so callers can chain fallbacks.
 * Arm order matters because one slot object can implement several slot interfaces, and the first
 * matching arm wins.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Configuration;
using System.Collections.Immutable;

namespace Miberia.Snow.Common;


public static partial class TargetUtils
{

    /// <summary>
    /// Picks the node's SetTarget overload from the slot's runtime type. Single-value slots and the
    /// comma-separated SQL expression sequence also get a fallback value: the default JS
    /// expression, a var-init wrapping it, a SQL null statement or the default SQL expression. The
    /// other sequence arms pass none, and any unlisted slot type throws NotImplementedException.
    /// </summary>
    public static void SetTarget(ICompound node, IBuilderSlot target, IPrefixTransformContext ctx)
    {
        switch (target)
        {
            case Zenletia.Common.AST.ISequenceBuilder<IJSProgramElement> builder:
                node.SetTarget(builder, ctx);
                break;
            case Zenletia.Common.AST.ISequenceBuilder<JSStat> builder:
                node.SetTarget(builder, ctx);
                break;
            case Zenletia.Common.AST.ISequenceBuilder<JSExpr> builder:
                node.SetTarget(builder, ctx);
                break;
            case IBuilderSlot<JSExpr> builder:
                node.SetTarget(builder, JSDefaults.DefaultExpression, ctx);
                break;
            case IBuilderSlot<JSVarInit> builder:
                node.SetTarget(builder, JSEmit.Instance.VarInit(JSDefaults.DefaultExpression), ctx);
                break;
            case IBuilderSlot<SqlStat> builder:
                node.SetTarget(builder, SqlEmit.Instance.NullStatement(), ctx);
                break;
            case IBuilderSlot<SqlExpr> builder:
                node.SetTarget(builder, SqlDefaults.DefaultExpression, ctx);
                break;
            // SequenceBuilder<SqlExpr, SqlComma> is tested after IBuilderSlot<SqlExpr>, so an
            // object implementing both takes the earlier arm.
            case SequenceBuilder<SqlExpr, SqlComma> builder:
                node.SetTarget(builder, SqlDefaults.DefaultExpression, ctx);
                break;
            case ISequenceBuilder<SqlWithElement> builder:
                node.SetTarget(builder, ctx);
                break;
            case ISequenceBuilder<ISqlStatement> builder:
                node.SetTarget(builder, ctx);
                break;
            case ISequenceBuilder<SqlSelectBodyClause> builder:
                node.SetTarget(builder, ctx);
                break;
            default:
                throw new NotImplementedException($"Invalid type of target {target.GetType()}");
        }
    }

    /// <summary>
    /// JS program-element and statement sequences always receive a statement, with expressions
    /// wrapped by EnsureJsStatNode. Next comes the Python hook, then the remaining arms, which cast
    /// through GetValueForSlot and throw when the node is not of the slot's element type.
    /// </summary>
    public static void Add<TItem>(this IBuilderSlot target, TItem node) where TItem : IAst
    {
        switch (target)
        {
            case ISequenceBuilder<IJSProgramElement> builder:
                builder.AddToBuilder(node.EnsureJsStatNode(target));
                return;
            case ISequenceBuilder<JSStat> builder:
                builder.AddToBuilder(node.EnsureJsStatNode(target));
                return;
        }
        // The Python arms (statement sequence/slot, expression slot) stand in TargetUtils.Python.cs,
        // tested here in their original place in the order of arms.
        var handled = false;
        // handled starts false and only the hook can set it. If the hook leaves it false, the
        // second switch runs, so the JS statement sequences above always take precedence over the
        // hook.
        AddPython(target, node, ref handled);
        if (handled)
            return;
        switch (target)
        {
            case IBuilderSlot<JSExpr> builder:
                // An expression statement offered to an expression slot is unwrapped: a statement
                // holding the expression a + b stores just a + b.
                if (node is JSExpressionStat stat)
                {
                    builder.AddToBuilder(stat.Expr);
                }
                else
                {
                    builder.AddToBuilder(node);
                }
                break;
            case IBuilderSlot<JSVarInit> builder:
                if (node is JSExpressionStat expressionStat)
                {
                    // GetBuilder(JSVarInit.Factory) yields the slot's var-init builder, whose Expr
                    // is then assigned; any node that is not an expression statement must itself
                    // be a JSExpr, or GetValueForSlot throws.
                    builder.GetBuilder(JSVarInit.Factory).Expr = expressionStat.Expr;
                }
                else
                {
                    builder.GetBuilder(JSVarInit.Factory).Expr = node.GetValueForSlot<JSExpr>();
                }
                break;
            // The IBuilderSlot arms overwrite the slot's single Value, while the ISequenceBuilder
            // arms append another element.
            case ISequenceBuilder<JSExpr> builder:
                builder.AddToBuilder(node);
                break;
            case ISequenceBuilder<JSClassMember> builder:
                builder.AddToBuilder(node);
                break;
            case IBuilderSlot<ISqlStatement> builder:
                builder.AddToBuilder(node);
                break;
            case IBuilderSlot<SqlExpr> builder:
                builder.AddToBuilder(node);
                break;
            case ISequenceBuilder<SqlExpr> builder:
                builder.AddToBuilder(node);
                break;
            case ISequenceBuilder<SqlStat> builder:
                builder.AddToBuilder(node);
                break;
            case ISequenceBuilder<ISqlStatement> builder:
                builder.AddToBuilder(node);
                break;
            default:
                // The message names both the slot type and the node type; the break after it is
                // never reached.
                target.ThrowNotImplementedException(node.GetType().Name);
                break;
        }
    }

    /// <summary>
    /// Appends the statements in their given order; only the two JS statement-sequence kinds accept
    /// them, and every other slot throws.
    /// </summary>
    public static void AddRange(this IBuilderSlot target, IEnumerable<JSStat> sql_stmts)
    {
        switch (target)
        {
            case ISequenceBuilder<IJSProgramElement> builder:
                builder.AddRange(sql_stmts);
                break;
            case ISequenceBuilder<JSStat> builder:
                builder.AddRange(sql_stmts);
                break;
            default:
                throw new NotImplementedException($"Not implemented statement addition for target of type {target.GetType()}");
        }
    }

    /// <summary>
    /// Inserts at index into a JS program-element or statement sequence, converting the node with
    /// an as cast to the sequence's element type.
    /// </summary>
    public static void Insert<TItem>(this IBuilderSlot target, TItem node, int index) where TItem : class, IAst
    {
        switch (target)
        {
            case ISequenceBuilder<IJSProgramElement> builder:
                builder.Insert(index, node as IJSProgramElement);
                break;
            case ISequenceBuilder<JSStat> builder:
                builder.Insert(index, node as JSStat);
                break;
            default:
                // The Python statement sequence arm stands in TargetUtils.Python.cs.
                var handled = false;
                InsertPython(target, node, index, ref handled);
                if (handled)
                    break;
                throw new NotImplementedException($"Invalid type of target {target?.GetType()}");

        }
    }

    /// <summary>
    /// Appends after a checked cast; a node of another type throws NotImplementedException naming
    /// TSlot and the node's type.
    /// </summary>
    public static void AddToBuilder<TSlot>(this ISequenceBuilder<TSlot> sequenceBuilderSlot, IAst node) where TSlot : class, ICompound
    {
        sequenceBuilderSlot.Add(node.GetValueForSlot<TSlot>());
    }

    /// <summary>
    /// Replaces the slot's current Value instead of appending, using the same checked cast.
    /// </summary>
    public static void AddToBuilder<TSlot>(this IBuilderSlot<TSlot> builderSlot, IAst node) where TSlot : class, ICompound
    {
        builderSlot.Value = node.GetValueForSlot<TSlot>();
    }

    public static void ThrowNotImplementedException(this IBuilderSlot target, string nodeType)
    {
        throw new NotImplementedException("Invalid type of target " + target.GetType().Name + " for node of type " + nodeType);
    }

    /// <summary>
    /// True exactly for the two sequence kinds that Add, AddRange and Insert try first.
    /// </summary>
    public static bool TargetIsSequenceBuilder(IBuilderSlot target)
    {
        return target is ISequenceBuilder<IJSProgramElement> || target is ISequenceBuilder<JSStat>;
    }

    /// <summary>
    /// TNode is both a statement and a program element, so the program-element sequence is tried
    /// first and the statement sequence second. If neither matches, nothing is added and no error
    /// is raised, because AddStatWithBuilder's result is discarded.
    /// </summary>
    public static void AddWithBuilder<TNode, TBuilder>(this IBuilderSlot slot, TBuilder builder)
        where TNode : Zenletia.JavaScript.AST.JSStat, Zenletia.JavaScript.AST.IJSProgramElement, ICompound
        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
    {
        if (AddProgramElementWithBuilder<TNode, TBuilder>(slot, builder))
            return;
        AddStatWithBuilder<TNode, TBuilder>(slot, builder);
    }

    public static bool AddClassMemberWithBuilder<TNode, TBuilder>(IBuilderSlot slot, TBuilder builder)
        where TNode : JSClassMember, ICompound
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        // Returns true after appending the builder; false tells the caller to try another slot
        // kind.
        if (slot is ISequenceBuilder<JSClassMember> builder1)
        {
            builder1.AddWithBuilder(builder);
            return true;
        }
        return false;
    }

    public static bool AddExpressionWithBuilder<TNode, TBuilder>(this IBuilderSlot slot, TBuilder builder)
        where TNode : JSExpr, ICompound
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        // An expression sequence appends the builder, an expression slot takes it as its builder,
        // and a var-init slot makes it the expression builder of its var-init.
        switch (slot)
        {
            case ISequenceBuilder<JSExpr> builder1:
                builder1.AddWithBuilder(builder);
                return true;
            case IBuilderSlot<JSExpr> builder1:
                builder1.SetBuilder(builder);
                return true;
            case IBuilderSlot<JSVarInit> builder1:
                builder1.GetBuilder(JSVarInit.Factory).SetExprBuilder(builder);
                return true;
            default:
                return false;
        }
    }

    public static bool AddStatWithBuilder<TNode, TBuilder>(IBuilderSlot slot, TBuilder builder)
        where TNode : JSStat, ICompound
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        if (slot is ISequenceBuilder<JSStat> builder1)
        {
            builder1.AddWithBuilder(builder);
            return true;
        }
        return false;
    }


    public static bool AddProgramElementWithBuilder<TNode, TBuilder>(IBuilderSlot slot, TBuilder builder)
        where TNode : class, IJSProgramElement, ICompound
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        if (slot is ISequenceBuilder<IJSProgramElement> builder1)
        {
            builder1.AddWithBuilder(builder);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the builder the factory creates in the slot, or null when the slot holds no JS
    /// expression, letting callers detect an unusable slot without catching an exception.
    /// </summary>
    public static TBuilder? AddWithFactory<TNode, TBuilder>(IBuilderSlot slot, IBuilderFactory<TNode, TBuilder> factory)
        where TNode : JSExpr, ICompound
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    => slot switch
    {
        ISequenceBuilder<JSExpr> builder => builder.AddWithFactory(factory),
        IBuilderSlot<JSExpr> builder => builder.GetBuilder(factory),
        IBuilderSlot<JSVarInit> builder => builder.GetBuilder(JSVarInit.Factory).GetExprBuilder(factory),
        _ => null
    };

    /// <summary>
    /// A statement sequence appends a new builder from the factory, a single statement slot gets
    /// one, and any other slot yields null.
    /// </summary>
    public static TBuilder? AddSqlStatToBuilder<TNode, TBuilder>(this IBuilderSlot slot, IBuilderFactory<TNode, TBuilder> factory)
        where TNode : class, ISqlStatement
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    => slot switch
    {
        ISequenceBuilder<ISqlStatement> builder => builder.AddWithFactory(factory),
        IBuilderSlot<ISqlStatement> builder when slot is IBuilderSlot<ISqlStatement> => builder.GetBuilder(factory),
        _ => null
    };

    /// <summary>
    /// Same shape as AddSqlStatToBuilder, but for SQL expression sequences and slots.
    /// </summary>
    public static TBuilder? AddBuilderForSqlExpr<TNode, TBuilder>(this IBuilderSlot slot, IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    => slot switch
    {
        ISequenceBuilder<SqlExpr> builder => builder.AddWithFactory(factory),
        IBuilderSlot<SqlExpr> builder when slot is IBuilderSlot<SqlExpr> => builder.GetBuilder(factory),
        _ => null
    };

    /// <summary>
    /// A null result from the as cast means the node is incompatible with TSlot, and
    /// ThrowNotImplementedException reports both type names.
    /// </summary>
    private static TSlot GetValueForSlot<TSlot>(this IAst node) where TSlot : class, ICompound
    {
        var castNode = node as TSlot;
        if (castNode is null)
            ThrowNotImplementedException(typeof(TSlot).Name, node.GetType().Name);
        return castNode!;
    }

    /// <summary>
    /// Expressions are wrapped in a new expression statement from JSEmit.Instance and statements
    /// pass through unchanged; anything else throws, naming the slot type and the node type.
    /// </summary>
    private static JSStat EnsureJsStatNode<TItem>(this TItem node, IBuilderSlot target) where TItem : IAst
    {
        JSExpr? expr = node as JSExpr;
        JSStat? r;
        if(expr == null)
        {
            r = node as JSStat;   
        }
        else
        {
            r = JSEmit.Instance.ExpressionStat(expr);
        }
        if (r == null)
        {
            target.ThrowNotImplementedException(node.GetType().Name);
        }
        return r!;
    }
    /// <summary>
    /// Hook that sets handled to true when it consumes the node; Add goes on to its own arms while
    /// handled stays false.
    /// </summary>
    static partial void AddPython<TItem>(IBuilderSlot target, TItem node, ref bool handled) where TItem : IAst;

    static partial void InsertPython<TItem>(IBuilderSlot target, TItem node, int index, ref bool handled) where TItem : class, IAst;

    /// <summary>
    /// Gives the same message as the extension overload, but takes type names as strings because
    /// GetValueForSlot has no slot instance to pass.
    /// </summary>
    private static void ThrowNotImplementedException(string targetType, string nodeType)
    {
        throw new NotImplementedException("Invalid type of target " + targetType + " for node of type " + nodeType);
    }




}
