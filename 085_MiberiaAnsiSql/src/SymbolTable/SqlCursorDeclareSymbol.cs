/*
 * Represents a declared cursor as a scope that resolves names through the cursor's own symbols
 * first and then through the query it is declared over. `Query` takes the first child scope
 * reference, loads it from the repository if it is not yet in memory, and unwraps it to its query
 * when it is a data-origin object. `ResolveSymbol` falls back to that query's local symbols, so
 * its columns resolve through the cursor. Cloning and serialization carry only `Key`.
 */
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Serialization;
using static Miberia.Common.SymbolTable.Scope;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.ComponentModel.Composition;


namespace Miberia.AnsiSql.SymbolTable
{
    public class SqlCursorDeclareSymbol : SqlScope, ISqlCursorDeclareSymbol
    {
        public SqlCursorDeclareSymbol(ISymbolKey key, string name)
            : base(name)
        {
            Key = key;
        }

        protected SqlCursorDeclareSymbol()
        { }

        public ISymbolKey Key { get; protected set; }

        public IScope Query
        {
            get
            {
                // With no child scopes `FirstOrDefault` gives null, and `GetScopeFromReference`
                // then returns null, so `Query` is null.
                var scope = GetScopeFromReference(Scopes.FirstOrDefault());
                // A data-origin object is not searched itself; its query is the scope that holds
                // the cursor's columns.
                if (scope is IDataOriginObject d)
                    return d.Query;

                return scope;
            }
        }

        protected override ISymbol ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            var result = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);
            if (result == null)
            {
                // A null `Query`, or one that is not an `ISqlScope`, leaves the lookup unresolved.
                if (Query is not ISqlScope scope)
                    return null;
                // `GetLocalSymbol` searches the query scope directly, bypassing that scope's own
                // qualified-key splitting.
                result = scope.GetLocalSymbol(symbolKey, context, exceptionHandler, cancellationToken);
            }
            return result;
        }

        protected override Scope CreateClone()
        {
            // Only `Key` is set here, so any other state must come from the base clone logic.
            return new SqlCursorDeclareSymbol
            {
                Key = Key
            };
        }

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        protected new class SqlCursorDeclareSymbolSerializer : ScopeItemSerializer<SqlCursorDeclareSymbol>
        {
            public override long Key => 637859780547872199;

            protected override SqlCursorDeclareSymbol CreateObject(SerializerContext ctx)
            {
                return new SqlCursorDeclareSymbol();
            }

            protected override void DeserializeScope(SqlCursorDeclareSymbol node, SerializerContext ctx)
            {
                // Reads must mirror the write order in `SerializeScope`; here that is a single
                // field.
                node.Key = (ISymbolKey)ctx.Read();
            }

            protected override void SerializeScope(SqlCursorDeclareSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
            }
        }
    }
}
