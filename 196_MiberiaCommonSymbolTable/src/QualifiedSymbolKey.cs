/*
 * Represents a multi-part symbol key as an ordered list of ISymbolKey parts. Key joins the parts'
 * keys with '.', ParentKey caches the first part and ChildKey caches the last. PruneParent and
 * PruneChild each drop one end: they return the lone remaining part when one is left, otherwise a
 * new qualified key. Equality and hashing both follow part order. A nested serializer writes the
 * part list and later refills it into an instance made by the private constructor.
 */
using System.Collections.Generic;
using Miberia.Common.SymbolTable.Interfaces;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Common.SymbolTable
{
    [ExcludeFromCodeCoverage]
    [DebuggerDisplay("QualifiedKey: {Key}")]
    public class QualifiedSymbolKey : IQualifiedSymbolKey
    {
        /// <summary>
        /// Not readonly because Deserialize replaces it on an instance that started with no list.
        /// </summary>
        private IList<ISymbolKey> key;

        private ISymbolKey parent;
        private ISymbolKey child;

        private const char KeyCharSeparator = '.';

        public QualifiedSymbolKey(IList<ISymbolKey> key)
        {
            this.key = key;
        }

        /// <summary>
        /// Only the serializer's CreateObject calls this, and key stays null until Deserialize
        /// assigns it.
        /// </summary>
        private QualifiedSymbolKey() { }

        public string Key
        {
            get
            {
                // Parts "A", "B" and "C" give "A.B.C".
                return string.Join(KeyCharSeparator.ToString(), key.Select(k => k.Key));
            }
        }

        public int KeyCount { get { return key.Count; } }

        public ISymbolKey ParentKey
        {
            get
            {
                if (this.parent == null)
                {
                    // Reads the first element through the enumerator, so an empty list leaves
                    // parent null and it is looked up again on the next read.
                    var pk = key.GetEnumerator();
                    if (pk.MoveNext())
                    {
                        this.parent = pk.Current;
                    }
                }
                return this.parent;
            }
        }

        public ISymbolKey ChildKey
        {
            get
            {
                return this.child ?? (this.child = this.key.Last());
            }
        }

        public ISymbolKey PruneChild()
        {
            // [A,B,C] becomes a new qualified key [A,B], while [A,B] yields A itself.
            var key = this.key.Take(this.key.Count - 1).ToList();
            if (key.Count == 1)
            {
                // Returning the bare part lets a caller that loops while the key is still
                // qualified stop at the last single key.
                return key.ElementAt(0);    
            }

            var result = new QualifiedSymbolKey(key);
            return result;
        }

        public ISymbolKey PruneParent()
        {
            var key = this.key.Skip(1).ToList();
            if (key.Count == 1)
            {
                return key.ElementAt(0);
            }

            var result = new QualifiedSymbolKey(key);
            return result;
        }

        public override bool Equals(object obj)
        {
            var that = obj as QualifiedSymbolKey;
            if (that == null) { return false; }

            // Order matters, so [A,B] differs from [B,A], and each part is compared with its own
            // Equals.
            return that.key.Count == this.key.Count && this.key.SequenceEqual(that.key);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = 249886028;

                foreach (var k in key)
                {
                    // Multiplying and XOR-ing part by part keeps the hash order-sensitive like
                    // SequenceEqual, and unchecked lets the product wrap on overflow.
                    result = (result * 397) ^ (k != null ? k.GetHashCode() : 0);
                }
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class QualifiedSymbolKeySerializer : SerializerDelegate<QualifiedSymbolKey>
        {
            public override long Key
            {
                get { return 636955964140251978L; }
            }

            protected override QualifiedSymbolKey CreateObject(SerializerContext ctx)
            {
                return new QualifiedSymbolKey();
            }

            protected override void Serialize(QualifiedSymbolKey node, SerializerContext ctx)
            {
                ctx.Write(node.key, (e, ctx2) => ctx2.Write(e));
            }

            protected override void Deserialize(QualifiedSymbolKey node, SerializerContext ctx)
            {
                // Reads the element count n, presizes the list with it and casts each read element
                // to ISymbolKey.
                base.Deserialize(node, ctx);

                node.key = ctx.ReadCollection(n => new List<ISymbolKey>(n),
                    (n, collection, ctx2) => collection.Add((ISymbolKey)ctx2.Read()));
            }
        }
    }
}
