/*
 * Represents a DB2 syntax node that holds a start expression, a keyword and an end expression, and
 * supplies the plumbing the shared AST framework calls on it. The checked constructors make sure
 * no member is null, then hand off to protected constructors that store the fields. The error
 * constructors leave the members unset. Children are exposed through GetSlot in the fixed order
 * Init, To, End_, and WriteChildren and CreateObject use the same order. Copy, Replace and the
 * Builder all make new nodes through Db2Emit rather than the constructors, and the Builder edits
 * only the two expressions.
 */
using static Zenletia.Common.AST.Compound;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// AstNode
    /// </summary>
    public partial class Db2NToNArgument : Db2PartitionArgument
    {
        /// <summary>
        /// Init Node
        /// </summary>
        public readonly SqlExpr @Init;
        
        /// <summary>
        /// To Node
        /// </summary>
        public readonly SqlKeyword @To;
        
        /// <summary>
        /// End_ Node
        /// </summary>
        public readonly SqlExpr @End_;
        
        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "NToNArgument";
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="init">Member init</param>
        /// <param name="to">Member to</param>
        /// <param name="end_">Member end_</param>
        [ExcludeFromCodeCoverage]
        internal @Db2NToNArgument(@SqlExpr @init, @SqlKeyword @to, @SqlExpr @end_)
            : this(MemberValidation(@init, @to, @end_) ? @init : null, @to, @end_, 0) { }
        /// <summary>
        /// Finds the first null member in declaration order and throws. It returns true only so
        /// that it can run inside a constructor initializer, before the base constructor. Because
        /// of that, the ternary around the call always yields the unchanged argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(@SqlExpr @init, @SqlKeyword @to, @SqlExpr @end_)
        {
            // Example: init non-null, to null and end_ null gives "To", so the exception names
            // only the first missing member.
            string __memberName =
                @init == null ? "Init" :
                @to == null ? "To" :
                @end_ == null ? "End_" :
                null;
            
            if (__memberName != null)
            {
                throw new ArgumentNullException(__memberName, "Db2NToNArgument must not contain null members.");
            }
            return true;
        }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="init">Member init</param>
        /// <param name="to">Member to</param>
        /// <param name="end_">Member end_</param>
        /// <param name="__filler">Makes constructor unique</param>
        [ExcludeFromCodeCoverage]
        protected @Db2NToNArgument(@SqlExpr @init, @SqlKeyword @to, @SqlExpr @end_, int __filler)
            : base(0)
        {
            @Init = @init;
            @To = @to;
            @End_ = @end_;
        }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="init">Member init</param>
        /// <param name="to">Member to</param>
        /// <param name="end_">Member end_</param>
        /// <param name="locationInfo">LocationInfo</param>
        [ExcludeFromCodeCoverage]
        internal @Db2NToNArgument(@SqlExpr @init, @SqlKeyword @to, @SqlExpr @end_, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@init, @to, @end_) ? @init : null, @to, @end_) { }
        /// <summary>
        /// Stores the members without checks and passes isError as false to the base. The
        /// single-argument error constructor passes true instead and leaves all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected @Db2NToNArgument(ref LocationInfo locationInfo, @SqlExpr @init, @SqlKeyword @to, @SqlExpr @end_)
            : base(ref locationInfo, false)
        {
            @Init = @init;
            @To = @to;
            @End_ = @end_;
        }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected @Db2NToNArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal @Db2NToNArgument(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal @Db2NToNArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        
        
        /// <summary>
        /// Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected @Db2NToNArgument(PlainAtom node)
            : base(node) { }


        /// <summary>
        /// AST type
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.NToNArgument; } }

        /// <summary>
        /// Indexes must stay in step with SlotCount: 0 is Init, 1 is To and 2 is End_. Any other
        /// index throws ArgumentException rather than returning an empty slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(@Init);
                case 1: return slot.Fill(@To);
                case 2: return slot.Fill(@End_);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Three, one for each field that GetSlot exposes, so changing the member list means
            // updating both.
            get { return 3; }
        }

        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        private static Db2NToNArgument.NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<Db2NToNArgument, Db2NToNArgument.Builder> Factory
        {
            get { return factory ?? (factory = new Db2NToNArgument.NodeFactory()); }
        }
        
        /// <summary>
        /// A null argument means "keep the current value", so Copy cannot clear a member. To is
        /// always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2NToNArgument Copy(SqlExpr @init = null, SqlExpr @end_ = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result__ = Db2Emit.Instance.CreateNToNArgument(
                @init == null ? @Init : @init,
                @To,
                @end_ == null ? @End_ : @end_);
            // Records the copy against this node through the optional token source before
            // returning it.
            TrackCopy(__result__, trackerTokenSource);
            return __result__;
        }
        
        /// <summary>
        /// Rebuilds the node after ctx.Apply has run on each member, including To, which Copy
        /// cannot change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateNToNArgument(
                ctx.Apply(@Init),
                ctx.Apply(@To),
                ctx.Apply(@End_));
        }
    
        /// <summary>
        /// Gives the framework error nodes, built by the constructors that skip validation, and
        /// builders bound to an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2NToNArgument, Db2NToNArgument.Builder>
        {
            protected override Db2NToNArgument CreateErrorNode(ref LocationInfo location)
            {
                return new Db2NToNArgument(ref location);
            }
            
            protected override Db2NToNArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2NToNArgument(text);
            }
            
            public override Db2NToNArgument.Builder CreateBuilder(Db2NToNArgument node)
            {
                return new Db2NToNArgument.Builder(node);
            }
        }
    
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by the constant Key.
        /// WriteChildren and CreateObject must keep the same Init, To, End_ order, or the casts on
        /// read fail or the two expressions swap.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2NToNArgument>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2NToNArgument node, SerializerContext ctx)
            {
                ctx.Write(node.@Init);
                ctx.Write(node.@To);
                ctx.Write(node.@End_);
            }
            
            /// <summary>
            /// Uses the filler constructor, so deserialized members are stored without the null
            /// checks of the internal constructors.
            /// </summary>
            protected override Db2NToNArgument CreateObject(SerializerContext ctx)
            {
                return new Db2NToNArgument(
                    (SqlExpr)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// The value returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723740436744L;


        /// <summary>
        /// Builder class for Db2NToNArgument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2NToNArgument>
        {
            /// <summary>
            /// Only the two expressions can be edited, because To has no builder member. BuildImpl
            /// either copies To from Origin or leaves it to Db2Emit.
            /// </summary>
            private Member<SqlExpr> init;
            private Member<SqlExpr> end_;
            public Builder(Db2NToNArgument origin = null)
                : base(origin)
            {
                // A fresh builder starts with both members unset.
                if (origin == null) return;
                this.init.Value = @origin.Init;
                this.end_.Value = @origin.End_;
            }

            public override int TypeId
            {
                get { return Db2Constants.NToNArgument; }
            }


            /// <summary>
            /// Init Member
            /// </summary>
            public SqlExpr Init
            {
                get { return this.init.Value; }
                // Rejects null outright, so an expression can be replaced but not cleared through
                // the builder.
                set { this.init.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Init value can't be null."), this); }
            }
            /// <summary>
            /// Returns a nested builder for Init made by the given factory, using the shared
            /// GetBuilder helper on the init field by reference.
            /// </summary>
            public TBuilder GetInitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.init);
            }
            public void SetInitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.init.SetBuilder(builder, this);
            }
            /// <summary>
            /// The accessor returns the init field by reference, so the proxy reads and writes the
            /// builder's own member.
            /// </summary>
            public MemberProxy<SqlExpr> GetInitSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(builder => ref builder.init));
            }
            
            /// <summary>
            /// End_ Member
            /// </summary>
            public SqlExpr End_
            {
                get { return this.end_.Value; }
                set { this.end_.SetValue(value ?? throw new ArgumentNullException(nameof(value), "End_ value can't be null."), this); }
            }
            public TBuilder GetEnd_Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.end_);
            }
            public void SetEnd_Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.end_.SetBuilder(builder, this);
            }
            /// <summary>
            /// Follows the same pattern as GetInitSlot, for the end expression.
            /// </summary>
            public MemberProxy<SqlExpr> GetEnd_Slot()
            {
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(builder => ref builder.end_));
            }

            protected override Db2NToNArgument BuildImpl()
            {
                // With an origin, Copy keeps the origin's To and falls back to the origin's
                // expression for any member whose GetValue is null.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.init.GetValue(),
                        this.end_.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, an ArgumentNullException from Db2Emit is rethrown as the
                // framework's missing-member exception. The builder's Comments are passed along to
                // the new node.
                try
                {
                    return Db2Emit.Instance.NToNArgument(this.init.GetValue(),
                        this.end_.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
