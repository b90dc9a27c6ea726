/*
 * Defines the symbol-table entry for a macro and its serializer. The macro name goes to the
 * signature base as the object name and is also kept in MacroName. CreateClone rebuilds the symbol
 * through the public constructor. The nested serializer round-trips the key, macro name, schema
 * and built-in flag in a fixed order.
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

public class MacroSymbol : SignatureSymbol, IMacroSymbol
{
    /// <summary>
    /// schemaName and isBuiltIn default to null and false; the macro name doubles as the base
    /// object name.
    /// </summary>
    public MacroSymbol(
        ISymbolKey key,
        string macroName,
        string schemaName = default,
        bool isBuiltIn = default)
        : base(key, macroName, schemaName, isBuiltIn)
    {
        MacroName = macroName;
    }

    /// <summary>
    /// Parameterless constructor used only by the serializer, which fills the properties
    /// afterwards.
    /// </summary>
    private MacroSymbol()
    {
    }

    public override ElementKind ReferencedElementKind => ElementKind.CreateMacro;

    public string MacroName { get; internal set; }

    public override string SymbolTypeName => "MACRO";

    protected override Scope CreateClone()
    {
        // Cloning passes through the public constructor, so the base object name is set again from
        // MacroName.
        return new MacroSymbol(Key, MacroName, SchemaName, IsBuiltInElement);
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class MacroSymbolSerializer : ScopeItemSerializer<MacroSymbol>
    {
        public override long Key => 538969881747132979;

        protected override MacroSymbol CreateObject(ISerializerContext ctx)
        {
            return new MacroSymbol();
        }

        /// <summary>
        /// Values are read in the same order SerializeScope writes them: key, macro name, schema,
        /// built-in flag.
        /// </summary>
        protected override void DeserializeScope(MacroSymbol node, ISerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.MacroName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.IsBuiltInElement = (bool)ctx.Read();
        }

        /// <summary>
        /// Any change here must be mirrored in DeserializeScope so the two orders keep matching.
        /// </summary>
        protected override void SerializeScope(MacroSymbol node, ISerializerContext ctx)
        {
            ctx.Write<ISymbolKey>(node.Key);
            ctx.Write<string>(node.MacroName);
            ctx.Write<string>(node.SchemaName);
            ctx.Write<bool>(node.IsBuiltInElement);
        }
    }
}
