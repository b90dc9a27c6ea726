/*
 * Represents a hash segmentation clause as a syntax-tree node with six children in this order: a
 * keyword, a BY keyword, an expression, and the All and Nodes keywords held by the
 * VtSegmentationSpec base, followed by an optional offset clause. The internal constructors
 * require the first five children to be non-null. Offset is an Option and may be empty. GetSlot,
 * the Serializer and Replace follow the order declared by the Compound attributes. Copies and
 * Builder output are produced through VtEmit.Instance, and only Expression and Offset can be
 * changed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Vt.Sql.Ast
{
    public class VtHashSegmentationClause : VtSegmentationSpec
    {
        /// <summary>
        /// The First and After attributes fix the child order. Segmented comes first, then By and
        /// Expression, then the base's All and Nodes, and Offset is declared after Nodes.
        /// </summary>
        [Compound.First()]
        public readonly VtKeyword Segmented;
        [Compound.After(nameof(Segmented))]
        public readonly SqlKeyword By;
        [Compound.After(nameof(By))]
        public readonly SqlExpr Expression;
        [Compound.After(nameof(Nodes))]
        public readonly Option<SqlResultOffsetClause> Offset;
        public new const string NodeName = "HashSegmentationClause";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730782977L;
        /// <summary>
        /// Five children are validated before chaining. Offset is not checked because it is an
        /// Option rather than a reference that could be null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal VtHashSegmentationClause(VtKeyword segmented,SqlKeyword by,SqlExpr expression,SqlKeyword all,VtKeyword nodes,Option<SqlResultOffsetClause> offset) : this(MemberValidation(segmented,by,expression,all,nodes)? segmented:null,by,expression,all,nodes,offset, 0)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword segmented,SqlKeyword by,SqlExpr expression,SqlKeyword all,VtKeyword nodes)
        {
            // Children are checked in slot order and only the first null one is reported. For
            // example, if both expression and nodes are null, the exception names Expression.
            string nullMemberName = segmented==null ? "Segmented" : by==null ? "By" : expression==null ? "Expression" : all==null ? "All" : nodes==null ? "Nodes" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "VtHashSegmentationClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// All and Nodes go to the base constructor, and only the four members declared here are
        /// assigned locally. The int argument selects this overload, which skips validation and is
        /// used by the serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtHashSegmentationClause(VtKeyword segmented,SqlKeyword by,SqlExpr expression,SqlKeyword all,VtKeyword nodes,Option<SqlResultOffsetClause> offset, int __filler) : base(all, nodes, 0)
        {
            Segmented=segmented;
            By=by;
            Expression=expression;
            Offset=offset;
        }

        /// <summary>
        /// This is the location-carrying counterpart of the validating constructor and applies the
        /// same five null checks before chaining.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal VtHashSegmentationClause(VtKeyword segmented,SqlKeyword by,SqlExpr expression,SqlKeyword all,VtKeyword nodes,Option<SqlResultOffsetClause> offset,ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(segmented,by,expression,all,nodes)? segmented:null,by,expression,all,nodes,offset)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtHashSegmentationClause(ref LocationInfo locationInfo, VtKeyword segmented,SqlKeyword by,SqlExpr expression,SqlKeyword all,VtKeyword nodes,Option<SqlResultOffsetClause> offset):base(ref locationInfo,all,nodes)
        {
            Segmented=segmented;
            By=by;
            Expression=expression;
            Offset=offset;
        }

        /// <summary>
        /// The caller decides through isError whether the base marks this node as an error. No
        /// child field is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtHashSegmentationClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo,isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this constructor to build an error node from raw text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtHashSegmentationClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This always passes true to the base, producing an error node with all children unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtHashSegmentationClause(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtHashSegmentationClause(PlainAtom node) : base(node)
        {	
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return VtConstants.HashSegmentationClause; }
        }
        /// <summary>
        /// The six slots follow the attribute order, with All and Nodes read from the base. Offset
        /// fills slot 5 through its Option, which handles the empty case.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Segmented);
                case 1: return slot.Fill(By);
                case 2: return slot.Fill(Expression);
                case 3: return slot.Fill(All);
                case 4: return slot.Fill(Nodes);
                case 5: return Offset.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// This must stay in step with the cases in GetSlot. Any index from 6 upward throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<VtHashSegmentationClause,Builder> Factory
        {
            // A NodeFactory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The base's copy hook produces an unchanged copy. Null for both expression and offset
        /// means both current values are kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override VtSegmentationSpec CopySegmentationSpec(ICopyTrackerTokenSource trackerTokenSource)
        {
            ICopyTrackerTokenSource tracker = trackerTokenSource;
            return Copy(null,null,tracker);
        }
        /// <summary>
        /// The offset parameter is a nullable Option, so null keeps the current Offset. Any
        /// supplied Option replaces it, even an empty one. Segmented, By, All and Nodes are always
        /// reused from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public VtHashSegmentationClause Copy(SqlExpr expression = null, Option<SqlResultOffsetClause>? offset = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtHashSegmentationClause copy = VtEmit.Instance.CreateHashSegmentationClause(Segmented,By,expression ?? Expression,All,Nodes,offset.HasValue? offset.Value : Offset);
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including both base members and the optional offset, is passed through
            // ctx.Apply before the node is rebuilt through VtEmit.
            return VtEmit.Instance.CreateHashSegmentationClause(ctx.Apply(Segmented), ctx.Apply(By), ctx.Apply(Expression), ctx.Apply(All), ctx.Apply(Nodes), ctx.Apply(Offset));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtHashSegmentationClause,Builder>
        {
            protected override VtHashSegmentationClause CreateErrorNode(ref LocationInfo location)
            {
                return new VtHashSegmentationClause(ref location);
            }
            protected override VtHashSegmentationClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtHashSegmentationClause(text);
            }
            public override Builder CreateBuilder(VtHashSegmentationClause node)
            {
                return new Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtHashSegmentationClause>
        {
            /// <summary>
            /// This key identifies the node type in serialized data and must not collide with the
            /// key of any other node type.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(VtHashSegmentationClause node, SerializerContext ctx)
            {
              	ctx.Write(node.Segmented);
              	ctx.Write(node.By);
              	ctx.Write(node.Expression);
              	ctx.Write(node.All);
              	ctx.Write(node.Nodes);
              	// The Option writes itself last so that CreateObject can read it back with
              	// Option.Read after the five plain children.
              	node.Offset.Serialize(ctx);
            }
            protected override VtHashSegmentationClause CreateObject(SerializerContext ctx)
            {
                // Children are read in the order written and passed to the non-validating
                // constructor through the trailing 0.
                return new VtHashSegmentationClause((VtKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlExpr)ctx.Read(),(SqlKeyword)ctx.Read(),(VtKeyword)ctx.Read(),Option<SqlResultOffsetClause>.Read(ctx), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtHashSegmentationClause>
        {
            /// <summary>
            /// Each Member slot holds either a plain value or a nested builder. BuildImpl builds
            /// the nested builder's result for the offset when one is set.
            /// </summary>
            private Member<SqlExpr> expression;
            private Member<SqlResultOffsetClause> offset;
            public Builder(VtHashSegmentationClause origin=null): base(origin)
            {
                if (origin != null)
                {
                    expression.Value = origin.Expression;
                    // The offset slot is seeded only when the origin's Option has a value, so an
                    // empty origin offset leaves the slot unset.
                    if(origin.Offset.HasValue)
                    {
                        offset.Value = origin.Offset.Value;
                    }
                }
            }
            public override int TypeId { get { return VtConstants.HashSegmentationClause; } }

            public SqlExpr Expression
            {
                get { return expression.Value; }
                // Expression is mandatory, so null is rejected here rather than at build time.
                set { expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
            }
            /// <summary>
            /// This returns a typed nested builder for the expression slot, created through the
            /// given factory and stored in the member.
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory,ref expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
            {
                expression.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's expression
                // field in place rather than a copy of it.
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr,Builder>(builder => ref builder.expression));
            }
            public SqlResultOffsetClause Offset
            {
                get { return offset.Value; }
                set { offset.SetValue(value, this); }
            }
            public TBuilder GetOffsetBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: SqlResultOffsetClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory,ref offset);
            }
            public void SetOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlResultOffsetClause
            {
                offset.SetBuilder(builder, this);
            }
            public MemberProxy<SqlResultOffsetClause> GetOffsetSlot()
            {
                // This works the same way as the expression slot proxy, but for the offset member.
                return CreateMemberProxy(this, new MemberAccessor<SqlResultOffsetClause,Builder>(builder => ref builder.offset));
            }

            protected override VtHashSegmentationClause BuildImpl()
            {
                // With an origin, the offset is always passed as a supplied Option, so Copy never
                // falls back to the origin's Offset. The builder's own value, which was seeded
                // from the origin, decides the result.
                if (Origin != null)
                    return Origin.Copy(expression.GetValue(), Option.New(offset.Builder?.Build() ?? offset.Value), CopyTrackerToken);
                try
                {
                    // Without an origin, VtEmit supplies the fixed keywords. A missing expression
                    // surfaces as ArgumentNullException, which is converted into the builder's
                    // missing-member exception.
                    return VtEmit.Instance.HashSegmentationClause(expression.GetValue(), offset.Builder?.Build() ?? offset.Value, Comments);
                }
                catch (ArgumentNullException nullException) { throw GetMissingMemberException(nullException); }
            }
        }
    }
}
