/*
 * Specializes SparkKeyword for the SparkSetDropKeywords enum. Its values are turned into Keyword
 * by a plain numeric cast, so each member must share its number with the Keyword member it stands
 * for, or Kind and the keyword text will disagree. The implicit conversion lets callers pass a
 * SparkSetDropKeywords value where this node is expected, and it asks SparkEmit.Instance for the
 * node. Kind storage and equality come from SparkKeyword; the type code, node index and serializer
 * key are its own.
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
    public class SparkSetDropKeyword : SparkKeyword, IUnfixedAtom, ILocatable
    {
        /// <summary>
        /// RESERVED
        /// </summary>
        protected SparkSetDropKeyword() { }

        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkSetDropKeyword(string text, SparkSetDropKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// RESERVED
        /// </summary>
        internal SparkSetDropKeyword(SparkSetDropKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary/>
        public static implicit operator SparkSetDropKeyword(SparkSetDropKeywords kind) { return SparkEmit.Instance.SetDropKeyword(kind); }
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.SetDropKeyword;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary/>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary/>
        private const long uniqueKey = 639276723765355693L;
        /// <summary>
        /// RESERVED
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new protected class Serializer : Atom.Serializer<SparkSetDropKeyword>
        {
            /// <inheritdoc/>
            protected override SparkSetDropKeyword CreateObject(SerializerContext ctx)
            {
                // Blank instance for the exported serializer, which is told apart from
                // SparkKeyword's by its own uniqueKey.
                var node = new SparkSetDropKeyword();
                return node;
            }
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }
    }
}
