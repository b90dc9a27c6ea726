/*
 * Represents a node holding one child that is either a literal expression or an operator, stored
 * in Min. Validating constructors reject a choice whose Value is null before chaining to the
 * storing constructors. The filler and location constructors store without checks, and the
 * serializer and error paths use them. Copy, Replace and Builder never mutate a node; they produce
 * new ones through TdsEmit.Instance. The Serializer writes the single child and reads it back in
 * the same position.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common;
using SnowFlake.Common.Script.Ast;
using Sql = Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLSessionsMin : TdsCompound, IFLoadAst
    {
        /// <summary>
        /// Single child, a tagged choice of TdsLiteralExpr or TdsOperator; GetSlot exposes it as
        /// slot 0, and it is not reassigned after construction.
        /// </summary>
        public readonly Choice<TdsLiteralExpr, TdsOperator> Min;
        public const string NodeName = "FLSessionsMin";
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Reported as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723738957070L; 

        /// <summary>
        /// Returns true or throws, never false, so the callers' ternaries always pass the argument
        /// through. The exception names the member Min, not the parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<TdsLiteralExpr, TdsOperator> min)
        {
            var assertName =
                min.Value == null ? nameof(Min) :
                null;
            if (assertName != null) {
                throw new ArgumentNullException(assertName, "TdsFLSessionsMin must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null choice value fails before
        /// any base constructor runs; on success it chains to the filler overload, which has no
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLSessionsMin(Choice<TdsLiteralExpr, TdsOperator> min) : this(MemberValidation(min) ? min : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsFLSessionsMin(Choice<TdsLiteralExpr, TdsOperator> min, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(min) ? min : default) { }

        /// <summary>
        /// The int __filler only separates this overload from the validating one; min is stored
        /// unchecked, which lets the serializer rebuild a node from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSessionsMin(Choice<TdsLiteralExpr, TdsOperator> min, int __filler) : base(0)
        {
            this.Min = min;
        }

        /// <summary>
        /// Stores min together with its source location; false marks the node as not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSessionsMin(ref LocationInfo locationInfo, Choice<TdsLiteralExpr, TdsOperator> min)
            : base(ref locationInfo, false)
        {
            this.Min = min;
        }

        /// <summary>
        /// Constructor to create error node with location information
        /// </summary>
        /// <param name="locationInfo">Source information</param>
        /// <param name="isError">Only for overload resolution</param>
        [ExcludeFromCodeCoverage]
        protected TdsFLSessionsMin(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Constructor to create error node with test fragment
        /// </summary>
        /// <param name="text">Error text</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLSessionsMin(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node with only a location: passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLSessionsMin(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Wraps a plain atom through the base constructor; Min stays at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSessionsMin(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLSessionsMin; } }

        /// <summary>
        /// Slot 0 delegates to the choice, which fills the slot with whichever alternative it
        /// holds; any other index throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Min.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLSessionsMin, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A choice whose Kind is default means keep this.Min, so Copy() with no arguments
        /// duplicates the node, while Copy(op) yields a node whose Min is op. TrackCopy links the
        /// result to the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLSessionsMin Copy(Choice<TdsLiteralExpr, TdsOperator> min = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsFLSessionsMin result = TdsEmit.Instance.CreateFLSessionsMin(min.Kind == default ? this.Min : min);

            TrackCopy(result, trackerTokenSource);
            return result;

        }

        /// <summary>
        /// Builds a new node from the child after the replacer context has processed it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdsEmit.Instance.CreateFLSessionsMin(ctx.Apply(this.Min));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLSessionsMin, Builder>
        {
            protected override TdsFLSessionsMin CreateErrorNode(ref LocationInfo location) => new TdsFLSessionsMin(ref location);

            protected override TdsFLSessionsMin CreateErrorNode(Sequence<PlainAtom> text) => new TdsFLSessionsMin(text);

            public override Builder CreateBuilder(TdsFLSessionsMin node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLSessionsMin>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdsFLSessionsMin node, SerializerContext ctx)
            {
                // The choice serializes itself, including which alternative it holds; CreateObject
                // reads it back with Choice.Read, so the two must stay in step.
                node.Min.Serialize(ctx);
            }
            protected override TdsFLSessionsMin CreateObject(SerializerContext ctx) => new TdsFLSessionsMin(Choice<TdsLiteralExpr, TdsOperator>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLSessionsMin>
        {
            /// <summary>
            /// Current choice value; when minBuilder exists, its result overrides this at build
            /// time.
            /// </summary>
            Choice<TdsLiteralExpr, TdsOperator> min;
            ChoiceBuilder<TdsLiteralExpr, TdsOperator> minBuilder;
            public Builder(TdsFLSessionsMin origin = null) : base(origin)
            {
                if (origin != null) {
                    this.min = origin.Min;
                }
            }
            public override int TypeId => TdsConstants.FLSessionsMin;
             
            
            /// <summary>
            /// Created lazily from the current min and kept until Min is set again.
            /// </summary>
            public ChoiceBuilder<TdsLiteralExpr, TdsOperator> MinBuilder =>
                minBuilder ?? (minBuilder = CreateChoiceBuilder(this.min));
            
            public Choice<TdsLiteralExpr, TdsOperator> Min {
                get => this.min;
                // Null values are rejected only when building a fresh node. With an origin, a
                // choice left at default makes Copy keep the origin's Min. Clearing minBuilder
                // stops an older builder's result from overwriting the value just set.
                set {
                    if (Origin == null && value.Value == null) {
                        throw new ArgumentNullException(nameof(value), "Min value can't be null.");
                    }
                    this.min = value;
                    SetModified();
                    this.minBuilder = null;
                } 
            }

            /// <summary>
            /// With an origin, edits are applied by copying it; without one, a new node is emitted.
            /// In both paths a pending minBuilder is built first and its result written back to
            /// min. An ArgumentNullException from the emitter becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdsFLSessionsMin BuildImpl()
            {
                if (Origin != null) {
                    TdsFLSessionsMin origin = Origin;
                    Choice<TdsLiteralExpr, TdsOperator> min = minBuilder != null ? (this.min = minBuilder.Build()) : this.min;
                    return origin.Copy(min, CopyTrackerToken);
                }
                try {
                    TdsEmit emit = TdsEmit.Instance;
                    Choice<TdsLiteralExpr, TdsOperator> min = minBuilder != null ? (this.min = minBuilder.Build()) : this.min;
                    return emit.FLSessionsMin(min);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
