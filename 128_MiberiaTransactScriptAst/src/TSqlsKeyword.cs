/*
 * Keyword atom that stores its kind as a ushort and exposes it as the Keyword enum. The implicit
 * conversion from Keyword goes through TSqlsEmit. SetKind stores a kind and, when asked, returns
 * its text from TSqlsKeywordExt, which maps each kind to text by array index.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsKeyword : TSqlsAtom
    {
        internal TSqlsKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        internal TSqlsKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
        protected TSqlsKeyword() { }
        /// <summary>
        /// Lets a Keyword value be used wherever a TSqlsKeyword is expected.
        /// </summary>
        public static implicit operator TSqlsKeyword(Keyword keyword)
        {
            return TSqlsEmit.Instance.Keyword(keyword);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlsConstants.Keyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        public Keyword Kind
        {
            get { return (Keyword) kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Narrowed to ushort, so a value above 65535 keeps only its low 16 bits.
            kind = (ushort) value;
            if (!getText) return null;
            // Text is looked up only when getText is true; otherwise null is returned.
            return TSqlsKeywordExt.ToText((Keyword) kind);
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            TSqlsKeyword node = other as TSqlsKeyword;
            // Compares kind only; the as cast also accepts subclasses.
            return node != null && node.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<TSqlsKeyword>
        {
            protected override TSqlsKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlsKeyword();
            }

            public override long Key
            {
                get { return TSqlsKeyword.uniqueKey; }
            }
        }

        private ushort kind;
        private const long uniqueKey = 639276723910460058;
    }
    
    public static class TSqlsKeywordExt
    {
        /// <summary>
        /// The array index is the Keyword integer value: index 0 yields "GO".
        /// </summary>
        private static readonly string[] Values = {
                                                   "GO",
			                                      };

        static TSqlsKeywordExt()
        {
            // Runs once, before first use of the class. A length other than 1 throws, and the
            // runtime wraps that in TypeInitializationException.
            if (Values.Length != 1) throw new InvalidOperationException("Keyword enumeration is out of sync.");
        }

        public static string ToText(this Keyword keyword)
        {
            // Any keyword value outside 0..0 throws IndexOutOfRangeException.
            return Values[(int) keyword];

        }        
        
    }
    
}
