/*
 * Wraps an AsymmetricSymmetricKeyword enum value as a keyword atom of the SQL tree, so it can
 * stand as a node, be converted from the bare enum, and be serialized. The implicit conversion
 * builds the node through SqlEmit.Instance. The nested serializer recreates an instance through
 * the protected parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    public class SqlAsymmetricSymmetricKeyword : SqlKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        const long uniqueKey = 639276723486650173L;

        protected SqlAsymmetricSymmetricKeyword() {}
        /// <summary>
        /// Both internal constructors cast the kind to the shared Keyword enum, so the base class
        /// stores it as a general keyword. One takes emit metadata; the other takes explicit source
        /// text with atom metadata.
        /// </summary>
        internal SqlAsymmetricSymmetricKeyword(Miberia.AnsiSql.AST.AsymmetricSymmetricKeyword kind, ref Zenletia.Common.AST.EmitMetadata md)
            : base((Keyword)kind, ref md) {}
        internal SqlAsymmetricSymmetricKeyword(string text, Miberia.AnsiSql.AST.AsymmetricSymmetricKeyword kind, ref Zenletia.Common.AST.AtomMetadata md)
            : base(text, (Keyword)kind, ref md) {}
        public static implicit operator SqlAsymmetricSymmetricKeyword(Miberia.AnsiSql.AST.AsymmetricSymmetricKeyword kind)
        {
            return SqlEmit.Instance.AsymmetricSymmetricKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AsymmetricSymmetricKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Computed once per type, when the class is initialized, through Atom.GetNodeIndex, and
        /// returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// The Export attribute lets MEF discover this serializer as an ISerializerDelegate,
        /// identified by the Key it returns.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlAsymmetricSymmetricKeyword>
        {
            protected override SqlAsymmetricSymmetricKeyword CreateObject(Serialization.SerializerContext ctx)
            {
                return new SqlAsymmetricSymmetricKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
