/*
 * Defines the symbol-table entry for a join index and its serializer. The symbol acts as a
 * data-origin object. Query follows its first scope reference, unwrapping one nested data origin.
 * Symbols and symbol resolution fall back to that query when the index has none of its own. The
 * serializer stores only the key, object name, schema and database.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using ISerializerContext = Zenletia.Common.Serialization.SerializerContext;

namespace Miberia.T12Data.SymbolTable;

public class JoinIndexSymbol : DdlSymbol, IDataOriginObject
{
    /// <summary>
    /// The built-in flag is always false for join indexes created through this constructor.
    /// </summary>
    public JoinIndexSymbol(
        ISymbolKey key,
        string name,
        string schemaName = default,
        string databaseName = default)
        : base(key, name, schemaName, false, databaseName)
    {
    }

    private JoinIndexSymbol()
    {
    }

    /// <summary>
    /// Uses only the first scope reference; if that scope is itself a data-origin object, its Query
    /// is returned (one level), otherwise the scope itself is returned, or null.
    /// </summary>
    public IScope Query
    {
        get
        {
            var scope = GetScopeFromReference(Scopes.FirstOrDefault());
            return scope is IDataOriginObject dataOrigin ? dataOrigin.Query : scope;
        }
    }

    public override ElementKind ReferencedElementKind => ElementKind.CreateJoinIndex;

    public override string SymbolTypeName => "JOIN INDEX";

    /// <summary>
    /// The index's own symbols win when there is at least one; otherwise the query's symbols are
    /// used, and an empty sequence replaces null.
    /// </summary>
    public override IEnumerable<ISymbol> Symbols
        => (base.Symbols?.Any() == true ? base.Symbols : Query?.Symbols) ?? [];

    /// <summary>
    /// Only the key and the three names are copied; symbols and scope references are not set on the
    /// clone.
    /// </summary>
    protected override Scope CreateClone()
    {
        var cloned = new JoinIndexSymbol
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            DatabaseName = DatabaseName
        };
        return cloned;
    }

    /// <summary>
    /// Lookup first tries the index's own scope, then the query's local symbols when the query is
    /// an ISqlScope; the result, possibly null, goes through SetupRepositoryIfRequired.
    /// </summary>
    protected override ISymbol ResolveSymbol(
        ISymbolKey symbolKey,
        SymbolResolutionContext context,
        ExceptionHandler exceptionHandler,
        CancellationToken cancellationToken)
    {
        var resolvedSymbol = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);
        resolvedSymbol ??= (Query as ISqlScope)?.GetLocalSymbol(symbolKey, context, exceptionHandler, cancellationToken);

        return SetupRepositoryIfRequired(resolvedSymbol);
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class JoinIndexSymbolSerializer : ScopeItemSerializer<JoinIndexSymbol>
    {
        public override long Key => 638830500000000001;

        protected override JoinIndexSymbol CreateObject(ISerializerContext ctx)
        {
            return new JoinIndexSymbol();
        }

        /// <summary>
        /// Read order must match SerializeScope: key, object name, schema, database.
        /// </summary>
        protected override void DeserializeScope(JoinIndexSymbol node, ISerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.DatabaseName = (string)ctx.Read();
        }

        protected override void SerializeScope(JoinIndexSymbol node, ISerializerContext ctx)
        {
            ctx.Write<ISymbolKey>(node.Key);
            ctx.Write<string>(node.ObjectName);
            ctx.Write<string>(node.SchemaName);
            ctx.Write<string>(node.DatabaseName);
        }
    }
}
