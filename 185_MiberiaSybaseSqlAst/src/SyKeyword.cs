/*
 * Maps each Sybase keyword to its SQL text and defines the leaf node that carries one keyword in
 * the syntax tree. The keyword table is the Transact-SQL keyword list followed by the Sybase-only
 * words, and ToText indexes it by the enum's integer value, so the table's order must match that
 * numbering. SyKeyword stores only the numeric kind and gets its text back through ToText when the
 * base class asks via SetKind.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Sybase.Sql.Ast {

    public static class SyKeywordExt
    {
        /// <summary>
        /// Positions matter: the Transact-SQL entries come first and the Sybase words are appended
        /// after them, so a Sybase keyword's index is the inherited count plus its place in this
        /// array.
        /// </summary>
        public static readonly string[] Values = new List<string>()
            .Concat(TSqlKeywordExt.Values)
            .Concat(new string[] { "ALLPAGES", "BCP", "BYTE", "CLIENT", "COMMENTS", "CONSOLE", "DATAPAGES", "DATAROWS", "DBSPACE", "DELIMITED", "ENCODING", "ESCAPES", "EVENT", "HEXADECIMAL", "INFO", "IQ", "INTRODUCED", "LOCK", "LTRIM", "OPENSTRING", "PUBLISHER", "QUOTE", "QUOTES", "RLV", "RTRIM", "START", "STATUS", "STORE", "STRIP", "SUBPARTITION", "UTC", "VARIABLE", "WARNING" })
            .ToArray();

        static SyKeywordExt()
        {
            // Adding or removing a word in either list changes the total, and the resulting
            // exception surfaces as a TypeInitializationException on first use of this class.
            if (Values.Length != 1021)
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
        }

        /// <summary>
        /// A value outside the table's range throws IndexOutOfRangeException rather than returning
        /// null.
        /// </summary>
        public static string ToText(this Keyword keyword) => Values[(int)keyword];
    }

    public class SyKeyword : SqlAtom
    {
        static readonly Nil InitToken = SyLanguageServices.InitToken;
        static readonly int nodeIndex = GetNodeIndex();
        /// <summary>
        /// The kind is kept as a ushort, so SetKind truncates any larger value passed to it.
        /// </summary>
        ushort kind;

        protected SyKeyword()                                                                 { }
        internal SyKeyword(Keyword kind, ref EmitMetadata md)                       : base((int)kind, ref md) { }
        internal SyKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
        public static explicit operator SyKeyword(Keyword keyword) => SyEmit.Instance.Keyword(keyword);

        [ExcludeFromCodeCoverage] protected override int AstType  => SyConstants.Keyword;
        [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
        [ExcludeFromCodeCoverage] public    Keyword Kind => (Keyword)kind;
        [ExcludeFromCodeCoverage] protected override int IntKind => kind;
        /// <summary>
        /// The text is looked up only when getText is true; otherwise null is returned and just the
        /// kind is stored.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override string SetKind(int value, bool getText) { kind = (ushort)value; return getText ? SyKeywordExt.ToText((Keyword)kind) : null; }

        /// <summary>
        /// Equality compares only the keyword kind, so two keywords with different source text but
        /// the same kind count as equal.
        /// </summary>
        [ExcludeFromCodeCoverage] public override bool SEquals(IAst other) => other is SyKeyword otherT && otherT.kind == kind;

        const long uniqueKey = 639276723919746800;

        [Export(typeof(ISerializerDelegate))]
        class Serializer : Atom.Serializer<SyKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// The parameterless constructor leaves kind at zero; the base serializer is expected
            /// to set it afterwards.
            /// </summary>
            protected override SyKeyword CreateObject(SerializerContext ctx) => new SyKeyword();
            public override long Key => uniqueKey;
        }
    }

}
