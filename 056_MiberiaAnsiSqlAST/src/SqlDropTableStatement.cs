/*
 * Represents a parsed DROP TABLE statement as an immutable syntax node holding the DROP and TABLE
 * keywords, an optional if-exists clause, a comma-separated list of table names and trailing
 * options. Nodes come from validating constructors, from error constructors that only carry a
 * location or raw text, from the serializer, or from the nested Builder. The Builder either copies
 * an origin node through Copy or emits a fresh one through SqlEmit. GetSlot, WriteChildren and
 * CreateObject all walk the five members in the same order, so that order must stay in step across
 * them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("DDL")]
    [GrammarElement("DROP TABLE")]
    public class SqlDropTableStatement : SqlDropStatement, ISqlCodeUnit, ISqlCoverableElement, ISqlWriteTarget
    {
        /// <summary>
        /// Children are readonly and set once by a constructor; changes go through Copy, Replace or
        /// the Builder, each of which produces a new node.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Table;
        /// <summary>
        /// HasIfExists reads only whether this option has a value, so an empty option means the
        /// clause was absent.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfNotExists;
        public readonly Sequence<SqlName, SqlComma> TableNames;
        public readonly Sequence<ISqlDropTableOption> Options;

        public const string NodeName = "DropTableStatement";

        /// <summary>
        /// Filled on first access by the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key so serialized data of this node type can be matched back to
        /// this serializer.
        /// </summary>
        private const long uniqueKey = 639276723486021705L;

        public string CodeUnitCategory => "TABLE";

        public override IEnumerable<ISqlName> GetObjectNames()
        {
            return TableNames;
        }

        public override ElementKind GetElementKind() { return ElementKind.DropTable; }

        public override bool HasIfExists => IfNotExists.HasValue;

        // ISqlCoverableElement

        public CoverageKind? CoverageKind => AST.CoverageKind.DDL_DROP_TABLE;

        public CoverageTraits CoverageTraits => CoverageTraits.WritesTable;

        // ISqlWriteTarget

        public ISqlName GetWriteTarget()
        {
            // Only the first table name counts as the write target: for DROP TABLE a, b this
            // returns a, and an empty name list yields null.
            foreach (var tableName in GetObjectNames())
            {
                return tableName;
            }
            return null;
        }

        /// <summary>
        /// MemberValidation runs before chaining and throws on a null member. Its result is always
        /// true, which lets the check sit inside the constructor argument before forwarding to the
        /// filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropTableStatement(SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Sequence<ISqlDropTableOption> options)
            : this(MemberValidation(drop, table, tableNames, options) ? drop : null, table, ifNotExists, tableNames, options, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword table, Sequence<SqlName, SqlComma> tableNames, Sequence<ISqlDropTableOption> options)
        {
            // Checks in member order, so only the first null is reported: with table and options
            // both null the exception names Table. IfNotExists is an Option struct and cannot be
            // null, so it is not checked.
            var missingMember = drop is null ? nameof(Drop) : table is null ? nameof(Table) : tableNames is null ? nameof(TableNames) : options is null ? nameof(Options) : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlDropTableStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only gives this unvalidated constructor a distinct signature; the
        /// serializer uses it to rebuild nodes without running MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropTableStatement(SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Sequence<ISqlDropTableOption> options, int __filler)
            : base(0)
        {
            Drop = drop;
            Table = table;
            IfNotExists = ifNotExists;
            TableNames = tableNames;
            Options = options;
        }



        [ExcludeFromCodeCoverage]
        internal SqlDropTableStatement(SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Sequence<ISqlDropTableOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, table, tableNames, options) ? drop : null, table, ifNotExists, tableNames, options)
        {}

        /// <summary>
        /// The false passed to the base marks a regular node with members, as opposed to the error
        /// constructors below that pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropTableStatement(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Sequence<ISqlDropTableOption> options)
            : base(ref locationInfo, false)
        {
            Drop = drop;
            Table = table;
            IfNotExists = ifNotExists;
            TableNames = tableNames;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropTableStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlDropTableStatement(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// Error node with a location and no members, returned by NodeFactory.CreateErrorNode; its
        /// reference members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropTableStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlDropTableStatement(PlainAtom node)
            : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DropTableStatement;

        /// <summary>
        /// Index map for generic traversal: 0 Drop, 1 Table, 2 IfNotExists, 3 TableNames, 4
        /// Options. The option and sequences fill the slot themselves, and any index outside 0 to 4
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Table);
                case 2: return IfNotExists.Fill(ref slot);
                case 3: return TableNames.Fill(ref slot);
                case 4: return Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropTableStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The nullable ifNotExists separates keeping the current clause (null) from setting an
        /// explicit option, so passing an empty option clears it. Null sequences keep the current
        /// ones, and both keywords are always reused. The new node is then registered with the
        /// tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropTableStatement Copy(Option<SqlIfNotExists>? ifNotExists = null, Sequence<SqlName, SqlComma> tableNames = null, Sequence<ISqlDropTableOption> options = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateDropTableStatement(Drop, Table, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists, tableNames ?? TableNames, options ?? Options);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, keeping member
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDropTableStatement(ctx.Apply(Drop), ctx.Apply(Table), ctx.Apply(IfNotExists), ctx.Apply(TableNames), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropTableStatement, Builder>
        {
            protected override SqlDropTableStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropTableStatement(ref location);
            }

            protected override SqlDropTableStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropTableStatement(text);
            }

            public override Builder CreateBuilder(SqlDropTableStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDropTableStatement>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes members in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlDropTableStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Table);
                node.IfNotExists.Serialize(ctx);
                node.TableNames.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            protected override SqlDropTableStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two keyword reads and three typed
                // reads consume the stream in the written order. The filler constructor skips null
                // validation.
                return new SqlDropTableStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Sequence<ISqlDropTableOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable editor: with an origin it starts from that node's members, otherwise it starts
        /// empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDropTableStatement>
        {
            /// <summary>
            /// Holds either a value or a nested builder for the clause; it stays unset when the
            /// origin has no clause.
            /// </summary>
            private BaseBuilder.Member<SqlIfNotExists> ifNotExists;
            private Sequence<SqlName, SqlComma> tableNames;
            private SequenceBuilder<SqlName, SqlComma> tableNamesBuilder;
            private Sequence<ISqlDropTableOption> options;
            private SequenceBuilder<ISqlDropTableOption> optionsBuilder;

            public Builder(SqlDropTableStatement origin = null) : base(origin)
            {
                if ((object)origin != null)
                {
                    if (origin.IfNotExists.HasValue)
                    {
                        this.ifNotExists.Value = origin.IfNotExists.Value;
                    }
                    this.tableNames = origin.TableNames;
                    this.options = origin.Options;
                }
            }

            public override int TypeId => SqlConstants.DropTableStatement;

            public SqlIfNotExists IfNotExists
            {
                get { return ifNotExists.Value; }
                set { this.ifNotExists.SetValue(value, this); }
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifNotExists);
            }

            /// <summary>
            /// Created on first use from the current sequence. Setting TableNames discards it, so a
            /// stale builder cannot override the new value.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> TableNamesBuilder => tableNamesBuilder ?? (tableNamesBuilder = CreateSequenceBuilder(tableNames));

            public Sequence<SqlName, SqlComma> TableNames
            {
                get => tableNames;
                set
                { this.tableNames = value; SetModified(); tableNamesBuilder = null; }
            }

            public SequenceBuilder<ISqlDropTableOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<ISqlDropTableOption> Options
            {
                get => options;
                set
                { this.options = value; SetModified(); optionsBuilder = null; }
            }

            /// <summary>
            /// A pending sequence builder wins over the stored sequence, and a nested clause
            /// builder wins over its stored value.
            /// </summary>
            protected override SqlDropTableStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value), tableNamesBuilder?.Build() ?? tableNames, optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the clause, names, options and comments are passed.
                    // Any ArgumentNullException from SqlEmit is rethrown as this builder's
                    // missing-member exception.
                    return SqlEmit.Instance.DropTableStatement(ifNotExists.Builder?.Build() ?? ifNotExists.Value, tableNamesBuilder?.Build() ?? tableNames, optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
