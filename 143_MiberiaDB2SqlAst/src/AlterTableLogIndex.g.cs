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
    /// This class represents the non-terminal AlterTableLogIndex and is generated automatically.
    /// Its parent is <see cref="SqlAlterTableAction"/>.
    /// The production rule from which this class was generated is:
    /// <code>
    /// 	AlterTableLogIndex = Log Index Build Keyword
    /// </code>
    /// </summary>
    public class Db2AlterTableLogIndex : SqlAlterTableAction, IDb2Ast
    {
        #region Constants

        public readonly SqlKeyword Log;

        public readonly SqlKeyword Index;

        public readonly SqlKeyword Build;

        public readonly Db2OnOffModeKeyword Keyword;

        public const string NodeName = "AlterTableLogIndex";

        private static readonly Zenletia.Common.Nil InitToken;

        private const long uniqueKey = 639276723740015160L;

        #endregion

        #region Constructors

        static Db2AlterTableLogIndex()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableLogIndex (SqlKeyword log, SqlKeyword index, SqlKeyword build, Db2OnOffModeKeyword keyword)
            : this(MemberValidation(log, index, build, keyword) ? log : null, index, build, keyword, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword log, SqlKeyword index, SqlKeyword build, Db2OnOffModeKeyword keyword)
        {
            string nullMemberName =
                log == null ? "Log" :
                index == null ? "Index" :
                build == null ? "Build" :
                keyword == null ? "Keyword" :
                null            ;

            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, "Db2AlterTableLogIndex must not contain null members.");
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableLogIndex (SqlKeyword log, SqlKeyword index, SqlKeyword build, Db2OnOffModeKeyword keyword, int __filler)
            : base (0)
        {
            _ = InitToken;

            this.Log = log;
            this.Index = index;
            this.Build = build;
            this.Keyword = keyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableLogIndex (SqlKeyword log, SqlKeyword index, SqlKeyword build, Db2OnOffModeKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(log, index, build, keyword) ? log : null, index, build, keyword)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableLogIndex (ref LocationInfo locationInfo, SqlKeyword log, SqlKeyword index, SqlKeyword build, Db2OnOffModeKeyword keyword)
            : base (ref locationInfo, false)
        {
            _ = InitToken;

            this.Log = log;
            this.Index = index;
            this.Build = build;
            this.Keyword = keyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableLogIndex(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AlterTableLogIndex (Sequence<PlainAtom> text)
            : base (text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AlterTableLogIndex (ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTableLogIndex (PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.AlterTableLogIndex; }
        }

        #endregion

        #region Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Log);
                case 1: return slot.Fill(Index);
                case 2: return slot.Fill(Build);
                case 3: return slot.Fill(this.Keyword);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        #endregion

        #region Factory

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<Db2AlterTableLogIndex, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Node Factory used to create <see cref="Db2AlterTableLogIndex"/> node instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTableLogIndex, Builder>
        {
            protected override Db2AlterTableLogIndex CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableLogIndex(ref location);
            }

            protected override Db2AlterTableLogIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableLogIndex(text);
            }

            public override Builder CreateBuilder(Db2AlterTableLogIndex node) {
                return new Builder(node);
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Returns a new instance of <see cref="Db2AlterTableLogIndex"/> copied from the 
        /// current instance for each modified slot with respect to this instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableLogIndex Copy(
            OnOffModeKeyword? keyword = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateAlterTableLogIndex(
                Log,
                Index,
                Build,
                keyword == null ? this.Keyword : Db2Emit.Instance.OnOffModeKeyword(keyword.Value)
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Replacing

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateAlterTableLogIndex(
                ctx.Apply(Log),
                ctx.Apply(Index),
                ctx.Apply(Build),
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
        /// A serializer used to serialize and deserialize a <see cref="Db2AlterTableLogIndex"/> instance.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2AlterTableLogIndex>
        {
            public override long Key
            {
                get { return Db2AlterTableLogIndex.uniqueKey; }
            }

            protected override void WriteChildren(Db2AlterTableLogIndex node, SerializerContext ctx)
            {
                ctx.Write(node.Log);
                ctx.Write(node.Index);
                ctx.Write(node.Build);
                ctx.Write(node.Keyword);
            }

            protected override Db2AlterTableLogIndex CreateObject(SerializerContext ctx)
            {
                return new Db2AlterTableLogIndex((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (Db2OnOffModeKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Node builder used to build <see cref="Db2AlterTableLogIndex"/> nodes.
        /// This class has initially the same slots as the node is being built on, 
        /// but you can modify new attributes and fill slots intialy not provided.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterTableLogIndex>
        {
            private OnOffModeKeyword keyword;

            public Builder(Db2AlterTableLogIndex origin = null) : base (origin) 
            {
                if (origin != null)
                {
                    this.keyword = (OnOffModeKeyword)(origin.Keyword.Kind);
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.AlterTableLogIndex; }
            }

            public OnOffModeKeyword Keyword
            {
                get { return this.keyword; }
                set {
                    this.keyword = value;
                    SetModified();
                }
            }

            protected override Db2AlterTableLogIndex BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        keyword,
                        CopyTrackerToken
                    );
                }

                try {
                    return Db2Emit.Instance.AlterTableLogIndex(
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
