/*
 * Represents a column defined by an expression, such as a derived query column, whose SQL type is
 * worked out only when it is asked for. The type comes from passing the stored expression node to
 * the ANSI type solver. The solver resolves referenced names through the parent scope, using a
 * root scope that is shared through the recursion context. Only the key, name, node and parent are
 * serialized; the root must be set again through SetRoot.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable;

public partial class LazyColumnExpressionSymbol: ColumnSymbol, ILazyColumnExpressionSymbol, ISqlLazyTypeSymbol, IRootAwareScope
{
    protected LazyColumnExpressionSymbol() { }

    /// <summary>
    /// Passes null for the type and constraint set and an empty target, because the type is
    /// computed from the node rather than stored.
    /// </summary>
    protected internal LazyColumnExpressionSymbol(ISymbolKey key, string name, ICompound? nodeReference, IScope? parent)
        : base(key, name, null!, null!, string.Empty, parent)
    {
        NodeReference = nodeReference;
    }

    /// <summary>
    /// Recomputes on every access and yields null when the type cannot be found or the solver
    /// throws.
    /// </summary>
    public override SqlSymbolType Type => TryGetType()!;
    protected virtual AnsiTypeSolver TypeSolver => AnsiTypeSolver.Instance;

    /// <summary>
    /// Returns null unless the node is a SqlExpr and a parent exists. The first root seen is stored
    /// in the recursion context, so nested lookups all resolve against that same root.
    /// </summary>
    public virtual SqlSymbolType? GetTypeSafe(LazySymbolSolverRecursionContext recursionContext)
    {
        if (NodeReference is not SqlExpr expression || Parent is null)
        {
            return null;
        }

        recursionContext.RootScope ??= root;
        var rootScope = recursionContext.RootScope;

        return TypeSolver.GetTypeSafe(
            expression,
            recursionContext,
            key => Parent!.GetSymbol(key, CreateResolutionContext(rootScope)));
    }

    /// <summary>
    /// A null argument is ignored, so any root set earlier is kept.
    /// </summary>
    public void SetRoot(IScope root)
    {
        if (root != null)
        {
            this.root = root;
        }
    }

    /// <summary>
    /// Without a root no context is built, and the parent lookup receives null.
    /// </summary>
    private static SymbolResolutionContext? CreateResolutionContext(IScope? root)
        => root == null ? null : new SymbolResolutionContext(null!) { RootScope = root };

    /// <summary>
    /// Catches every exception and turns it into null, so reading Type never throws.
    /// </summary>
    private SqlSymbolType? TryGetType()
    {
        try
        {
            return GetTypeSafe(new LazySymbolSolverRecursionContext(this));
        }
        catch
        {
            return null;
        }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class LazyColumnExpressionSymbolSerializer
        : SerializerDelegate<LazyColumnExpressionSymbol>
    {
        public override long Key => 636102664140251949;
        protected override LazyColumnExpressionSymbol CreateObject(SerializerContext ctx) => new();
        /// <summary>
        /// Reads fields in exactly the order Serialize writes them: key, name, node reference,
        /// parent. Changing one side breaks the other.
        /// </summary>
        protected override void Deserialize(LazyColumnExpressionSymbol node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            node.Key = (ISymbolKey)ctx.Read();
            node.Name = (string)ctx.Read();
            node.NodeReference = (ICompound)ctx.Read();
            node.Parent = (IScope)ctx.Read();
        }
        protected override void Serialize(LazyColumnExpressionSymbol node, SerializerContext ctx)
        {
            ctx.Write<ISymbolKey>(node.Key);
            ctx.Write<string>(node.Name);
            ctx.Write<ICompound>(node.NodeReference);
            ctx.Write<IScope>(node.Parent);
        }
        private static T Create<T>() => default!;
    }
}
