/*
 * Defines a scope that stands for a for-loop variable. Symbol lookups in it are not answered
 * locally; they are forwarded to the scope that Query derives from its first child scope. Beyond
 * the scope state, Key is the only value its serializer writes and reads.
 */
namespace Miberia.T12Data.SymbolTable;


using System.Threading;
using Zenletia.Common.Tools;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.SymbolTable.Interfaces;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

public class TdForLoopVariableSymbol
    : AnsiSql.SymbolTable.SqlScope, ITdForLoopVariableSymbol
{
    /// <summary>
    /// The name goes to the SqlScope base and the key is kept in Key.
    /// </summary>
    public TdForLoopVariableSymbol(
        ISymbolKey key,
        string name)
        : base(name)
    {
        Key = key;
    }

    private TdForLoopVariableSymbol()
    {
    }

    public ISymbolKey Key { get; private set; }

    /// <summary>
    /// Takes the first entry of Scopes, or the default value when there are none, and passes it
    /// with two default arguments to GetScopeFromReference.
    /// </summary>
    public IScope Query
        => GetScopeFromReference(Scopes.FirstOrDefault(), default, default);

    /// <summary>
    /// The new instance handed to cloning carries the same Key.
    /// </summary>
    protected override Scope CreateClone()
        => new TdForLoopVariableSymbol { Key = Key };

    /// <summary>
    /// Lookup is delegated entirely to Query, passing on the same context, exception handler and
    /// cancellation token.
    /// </summary>
    protected override ISymbol ResolveSymbol(
        ISymbolKey symbolKey,
        SymbolResolutionContext context,
        ExceptionHandler exceptionHandler,
        CancellationToken cancellationToken)
        => Query.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class TdForLoopVariableSymbolSerializer
        : ScopeItemSerializer<TdForLoopVariableSymbol>
    {
        public override long Key => 637557454897323771;

        protected override TdForLoopVariableSymbol CreateObject(SerializerContext ctx)
            => new();

        /// <summary>
        /// Only Key is handled here; it must stay the mirror of SerializeScope.
        /// </summary>
        protected override void DeserializeScope(TdForLoopVariableSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
        }

        protected override void SerializeScope(TdForLoopVariableSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
        }
    }
}
