// Added: the first commit uses this keyword atom (Db2Emit.SkipRowsKeyword, Db2Constants.SkipRowsKeyword, the node
// classes, the delegate provider and the parser) but does not hold it; written in the form of the other
// keyword atoms of this part (Db2YesNoKeyword), over the enum SkipRowsSkip_Rows.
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
    public class Db2SkipRowsKeyword : Db2Keyword
    {
        //---------------------------
        #region Constructor(s)

        /// <summary>
        /// Prevent creation of unvalid instances while using serialization. 
        /// 
        /// NOTE: Generated when atom is NOT abstract.
        /// </summary>
        protected Db2SkipRowsKeyword()
        {
        }

        /// <summary>
        /// Constructor to create a Db2SkipRowsKeyword atom along with its atom metadata information.
        /// </summary>
        internal Db2SkipRowsKeyword(string text, SkipRowsSkip_Rows kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Constructor to create a Db2SkipRowsKeyword atom along with its emition metadata information.
        /// </summary>
        internal Db2SkipRowsKeyword(SkipRowsSkip_Rows kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit operators

        /// <summary>
        /// Call factory method to get a new instace of this class.
        /// </summary>
        public static implicit operator Db2SkipRowsKeyword(SkipRowsSkip_Rows kind)
        {
            return Db2Emit.Instance.SkipRowsKeyword(kind);
        }

        #endregion

        #region Interface DbKeyword

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.SkipRowsKeyword; } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        /// <summary>
        /// Db2SkipRowsKeyword serializer.
        /// </summary>
        #region Class Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2SkipRowsKeyword>
        {
            protected override Db2SkipRowsKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2SkipRowsKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion

        private const Int64 uniqueKey = 639276723799143007L;
    }
}
