namespace Miberia.DB2.Sql.Ast
{
    using System;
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
    public class Db2TypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        //---------------------------
        #region Constructor(s)

        /// <summary>
        /// Prevent creation of unvalid instances while using serialization. 
        /// 
        /// NOTE: Generated when atom is NOT abstract.
        /// </summary>
        protected Db2TypeAliasKeyword()
        {
        }

        /// <summary>
        /// Constructor to create a Db2TypeAliasKeyword atom along with its emition metadata information.
        /// </summary>
        internal Db2TypeAliasKeyword(Db2TypeAlias kind, ref EmitMetadata md)
            : base((Miberia.AnsiSql.AST.Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Constructor to create a Db2TypeAliasKeyword atom along with its atom metadata information.
        /// </summary>
        internal Db2TypeAliasKeyword(string text, Db2TypeAlias kind, ref AtomMetadata md)
            : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit operators

        /// <summary>
        /// Call factory method to get a new instace of this class.
        /// </summary>
        public static implicit operator Db2TypeAliasKeyword(Db2TypeAlias kind)
        {
            return Db2Emit.Instance.TypeAliasKeyword(kind);
        }

        #endregion

        #region Interface DbKeyword

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.TypeAliasKeyword; } }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        /// <summary>
        /// Db2TypeAliasKeyword serializer.
        /// </summary>
        #region Class Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2TypeAliasKeyword>
        {
            protected override Db2TypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2TypeAliasKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion

        private const Int64 uniqueKey = 639276723740925752L;
    }
}
