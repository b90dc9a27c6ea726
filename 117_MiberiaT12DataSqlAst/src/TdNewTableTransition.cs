/*
 * Defines a syntax-tree node with two children, a TdKeyword and an SqlAsClause, placed in the
 * SqlTransitionTableOrVariable hierarchy. The internal constructors reject a null child.
 * Deserialization and copying reach a protected constructor that assigns the children without that
 * check. Generic tree walkers see the two children as slots 0 and 1, and the serializer writes and
 * reads them in the same order. The nested Builder holds only the AS clause; it either copies an
 * origin node or asks TdEmit for a fresh node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdNewTableTransition : SqlTransitionTableOrVariable, IT12DataAst
    {
        /// <summary>
        /// The keyword child. It is slot 0 and the first value the serializer writes. The
        /// error-node constructors never assign it, so it stays null on those nodes.
        /// </summary>
        [First]
        public readonly TdKeyword New_Table;
        public const string NodeName = "NewTableTransition";
        private static readonly Nil InitToken;
        /// <summary>
        /// Cache behind the Factory property, filled on first access.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so a null child
        /// throws before any base constructor executes. Because it either throws or returns true,
        /// the conditional always forwards new_Table.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNewTableTransition(
            TdKeyword new_Table,
            SqlAsClause asClause)
            : this(MemberValidation(new_Table, asClause) ? new_Table : null, asClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword new_Table,
            SqlAsClause asClause)
        {
            // New_Table is checked before AsClause, so when both are null the exception names
            // New_Table.
            string paramName = null;
            if (new_Table == null)
                paramName = "New_Table";
            else if (asClause == null)
                paramName = "AsClause";
            if (paramName != null)
                throw new ArgumentNullException(paramName, "TdNewTableTransition must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without validation. The int parameter only gives this overload a
        /// distinct signature; the serializer uses it to rebuild a node from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNewTableTransition(
            TdKeyword new_Table,
            SqlAsClause asClause, int __filler)
            : base(asClause, 0)
        {
            var initToken = InitToken;
            this.New_Table = new_Table;

        }

        /// <summary>
        /// Applies the same null check as the two-argument constructor, then hands the source
        /// location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNewTableTransition(
            TdKeyword new_Table,
            SqlAsClause asClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(new_Table, asClause) ? new_Table : null, asClause)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdNewTableTransition (
           ref LocationInfo locationInfo,
            TdKeyword new_Table,
           SqlAsClause asClause) : base (ref locationInfo, asClause)
        {
            var initToken = InitToken;
            this.New_Table = new_Table;

        }
        
        [ExcludeFromCodeCoverage]
        protected TdNewTableTransition (
            ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Error node built from raw text, reached through NodeFactory.CreateErrorNode; no children
        /// are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNewTableTransition(Sequence<PlainAtom> text) : base (text)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Error node at a location: passes true as the base isError flag and leaves New_Table
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNewTableTransition(ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdNewTableTransition(PlainAtom node) : base (node)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { 
            get { return TdConstants.NewTableTransition; } 
        }

        /// <summary>
        /// Maps slot indexes for tree traversal: 0 gives New_Table, 1 gives AsClause, and any other
        /// index throws. It must stay in step with SlotCount, which reports 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.New_Table);
            if (index == 1)
                return slot.Fill(this.AsClause);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Creates the NodeFactory lazily on first read and returns the cached one afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdNewTableTransition, TdNewTableTransition.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Meets the base copy hook by copying this node with its current keyword and AS clause.
        /// Only trackerTokenSource is passed on to Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTransitionTableOrVariable CopyTransitionTableOrVariable(
            bool? aas,
            SqlName name,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Builds a new node through TdEmit from this node's keyword and the given AS clause, or
        /// the current clause when null is passed. The new node is then handed to TrackCopy along
        /// with the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNewTableTransition Copy(
           SqlAsClause asClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmp2 = TdEmit.Instance.CreateNewTableTransition(
                 this.New_Table, asClause ?? this.AsClause);
            this.TrackCopy(tmp2, trackerTokenSource);
            return tmp2;
        }

        /// <summary>
        /// Passes each child through ctx.Apply and rebuilds the node from the results, so
        /// replacements inside either child appear in the returned node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateNewTableTransition(
                ctx.Apply(this.New_Table), ctx.Apply(this.AsClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// Sets InitToken once, before any instance is created or any static member is used.
        /// </summary>
        static TdNewTableTransition()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies error nodes and builders for this node type. Both CreateErrorNode overloads use
        /// constructors that leave the children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<
            TdNewTableTransition,
            TdNewTableTransition.Builder>
        {
            protected override TdNewTableTransition CreateErrorNode(ref LocationInfo location)
            {
                return new TdNewTableTransition(ref location);
            }

            protected override TdNewTableTransition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNewTableTransition(text);
            }

            public override TdNewTableTransition.Builder CreateBuilder(TdNewTableTransition node)
            {
                return new TdNewTableTransition.Builder(node);
            }
        }


        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key reports the uniqueKey constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdNewTableTransition>
        {
            public override long Key { get { return TdNewTableTransition.uniqueKey; } }

            /// <summary>
            /// CreateObject reads the keyword first and the AS clause second, so this write order
            /// must not change.
            /// </summary>
            protected override void WriteChildren(TdNewTableTransition node, SerializerContext ctx)
            {
                ctx.Write(node.New_Table);
                ctx.Write(node.AsClause);
            }

            protected override TdNewTableTransition CreateObject(SerializerContext ctx)
            {
                // Uses the protected constructor with the filler argument, which assigns the
                // children without calling MemberValidation.
                return new TdNewTableTransition((TdKeyword)ctx.Read(), (SqlAsClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The keyword is not a builder member. With an origin, Copy keeps the origin's keyword;
        /// otherwise TdEmit.NewTableTransition receives only the AS clause and the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdNewTableTransition>
        {
            private BaseBuilder.Member<SqlAsClause> asClause;

            /// <summary>
            /// With an origin, preloads its AS clause, so building without changes reproduces the
            /// origin's children.
            /// </summary>
            public Builder(TdNewTableTransition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.asClause.Value = origin.AsClause;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.NewTableTransition; }
            }
            
            public SqlAsClause AsClause
            {
                get { return this.asClause.Value; }
                // Null is rejected here, so this property cannot clear the clause.
                set { this.asClause.SetValue(value ?? throw new ArgumentNullException("value", "AsClause value can't be null."), this); }
            }

            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference so the base helper can store the child builder
                // in this builder's own field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref this.asClause);
            }

            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsClause
            {
                this.asClause.SetBuilder(builder, this);
                
            }

            public MemberProxy<SqlAsClause> GetAsClauseSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's field in
                // place rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlAsClause>(this, (b) => ref b.asClause);
            }
            
            /// <summary>
            /// With an Origin, copies the origin using the builder's clause and CopyTrackerToken.
            /// Otherwise it creates a fresh node from the clause and Comments. Any
            /// ArgumentNullException from that call is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdNewTableTransition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.asClause.GetValue(), CopyTrackerToken);
                }

                try
                {
                    var node = TdEmit.Instance.NewTableTransition(
                        this.asClause.GetValue(),
                         this.Comments
                    );
                    return node;
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
            
        }

        private const long uniqueKey = 639276723624377373;
    }
}
