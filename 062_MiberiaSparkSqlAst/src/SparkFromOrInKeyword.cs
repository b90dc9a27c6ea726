/*
 * Represents the Spark keyword slot that accepts either FROM or IN as a single atom. The
 * FromOrInKeyword kind is cast to the shared Keyword enum before it reaches the base class.
 * Implicit conversion from a kind goes through SparkEmit. The nested serializer recreates
 * instances with the parameterless constructor and identifies itself by uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Spark.Sql.Ast
{
    public class SparkFromOrInKeyword : SparkKeyword, IUnfixedAtom
    {
        protected SparkFromOrInKeyword() { }
        /// <summary>
        /// Keeps the source text along with the kind, for atoms read from input.
        /// </summary>
        internal SparkFromOrInKeyword(string text, FromOrInKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Builds the atom from the kind alone, with emit metadata.
        /// </summary>
        internal SparkFromOrInKeyword(FromOrInKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        public static implicit operator SparkFromOrInKeyword(FromOrInKeyword kind)
            => SparkEmit.Instance.FromOrInKeyword(kind);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.FromOrInKeyword;

        const long uniqueKey = 639276723765356793;

        /// <summary>
        /// Computed once, when the type is initialized, and then shared by every instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExportAttribute(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SparkFromOrInKeyword>
        {
            protected override SparkFromOrInKeyword CreateObject(SerializerContext ctx) => new SparkFromOrInKeyword();

            public override long Key => uniqueKey;
        }
    }
}
