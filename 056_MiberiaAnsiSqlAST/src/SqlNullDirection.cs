/*
 * Represents a null-direction modifier as a keyword node: each NullDirection value is cast to
 * Keyword and stored through the SqlKeyword base. An implicit conversion lets callers pass a bare
 * NullDirection wherever this node is expected.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST.Interfaces;

    /// <summary>
    /// Represents a null direction modifier.
    /// </summary>
    public class SqlNullDirection : SqlKeyword, IModifier
    {
        private const long uniqueKey = 639276723486652338L;

        #region Factory

        private SqlNullDirection()
        {
        }

        internal SqlNullDirection(NullDirection kind, ref EmitMetadata md) :
            base((Keyword) kind, ref md) { }

        internal SqlNullDirection(string text, NullDirection kind, ref AtomMetadata md) :
            base(text, (Keyword) kind, ref md) { }

        /// <summary>
        /// Delegates to SqlEmit, so conversions use the same creation path as other emitted
        /// keywords.
        /// </summary>
        public static implicit operator SqlNullDirection(NullDirection modifier)
        {
            return SqlEmit.Instance.NullDirection(modifier);
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NullDirection; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// Computed once for the type, when the static field is initialized.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        #region Serializer
        [Export(typeof(ISerializerDelegate))] // make compositional
        new class Serializer : SqlKeyword.Serializer // use the same as the custom base
        {
            /// <summary>
            /// Only object creation is overridden, so a read-back node is a SqlNullDirection rather
            /// than a plain SqlKeyword.
            /// </summary>
            protected override SqlKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlNullDirection();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }
}
