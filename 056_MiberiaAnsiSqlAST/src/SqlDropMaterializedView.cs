/*
 * Models a parsed DROP MATERIALIZED VIEW statement as an immutable syntax tree node. The node
 * holds three keywords, an optional IF EXISTS clause, comma-separated view names and trailing
 * options. Internal constructors check members for null, then chain to protected constructors that
 * assign the readonly fields, while NodeFactory uses the error constructors. GetSlot, the
 * Serializer's writes and its reads all walk the six children in the same fixed order. Copy,
 * Replace and the Builder never mutate a node: each produces a fresh one through SqlEmit.Instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [Category("DDL", true), GrammarElement("DROP MATERIALIZED VIEW", true)]
    public class SqlDropMaterializedView : SqlDropStatement, ISqlCodeUnit
    {
        /// <summary>
        /// The keywords are kept as nodes so each child can be enumerated through GetSlot and
        /// written by the Serializer in order.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Materialized;
        public readonly SqlKeyword View;
        /// <summary>
        /// Option is a value type here, since Copy takes it as a nullable, so this field itself
        /// cannot be null and MemberValidation does not check it.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfExists;
        public readonly Sequence<SqlName, SqlComma> ViewNames;
        public readonly Sequence<ISqlDropMaterializedViewOption> Options;

        public string CodeUnitCategory => "MATERIALIZED VIEW";

        /// <summary>
        /// Declared with new, so it hides the base class constant when reached through this type.
        /// </summary>
        public new const string NodeName = "DropMaterializedView";

        /// <summary>
        /// Hands back the stored sequence itself as the names of the objects being dropped.
        /// </summary>
        public override IEnumerable<ISqlName> GetObjectNames()
        {
            return ViewNames;
        }
        public override ElementKind GetElementKind()
        {
            return ElementKind.DropMaterializedView;
        }
        public override bool HasIfExists => IfExists.HasValue;

        /// <summary>
        /// Filled lazily by the Factory property on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723486016299L;

        [ExcludeFromCodeCoverage]
        internal SqlDropMaterializedView(
              SqlKeyword drop,
              SqlKeyword materialized,
              SqlKeyword view,
              Option<SqlIfNotExists> ifExists,
              Sequence<SqlName, SqlComma> viewNames,
              Sequence<ISqlDropMaterializedViewOption> options)
              : this(MemberValidation(drop, materialized, view, viewNames, options) ? drop : null,
                    materialized,
                    view,
                    ifExists,
                    viewNames,
                    options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword drop,
            SqlKeyword materialized,
            SqlKeyword view,
            Sequence<SqlName, SqlComma> viewNames,
            Sequence<ISqlDropMaterializedViewOption> options)
        {
            // Only the first null member in the order Drop, Materialized, View, ViewNames, Options
            // is reported. For example, if both view and options are null, the parameter name is
            // "View".
            var nullField =
            drop == null ? "Drop"
            : materialized == null ? "Materialized"
            : view == null ? "View"
            : viewNames == null ? "ViewNames"
            : options == null ? "Options"
            : (string)null;
            if (nullField != null)
            {
                throw new ArgumentNullException(nullField, "SqlDropMaterializedView must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this constructor a signature distinct from the
        /// validating internal one. The Serializer calls it with 0, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropMaterializedView(
              SqlKeyword drop,
              SqlKeyword materialized,
              SqlKeyword view,
              Option<SqlIfNotExists> ifExists,
              Sequence<SqlName, SqlComma> viewNames,
              Sequence<ISqlDropMaterializedViewOption> options,
              // ReSharper disable once UnusedParameter.Local
              int __filler)
            : base(0)
        {
            this.Drop = drop;
            this.Materialized = materialized;
            this.View = view;
            this.IfExists = ifExists;
            this.ViewNames = viewNames;
            this.Options = options;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDropMaterializedView(
            SqlKeyword drop,
            SqlKeyword materialized,
            SqlKeyword view,
            Option<SqlIfNotExists> ifExists,
            Sequence<SqlName, SqlComma> viewNames,
            Sequence<ISqlDropMaterializedViewOption> options,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, materialized, view, viewNames, options) ? drop : null,
                materialized, view, ifExists, viewNames, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropMaterializedView(
            ref LocationInfo locationInfo,
            SqlKeyword drop,
            SqlKeyword materialized,
            SqlKeyword view,
            Option<SqlIfNotExists> ifExists,
            Sequence<SqlName, SqlComma> viewNames,
            Sequence<ISqlDropMaterializedViewOption> options)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Materialized = materialized;
            this.View = view;
            this.IfExists = ifExists;
            this.ViewNames = viewNames;
            this.Options = options;
        }

        /// <summary>
        /// Leaves every member unset, so it suits only nodes whose base records them as errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropMaterializedView(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDropMaterializedView(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node. It passes true for the error flag and leaves
        /// all members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropMaterializedView(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropMaterializedView(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.DropMaterializedView;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices 0 to 5 follow declaration order and must stay aligned with SlotCount
            // and with the Serializer's write and read order.
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Materialized);
                case 2: return slot.Fill(View);
                // The optional and sequence members fill the slot themselves instead of going
                // through slot.Fill.
                case 3: return IfExists.Fill(ref slot);
                case 4: return ViewNames.Fill(ref slot);
                case 5: return Options.Fill(ref slot);
            }
            // Any index outside 0 to 5 ends here, including negative ones.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropMaterializedView, Builder> Factory
        {
            // Created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current member. For IfExists, null means keep, so clearing the
        /// clause takes an Option with no value. The keywords are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropMaterializedView Copy(

            Option<SqlIfNotExists>? ifExists = null,
            Sequence<SqlName, SqlComma> viewNames = null,
            Sequence<ISqlDropMaterializedViewOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateDropMaterializedView(
                Drop,
                Materialized,
                View,
                ifExists == null ? this.IfExists : ifExists.Value,
                viewNames ?? this.ViewNames,
                options ?? this.Options);
            // Links the new node to this one through the optional tracker token source before it
            // is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with each of the six members passed through the context, keywords
            // included.
            return SqlEmit.Instance.CreateDropMaterializedView(
            ctx.Apply(this.Drop),
            ctx.Apply(this.Materialized),
            ctx.Apply(this.View),
            ctx.Apply(this.IfExists),
            ctx.Apply(this.ViewNames),
            ctx.Apply(this.Options));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropMaterializedView, Builder>
        {

            protected override SqlDropMaterializedView CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropMaterializedView(ref location);
            }

            protected override SqlDropMaterializedView CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropMaterializedView(text);
            }

            /// <summary>
            /// Builders made here start from the given node, so building them goes through that
            /// node's Copy.
            /// </summary>
            public override Builder CreateBuilder(SqlDropMaterializedView node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDropMaterializedView>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlDropMaterializedView node, SerializerContext ctx)
            {
                // The order of these writes must match the reads in CreateObject one for one, or
                // members will be read into the wrong fields.
                ctx.Write(node.Drop);
                ctx.Write(node.Materialized);
                ctx.Write(node.View);
                node.IfExists.Serialize(ctx);
                node.ViewNames.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            protected override SqlDropMaterializedView CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so null members read from the stream are
                // stored without an ArgumentNullException.
                return new SqlDropMaterializedView(
                  (SqlKeyword)ctx.Read(),
                  (SqlKeyword)ctx.Read(),
                  (SqlKeyword)ctx.Read(),
                  Option<SqlIfNotExists>.Read(ctx),
                  Sequence<SqlName, SqlComma>.Read(ctx),
                  Sequence<ISqlDropMaterializedViewOption>.Read(ctx),
                  0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDropMaterializedView>
        {
            public Builder(SqlDropMaterializedView origin = null) : base(origin)
            {
                // Only the members that Copy can change are captured. The keywords stay with the
                // origin and are reused by Copy.
                if (origin != null)
                {
                    // Without a value the member stays at its default, so building from this
                    // builder yields no IF EXISTS clause.
                    if (origin.IfExists.HasValue)
                    {
                        this.ifExists.Value = origin.IfExists.Value;
                    }

                    this.viewNames = origin.ViewNames;
                    this.options = origin.Options;
                }
            }

            public override int TypeId => SqlConstants.DropMaterializedView;

            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder stored in the member. Once set, BuildImpl prefers its
                // built result over the stored value.
                return this.GetBuilder(factory, ref this.ifExists);
            }
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot() => CreateMemberProxy(this, static builder => ref builder.ifExists);
            private Member<SqlIfNotExists> ifExists;

            /// <summary>
            /// Created lazily from the sequence current at first access. Later edits go through it
            /// and replace the plain field at build time.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> ViewNamesBuilder => viewNamesBuilder ?? (viewNamesBuilder = CreateSequenceBuilder(viewNames));

            public Sequence<SqlName, SqlComma> ViewNames
            {
                get { return viewNames; }
                set
                {
                    viewNames = value;
                    SetModified();
                    // Dropping the cached sequence builder makes the next build use the newly
                    // assigned sequence rather than a stale builder's output.
                    viewNamesBuilder = null;
                }
            }
            private Sequence<SqlName, SqlComma> viewNames;
            private SequenceBuilder<SqlName, SqlComma> viewNamesBuilder;

            public SequenceBuilder<ISqlDropMaterializedViewOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<ISqlDropMaterializedViewOption> Options
            {
                get { return options; }
                set
                {
                    options = value;
                    SetModified();
                    // As with ViewNames, this discards edits pending in an earlier sequence
                    // builder.
                    optionsBuilder = null;
                }
            }
            private Sequence<ISqlDropMaterializedViewOption> options;
            private SequenceBuilder<ISqlDropMaterializedViewOption> optionsBuilder;

            protected override SqlDropMaterializedView BuildImpl()
            {
                // When an origin exists, Copy is always given a non-null IfExists. The origin's
                // clause is therefore replaced by whatever this builder holds, even an empty
                // Option.
                if (Origin != null)
                {
                    return Origin.Copy(
                        ifExists: Zenletia.Common.AST.Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value),
                        viewNames: viewNamesBuilder?.Build() ?? viewNames,
                        options: optionsBuilder?.Build() ?? options,
                        trackerTokenSource: CopyTrackerToken
                        );
                }
                try
                {
                    // Without an origin there are no keywords to reuse, so SqlEmit builds the
                    // whole statement and also receives the builder's comments.
                    return SqlEmit.Instance.DropMaterializedView(
                        this.ifExists.Builder?.Build() ?? this.ifExists.Value,
                        viewNamesBuilder?.Build() ?? viewNames,
                        optionsBuilder?.Build() ?? options,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member reported by node construction is turned into the builder's own
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
