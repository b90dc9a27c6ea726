/*
 * Defines a syntax-tree node for an optimize-for query hint with three children: the Optimize and
 * For keywords and an Unknown value. Internal constructors check all three for null before
 * delegating to unchecked protected constructors. Error constructors build placeholders from a
 * location or from raw text. GetSlot, Replace and the Serializer all handle the children in the
 * same order: Optimize, For, Unknown. Copy and the nested Builder let only Unknown change, so
 * Optimize and For always come from the existing node. A builder without an origin creates the
 * node through TSqlEmit with just the value and the comments.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using Serialization = Zenletia.Common.Serialization;
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class TSqlOptimizeForQueryHint : TSqlQueryHint
    {

        /// <summary>
        /// These fill slots 0, 1 and 2 in declaration order; none of them may be null on the
        /// validating paths.
        /// </summary>
        public readonly TSqlKeyword Optimize;
        public readonly SqlKeyword For;
        public readonly TSqlOptimizeForValue Unknown;

        public new const string NodeName = "OptimizeForQueryHint";
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer key; it differs from the keys of the other two hint classes
        /// here.
        /// </summary>
        private const Int64 uniqueKey = 639276723842333897;

        /// <summary>
        /// Validation runs in the argument list so it happens before chaining. It either throws or
        /// returns true, which leaves optimize unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOptimizeForQueryHint(TSqlKeyword optimize, SqlKeyword @for, TSqlOptimizeForValue unknown)
            : this(MemberValidation(optimize, @for, unknown) ? optimize : default, @for, unknown, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword optimize, SqlKeyword @for, TSqlOptimizeForValue unknown)
        {
            // Children are tested in slot order, so when optimize and unknown are both null the
            // exception names Optimize.
            string nullMemberName = optimize == null ? nameof(Optimize)
                                  : @for == null ? nameof(For)
                                  : unknown == null ? nameof(Unknown) : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName,
                     $"{nameof(TSqlOptimizeForQueryHint)} must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// This unchecked overload is selected by the filler argument. The Serializer uses it, so
        /// deserialized children are stored exactly as they were read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForQueryHint(TSqlKeyword optimize, SqlKeyword @for, TSqlOptimizeForValue unknown, int __filler) : base(0)
        {
            Optimize = optimize;
            For = @for;
            Unknown = unknown;
        }

        /// <summary>
        /// Same validation as the plain constructor, plus a recorded source location with the error
        /// flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOptimizeForQueryHint(TSqlKeyword optimize, SqlKeyword @for, TSqlOptimizeForValue unknown, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(optimize, @for, unknown) ? optimize : default, @for, unknown) {}

        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForQueryHint(ref LocationInfo locationInfo, TSqlKeyword optimize, SqlKeyword @for, TSqlOptimizeForValue unknown)
        :
            base(ref locationInfo, false)
        {
            Optimize = optimize;
            For = @for;
            Unknown = unknown;
        }
        
        /// <summary>
        /// Error-node constructors leave all three children null; NodeFactory calls the
        /// location-only and text overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForQueryHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlOptimizeForQueryHint(Sequence<PlainAtom> text) : base(text) {}
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlOptimizeForQueryHint(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForQueryHint(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.OptimizeForQueryHint;

        /// <summary>
        /// Indices 0 to 2 map to Optimize, For and Unknown, matching a SlotCount of 3. Index 3 or
        /// higher, or a negative index, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Optimize);
            }
            if (index == 1)
            {
                return slot.Fill(For);
            }
            if (index == 2)
            {
                return slot.Fill(Unknown);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlOptimizeForQueryHint, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only Unknown can be overridden, and a null argument keeps the current Unknown. For
        /// example, Copy(x) returns a hint with the same Optimize and For and x as its value, while
        /// Copy() rebuilds all three unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOptimizeForQueryHint Copy
        (
            TSqlOptimizeForValue unknown = null
            ,ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var node = TSqlEmit.Instance.CreateOptimizeForQueryHint(Optimize,For,unknown ?? Unknown);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each child goes through the replacer in slot order before the hint is rebuilt from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TSqlEmit.Instance.CreateOptimizeForQueryHint(ctx.Apply(Optimize),ctx.Apply(For),ctx.Apply(Unknown));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlOptimizeForQueryHint,Builder>
        {
            protected override TSqlOptimizeForQueryHint CreateErrorNode(ref LocationInfo location) => new TSqlOptimizeForQueryHint(ref location);
            
            protected override TSqlOptimizeForQueryHint CreateErrorNode(Sequence<PlainAtom> text) => new TSqlOptimizeForQueryHint(text);

            public override Builder CreateBuilder(TSqlOptimizeForQueryHint node) => new Builder(node);

        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlOptimizeForQueryHint>
        {
            public override Int64 Key => uniqueKey;

            /// <summary>
            /// Writes the three children in slot order. CreateObject reads them back in that same
            /// order with matching casts, so reordering either side breaks reading of data written
            /// before the change.
            /// </summary>
            protected override void WriteChildren(TSqlOptimizeForQueryHint node,Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Optimize);
                ctx.Write(node.For);
                ctx.Write(node.Unknown);
            }

            protected override TSqlOptimizeForQueryHint CreateObject(Serialization.SerializerContext ctx)
                => new TSqlOptimizeForQueryHint((TSqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TSqlOptimizeForValue)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlOptimizeForQueryHint>
        {
            /// <summary>
            /// Only Unknown is held here; Optimize and For are never stored in this builder.
            /// </summary>
            private Member<TSqlOptimizeForValue> unknown;

            public Builder(TSqlOptimizeForQueryHint origin = null) : base(origin)
            {    
                if (origin != null)
                {
                    // Seeds the slot with the origin's value, so an unchanged builder copies the
                    // origin's Unknown.
                    this.unknown.Value = origin.Unknown;
                }
            }

            public override int TypeId => TSqlConstants.OptimizeForQueryHint;

            public TSqlOptimizeForValue Unknown {
                get => this.unknown.Value;
                set
                {
                    // Null is rejected even when an origin exists, unlike the Keyword setter of
                    // the group hint builder.
                    this.unknown.SetValue(value ?? throw new System.ArgumentNullException(nameof(value),
                                                        $"{nameof(Unknown)} value can't be null."), this);
                }
            }

            /// <summary>
            /// The field is passed by reference so that GetBuilder works on this builder's own
            /// slot.
            /// </summary>
            public TBuilder GetUnknownBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlOptimizeForValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.unknown);
            public void SetUnknownBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlOptimizeForValue
                => this.unknown.SetBuilder((IAstBuilder<TSqlOptimizeForValue>)builder, this);
            /// <summary>
            /// The ref-returning lambda lets the proxy act directly on the builder's field.
            /// </summary>
            public MemberProxy<TSqlOptimizeForValue> GetUnknownSlot()
                => CreateMemberProxy<Builder, TSqlOptimizeForValue>(this, builder => ref builder.unknown);

            /// <summary>
            /// With an origin, Copy receives the slot's current value, and if GetValue returns
            /// null, Copy keeps the origin's Unknown. Without an origin,
            /// TSqlEmit.OptimizeForQueryHint receives the value and Comments, and a null raised
            /// there becomes the builder's missing-member exception.
            /// </summary>
            protected override TSqlOptimizeForQueryHint BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy
                    (
                        unknown: unknown.GetValue(),
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try
                {
                    return TSqlEmit.Instance.OptimizeForQueryHint
                    (
                        unknown.GetValue()
                        ,comments: Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
