/*
 * Models the argument list of a hierarchical lead/lag call as an immutable syntax node: a member
 * expression, an offset keyword, an offset expression and an optional OraWithInLevelParentAcross
 * part. The internal constructors check the three required children and then delegate to protected
 * constructors that only assign fields. The serializer and the error-node paths call those
 * protected constructors directly. Tree walkers reach the children through GetSlot in a fixed
 * order, and Replace and Copy rebuild the node through OraEmit.Instance. The nested Builder
 * collects children, either as values or as child builders, before BuildImpl copies an origin node
 * or emits a new one.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Children are readonly fields set once by a constructor; Offset is the one required child
    /// that neither Copy nor the Builder lets a caller replace.
    /// </summary>
    public class OraHierLeadLagClause : OraCompound
    {
        public readonly OraMemberExpression MemberExpression;
        /// <summary>
        /// Carried over unchanged by Copy and by builder-based edits; only Replace or a constructor
        /// can supply a different keyword.
        /// </summary>
        public readonly SqlKeyword Offset;
        public readonly SqlExpr OffSetExpr;
        /// <summary>
        /// The only optional child; GetSlot and the serializer hand it to Option's own Fill and
        /// Serialize rather than treating it as a possibly null child.
        /// </summary>
        public readonly Option<OraWithInLevelParentAcross> With;

        public const string NodeName = "HierLeadLagClause";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this constant, so changing it changes the key under which this
        /// node type is serialized.
        /// </summary>
        private const long uniqueKey = 639276723780103372L;

        /// <summary>
        /// MemberValidation sits inside the conditional only to throw; whenever it returns it
        /// returns true, so memberExpression is always forwarded unchanged to the assigning
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraHierLeadLagClause(OraMemberExpression memberExpression, SqlKeyword offset, SqlExpr offSetExpr, Option<OraWithInLevelParentAcross> with)
            : this(MemberValidation(memberExpression, offset, offSetExpr)
                    ? memberExpression
                    : null,
                    offset,
                    offSetExpr,
                    with,
                    0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraMemberExpression memberExpression, SqlKeyword offset, SqlExpr offSetExpr)
        {
            // Reports the first null required member in declaration order, so with
            // memberExpression and offset both null the exception names only "MemberExpression";
            // With is not checked because a nullable Option parameter elsewhere shows it is a
            // value type.
            var errorParameters = memberExpression == null
                ? "MemberExpression"
                : offset == null
                    ? "Offset"
                    : offSetExpr == null
                        ? "OffSetExpr"
                        : null
            ;
            if (errorParameters != null)
            {
                throw new ArgumentNullException(errorParameters, $"OraHierLeadLagClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields with no null check; the extra int parameter only distinguishes this
        /// overload, which the serializer uses to rebuild nodes from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHierLeadLagClause(OraMemberExpression memberExpression, SqlKeyword offset, SqlExpr offSetExpr, Option<OraWithInLevelParentAcross> with, int __filler)
            : base(0)
        {
            MemberExpression = memberExpression;
            Offset = offset;
            OffSetExpr = offSetExpr;
            With = with;
        }

        /// <summary>
        /// Same validation as the first constructor, but the node also records its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraHierLeadLagClause(OraMemberExpression memberExpression, SqlKeyword offset, SqlExpr offSetExpr, Option<OraWithInLevelParentAcross> with, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(memberExpression, offset, offSetExpr)
                    ? memberExpression
                    : null,
                    offset,
                    offSetExpr,
                    with)
        { }

        /// <summary>
        /// Passes false as the error flag, so the base records a well-formed node at this location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHierLeadLagClause(ref LocationInfo locationInfo, OraMemberExpression memberExpression, SqlKeyword offset, SqlExpr offSetExpr, Option<OraWithInLevelParentAcross> with)
            : base(ref locationInfo, false)
        {            
            MemberExpression = memberExpression;
            Offset = offset;
            OffSetExpr = offSetExpr;
            With = with;
        }

        [ExcludeFromCodeCoverage]
        protected OraHierLeadLagClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node made from raw text, reached through NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraHierLeadLagClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location; no children are assigned, so all four keep their default
        /// values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraHierLeadLagClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraHierLeadLagClause(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.HierLeadLagClause; } }

        /// <summary>
        /// Indexes 0 to 3 follow field order and must stay in step with SlotCount; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(MemberExpression);
            case 1: return slot.Fill(Offset);
            case 2: return slot.Fill(OffSetExpr);
            // Option fills the slot itself, so an absent With is reported through Option rather
            // than through slot.Fill.
            case 3: return With.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary> Provides a factory for OraHierLeadLagClause class. </summary>
        /// <remarks>
        /// This is an implementation of the <see cref="IFactory"/> pattern
        /// designed to decouple the construction details of OraHierLeadLagClause objects from 
        /// the application logic, and ultimately make the application independant from 
        /// the actual implementation of the tree nodes.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static Factory<OraHierLeadLagClause, OraHierLeadLagClause.Builder> Factory
        {
            // Lazily creates the NodeFactory on first read; later reads return the same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary> Creates a copy of the current OraHierLeadLagClause instance. </summary>
        [ExcludeFromCodeCoverage]
        public OraHierLeadLagClause Copy(OraMemberExpression memberExpression = null, SqlExpr offSetExpr = null, Option<OraWithInLevelParentAcross>? with = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current child, so Copy cannot clear one:
            // Copy(offSetExpr: e) keeps MemberExpression, Offset and With and swaps only the
            // offset expression. With is a nullable Option so that null, rather than an empty
            // Option, is what signals keep.
            var obj = OraEmit.Instance.CreateHierLeadLagClause(memberExpression ?? MemberExpression, Offset, offSetExpr ?? OffSetExpr, with ?? With);
            TrackCopy(obj, trackerTokenSource);
            return obj;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, Offset and With included, goes through the replacer context, unlike
            // Copy, which always keeps Offset.
            return OraEmit.Instance.CreateHierLeadLagClause(ctx.Apply(MemberExpression), ctx.Apply(Offset), ctx.Apply(OffSetExpr), ctx.Apply(With));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraHierLeadLagClause, OraHierLeadLagClause.Builder>
        {
            protected override OraHierLeadLagClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraHierLeadLagClause(ref location);
            }

            protected override OraHierLeadLagClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraHierLeadLagClause(text);
            }

            /// <summary>
            /// A builder made here from a non-null node has an Origin, so its BuildImpl takes the
            /// Copy path.
            /// </summary>
            public override OraHierLeadLagClause.Builder CreateBuilder(OraHierLeadLagClause node)
            {
                return new OraHierLeadLagClause.Builder(node);
            }
        }

        /// <summary> Provides a serializer for OraHierLeadLagClause class. </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraHierLeadLagClause>
        {
            public override long Key { get { return OraHierLeadLagClause.uniqueKey; } }

            /// <summary>
            /// Write order must match the read order in CreateObject: member expression, offset
            /// keyword, offset expression, then With.
            /// </summary>
            protected override void WriteChildren(OraHierLeadLagClause node, SerializerContext ctx)
            {
                ctx.Write<OraMemberExpression>(node.MemberExpression);
                ctx.Write<SqlKeyword>(node.Offset);
                ctx.Write<SqlExpr>(node.OffSetExpr);
                node.With.Serialize(ctx);
            }

            protected override OraHierLeadLagClause CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, matching WriteChildren, and go to the
                // assigning constructor without MemberValidation.
                return new OraHierLeadLagClause((OraMemberExpression)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<OraWithInLevelParentAcross>.Read(ctx), 0);
            }
        }

        /// <summary> Provides a builder for OraHierLeadLagClause class. </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraHierLeadLagClause>
        {
            /// <summary>
            /// Each member holds either a finished value or a child builder; there is no Offset
            /// member, so a built node gets its offset keyword from the origin via Copy or from the
            /// OraEmit call.
            /// </summary>
            private BaseBuilder.Member<OraMemberExpression> memberExpression;
            private BaseBuilder.Member<SqlExpr> offSetExpr;
            private BaseBuilder.Member<OraWithInLevelParentAcross> with;

            public Builder(OraHierLeadLagClause origin = null)
                : base(origin)
            {
                // Seeding from the origin means an unchanged builder hands the same children back
                // to Copy.
                if (origin != null)
                {
                    memberExpression.Value = origin.MemberExpression;
                    offSetExpr.Value = origin.OffSetExpr;
                    // An absent With leaves the member empty instead of storing a missing value.
                    if (origin.With.HasValue)
                    {
                        with.Value = origin.With.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.HierLeadLagClause; } }

            /* MemberExpression */

            public OraMemberExpression MemberExpression
            {
                get { return this.memberExpression.Value; }
                // Null is rejected at assignment instead of surfacing later in BuildImpl.
                set { this.memberExpression.SetValue(value ?? throw new ArgumentNullException("value", $"MemberExpression value can't be null."), this); }
            }

            public TBuilder GetMemberExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraMemberExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref memberExpression);
            }

            public void SetMemberExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraMemberExpression
            {
                this.memberExpression.SetBuilder(builder, this);
            }

            public MemberProxy<OraMemberExpression> GetMemberExpressionSlot()
            {
                // The ref-returning lambda gives the proxy access to the builder's own member
                // field rather than a copy of it.
                return CreateMemberProxy(this, a => ref a.memberExpression);
            }

            /* OffSetExpr */

            public SqlExpr OffSetExpr
            {
                get { return this.offSetExpr.Value; }
                set { this.offSetExpr.SetValue(value ?? throw new ArgumentNullException("value", $"OffSetExpr value can't be null."), this); }
            }

            public TBuilder GetOffSetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref offSetExpr);
            }

            public void SetOffSetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.offSetExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetOffSetExprSlot()
            {
                return CreateMemberProxy(this, a => ref a.offSetExpr);
            }

            /* With */

            public OraWithInLevelParentAcross With
            {
                get { return this.with.Value; }
                // Unlike the other setters, null is accepted because With is optional.
                set { this.with.SetValue(value, this); }
            }

            public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraWithInLevelParentAcross
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref with);
            }

            public OraWithInLevelParentAcross.Builder GetWithBuilder()
            {
                // Shortcut that uses the default OraWithInLevelParentAcross factory.
                return GetWithBuilder(OraWithInLevelParentAcross.Factory);
            }

            public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraWithInLevelParentAcross
            {
                this.with.SetBuilder(builder, this);
            }

            public MemberProxy<OraWithInLevelParentAcross> GetWithSlot()
            {
                return CreateMemberProxy(this, a => ref a.with);
            }

            protected override OraHierLeadLagClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Origin path: a pending With builder takes precedence over a plain With
                    // value, and the result is wrapped by Option.New before Copy, which reuses the
                    // origin's Offset.
                    return Origin.Copy(memberExpression.GetValue(), offSetExpr.GetValue(), Option.New(with.Builder?.Build() ?? with.Value), CopyTrackerToken);
                }

                try
                {
                    // New-node path passes no Offset and no Option wrapper; the builder's
                    // collected Comments go along.
                    return OraEmit.Instance.HierLeadLagClause(memberExpression.GetValue(), offSetExpr.GetValue(), with.Builder?.Build() ?? with.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a missing-argument failure from the emit call into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
