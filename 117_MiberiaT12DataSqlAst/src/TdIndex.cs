/*
 * Represents an index clause inside a table definition as an immutable syntax node. It has eight
 * children in a fixed slot order: an optional UNIQUE keyword, the INDEX keyword, an optional name,
 * an optional ALL, the column list, and optional ordering, loading and trailing comma. Nodes come
 * from the internal constructors, which check the two required children, and also from the
 * Serializer, the NodeFactory error paths, Copy and Replace. Copy and Replace build new nodes
 * through TdEmit.Instance.CreateIndex rather than changing this one, and the Builder either copies
 * its origin node or asks TdEmit.Instance.Index for a new one. The slot order in GetSlot, the
 * write order in WriteChildren and the read order in CreateObject must agree.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("DDL Content", true, false)]
    public class TdIndex : TdBaseOrPrimaryIndex, IDynamicGrammarElement
    {
        /// <summary>
        /// Unique is the first child and stays empty when UNIQUE is absent; the After attributes
        /// chain All to IndexName, Ordering to IndexColumns, Loading to Ordering and Comma to
        /// Loading, which is the order GetSlot uses.
        /// </summary>
        [First]
        public readonly Option<SqlKeyword> Unique;
        /// <summary>
        /// Index is required: the internal constructors throw when it is null, and Copy always
        /// passes the existing keyword through unchanged because the Builder has no property for
        /// it.
        /// </summary>
        public readonly SqlKeyword Index;
        [After(nameof(IndexName))]
        public readonly Option<SqlKeyword> All;
        [After(nameof(IndexColumns))]
        public readonly Option<TdOrdering> Ordering;
        [After(nameof(Ordering))]
        public readonly Option<TdLoading> Loading;
        [After(nameof(Loading))]
        public readonly Option<SqlPunctuator> Comma;
        /// <summary>
        /// Also used as the parameter name reported by MemberValidation when the Index keyword is
        /// null.
        /// </summary>
        public const string NodeName = "Index";
        
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private static NodeFactory factory;
        
        /// <summary>
        /// Picks the grammar label only from whether UNIQUE is present; the name, columns and other
        /// children have no effect on the result.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            if (Unique.HasValue)
            {
                return "[Create Table] UNIQUE INDEX";
            }
            else
            {
                return "[Create Table] INDEX";
            }
        } 
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword index, TdMultipleColumns indexColumns)
        {
            // Index is checked before indexColumns, so when both are null the exception names
            // NodeName rather than "IndexColumns".
            var paramName = index == null ? NodeName :
                            indexColumns == null ? "IndexColumns" : null;
            if (paramName != null) { throw new System.ArgumentNullException(paramName, "TdIndex must not contain null members."); }
            // Returning true lets callers run this check inside a constructor initializer
            // expression, before chaining to another constructor.
            return true;
        }

        /// <summary>
        /// The conditional always yields unique, because MemberValidation either returns true or
        /// throws; its only job is to run the null checks before anything is stored. The trailing 0
        /// selects the protected overload with the filler parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIndex(Option<SqlKeyword> unique, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, TdMultipleColumns indexColumns, Option<TdOrdering> ordering, Option<TdLoading> loading, Option<SqlPunctuator> comma) : this(MemberValidation(index, indexColumns) ? unique : default, index, indexName, all, indexColumns, ordering, loading, comma, 0) { }

        /// <summary>
        /// Same validation as the overload above, but passes the caller's source location by
        /// reference to the location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIndex(Option<SqlKeyword> unique, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, TdMultipleColumns indexColumns, Option<TdOrdering> ordering, Option<TdLoading> loading, Option<SqlPunctuator> comma, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(index, indexColumns) ? unique : default, index, indexName, all, indexColumns, ordering, loading, comma) { }

        /// <summary>
        /// The unused __filler parameter gives this overload a signature distinct from the internal
        /// constructor with the same members, so it can skip MemberValidation; IndexName and
        /// IndexColumns are stored by the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIndex(Option<SqlKeyword> unique, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, TdMultipleColumns indexColumns, Option<TdOrdering> ordering, Option<TdLoading> loading, Option<SqlPunctuator> comma, int __filler) : base(indexName, indexColumns, 0)
        {
            Unique = unique;
            Index = index;
            All = all;
            Ordering = ordering;
            Loading = loading;
            Comma = comma;
        }
        
        /// <summary>
        /// Location-carrying counterpart of the filler constructor, also without null checks; the
        /// base class receives the location along with the name and columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIndex(ref LocationInfo locationInfo, Option<SqlKeyword> unique, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, TdMultipleColumns indexColumns, Option<TdOrdering> ordering, Option<TdLoading> loading, Option<SqlPunctuator> comma) : base(ref locationInfo, indexName, indexColumns)
        {
            Unique = unique;
            Index = index;
            All = all;
            Ordering = ordering;
            Loading = loading;
            Comma = comma;
        }

        /// <summary>
        /// No children are assigned here, so every readonly member keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text atoms; NodeFactory uses it for error nodes made from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIndex(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base; NodeFactory uses it for
        /// error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIndex(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId, so nodes and builders of this kind report one type
            // identifier.
            get { return TdConstants.Index; }
        }

        [ExcludeFromCodeCoverage(Justification="Low priority")]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maps positions 0 to 7 to the children in source order. Optional members fill the
            // slot through their Option, and the required Index and IndexColumns go through
            // slot.Fill. Any index outside 0 to 7 throws.
            switch (index)
            {
                case 0: return this.Unique.Fill(ref slot);
                case 1: return slot.Fill(Index);
                case 2: return IndexName.Fill(ref slot);
                case 3: return this.All.Fill(ref slot);
                case 4: return slot.Fill(this.IndexColumns);
                case 5: return this.Ordering.Fill(ref slot);
                case 6: return this.Loading.Fill(ref slot);
                case 7: return this.Comma.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage(Justification="Low priority")]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases handled in GetSlot.
            get { return 8; }
        }

        [ExcludeFromCodeCoverage(Justification="Low priority")]
        public static Factory<TdIndex, Builder> Factory
        {
            // Created on first access and reused from the static field on later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIndex, Builder>
        {
            /// <summary>
            /// Goes through the single-argument location constructor, which flags the node as an
            /// error.
            /// </summary>
            protected override TdIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TdIndex(ref location);
            }

            protected override TdIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIndex(text);
            }

            public override Builder CreateBuilder(TdIndex node)
            {
                // The builder starts from the given node's current values.
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage(Justification="Low priority")]
        protected override TdBaseOrPrimaryIndex CopyBaseOrPrimaryIndex(Option<SqlName>? indexName = null, TdMultipleColumns indexColumns = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lets base-class copying reach this type: only the name and columns can change there,
            // and every other member is kept because Copy treats null arguments as "keep current".
            return this.Copy(indexName: indexName, indexColumns: indexColumns, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage(Justification="Low priority")]
        public TdIndex Copy(bool? unique = null, Option<SqlName>? indexName = null, bool? all = null, TdMultipleColumns indexColumns = null, Option<TdOrdering>? ordering = null, Option<TdLoading>? loading = null, bool? comma = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each bool? flag means: null keeps the current member, true inserts a new keyword or
            // comma, and false drops it. For example, Copy(unique: false) on a UNIQUE INDEX passes
            // Option.Empty and yields a plain INDEX, while Copy() with no arguments keeps every
            // child.
            TdIndex copy = TdEmit.Instance.CreateIndex(unique: unique.HasValue ? unique.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Unique : Option.Empty : this.Unique, index: Index, indexName: indexName.HasValue ? indexName.Value : this.IndexName, all: all.HasValue ? all.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.All : Option.Empty : this.All, indexColumns: indexColumns ?? this.IndexColumns, ordering: ordering.HasValue ? ordering.Value : this.Ordering, loading: loading.HasValue ? loading.Value : this.Loading, comma: comma.HasValue ? comma.Value ? (SqlPunctuator)Punctuator.Comma : Option.Empty : this.Comma);
            // Records the new node as a copy of this one, using the supplied tracker token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage(Justification="Low priority")]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with ctx.Apply run on every child, including the required Index
            // keyword, so replacements anywhere below this node are picked up.
            return TdEmit.Instance.CreateIndex(unique: ctx.Apply<SqlKeyword>(this.Unique), index: ctx.Apply<SqlKeyword>(this.Index), indexName: ctx.Apply<SqlName>(this.IndexName), all: ctx.Apply<SqlKeyword>(this.All), indexColumns: ctx.Apply<TdMultipleColumns>(this.IndexColumns), ordering: ctx.Apply<TdOrdering>(this.Ordering), loading: ctx.Apply<TdLoading>(this.Loading), comma: ctx.Apply<SqlPunctuator>(this.Comma));
        }

        [ExcludeFromCodeCoverage(Justification="Low priority")]
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        [SuppressMessage("ReSharper", "RedundantCast")]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIndex>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            private const long uniqueKey = 639276723624075730L;

            protected override void WriteChildren(TdIndex node, SerializerContext ctx)
            {
                // Writes the eight children in the same order GetSlot lists them; optional members
                // serialize themselves, and required ones go through ctx.Write.
                node.Unique.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.Index);
                node.IndexName.Serialize(ctx);
                node.All.Serialize(ctx);
                ctx.Write<TdMultipleColumns>(node.IndexColumns);
                node.Ordering.Serialize(ctx);
                node.Loading.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }

            protected override TdIndex CreateObject(SerializerContext ctx)
            {
                // Reads the children back in exactly the write order of WriteChildren. It uses the
                // filler constructor, so no null check runs on the deserialized Index or
                // IndexColumns.
                return new TdIndex(unique:Option<SqlKeyword>.Read(ctx), index:(SqlKeyword)ctx.Read(), indexName:Option<SqlName>.Read(ctx), all:Option<SqlKeyword>.Read(ctx), indexColumns:(TdMultipleColumns)ctx.Read(), ordering:Option<TdOrdering>.Read(ctx), loading:Option<TdLoading>.Read(ctx), comma:Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage(Justification="Low priority")]
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        [SuppressMessage("ReSharper", "ParameterHidesMember")]
        public class Builder : CompoundBuilder<TdIndex>
        {
            public Builder(TdIndex origin = null) : base(origin)
            {
                // Copies only the members present on origin: a present UNIQUE, ALL or comma
                // becomes true, and absent ones stay null. IndexColumns is always copied because
                // the node requires it.
                if (origin != null)
                {
                    if (origin.Unique.HasValue)
                    {
                        this.unique = origin.Unique.HasValue;
                    }
                    if (origin.IndexName.HasValue)
                    {
                        this.indexName.Value = origin.IndexName.Value;
                    }
                    if (origin.All.HasValue)
                    {
                        this.all = origin.All.HasValue;
                    }
                    this.indexColumns.Value = origin.IndexColumns;
                    if (origin.Ordering.HasValue)
                    {
                        this.ordering.Value = origin.Ordering.Value;
                    }
                    if (origin.Loading.HasValue)
                    {
                        this.loading.Value = origin.Loading.Value;
                    }
                    if (origin.Comma.HasValue)
                    {
                        this.comma = origin.Comma.HasValue;
                    }
                }
            }
            /// <summary>
            /// A null flag means unset; BuildImpl passes it to Copy, where null keeps the origin's
            /// member.
            /// </summary>
            private bool? unique;
            /// <summary>
            /// Node-valued members can be set directly or through the matching Get/Set builder
            /// methods, and BuildImpl reads them back with GetValue.
            /// </summary>
            private Member<SqlName> indexName;
            private bool? all;
            private Member<TdMultipleColumns> indexColumns;
            private Member<TdOrdering> ordering;
            private Member<TdLoading> loading;
            private bool? comma;

            public override int TypeId
            {
                get { return TdConstants.Index; }
            }
            public bool? Unique
            {
                get { return this.unique; }
                // Setting the flag also marks the builder modified, as for All and Comma.
                set { this.unique = value; this.SetModified(); }
            }
            public SqlName IndexName
            {
                get { return this.indexName.Value; }
                set { this.indexName.SetValue(value, this); }
            }
            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the name slot, obtained from the given factory
                // through GetBuilder.
                return GetBuilder(factory, ref this.indexName);
            }
            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.indexName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetIndexNameSlot()
            {
                // The lambda returns a reference to the field, so the proxy works on this
                // builder's own indexName storage.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.indexName);
            }
            public bool? All
            {
                get { return this.all; }
                // As with Unique, true emits the keyword, false drops it and null leaves the
                // origin's value.
                set { this.all = value; this.SetModified(); }
            }
            public TdMultipleColumns IndexColumns
            {
                get { return this.indexColumns.Value; }
                set
                {
                    // Null is rejected because IndexColumns is required on the node; the other
                    // node-valued setters accept null.
                    if (value == null) { throw new System.ArgumentNullException(nameof(value), "IndexColumns value can't be null."); }
                    this.indexColumns.SetValue(value, this);
                }
            }
            public TBuilder GetIndexColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdMultipleColumns
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.indexColumns);
            }
            public TdMultipleColumns.Builder GetIndexColumnsBuilder()
            {
                // Convenience overload that uses TdMultipleColumns' own factory.
                return GetIndexColumnsBuilder<TdMultipleColumns, TdMultipleColumns.Builder>(TdMultipleColumns.Factory);
            }
            public void SetIndexColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdMultipleColumns
            {
                this.indexColumns.SetBuilder(builder, this);
            }
            public MemberProxy<TdMultipleColumns> GetIndexColumnsSlot()
            {
                return CreateMemberProxy<Builder, TdMultipleColumns>(this, builder => ref builder.indexColumns);
            }
            public TdOrdering Ordering
            {
                get { return this.ordering.Value; }
                set { this.ordering.SetValue(value, this); }
            }
            public TBuilder GetOrderingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOrdering
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.ordering);
            }
            public void SetOrderingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOrdering
            {
                this.ordering.SetBuilder(builder, this);
            }
            public MemberProxy<TdOrdering> GetOrderingSlot()
            {
                return CreateMemberProxy<Builder, TdOrdering>(this, builder => ref builder.ordering);
            }
            public TdLoading Loading
            {
                get { return this.loading.Value; }
                set { this.loading.SetValue(value, this); }
            }
            public TBuilder GetLoadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdLoading
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.loading);
            }
            public void SetLoadingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLoading
            {
                this.loading.SetBuilder(builder, this);
            }
            public MemberProxy<TdLoading> GetLoadingSlot()
            {
                return CreateMemberProxy<Builder, TdLoading>(this, builder => ref builder.loading);
            }
            public bool? Comma
            {
                get { return this.comma; }
                set { this.comma = value; this.SetModified(); }
            }

            protected override TdIndex BuildImpl()
            {
                // With an origin, the build is a Copy, so unset members fall back to the origin's
                // values. Without one, TdEmit.Instance.Index creates the node from the builder's
                // members and comments.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(unique: this.unique, indexName: this.indexName.GetValue(), all: this.all, indexColumns: this.indexColumns.GetValue(), ordering: this.ordering.GetValue(), loading: this.loading.GetValue(), comma: this.comma, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.Index(unique: unique, indexName: this.indexName.GetValue(), all: all, indexColumns: this.indexColumns.GetValue(), ordering: this.ordering.GetValue(), loading: this.loading.GetValue(), comma: comma, comments:this.Comments);
                    }
                      catch (System.ArgumentNullException e)
                      {
                          // An ArgumentNullException raised while emitting is rethrown through
                          // GetMissingMemberException.
                          throw this.GetMissingMemberException(e);
                      }
                }
            }
        }
    }
}
