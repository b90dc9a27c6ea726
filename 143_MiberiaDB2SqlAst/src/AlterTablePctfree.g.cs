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
    /// This class represents the non-terminal AlterTablePctfree and is generated automatically.
    /// Its parent is <see cref="SqlAlterTableAction"/>.
    /// The production rule from which this class was generated is:
    /// <code>
    /// 	AlterTablePctfree = Db2Pctfree
    /// </code>
    /// </summary>
    public class Db2AlterTablePctfree : SqlAlterTableAction, IDb2Ast
    {
        #region Constants

        public readonly Db2Pctfree Pctfree;

        public const string NodeName = "AlterTablePctfree";

        private static readonly Zenletia.Common.Nil InitToken;

        private const long uniqueKey = 639276723740016334L;

        #endregion

        #region Constructors

        static Db2AlterTablePctfree()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTablePctfree (Db2Pctfree pctfree)
            : this(MemberValidation(pctfree) ? pctfree : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Pctfree pctfree)
        {
            string nullMemberName =
                pctfree == null ? "Pctfree" :
                null            ;

            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, "Db2AlterTablePctfree must not contain null members.");
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTablePctfree (Db2Pctfree pctfree, int __filler)
            : base (0)
        {
            _ = InitToken;

            this.Pctfree = pctfree;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTablePctfree (Db2Pctfree pctfree, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pctfree) ? pctfree : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTablePctfree (ref LocationInfo locationInfo, Db2Pctfree pctfree)
            : base (ref locationInfo, false)
        {
            _ = InitToken;

            this.Pctfree = pctfree;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTablePctfree(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AlterTablePctfree (Sequence<PlainAtom> text)
            : base (text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2AlterTablePctfree (ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2AlterTablePctfree (PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.AlterTablePctfree; }
        }

        #endregion

        #region Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill((ICompound)Pctfree);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        #endregion

        #region Factory

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<Db2AlterTablePctfree, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Node Factory used to create <see cref="Db2AlterTablePctfree"/> node instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTablePctfree, Builder>
        {
            protected override Db2AlterTablePctfree CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTablePctfree(ref location);
            }

            protected override Db2AlterTablePctfree CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTablePctfree(text);
            }

            public override Builder CreateBuilder(Db2AlterTablePctfree node) {
                return new Builder(node);
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Returns a new instance of <see cref="Db2AlterTablePctfree"/> copied from the 
        /// current instance for each modified slot with respect to this instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTablePctfree Copy(
            SqlLiteralExpr value = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateAlterTablePctfree(
                Pctfree.Copy(value, trackerTokenSource)
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Replacing

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateAlterTablePctfree(
                ctx.Apply(Pctfree)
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
        /// A serializer used to serialize and deserialize a <see cref="Db2AlterTablePctfree"/> instance.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2AlterTablePctfree>
        {
            public override long Key
            {
                get { return Db2AlterTablePctfree.uniqueKey; }
            }

            protected override void WriteChildren(Db2AlterTablePctfree node, SerializerContext ctx)
            {
                ctx.Write(node.Pctfree);
            }

            protected override Db2AlterTablePctfree CreateObject(SerializerContext ctx)
            {
                return new Db2AlterTablePctfree((Db2Pctfree)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Node builder used to build <see cref="Db2AlterTablePctfree"/> nodes.
        /// This class has initially the same slots as the node is being built on, 
        /// but you can modify new attributes and fill slots intialy not provided.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterTablePctfree>
        {
            private Member<Db2Pctfree> pctfree;

            public Builder(Db2AlterTablePctfree origin = null) : base (origin) 
            {
                if (origin != null)
                {
                    this.pctfree.Value = origin.Pctfree;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.AlterTablePctfree; }
            }

            public Db2Pctfree Pctfree
            {
                get { return this.pctfree.Value; }
                set { this.pctfree.SetValue(value ?? throw new ArgumentNullException("value", "Pctfree value can't be null."), this); }
            }

            public TBuilder GetPctfreeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2Pctfree where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2Pctfree, TNode, TBuilder>(factory, ref this.pctfree);
            }

            public void SetPctfreeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2Pctfree
            {
                this.pctfree.SetBuilder((IAstBuilder<Db2Pctfree>)builder, this);
            }

            public MemberProxy<Db2Pctfree> GetPctfreeSlot()
            {
                return CreateMemberProxy<Builder, Db2Pctfree>(this, (Builder builder) => ref builder.pctfree);
            }

            protected override Db2AlterTablePctfree BuildImpl() {
                try {
                    return Db2Emit.Instance.AlterTablePctfree(
                        this.pctfree.GetValue()
                    );
                } catch (ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        #endregion
   }
}
