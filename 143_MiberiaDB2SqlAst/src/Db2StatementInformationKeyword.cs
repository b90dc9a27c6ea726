// Added: the first commit uses this keyword atom (Db2Emit.StatementInformationKeyword, Db2Constants.StatementInformationKeyword, the node
// classes, the delegate provider and the parser) but does not hold it; written in the form of the other
// keyword atoms of this part (Db2YesNoKeyword), over the enum StatementInformationKeyword.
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
    public class Db2StatementInformationKeyword : Db2Keyword
    {
        //---------------------------
        #region Constructor(s)

        /// <summary>
        /// Prevent creation of unvalid instances while using serialization. 
        /// 
        /// NOTE: Generated when atom is NOT abstract.
        /// </summary>
        protected Db2StatementInformationKeyword()
        {
        }

        /// <summary>
        /// Constructor to create a Db2StatementInformationKeyword atom along with its atom metadata information.
        /// </summary>
        internal Db2StatementInformationKeyword(string text, StatementInformationKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Constructor to create a Db2StatementInformationKeyword atom along with its emition metadata information.
        /// </summary>
        internal Db2StatementInformationKeyword(StatementInformationKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit operators

        /// <summary>
        /// Call factory method to get a new instace of this class.
        /// </summary>
        public static implicit operator Db2StatementInformationKeyword(StatementInformationKeyword kind)
        {
            return Db2Emit.Instance.StatementInformationKeyword(kind);
        }

        #endregion

        #region Interface DbKeyword

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.StatementInformationKeyword; } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        /// <summary>
        /// Db2StatementInformationKeyword serializer.
        /// </summary>
        #region Class Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2StatementInformationKeyword>
        {
            protected override Db2StatementInformationKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2StatementInformationKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion

        private const Int64 uniqueKey = 639276723799143014L;
    }
}
