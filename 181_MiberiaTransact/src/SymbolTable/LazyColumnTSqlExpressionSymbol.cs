/*
 * Adapts a lazily typed column expression symbol to T-SQL by supplying the T-SQL type solver, and
 * exports a MEF serializer that persists it. The serializer builds an empty instance through the
 * private constructor, then fills key, name, node reference and parent in the order they were
 * written.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Transact.SymbolTable;

internal class LazyColumnTSqlExpressionSymbol : LazyColumnExpressionSymbol
{
    internal LazyColumnTSqlExpressionSymbol(ISymbolKey key, string name, ICompound nodeReference, IScope parent) : base(key, name, nodeReference, parent)
    { }

    /// <summary>
    /// The parameterless constructor exists for the serializer's CreateObject; Deserialize fills
    /// every property afterwards.
    /// </summary>
    private LazyColumnTSqlExpressionSymbol()
    { }

    /// <summary>
    /// Overriding the solver is the only behavior this class changes from its base; each access
    /// returns TSqlTypeSolver.Instance.
    /// </summary>
    protected override AnsiTypeSolver TypeSolver => TSqlTypeSolver.Instance;

    /// <summary>
    /// No fields were declared for LazyColumnTSqlExpressionSymbol, but the serializer is created
    /// because subclasses might introduce fields.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class LazyColumnTSqlExpressionSymbolSerializer : SerializerDelegate<LazyColumnTSqlExpressionSymbol>
    {
        public override long Key
        {
            get { return 637564964235304856L; }
        }

        protected override LazyColumnTSqlExpressionSymbol CreateObject(SerializerContext ctx)
        {
            return new LazyColumnTSqlExpressionSymbol();
        }

        protected override void Deserialize(LazyColumnTSqlExpressionSymbol node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            // Reads must follow the write order in Serialize (key, name, node reference, parent),
            // or values land in the wrong properties.
            node.Key = ctx.Read<ISymbolKey>();
            node.Name = ctx.Read<string>();
            node.NodeReference = ctx.Read<ICompound>();
            node.Parent = ctx.Read<IScope>();
        }

        protected override void Serialize(LazyColumnTSqlExpressionSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.NodeReference);
            ctx.Write(node.Parent);
        }

        static T Create<T>() { return default(T)!; }
    }
}
