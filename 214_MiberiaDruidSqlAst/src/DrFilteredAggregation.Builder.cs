using Zenletia.Common.AST;
using System;

namespace Miberia.Druid.Sql.Ast {
    public partial class DrFilteredAggregation {
        /// <summary>
        /// Mutable builder for the node. Each member holds either a value or a child builder;
        /// BuildImpl builds the child builder first, if there is one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrFilteredAggregation> {
            /// <summary>
            /// Starting from an existing node copies its members. An empty FieldName leaves the
            /// field unset, and the origin is kept so BuildImpl can copy from it.
            /// </summary>
            public Builder(DrFilteredAggregation origin = null)
              : base(origin) {
                if (origin != null) {
                    this.outputName.Value = origin.OutputName;
                    if (origin.FieldName.HasValue)
                        this.fieldName.Value = origin.FieldName.Value;
                    this.aggregator.Value = origin.Aggregator;
                    this.filter.Value = origin.Filter;
                }
            }
            public override Int32 TypeId {
                get { return DrConstants.FilteredAggregation; }
            }
            private Member<Miberia.AnsiSql.AST.SqlExpr> outputName;
            public Miberia.AnsiSql.AST.SqlExpr OutputName {
                get { return this.outputName.Value; }
                // OutputName is required, so null is rejected here; a missing value is only
                // reported at build time.
                set { this.outputName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OutputName value can't be null."), this); }
            }
            /// <summary>
            /// Allows to get a builder that produced the represented node.
            /// If the represented node is not defined, creates a new builder
            /// and optionally sets it as the represented node.
            /// </summary>
            public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : Miberia.AnsiSql.AST.SqlExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref outputName);
            }
            /// <summary>
            /// Assigns the given builder producing a represented node.
            /// </summary>
            /// <remarks>
            /// If the node was already present, the it is discarded and it
            /// is replaced by the new one.
            /// 
            /// This method does not check the type of the nodes of the builder instance.
            /// </remarks>
            public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : Miberia.AnsiSql.AST.SqlExpr {
                this.outputName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Allows direct access to matching slot.
            /// The access can inlined.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetOutputNameSlot() {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (Builder builder) => ref builder.outputName);
            }
            private Member<Miberia.AnsiSql.AST.SqlExpr> fieldName;
            public Miberia.AnsiSql.AST.SqlExpr FieldName {
                get { return this.fieldName.Value; }
                // FieldName is optional, so unlike the other setters this one accepts null.
                set { this.fieldName.SetValue(value, this); }
            }
            /// <summary>
            /// Allows to get a builder that produced the represented node.
            /// If the represented node is not defined, creates a new builder
            /// and optionally sets it as the represented node.
            /// </summary>
            public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : Miberia.AnsiSql.AST.SqlExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref fieldName);
            }
            /// <summary>
            /// Assigns the given builder producing a represented node.
            /// </summary>
            /// <remarks>
            /// If the node was already present, the it is discarded and it
            /// is replaced by the new one.
            /// 
            /// This method does not check the type of the nodes of the builder instance.
            /// </remarks>
            public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : Miberia.AnsiSql.AST.SqlExpr {
                this.fieldName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Allows direct access to matching slot.
            /// The access can inlined.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetFieldNameSlot() {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (Builder builder) => ref builder.fieldName);
            }
            private Member<DrAggregation> aggregator;
            public DrAggregation Aggregator {
                get { return this.aggregator.Value; }
                // Aggregator is required, so null is rejected here.
                set { this.aggregator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Aggregator value can't be null."), this); }
            }
            /// <summary>
            /// Allows to get a builder that produced the represented node.
            /// If the represented node is not defined, creates a new builder
            /// and optionally sets it as the represented node.
            /// </summary>
            public TBuilder GetAggregatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DrAggregation
              where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.aggregator);
            }
            /// <summary>
            /// Assigns the given builder producing a represented node.
            /// </summary>
            /// <remarks>
            /// If the node was already present, the it is discarded and it
            /// is replaced by the new one.
            /// 
            /// This method does not check the type of the nodes of the builder instance.
            /// </remarks>
            public void SetAggregatorBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : DrAggregation {
                this.aggregator.SetBuilder(builder, this);
            }
            /// <summary>
            /// Allows direct access to matching slot.
            /// The access can inlined.
            /// </summary>
            public MemberProxy<DrAggregation> GetAggregatorSlot() {
                return CreateMemberProxy<Builder, DrAggregation>(this, (Builder builder) => ref builder.aggregator);
            }
            private Member<DrFilter> filter;
            public DrFilter Filter {
                get { return this.filter.Value; }
                // Filter is required, so null is rejected here.
                set { this.filter.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Filter value can't be null."), this); }
            }
            /// <summary>
            /// Allows to get a builder that produced the represented node.
            /// If the represented node is not defined, creates a new builder
            /// and optionally sets it as the represented node.
            /// </summary>
            public TBuilder GetFilterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : DrFilter
              where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.filter);
            }
            /// <summary>
            /// Assigns the given builder producing a represented node.
            /// </summary>
            /// <remarks>
            /// If the node was already present, the it is discarded and it
            /// is replaced by the new one.
            /// 
            /// This method does not check the type of the nodes of the builder instance.
            /// </remarks>
            public void SetFilterBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : DrFilter {
                this.filter.SetBuilder(builder, this);
            }
            /// <summary>
            /// Allows direct access to matching slot.
            /// The access can inlined.
            /// </summary>
            public MemberProxy<DrFilter> GetFilterSlot() {
                return CreateMemberProxy<Builder, DrFilter>(this, (Builder builder) => ref builder.filter);
            }
            /// <summary>
            /// With an origin, the node is copied so its copy tracking is preserved. Otherwise it
            /// is emitted fresh, and a missing required member becomes a missing-member exception.
            /// </summary>
            protected override DrFilteredAggregation BuildImpl() {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        outputName: this.outputName.GetValue(),
                        fieldName: Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlExpr>)this.fieldName.Builder)?.Build() ?? this.fieldName.Value),
                    aggregator: this.aggregator.GetValue(),
                        filter: this.filter.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                // A null from any required GetValue surfaces here as the emitter's
                // ArgumentNullException.
                try {
                    // FieldName is passed by name because it is optional in the emitter call,
                    // unlike the three required members.
                    return DrEmit.Instance.FilteredAggregation(this.outputName.GetValue(), this.aggregator.GetValue(), this.filter.GetValue(), fieldName: ((IBuilder<Miberia.AnsiSql.AST.SqlExpr>)this.fieldName.Builder)?.Build() ?? this.fieldName.Value);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
