/*
 * Builds the symbol-table entry for a table-valued function whose body holds several statements.
 * The function's own scope serves as its table reference. Only the key, the object name, the
 * schema name and the database name are cloned and serialized. The nested serializer writes and
 * reads these four values in a fixed order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

#nullable enable
namespace Miberia.AnsiSql.SymbolTable;

public class MultiStatementTableValuedFunction : SignatureSymbol, IMultiStatementTableValuedFunction
{
    /// <summary>
    /// Whatever the arguments, RequireExplicitSchema starts out false; only subclasses can change
    /// it, through its protected setter.
    /// </summary>
    internal MultiStatementTableValuedFunction(ISymbolKey key, string functionName, string schemaName, bool isBuiltInElement = false, string? databaseName = null)
        : base(key, functionName, schemaName, isBuiltInElement, databaseName)
    {
        RequireExplicitSchema = false;
    }

    // Parameterless constructor - required for serialization
    private MultiStatementTableValuedFunction()
    {
    }

    public bool RequireExplicitSchema { get; protected set;  }

    /// <summary>
    /// Returns the function itself, because its result columns live in its own scope rather than in
    /// a separate query.
    /// </summary>
    public Scope TableReference => this;

    public override ElementKind ReferencedElementKind => ElementKind.CreateFunction;

    public override string SymbolTypeName => "FUNCTION";

    /// <summary>
    /// The clone copies only the key and the three names, so RequireExplicitSchema keeps its
    /// default of false.
    /// </summary>
    protected override Scope CreateClone()
    {
        return new MultiStatementTableValuedFunction
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            DatabaseName = DatabaseName
        };
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class MultiStatementTableValuedFunctionSerializer
        : ScopeItemSerializer<MultiStatementTableValuedFunction>
    {
        public override long Key => 637759292705601420;

        protected override MultiStatementTableValuedFunction CreateObject(SerializerContext ctx)
        {
            return new MultiStatementTableValuedFunction();
        }

        /// <summary>
        /// Reads exactly the four values SerializeScope writes, in the same order.
        /// </summary>
        protected override void DeserializeScope(MultiStatementTableValuedFunction node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.DatabaseName = ctx.Read<string>();
        }

        protected override void SerializeScope(MultiStatementTableValuedFunction node, SerializerContext ctx)
        {
            ctx.Write<ISymbolKey>(node.Key);
            ctx.Write<string>(node.ObjectName);
            ctx.Write<string>(node.SchemaName);
            ctx.Write<string>(node.DatabaseName);
        }
    }
}
