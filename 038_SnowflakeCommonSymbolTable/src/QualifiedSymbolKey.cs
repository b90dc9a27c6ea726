/*
 * Represents a dotted, multi-part symbol key as an ordered list of single keys. Key joins the
 * parts' own keys with '.', and ParentKey and ChildKey cache the first and last parts. PruneParent
 * and PruneChild drop one end and return a plain ISymbolKey once a single part is left. Equality
 * compares the parts in order. A nested serializer writes the part list and later restores it into
 * an instance made by the private constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    [ExcludeFromCodeCoverage]
    [DebuggerDisplay("QualifiedKey: {Key}")]
    public class QualifiedSymbolKey : IQualifiedSymbolKey
    {
        /// <summary>
        /// Ordered parts, outermost first: ParentKey reads the first entry and ChildKey the last.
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
        /// Called only by the serializer's CreateObject; key stays null until Deserialize fills it.
        /// </summary>
        private QualifiedSymbolKey()
        {
        }

        /// <summary>
        /// Parts whose keys are "a", "b" and "c" give "a.b.c".
        /// </summary>
        public string Key => string.Join(KeyCharSeparator.ToString(), key.Select(k => k.Key));

        public ISymbolKey ParentKey
        {
            get
            {
                // The first part is cached after the first read; on an empty list parent stays
                // null and the enumerator is tried again on every call.
                if (parent == null)
                {
                    IEnumerator<ISymbolKey> keyEnumerator = key.GetEnumerator();
                    if (keyEnumerator.MoveNext())
                    {
                        parent = keyEnumerator.Current;
                    }
                }
                return parent;
            }
        }

        public ISymbolKey ChildKey
        {
            get
            {
                if (child == null)
                {
                    // Last() throws on an empty list, so this needs at least one part.
                    child = key.Last();
                }
                return child;
            }
        }

        public ISymbolKey PruneChild()
        {
            // Parts a,b,c give a qualified key a.b, while parts a,b give the plain key a. One part
            // leaves an empty list, which is returned as a qualified key with no parts.
            List<ISymbolKey> newKey = key.Take(key.Count - 1).ToList();
            if (newKey.Count == 1)
            {
                return newKey.ElementAt(0);
            }

            return new QualifiedSymbolKey(newKey);
        }

        public ISymbolKey PruneParent()
        {
            // Mirror of PruneChild: parts a,b,c give b.c, and parts a,b give plain b.
            List<ISymbolKey> newKey = key.Skip(1).ToList();
            if (newKey.Count == 1)
            {
                return newKey.ElementAt(0);
            }

            return new QualifiedSymbolKey(newKey);
        }

        public override bool Equals(object obj)
        {
            QualifiedSymbolKey other = obj as QualifiedSymbolKey;
            // The cheap count check runs first; SequenceEqual then compares the parts pairwise
            // with each part's own Equals.
            return other != null
                && other.key.Count == key.Count
                && key.SequenceEqual(other.key);
        }

        public override int GetHashCode() => 249886028 + EqualityComparer<IList<ISymbolKey>>.Default.GetHashCode();


        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class QualifiedSymbolKeySerializer : SerializerDelegate<QualifiedSymbolKey>
        {
            public override long Key => 638847429971219510L;

            protected override QualifiedSymbolKey CreateObject(SerializerContext ctx)
            {
                return new QualifiedSymbolKey();
            }

            protected override void Serialize(QualifiedSymbolKey node, SerializerContext ctx)
            {
                // Each part is written through the context, so its own registered serializer
                // handles it.
                ctx.Write(node.key, (e, ctx) => ctx.Write(e));
            }

            protected override void Deserialize(QualifiedSymbolKey node, SerializerContext ctx)
            {
                base.Deserialize(node, ctx);
                // Parts are read back in the order they were written and cast to ISymbolKey.
                node.key = ctx.ReadCollection<List<ISymbolKey>>(
                    n => new List<ISymbolKey>(n),
                    (n, collection, ctx) => collection.Add((ISymbolKey)ctx.Read()));
            }
        }

    }

}
