/*
 * Defines a keyword atom whose kind is an EnvironmentOrEnvKeyword value cast to Keyword for the
 * TdsKeyword base. It can be created from emit metadata, from source text with atom metadata, or
 * implicitly from a kind value through TdsEmit. The nested Serializer recreates instances by key.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLEnvironmentKeyword : TdsKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Used only by the Serializer's CreateObject in the code here.
        /// </summary>
        private TdsMLEnvironmentKeyword()
        {
        }

        internal TdsMLEnvironmentKeyword(
            EnvironmentOrEnvKeyword kind,
            ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Like the constructor above, but also passes the source text to the base.
        /// </summary>
        internal TdsMLEnvironmentKeyword(
            string text,
            EnvironmentOrEnvKeyword kind,
            ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets an EnvironmentOrEnvKeyword value stand where this type is expected, with creation
        /// routed through TdsEmit.Instance.
        /// </summary>
        public static implicit operator TdsMLEnvironmentKeyword(
            EnvironmentOrEnvKeyword kind)
        {
            return TdsEmit.Instance.MLEnvironmentKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLEnvironmentKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Assigned once when the type is initialized, so every instance reports the same
        /// NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private const long uniqueKey = 639276723739526354L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : 
            Atom.Serializer<TdsMLEnvironmentKeyword>
        {
            protected override TdsMLEnvironmentKeyword CreateObject(
                SerializerContext ctx)
            {
                return new TdsMLEnvironmentKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
