/*
 * Defines an immutable syntax-tree node for a Druid native aggregation query with twelve children,
 * a builder for editing it, and a serializer for it. DataSource, Intervals, Dimensions,
 * Aggregations and PostAggregations are required and checked for null when built through the
 * validating constructors; the other seven are Option values that may be absent. Child order is
 * fixed: the field declarations, GetSlot indices, Replace, the serializer's write and read calls,
 * and the builder all list the members in the same order. The builder copies an existing node's
 * members, lets callers change them directly or through nested builders, and BuildImpl turns its
 * state back into a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.Druid.Sql.Ast
{
    /// <summary>
    /// Instances are read-only once constructed; Copy, Replace and Builder.BuildImpl produce a new
    /// node rather than changing this one.
    /// </summary>
    public class DrNativeAggregationQuery
        : DrStat, ISqlCodeUnit, ISqlNamedElement
    {
        /// <summary>
        /// Required child; the validating constructors throw ArgumentNullException when it is null,
        /// and the builder's setter rejects null too.
        /// </summary>
        public readonly SqlExpr DataSource;
        /// <summary>
        /// Required like DataSource; the reference must be non-null for the validating
        /// constructors, though nothing in this class rejects an empty sequence.
        /// </summary>
        public readonly Sequence<DrInterval> Intervals;
        /// <summary>
        /// Optional members are Option values, so absence is HasValue being false rather than a
        /// null field.
        /// </summary>
        public readonly Option<DrFilter> Filter;
        public readonly Sequence<DrDimension> Dimensions;
        public readonly Sequence<DrAggregation> Aggregations;
        public readonly Sequence<DrPostAggregation> PostAggregations;
        public readonly Option<DrGranularity> Granularity;
        public readonly Option<DrLimitSpec> LimitSpec;
        /// <summary>
        /// PerBucketLimit, Descending and GrandTotal are stored as general SqlExpr options; no
        /// check here restricts what kind of expression they hold.
        /// </summary>
        public readonly Option<SqlExpr> PerBucketLimit;
        public readonly Option<DrFilter> Having;
        /// <summary>
        /// Only whether this option is present is read by IsDescending below; the expression inside
        /// is not looked at.
        /// </summary>
        public readonly Option<SqlExpr> Descending;
        public readonly Option<SqlExpr> GrandTotal;

        /// <summary>
        /// Public name for this node kind, separate from the numeric AstType id and from the
        /// serializer key.
        /// </summary>
        public const string NodeName = "NativeAggregationQuery";

        /// <summary>
        /// Identifies this node type to the serialization framework through Serializer.Key;
        /// changing it alters the key that Serializer reports for this type.
        /// </summary>
        private const long uniqueKey = 639276723716769635L;

        /// <summary>
        /// Reports presence only, so a Descending option holding any expression, even one that
        /// reads as false, still yields true.
        /// </summary>
        public bool IsDescending
        {
            get { return Descending.HasValue; }
        }

        /// <summary>
        /// Same rule as IsDescending: true exactly when the GrandTotal option holds a value,
        /// whatever that value is.
        /// </summary>
        public bool HasGrandTotal
        {
            get { return GrandTotal.HasValue; }
        }

        /// <summary>
        /// Fixed category string for every instance, whatever its members hold.
        /// </summary>
        public string CodeUnitCategory
        {
            get { return "DQL"; }
        }

        /// <summary>
        /// Every instance reports the same element kind regardless of its members.
        /// </summary>
        public ElementKind GetElementKind()
        {
            return ElementKind.DruidNativeQuery;
        }

        #region Generated
        // Constructors
        /// <summary>
        /// Create a primitive subtree with the possibility of incorrect argument semantic.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrNativeAggregationQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<DrDimension> dimensions, Sequence<DrAggregation> aggregations, Sequence<DrPostAggregation> postAggregations, Option<DrGranularity> granularity, Option<DrLimitSpec> limitSpec, Option<SqlExpr> perBucketLimit, Option<DrFilter> having, Option<SqlExpr> descending, Option<SqlExpr> grandTotal)
            : this((MemberValidation(dataSource, intervals, dimensions, aggregations, postAggregations)) ? dataSource : null, intervals, filter, dimensions, aggregations, postAggregations, granularity, limitSpec, perBucketLimit, having, descending, grandTotal, 0)
        {
        }
        
        /// <summary>
        /// Called inside the internal constructors' initializer lists, the only place code can run
        /// before the chained constructor; it either throws or returns true, so the conditional
        /// that follows always passes dataSource through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr dataSource, Sequence<DrInterval> intervals, Sequence<DrDimension> dimensions, Sequence<DrAggregation> aggregations, Sequence<DrPostAggregation> postAggregations)
        {
            // Checks run in declaration order and only the first null is reported; for example,
            // with a valid dataSource but both intervals and dimensions null, the parameter name
            // is "Intervals". The casts to object force a reference comparison so any overloaded
            // == on these types is bypassed.
            string error_parameter = (object)dataSource == null             ? "DataSource" :             (object)intervals == null             ? "Intervals" :             (object)dimensions == null             ? "Dimensions" :             (object)aggregations == null             ? "Aggregations" :             (object)postAggregations == null             ? "PostAggregations" : null;
        
            // The Option-typed members are not checked here, since they carry absence themselves.
            if (error_parameter != null)
            {
                throw new ArgumentNullException(error_parameter, $"{ typeof(DrNativeAggregationQuery).Name } must not contain null members.");
            }
        
            // Reaching this line means all five required references are non-null.
            return true;
        }

        /// <summary>
        /// Create a primitive subtree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeAggregationQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<DrDimension> dimensions, Sequence<DrAggregation> aggregations, Sequence<DrPostAggregation> postAggregations, Option<DrGranularity> granularity, Option<DrLimitSpec> limitSpec, Option<SqlExpr> perBucketLimit, Option<DrFilter> having, Option<SqlExpr> descending, Option<SqlExpr> grandTotal, int __filler)
            : base(0)
        {
            // Fields are stored exactly as given with no null checks; this constructor is also
            // reached from Serializer.CreateObject, where the trailing int only separates its
            // signature from the internal validating constructor with the same leading parameters.
            DataSource = dataSource;
            Intervals = intervals;
            Filter = filter;
            Dimensions = dimensions;
            Aggregations = aggregations;
            PostAggregations = postAggregations;
            Granularity = granularity;
            LimitSpec = limitSpec;
            PerBucketLimit = perBucketLimit;
            Having = having;
            Descending = descending;
            GrandTotal = grandTotal;
        }
        
        /// <summary>
        /// Create a primitive subtree with the possibility of incorrect argument semantic and an explicit <see cref="LocationInfo"/> element.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrNativeAggregationQuery(SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<DrDimension> dimensions, Sequence<DrAggregation> aggregations, Sequence<DrPostAggregation> postAggregations, Option<DrGranularity> granularity, Option<DrLimitSpec> limitSpec, Option<SqlExpr> perBucketLimit, Option<DrFilter> having, Option<SqlExpr> descending, Option<SqlExpr> grandTotal, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dataSource, intervals, dimensions, aggregations, postAggregations) ? dataSource : null, intervals, filter, dimensions, aggregations, postAggregations, granularity, limitSpec, perBucketLimit, having, descending, grandTotal)
        {
        }
        
        /// <summary>
        /// Create a primitive subtree with an explicit <see cref="LocationInfo"/> element.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeAggregationQuery(ref LocationInfo locationInfo, SqlExpr dataSource, Sequence<DrInterval> intervals, Option<DrFilter> filter, Sequence<DrDimension> dimensions, Sequence<DrAggregation> aggregations, Sequence<DrPostAggregation> postAggregations, Option<DrGranularity> granularity, Option<DrLimitSpec> limitSpec, Option<SqlExpr> perBucketLimit, Option<DrFilter> having, Option<SqlExpr> descending, Option<SqlExpr> grandTotal)
            : base(ref locationInfo, false)
        {
            // Same unchecked assignments as the other protected constructor, but it passes the
            // location through to the base and passes false where the error-subtree constructors
            // pass true.
            DataSource = dataSource;
            Intervals = intervals;
            Filter = filter;
            Dimensions = dimensions;
            Aggregations = aggregations;
            PostAggregations = postAggregations;
            Granularity = granularity;
            LimitSpec = limitSpec;
            PerBucketLimit = perBucketLimit;
            Having = having;
            Descending = descending;
            GrandTotal = grandTotal;
        }
        
        /// <summary>
        /// Create a subtree with no consistency nor argument checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeAggregationQuery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Create an error subtree based on multiple error tokens
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrNativeAggregationQuery(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Create an empty error subtree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrNativeAggregationQuery(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Create an error subtree with unique error token
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeAggregationQuery(PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Type id shared with Builder.TypeId, so a node and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DrConstants.NativeAggregationQuery; } }
        
        /// <summary>
        /// Exposes the children by position for generic traversal; index order must stay aligned
        /// with SlotCount, Replace and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Example: index 5 resolves to PostAggregations; index 12 or any negative value
            // reaches the default branch and throws, because SlotCount is 12.
            switch (index)
            {
                // DataSource is a plain node reference, so the slot fills itself from it, while
                // sequences and options fill the slot through their own Fill.
                case 0: return slot.Fill(DataSource);
                case 1: return Intervals.Fill(ref slot);
                case 2: return Filter.Fill(ref slot);
                case 3: return Dimensions.Fill(ref slot);
                case 4: return Aggregations.Fill(ref slot);
                case 5: return PostAggregations.Fill(ref slot);
                case 6: return Granularity.Fill(ref slot);
                case 7: return LimitSpec.Fill(ref slot);
                case 8: return PerBucketLimit.Fill(ref slot);
                case 9: return Having.Fill(ref slot);
                case 10: return Descending.Fill(ref slot);
                case 11: return GrandTotal.Fill(ref slot);
                // Out-of-range indices fail loudly instead of returning an empty slot.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a member means raising this and adding
        /// a case at the matching index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 12; } }
        
        // Factory
        static NodeFactory factory = null;
        /// <summary>
        /// The factory is created on first access and then reused from the static field for every
        /// later call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DrNativeAggregationQuery, Builder> Factory
        {
            // The null-coalescing assignment makes creation happen only while the field is still
            // null.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Connects the generic factory to this type: both error-node overloads go to the error
        /// constructors, and builders are made from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<DrNativeAggregationQuery, Builder>
        {
            /// <summary>
            /// Produces an error node carrying only a location, through the constructor that passes
            /// true to the base.
            /// </summary>
            protected override DrNativeAggregationQuery CreateErrorNode(ref LocationInfo location)
            {
                return new DrNativeAggregationQuery(ref location);
            }
            
            /// <summary>
            /// Produces an error node from the given token sequence rather than from a location.
            /// </summary>
            protected override DrNativeAggregationQuery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrNativeAggregationQuery(text);
            }
        
            /// <summary>
            /// The returned builder starts from the given node's members, so building without
            /// changes yields an equivalent node through Copy.
            /// </summary>
            public override Builder CreateBuilder(DrNativeAggregationQuery node)
            {
                return new DrNativeAggregationQuery.Builder(node);
            }
        }
        
        /// <summary>
        /// Create a new instance by modifying some members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DrNativeAggregationQuery Copy(SqlExpr dataSource = null, Sequence<DrInterval> intervals = null, Option<DrFilter>? filter = null, Sequence<DrDimension> dimensions = null, Sequence<DrAggregation> aggregations = null, Sequence<DrPostAggregation> postAggregations = null, Option<DrGranularity>? granularity = null, Option<DrLimitSpec>? limitSpec = null, Option<SqlExpr>? perBucketLimit = null, Option<DrFilter>? having = null, Option<SqlExpr>? descending = null, Option<SqlExpr>? grandTotal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current member. Option members are taken as nullable
            // Option so that null (not given) differs from a given empty Option: Copy(filter: new
            // Option<DrFilter>()) passes the empty option on, while Copy() keeps Filter. Required
            // members cannot be cleared this way, since null always falls back to the current
            // value.
            DrNativeAggregationQuery newNode = DrEmit.Instance.CreateNativeAggregationQuery(dataSource ?? DataSource, intervals ?? Intervals, filter.HasValue ? filter.Value : Filter, dimensions ?? Dimensions, aggregations ?? Aggregations, postAggregations ?? PostAggregations, granularity.HasValue ? granularity.Value : Granularity, limitSpec.HasValue ? limitSpec.Value : LimitSpec, perBucketLimit.HasValue ? perBucketLimit.Value : PerBucketLimit, having.HasValue ? having.Value : Having, descending.HasValue ? descending.Value : Descending, grandTotal.HasValue ? grandTotal.Value : GrandTotal);
            // Records the new node as a copy of this one using the given token source, which may
            // be null.
            TrackCopy(newNode, trackerTokenSource);
            
            return newNode;
        }
        
        /// <summary>
        /// Rebuilds the node after letting the replacer context map each child; children are passed
        /// in slot order to the same factory method Copy uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child is passed through ctx.Apply, including absent options and empty
            // sequences, so the context decides the result for each one.
            return DrEmit.Instance.CreateNativeAggregationQuery(ctx.Apply(DataSource), ctx.Apply(Intervals), ctx.Apply(Filter), ctx.Apply(Dimensions), ctx.Apply(Aggregations), ctx.Apply(PostAggregations), ctx.Apply(Granularity), ctx.Apply(LimitSpec), ctx.Apply(PerBucketLimit), ctx.Apply(Having), ctx.Apply(Descending), ctx.Apply(GrandTotal));
        }
        
        // Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<DrNativeAggregationQuery>
        {
            /// <summary>
            /// Identifies this type during serialization; the Export attribute on the class lets
            /// composition discover the serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(DrNativeAggregationQuery node, SerializerContext ctx)
            {
                // Write order fixes the stream layout and must match the read order in
                // CreateObject exactly; DataSource is written as a node, the rest through their
                // own Serialize.
                ctx.Write(node.DataSource);
                node.Intervals.Serialize(ctx);
                node.Filter.Serialize(ctx);
                node.Dimensions.Serialize(ctx);
                node.Aggregations.Serialize(ctx);
                node.PostAggregations.Serialize(ctx);
                node.Granularity.Serialize(ctx);
                node.LimitSpec.Serialize(ctx);
                node.PerBucketLimit.Serialize(ctx);
                node.Having.Serialize(ctx);
                node.Descending.Serialize(ctx);
                node.GrandTotal.Serialize(ctx);
            }
        
            protected override DrNativeAggregationQuery CreateObject(SerializerContext ctx)
            {
                // Reads the twelve members back in the order WriteChildren wrote them and uses the
                // unchecked constructor, so a stream holding a null required member is not
                // rejected here.
                return new DrNativeAggregationQuery((SqlExpr)ctx.Read(), Sequence<DrInterval>.Read(ctx), Option<DrFilter>.Read(ctx), Sequence<DrDimension>.Read(ctx), Sequence<DrAggregation>.Read(ctx), Sequence<DrPostAggregation>.Read(ctx), Option<DrGranularity>.Read(ctx), Option<DrLimitSpec>.Read(ctx), Option<SqlExpr>.Read(ctx), Option<DrFilter>.Read(ctx), Option<SqlExpr>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }

        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrNativeAggregationQuery>
        {
            /// <summary>
            /// A null origin gives an empty builder whose BuildImpl uses the validating factory; a
            /// non-null origin preloads its members and later builds through Origin.Copy.
            /// </summary>
            public Builder(DrNativeAggregationQuery origin = null)
                : base(origin)
            {
                // Only members of a real origin are copied; with no origin every member stays at
                // its default.
                if (origin is not null)
                {
                    // Writing dataSource.Value directly skips the DataSource setter, so neither
                    // its null check nor SetValue runs while the builder is being set up.
                    dataSource.Value = origin.DataSource;
                    intervals = origin.Intervals;
                    // Absent options leave the builder member unset instead of storing an empty
                    // value, so the getter then returns null.
                    if(origin.Filter.HasValue)
                    {
                        filter.Value = origin.Filter.Value;
                    }
                    dimensions = origin.Dimensions;
                    aggregations = origin.Aggregations;
                    postAggregations = origin.PostAggregations;
                    if(origin.Granularity.HasValue)
                    {
                        granularity.Value = origin.Granularity.Value;
                    }
                    if(origin.LimitSpec.HasValue)
                    {
                        limitSpec.Value = origin.LimitSpec.Value;
                    }
                    if(origin.PerBucketLimit.HasValue)
                    {
                        perBucketLimit.Value = origin.PerBucketLimit.Value;
                    }
                    if(origin.Having.HasValue)
                    {
                        having.Value = origin.Having.Value;
                    }
                    if(origin.Descending.HasValue)
                    {
                        descending.Value = origin.Descending.Value;
                    }
                    if(origin.GrandTotal.HasValue)
                    {
                        grandTotal.Value = origin.GrandTotal.Value;
                    }
                }
            }
        
            /// <summary>
            /// Must agree with the node's AstType so builder and node are recognised as the same
            /// kind.
            /// </summary>
            public override int TypeId { get { return DrConstants.NativeAggregationQuery; } }
        
            // Properties

            #region DataSource
            private BaseBuilder.Member<SqlExpr> dataSource;
                                           
            /// <summary>
            /// Returns the stored value only; a nested builder registered for this member is not
            /// consulted until BuildImpl.
            /// </summary>
            public SqlExpr DataSource
            {
                get { return dataSource.Value; }
                // Unlike the other single-node setters, this one rejects null at once because
                // DataSource is required.
                set { dataSource.SetValue((value ?? throw new ArgumentNullException(nameof(value), "DataSource value can't be null.")), this); }
            }

            /// <summary>
            /// Create and register a dedicated builder for 'DataSource'.
            /// </summary>
            public TBuilder GetDataSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Delegates to the base helper with a reference to the member, so the new builder
                // is tied to this builder's own dataSource field.
                return GetBuilder(factory, ref dataSource);
            }

            /// <summary>
            /// Register an existing builder for 'DataSource' as a dedicated builder.
            /// </summary>
            public void SetDataSourceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                dataSource.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Represents the 'DataSource' slot element of this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetDataSourceSlot()
            {
                // The lambda returns the member by reference, letting the proxy read and write
                // this builder's field rather than a copy of it.
                return CreateMemberProxy(this, s => ref s.dataSource);
            }
            #endregion
            
            #region Intervals
            /// <summary>
            /// Holds the sequence as last assigned; once IntervalsBuilder has been requested,
            /// BuildImpl takes its output instead.
            /// </summary>
            private Sequence<DrInterval> intervals;
                                           
            /// <summary>
            /// Create and register a dedicated builder for 'Intervals'.
            /// </summary>
            public SequenceBuilder<DrInterval> IntervalsBuilder
            {
                // Created on first access from the sequence current at that moment and cached
                // until the Intervals setter clears it.
                get { return intervalsBuilder ?? (intervalsBuilder = CreateSequenceBuilder(intervals)); }
            }
            
            private SequenceBuilder<DrInterval> intervalsBuilder;
            
            public Sequence<DrInterval> Intervals
            {
                get { return intervals; }
                // Assigning a sequence replaces any edits made through IntervalsBuilder, because
                // the cached builder is dropped.
                set {
                    intervals = value;
                    SetModified();
                    // Clearing the cache makes the next IntervalsBuilder call start from the newly
                    // assigned sequence instead of the old one.
                    intervalsBuilder = null;
                }
            }
            #endregion
            
            #region Filter
            /// <summary>
            /// Optional member; a null value is allowed here and becomes the node's Filter option
            /// when BuildImpl wraps it.
            /// </summary>
            private BaseBuilder.Member<DrFilter> filter;
                                           
            public DrFilter Filter
            {
                get { return filter.Value; }
                // No null check, in contrast to DataSource, since Filter may be absent.
                set { filter.SetValue(value, this); }
            }

            /// <summary>
            /// Create and register a dedicated builder for 'Filter'.
            /// </summary>
            public TBuilder GetFilterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DrFilter
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref filter);
            }

            /// <summary>
            /// Register an existing builder for 'Filter' as a dedicated builder.
            /// </summary>
            public void SetFilterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DrFilter
            {
                filter.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Represents the 'Filter' slot element of this builder.
            /// </summary>
            public MemberProxy<DrFilter> GetFilterSlot()
            {
                return CreateMemberProxy(this, s => ref s.filter);
            }
            #endregion
            
            #region Dimensions
            private Sequence<DrDimension> dimensions;
                                           
            /// <summary>
            /// Create and register a dedicated builder for 'Dimensions'.
            /// </summary>
            public SequenceBuilder<DrDimension> DimensionsBuilder
            {
                // Same caching rule as IntervalsBuilder: built once from the current dimensions
                // and reset by the Dimensions setter.
                get { return dimensionsBuilder ?? (dimensionsBuilder = CreateSequenceBuilder(dimensions)); }
            }
            
            private SequenceBuilder<DrDimension> dimensionsBuilder;
            
            public Sequence<DrDimension> Dimensions
            {
                get { return dimensions; }
                set {
                    dimensions = value;
                    SetModified();
                    dimensionsBuilder = null;
                }
            }
            #endregion
            
            #region Aggregations
            private Sequence<DrAggregation> aggregations;
                                           
            /// <summary>
            /// Create and register a dedicated builder for 'Aggregations'.
            /// </summary>
            public SequenceBuilder<DrAggregation> AggregationsBuilder
            {
                // Same lazy caching as the other sequence builders; the Aggregations setter drops
                // it.
                get { return aggregationsBuilder ?? (aggregationsBuilder = CreateSequenceBuilder(aggregations)); }
            }
            
            private SequenceBuilder<DrAggregation> aggregationsBuilder;
            
            public Sequence<DrAggregation> Aggregations
            {
                get { return aggregations; }
                set {
                    aggregations = value;
                    SetModified();
                    aggregationsBuilder = null;
                }
            }
            #endregion
            
            #region PostAggregations
            private Sequence<DrPostAggregation> postAggregations;
                                           
            /// <summary>
            /// Create and register a dedicated builder for 'PostAggregations'.
            /// </summary>
            public SequenceBuilder<DrPostAggregation> PostAggregationsBuilder
            {
                // Same lazy caching as the other sequence builders; the PostAggregations setter
                // drops it.
                get { return postAggregationsBuilder ?? (postAggregationsBuilder = CreateSequenceBuilder(postAggregations)); }
            }
            
            private SequenceBuilder<DrPostAggregation> postAggregationsBuilder;
            
            public Sequence<DrPostAggregation> PostAggregations
            {
                get { return postAggregations; }
                set {
                    postAggregations = value;
                    SetModified();
                    postAggregationsBuilder = null;
                }
            }
            #endregion
            
            #region Granularity
            /// <summary>
            /// Optional like Filter; only the Value or a registered nested builder is carried into
            /// BuildImpl.
            /// </summary>
            private BaseBuilder.Member<DrGranularity> granularity;
                                           
            public DrGranularity Granularity
            {
                get { return granularity.Value; }
                set { granularity.SetValue(value, this); }
            }

            /// <summary>
            /// Create and register a dedicated builder for 'Granularity'.
            /// </summary>
            public TBuilder GetGranularityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DrGranularity
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref granularity);
            }

            /// <summary>
            /// Register an existing builder for 'Granularity' as a dedicated builder.
            /// </summary>
            public void SetGranularityBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DrGranularity
            {
                granularity.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Represents the 'Granularity' slot element of this builder.
            /// </summary>
            public MemberProxy<DrGranularity> GetGranularitySlot()
            {
                return CreateMemberProxy(this, s => ref s.granularity);
            }
            #endregion
            
            #region LimitSpec
            private BaseBuilder.Member<DrLimitSpec> limitSpec;
                                           
            public DrLimitSpec LimitSpec
            {
                get { return limitSpec.Value; }
                set { limitSpec.SetValue(value, this); }
            }

            /// <summary>
            /// Create and register a dedicated builder for 'LimitSpec'.
            /// </summary>
            public TBuilder GetLimitSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DrLimitSpec
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref limitSpec);
            }

            /// <summary>
            /// Shortcut that uses DrLimitSpec's own factory, so callers need not pass one;
            /// LimitSpec is the only member with such an overload.
            /// </summary>
            public DrLimitSpec.Builder GetLimitSpecBuilder()
            {
                return this.GetLimitSpecBuilder(DrLimitSpec.Factory);
            }
            
            /// <summary>
            /// Register an existing builder for 'LimitSpec' as a dedicated builder.
            /// </summary>
            public void SetLimitSpecBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DrLimitSpec
            {
                limitSpec.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Represents the 'LimitSpec' slot element of this builder.
            /// </summary>
            public MemberProxy<DrLimitSpec> GetLimitSpecSlot()
            {
                return CreateMemberProxy(this, s => ref s.limitSpec);
            }
            #endregion
            
            #region PerBucketLimit
            /// <summary>
            /// Stored as a general expression like DataSource, but optional, so its setter accepts
            /// null.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> perBucketLimit;
                                           
            public SqlExpr PerBucketLimit
            {
                get { return perBucketLimit.Value; }
                set { perBucketLimit.SetValue(value, this); }
            }

            /// <summary>
            /// Create and register a dedicated builder for 'PerBucketLimit'.
            /// </summary>
            public TBuilder GetPerBucketLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref perBucketLimit);
            }

            /// <summary>
            /// Register an existing builder for 'PerBucketLimit' as a dedicated builder.
            /// </summary>
            public void SetPerBucketLimitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                perBucketLimit.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Represents the 'PerBucketLimit' slot element of this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetPerBucketLimitSlot()
            {
                return CreateMemberProxy(this, s => ref s.perBucketLimit);
            }
            #endregion
            
            #region Having
            /// <summary>
            /// Uses the same DrFilter type as Filter but is a separate member in its own slot.
            /// </summary>
            private BaseBuilder.Member<DrFilter> having;
                                           
            public DrFilter Having
            {
                get { return having.Value; }
                set { having.SetValue(value, this); }
            }

            /// <summary>
            /// Create and register a dedicated builder for 'Having'.
            /// </summary>
            public TBuilder GetHavingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DrFilter
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref having);
            }

            /// <summary>
            /// Register an existing builder for 'Having' as a dedicated builder.
            /// </summary>
            public void SetHavingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DrFilter
            {
                having.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Represents the 'Having' slot element of this builder.
            /// </summary>
            public MemberProxy<DrFilter> GetHavingSlot()
            {
                return CreateMemberProxy(this, s => ref s.having);
            }
            #endregion
            
            #region Descending
            /// <summary>
            /// Holds the expression whose mere presence makes the built node report IsDescending as
            /// true.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> descending;
                                           
            public SqlExpr Descending
            {
                get { return descending.Value; }
                set { descending.SetValue(value, this); }
            }

            /// <summary>
            /// Create and register a dedicated builder for 'Descending'.
            /// </summary>
            public TBuilder GetDescendingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref descending);
            }

            /// <summary>
            /// Register an existing builder for 'Descending' as a dedicated builder.
            /// </summary>
            public void SetDescendingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                descending.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Represents the 'Descending' slot element of this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetDescendingSlot()
            {
                return CreateMemberProxy(this, s => ref s.descending);
            }
            #endregion
            
            #region GrandTotal
            /// <summary>
            /// Holds the expression whose presence makes the built node report HasGrandTotal as
            /// true.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> grandTotal;
                                           
            public SqlExpr GrandTotal
            {
                get { return grandTotal.Value; }
                set { grandTotal.SetValue(value, this); }
            }

            /// <summary>
            /// Create and register a dedicated builder for 'GrandTotal'.
            /// </summary>
            public TBuilder GetGrandTotalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref grandTotal);
            }

            /// <summary>
            /// Register an existing builder for 'GrandTotal' as a dedicated builder.
            /// </summary>
            public void SetGrandTotalBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                grandTotal.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Represents the 'GrandTotal' slot element of this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetGrandTotalSlot()
            {
                return CreateMemberProxy(this, s => ref s.grandTotal);
            }
            #endregion
            
            /// <summary>
            /// For every member a registered nested builder wins over the stored value: its Build
            /// result is used when present, otherwise the plain field.
            /// </summary>
            protected override DrNativeAggregationQuery BuildImpl()
            {
                // An origin means the result comes from copying that node, so members not
                // overridden keep their origin values.
                if (Origin is not null)
                {
                    // Each optional is wrapped in a new Option and passed explicitly, so Copy
                    // takes the builder's state for all seven instead of falling back to the
                    // origin. A null DataSource or sequence passes null, and Copy then keeps the
                    // origin's value for it.
                    return Origin.Copy(dataSource.GetValue(), intervalsBuilder?.Build() ?? intervals, new Option<DrFilter>(filter.Builder?.Build() ?? filter.Value), dimensionsBuilder?.Build() ?? dimensions, aggregationsBuilder?.Build() ?? aggregations, postAggregationsBuilder?.Build() ?? postAggregations, new Option<DrGranularity>(granularity.Builder?.Build() ?? granularity.Value), new Option<DrLimitSpec>(limitSpec.Builder?.Build() ?? limitSpec.Value), new Option<SqlExpr>(perBucketLimit.Builder?.Build() ?? perBucketLimit.Value), new Option<DrFilter>(having.Builder?.Build() ?? having.Value), new Option<SqlExpr>(descending.Builder?.Build() ?? descending.Value), new Option<SqlExpr>(grandTotal.Builder?.Build() ?? grandTotal.Value), CopyTrackerToken);
                }
                else
                {
                    // Only this branch can hit the required-member checks, since nothing here
                    // falls back to an origin.
                    try
                    {
                        // Optional members are passed as bare values here, not wrapped in Option
                        // as in the Copy path, because this factory method takes different
                        // parameter types.
                        return DrEmit.Instance.NativeAggregationQuery(dataSource.GetValue(), intervalsBuilder?.Build() ?? intervals, filter.Builder?.Build() ?? filter.Value, dimensionsBuilder?.Build() ?? dimensions, aggregationsBuilder?.Build() ?? aggregations, postAggregationsBuilder?.Build() ?? postAggregations, granularity.Builder?.Build() ?? granularity.Value, limitSpec.Builder?.Build() ?? limitSpec.Value, perBucketLimit.Builder?.Build() ?? perBucketLimit.Value, having.Builder?.Build() ?? having.Value, descending.Builder?.Build() ?? descending.Value, grandTotal.Builder?.Build() ?? grandTotal.Value);
                    }
                    catch(ArgumentNullException e)
                    {
                        // A missing required member surfaces as the exception built by
                        // GetMissingMemberException from the caught one instead of the raw
                        // ArgumentNullException; other exceptions pass through unchanged.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }
}
