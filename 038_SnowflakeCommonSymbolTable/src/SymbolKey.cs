/*
 * A simple symbol key that wraps one name string and compares by that string. A serializer
 * delegate writes the string and reads it back.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    [DebuggerDisplay("SymbolKey: {key}")]
    [ExcludeFromCodeCoverage]
    public class SymbolKey : ISymbolKey
    {
        private string key;
        public string Key => key;

        public SymbolKey(string key)
        {
            this.key = key;
        }

        private SymbolKey() {} // for serializer

        public override bool Equals(object obj)
        {
            // Null, and any object that isn't a SymbolKey (including other ISymbolKey types),
            // compares unequal.
            return Equals(obj as SymbolKey);
        }

        public bool Equals(SymbolKey other)
        {
            // Uses ordinal, case-sensitive string comparison. Two keys that both hold a null
            // string are equal.
            return other != null && key == other.key;
        }

        public override int GetHashCode()
        {
            // Consistent with Equals, since equal strings give equal hashes. A null key hashes
            // through the default comparer, which returns 0 for null.
            return 249886028 + EqualityComparer<string>.Default.GetHashCode(key);
        }

        #region Serialization mumbo-jumbo

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SymbolKeySerializer : SerializerDelegate<SymbolKey>
        {
            public override long Key => 638847430338842520L;

            protected override SymbolKey CreateObject(SerializerContext ctx)
            {
                return new SymbolKey();
            }

            protected override void Serialize(SymbolKey node, SerializerContext ctx)
            {
                // The key string is the only value written.
                ctx.Write(node.key);
            }

            protected override void Deserialize(SymbolKey node, SerializerContext ctx)
            {
                base.Deserialize(node, ctx);
                // The key is read back from the single value that Serialize writes.
                node.key = (string)ctx.Read();
            }
        }

        #endregion
    }
}
