/*
 * Defines TdKeyword, the node that holds one Keyword value as a ushort and gives its subclasses
 * Kind, keyword text and structural equality. It also defines five more narrow-family subclasses
 * built on it in the same way. Constructors pass the kind to SqlAtom as an int. In this file the
 * kind field is written only by SetKind, which truncates the value to 16 bits and returns the
 * keyword text only when asked. Subclasses cast their own enums to Keyword, so they all share
 * TdKeyword's storage and comparison. Each subclass adds its own serializer, factory conversion
 * through TdEmit.Instance and type constants.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Base keyword node. Its only instance state here is kind; subclasses add static members but
    /// no instance fields.
    /// </summary>
    public class TdKeyword : SqlAtom
    {
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Holds the Keyword number. It is read back by Kind and IntKind, so any Keyword number
        /// above 65535 would not survive storage.
        /// </summary>
        private ushort kind;

        /// <summary>
        /// The serializer key for plain TdKeyword nodes. It differs from every subclass's key.
        /// </summary>
        private const long uniqueKey = 639276723624455389L;

        #region Serialization

        /// <summary>
        /// Private here, while each subclass declares its own protected Serializer. Each nested
        /// class is a separate type and is exported on its own.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<TdKeyword>
        {
            protected override TdKeyword CreateObject(SerializerContext ctx)
            {
                // Returns a node whose kind is still 0 until something sets it.
                return new TdKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        /// <summary>
        /// Protected rather than private so that each subclass's private parameterless constructor
        /// can chain to it.
        /// </summary>
        protected TdKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// (int)kind widens the enum to the int that SqlAtom's constructor takes. Narrowing to
        /// ushort happens only in SetKind.
        /// </summary>
        internal TdKeyword(Keyword kind, ref EmitMetadata md)
            : base((int)kind, ref md)
        {
        }

        /// <summary>
        /// This overload also forwards the source text with AtomMetadata.
        /// </summary>
        internal TdKeyword(string text, Keyword kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {
        }

        #endregion Constructors
		
		/// <summary>
		/// Explicit, unlike the subclasses' implicit operators, so turning a Keyword into a node
		/// has to be written as a cast.
		/// </summary>
		public static explicit operator TdKeyword(Keyword keyword) {
			return TdEmit.Instance.Keyword(keyword);
		}

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.Keyword; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Casts the stored ushort back to Keyword. For a subclass node, this is the Keyword with
        /// the same number as its family value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Keyword Kind
        {
            get { return (Keyword)kind; }
        }

        /// <summary>
        /// Widens the ushort to int, so the result always lies between 0 and 65535.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        /// <summary>
        /// Stores the value truncated to 16 bits: for example, 70000 becomes 4464 (70000 − 65536).
        /// When getText is false it skips the text lookup and returns null. Otherwise it returns
        /// the text from ToText for the stored Keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            if (!getText)
                return null;
            return ((Keyword)kind).ToText();
        }

        /// <summary>
        /// Compares kind numbers only; text and metadata are ignored. Because "as TdKeyword" also
        /// accepts subclasses, a TdLoggingOptionKeyword and a plain TdKeyword with the same number
        /// are equal. A null or non-keyword argument gives false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            TdKeyword that = other as TdKeyword;
            return that != null
                    && that.kind == this.kind;
        }
    }

    /// <summary>
    /// Node for LanguageNameKeyword values. It has the same shape as the other family subclasses
    /// but declares no InitToken field.
    /// </summary>
    public class TdLanguageNameKeyword : TdKeyword, IUnfixedAtom
    {
        /// <summary>
        /// The serializer key for this class. It must remain distinct from the other uniqueKey
        /// constants.
        /// </summary>
        private const long uniqueKey = 639276723624455523L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdLanguageNameKeyword>
        {
            protected override TdLanguageNameKeyword CreateObject(SerializerContext ctx)
            {
                return new TdLanguageNameKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdLanguageNameKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// Casting LanguageNameKeyword to Keyword keeps the number that TdKeyword stores and
        /// compares.
        /// </summary>
        internal TdLanguageNameKeyword(LanguageNameKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdLanguageNameKeyword(string text, LanguageNameKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors
		
		/// <summary>
		/// Implicit conversion from LanguageNameKeyword, built by the TdEmit.Instance factory.
		/// </summary>
		public static implicit operator TdLanguageNameKeyword(LanguageNameKeyword kind) {
			return TdEmit.Instance.LanguageNameKeyword(kind);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.LanguageNameKeyword; }
        }

		/// <summary>
		/// Set once per class when the type is initialized.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
    }

    /// <summary>
    /// Node for LoggingOptionKeyword values, following the same layout as TdLanguageNameKeyword.
    /// </summary>
    public class TdLoggingOptionKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624455663L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdLoggingOptionKeyword>
        {
            protected override TdLoggingOptionKeyword CreateObject(SerializerContext ctx)
            {
                // An empty instance for the serializer; its kind field starts at 0.
                return new TdLoggingOptionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdLoggingOptionKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// The LoggingOptionKeyword number becomes the stored Keyword number.
        /// </summary>
        internal TdLoggingOptionKeyword(LoggingOptionKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdLoggingOptionKeyword(string text, LoggingOptionKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors
		
		/// <summary>
		/// Lets a LoggingOptionKeyword value stand in for this node, with the factory building it.
		/// </summary>
		public static implicit operator TdLoggingOptionKeyword(LoggingOptionKeyword kind) {
			return TdEmit.Instance.LoggingOptionKeyword(kind);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.LoggingOptionKeyword; }
        }

		private static readonly int nodeIndex = Atom.GetNodeIndex();
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
    }

    /// <summary>
    /// Node for NoReadsModifiesKeyword values, following the same pattern.
    /// </summary>
    public class TdNoReadsModifiesKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624455809L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdNoReadsModifiesKeyword>
        {
            protected override TdNoReadsModifiesKeyword CreateObject(SerializerContext ctx)
            {
                return new TdNoReadsModifiesKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdNoReadsModifiesKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// The cast to Keyword keeps the underlying number of the NoReadsModifiesKeyword value.
        /// </summary>
        internal TdNoReadsModifiesKeyword(NoReadsModifiesKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdNoReadsModifiesKeyword(string text, NoReadsModifiesKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors
		
		/// <summary>
		/// Converts through TdEmit.Instance.NoReadsModifiesKeyword.
		/// </summary>
		public static implicit operator TdNoReadsModifiesKeyword(NoReadsModifiesKeyword kind) {
			return TdEmit.Instance.NoReadsModifiesKeyword(kind);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.NoReadsModifiesKeyword; }
        }

		private static readonly int nodeIndex = Atom.GetNodeIndex();
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
    }

    /// <summary>
    /// Node for the NotationValues enum. Its constructors and conversion take NotationValues, not a
    /// type named after the class.
    /// </summary>
    public class TdNotationValueKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624455964L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdNotationValueKeyword>
        {
            protected override TdNotationValueKeyword CreateObject(SerializerContext ctx)
            {
                return new TdNotationValueKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdNotationValueKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// Casts the NotationValues member to Keyword without changing its number.
        /// </summary>
        internal TdNotationValueKeyword(NotationValues kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdNotationValueKeyword(string text, NotationValues kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors
		
		/// <summary>
		/// Implicit conversion from NotationValues, built by the factory.
		/// </summary>
		public static implicit operator TdNotationValueKeyword(NotationValues kind) {
			return TdEmit.Instance.NotationValueKeyword(kind);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.NotationValueKeyword; }
        }

		private static readonly int nodeIndex = Atom.GetNodeIndex();
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
    }

    /// <summary>
    /// Node for the ObjectNameKeywords enum; the enum name is plural while the class name is not.
    /// </summary>
    public class TdObjectNameKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624456112L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdObjectNameKeyword>
        {
            protected override TdObjectNameKeyword CreateObject(SerializerContext ctx)
            {
                return new TdObjectNameKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdObjectNameKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// The ObjectNameKeywords number becomes the stored Keyword number.
        /// </summary>
        internal TdObjectNameKeyword(ObjectNameKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdObjectNameKeyword(string text, ObjectNameKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors
		
		/// <summary>
		/// Delegates to TdEmit.Instance.ObjectNameKeyword.
		/// </summary>
		public static implicit operator TdObjectNameKeyword(ObjectNameKeywords kind) {
			return TdEmit.Instance.ObjectNameKeyword(kind);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.ObjectNameKeyword; }
        }

		/// <summary>
		/// Its own per-class index, separate from TdKeyword's.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
    }
}
