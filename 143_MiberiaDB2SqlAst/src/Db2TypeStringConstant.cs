namespace Miberia.DB2.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

#if !SILVERLIGHT
    [Serializable]
#endif
    public class Db2TypeStringConstant : SqlAtom, IAtomWithKind<LiteralKind>
    {
        //---------------------------
        #region Fields

        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
        private ushort kind;
        private const Int64 uniqueKey = 639276723740925911L;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Prevent creation of unvalid instances while using serialization. 
        /// 
        /// NOTE: Generated when atom is NOT abstract.
        /// </summary>
        protected Db2TypeStringConstant()
        {
        }

        /// <summary>
        /// Constructor to create a Db2TypeStringConstant atom along with its atom metadata information.
        /// </summary>
        internal Db2TypeStringConstant(string value, LiteralKind kind, ref AtomMetadata md)
            : base(value, (int)kind, ref md)
        {
        }

        /// <summary>
        /// Constructor to create a Db2TypeStringConstant atom along with its emition metadata information.
        /// </summary>
        internal Db2TypeStringConstant(LiteralValue value, ref EmitMetadata md)
            : base(value.Text, ref md)
        {
            kind = (ushort)value.Kind;
        }

        #endregion

        #region Property Flags accessor
        protected override Atom.Flag Flags
        {
            get { return Atom.Flag.Unfixed; }
        }
        #endregion

        #region Implicit operators

        /// <summary>
        /// Call factory method to get a new instace of this class.
        /// </summary>
        public static implicit operator Db2TypeStringConstant(LiteralValue value)
        {
            return Db2Emit.Instance.TypeStringConstant(value);
        }

        #endregion

        #region Interface DbConstant
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.TypeStringConstant; } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        #region Interface AtomWithKind<LiteralKind>

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        public LiteralKind Kind { get { return ((LiteralKind)kind); } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return null;
        }
        #endregion

        #region Operator SEquals
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            Db2TypeStringConstant otherT = other as Db2TypeStringConstant;
            return otherT != null && otherT.kind == kind && otherT.Text == Text;
        }
        #endregion

        /// <summary>
        /// Db2TypeStringConstant serializer.
        /// </summary>
        #region Class Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2TypeStringConstant>
        {
            protected override Db2TypeStringConstant CreateObject(SerializerContext ctx)
            {
                return new Db2TypeStringConstant();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion
    }

    //---------------------------------------------------------

    public struct LiteralValue
    {
        public readonly string Text;
        internal readonly LiteralKind Kind;

        private LiteralValue(string text, LiteralKind kind)
        {
            Text = text;
            Kind = kind;
        }
    }
}
