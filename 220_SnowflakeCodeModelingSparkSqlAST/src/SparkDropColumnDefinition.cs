/*
 * Represents a Spark SQL DROP COLUMN clause as an immutable syntax node with four children in a
 * fixed order: the optional COLUMN keyword, an optional if-exists part, a comma-separated list of
 * column names, and an optional drop behavior. New nodes come from SparkEmit, from the nested
 * Builder, or from the MEF-exported Serializer. Copy and Replace rebuild a node through SparkEmit
 * rather than changing it. The child order used by GetSlot, the Serializer and every constructor
 * must stay the same, because each of them reads or writes the children by position.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// A Spark node that reuses the ANSI DROP COLUMN shape from SqlDropColumnDefinition, adding its
    /// own type id, slots, copying, serialization and a builder.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("DROP COLUMN", true, false)]
    public class SparkDropColumnDefinition : SqlDropColumnDefinition, ISparkAst


    {
        /// <summary>
        /// Declared with new, so it hides the base class's NodeName constant when accessed through
        /// this type.
        /// </summary>
        public new const string NodeName = "DropColumnDefinition";

        /// <summary>
        /// Reading this field in each constructor ties node creation to the static constructor
        /// below.
        /// </summary>
        private static readonly Nil InitToken;

        static SparkDropColumnDefinition()
        {
            // Reading SparkLanguageServices.InitToken makes that type initialize before any node
            // of this class is built.
            InitToken = SparkLanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(Sequence<SqlName, SqlComma> columnName)
        {
            var __missedMember = columnName is null ? "ColumnName" : null;
            if (__missedMember is not null)
            {
                throw new System.ArgumentNullException(__missedMember, "" + "SparkDropColumnDefinition must not contain null members.");
            }
            return true;
        }
        #region Factory
        private static SparkDropColumnDefinition.NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        // The internal constructors SparkEmit calls (as the other nodes have), forwarding to the protected ones.
        internal SparkDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior) : this(MemberValidation(columnName) ? column : default, ifExists, columnName, dropBehavior, 0) { }
        internal SparkDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName) ? column : default, ifExists, columnName, dropBehavior) { }
        /// <summary>
        /// The unused int parameter gives this overload a signature distinct from the internal
        /// four-argument one. Nothing reaching the base class through this overload passes through
        /// MemberValidation.
        /// </summary>
        protected SparkDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior, int __filler) : base(column, ifExists, columnName, dropBehavior, default)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkDropColumnDefinition(ref LocationInfo locationInfo, Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior) : base(ref locationInfo, column, ifExists, columnName, dropBehavior)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkDropColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SparkDropColumnDefinition(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SparkDropColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkDropColumnDefinition(PlainAtom node) : base(node)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType => SparkConstants.DropColumnDefinition;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Column.Fill(ref slot);
                case 1:
                    return IfExists.Fill(ref slot);
                case 2:
                    return ColumnName.Fill(ref slot);
                case 3:
                    return DropBehavior.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");

            }
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount => 4;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<SparkDropColumnDefinition, SparkDropColumnDefinition.Builder> Factory => factory ??= new SparkDropColumnDefinition.NodeFactory();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Factory<SparkDropColumnDefinition, SparkDropColumnDefinition.Builder>
        {
            protected override SparkDropColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SparkDropColumnDefinition(ref location);
            }

            protected override SparkDropColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkDropColumnDefinition(text);
            }

            public override SparkDropColumnDefinition.Builder CreateBuilder(SparkDropColumnDefinition node)
            {
                return new SparkDropColumnDefinition.Builder(node);
            }
        }
        #endregion Factory
        #region Copy overloads
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public SparkDropColumnDefinition Copy(bool? column = default, Option<SqlIfNotExists>? ifExists = default, Sequence<SqlName, SqlComma> columnName = default, Option<SqlDropBehavior>? dropBehavior = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The nullable bool picks what happens to the keyword. Null keeps the current Column,
            // true puts in the COLUMN keyword, and false empties it. For example, Copy(column:
            // false) on a node holding COLUMN yields one without it, while Copy() with no
            // arguments carries every member over. TrackCopy then links the clone to this node.
            var clone = SparkEmit.Instance.CreateDropColumnDefinition(column.HasValue ? column.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column : (Option<SqlKeyword>)Option.Empty : Column, ifExists ?? IfExists, columnName ?? ColumnName, dropBehavior ?? DropBehavior);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        #endregion Copy overloads
        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child in slot order, then emits a fresh node from the
            // results.
            return SparkEmit.Instance.CreateDropColumnDefinition(ctx.Apply(Column), ctx.Apply(IfExists), ctx.Apply(ColumnName), ctx.Apply(DropBehavior));
        }
        #endregion Replace
        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            CompoundSerializer<SparkDropColumnDefinition>
        {
            /// <summary>
            /// Returns uniqueKey, which identifies this serializer among the exported
            /// ISerializerDelegate parts.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                SparkDropColumnDefinition node,
                SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject. A reordering on
                // one side would hand serialized children to the wrong constructor parameters.
                node.Column.Serialize(ctx);
                node.IfExists.Serialize(ctx);
                SequenceExt.Serialize(node.ColumnName, ctx);
                node.DropBehavior.Serialize(ctx);
            }
            protected override SparkDropColumnDefinition CreateObject(
                SerializerContext ctx)
            {
                // The trailing default selects the filler constructor.
                return new SparkDropColumnDefinition(
                Option<SqlKeyword>.Read(ctx),
                Option<SqlIfNotExists>.Read(ctx),
                Sequence<SqlName, SqlComma>.Read(ctx),
                Option<SqlDropBehavior>.Read(ctx),
                default);
            }
        }
        #endregion Serializer
        #region Services
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public override Zenletia.Common.AST.LanguageServices Services => SparkLanguageServices.Instance;
        /// <summary>
        /// The key constant used by the Serializer. It must not collide with other node
        /// serializers.
        /// </summary>
        const long uniqueKey = 638399707107117550L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<SparkDropColumnDefinition>
        {
            /// <summary>
            /// Three-state value: null means keep the Column of the origin node, and true or false
            /// sets or clears the keyword, as Copy does.
            /// </summary>
            private bool? column;
            private Member<SqlIfNotExists> ifExists;
            private Sequence<SqlName, SqlComma> columnName;
            /// <summary>
            /// Created lazily by ColumnNameBuilder. Once it exists, BuildImpl uses its output in
            /// place of columnName.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> columnNameBuilder;
            private Member<SqlDropBehavior> dropBehavior;

            public Builder(SparkDropColumnDefinition origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Column.HasValue)
                    {
                        // Always true inside this check, so a builder made from a node with COLUMN
                        // holds true, and one made from a node without it holds null.
                        this.column = origin.Column.HasValue;
                    }
                    if (origin.IfExists.HasValue)
                    {
                        this.ifExists.Value = origin.IfExists.Value;
                    }
                    // Taken as-is, with no emptiness check, since ColumnName is not an Option.
                    this.columnName = origin.ColumnName;
                    if (origin.DropBehavior.HasValue)
                    {
                        this.dropBehavior.Value = origin.DropBehavior.Value;
                    }
                }
            }

            public override int TypeId => SparkConstants.DropColumnDefinition;

            public bool? Column
            {
                get => this.column;
                set
                {
                    this.column = value;
                    SetModified();
                }
            }

            public SqlIfNotExists IfExists
            {
                get => this.ifExists.Value;
                set => this.ifExists.SetValue(value, this);
            }

            /// <summary>
            /// Switches the if-exists member to a child builder from the given factory. That
            /// builder's result takes precedence over a plain value at build time.
            /// </summary>
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.ifExists);

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists => this.ifExists.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// the builder's own storage and not a copy.
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot() => CreateMemberProxy(this, static builder => ref builder.ifExists);

            /// <summary>
            /// Seeds the sequence builder from the current columnName on first access.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> ColumnNameBuilder => this.columnNameBuilder ??= CreateSequenceBuilder(this.columnName);

            public Sequence<SqlName, SqlComma> ColumnName
            {
                get => this.columnName;
                set
                {
                    this.columnName = value;
                    SetModified();
                    // Drops any existing sequence builder so BuildImpl uses the newly assigned
                    // sequence, not output left over from the old one.
                    this.columnNameBuilder = null;
                }
            }

            public SqlDropBehavior DropBehavior
            {
                get => this.dropBehavior.Value;
                set => this.dropBehavior.SetValue(value, this);
            }

            /// <summary>
            /// Works like GetIfExistsBuilder, but for the drop-behavior member.
            /// </summary>
            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDropBehavior where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.dropBehavior);

            public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDropBehavior => this.dropBehavior.SetBuilder(builder, this);

            public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot() => CreateMemberProxy(this, static builder => ref builder.dropBehavior);


            protected override SparkDropColumnDefinition BuildImpl()
            {
                // With an origin, building goes through Copy, so unset members fall back to the
                // origin's values and the copy tracker token is passed on. Each member prefers its
                // child builder's output, then its stored value.
                if (this.Origin is not null)
                {
                    return Origin.Copy(this.column, ifExists: this.ifExists.Builder?.Build() ?? this.ifExists.Value, columnNameBuilder?.Build() ?? this.columnName, dropBehavior: this.dropBehavior.Builder?.Build() ?? this.dropBehavior.Value, trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    // Without an origin, the node is emitted from scratch and the builder's
                    // Comments are attached to it.
                    try
                    {
                        return SparkEmit.Instance.DropColumnDefinition(this.column, ifExists: this.ifExists.Builder?.Build() ?? this.ifExists.Value, columnNameBuilder?.Build() ?? this.columnName, dropBehavior: this.dropBehavior.Builder?.Build() ?? this.dropBehavior.Value, comments: Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // Turns an ArgumentNullException raised while building into the builder's
                        // missing-member exception, for example when ColumnName was never set.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion Builder
    }
}
