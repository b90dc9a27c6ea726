/*
 * Defines an immutable syntax-tree node that pairs an ON keyword with a source-name expression,
 * along with its factory, serializer and builder. Internal constructors validate both members
 * before the protected constructors store them, and error nodes built from a location or from raw
 * text leave both members unset. Children are reached by slot index: 0 is the keyword and 1 is the
 * expression. The serializer writes and reads the children in that same order. The nested Builder
 * tracks only the source name and either copies its origin or asks VtEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    public class VtFromSourceOn : VtCompound
    {
        public readonly SqlKeyword On;
        public readonly SqlExpr SourceName;

        public const string NodeName = "FromSourceOn";

        /// <summary>
        /// MemberValidation runs inside the chained call, so a null argument throws before any
        /// field is assigned; the conditional always yields on, because validation either returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtFromSourceOn(SqlKeyword on, SqlExpr sourceName)
            : this(MemberValidation(on, sourceName) ? on : null, sourceName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword on, SqlExpr sourceName)
        {
            // Only the first null member is reported, so when both arguments are null the
            // exception names On rather than SourceName.
            string argName = null;
            if (on == null)
                argName = nameof(On);
            else if (sourceName == null)
                argName = nameof(SourceName);
            
            // The parameter name identifies the missing member, while the message names the node
            // type.
            if (argName != null) 
                throw new ArgumentNullException(argName, string.Format("{0} must not contain null members.", nameof(VtFromSourceOn)));
            return true;
        }

        /// <summary>
        /// The trailing int only gives this overload a signature distinct from the validating
        /// constructor; the serializer calls it to rebuild a node without validating again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtFromSourceOn(SqlKeyword on, SqlExpr sourceName, int __filler)
            : base(0)
        {
            this.On = on;
            this.SourceName = sourceName;
        }

        [ExcludeFromCodeCoverage]
        internal VtFromSourceOn(SqlKeyword on, SqlExpr sourceName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, sourceName) ? on : null, sourceName)
        {
        }

        /// <summary>
        /// Passes false as the error flag for a well-formed node, whereas the location-only
        /// constructor below passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtFromSourceOn(ref LocationInfo locationInfo, SqlKeyword on, SqlExpr sourceName)
            : base(ref locationInfo, false)
        {
            this.On = on;
            this.SourceName = sourceName;
        }

        [ExcludeFromCodeCoverage]
        protected VtFromSourceOn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Both members stay null here; NodeFactory uses this constructor to build an error node
        /// from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtFromSourceOn(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with both members null; NodeFactory uses it for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtFromSourceOn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtFromSourceOn(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return VtConstants.FromSourceOn; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order has to agree with SlotCount and with the serializer's write order; index
            // 2 or above throws.
            if (index == 0) return slot.Fill(this.On);
            else if (index == 1) return slot.Fill(this.SourceName);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<VtFromSourceOn, Builder> Factory { get { return factory ??= new NodeFactory(); } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<VtFromSourceOn, Builder>
        {
            protected override VtFromSourceOn CreateErrorNode(ref LocationInfo location)
            {
                return new VtFromSourceOn(ref location);
            }

            protected override VtFromSourceOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtFromSourceOn(text);
            }

            public override Builder CreateBuilder(VtFromSourceOn node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public VtFromSourceOn Copy(SqlExpr sourceName = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // On is always carried over, and a null sourceName keeps the current one, so
            // Copy(null) gives a node with the same two members.
            var copy = VtEmit.Instance.CreateFromSourceOn(this.On, sourceName ?? this.SourceName);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, replacement passes both children through the context, so the keyword
            // can change too.
            return VtEmit.Instance.CreateFromSourceOn(ctx.Apply(this.On), ctx.Apply(this.SourceName));
        }

        /// <summary>
        /// Returned as the serializer's Key so that serialized data can be matched to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723730606187L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtFromSourceOn>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(VtFromSourceOn node, SerializerContext ctx)
            {
                ctx.Write(node.On);
                ctx.Write(node.SourceName);
            }

            protected override VtFromSourceOn CreateObject(SerializerContext ctx)
            {
                // The reads must follow the order in WriteChildren, keyword first and then
                // expression, or the casts will fail.
                return new VtFromSourceOn(
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtFromSourceOn>
        {
            /// <summary>
            /// Only SourceName is copied from the origin; the builder has no On member, so the
            /// keyword comes from the origin when the node is built.
            /// </summary>
            public Builder(VtFromSourceOn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.sourceName.Value = origin.SourceName;
                }
            }

            public override int TypeId { get { return VtConstants.FromSourceOn; } }

            public SqlExpr SourceName
            {
                get { return sourceName.Value; }
                // Null is rejected here, which matches the constructors' rule that SourceName is
                // never null on a valid node.
                set { sourceName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SourceName value can't be null."), this); }
            }

            public TBuilder GetSourceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref sourceName);
            }

            public void SetSourceNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                sourceName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetSourceNameSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.sourceName);
            }

            Member<SqlExpr> sourceName;

            protected override VtFromSourceOn BuildImpl()
            {
                // With an origin, building delegates to Copy, which keeps the origin's On and
                // passes the builder's copy-tracker token. Without one, VtEmit builds a new node
                // with the collected comments, and any ArgumentNullException is turned into a
                // missing-member error.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(sourceName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.FromSourceOn(
                        sourceName.GetValue(),
                        this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
    }
}
