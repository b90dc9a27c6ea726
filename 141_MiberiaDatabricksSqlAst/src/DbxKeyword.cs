/*
 * Leaf node for a keyword: the numeric Keyword value is stored as a ushort kind and turned back
 * into text through ToText. Two keywords are equal when their kinds match. The explicit conversion
 * from Keyword goes through DbxEmit, and the exported serializer creates empty instances for the
 * base serializer to fill.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Databricks.Sql.Ast
{
    public class DbxKeyword : SqlAtom
    {
        private static readonly Nil InitToken = DbxLanguageServices.InitToken;

        /// <summary>
        /// Taken from Atom.GetNodeIndex once, when the type is initialized, and shared by every
        /// instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private ushort kind;

        internal DbxKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md) { }

        internal DbxKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

        protected DbxKeyword() : base() { }

        public static explicit operator DbxKeyword(Keyword keyword)
        {
            return DbxEmit.Instance.Keyword(keyword);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return DbxConstants.Keyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        [ExcludeFromCodeCoverage]
        public Keyword Kind
        {
            get { return (Keyword)kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        /// <summary>
        /// Stores the kind cut down to a ushort and returns text only when getText is true; the
        /// text is DbxKeywordExt.Values[kind].
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            this.kind = (ushort)value;
            if (!getText)
            {
                return null;
            }

            return ((Keyword)this.kind).ToText();
        }

        /// <summary>
        /// Compares only the kind, not text or location; anything that isn't a DbxKeyword, null
        /// included, gives false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            DbxKeyword otherKeyword = other as DbxKeyword;
            return otherKeyword != null && otherKeyword.kind == this.kind;
        }

        private const long uniqueKey = 639276723787795344L;


        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<DbxKeyword>
        {
            protected override DbxKeyword CreateObject(SerializerContext ctx)
            {
                // Returns an empty keyword; the base Atom serializer fills in its state.
                return new DbxKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
