/*
 * Defines an immutable syntax node that pairs a Range keyword with a TdAbstractRangeExpression
 * values child. The internal constructors validate both members and then chain to protected ones
 * that only store them, while the error and text constructors leave both members null for
 * NodeFactory. GetSlot and SlotCount expose the two children in a fixed order, and the serializer
 * follows the same order. New instances come from TdEmit through Copy, Replace or the nested
 * Builder, which edits only the values child and keeps Range from its origin when it has one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

using static Zenletia.Common.AST.BaseBuilder;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{

    public class TdRangeExpression : SqlCompound, IT12DataAst
    {

        public readonly SqlKeyword Range;
        public readonly TdAbstractRangeExpression RangeExpressionValues;

        public const string NodeName = "RangeExpression";

        static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so null members are rejected
        /// before any base constructor runs. It either throws or returns true, so range is always
        /// passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRangeExpression(SqlKeyword range, TdAbstractRangeExpression rangeExpressionValues) : this(MemberValidation(range,rangeExpressionValues) ? range : null,rangeExpressionValues,0)
        {
            
        }
        
        /// <summary>
        /// Checks Range first, so when both arguments are null the exception names Range. With a
        /// non-null range and a null values child it names RangeExpressionValues.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword range, TdAbstractRangeExpression rangeExpressionValues)
        {
            string missingMember = null;
            if (range == null)
            {
                missingMember = nameof(Range);
            }
            else if (rangeExpressionValues == null)
            {
                missingMember = nameof(RangeExpressionValues);
            }
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"{nameof(TdRangeExpression)} must not contain null members.");
            }
            else
            {
                return true;
            }
        }

/// <summary>
/// Stores the members without validation. Both the validating internal constructor and the
/// serializer's CreateObject end here.
/// </summary>
[ExcludeFromCodeCoverage]       
        protected TdRangeExpression(SqlKeyword range, TdAbstractRangeExpression rangeExpressionValues, int __filler) : base(0)
        {
            _ = InitToken;
            Range = range;
            RangeExpressionValues = rangeExpressionValues;
        }
    
        [ExcludeFromCodeCoverage]
        internal TdRangeExpression(SqlKeyword range, TdAbstractRangeExpression rangeExpressionValues, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(range,rangeExpressionValues) ? range : null, rangeExpressionValues)
        {
        }
        
        /// <summary>
        /// Passes isError false, so a located node built here is a normal node, unlike one from the
        /// single-argument LocationInfo overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpression(ref LocationInfo locationInfo, SqlKeyword range, TdAbstractRangeExpression rangeExpressionValues) : base(ref locationInfo, false) {
            _ = InitToken;
            Range = range;
            RangeExpressionValues = rangeExpressionValues;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdRangeExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text with both members left null. NodeFactory's text overload of
        /// CreateErrorNode returns it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpression(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor that leaves both members null. NodeFactory's location overload of
        /// CreateErrorNode returns it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdRangeExpression(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.RangeExpression; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match SlotCount and the serializer. Index 0 is Range, index 1 is
            // RangeExpressionValues, and any other index throws.
            if (index == 0)
            {
                return slot.Fill(Range);
            }
            else if (index == 1)
            {
                return slot.Fill(RangeExpressionValues);
            }
            else
            {
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        // Factory pattern  ----------------------------------------------
        [ExcludeFromCodeCoverage]
        public static Factory<TdRangeExpression, TdRangeExpression.Builder> Factory
        {
            // Creates the NodeFactory on first use and reuses it afterward.
            get { return factory ?? (factory = new TdRangeExpression.NodeFactory()); }
        }
        static TdRangeExpression.NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRangeExpression, Builder>
        {
            protected override TdRangeExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TdRangeExpression(ref location);
            }

            protected override TdRangeExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRangeExpression(text);
            }

            public override Builder CreateBuilder(TdRangeExpression node)
            {
                return new Builder(node);
            }
        }
        // ---------------------------------------------- Factory pattern

        [ExcludeFromCodeCoverage]
        public TdRangeExpression Copy(TdAbstractRangeExpression rangeExpressionValues = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Range is always reused. A null argument keeps the current values child, so Copy()
            // with no arguments rebuilds a node with the same two children.
            var result = TdEmit.Instance.CreateRangeExpression(Range, rangeExpressionValues ?? RangeExpressionValues);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context, and a new node is built through
            // TdEmit, because the members are readonly and cannot be changed in place.
            return TdEmit.Instance.CreateRangeExpression(ctx.Apply(Range), ctx.Apply(RangeExpressionValues));
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdRangeExpression>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdRangeExpression node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Range first, then the
                // values child.
                ctx.Write(node.Range);
                ctx.Write(node.RangeExpressionValues);
            }

            protected override TdRangeExpression CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip the null checks.
                return new TdRangeExpression((SqlKeyword)ctx.Read(), (TdAbstractRangeExpression)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        private const long uniqueKey = 639276723623377557L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRangeExpression>
        {
            /// <summary>
            /// Only the values child is tracked, and the builder has no member for Range.
            /// </summary>
            private Member<TdAbstractRangeExpression> rangeExpressionValues;

            public Builder(TdRangeExpression origin = null) : base(origin)
            {
                // Seeds the member from the origin, so a build with no changes keeps the origin's
                // values child.
                if (origin != null)
                {
                    rangeExpressionValues.Value = origin.RangeExpressionValues;
                }
            }

            public override int TypeId { get { return TdConstants.RangeExpression; } }

            public TdAbstractRangeExpression RangeExpressionValues
            {
                get { return rangeExpressionValues.Value; }
                set
                {
                    // Null is rejected when assigned rather than later at build time.
                    rangeExpressionValues.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(RangeExpressionValues)} value can't be null."), this);
                }
            }

            public TBuilder GetRangeExpressionValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdAbstractRangeExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder bound to this member through the base GetBuilder helper.
                return ((IBaseBuilder)this).GetBuilder(factory, ref rangeExpressionValues);
            }
            public void SetRangeExpressionValuesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdAbstractRangeExpression
            {
                rangeExpressionValues.SetBuilder(builder, this);
            }

            public MemberProxy<TdAbstractRangeExpression> GetRangeExpressionValuesSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's member directly.
                return BaseBuilder.CreateMemberProxy(this, builder => ref builder.rangeExpressionValues);
            }
            
            protected override TdRangeExpression BuildImpl()
            {
                // With an origin, Copy keeps the origin's Range and swaps in only the current
                // values child.
                if (Origin != null)
                {
                    return Origin.Copy(rangeExpressionValues.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, TdEmit.RangeExpression receives only the values child
                        // and the builder's Comments. Any ArgumentNullException it raises is
                        // rewrapped through GetMissingMemberException.
                        return TdEmit.Instance.RangeExpression(rangeExpressionValues.GetValue(), Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
