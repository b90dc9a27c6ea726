/*
 * Narrows SparkKeyword to the values of SparkShallowDeepKeywords, converting each one to Keyword
 * by numeric cast, so the two enums must agree on the number of every shared member for Kind and
 * the looked-up text to match. An implicit conversion from the enum obtains the node from
 * SparkEmit.Instance. Everything about kind storage and comparison is inherited, so a node of this
 * type equals a plain SparkKeyword with the same code. It supplies its own type code, node index
 * and serializer key.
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
    public class SparkShallowDeepKeyword : SparkKeyword, IUnfixedAtom, ILocatable
    {
        /// <summary>
        /// RESERVED
        /// </summary>
        protected SparkShallowDeepKeyword() { }

        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkShallowDeepKeyword(string text, SparkShallowDeepKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkShallowDeepKeyword(SparkShallowDeepKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary/>
        public static implicit operator SparkShallowDeepKeyword(SparkShallowDeepKeywords kind) { return SparkEmit.Instance.ShallowDeepKeyword(kind); }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.ShallowDeepKeyword;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary/>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary/>
        private const long uniqueKey = 639276723765356027L;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new protected class Serializer : Atom.Serializer<SparkShallowDeepKeyword>
        {
            /// <inheritdoc/>
            protected override SparkShallowDeepKeyword CreateObject(SerializerContext ctx)
            {
                // The serializer starts from this blank node made by the protected parameterless
                // constructor, with kind left at 0.
                var node = new SparkShallowDeepKeyword();
                return node;
            }
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }
    }
}
