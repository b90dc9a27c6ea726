// Added: the first commit uses this keyword atom (Db2Emit.RecordDelimKeyword, Db2Constants.RecordDelimKeyword, the node
// classes, the delegate provider and the parser) but does not hold it; written in the form of the other
// keyword atoms of this part (Db2YesNoKeyword), over the enum RecordDelimRecord_Delimiter.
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
    public class Db2RecordDelimKeyword : Db2Keyword
    {
        //---------------------------
        #region Constructor(s)

        /// <summary>
        /// Prevent creation of unvalid instances while using serialization. 
        /// 
        /// NOTE: Generated when atom is NOT abstract.
        /// </summary>
        protected Db2RecordDelimKeyword()
        {
        }

        /// <summary>
        /// Constructor to create a Db2RecordDelimKeyword atom along with its atom metadata information.
        /// </summary>
        internal Db2RecordDelimKeyword(string text, RecordDelimRecord_Delimiter kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Constructor to create a Db2RecordDelimKeyword atom along with its emition metadata information.
        /// </summary>
        internal Db2RecordDelimKeyword(RecordDelimRecord_Delimiter kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit operators

        /// <summary>
        /// Call factory method to get a new instace of this class.
        /// </summary>
        public static implicit operator Db2RecordDelimKeyword(RecordDelimRecord_Delimiter kind)
        {
            return Db2Emit.Instance.RecordDelimKeyword(kind);
        }

        #endregion

        #region Interface DbKeyword

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.RecordDelimKeyword; } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        /// <summary>
        /// Db2RecordDelimKeyword serializer.
        /// </summary>
        #region Class Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2RecordDelimKeyword>
        {
            protected override Db2RecordDelimKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2RecordDelimKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion

        private const Int64 uniqueKey = 639276723799143011L;
    }
}
