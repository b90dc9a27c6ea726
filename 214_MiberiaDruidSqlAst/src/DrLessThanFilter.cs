/*
 * Defines the syntax-tree node for a less-than filter that holds two required expressions,
 * Aggregation and Value, together with its factory, serializer and builder. The internal
 * constructors throw when either child is null and then delegate to protected constructors that
 * store both readonly fields. The overload with an int __filler skips that check, and the
 * serializer uses it. GetSlot and SlotCount expose the two children for traversal. Copy, Replace
 * and the builder each create a new node through DrEmit.Instance.
 */
namespace Miberia.Druid.Sql.Ast {
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    /// <summary>Definition for DrLessThanFilter node</summary>
    public class DrLessThanFilter : DrFilter {
        // member names for the childnodes.
        public readonly Miberia.AnsiSql.AST.SqlExpr Aggregation;
        /// <summary>
        /// Aggregation and Value are assigned only in constructors. The error-node constructors
        /// never set them, so both stay null on error nodes.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr Value;

        /// <summary>AST Node name</summary>
        public const string NodeName = "LessThanFilter";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static DrLessThanFilter.NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723716760347;

        /// <summary>
        /// Once MemberValidation passes, the 0 argument routes to the unchecked protected overload.
        /// A null child throws before any base constructor runs.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrLessThanFilter(Miberia.AnsiSql.AST.SqlExpr aggregation, Miberia.AnsiSql.AST.SqlExpr value) : this(MemberValidation(aggregation, value) ? aggregation : null, value, 0) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr aggregation, Miberia.AnsiSql.AST.SqlExpr value) {
            string paramName = null;
            // Reports only the first null child. With both null, the exception names Aggregation,
            // because Value is checked only when Aggregation is present.
            if (aggregation == null) { paramName = "Aggregation"; } else if (value == null) { paramName = "Value"; }
            if (paramName != null) { throw new System.ArgumentNullException(paramName, "DrLessThanFilter must not contain null members."); }
            return true;
        }
        /// <summary>
        /// Passes 0 to the DrFilter base and stores the children without checks. The int only
        /// separates this overload from the validating one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrLessThanFilter(Miberia.AnsiSql.AST.SqlExpr aggregation, Miberia.AnsiSql.AST.SqlExpr value, int __filler) : base(0) {
            this.Aggregation = aggregation;
            this.Value = value;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrLessThanFilter(Miberia.AnsiSql.AST.SqlExpr aggregation, Miberia.AnsiSql.AST.SqlExpr value, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aggregation, value) ? aggregation : null, value) { }
        /// <summary>
        /// Passes false as isError, marking a well-formed node that carries a source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrLessThanFilter(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr aggregation, Miberia.AnsiSql.AST.SqlExpr value) : base(ref locationInfo, false) {
            this.Aggregation = aggregation;
            this.Value = value;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrLessThanFilter(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DrLessThanFilter(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }
        /// <summary>
        /// Passes true as isError, so a node made from only a location is an error node.
        /// NodeFactory uses this overload for its location-based error nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DrLessThanFilter(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrLessThanFilter(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return DrConstants.LessThanFilter;
            }
        }
        /// <summary>
        /// Index 0 yields Aggregation and index 1 yields Value, matching the SlotCount of 2. Any
        /// other index throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            if (index == 0) return slot.Fill(this.Aggregation);
            if (index == 1) return slot.Fill(this.Value);
            throw new System.ArgumentException("Index out of bounds");
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DrLessThanFilter, DrLessThanFilter.Builder> Factory {
            get { return factory ?? (factory = new DrLessThanFilter.NodeFactory()); }
        }
        /// <summary>
        /// A null argument keeps the current child, so Copy can never remove a child, which keeps
        /// both of them required.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrLessThanFilter Copy(Miberia.AnsiSql.AST.SqlExpr aggregation = null, Miberia.AnsiSql.AST.SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            DrLessThanFilter copy = DrEmit.Instance.CreateLessThanFilter(aggregation: aggregation ?? Aggregation, value: value ?? Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Passes each child through ctx.Apply and builds a new filter from the results, leaving
        /// this node as it was.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return DrEmit.Instance.CreateLessThanFilter(ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(Aggregation), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(Value));
        }


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrLessThanFilter, DrLessThanFilter.Builder> {

            protected override DrLessThanFilter CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new DrLessThanFilter(ref location);
            }
            protected override DrLessThanFilter CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new DrLessThanFilter(text);
            }
            public override DrLessThanFilter.Builder CreateBuilder(DrLessThanFilter node) {
                return new DrLessThanFilter.Builder(node);
            }
            public NodeFactory() {
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DrLessThanFilter> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here, Aggregation then Value, must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(DrLessThanFilter node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Aggregation);
                ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Value);
            }

            protected override DrLessThanFilter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // C# evaluates the two ctx.Read calls left to right, so the first value read
                // becomes Aggregation. This uses the unchecked constructor, so nulls are not
                // rejected here.
                return new DrLessThanFilter((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrLessThanFilter> {

            /// <summary>
            /// Each Member can hold a plain Value or a nested builder, and both are read when the
            /// node is built.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> aggregation;
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> value;


            /// <summary>
            /// With an origin, both members start from that node's children. Without one, they stay
            /// unset until assigned.
            /// </summary>
            public Builder(DrLessThanFilter origin = null) : base(origin) {
                if ((origin is object)) { aggregation.Value = origin.Aggregation; value.Value = origin.Value; }
            }
            public override int TypeId { get { return DrConstants.LessThanFilter; } }


            public Miberia.AnsiSql.AST.SqlExpr Aggregation {
                get { return aggregation.Value; }
                set {
                    // Both setters reject null because both children are required.
                    aggregation.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Aggregation value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a typed child builder from the factory, bound by reference to the aggregation
            /// member.
            /// </summary>
            public TBuilder GetAggregationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref aggregation); }
            public void SetAggregationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr { aggregation.SetBuilder(builder, this); }	
            /// <summary>
            /// The lambda returns the aggregation field by reference, so the proxy reads and writes
            /// this builder's own storage.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetAggregationSlot() {
            return CreateMemberProxy<Builder,Miberia.AnsiSql.AST.SqlExpr>(this, m => ref m.aggregation);
            }
	
            /// <summary>
            /// In the getter, value names the field. In the setter, value is the incoming argument,
            /// which is why the setter writes through this.value.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlExpr Value {
                get { return value.Value; }
                set {
                    this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref value); }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr { value.SetBuilder(builder, this); }	
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot() {
            return CreateMemberProxy<Builder,Miberia.AnsiSql.AST.SqlExpr>(this, m => ref m.value);
            }


            /// <summary>
            /// With an Origin, the node is rebuilt through Origin.Copy with CopyTrackerToken, and a
            /// null from GetValue keeps the origin's child. Without one, DrEmit creates the node,
            /// and any ArgumentNullException is rethrown as the exception returned by
            /// GetMissingMemberException.
            /// </summary>
            protected override DrLessThanFilter BuildImpl() {
                if ((this.Origin is object)) { return Origin.Copy(aggregation: aggregation.GetValue(), value: value.GetValue(), CopyTrackerToken); }
                try {
                    return DrEmit.Instance.LessThanFilter(aggregation: aggregation.GetValue(), value: value.GetValue());
                } catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
