using System.Linq;
using System;

using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// This class represents the non-terminal AlterTableLocksize and is generated automatically.
    /// Its parent is <see cref="SqlAlterTableAction"/>.
    /// The production rule from which this class was generated is:
    /// <code>
    /// 	AlterTableLocksize = LOCKSIZE Keyword
    /// </code>
    /// </summary>
    public class Db2AlterTableLocksize : SqlAlterTableAction, IDb2Ast
    {
        #region Constants

        public readonly Db2Keyword LOCKSIZE;

        public readonly Db2RowTableBlockinsertKeyword Keyword;

        public const string NodeName = "AlterTableLocksize";

        private static readonly Zenletia.Common.Nil InitToken;

        private const long uniqueKey = 639276723740013780L;

        #endregion

        #region Constructors

        static Db2AlterTableLocksize()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableLocksize (Db2Keyword lOCKSIZE, Db2RowTableBlockinsertKeyword keyword)
            : this(MemberValidation(lOCKSIZE, keyword) ? lOCKSIZE : null, keyword, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword lOCKSIZE, Db2RowTableBlockinsertKeyword keyword)
        {
            string nullMemberName =
                lOCKSIZE == null ? "LOCKSIZE" :
                keyword == null ? "Keyword" :
                null            ;

            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, "Db2AlterTableLocksize must not contain null members.");
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableLocksize (Db2Keyword lOCKSIZE, Db2RowTableBlockinsertKeyword keyword, int __filler)
            : base (0)
        {
            _ = InitToken;

            this.LOCKSIZE = lOCKSIZE;
            this.Keyword = keyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableLocksize (Db2Keyword lOCKSIZE, Db2RowTableBlockinsertKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lOCKSIZE, keyword) ? lOCKSIZE : null, keyword)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableLocksize (ref LocationInfo locationInfo, Db2Keyword lOCKSIZE, Db2RowTableBlockinsertKeyword keyword)
            : base (ref locationInfo, false)
        {
            _ = InitToken;

            this.LOCKSIZE = lOCKSIZE;
            this.Keyword = keyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableLocksize(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AlterTableLocksize (Sequence<PlainAtom> text)
            : base (text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AlterTableLocksize (ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableLocksize (PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.AlterTableLocksize; }
        }

        #endregion

        #region Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(LOCKSIZE);
            if (index == 1) return slot.Fill(this.Keyword);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #endregion

        #region Factory

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<Db2AlterTableLocksize, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Node Factory used to create <see cref="Db2AlterTableLocksize"/> node instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTableLocksize, Builder>
        {
            protected override Db2AlterTableLocksize CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableLocksize(ref location);
            }

            protected override Db2AlterTableLocksize CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableLocksize(text);
            }

            public override Builder CreateBuilder(Db2AlterTableLocksize node) {
                return new Builder(node);
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Returns a new instance of <see cref="Db2AlterTableLocksize"/> copied from the 
        /// current instance for each modified slot with respect to this instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableLocksize Copy(
            Db2RowTableBlockinsertKeyword keyword = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateAlterTableLocksize(
                LOCKSIZE,
                keyword == null ? this.Keyword : keyword
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Replacing

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateAlterTableLocksize(
                ctx.Apply(LOCKSIZE),
                ctx.Apply(this.Keyword)
            );
        }

        #endregion


        #region Services

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// A serializer used to serialize and deserialize a <see cref="Db2AlterTableLocksize"/> instance.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2AlterTableLocksize>
        {
            public override long Key
            {
                get { return Db2AlterTableLocksize.uniqueKey; }
            }

            protected override void WriteChildren(Db2AlterTableLocksize node, SerializerContext ctx)
            {
                ctx.Write(node.LOCKSIZE);
                ctx.Write(node.Keyword);
            }

            protected override Db2AlterTableLocksize CreateObject(SerializerContext ctx)
            {
                return new Db2AlterTableLocksize((Db2Keyword)ctx.Read(), (Db2RowTableBlockinsertKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Node builder used to build <see cref="Db2AlterTableLocksize"/> nodes.
        /// This class has initially the same slots as the node is being built on, 
        /// but you can modify new attributes and fill slots intialy not provided.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterTableLocksize>
        {
            private Db2RowTableBlockinsertKeyword keyword;

            public Builder(Db2AlterTableLocksize origin = null) : base (origin) 
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.AlterTableLocksize; }
            }

            public Db2RowTableBlockinsertKeyword Keyword
            {
                get { return this.keyword; }
                set {
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }

            protected override Db2AlterTableLocksize BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        keyword,
                        CopyTrackerToken
                    );
                }

                try {
                    return Db2Emit.Instance.AlterTableLocksize(
                        keyword,
                        Comments
                    );
                } catch (ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        #endregion
   }
}
