namespace Miberia.Ora.SymbolTable;

using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

/// <summary>
/// Represents Procedure elements
/// <see href="https://docs.microsoft.com/en-us/sql/t-sql/language-elements/data-definition-language-ddl-statements?view=sql-server-2017"/>
/// </summary>
/// <seealso cref="ProcedureSymbol" />
/// <seealso cref="IEmbeddedObjectSymbol" />
public class PlProcedureSymbol : ProcedureSymbol, IEmbeddedObjectSymbol
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PlProcedureSymbol"/> class.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="procedureName">Name of the procedure.</param>
    /// <param name="schemaCustomName">Name of the schema.</param>
    /// <param name="parametersNameList">The paramenters name list</param>
    /// <param name="isBuiltInElement">if set to <c>true</c> [is built in element].</param>
    /// <param name="databaseName">Name of the database.</param>
    /// <param name="parentObjectName">Name of the entity containing this procedure.</param>
    /// <param name="hasOnlyOneNestingLevel">Check if it has only one nesting level.</param>
    /// <param name="parentKind">Kind associated with the parent object</param>
    /// <param name="raisesNoDataFoundOnlyFromOwnStatements">Check if procedure raises NO_DATA_FOUND exception only from its own statements</param>
    public PlProcedureSymbol(ISymbolKey key, string procedureName, string schemaCustomName, ImmutableList<string> parametersNameList, bool isBuiltInElement = false, string? databaseName = null, string parentObjectName = "", bool hasOnlyOneNestingLevel = false, ElementKind parentKind = ElementKind.CreatePackage, bool raisesNoDataFoundOnlyFromOwnStatements = false)
        : base(key, procedureName, schemaCustomName, parametersNameList, isBuiltInElement, databaseName)
    {
        // A non-empty parent name marks the procedure as nested, which switches its referenced
        // kind to a method and prefixes its qualified name, for example parent PKG and name P give
        // "PKG.P".
        ParentObjectName = parentObjectName;
        ParentKind = parentKind;
        HasSingleNestingLevel = hasOnlyOneNestingLevel;
        RaisesNoDataFoundOnlyFromOwnStatements = raisesNoDataFoundOnlyFromOwnStatements;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PlProcedureSymbol"/> class.
    /// </summary>
    protected PlProcedureSymbol()
    {
    }

    /// <summary>
    /// Gets the kind of the Referenced element
    /// </summary>
    /// <value>The kind of the Referenced element</value>
    public override ElementKind ReferencedElementKind
    {
        // Empty and null parent names both count as no parent.
        get
        {
            if (!string.IsNullOrEmpty(ParentObjectName))
            {
                // Nested inside a parent, the procedure is referenced as a stored method.
                return ElementKind.CreatePackageBodyProcedure;
            }

            // Without a parent, the procedure is referenced as a standalone stored procedure.
            return ElementKind.CreateProcedure;
        }
    }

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
    /// Gets a value indicating whether procedure raises NO_DATA_FOUND exception only from its own statements.
    /// </summary>
    public bool RaisesNoDataFoundOnlyFromOwnStatements { get; private set; }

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
    /// These private properties back the public IEmbeddedObjectSymbol members and are set only by
    /// the constructor, the clone and the serializer.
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
        // Clone copies the parent data and the NO_DATA_FOUND flag so the clone resolves to the
        // same qualified name and kind as the source.
        return new PlProcedureSymbol
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            DatabaseName = DatabaseName,
            IsBuiltInElement = IsBuiltInElement,
            ParametersNameList = ParametersNameList,
            ParentObjectName = ParentObjectName,
            ParentKind = ParentKind,
            HasSingleNestingLevel = HasSingleNestingLevel,
            RaisesNoDataFoundOnlyFromOwnStatements = RaisesNoDataFoundOnlyFromOwnStatements,
        };
    }

    /// <summary>
    /// Provides serialization services for <see cref="PlProcedureSymbol"/> instances.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class PlProcedureSymbolSerializer : ScopeItemSerializer<PlProcedureSymbol>
    {
        /// <summary>
        /// Gets the key that allows the deserializer to identify the type of the serialized object.
        /// </summary>
        /// <value>The key.</value>
        public override long Key => 538969881741276660;

        /// <summary>
        /// Creates the instance of the object to be deserialized.
        /// </summary>
        /// <param name="ctx">The serializer context.</param>
        /// <returns>The new instance.</returns>
        protected override PlProcedureSymbol CreateObject(SerializerContext ctx) => new PlProcedureSymbol();

        /// <summary>
        /// Deserializes the specified node.
        /// Any references to other objects in the data stream must be resolved in this method, by calling the
        /// <see cref="SerializerReader.ResolveReferenceProc(long, System.Action{object?})">ResolveReferenceProc</see> method.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void DeserializeScope(PlProcedureSymbol node, SerializerContext ctx)
        {
            // The read order must match SerializeScope exactly; both sides list the same nine
            // fields in the same sequence.
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.IsBuiltInElement = (bool)ctx.Read();
            // The names are read into a mutable list and then made immutable; a null stored
            // collection leaves the property null.
            node.ParametersNameList = ctx.ReadCollection<List<string>>(_ => [], (_, set, ctx) => set.Add(ctx.Reader.ReadString()))?.ToImmutableList();
            node.ParentObjectName = (string)ctx.Read();
            // The parent kind is stored packed as an unsigned value and read back through int
            // before the enum cast.
            node.ParentKind = (ElementKind)(int)ctx.ReadPacked();
            node.HasSingleNestingLevel = (bool)ctx.Read();
            node.RaisesNoDataFoundOnlyFromOwnStatements = (bool)ctx.Read();
        }

        /// <summary>
        /// Serializes the specified node.
        /// </summary>
        /// <param name="node">The item.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void SerializeScope(PlProcedureSymbol node, SerializerContext ctx)
        {
            // Fields are written in the order DeserializeScope reads them; keep both methods in
            // step when adding a field.
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.IsBuiltInElement);
            ctx.Write(node.ParametersNameList, (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.ParentObjectName);
            // The enum goes out as its numeric value, so changing ElementKind numbering alters how
            // stored data reads back.
            ctx.WritePacked((uint)node.ParentKind);
            ctx.Write(node.HasSingleNestingLevel);
            ctx.Write(node.RaisesNoDataFoundOnlyFromOwnStatements);
        }
    }
}
