/*
 * Defines a syntax-tree node under SqlTransitionTableOrVariable whose children are a TdKeyword and
 * an SqlAsClause. The internal constructors validate that neither child is null. Copying and
 * deserialization go through a protected constructor that skips the check. The children appear to
 * traversal as slots 0 and 1, in the same order the serializer writes and reads them. Nodes can
 * also be assembled through the nested Builder, which tracks only the AS clause and either copies
 * an origin node or creates one through TdEmit.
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
    public class TdOldNewTableTransition : SqlTransitionTableOrVariable, IT12DataAst
    {
        /// <summary>
        /// The keyword child, exposed as slot 0 and serialized first. It is never assigned by the
        /// error-node constructors, so it is null on error nodes.
        /// </summary>
        [First]
        public readonly TdKeyword Old_New_Table;
        public const string NodeName = "OldNewTableTransition";
        private static readonly Nil InitToken;
        /// <summary>
        /// Backing cache for the Factory property, created on first use.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Calling MemberValidation in the initializer arguments makes a null child throw before
        /// the base constructor runs. Since the call throws or returns true, old_New_Table is
        /// always what gets forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOldNewTableTransition(
            TdKeyword old_New_Table,
            SqlAsClause asClause)
            : this(MemberValidation(old_New_Table, asClause) ? old_New_Table : null, asClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword old_New_Table,
            SqlAsClause asClause)
        {
            // Old_New_Table is tested first, so if both children are null the exception names
            // Old_New_Table.
            string paramName = null;
            if (old_New_Table == null)
                paramName = "Old_New_Table";
            else if (asClause == null)
                paramName = "AsClause";
            if (paramName != null)
                throw new ArgumentNullException(paramName, "TdOldNewTableTransition must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children with no null check. The int parameter exists only to separate this
        /// overload; the serializer relies on it to rebuild a node from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOldNewTableTransition(
            TdKeyword old_New_Table,
            SqlAsClause asClause, int __filler)
            : base(asClause, 0)
        {
            var initToken = InitToken;
            this.Old_New_Table = old_New_Table;

        }

        /// <summary>
        /// Performs the same null check as the two-argument constructor, then forwards the location
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOldNewTableTransition(
            TdKeyword old_New_Table,
            SqlAsClause asClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(old_New_Table, asClause) ? old_New_Table : null, asClause)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdOldNewTableTransition (
           ref LocationInfo locationInfo,
            TdKeyword old_New_Table,
           SqlAsClause asClause) : base (ref locationInfo, asClause)
        {
            var initToken = InitToken;
            this.Old_New_Table = old_New_Table;

        }
        
        [ExcludeFromCodeCoverage]
        protected TdOldNewTableTransition (
            ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Error node from raw text, used by NodeFactory.CreateErrorNode; neither child is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOldNewTableTransition(Sequence<PlainAtom> text) : base (text)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Error node at a location: the base receives true for isError, and Old_New_Table stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOldNewTableTransition(ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdOldNewTableTransition(PlainAtom node) : base (node)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { 
            get { return TdConstants.OldNewTableTransition; } 
        }

        /// <summary>
        /// Slot 0 is Old_New_Table, slot 1 is AsClause, and any other index throws. This must agree
        /// with SlotCount, which returns 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Old_New_Table);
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
        /// Lazily creates the NodeFactory on the first read and reuses it after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdOldNewTableTransition, TdOldNewTableTransition.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Implements the base copy hook by copying this node with its present keyword and AS
        /// clause. The only argument it forwards is trackerTokenSource.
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
        /// Creates the new node through TdEmit from this node's keyword and the supplied AS clause,
        /// falling back to the current clause when null is given. It then passes the result and the
        /// token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOldNewTableTransition Copy(
           SqlAsClause asClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmp15 = TdEmit.Instance.CreateOldNewTableTransition(
                 this.Old_New_Table, asClause ?? this.AsClause);
            this.TrackCopy(tmp15, trackerTokenSource);
            return tmp15;
        }

        /// <summary>
        /// Each child goes through ctx.Apply before the node is rebuilt, so replacements made
        /// inside either child are reflected in the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateOldNewTableTransition(
                ctx.Apply(this.Old_New_Table), ctx.Apply(this.AsClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// Fills InitToken once, before the first instance is constructed or any static member is
        /// touched.
        /// </summary>
        static TdOldNewTableTransition()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Provides error nodes and builders for this node type. Both CreateErrorNode overloads
        /// call constructors that leave the children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<
            TdOldNewTableTransition,
            TdOldNewTableTransition.Builder>
        {
            protected override TdOldNewTableTransition CreateErrorNode(ref LocationInfo location)
            {
                return new TdOldNewTableTransition(ref location);
            }

            protected override TdOldNewTableTransition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdOldNewTableTransition(text);
            }

            public override TdOldNewTableTransition.Builder CreateBuilder(TdOldNewTableTransition node)
            {
                return new TdOldNewTableTransition.Builder(node);
            }
        }


        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; its Key returns the uniqueKey constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOldNewTableTransition>
        {
            public override long Key { get { return TdOldNewTableTransition.uniqueKey; } }

            /// <summary>
            /// The write order here, keyword then AS clause, must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(TdOldNewTableTransition node, SerializerContext ctx)
            {
                ctx.Write(node.Old_New_Table);
                ctx.Write(node.AsClause);
            }

            protected override TdOldNewTableTransition CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the protected constructor with the filler argument, so
                // MemberValidation is not called on deserialized children.
                return new TdOldNewTableTransition((TdKeyword)ctx.Read(), (SqlAsClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only the AS clause is a builder member. When an origin exists, Copy keeps the origin's
        /// keyword; otherwise TdEmit.OldNewTableTransition is called with just the AS clause and
        /// the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdOldNewTableTransition>
        {
            private BaseBuilder.Member<SqlAsClause> asClause;

            /// <summary>
            /// Copies the origin's AS clause up front, so building without edits yields the
            /// origin's children.
            /// </summary>
            public Builder(TdOldNewTableTransition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.asClause.Value = origin.AsClause;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.OldNewTableTransition; }
            }
            
            public SqlAsClause AsClause
            {
                get { return this.asClause.Value; }
                // A null value throws here, so this property cannot be used to clear the clause.
                set { this.asClause.SetValue(value ?? throw new ArgumentNullException("value", "AsClause value can't be null."), this); }
            }

            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passing the member by reference lets the base helper record the child builder
                // directly in this builder's field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref this.asClause);
            }

            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsClause
            {
                this.asClause.SetBuilder(builder, this);
                
            }

            public MemberProxy<SqlAsClause> GetAsClauseSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's own member.
                return BaseBuilder.CreateMemberProxy<Builder, SqlAsClause>(this, (b) => ref b.asClause);
            }
            
            /// <summary>
            /// If an Origin is set, the origin is copied with the builder's clause and
            /// CopyTrackerToken. Otherwise a fresh node is created from the clause and Comments. An
            /// ArgumentNullException from that creation is converted into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdOldNewTableTransition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.asClause.GetValue(), CopyTrackerToken);
                }

                try
                {
                    var node = TdEmit.Instance.OldNewTableTransition(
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

        private const long uniqueKey = 639276723624378475;
    }
}
