/*
 * Supplies the keys that index Python symbols in scopes: a plain key for single names, and a
 * factory that turns dotted names into qualified keys made of one key per segment. The key text
 * lives in a field of the base SymbolKey, so this type reads and writes it through reflection.
 * That lets the binary serializer restore the text after the private constructor has passed null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [DebuggerDisplay("SymbolKey: {Key}")]
    [DebuggerDisplay("SymbolKey: {Key}")]
    public class PySymbolKey : SymbolKey
    {
        public PySymbolKey(string key) : base(key)
        {
        }

        private PySymbolKey() : base(null)
        {
        }

        /// <summary>
        /// Hides the base member with access to the inherited field named "key" through reflection,
        /// so that the serializer can set it after construction.
        /// </summary>
        public new string Key
        {
            get => ReflectionHelper.GetInheritedField<string>(this, "key");
            private set => ReflectionHelper.SetInheritedField(this, "key", value);
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class PySymbolKeySerializer : SerializerDelegate<PySymbolKey>
        {
            public override long Key
            {
                get { return 637900476256696364; }
            }

            protected override PySymbolKey CreateObject(SerializerContext ctx)
            {
                return new PySymbolKey();
            }

            protected override void Deserialize(PySymbolKey node, SerializerContext ctx)
            {
                // The base part is read before the key text, and the key string is assigned last.
                base.Deserialize(node, ctx);
                node.Key = (string)ctx.Read();
            }

            protected override void Serialize(PySymbolKey node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
            }
        }
    }

    public static class PySymbolKeyFactory
    {
        public static ISymbolKey CreateKey(string name)
        {
            // For example, "a.b.c" becomes a qualified key of plain SymbolKey parts "a", "b", "c",
            // and "a..b" gives parts "a" and "b". A name such as ".a" leaves a single part after
            // empty entries are removed, so it falls through to a PySymbolKey that keeps the dot.
            // A null name throws at IndexOf.
            if (name.IndexOf('.') != -1)
            {
                string[] qualifiedName = name.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (qualifiedName.Length > 1)
                {
                    var nameParts = new List<ISymbolKey>(System.Linq.Enumerable.Select(qualifiedName, i => new SymbolKey(i)));
                    return new QualifiedSymbolKey(nameParts);
                }
            }

            return new PySymbolKey(name);
        }
    }
}
