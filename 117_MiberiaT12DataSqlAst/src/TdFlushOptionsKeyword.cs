/*
 * Defines a keyword atom whose kind is a FlushOptions value, cast to Keyword when it is passed to
 * TdKeyword. The atom can be built from emitter metadata or from its source text. An implicit
 * conversion from FlushOptions creates it through TdEmit.Instance.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;    
    
    public class TdFlushOptionsKeyword : TdKeyword, IUnfixedAtom
    {
        #region Initialization and Metadata

        /// <summary>
        /// Takes no arguments and is used only by Serializer.CreateObject.
        /// </summary>
        private TdFlushOptionsKeyword() { }

        internal TdFlushOptionsKeyword(FlushOptions kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdFlushOptionsKeyword(string text, FlushOptions kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets a FlushOptions value be used wherever this keyword type is expected, by asking the
        /// emitter for the matching atom.
        /// </summary>
        public static implicit operator TdFlushOptionsKeyword(FlushOptions kind)
        {
            return TdEmit.Instance.FlushOptionsKeyword(kind);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => Miberia.T12Data.Sql.Ast.TdConstants.FlushOptionsKeyword;
        

        #endregion

        #region ImplicitNodeType

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// The index is fetched once from Atom.GetNodeIndex when the type is initialised, and every
        /// instance then returns that same value.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization
        /// <summary>
        /// The key reported by Serializer.Key; it tells the serializer which type a stored atom
        /// belongs to.
        /// </summary>
        private const long uniqueKey = 639276723624459627L;

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdFlushOptionsKeyword>
        {
            protected override TdFlushOptionsKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdFlushOptionsKeyword();
            }
            public override long Key => TdFlushOptionsKeyword.uniqueKey;
        }

        #endregion
    }
}
