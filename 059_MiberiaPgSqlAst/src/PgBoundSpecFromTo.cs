using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// ANTLR grammar rule: FROM '(' boundSpecFromToBody ')' TO '(' boundSpecFromToBody ')'
    /// </summary>
    /// 
    /// <remarks>
    /// 2. Range Partitions
    /// 
    /// From one to two bounds can be specified. Each bound specifies a tuple of values of the first column or
    /// columns of the partition key. The lower bound, if specified, is inclusive. The upper bound, if specified,
    /// is exclusive. That is, values equal to the lower bound are within the range, while values equal to the
    /// upper bound are not. Each bound can be MINVALUE or MAXVALUE to specify that there is no limit. If
    /// MINVALUE is specified, then all values are less than the upper bound. If MAXVALUE is specified, then
    /// all values greater than the lower bound are within the range. MINVALUE or MAXVALUE for any column
    /// of the upper bound implies that all subsequent columns of the upper bound must also be MINVALUE or
    /// MAXVALUE respectively. If there are more than one columns in the partition key, the bound values
    /// specified must include all or fewer of them; they cannot include more columns.
    ///
    /// If both, the lower and upper bounds are MINVALUE for a column as a prefix of the partition key columns, that
    /// column is distributed evenly. For values that have the same unique values for columns with MINVALUE
    /// as a prefixes, the values are distributed based first on subsequent columns values and if they are also the
    /// same, then based on further columns and so on. Let's explain this with an example.
    /// 
    /// Let's say that the partition key has two columns with both columns specified as MINVALUE as the lower
    /// bound. Let's say there are two rows being inserted with first column values 'a' and 'b', respectively. Now
    /// if we create two partitions with bounds of ('a', MINVALUE) to ('b', MINVALUE) and ('b', MINVALUE) to ('c',
    /// MINVALUE) respectively, then the row with first column value 'a' goes in the first partition and the one
    /// with a 'b' goes to the second one. However, if there are two partitions with bounds ('b', 'a') to ('b', MINVALUE) and ('b', MINVALUE) to ('c', MINVALUE) respectively, even though the first column value of both rows is 'b',
    /// the row with second column value 'a' will go in the first partition since its value of the second column is
    /// less than the second column's value 'a' in the second partition's upper bound.
    /// 
    /// </remarks>
    public partial class PgBoundSpecFromTo : PgPartitionBoundySpec
    {
        /// <summary>
        /// Unique name of this grammar rule: FROM '(' boundSpecFromToBody ')' TO '(' boundSpecFromToBody ')'
        /// </summary>
        public const string NodeName = "BoundSpecFromTo";

        /// <summary>
        /// Element: FROM
        /// </summary>
        public readonly SqlKeyword From;

        /// <summary>
        /// Element: boundSpecFromToBody
        /// </summary>
        public readonly PgBoundSpecFromToBody Body;

        /// <summary>
        /// Element: TO
        /// </summary>
        public readonly SqlKeyword To;

        /// <summary>
        /// Element: boundSpecFromToBody
        /// </summary>
        public readonly PgBoundSpecFromToBody Body2;

        [ExcludeFromCodeCoverage]
        internal PgBoundSpecFromTo(SqlKeyword from, PgBoundSpecFromToBody body, SqlKeyword to, PgBoundSpecFromToBody body2)
            : this(MemberValidation(from, body, to, body2) ? from : null, body, to, body2, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword from, PgBoundSpecFromToBody body, SqlKeyword to, PgBoundSpecFromToBody body2)
        {
            // Members are checked in declaration order, so only the first null member is named in
            // the exception.
            var NAME = 
                (from == null) ? "From" : 
                    (body == null) ? "Body" : 
                        (to == null) ? "To" : 
                            (body2 == null) ? "Body2" : 
                null;

            if (NAME != null) throw new ArgumentNullException(NAME, "PgBoundSpecFromTo must not contain null members.");

            return true;
        }

        /// <summary>
        /// This overload stores all four members without checks and is used by deserialization and
        /// by the validating constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundSpecFromTo(SqlKeyword from, PgBoundSpecFromToBody body, SqlKeyword to, PgBoundSpecFromToBody body2, int __filler)
            : base(0)
        {
            this.From = from;
            this.Body = body;
            this.To = to;
            this.Body2 = body2;
        }

        [ExcludeFromCodeCoverage]
        internal PgBoundSpecFromTo(SqlKeyword from, PgBoundSpecFromToBody body, SqlKeyword to, PgBoundSpecFromToBody body2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, body, to, body2) ? from : null, body, to, body2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundSpecFromTo(ref LocationInfo locationInfo, SqlKeyword from, PgBoundSpecFromToBody body, SqlKeyword to, PgBoundSpecFromToBody body2)
            : base(ref locationInfo, false)
        {
            this.From = from;
            this.Body = body;
            this.To = to;
            this.Body2 = body2;
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundSpecFromTo(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgBoundSpecFromTo(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgBoundSpecFromTo(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundSpecFromTo(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.BoundSpecFromTo; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The slot order is FROM, lower body, TO, upper body, and it must match
                    // WriteChildren and CreateObject.
                    return slot.Fill(this.From);
                case 1:
                    return slot.Fill(this.Body);
                case 2:
                    return slot.Fill(this.To);
                case 3:
                    return slot.Fill(this.Body2);
                default:
                    // Valid indices are 0 to 3, matching SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgBoundSpecFromTo, Builder> Factory {
            get {
                return PgBoundSpecFromTo.factory ?? (PgBoundSpecFromTo.factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public PgBoundSpecFromTo Copy(PgBoundSpecFromToBody body = null, PgBoundSpecFromToBody body2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the bodies can be replaced; the FROM and TO keywords are always carried over
            // from this node. A null argument keeps the existing body.
            var result = PgEmit.Instance.CreateBoundSpecFromTo(From, body ?? Body, To, body2 ?? Body2);
            // The copy is recorded so later tracking can relate it to this node.
            TrackCopy(result, trackerTokenSource);
            return result;
        }   

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the keywords, goes through the replacer so rewrites anywhere
            // below this node are picked up.
            return PgEmit.Instance.CreateBoundSpecFromTo(ctx.Apply(this.From), ctx.Apply(this.Body), ctx.Apply(this.To), ctx.Apply(this.Body2));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgBoundSpecFromTo, Builder>
        {
            protected override PgBoundSpecFromTo CreateErrorNode(ref LocationInfo location)
            {
                return new PgBoundSpecFromTo(ref location);
            }
            protected override PgBoundSpecFromTo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgBoundSpecFromTo(text);
            }
            public override Builder CreateBuilder(PgBoundSpecFromTo node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgBoundSpecFromTo>
        {
            public override long Key { get { return PgBoundSpecFromTo.uniqueKey; } }

            protected override void WriteChildren(PgBoundSpecFromTo node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write(node.From);
                ctx.Write(node.Body);
                ctx.Write(node.To);
                ctx.Write(node.Body2);
            }
            
            protected override PgBoundSpecFromTo CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream holds keyword, body, keyword, body in this order; a
                // mismatch fails with an invalid cast.
                return new PgBoundSpecFromTo((SqlKeyword) ctx.Read(), (PgBoundSpecFromToBody) ctx.Read(), (SqlKeyword) ctx.Read(), (PgBoundSpecFromToBody) ctx.Read(), 0);                
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgBoundSpecFromTo>
        {
            /// <summary>
            /// Each member holds either a finished node or a child builder, and a builder takes
            /// precedence when the node is built.
            /// </summary>
            private Member<PgBoundSpecFromToBody> body;
            private Member<PgBoundSpecFromToBody> body2;

            public Builder(PgBoundSpecFromTo origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // A builder made from an existing node starts from that node's bodies, so
                    // untouched members keep their values.
                    this.body.Value = origin.Body;
                    this.body2.Value = origin.Body2;
                }
            }

            public override int TypeId { get { return PgConstants.BoundSpecFromTo; } }

            public PgBoundSpecFromToBody Body
            {
                set
                {
                    // A null body is rejected at once instead of failing later in BuildImpl.
                    this.body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
                }
                get { return this.body.Value; }
            }
            
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgBoundSpecFromToBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.body);
            }
            
            public PgBoundSpecFromToBody.Builder GetBodyBuilder()
            {
                return GetBodyBuilder(PgBoundSpecFromToBody.Factory);
            }
            
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgBoundSpecFromToBody
            {
                this.body.SetBuilder((IAstBuilder<PgBoundSpecFromToBody>) builder, this);
            }

            public MemberProxy<PgBoundSpecFromToBody> GetBodySlot()
            {
                // The proxy reaches the field by reference, so edits made through it change this
                // builder's own member.
                return CreateMemberProxy<Builder, PgBoundSpecFromToBody>(this, (Builder builder) => ref builder.body);
            }
            public PgBoundSpecFromToBody Body2
            {
                set
                {
                    // This applies the same rule as Body: a null upper bound is rejected
                    // immediately.
                    this.body2.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body2 value can't be null."), this);
                }
                get { return this.body2.Value; }
            }
            
            public TBuilder GetBody2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgBoundSpecFromToBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.body2);
            }
            
            public PgBoundSpecFromToBody.Builder GetBody2Builder()
            {
                return GetBody2Builder(PgBoundSpecFromToBody.Factory);
            }
            
            public void SetBody2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgBoundSpecFromToBody
            {
                this.body2.SetBuilder((IAstBuilder<PgBoundSpecFromToBody>) builder, this);
            }

            public MemberProxy<PgBoundSpecFromToBody> GetBody2Slot()
            {
                return CreateMemberProxy<Builder, PgBoundSpecFromToBody>(this, (Builder builder) => ref builder.body2);
            }

            protected override PgBoundSpecFromTo BuildImpl()
            {
                if (this.Origin != null)
                {
                    var origin = this.Origin;
                    // For each body a pending builder's result is used first, otherwise the stored
                    // value; a null from both keeps the origin's body through Copy.
                    return origin.Copy(body:(this.body.Builder as IBuilder<PgBoundSpecFromToBody>)?.Build() ?? this.body.Value, body2:(this.body2.Builder as IBuilder<PgBoundSpecFromToBody>)?.Build() ?? this.body2.Value, trackerTokenSource:this.CopyTrackerToken);
                }

                try
                {
                    var emit = PgEmit.Instance;
                    // Without an origin, the emitter creates the keywords itself and attaches the
                    // builder's comments.
                    return emit.BoundSpecFromTo((this.body.Builder as IBuilder<PgBoundSpecFromToBody>)?.Build() ?? this.body.Value, (this.body2.Builder as IBuilder<PgBoundSpecFromToBody>)?.Build() ?? this.body2.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null body surfaces as a missing-member error of this builder.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    
    partial class PgBoundSpecFromTo // partial static
    {
        private static NodeFactory factory;
        /// <summary>
        /// This key identifies the node type in serialized data and must stay stable for stored
        /// trees to load.
        /// </summary>
        private const long uniqueKey = 639276723731760705L;
    }
}
