/*
 * Defines keyword atoms for the SQL syntax tree, one class per keyword family, each deriving from
 * SqlKeyword. The family classes wrap a value of their own enum, cast into the shared Keyword
 * enum, while SqlAndKeyword is fixed to Keyword.And. Constructors taking EmitMetadata pass no
 * text, while those taking AtomMetadata also pass text to the base. Except for SqlAndKeyword, each
 * class can also be produced from its enum by an implicit conversion that calls SqlEmit. Every
 * class reports its own AstType constant and a per-class node index, and has a nested exported
 * serializer with its own key.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST.Enums;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlActionKeyword: SqlKeyword, IUnfixedAtom
    {
        #region Constructors
        /// <summary>
        /// Used by the nested Serializer; this constructor sets neither kind nor text.
        /// </summary>
        protected SqlActionKeyword() { }
 
            /// <summary>
            /// The (Keyword)kind cast keeps the underlying number, so each ActionKeywordEnum member
            /// must share its numeric value with the Keyword member it stands for; for example, a
            /// member with value 7 becomes the Keyword whose value is 7.
            /// </summary>
            internal SqlActionKeyword(ActionKeywordEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

            /// <summary>
            /// Passes the given text and the cast kind to SqlKeyword as separate arguments.
            /// </summary>
            internal SqlActionKeyword(string text, ActionKeywordEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        #endregion

        #region Produce

        /// <summary>
        /// Lets an ActionKeywordEnum value be used where a SqlActionKeyword is expected; the
        /// instance comes from SqlEmit.Instance, not from a constructor in this class.
        /// </summary>
        public static implicit operator SqlActionKeyword(ActionKeywordEnum kind)
        {
            return SqlEmit.Instance.ActionKeyword(kind);
        }
        #endregion


		#region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ActionKeyword; } }

        /// <summary>
        /// Assigned once when the class is initialized, so every instance of this class shares one
        /// index.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
	    protected override int NodeIndex { get { return nodeIndex; } }
		#endregion

        #region Serialization

        /// <summary>
        /// The Export attribute lets MEF discover this serializer as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer :
            Atom.Serializer<SqlActionKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlActionKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlActionKeyword();
            }

            /// <summary>
            /// Returned as Key; every serializer in this file uses a different value.
            /// </summary>
            private const long uniqueKey = 639276723486641456;
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    /// <summary>
    /// Same structure as SqlActionKeyword, built on AlterActionKeyword values.
    /// </summary>
    public class SqlAlterActionKeyword : SqlKeyword, IUnfixedAtom
    {
        #region Constructors
        protected SqlAlterActionKeyword() { }
 
            /// <summary>
            /// The same numeric-value rule applies to the AlterActionKeyword to Keyword cast.
            /// </summary>
            internal SqlAlterActionKeyword(AlterActionKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

            internal SqlAlterActionKeyword(string text, AlterActionKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        #endregion

        #region Produce

        /// <summary>
        /// Conversion goes through SqlEmit.Instance.AlterActionKeyword.
        /// </summary>
        public static implicit operator SqlAlterActionKeyword(AlterActionKeyword kind)
        {
            return SqlEmit.Instance.AlterActionKeyword(kind);
        }
        #endregion


		#region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AlterActionKeyword; } }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
	    protected override int NodeIndex { get { return nodeIndex; } }
		#endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer :
            Atom.Serializer<SqlAlterActionKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlAlterActionKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlAlterActionKeyword();
            }

            private const long uniqueKey = 639276723486641809;
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    //SqlAlterModifyKeyword
    public class SqlAlterModifyKeyword : SqlKeyword, IUnfixedAtom
    {
        #region Constructors
        /// <summary>
        /// Parameterless constructor for the nested Serializer only.
        /// </summary>
        protected SqlAlterModifyKeyword() { }
 
            /// <summary>
            /// AlterModify values are cast to Keyword by number, so they must line up with the
            /// matching Keyword members.
            /// </summary>
            internal SqlAlterModifyKeyword(AlterModify kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

            internal SqlAlterModifyKeyword(string text, AlterModify kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        #endregion

        #region Produce

        /// <summary>
        /// Conversion goes through SqlEmit.Instance.AlterModifyKeyword.
        /// </summary>
        public static implicit operator SqlAlterModifyKeyword(AlterModify kind)
        {
            return SqlEmit.Instance.AlterModifyKeyword(kind);
        }
        #endregion


		#region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AlterModifyKeyword; } }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
	    protected override int NodeIndex { get { return nodeIndex; } }
		#endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer :
            Atom.Serializer<SqlAlterModifyKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlAlterModifyKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlAlterModifyKeyword();
            }

            private const long uniqueKey = 639276723486641950;
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    //SqlAlterRenameElementKeyword
    public class SqlAlterRenameElementKeyword : SqlKeyword, IUnfixedAtom
    {
        #region Constructors
        protected SqlAlterRenameElementKeyword() { }
 
            /// <summary>
            /// AlterRenameElement values are cast to Keyword by number, under the same rule.
            /// </summary>
            internal SqlAlterRenameElementKeyword(AlterRenameElement kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

            internal SqlAlterRenameElementKeyword(string text, AlterRenameElement kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        #endregion

        #region Produce

        /// <summary>
        /// Conversion goes through SqlEmit.Instance.AlterRenameElementKeyword.
        /// </summary>
        public static implicit operator SqlAlterRenameElementKeyword(AlterRenameElement kind)
        {
            return SqlEmit.Instance.AlterRenameElementKeyword(kind);
        }
        #endregion


		#region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AlterRenameElementKeyword; } }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
	    protected override int NodeIndex { get { return nodeIndex; } }
		#endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer :
            Atom.Serializer<SqlAlterRenameElementKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlAlterRenameElementKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlAlterRenameElementKeyword();
            }

            private const long uniqueKey = 639276723486642067;
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    //SqlAndKeyword
    public class SqlAndKeyword : SqlKeyword, IUnfixedAtom
    {
        #region Constructors
        protected SqlAndKeyword() { }

            /// <summary>
            /// Takes no enum parameter; the kind is always Keyword.And, and this class has no
            /// implicit conversion.
            /// </summary>
            internal SqlAndKeyword(ref EmitMetadata md)
            : base(Keyword.And, ref md)
        {
        }

            /// <summary>
            /// The text comes from EnumValuesUtils for Keyword.And, not from the caller.
            /// </summary>
            internal SqlAndKeyword(ref AtomMetadata md)
            : base(EnumValuesUtils.Instance.GetText(Keyword.And), Keyword.And, ref md)
        {
        }
        #endregion


		#region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AndKeyword; } }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
	    protected override int NodeIndex { get { return nodeIndex; } }
		#endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer :
            Atom.Serializer<SqlAndKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlAndKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlAndKeyword();
            }

            private const long uniqueKey = 639276723486642179;
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    //SqlAndOrKeyword
    public class SqlAndOrKeyword : SqlKeyword, IUnfixedAtom
    {
        #region Constructors

        /// <summary>
        /// SqlAndOrKeywords values are cast to Keyword by number, so each must match its Keyword
        /// counterpart.
        /// </summary>
        internal SqlAndOrKeyword(SqlAndOrKeywords kind,  ref EmitMetadata metadata)
            : base((Keyword)kind, ref metadata) { }

        internal SqlAndOrKeyword(string text, SqlAndOrKeywords kind, ref AtomMetadata metadata)
            : base(text, (Keyword)kind, ref metadata) { }

        protected SqlAndOrKeyword() { }
        #endregion

        #region Produce
        /// <summary>
        /// Conversion goes through SqlEmit.Instance.AndOrKeyword.
        /// </summary>
        public static implicit operator SqlAndOrKeyword(SqlAndOrKeywords kind) { 
            return SqlEmit.Instance.AndOrKeyword(kind);
        }
        #endregion

        #region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AndOrKeyword; } }

        /// <summary>
        /// As in the other classes, assigned once per class from Atom.GetNodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
	       protected override int NodeIndex
	        {
		        get { return nodeIndex; }
	        }
        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer :
            Atom.Serializer<SqlAndOrKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlAndOrKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlAndOrKeyword();
            }

            private const long uniqueKey = 639276723486642299;
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }
}
