/*
 * Defines the symbol-table entry for a constraint together with its serializer. The constraint
 * name is stored both as the base object name and as ConstraintName. CreateClone copies the key,
 * both names, the schema and the built-in flag. The nested serializer writes and reads those same
 * five values in one fixed order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.SymbolTable.Interfaces;
using ISerializerContext = Zenletia.Common.Serialization.SerializerContext;

namespace Miberia.T12Data.SymbolTable;

public class ConstraintSymbol : DdlSymbol, IConstraintSymbol
{
    /// <summary>
    /// constraintName goes to the base as the object name and is also kept in ConstraintName;
    /// schema and built-in flag default to null and false.
    /// </summary>
    public ConstraintSymbol(
        ISymbolKey key,
        string constraintName,
        string schemaName = default,
        bool isBuiltIn = default)
        : base(key, constraintName, schemaName, isBuiltIn)
    {
        ConstraintName = constraintName;
    }

    /// <summary>
    /// Parameterless constructor used by CreateClone and the serializer, which set the properties
    /// afterwards.
    /// </summary>
    private ConstraintSymbol()
    {
    }

    public override ElementKind ReferencedElementKind => ElementKind.CreateConstraint;
    public string ConstraintName { get; internal set; }

    public override string SymbolTypeName => "CONSTRAINT";

    /// <summary>
    /// Any property added to this class must also be copied here, or clones will lose it.
    /// </summary>
    protected override Scope CreateClone()
    {
        var cloned = new ConstraintSymbol
        {
            Key = Key,
            ConstraintName = ConstraintName,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            IsBuiltInElement = IsBuiltInElement
        };
        return cloned;
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class ConstraintSymbolSerializer : ScopeItemSerializer<ConstraintSymbol>
    {
        public override long Key => 636102371964026484;

        protected override ConstraintSymbol CreateObject(ISerializerContext ctx)
        {
            return new ConstraintSymbol();
        }

        /// <summary>
        /// Values are read in the exact order SerializeScope writes them: key, constraint name,
        /// object name, schema, built-in flag.
        /// </summary>
        protected override void DeserializeScope(ConstraintSymbol node, ISerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.ConstraintName = (string)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.IsBuiltInElement = (bool)ctx.Read();
        }

        /// <summary>
        /// Changing this order or adding a value requires the same change in DeserializeScope.
        /// </summary>
        protected override void SerializeScope(ConstraintSymbol node, ISerializerContext ctx)
        {
            ctx.Write<ISymbolKey>(node.Key);
            ctx.Write<string>(node.ConstraintName);
            ctx.Write<string>(node.ObjectName);
            ctx.Write<string>(node.SchemaName);
            ctx.Write<bool>(node.IsBuiltInElement);
        }
    }
}
