/*
 * Wraps one string segment as a symbol key with value equality, and registers a serializer that
 * stores just that string.
 */
using Zenletia.Common.Serialization;
using System.Collections.Generic;
using Zenletia.Common.Store;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Common.SymbolTable
{
    /// <summary>
    /// Provides a key for simple indexing (i.e. single segment).
    /// </summary>
    [DebuggerDisplay("SymbolKey: {key}")]
    [ExcludeFromCodeCoverage]
    public class SymbolKey : Interfaces.ISymbolKey
    {
        private string? key;
        public string Key => key!;

        public SymbolKey(string key)
        {
            this.key = key;
        }

        // Constructor for serializer
        private SymbolKey()
        {
        }

        /// <summary>
        /// Two keys are equal when their strings are equal by ordinal comparison, which includes
        /// both being null. The hash comes from the same string, so equal keys hash alike, as
        /// HashSet and dictionary lookups need.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return Equals(obj as SymbolKey);
        }
        public bool Equals(SymbolKey? other)
        {
            return other != null &&
                   key == other.key;
        }
        public override int GetHashCode()
        {
            return 249886028 + EqualityComparer<string?>.Default.GetHashCode(key);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class SymbolKeySerializer : SerializerDelegate<SymbolKey>
        {
            public override long Key => 636955964140251968L;

            protected override SymbolKey CreateObject(SerializerContext ctx)
            {
                return new SymbolKey();
            }

            protected override void Serialize(SymbolKey node, SerializerContext ctx)
            {
                ctx.Write(node.key);
            }
            /// <summary>
            /// The parameterless constructor leaves the key null, so Key returns null until this
            /// reads the stored string.
            /// </summary>
            protected override void Deserialize(SymbolKey node, SerializerContext ctx)
            {
                base.Deserialize(node, ctx);
                node.key = (string?)ctx.Read();
            }
        }
    }
}
