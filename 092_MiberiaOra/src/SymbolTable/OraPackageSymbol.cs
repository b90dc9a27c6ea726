namespace Miberia.Ora.SymbolTable;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Represents Package elements
/// </summary>
/// <seealso cref="DdlSymbol" />
public class OraPackageSymbol : DdlSymbol, IOraPackageSymbol
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OraPackageSymbol"/> class.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="packageName">Name of the package.</param>
    /// <param name="schemaCustomName">Name of the schema custom.</param>
    /// <param name="isBuiltInElement">if set to <c>true</c> [is built in element].</param>
    public OraPackageSymbol(ISymbolKey key, string packageName, string schemaCustomName, bool isBuiltInElement = false)
        : base(key, packageName, schemaCustomName, isBuiltInElement, string.Empty)
    {
        // PackageName is backed by ObjectName, so this also sets the name the base class already
        // received; both stay equal.
        PackageName = packageName;
    }

    private OraPackageSymbol()
    {
        // Only the clone and the deserializer use this constructor, and they fill every other
        // field afterwards; DatabaseName is set here so it is never null for a package.
        DatabaseName = string.Empty;
    }

    /// <summary>
    /// Gets the name of the package.
    /// </summary>
    /// <value>The name of the package.</value>
    public string PackageName { get => ObjectName; private set => ObjectName = value; }

    /// <summary>
    /// The OraCreatePackage for this symbol.
    /// </summary>
    public CompoundRef<OraCreatePackage>? SpecRef { get; set; }

    /// <summary>
    /// Gets the specification node.
    /// </summary>
    /// <returns>The OraCreatePackage specification, or null if not available.</returns>
    public OraCreatePackage? GetSpecNode() => SpecRef?.Get();

    /// <summary>
    /// Gets the kind of the Referenced element
    /// </summary>
    /// <value>The kind of the Referenced element</value>
    public override ElementKind ReferencedElementKind => ElementKind.CreatePackage;

    /// <summary>
    /// Gets the name of the symbol type.
    /// </summary>
    /// <value>
    /// The name of the symbol type.
    /// </value>
    public override string SymbolTypeName => "PACKAGE";

    /// <summary>
    /// Function responsible for creating the clone.
    /// </summary>
    /// <returns>
    /// The clone object
    /// </returns>
    protected override Scope CreateClone() =>
        new OraPackageSymbol
        {
            Key = Key,
            PackageName = PackageName,
            SchemaName = SchemaName,
            IsBuiltInElement = IsBuiltInElement,
            SpecRef = SpecRef,
        };

    /// <summary>
    /// Provides serialization services for <see cref="OraPackageSymbol"/> instances.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class OraPackageSymbolSerializer : ScopeItemSerializer<OraPackageSymbol>
    {
        /// <summary>
        /// Gets the key that allows the deserializer to identify the type of the serialized object.
        /// </summary>
        /// <value>The key.</value>
        public override long Key => 637572141115839624;

        /// <summary>
        /// Creates the instance of the object to be deserialized.
        /// </summary>
        /// <param name="ctx">The serializer context.</param>
        /// <returns>The new instance.</returns>
        protected override OraPackageSymbol CreateObject(SerializerContext ctx) => new OraPackageSymbol();

        /// <summary>
        /// Deserializes the specified node.
        /// Any references to other objects in the data stream must be resolved in this method, by calling the
        /// <see cref="SerializerReader.ResolveReferenceProc(long, System.Action{object?})">ResolveReferenceProc</see> method.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void DeserializeScope(OraPackageSymbol node, SerializerContext ctx)
        {
            // The read order must match SerializeScope exactly: key, name, schema, built-in flag,
            // then the spec flag. Reordering either side misreads every later field.
            node.Key = (ISymbolKey)ctx.Read();
            node.PackageName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.IsBuiltInElement = (bool)ctx.Read();
            // A leading flag records whether a spec reference follows, so a symbol without a spec
            // reads back with SpecRef left null instead of consuming a value that was never
            // written.
            var hasSpecRef = (bool)ctx.Read();
            if (hasSpecRef)
            {
                node.SpecRef = (CompoundRef<OraCreatePackage>?)ctx.Read();
            }
        }

        /// <summary>
        /// Serializes the specified node.
        /// </summary>
        /// <param name="node">The item.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void SerializeScope(OraPackageSymbol node, SerializerContext ctx)
        {
            // Fields are written in the order DeserializeScope reads them; any field added here
            // must be added there at the same position.
            ctx.Write(node.Key);
            ctx.Write(node.PackageName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.IsBuiltInElement);
            // The flag is written first so the reader knows whether the reference is present; a
            // null SpecRef writes only this flag.
            var hasSpecRef = node.SpecRef is not null;
            ctx.Write(hasSpecRef);
            if (hasSpecRef)
            {
                ctx.Write(node.SpecRef!);
            }
        }
    }
}
