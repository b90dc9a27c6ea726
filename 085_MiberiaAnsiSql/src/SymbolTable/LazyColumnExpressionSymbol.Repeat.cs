/*
 * Models a column whose type is never stored; it is derived on demand from an AST node the symbol
 * points to. Type solving goes through AnsiTypeSolver, and names are resolved by looking keys up
 * in the parent scope. Because the type is computed, the serializer persists only the key, name,
 * node reference and parent, and Type is recomputed after loading.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable;
public partial class LazyColumnExpressionSymbol : ColumnSymbol, ILazyColumnExpressionSymbol
{
    /// <summary>
    /// The base receives defaults and an empty string for the values that this class does not keep
    /// itself; Type is overridden below.
    /// </summary>
    protected internal LazyColumnExpressionSymbol(ISymbolKey key, string name, ICompound nodeReference, IScope parent) 
        : base(key, name, default, default, string.Empty, parent) => NodeReference = nodeReference;
    protected LazyColumnExpressionSymbol() {}

    /// <summary>
    /// No value is cached: each read of Type builds a fresh recursion context seeded with this
    /// symbol and runs the solver again.
    /// </summary>
    public override SqlSymbolType Type => GetTypeSafe(new(this));
    public virtual SqlSymbolType GetTypeSafe(LazySymbolSolverRecursionContext recursionContext) 
    { 
        // If NodeReference is not a SqlExpr, the as-cast passes null to the solver. Symbol lookups
        // inside the solver go through Parent.GetSymbol without a cancellation token.
        return AnsiTypeSolver.Instance.GetTypeSafe(this.NodeReference as SqlExpr, recursionContext, key => Parent.GetSymbol(key, token: default))!;
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class LazyColumnExpressionSymbolSerializer : SerializerDelegate<LazyColumnExpressionSymbol>
    {
        public override long Key => 636102664140251949L;

        protected override LazyColumnExpressionSymbol CreateObject(SerializerContext ctx)
        {
            return new LazyColumnExpressionSymbol();
        }

        protected override void Deserialize(LazyColumnExpressionSymbol node, SerializerContext ctx)
        {
            // Only the four persisted fields are read, in the same order Serialize writes them.
            base.Deserialize(node, ctx);
            node.Key = (ISymbolKey)ctx.Read();
            node.Name = (string)ctx.Read();
            node.NodeReference = (ICompound)ctx.Read();
            node.Parent = (IScope)ctx.Read();
        }

        protected override void Serialize(LazyColumnExpressionSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.NodeReference);
            ctx.Write(node.Parent);
        }

        private static T Create<T>()
        {
            return default;
        }
    }
}
