/*
 * Singleton factory for Tbl nodes. Document and CreateDocument both construct through the
 * validating TblDocument constructor, so either throws when a member is null. The Comments
 * overloads start from a default Comments value and add the four comment sequences, optionally
 * tied to atom text. Ident builds an identifier atom whose metadata comes from CreateEmitMetadata
 * for TblLanguageServices.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Xml.AST;

namespace Snowflake.SnowConvert.Seldavex.AST
{
    public class TblEmit : Emit
    {
        public static readonly TblEmit Instance = new TblEmit();

        [ExcludeFromCodeCoverage]
        private TblEmit()
        {
        }

        [ExcludeFromCodeCoverage]
        public TblDocument Document(XmElement root, XmLiteral xmlDeclaration)
        {
            return CreateDocument(root, xmlDeclaration);
        }

        [ExcludeFromCodeCoverage]
        internal TblDocument CreateDocument(XmElement root, XmLiteral xmlDeclaration)
        {
            return new TblDocument(root, xmlDeclaration);
        }

        [ExcludeFromCodeCoverage]
        public Comments Comments(
            Sequence<IComment> above = default, Sequence<IComment> left = default,
            Sequence<IComment> right = default, Sequence<IComment> below = default)
        {
            // The local starts as default and the value returned by Add is what the caller gets.
            Comments comments = default;
            return comments.Add(above, left, right, below);
        }

        [ExcludeFromCodeCoverage]
        public Comments Comments(string atomText,
            Sequence<IComment> above = default, Sequence<IComment> left = default,
            Sequence<IComment> right = default, Sequence<IComment> below = default)
        {
            Comments comments = default;
            return comments.Add(atomText, above, left, right, below);
        }

        [ExcludeFromCodeCoverage]
        public TblIdent Ident(
            string value,
            Comments comments = default)
        {
            // md is a default local passed by ref; CreateEmitMetadata fills it with the language
            // services and comments and returns a reference that the TblIdent constructor takes
            // directly.
            EmitMetadata md = default;
            return new TblIdent(value, ref CreateEmitMetadata(TblLanguageServices.Instance, comments, ref md));
        }
    }
}
