/*
 * Defines the syntax-tree node for a latest aggregation, with a required output name and an
 * optional field name, together with its factory, serializer and builder. The internal
 * constructors reject a null output name before handing both children to the DrAggregation base.
 * The protected constructors that take an extra int skip that check, and the serializer uses one
 * of them. Generic traversal reaches the children through GetSlot and SlotCount. Copy, Replace and
 * the builder all produce new nodes through DrEmit.Instance instead of changing an existing one.
 */
namespace Miberia.Druid.Sql.Ast {
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    /// <summary>Definition for DrLatestAggregation node</summary>
    public class DrLatestAggregation : DrAggregation {
        /// <summary>AST Node name</summary>
        public const string NodeName = "LatestAggregation";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static DrLatestAggregation.NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723716758393;

        /// <summary>
        /// MemberValidation runs inside the constructor-chaining expression, so a null outputName
        /// throws before any base constructor runs. The trailing 0 then selects the unchecked
        /// protected overload rather than this one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrLatestAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> fieldName) : this(MemberValidation(outputName) ? outputName : null, fieldName, 0) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr outputName) {
            string paramName = null;
            if (outputName == null) { paramName = "OutputName"; }
            if (paramName != null) { throw new System.ArgumentNullException(paramName, "DrLatestAggregation must not contain null members."); }
            return true;
        }
        /// <summary>
        /// The __filler argument only gives this unchecked overload a different signature from the
        /// validating one that takes the same two children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrLatestAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, int __filler) : base(outputName, fieldName, 0) {
            }

        /// <summary>
        /// Applies the same null check as the two-argument constructor and passes the source
        /// location through to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DrLatestAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(outputName) ? outputName : null, fieldName) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrLatestAggregation(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr outputName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> fieldName) : base(ref locationInfo, outputName, fieldName) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrLatestAggregation(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DrLatestAggregation(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }
        /// <summary>
        /// Passes true as isError, so a node made from only a location is an error node.
        /// NodeFactory uses this overload for its location-based error nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DrLatestAggregation(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DrLatestAggregation(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return DrConstants.LatestAggregation;
            }
        }
        /// <summary>
        /// Index 0 yields OutputName and index 1 yields FieldName, matching the SlotCount of 2. Any
        /// other index throws ArgumentException, so GetSlot and SlotCount must change together.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            if (index == 0) { return slot.Fill(this.OutputName); }
            // FieldName is an Option, so it fills the slot through its own Fill rather than
            // through slot.Fill.
            if (index == 1) return FieldName.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DrLatestAggregation, DrLatestAggregation.Builder> Factory {
            get { return factory ?? (factory = new DrLatestAggregation.NodeFactory()); }
        }
        /// <summary>
        /// Lets code that works on the DrAggregation base copy this node as its concrete type, by
        /// forwarding to Copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override DrAggregation CopyAggregation(SqlExpr outputName, Option<SqlExpr>? fieldName, ICopyTrackerTokenSource trackerTokenSource) { return Copy(outputName: outputName, fieldName: fieldName, trackerTokenSource: trackerTokenSource); }
        /// <summary>
        /// A null outputName keeps the current OutputName, and a fieldName left null keeps the
        /// current FieldName, so Copy() with no arguments clones the node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DrLatestAggregation Copy(Miberia.AnsiSql.AST.SqlExpr outputName = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> ? fieldName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            DrLatestAggregation copy = DrEmit.Instance.CreateLatestAggregation(outputName: outputName ?? OutputName, fieldName: fieldName.HasValue ? fieldName.Value : FieldName);
            // Hands the new node and the optional token source to TrackCopy before returning the
            // node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Builds a new node from each child after it passes through ctx.Apply, so the replacer
        /// context decides what each child becomes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return DrEmit.Instance.CreateLatestAggregation(ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(OutputName), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(FieldName));
        }


        /// <summary>
        /// Supplies error nodes made from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrLatestAggregation, DrLatestAggregation.Builder> {

            protected override DrLatestAggregation CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new DrLatestAggregation(ref location);
            }
            protected override DrLatestAggregation CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new DrLatestAggregation(text);
            }
            public override DrLatestAggregation.Builder CreateBuilder(DrLatestAggregation node) {
                return new DrLatestAggregation.Builder(node);
            }
            public NodeFactory() {
            }
        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition as an ISerializerDelegate, so the
        /// serialization framework discovers it by that interface.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DrLatestAggregation> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes OutputName first and FieldName second. CreateObject reads them back in that
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(DrLatestAggregation node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.OutputName);
                node.FieldName.Serialize(ctx);
            }

            protected override DrLatestAggregation CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Uses the unchecked constructor, so a null read back for OutputName is not
                // rejected here.
                return new DrLatestAggregation((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0);
            }

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrLatestAggregation> {

            /// <summary>
            /// Each Member can hold a plain Value or a nested Builder, and BuildImpl reads both.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> outputName;
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> fieldName;


            /// <summary>
            /// With an origin, the builder starts from that node's children. FieldName is copied
            /// only when its Option holds a value, so an empty one leaves the member unset.
            /// </summary>
            public Builder(DrLatestAggregation origin = null) : base(origin) {
                if ((origin is object)) {
                    outputName.Value = origin.OutputName;
                    if (origin.FieldName.HasValue) { fieldName.Value = origin.FieldName.Value; }
                }
            }
            public override int TypeId { get { return DrConstants.LatestAggregation; } }


            public Miberia.AnsiSql.AST.SqlExpr OutputName {
                get { return outputName.Value; }
                set {
                    // OutputName is required, so null throws here instead of surfacing later when
                    // the node is built.
                    outputName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "OutputName value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a typed child builder from the factory, bound by reference to the outputName
            /// member.
            /// </summary>
            public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref outputName); }
            public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr { outputName.SetBuilder(builder, this); }	
            /// <summary>
            /// The lambda returns the outputName field by reference, so the proxy reads and writes
            /// this builder's own storage.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetOutputNameSlot() {
            return CreateMemberProxy<Builder,Miberia.AnsiSql.AST.SqlExpr>(this, m => ref m.outputName);
            }
	
            public Miberia.AnsiSql.AST.SqlExpr FieldName {
                get { return fieldName.Value; }
                set {
                    // Null is accepted here because FieldName is optional.
                    fieldName.SetValue(value ?? default(Miberia.AnsiSql.AST.SqlExpr), this);
                }
            }
            public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref fieldName); }
            public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr { fieldName.SetBuilder(builder, this); }	
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetFieldNameSlot() {
            return CreateMemberProxy<Builder,Miberia.AnsiSql.AST.SqlExpr>(this, m => ref m.fieldName);
            }


            /// <summary>
            /// With an Origin, the node is rebuilt through Origin.Copy with CopyTrackerToken, and a
            /// null outputName from GetValue keeps the origin's child. For FieldName, a nested
            /// builder takes precedence over a stored value, and the result is wrapped with
            /// Option.New. Without an origin, DrEmit creates the node, and any
            /// ArgumentNullException is rethrown as the exception returned by
            /// GetMissingMemberException.
            /// </summary>
            protected override DrLatestAggregation BuildImpl() {
                if ((this.Origin is object)) { return Origin.Copy(outputName: outputName.GetValue(), fieldName: Option.New(fieldName.Builder?.Build() ?? fieldName.Value), CopyTrackerToken); }
                try {
                    return DrEmit.Instance.LatestAggregation(outputName: outputName.GetValue(), fieldName: fieldName.Builder?.Build() ?? fieldName.Value);
                } catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
