// Added: the first commit uses this keyword atom (Db2Emit.SizeKindKeyword, Db2Constants.SizeKindKeyword, the node
// classes, the delegate provider and the parser) but does not hold it; written in the form of the other
// keyword atoms of this part (Db2YesNoKeyword), over the enum SizeKind.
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
    public class Db2SizeKindKeyword : Db2Keyword
    {
        //---------------------------
        #region Constructor(s)

        /// <summary>
        /// Prevent creation of unvalid instances while using serialization. 
        /// 
        /// NOTE: Generated when atom is NOT abstract.
        /// </summary>
        protected Db2SizeKindKeyword()
        {
        }

        /// <summary>
        /// Constructor to create a Db2SizeKindKeyword atom along with its atom metadata information.
        /// </summary>
        internal Db2SizeKindKeyword(string text, SizeKind kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Constructor to create a Db2SizeKindKeyword atom along with its emition metadata information.
        /// </summary>
        internal Db2SizeKindKeyword(SizeKind kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit operators

        /// <summary>
        /// Call factory method to get a new instace of this class.
        /// </summary>
        public static implicit operator Db2SizeKindKeyword(SizeKind kind)
        {
            return Db2Emit.Instance.SizeKindKeyword(kind);
        }

        #endregion

        #region Interface DbKeyword

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.SizeKindKeyword; } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        /// <summary>
        /// Db2SizeKindKeyword serializer.
        /// </summary>
        #region Class Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2SizeKindKeyword>
        {
            protected override Db2SizeKindKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2SizeKindKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion

        private const Int64 uniqueKey = 639276723799143001L;
    }
}
