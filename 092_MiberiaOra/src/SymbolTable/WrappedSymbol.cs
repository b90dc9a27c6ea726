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
/// Represents symbol used to wrap symbol of any kind
/// </summary>
/// <seealso cref="DdlSymbol" />
public class WrappedSymbol : DdlSymbol, IWrappedSymbol
{
    /// <summary>
    /// Initializes a new instance of the <see cref="WrappedSymbol"/> class.
    /// </summary>
    /// <param name="kind">Kind of the object</param>
    /// <param name="key">The key.</param>
    /// <param name="name">Name of the wrapper</param>
    /// <param name="schema">Schema of the wrapper</param>
    internal WrappedSymbol(ElementKind kind, ISymbolKey key, string name, string schema = "")
        : base(key, name, schema, false)
    {
        // The wrapped kind is fixed per instance, so one class can stand in for any element kind;
        // callers outside this assembly cannot create one.
        ReferencedElementKind = kind;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WrappedSymbol"/> class.
    /// This private constructor is used to create clones.
    /// </summary>
    private WrappedSymbol()
    {
    }

    /// <summary>
    /// Gets the kind of the object referenced by this instance.
    /// </summary>
    public sealed override ElementKind ReferencedElementKind { get; protected set; }

    /// <summary>
    /// Gets the name of the symbol type.
    /// </summary>
    /// <value>
    /// The name of the symbol type.
    /// </value>
    public override string SymbolTypeName => "WRAPPED";

    /// <summary>
    /// Function responsible for creating the clone.
    /// </summary>
    /// <returns>
    /// The clone object
    /// </returns>
    protected override Scope CreateClone() =>
        new WrappedSymbol
        {
            Key = Key,
            ObjectName = ObjectName,
            SchemaName = SchemaName,
            IsBuiltInElement = IsBuiltInElement,
            ReferencedElementKind = ReferencedElementKind,
        };

    /// <summary>
    /// Provides serialization services for <see cref="WrappedSymbol"/> instances.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class WrappedSymbolSerializer : ScopeItemSerializer<WrappedSymbol>
    {
        /// <summary>
        /// Gets the key that allows the deserializer to identify the type of the serialized object.
        /// </summary>
        /// <value>The key.</value>
        public override long Key => 638242344795151390;

        /// <summary>
        /// Creates the instance of the object to be deserialized.
        /// </summary>
        /// <param name="ctx">The serializer context.</param>
        /// <returns>The new instance.</returns>
        protected override WrappedSymbol CreateObject(SerializerContext ctx) => new WrappedSymbol();

        /// <summary>
        /// Deserializes the specified node.
        /// Any references to other objects in the data stream must be resolved in this method, by calling the
        /// <see cref="SerializerReader.ResolveReferenceProc(long, System.Action{object?})">ResolveReferenceProc</see> method.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void DeserializeScope(WrappedSymbol node, SerializerContext ctx)
        {
            // The read order must match SerializeScope exactly: key, name, schema, built-in flag,
            // then the referenced kind.
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.IsBuiltInElement = (bool)ctx.Read();
            // The kind is stored as a packed unsigned value and cast straight back to the enum.
            node.ReferencedElementKind = (ElementKind)ctx.ReadPacked();
        }

        /// <summary>
        /// Serializes the specified node.
        /// </summary>
        /// <param name="node">The item.</param>
        /// <param name="ctx">The serializer context.</param>
        protected override void SerializeScope(WrappedSymbol node, SerializerContext ctx)
        {
            // Fields are written in the order DeserializeScope reads them; any field added here
            // needs a matching read at the same position.
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.IsBuiltInElement);
            // Writing the kind is what lets a deserialized wrapper report the same referenced kind
            // as the one it was built with.
            ctx.WritePacked((uint)node.ReferencedElementKind);
        }
    }
}
