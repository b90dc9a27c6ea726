/*
 * Represents a view as a DDL symbol whose columns come from the query it wraps. Query takes the
 * first child scope reference; when that is itself a data-origin object, it follows it once to
 * that object's own query. Symbols and ResolveSymbol both look at the view's own entries first and
 * then fall back to the query's, so a view with no declared columns exposes the query's columns.
 * The clone and the nested serializer carry seven fields, and the serializer reads them in the
 * order it writes them.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S2094:Classes should not be empty", Justification = "This class is used for a serializer")]
public class ViewSymbol : DdlSymbol, IViewSymbol, IRequireExplicitSchema
{
    protected internal ViewSymbol(ISymbolKey key, string viewName, string schemaCustomName,
        string referenceTableName = null,
        bool isBuiltInElement = false, bool requireExplicitSchema = false, string databaseName = "")
        : base(key, viewName, schemaCustomName, isBuiltInElement, databaseName)

    {
        ReferenceTableName = referenceTableName;
        RequireExplicitSchema = requireExplicitSchema;
    }
    
    protected ViewSymbol()
    {
    }

    public bool RequireExplicitSchema { get; protected set; }
    public string ReferenceTableName { get; protected set; }
    public override bool IsBuiltInCatalogObject => IsBuiltInElement;
    public IScope Query
    {
        get
        {
            // Only one level is followed: if the first scope is a data-origin object its Query is
            // returned as it is, otherwise the scope itself is returned.
            var scope = GetScopeFromReference(Scopes.FirstOrDefault());
            return scope is IDataOriginObject queriedSymbol
                ? queriedSymbol.Query
                : scope;
        }
    }

    public override ElementKind ReferencedElementKind => ElementKind.CreateView;
    
    /// <summary>
    /// A null Query gives a null reference. A non-null Query that is not a Scope makes the cast
    /// throw InvalidCastException.
    /// </summary>
    public Scope TableReference => (Scope)Query;
    
    public override string SymbolTypeName => "VIEW";

    /// <summary>
    /// Example: a view with no declared columns over a query with columns a and b reports a and b.
    /// With no query either, it reports an empty sequence.
    /// </summary>
    public override IEnumerable<ISymbol> Symbols => base.Symbols?.Any() == true
        ? base.Symbols
        : Query?.Symbols ?? [];

    protected override ISymbol ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context,
        ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        // A column declared on the view wins. The query scope is asked only when the base lookup
        // returns null, and only if the query implements ISqlScope.
        var column = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken) ??
                     (Query as ISqlScope)?.GetLocalSymbol(symbolKey, context, exceptionHandler, cancellationToken);

        return SetupRepositoryIfRequired(column);
    }

    protected override Scope CreateClone() => new ViewSymbol
    {
        Key = Key,
        ObjectName = ObjectName,
        SchemaName = SchemaName,
        ReferenceTableName = ReferenceTableName,
        IsBuiltInElement = IsBuiltInElement,
        DatabaseName = DatabaseName,
        RequireExplicitSchema = RequireExplicitSchema
    };
    
    
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected class ViewSymbolSerializer : ScopeItemSerializer<ViewSymbol>
    {
        public override long Key => 636955964140251738;

        protected override ViewSymbol CreateObject(SerializerContext ctx) => new();

        protected override void DeserializeScope(ViewSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.ReferenceTableName = ctx.Read<string>();
            node.IsBuiltInElement = ctx.Read<bool>();
            node.DatabaseName = ctx.Read<string>();
            node.RequireExplicitSchema = ctx.Read<bool>();
        }

        protected override void SerializeScope(ViewSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.ReferenceTableName);
            ctx.Write(node.IsBuiltInElement);
            ctx.Write(node.DatabaseName);
            ctx.Write(node.RequireExplicitSchema);
        }
    }
}
