/*
 * An immutable syntax-tree node with a required GPKeyword and an optional SqlExpr, held as an
 * Option, derived from the external-table execute-location option base. Only the keyword is
 * null-checked; the expression may be an empty Option. The two children map to slots 0 and 1, and
 * both the serializer and the copy/replace paths handle them in that order. The nested Builder
 * keeps the optional expression as a member that holds either a value or a child builder. When it
 * builds, it prefers the child builder's output, then either copies an existing node with that
 * expression or asks GPEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    public class GPExecuteLocationHost : GPExternalTableExecuteLocationOption
    {
        /// <summary>
        /// Required child, always filled by the validating constructors; it is null in error nodes.
        /// </summary>
        public readonly GPKeyword Host;
        /// <summary>
        /// Optional child; an empty Option is valid and is never checked.
        /// </summary>
        public readonly Option<SqlExpr> SegmentHostName;

        public const string NodeName = "ExecuteLocationHost";

        #region constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes host
        /// through unchanged; it only forces the check to run before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationHost(
            GPKeyword host,
            Option<SqlExpr> segmentHostName)
            :this(MemberValidation(host) ? host : null, segmentHostName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(GPKeyword host)
        {
            // Only the keyword is checked here; SegmentHostName needs no check because absence is
            // expressed by an empty Option.
            if (host == null) throw new ArgumentNullException("Host", "GPExecuteLocationHost must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is not read and only tells this unchecked overload apart from the
        /// validating one. It stores both children as given and passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationHost(
            GPKeyword host,
            Option<SqlExpr> segmentHostName,
            int __filler)
        : base(0)
        {
            Host = host;
            SegmentHostName = segmentHostName;
        }

        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationHost(
            GPKeyword host,
            Option<SqlExpr> segmentHostName,
            ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(host) ? host : null, segmentHostName)
        {
        }

        /// <summary>
        /// Stores both children with a recorded location and false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationHost(
            ref LocationInfo locationInfo,
            GPKeyword host,
            Option<SqlExpr> segmentHostName)
            : base(ref locationInfo, false)
        {
            Host = host;
            SegmentHostName = segmentHostName;
        }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationHost(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
		
        /// <summary>
        /// Raw-text error form used by NodeFactory; neither child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationHost(Sequence<PlainAtom> text)
            : base(text) { }
		
        /// <summary>
        /// Location-based error form with the error flag set to true, created by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationHost(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationHost(PlainAtom node)
            : base(node) { }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.ExecuteLocationHost; }
        }

        /// <summary>
        /// Slot 0 is filled from Host. Slot 1 lets the Option fill the slot itself, so an empty
        /// Option decides what the slot holds. Any other index throws, consistent with SlotCount of
        /// 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
            {
			    return slot.Fill(Host);
            }
            if(index == 1)
            {
			    return SegmentHostName.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723827919118L;
        private static NodeFactory factory;

        /// <summary>
        /// Creates the NodeFactory on the first read and caches it in factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPExecuteLocationHost, Builder> Factory
        {
            get
            {
                if(factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// A null argument, which is the default, keeps the current SegmentHostName through the ??
        /// operator. Any Option supplied, including an empty one, replaces it. Host is always
        /// reused, and TrackCopy links the copy to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPExecuteLocationHost Copy(
            Option<SqlExpr>? segmentHostName = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = GPEmit.Instance.CreateExecuteLocationHost(
                Host,
                segmentHostName ?? SegmentHostName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to both children, the Option included, and builds a new node
        /// through GPEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateExecuteLocationHost(
                ctx.Apply(Host),
                ctx.Apply(SegmentHostName)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPExecuteLocationHost, Builder>
        {
            protected override GPExecuteLocationHost CreateErrorNode(ref LocationInfo location)
            {
                return new GPExecuteLocationHost(ref location);
            }

            protected override GPExecuteLocationHost CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPExecuteLocationHost(text);
            }
			
            public override Builder CreateBuilder(GPExecuteLocationHost node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<GPExecuteLocationHost>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

			/// <summary>
			/// Host is written first and the Option after it. CreateObject reads them back in that
			/// order and uses the unchecked filler constructor.
			/// </summary>
			protected override void WriteChildren(GPExecuteLocationHost node, SerializerContext ctx)
            {
                ctx.Write(node.Host);
                node.SegmentHostName.Serialize(ctx);
            }

            protected override GPExecuteLocationHost CreateObject(SerializerContext ctx)
            {
                return new GPExecuteLocationHost((GPKeyword)ctx.Read(), Option<SqlExpr>.Read(ctx), 0);
            }
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPExecuteLocationHost>
        {
            /// <summary>
            /// Copies the origin's expression into the member only when the Option has a value, so
            /// an empty origin leaves the member unset.
            /// </summary>
            public Builder(GPExecuteLocationHost origin = null) : base(origin) 
            {
                if(origin != null)
                {
                    if(origin.SegmentHostName.HasValue)
                    {
                        this.segmentHostName.Value = origin.SegmentHostName.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return GPConstants.ExecuteLocationHost;
                }
            }

            /// <summary>
            /// Setting a value goes through Member.SetValue with this builder as owner.
            /// </summary>
            public SqlExpr SegmentHostName
            {
                get
                {
                    return segmentHostName.Value;
                }
                set
                {
                    segmentHostName.SetValue(value, this);
                }
            }
            /// <summary>
            /// Returns a typed child builder for the expression slot by passing the member field by
            /// reference to IBaseBuilder.GetBuilder.
            /// </summary>
            public TBuilder GetSegmentHostNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref segmentHostName);
            }
            /// <summary>
            /// Attaches a child builder to the member instead of a finished value; BuildImpl builds
            /// it when the node is built.
            /// </summary>
            public void SetSegmentHostNameBuilder<TNode>(IAstBuilder<TNode> builder)
             where TNode : SqlExpr
            {
                this.segmentHostName.SetBuilder( builder , this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's member directly.
            /// </summary>
            public MemberProxy<SqlExpr> GetSegmentHostNameSlot()
            {

                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.segmentHostName);
            }

            /// <summary>
            /// The expression comes from the child builder's Build result if a builder is set, and
            /// from the stored value otherwise. With an Origin, that expression is wrapped by
            /// Option.New and passed to Origin.Copy together with the copy-tracker token, so Host
            /// comes from the origin. Without one, GPEmit receives the expression and Comments, and
            /// an ArgumentNullException becomes the builder's missing-member exception.
            /// </summary>
            protected override GPExecuteLocationHost BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(
                        Option.New<SqlExpr>(
                        segmentHostName.Builder?.Build() ?? segmentHostName.Value),
                        CopyTrackerToken);
                try {
                    return GPEmit.Instance.ExecuteLocationHost(
                        segmentHostName.Builder?.Build() ?? segmentHostName.Value,
                        Comments);
                }
                catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
			/// <summary>
			/// Holds either a finished SqlExpr or a builder for one; the property, slot proxy and
			/// BuildImpl all work through this field.
			/// </summary>
			private Member<SqlExpr> segmentHostName;
		}
    }
}
