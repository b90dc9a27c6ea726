using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Symbol table registration for SQL Server / Azure Synapse external DATA SOURCE
/// definitions. Extends <see cref="DdlSymbol"/> so CREATE/DROP lifecycle tracking
/// works through the standard DDL expectation flow.
/// </summary>
/// <remarks>
/// This is a data-layer artifact used to point external tables at storage locations.
/// It is not a code-consumable object (no SELECT/INSERT/EXECUTE usage), but it needs
/// symbol registration for lifecycle tracking and for CREATE EXTERNAL TABLE validation
/// to verify DATA_SOURCE references.
/// </remarks>
public class TSqlExternalDataSourceSymbol : DdlSymbol
{
    /// <summary>
    /// User-created data sources are never built-in, so isBuiltInElement is fixed to false.
    /// </summary>
    public TSqlExternalDataSourceSymbol(ISymbolKey key, string objectName, string schemaName, string databaseName, string sourceType, string location, bool hasCredential) : base(key, objectName, schemaName: schemaName, isBuiltInElement: false, databaseName: databaseName)
    {
        SourceType = sourceType;
        Location = location;
        HasCredential = hasCredential;
    }

    /// <summary>
    /// Used by CreateClone and the serializer, which set every property through initializers or
    /// Deserialize.
    /// </summary>
    private TSqlExternalDataSourceSymbol()
    { }

    /// <summary>
    /// SQL Server external data source types: "HADOOP", "RDBMS", "BLOB_STORAGE",
    /// "SNOWFLAKE", "AZURE_BLOB_STORAGE" (SQL Server 2022).
    /// </summary>
    public string SourceType { get; private set; } = string.Empty;

    /// <summary>
    /// The LOCATION value from the CREATE EXTERNAL DATA SOURCE statement
    /// (e.g., an ABFS URI, an HTTPS URL, or a connection string fragment).
    /// </summary>
    public string Location { get; private set; } = string.Empty;

    /// <summary>
    /// Whether the data source references a database-scoped credential via
    /// the CREDENTIAL = '...' option.
    /// </summary>
    public bool HasCredential { get; private set; }

    /// <inheritdoc/>
    public override string SymbolTypeName => nameof(TSqlExternalDataSourceSymbol);

    /// <inheritdoc/>
    protected override Scope CreateClone()
    {
        // The clone copies every persisted field. A new property must be added here and to both
        // SerializeScope and DeserializeScope, or clones and reloaded symbols lose it.
        return new TSqlExternalDataSourceSymbol()
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            DatabaseName = DatabaseName,
            IsBuiltInElement = IsBuiltInElement,
            SourceType = SourceType,
            Location = Location,
            HasCredential = HasCredential,
        };
    }

    /// <summary>
    /// Serializer for TSqlExternalDataSourceSymbol. Registered via MEF for persistence.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class TSqlExternalDataSourceSymbolSerializer : ScopeItemSerializer<TSqlExternalDataSourceSymbol>
    {
        /// <summary>
        /// Serializer keys must be unique across delegates; the file format serializer uses the
        /// next value, ending in 0002.
        /// </summary>
        public override long Key => 639017371024680001L;

        protected override TSqlExternalDataSourceSymbol CreateObject(SerializerContext ctx)
        {
            return new TSqlExternalDataSourceSymbol();
        }

        protected override void DeserializeScope(TSqlExternalDataSourceSymbol node, SerializerContext ctx)
        {
            // The field order must match SerializeScope exactly. The stream carries no field
            // names, so a swapped pair of strings would load into the wrong properties without
            // error.
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.DatabaseName = ctx.Read<string>();
            node.IsBuiltInElement = ctx.Read<bool>();
            node.SourceType = ctx.Read<string>();
            node.Location = ctx.Read<string>();
            node.HasCredential = ctx.Read<bool>();
        }

        protected override void SerializeScope(TSqlExternalDataSourceSymbol node, SerializerContext ctx)
        {
            // Order written: key, object, schema, database, built-in flag, source type, location,
            // credential flag.
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.DatabaseName);
            ctx.Write(node.IsBuiltInElement);
            ctx.Write(node.SourceType);
            ctx.Write(node.Location);
            ctx.Write(node.HasCredential);
        }
    }
}
