/*
 * Defines two Spark SQL syntax tree nodes: a USING data-source clause that also serves as a
 * create-table option, and a USING COLUMNS clause holding a parenthesized, comma-separated list of
 * names. Both follow one pattern. Internal constructors reject null members before a protected
 * constructor stores the readonly fields, and error constructors build placeholder nodes from a
 * location or from raw text. Children are exposed by index through GetSlot and SlotCount, rebuilt
 * through SparkEmit by Copy and Replace, and written and read in a fixed order by an exported
 * serializer. A nested Builder holds the editable member and produces a new node, copying its
 * origin when one was given.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// <code>Using DataInfo</code>
    /// </summary>
    [Category("Query", true)]
    [GrammarElement("USING")]
    public class SparkUsing : SparkCompound, ISqlCreateTableOption
    {
        /// <summary>
        /// The keyword token has no builder setter, so Copy and a Builder made from an origin reuse
        /// the origin's token unchanged.
        /// </summary>
        public readonly SqlKeyword Using;
        /// <summary>
        /// Filled at slot 1, and the only member a Builder can change.
        /// </summary>
        public readonly SqlName DataSource;
        /// <summary>The name of the node.</summary>
        public const string NodeName = "Using";
        [ExcludeFromCodeCoverage]
        internal SparkUsing(SqlKeyword @using, SqlName dataSource)
            : this(MemberValidation(@using, dataSource) ? @using : default(SqlKeyword), dataSource, 0){}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlName dataSource)
        {
            // Checks run in member order, so when both are null the exception names the keyword,
            // using NodeName as that name.
            var missingMember = @using == null ? NodeName : dataSource == null ? "DataSource" : default(string);
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "SparkUsing must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores members without checks. The serializer's CreateObject calls this constructor
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkUsing(SqlKeyword @using, SqlName dataSource, int __filler)
            : base(0)
        {
            this.Using = @using;
            this.DataSource = dataSource;
        }

        /// <summary>
        /// Runs the same validation, then records the source position through the location overload
        /// with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkUsing(SqlKeyword @using, SqlName dataSource, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, dataSource) ? @using : default(SqlKeyword), dataSource){}

        [ExcludeFromCodeCoverage]
        protected SparkUsing(ref LocationInfo locationInfo, SqlKeyword @using, SqlName dataSource)
            : base(ref locationInfo, false)
        {
            this.Using = @using;
            this.DataSource = dataSource;
        }

        /// <summary>
        /// Error-flagged constructors leave Using and DataSource null, so code reading the members
        /// of an error node must allow for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkUsing(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw atoms; NodeFactory.CreateErrorNode uses it for text input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkUsing(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passing true to the base always marks a node built from a location alone as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkUsing(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkUsing(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.Using; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order: 0 is the keyword and 1 is the data source. Any
            // other index, negative ones included, throws ArgumentException. The cases must stay
            // in step with SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Using);
                case 1:
                    return slot.Fill(this.DataSource);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        public SparkUsing Copy(SqlName dataSource = default(SqlName), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SparkEmit.Instance.CreateUsing(this.Using, dataSource ?? this.DataSource);
            // Hands the new node and the optional token source to TrackCopy before returning the
            // copy.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every child, the keyword included, goes through the replacer context
            // before a fresh node is emitted.
            return SparkEmit.Instance.CreateUsing(ctx.Apply(this.Using), ctx.Apply(this.DataSource));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SparkUsing, Builder>
        {
            protected override SparkUsing CreateErrorNode(ref LocationInfo location)
            {
                return new SparkUsing(ref location);
            }

            protected override SparkUsing CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkUsing(text);
            }

            public override Builder CreateBuilder(SparkUsing node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkUsing>
        {
            /// <summary>
            /// Returns the constant declared on the node class; the two node types here use
            /// different constants.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SparkUsing node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: keyword first, then
                // data source.
                ctx.Write<SqlKeyword>(node.Using);
                ctx.Write<SqlName>(node.DataSource);
            }

            protected override SparkUsing CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields the keyword and
                // the second yields the name. The 0 picks the constructor that stores without
                // validation.
                return new SparkUsing((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723765329304L;
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkUsing, Builder> Factory
        {
            // The factory is created on first access and cached in the static field, and later
            // calls return that instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkUsing>
        {
            /// <summary>
            /// Holds the data source, either as a value or through a nested builder set with the
            /// methods below.
            /// </summary>
            Member<SqlName> dataSource;
            [ExcludeFromCodeCoverage]
            public Builder(SparkUsing origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the data source is taken from the origin. The keyword stays on Origin
                    // and is reused when BuildImpl calls Copy.
                    this.dataSource.Value = origin.DataSource;
                }
            }

            public override int TypeId
            {
                get { return SparkConstants.Using; }
            }
            [ExcludeFromCodeCoverage]
            public SqlName DataSource
            {
                get
                {
                    return this.dataSource.Value;
                }
                set
                {
                    // Null is rejected here with ArgumentNullException, so the error is raised at
                    // assignment rather than at build time.
                    this.dataSource.SetValue((value) ?? throw new ArgumentNullException("value", "DataSource value can't be null."), this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetDataSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member field by reference to GetBuilder, so the nested builder lives
                // in the same field that BuildImpl reads.
                return this.GetBuilder(factory, ref this.dataSource);
            }
            [ExcludeFromCodeCoverage]
            public void SetDataSourceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.dataSource.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetDataSourceSlot()
            {
                // The lambda returns the field by reference, which lets the proxy read and write
                // this builder's member in place.
                return CreateMemberProxy(this, (builder) => ref builder.dataSource);
            }
            [ExcludeFromCodeCoverage]
            protected override SparkUsing BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's keyword. Without
                // one, SparkEmit creates the whole node from the data source and Comments.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.dataSource.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SparkEmit.Instance.Using(this.dataSource.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException from the emitter is rethrown as the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// <code>USING ( UpdateColumnList )</code>
    /// </summary>
    public class SparkUsingColumns : SparkCompound
    {
        public readonly SqlKeyword Using;
        public readonly SqlKeyword Columns;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Names with comma separators between them, filled as slot 3 through the sequence's own
        /// Fill.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> ColumnNames;
        public readonly SqlPunctuator Rpar;
        /// <summary>The name of the node.</summary>
        public const string NodeName = "UsingColumns";
        /// <summary>
        /// Validates all five members before delegating to the storing constructor chosen by the
        /// trailing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkUsingColumns(SqlKeyword @using, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
            : this(MemberValidation(@using, columns, lpar, columnNames, rpar) ? @using : default(SqlKeyword), columns, lpar, columnNames, rpar, 0){}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
        {
            // Checks run in source order: USING, COLUMNS, "(", names, ")". For example, with lpar
            // and rpar both null, the exception names "Lpar".
            var missingMember = @using == null ? "Using" : columns == null ? "Columns" : lpar == null ? "Lpar" : columnNames == null ? "ColumnNames" : rpar == null ? "Rpar" : default(string);
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "SparkUsingColumns must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores without checks; the serializer's CreateObject reaches this constructor directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkUsingColumns(SqlKeyword @using, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Using = @using;
            this.Columns = columns;
            this.Lpar = lpar;
            this.ColumnNames = columnNames;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SparkUsingColumns(SqlKeyword @using, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, columns, lpar, columnNames, rpar) ? @using : default(SqlKeyword), columns, lpar, columnNames, rpar){}

        /// <summary>
        /// Stores the members and position with isError false, after the internal overload has
        /// validated them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkUsingColumns(ref LocationInfo locationInfo, SqlKeyword @using, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Using = @using;
            this.Columns = columns;
            this.Lpar = lpar;
            this.ColumnNames = columnNames;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error constructors leave all five members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkUsingColumns(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkUsingColumns(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passing true to the base always marks a node built from a location alone as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkUsingColumns(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkUsingColumns(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.UsingColumns; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 USING, 1 COLUMNS, 2 "(", 3 names, 4 ")". Index 3 lets the sequence
            // fill the slot itself instead of calling slot.Fill.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Using);
                case 1:
                    return slot.Fill(this.Columns);
                case 2:
                    return slot.Fill(this.Lpar);
                case 3:
                    return this.ColumnNames.Fill(ref slot);
                case 4:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        public SparkUsingColumns Copy(Sequence<SqlName, SqlComma> columnNames = default(Sequence<SqlName, SqlComma>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SparkEmit.Instance.CreateUsingColumns(this.Using, this.Columns, this.Lpar, columnNames ?? this.ColumnNames, this.Rpar);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The generic Apply overload handles the name sequence; every other child goes through
            // the plain Apply.
            return SparkEmit.Instance.CreateUsingColumns(ctx.Apply(this.Using), ctx.Apply(this.Columns), ctx.Apply(this.Lpar), ctx.Apply<SqlName, SqlComma>(this.ColumnNames), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SparkUsingColumns, Builder>
        {
            protected override SparkUsingColumns CreateErrorNode(ref LocationInfo location)
            {
                return new SparkUsingColumns(ref location);
            }

            protected override SparkUsingColumns CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkUsingColumns(text);
            }

            public override Builder CreateBuilder(SparkUsingColumns node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkUsingColumns>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SparkUsingColumns node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Using);
                ctx.Write<SqlKeyword>(node.Columns);
                ctx.Write<SqlPunctuator>(node.Lpar);
                // The sequence serializes itself between the two punctuators, and CreateObject
                // reads it back with Sequence.Read at the same position.
                node.ColumnNames.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override SparkUsingColumns CreateObject(SerializerContext ctx)
            {
                // Reads follow WriteChildren order, left to right: two keywords, "(", the
                // sequence, then ")".
                return new SparkUsingColumns((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Differs from the SparkUsing constant, so each serializer reports its own Key.
        /// </summary>
        const long uniqueKey = 639276723765332294L;
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkUsingColumns, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkUsingColumns>
        {
            /// <summary>
            /// Holds the sequence as assigned or taken from the origin.
            /// </summary>
            Sequence<SqlName, SqlComma> columnNames;
            /// <summary>
            /// Created only on demand by ColumnNamesBuilder, and cleared whenever ColumnNames is
            /// assigned.
            /// </summary>
            SequenceBuilder<SqlName, SqlComma> columnNamesBuilder;
            [ExcludeFromCodeCoverage]
            public Builder(SparkUsingColumns origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.columnNames = origin.ColumnNames;
                }
            }

            public override int TypeId
            {
                get { return SparkConstants.UsingColumns; }
            }

            public SequenceBuilder<SqlName, SqlComma> ColumnNamesBuilder
            {
                get
                {
                    // On first access the current sequence is wrapped in a builder, and edits made
                    // through it win in BuildImpl until ColumnNames is assigned again.
                    return this.columnNamesBuilder ?? (this.columnNamesBuilder = this.CreateSequenceBuilder(this.columnNames));
                }
            }

            public Sequence<SqlName, SqlComma> ColumnNames
            {
                get
                {
                    return this.columnNames;
                }
                set
                {
                    this.columnNames = value;
                    this.SetModified();
                    // Dropping the builder makes BuildImpl use the newly assigned sequence;
                    // otherwise an earlier builder would take precedence through the ?? there.
                    this.columnNamesBuilder = null;
                }
            }
            [ExcludeFromCodeCoverage]
            protected override SparkUsingColumns BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The sequence builder's result takes precedence over the stored sequence. If
                    // both are null, Copy falls back to the origin's ColumnNames.
                    return this.Origin.Copy(this.columnNamesBuilder?.Build() ?? this.columnNames, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the chosen sequence, possibly null, goes to SparkEmit
                        // along with Comments, and an ArgumentNullException from it is rethrown as
                        // a missing-member exception.
                        return SparkEmit.Instance.UsingColumns(this.columnNamesBuilder?.Build() ?? this.columnNames, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
