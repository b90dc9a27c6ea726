namespace Miberia.Ora.SymbolTable;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

/// <summary>
/// Represents Function elements
/// <see href="https://docs.microsoft.com/en-us/sql/t-sql/language-elements/data-definition-language-ddl-statements?view=sql-server-2017"/>
/// </summary>
/// <seealso cref="ScalarFunction" />
/// <seealso cref="AnsiSql.SymbolTable.Interfaces.IEmbeddedObjectSymbol" />
public class PlFunctionSymbol : ScalarFunction, IEmbeddedObjectSymbol
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PlFunctionSymbol"/> class.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="procedureName">Name of the function.</param>
    /// <param name="schemaCustomName">Name of the schema.</param>
    /// <param name="isBuiltInElement">if set to <c>true</c> [is built in element].</param>
    /// <param name="type">The function type</param>
    /// <param name="databaseName">Name of the database.</param>
    /// <param name="parentObjectName">Name of the entity containing this function.</param>
    /// <param name="hasOnlyOneNestingLevel">Check if it has only one nesting level.</param>
    /// <param name="parentKind">Kind associated with the parent object</param>
    public PlFunctionSymbol(ISymbolKey key, string procedureName, string schemaCustomName, SqlSymbolType type, bool isBuiltInElement = false, string? databaseName = null, string parentObjectName = "", bool hasOnlyOneNestingLevel = false, ElementKind parentKind = ElementKind.CreatePackage)
        : base(key, procedureName, schemaCustomName, type, isBuiltInElement, databaseName)
    {
        // A non-empty parent name marks this function as nested inside another object, which
        // changes both its referenced kind and its qualified name.
        ParentObjectName = parentObjectName;
        ParentKind = parentKind;
        HasSingleNestingLevel = hasOnlyOneNestingLevel;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PlFunctionSymbol"/> class.
    /// </summary>
    protected PlFunctionSymbol()
    {
    }

    /// <summary>
    /// Gets the kind of the Referenced element
    /// </summary>
    /// <value>The kind of the Referenced element</value>
    public override ElementKind ReferencedElementKind
    {
        get
        {
            // Empty and null parent names are treated alike, so a standalone function is one with
            // no parent name at all.
            if (!string.IsNullOrEmpty(ParentObjectName))
            {
                // Nested inside a parent, the function is referenced as a method.
                return ElementKind.CreatePackageBodyFunction;
            }

            // Without a parent, the function is referenced as a standalone function.
            return ElementKind.CreateFunction;
        }
    }

    /// <summary>
    /// Gets the list of expected names for a reference to be valid.
    /// </summary>
    public override IList<string> Names =>
        [
            DatabaseName,
            SchemaName,
            ObjectQualifiedName,
        ];

    /// <summary>
    /// Based on the <see cref="ParentObjectName"/>, return or not the entire object name
    /// </summary>
    public string ObjectQualifiedName =>
        string.IsNullOrEmpty(ParentObjectName)
            ? ObjectName
            : $"{ParentObjectName}.{ObjectName}";

    /// <inheritdoc/>
    public ElementKind ParentElementKind => ParentKind;

    /// <inheritdoc/>
    public bool HasOnlyOneNestingLevel => HasSingleNestingLevel;

    /// <summary>
    /// These private properties back the public IEmbeddedObjectSymbol members; the clone and the
    /// nested serializer set them directly.
    /// </summary>
    private ElementKind ParentKind { get; set; }

    private string ParentObjectName { get; set; }

    private bool HasSingleNestingLevel { get; set; }

    /// <summary>
    /// Function responsible for creating the clone.
    /// </summary>
    /// <returns>
    /// The clone object
    /// </returns>
    protected override Scope CreateClone()
    {
        // Clone copies the parent name, kind and nesting flag so a cloned nested function keeps
        // its qualified name and referenced kind.
        return new PlFunctionSymbol
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            Type = Type,
            IsBuiltInElement = IsBuiltInElement,
            DatabaseName = DatabaseName,
            ParentObjectName = ParentObjectName,
            ParentKind = ParentKind,
            HasSingleNestingLevel = HasSingleNestingLevel,
        };
    }

    /// <summary>
    /// Provides serialization services for <see cref="PlFunctionSymbol"/> instances.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class PlFunctionSymbolSerializer : ScopeItemSerializer<PlFunctionSymbol>
    {
        /// <summary>
        /// Gets the key that allows the deserializer to identify the type of the serialized object.
        /// </summary>
        /// <value>The key.</value>
        public override long Key => 538970881741276959;

        /// <summary>
        /// Creates the instance of the object to be deserialized.
        /// </summary>
        /// <param name="ctx">The serializer context.</param>
        /// <returns>The new instance.</returns>
        protected override PlFunctionSymbol CreateObject(SerializerContext ctx) => new PlFunctionSymbol();

        /// <summary>
        /// Deserializes the specified node.
        /// Any references to other objects in the data stream must be resolved in this method, by calling the
        /// <see cref="SerializerReader.ResolveReferenceProc(long, System.Action{object?})">ResolveReferenceProc</see> method.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void DeserializeScope(PlFunctionSymbol node, SerializerContext ctx)
        {
            // The read order must match SerializeScope exactly: key, name, schema, type, built-in
            // flag, parent name, parent kind, nesting flag.
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.Type = (SqlSymbolType)ctx.Read();
            node.IsBuiltInElement = (bool)ctx.Read();
            node.ParentObjectName = (string)ctx.Read();
            // The parent kind is stored packed as an unsigned value and read back through int
            // before the enum cast, mirroring the uint write.
            node.ParentKind = (ElementKind)(int)ctx.ReadPacked();
            node.HasSingleNestingLevel = (bool)ctx.Read();
        }

        /// <summary>
        /// Serializes the specified node.
        /// </summary>
        /// <param name="node">The item.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void SerializeScope(PlFunctionSymbol node, SerializerContext ctx)
        {
            // Fields are written in the order DeserializeScope reads them; any field added here
            // needs a matching read at the same position.
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.Type);
            ctx.Write(node.IsBuiltInElement);
            ctx.Write(node.ParentObjectName);
            // The enum is written as a packed unsigned integer, so its stored form is its numeric
            // value; renumbering ElementKind changes what existing data reads back as.
            ctx.WritePacked((uint)node.ParentKind);
            ctx.Write(node.HasSingleNestingLevel);
        }
    }
}
