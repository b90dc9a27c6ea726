/*
 * Narrows SparkKeyword to the members of SparkTablesViewsKeywords, which reach the Keyword enum by
 * numeric cast, so their numbers must match the Keyword members they represent or the inherited
 * Kind and text lookup will point at other words. The implicit conversion lets a
 * SparkTablesViewsKeywords value stand in for the node by asking SparkEmit.Instance to create it.
 * Equality is the inherited code-only comparison; the type code, node index and serializer key
 * belong to this class.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Provides a partially read-only keyword <see cref="St"/> node.
    /// </summary>
    public class SparkTablesViewsKeyword : SparkKeyword, IUnfixedAtom, ILocatable
    {
        /// <summary>
        /// RESERVED
        /// </summary>
        protected SparkTablesViewsKeyword() { }

        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkTablesViewsKeyword(string text, SparkTablesViewsKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkTablesViewsKeyword(SparkTablesViewsKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary/>
        public static implicit operator SparkTablesViewsKeyword(SparkTablesViewsKeywords kind) { return SparkEmit.Instance.TablesViewsKeyword(kind); }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.TablesViewsKeyword;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary/>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary/>
        private const long uniqueKey = 639276723765356249L;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new protected class Serializer : Atom.Serializer<SparkTablesViewsKeyword>
        {
            /// <inheritdoc/>
            protected override SparkTablesViewsKeyword CreateObject(SerializerContext ctx)
            {
                // Creates the blank node that deserialization starts from, with kind still at its
                // default 0, under this type's own uniqueKey.
                var node = new SparkTablesViewsKeyword();
                return node;
            }
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }
    }
}
