using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents the 'CommentOn' ast node
    /// </summary>
    /// <para>Origin Parser Node: CommentOn</para>
    /// <para>Teradata Reserved Word: FALSE</para>
    /// <para>Teradata Reference Documentation: TRUE</para>
    /// <para>T12Data Reserved Word: FALSE</para>
    /// <para>Original Source: Keyword(CommentOn) </para>
    ///
    /// <para>CST contain information about the file path, the character positions in the source code and
    /// other information of the input file.</para>
    public class TdCommentOnAlias
        : TdKeyword, IAtom, IUnfixedAtom
    {
        /// <summary>
        /// Parameterless constructor is used only by the serializer, which fills the state
        /// afterwards.
        /// </summary>
        private TdCommentOnAlias() { }

        /// <summary>
        /// Constructor used for keywords created as part of grammar synthetization.
        /// </summary>
        /// <para>%ast(NoMemberMapping:list), Grammar synthetization is executed by the compiler, so
        /// when the compiler is executed to generate new AST nodes no members are mapped.</para>
        internal TdCommentOnAlias(CommentOnKind kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Constructor called from lexer that constructs the appropriate token with the symbol as its value.
        /// </summary>
        /// <para>T12Data Rule [146]: CommentOn  TOKEN.%empty.COMMENT.ON</para><para>The Teradata reserved keywords are marked as reserved.</para><para>Check out https://www.docs.teradata.com/ for more documentation.</para>
        internal TdCommentOnAlias(string text, CommentOnKind kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Allows a CommentOnKind to be used where the keyword node is expected; it is created with
        /// default metadata, so it carries no source text or position.
        /// </summary>
        public static implicit operator TdCommentOnAlias(CommentOnKind kind)
        {
            return TdEmit.Instance.CommentOnAlias(kind, default);
        }

        #region Atom overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CommentOnAlias;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Computed once per type when the class is initialized, so every instance shares the same
        /// node index.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion

        #region Serialization constructor
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer
            : Atom.Serializer<TdCommentOnAlias>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TdCommentOnAlias CreateObject(SerializerContext ctx)
            {
                return new TdCommentOnAlias();
            }

            public override long Key => TdCommentOnAlias.uniqueKey;
        }

        /// <summary>
        /// Serialization key for this keyword type; it must stay unique and unchanged for stored
        /// data to load.
        /// </summary>
        private const long uniqueKey = 639276723624459774;
        #endregion
    }
}
