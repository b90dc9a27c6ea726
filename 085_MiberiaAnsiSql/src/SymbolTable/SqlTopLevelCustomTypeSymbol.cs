/*
 * Models a user-defined top-level type as a DDL symbol tagged with the CREATE TYPE element kind.
 * It carries a symbol-type Kind and a SqlType Value, which the public constructor always sets to
 * UserDefined. Name resolution goes to the base scope first. When the symbol found there is a lazy
 * scope, it attaches the context's root scope to it and returns the symbol that scope points to.
 * The clone and the nested serializer both carry the same seven fields, and the serializer reads
 * them in the order it writes them.
 */
using System.Collections.Concurrent;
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
public class SqlTopLevelCustomTypeSymbol : DdlSymbol, ISqlCustomTypeSymbol
{
    public SqlTopLevelCustomTypeSymbol(ISymbolKey key, string customTypeName, string schemaCustomName,
        ISqlSymbolType kind, bool isBuiltInElement = false, string databaseName = "")
        : base(key, customTypeName, schemaCustomName, isBuiltInElement, databaseName)
    {
        Kind = kind;
        Value = SqlType.UserDefined;
    }
    
    /// <summary>
    /// Leaves every property unset so the clone and the serializer can fill them through object
    /// initializers and private setters.
    /// </summary>
    protected internal SqlTopLevelCustomTypeSymbol()
    {
    }
    
    public ISqlSymbolType Kind { get; private set; }
    
    public SqlType Value { get; private set; }
    
    public override ElementKind ReferencedElementKind => ElementKind.CreateType;
    
    public override string SymbolTypeName => "TYPE";

    protected override ISymbol ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context,
        ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        var resolved = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);
        // The root must be set before GetSymbolReference is called. With a null context, the root
        // is set to null.
        if (resolved is ISqlLazyScope lazyScope)
        {
            lazyScope.SetRoot(context?.RootScope);
            return lazyScope.GetSymbolReference(context, exceptionHandler, cancellationToken);
        }

        return resolved;
    }

    protected override Scope CreateClone() => new SqlTopLevelCustomTypeSymbol
    {
        Key = Key,
        Value = Value,
        ObjectName = ObjectName,
        SchemaName = SchemaName,
        DatabaseName = DatabaseName,
        Kind = Kind,
        IsBuiltInElement = IsBuiltInElement,
    };
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class SqlTopLevelCustomTypeSymbolSerializer : ScopeItemSerializer<SqlTopLevelCustomTypeSymbol>
    {
        public override long Key => 637516551949475567;
        protected override SqlTopLevelCustomTypeSymbol CreateObject(SerializerContext ctx) => new ();
        protected override void DeserializeScope(SqlTopLevelCustomTypeSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            // Value is written cast to int and read back as SqlType, so the enum's numeric values
            // must stay stable for stored data to read back correctly.
            node.Value = ctx.Read<SqlType>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.DatabaseName = ctx.Read<string>();
            // Kind is read as the concrete SqlSymbolType and assigned through the ISqlSymbolType
            // property, so the stored value must decode as that type.
            node.Kind = ctx.Read<SqlSymbolType>();
            node.IsBuiltInElement = ctx.Read<bool>();
        }

        protected override void SerializeScope(SqlTopLevelCustomTypeSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write((int)node.Value);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.DatabaseName);
            ctx.Write(node.Kind);
            ctx.Write(node.IsBuiltInElement);
        }
    }
}
