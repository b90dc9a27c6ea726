namespace Miberia.DB2.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

#if !SILVERLIGHT
    [Serializable]
#endif
    public class Db2TimeRoundNanosTimeExtraZerosKeyword : Db2Keyword
    {
        //---------------------------
        #region Constructor(s)

        /// <summary>
        /// Prevent creation of unvalid instances while using serialization. 
        /// 
        /// NOTE: Generated when atom is NOT abstract.
        /// </summary>
        protected Db2TimeRoundNanosTimeExtraZerosKeyword()
        {
        }

        /// <summary>
        /// Constructor to create a Db2TimeRoundNanosTimeExtraZerosKeyword atom along with its atom metadata information.
        /// </summary>
        internal Db2TimeRoundNanosTimeExtraZerosKeyword(string text, TimeRoundNanosTimeExtraZeros kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Constructor to create a Db2TimeRoundNanosTimeExtraZerosKeyword atom along with its emition metadata information.
        /// </summary>
        internal Db2TimeRoundNanosTimeExtraZerosKeyword(TimeRoundNanosTimeExtraZeros kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit operators

        /// <summary>
        /// Call factory method to get a new instace of this class.
        /// </summary>
        public static implicit operator Db2TimeRoundNanosTimeExtraZerosKeyword(TimeRoundNanosTimeExtraZeros kind)
        {
            return Db2Emit.Instance.TimeRoundNanosTimeExtraZerosKeyword(kind);
        }

        #endregion

        #region Interface DbKeyword

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.TimeRoundNanosTimeExtraZerosKeyword; } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        /// <summary>
        /// Db2TimeRoundNanosTimeExtraZerosKeyword serializer.
        /// </summary>
        #region Class Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2TimeRoundNanosTimeExtraZerosKeyword>
        {
            protected override Db2TimeRoundNanosTimeExtraZerosKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2TimeRoundNanosTimeExtraZerosKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion

        private const Int64 uniqueKey = 639276723740925110L;
    }
}
