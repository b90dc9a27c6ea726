/*
 * Describes a built-in table-valued function as a signature symbol that also serves as its own
 * table reference. By the constructor defaults it is a built-in element with no database, needs no
 * explicit schema and is not deterministic. CreateClone and the serializer both carry the same
 * seven values. The serializer reads them back in the exact order it writes them, so a new field
 * must be added at the same position in both methods, and in the clone.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Represents a built-in user-defined table-valued function.
/// </summary>
public class BuiltInTableValuedFunction : SignatureSymbol, ITableValuedFunction
{
    /// <summary>
    /// Key, names and the built-in flag go to the signature base. Only the two flags below are
    /// stored by this class.
    /// </summary>
    public BuiltInTableValuedFunction(ISymbolKey key, string functionName, string schemaName,
        bool isBuiltInElement = true,
        string databaseName = null,
        bool requireExplicitSchema = false,
        bool isDeterministic = false)
        : base(key, functionName, schemaName, isBuiltInElement, databaseName)
    {
        RequireExplicitSchema = requireExplicitSchema;
        IsDeterministic = isDeterministic;
    }

    /// <summary>
    /// Parameterless form for CreateClone and the serializer, which fill every property afterwards.
    /// </summary>
    private BuiltInTableValuedFunction() { }

    public bool RequireExplicitSchema { get; protected set; }

    public bool IsDeterministic { get; protected set; }

    public override ElementKind ReferencedElementKind => ElementKind.CreateFunction;

    public override string SymbolTypeName => "FUNCTION";

    /// <summary>
    /// Returns the function itself, so callers that unwrap a table reference stop at this symbol.
    /// </summary>
    public Scope TableReference => this;

    protected override Scope CreateClone()
    {
        return new BuiltInTableValuedFunction()
        {
            Key = this.Key,
            ObjectName = this.ObjectName,
            SchemaName = this.SchemaName,
            DatabaseName = this.DatabaseName,
            IsBuiltInElement = this.IsBuiltInElement,
            RequireExplicitSchema = this.RequireExplicitSchema,
            IsDeterministic = this.IsDeterministic,
        };
    }

    #region Serialization

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class BuiltInTableValuedFunctionSerializer : ScopeItemSerializer<BuiltInTableValuedFunction>
    {
        public override long Key => 637759292805049311L;

        protected override BuiltInTableValuedFunction CreateObject(SerializerContext ctx)
        {
            return new BuiltInTableValuedFunction();
        }

        /// <summary>
        /// The read order must match SerializeScope exactly: key, object, schema, database, then
        /// the three flags.
        /// </summary>
        protected override void DeserializeScope(BuiltInTableValuedFunction node, SerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.DatabaseName = (string)ctx.Read();
            node.IsBuiltInElement = (bool)ctx.Read();
            node.RequireExplicitSchema = (bool)ctx.Read();
            node.IsDeterministic = (bool)ctx.Read();
        }

        protected override void SerializeScope(BuiltInTableValuedFunction node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.DatabaseName);
            ctx.Write(node.IsBuiltInElement);
            ctx.Write(node.RequireExplicitSchema);
            ctx.Write(node.IsDeterministic);
        }
    }

    #endregion
}
