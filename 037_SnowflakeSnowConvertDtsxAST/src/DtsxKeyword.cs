/*
 * Keyword atom whose kind, a Keyword value, is kept in a ushort field. Kinds arrive through the
 * base constructors and SetKind, which can also return the keyword's text via ToText. Equality
 * compares only the kind and ignores the text. An explicit cast from Keyword builds a node through
 * the DtsxEmit instance, and an exported serializer recreates empty nodes under a fixed key.
 */
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;

using SA = Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxKeyword : DtsxAtom, SA.IAtomWithKind<Keyword>
    {
        /// <summary>
        /// Holds the kind narrowed to 16 bits by SetKind; Kind and IntKind read it back.
        /// </summary>
        ushort kind;
        const long uniqueKey = 639276723910366745L;

        protected DtsxKeyword () { }
        internal DtsxKeyword (Keyword kind, ref SA.EmitMetadata md) : base((int)kind, ref md) { }
        internal DtsxKeyword (string text, Keyword kind, ref SA.AtomMetadata md) : base(text, (int)kind, ref md) { }
        internal DtsxKeyword (Keyword kind, ref SA.AtomMetadata md) : base((int)kind, ref md) { }

        public static explicit operator DtsxKeyword (Keyword keyword) => DtsxEmit.Instance.Keyword (keyword);

        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.Keyword;
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public new Keyword Kind => (Keyword)kind;
        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;
        [ExcludeFromCodeCoverage]
        protected override string SetKind (int value, bool getText)
        {
            kind = (ushort)value;
            // When getText is false, only the kind is stored and null is returned. Otherwise the
            // text comes from ToText, which throws for any keyword but Executable.
            if (!getText)
            {
                return null;
            }

            return ((Keyword)kind).ToText();
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals (SA.IAst other) => other is DtsxKeyword kw && kw.kind == kind;

        static readonly int nodeIndex = SA.Atom.GetNodeIndex ();

        /* #region (de)serialization */
        [Export (typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : SA.Atom.Serializer<DtsxKeyword>
        {
            protected override DtsxKeyword CreateObject (Zenletia.Common.Serialization.SerializerContext ctx) => new DtsxKeyword();
            public override long Key => uniqueKey;
        }

        /* #endregion */
    }
}
