/*
 * Represents a T-SQL punctuator as an AST atom that keeps its kind in a 16-bit field and exposes
 * it as the Punctuator enum. SEquals compares nodes by that kind alone. A nested Serializer,
 * exported for MEF as an ISerializerDelegate, creates empty instances through the protected
 * constructor and reports uniqueKey as its key. SetKind can also return the kind's text through
 * PunctuatorExt.ToText, which uses the enum's integer value as an index into the Values table.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlPunctuator
    /// </summary>
    public class TSqlPunctuator : Miberia.AnsiSql.AST.SqlAtom, ISqlSynAtom
    {
        #region Constructors and Initializers

        /// <summary>
        /// Serializer.CreateObject calls this parameterless constructor.
        /// </summary>
        protected TSqlPunctuator() { }

        internal TSqlPunctuator(Punctuator kind, ref EmitMetadata md)
        : base((int)kind, ref md)
        { }

        internal TSqlPunctuator(string text, Punctuator kind, ref AtomMetadata md)
        : base(text, (int)kind, ref md)
        { }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.Punctuator;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Punctuator Kind
        {
            get
            {
                return (Punctuator)kind;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        /// <summary>
        /// Stores the value truncated to ushort, so 70000 becomes 70000 - 65536 = 4464. Returns
        /// null when getText is false; otherwise returns the text for the stored kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort) value;
            if (!getText) return null;
            return ((Punctuator)kind).ToText();
        }

        /// <summary>
        /// A class derived from TSqlPunctuator also passes the as check. A null argument or any
        /// other type gives false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            TSqlPunctuator p = other as TSqlPunctuator;
            return p != null
                   && p.kind == this.kind;
        }

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlPunctuator>, Zenletia.Common.Serialization.ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlPunctuator CreateObject(SerializerContext ctx)
            {
                return new TSqlPunctuator();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Static Initializer

        /// <summary>
        /// Static field initializers run in textual order. Reading this field therefore initializes
        /// TSqlLanguageServices before Atom.GetNodeIndex runs on the next line.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Unique Id

        private ushort kind;

        /// <summary>
        /// Returned by Serializer.Key; no other serializer in these files uses this value.
        /// </summary>
        private const long uniqueKey = 639276723842739941L;

        #endregion
    }

    public static class PunctuatorExt
    {
        private static readonly string[] Values = new string[0];

        /// <summary>
        /// A length mismatch throws here. The runtime then rethrows it as a
        /// TypeInitializationException on every later use of PunctuatorExt.
        /// </summary>
        static PunctuatorExt()
        {
            if (Values.Length != 0)
                throw new InvalidOperationException("Punctuator enumeration is out of sync.");
        }

        public static string ToText(this Punctuator keyword)
        {
            return Values[(int)keyword];
        }
    }
}
