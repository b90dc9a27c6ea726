/*
 * Represents a strip-mode keyword as a Sybase keyword atom, casting each StripMode value to the
 * shared Keyword type before passing it to the base constructor. Nodes are made by SyEmit,
 * directly or through the implicit conversion from StripMode. The nested serializer creates blank
 * instances under this type's own key.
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
    public class SyStripModeKeyword
        : SyKeyword , global::Zenletia.Common.AST.IUnfixedAtom
    {
        /// <summary>
        /// Reads SyLanguageServices.InitToken when the class is first initialized.
        /// </summary>
        private static readonly Nil InitToken = SyLanguageServices.InitToken;

        private const long uniqueKey = 639276723919746463L;

        protected SyStripModeKeyword()
            : base()
        { }

        /// <summary>
        /// Parsing constructor: keeps the given text alongside the kind, which is cast to Keyword.
        /// </summary>
        internal SyStripModeKeyword(
                 string text,
                 global::Miberia.Sybase.Sql.Ast.StripMode kind,
            ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        /// <summary>
        /// Emitting constructor: receives only the kind, cast to Keyword, and leaves the text to
        /// the base.
        /// </summary>
        internal SyStripModeKeyword(
                 global::Miberia.Sybase.Sql.Ast.StripMode kind,
            ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        /// <summary>
        /// Lets a StripMode stand wherever this keyword is expected, creating the node through
        /// SyEmit.
        /// </summary>
        public static implicit operator SyStripModeKeyword(StripMode kind)
        {
            return SyEmit.Instance.StripModeKeyword(kind);
        }

        #region Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return global::Miberia.Sybase.Sql.Ast.SyConstants.StripModeKeyword; } }

        /// <summary>
        /// Taken once per class at type initialization and shared by all instances.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return SyStripModeKeyword.nodeIndex; } }

        #endregion


        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SyStripModeKeyword>
        {
            protected override SyStripModeKeyword CreateObject(SerializerContext ctx)
            {
                // Returns a blank keyword for the serializer to create.
                return new SyStripModeKeyword();
            }//CreateObject

            public override long Key
            {
                get { return SyStripModeKeyword.uniqueKey; }
            }
        }//Serializer

        #endregion

    }//SyStripModeKeyword
}//namespace
