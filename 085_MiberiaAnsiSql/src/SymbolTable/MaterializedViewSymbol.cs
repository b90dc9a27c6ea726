/*
 * Represents a materialized view as a view symbol that reports the CreateMaterializedView element
 * kind. Its type name is "MATERIALIZED VIEW". Cloning and serialization cover six fields: the key,
 * object, schema and reference table names, the built-in flag and the database name. The nested
 * serializer writes and reads these six fields in the same fixed order.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Zenletia.Common.Tools;

#nullable enable
namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Represents a Materialized View symbol in the symbol table.
/// </summary>
public class MaterializedViewSymbol : ViewSymbol, IMaterializedViewSymbol
{
    /// <summary>
    /// Passes no schema name, so the schema is left to the base ViewSymbol constructor.
    /// </summary>
    protected internal MaterializedViewSymbol(ISymbolKey key,
        string materializedViewName,
        string? tableReference = null,
        bool isBuiltInElement = false) : base(key, materializedViewName, tableReference, isBuiltInElement: isBuiltInElement)
    {
    }

    /// <summary>
    /// Here databaseName defaults to an empty string, whereas the function symbols in this
    /// namespace default it to null.
    /// </summary>
    protected internal MaterializedViewSymbol(ISymbolKey key,
        string materializedViewName,
        string? schemaCustomName,
        string? tableReference = null,
        bool isBuiltInElement = false,
        string? databaseName = "") : base(key, materializedViewName, schemaCustomName, tableReference, isBuiltInElement, databaseName: databaseName)
    {
    }

    // Parameterless constructor - required for serialization
    private MaterializedViewSymbol()
    {
    }

    public override ElementKind ReferencedElementKind => ElementKind.CreateMaterializedView;
        
    public new string SymbolTypeName => "MATERIALIZED VIEW";

    /// <summary>
    /// Unlike the function symbols, this clone also carries ReferenceTableName and
    /// IsBuiltInElement.
    /// </summary>
    protected override Scope CreateClone()
    {
        return new MaterializedViewSymbol
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            ReferenceTableName = ReferenceTableName,
            IsBuiltInElement = IsBuiltInElement,
            DatabaseName = DatabaseName
        };
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class MaterializedViewSymbolSerializer
    : ScopeItemSerializer<MaterializedViewSymbol>
    {
        public override long Key => 637660051664457355;

        protected override MaterializedViewSymbol CreateObject(SerializerContext ctx)
        {
            return new MaterializedViewSymbol();
        }

        /// <summary>
        /// Reads the same six values, in the same order, that SerializeScope writes below. The bool
        /// sits between the reference table name and the database name, so a mismatch in position
        /// shifts every later read.
        /// </summary>
        protected override void DeserializeScope(MaterializedViewSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.ReferenceTableName = ctx.Read<string>();
            node.IsBuiltInElement = ctx.Read<bool>();
            node.DatabaseName = ctx.Read<string>();
        }

        protected override void SerializeScope(MaterializedViewSymbol node, SerializerContext ctx)
        {
            ctx.Write<ISymbolKey>(node.Key);
            ctx.Write<string>(node.ObjectName);
            ctx.Write<string>(node.SchemaName);
            ctx.Write<string>(node.ReferenceTableName);
            ctx.Write<bool>(node.IsBuiltInElement);
            ctx.Write<string>(node.DatabaseName);
        }
    }
}
