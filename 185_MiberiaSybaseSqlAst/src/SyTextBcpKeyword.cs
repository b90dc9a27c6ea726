/*
 * Represents a TextBcp keyword as a Sybase keyword atom, casting each TextBcp value to the shared
 * Keyword type before passing it to the base constructor. Instances come from SyEmit, including
 * through the implicit conversion, and the nested serializer creates blank ones under its own key.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Sybase.Sql.Ast
{
    public class SyTextBcpKeyword
        : SyKeyword , global::Zenletia.Common.AST.IUnfixedAtom
    {
        /// <summary>
        /// Reads SyLanguageServices.InitToken when the class is first initialized.
        /// </summary>
        private static readonly Nil InitToken = SyLanguageServices.InitToken;

        private const long uniqueKey = 639276723919746581L;

        protected SyTextBcpKeyword()
            : base()
        { }

        /// <summary>
        /// Parsing constructor: keeps the given text together with the kind, which is cast to
        /// Keyword.
        /// </summary>
        internal SyTextBcpKeyword(
                 string text,
                 global::Miberia.Sybase.Sql.Ast.TextBcp kind,
            ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        /// <summary>
        /// Emitting constructor: passes only the kind, cast to Keyword, to the base.
        /// </summary>
        internal SyTextBcpKeyword(
                 global::Miberia.Sybase.Sql.Ast.TextBcp kind,
            ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        /// <summary>
        /// Allows a TextBcp value to be used where this keyword is expected, creating the node
        /// through SyEmit.
        /// </summary>
        public static implicit operator SyTextBcpKeyword(TextBcp kind)
        {
            return SyEmit.Instance.TextBcpKeyword(kind);
        }

        #region Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return global::Miberia.Sybase.Sql.Ast.SyConstants.TextBcpKeyword; } }

        /// <summary>
        /// One index per class, taken at type initialization.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return SyTextBcpKeyword.nodeIndex; } }

        #endregion


        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SyTextBcpKeyword>
        {
            protected override SyTextBcpKeyword CreateObject(SerializerContext ctx)
            {
                // Returns a blank keyword for the serializer to create.
                return new SyTextBcpKeyword();
            }//CreateObject

            public override long Key
            {
                get { return SyTextBcpKeyword.uniqueKey; }
            }
        }//Serializer

        #endregion

    }//SyTextBcpKeyword
}//namespace
