namespace Miberia.Ora.SymbolTable;

using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

/// <summary>
/// Represents Procedure elements
/// <see href="https://docs.microsoft.com/en-us/sql/t-sql/language-elements/data-definition-language-ddl-statements?view=sql-server-2017"/>
/// </summary>
/// <seealso cref="ProcedureSymbol" />
public class OraProcedureSymbol : ProcedureSymbol
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OraProcedureSymbol"/> class.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="procedureName">Name of the procedure.</param>
    /// <param name="schemaName">Name of the schema.</param>
    /// <param name="parametersNameList">The paramenters name list</param>
    /// <param name="databaseName">Name of the database.</param>
    /// <param name="containsCommit">Check if procedure contains a commit statement</param>
    /// <param name="raisesNoDataFoundOnlyFromOwnStatements">Check if procedure raises NO_DATA_FOUND exception only from its own statements</param>
    public OraProcedureSymbol(ISymbolKey key, string procedureName, string schemaName, ImmutableList<string> parametersNameList, string databaseName, bool containsCommit, bool raisesNoDataFoundOnlyFromOwnStatements)
        : base(key, procedureName, schemaName, parametersNameList, false, databaseName, containsCommit, false)
    {
        // The base constructor is passed a fixed false for the built-in flag and for
        // ProducesResultSet, so only this Oracle-specific flag is set here.
        RaisesNoDataFoundOnlyFromOwnStatements = raisesNoDataFoundOnlyFromOwnStatements;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OraProcedureSymbol"/> class.
    /// This protected constructor is used to create clones.
    /// </summary>
    protected OraProcedureSymbol()
    {
    }

    /// <summary>
    /// Gets a value indicating whether procedure raises NO_DATA_FOUND exception only from its own statements.
    /// </summary>
    public bool RaisesNoDataFoundOnlyFromOwnStatements { get; private set; }

    /// <summary>
    /// Function responsible for creating the clone.
    /// </summary>
    /// <returns>
    /// The clone object
    /// </returns>
    protected override Scope CreateClone()
    {
        // Every field written by the serializer is copied, so a clone and a round-tripped symbol
        // carry the same state. ParametersNameList is immutable, so sharing it between clone and
        // source cannot leak changes.
        return new OraProcedureSymbol
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            IsBuiltInElement = IsBuiltInElement,
            ParametersNameList = ParametersNameList,
            DatabaseName = DatabaseName,
            ContainsCommit = ContainsCommit,
            ProducesResultSet = ProducesResultSet,
            RaisesNoDataFoundOnlyFromOwnStatements = RaisesNoDataFoundOnlyFromOwnStatements,
        };
    }

    /// <summary>
    /// Provides serialization services for <see cref="OraProcedureSymbol"/> instances.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class OraProcedureSymbolSerializer : ScopeItemSerializer<OraProcedureSymbol>
    {
        /// <summary>
        /// Gets the key that allows the deserializer to identify the type of the serialized object.
        /// </summary>
        /// <value>The key.</value>
        public override long Key => 538969881741276961;

        /// <summary>
        /// Creates the instance of the object to be deserialized.
        /// </summary>
        /// <param name="ctx">The serializer context.</param>
        /// <returns>The new instance.</returns>
        protected override OraProcedureSymbol CreateObject(SerializerContext ctx) => new OraProcedureSymbol();

        /// <summary>
        /// Deserializes the specified node.
        /// Any references to other objects in the data stream must be resolved in this method, by calling the
        /// <see cref="SerializerReader.ResolveReferenceProc(long, System.Action{object?})">ResolveReferenceProc</see> method.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void DeserializeScope(OraProcedureSymbol node, SerializerContext ctx)
        {
            // The read order must match SerializeScope exactly; both sides list the same nine
            // fields in the same sequence.
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.IsBuiltInElement = (bool)ctx.Read();
            // The list is read as a mutable collection and then made immutable; if the stored
            // collection is null the property ends up null rather than empty.
            node.ParametersNameList = ctx.ReadCollection<List<string>>(_ => [], (_, set, ctx) => set.Add(ctx.Reader.ReadString()))?.ToImmutableList();
            node.DatabaseName = (string)ctx.Read();
            node.ContainsCommit = (bool)ctx.Read();
            node.ProducesResultSet = (bool)ctx.Read();
            node.RaisesNoDataFoundOnlyFromOwnStatements = (bool)ctx.Read();
        }

        /// <summary>
        /// Serializes the specified node.
        /// </summary>
        /// <param name="node">The item.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void SerializeScope(OraProcedureSymbol node, SerializerContext ctx)
        {
            // Fields are written in the order DeserializeScope reads them; keep both methods in
            // step when adding a field.
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.IsBuiltInElement);
            // Each parameter name is written as a plain string, matching the ReadString used for
            // each element on the read side.
            ctx.Write(node.ParametersNameList, (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.DatabaseName);
            ctx.Write(node.ContainsCommit);
            ctx.Write(node.ProducesResultSet);
            ctx.Write(node.RaisesNoDataFoundOnlyFromOwnStatements);
        }
    }
}
