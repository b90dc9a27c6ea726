/*
 * Defines an immutable Druid SQL aggregation node that wraps an inner aggregation together with a
 * filter. It adds Aggregator and Filter to the OutputName and optional FieldName held by the
 * DrAggregation base. No constructor is public, so outside code builds nodes through
 * DrEmit.Instance or through the builder that Factory returns. The node exposes its four members
 * as ordered slots and rebuilds itself through CreateFilteredAggregation when copied or rewritten.
 * A nested serializer writes and reads the children in that same slot order.
 */
using Zenletia.Common.AST;
using System;

namespace Miberia.Druid.Sql.Ast {
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class DrFilteredAggregation : DrAggregation {
        public readonly DrAggregation Aggregator;
        public readonly DrFilter Filter;
        public const String NodeName = "FilteredAggregation";
        /// <summary>
        /// MemberValidation runs inside the chained call, so null members are rejected before the
        /// base constructor runs. It either throws or returns true, which means outputName is
        /// always passed on unchanged.
        /// </summary>
        internal DrFilteredAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, DrAggregation aggregator, DrFilter filter)
          : this(MemberValidation(outputName, aggregator, filter) ? outputName : null, fieldName, aggregator, filter, 0) { }
        private static Boolean MemberValidation(Miberia.AnsiSql.AST.SqlExpr outputName, DrAggregation aggregator, DrFilter filter) {
            // Only the first null member in the order OutputName, Aggregator, Filter is reported.
            // For example, if aggregator and filter are both null, the exception names
            // "Aggregator". FieldName is an Option and is not checked here.
            String paramName = outputName == null ? "OutputName" : aggregator == null ? "Aggregator" : filter == null ? "Filter" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "DrFilteredAggregation must not contain null members.");
            return true;
        }
        /// <summary>
        /// The extra __filler argument separates this overload from the validating internal one
        /// that has the same first four parameters. Neither this constructor nor the serializer
        /// that calls it checks for nulls.
        /// </summary>
        protected DrFilteredAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, DrAggregation aggregator, DrFilter filter, Int32 __filler)
          : base(outputName, fieldName, 0) {
            this.Aggregator = aggregator;
            this.Filter = filter;
        }
        /// <summary>
        /// This overload applies the same null check as the one above, but also records source
        /// location information.
        /// </summary>
        internal DrFilteredAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, DrAggregation aggregator, DrFilter filter, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(outputName, aggregator, filter) ? outputName : null, fieldName, aggregator, filter) { }
        protected DrFilteredAggregation(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr outputName, Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, DrAggregation aggregator, DrFilter filter)
          : base(ref locationInfo, outputName, fieldName) {
            this.Aggregator = aggregator;
            this.Filter = filter;
        }
        /// <summary>
        /// These constructors build error nodes from a location or from raw text, so Aggregator and
        /// Filter stay unset.
        /// </summary>
        protected DrFilteredAggregation(ref LocationInfo locationInfo, Boolean isError)
          : base(ref locationInfo, isError) { }
        protected internal DrFilteredAggregation(Sequence<PlainAtom> text)
          : base(text) { }
        protected internal DrFilteredAggregation(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }
        protected DrFilteredAggregation(PlainAtom node)
          : base(node) { }
        protected override Int32 AstType {
            get { return DrConstants.FilteredAggregation; }
        }
        /// <summary>
        /// The slot indices must stay in step with SlotCount and with the order used by the
        /// serializer.
        /// </summary>
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            switch (index) {
                case  0: return slot.Fill(this.OutputName);
                // FieldName is an Option, so it fills the slot itself, including the case where it
                // holds no value.
                case  1: return this.FieldName.Fill(ref slot);
                case  2: return slot.Fill(this.Aggregator);
                case  3: return slot.Fill(this.Filter);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        protected override Int32 SlotCount {
            get { return 4; }
        }
        private static Factory<DrFilteredAggregation, Builder> factory;
        /// <summary>
        /// The NodeFactory is created on first access and then reused.
        /// </summary>
        public static Factory<DrFilteredAggregation, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrFilteredAggregation, Builder> {
            protected override DrFilteredAggregation CreateErrorNode(ref LocationInfo location) {
                return new DrFilteredAggregation(ref location);
            }
            protected override DrFilteredAggregation CreateErrorNode(Sequence<PlainAtom> text) {
                return new DrFilteredAggregation(text);
            }
            public override DrFilteredAggregation.Builder CreateBuilder(DrFilteredAggregation node) {
                return new DrFilteredAggregation.Builder(node);
            }
        }
        /// <summary>
        /// Null aggregator and filter arguments tell Copy to keep this node's current Aggregator
        /// and Filter.
        /// </summary>
        protected override DrAggregation CopyAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Option<Miberia.AnsiSql.AST.SqlExpr>? fieldName, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(outputName, fieldName, null, null, trackerTokenSource);
        }
        /// <summary>Copies the node replacing any represented member.</summary>
        /// <returns>DrFilteredAggregation</returns>
        /// <remarks>
        ///   <para>Replaceable members are: OutputName, FieldName, Aggregator, Filter.</para>
        /// </remarks>
        public DrFilteredAggregation Copy(Miberia.AnsiSql.AST.SqlExpr outputName = null, Option<Miberia.AnsiSql.AST.SqlExpr>? fieldName = null, DrAggregation aggregator = null, DrFilter filter = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current member. For fieldName, a nullable without a value
            // keeps the current FieldName, while an empty Option replaces it, so Copy can clear
            // FieldName but cannot clear the required members.
            var result = DrEmit.Instance.CreateFilteredAggregation(outputName ?? this.OutputName, fieldName.HasValue ? fieldName.Value : this.FieldName, aggregator ?? this.Aggregator, filter ?? this.Filter);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Each member is passed through the replacer context, and a new node is built from the
        /// results.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return DrEmit.Instance.CreateFilteredAggregation(ctx.Apply(this.OutputName), ctx.Apply(this.FieldName), ctx.Apply(this.Aggregator), ctx.Apply(this.Filter));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DrFilteredAggregation> {
            public override Int64 Key {
                get { return DrFilteredAggregation.uniqueKey; }
            }
            /// <summary>
            /// CreateObject reads the children back in exactly this order, so the two methods must
            /// change together.
            /// </summary>
            protected override void WriteChildren(DrFilteredAggregation node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.OutputName);
                node.FieldName.Serialize(ctx);
                ctx.Write(node.Aggregator);
                ctx.Write(node.Filter);
            }
            protected override DrFilteredAggregation CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new DrFilteredAggregation((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), (DrAggregation)ctx.Read(), (DrFilter)ctx.Read(), 0);
            }
        }
        private const Int64 uniqueKey = 639276723716739040L;
    }
}
