/*
 * Represents a Spark DESCRIBE TABLE statement as an immutable tree node with six members: the DESC
 * or DESCRIBE keyword, optional TABLE and EXTENDED keywords, a required table name, an optional
 * partition clause and an optional column name. The internal constructors check that the keyword
 * and name are not null, then chain to protected constructors that only store the members.
 * Error-node constructors leave the members unset. GetSlot, Replace and the nested Serializer all
 * visit the members in that same fixed order. Copy, Replace and the Builder never change a node;
 * each produces a new one through SparkEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
    [Category("Statement", true, false)]
    public class SparkDescribeTable : SqlStat, ISparkAst
    {
        /// <summary>
        /// MemberValidation runs inside the conditional of the chained this(...) call, so a null
        /// keyword or name throws before any member is stored. The conditional always yields
        /// descOrDescribeKeyword, because validation either returns true or throws. The trailing 0
        /// only selects the protected overload, which otherwise has the same parameter list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkDescribeTable(SparkDescOrDescribeKeyword descOrDescribeKeyword, Option<SqlKeyword> table, Option<SparkKeyword> extended,
                SqlName name, Option<HvPartitionClause> partitionClause, Option<SqlName> colName)
            : this(MemberValidation(descOrDescribeKeyword, name) ? descOrDescribeKeyword : default, table, extended, name,
                partitionClause, colName, 0)
        {
        }

        /// <summary>
        /// Only the two required members are checked; the Option members cannot be null. If both
        /// are null, the exception names DescOrDescribeKeyword, because that check comes first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SparkDescOrDescribeKeyword descOrDescribeKeyword, SqlName name)
        {
            var paramName =
                descOrDescribeKeyword == null ? "DescOrDescribeKeyword" :
                name == null ? "Name" :
                default(string);
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "SparkDescribeTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without validation. The serializer's CreateObject also reaches this
        /// constructor, so deserialized nodes skip the null checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkDescribeTable(SparkDescOrDescribeKeyword descOrDescribeKeyword, Option<SqlKeyword> table, Option<SparkKeyword> extended,
                SqlName name, Option<HvPartitionClause> partitionClause, Option<SqlName> colName, int __filler)
            : base(0)
        {
            // Reading InitToken ties each construction to the static constructor, which reads
            // SparkLanguageServices.InitToken.
            _ = InitToken;
            DescOrDescribeKeyword = descOrDescribeKeyword;
            Table = table;
            Extended = extended;
            Name = name;
            PartitionClause = partitionClause;
            ColName = colName;
        }

        /// <summary>
        /// Location-aware variant with the same validation. It moves locationInfo to the first
        /// position to reach the protected storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SparkDescribeTable(SparkDescOrDescribeKeyword descOrDescribeKeyword, Option<SqlKeyword> table, Option<SparkKeyword> extended,SqlName name,
                Option<HvPartitionClause> partitionClause, Option<SqlName> colName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(descOrDescribeKeyword, name) ? descOrDescribeKeyword : default, table, extended, name,
                partitionClause, colName)
        {}

        /// <summary>
        /// Passes false to the base where the error constructors pass their isError flag or true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkDescribeTable(ref LocationInfo locationInfo, SparkDescOrDescribeKeyword descOrDescribeKeyword, Option<SqlKeyword> table,
                Option<SparkKeyword> extended, SqlName name, Option<HvPartitionClause> partitionClause, Option<SqlName> colName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            DescOrDescribeKeyword = descOrDescribeKeyword;
            Table = table;
            Extended = extended;
            Name = name;
            PartitionClause = partitionClause;
            ColName = colName;
        }

        /// <summary>
        /// Error nodes keep every member at its default: null for the keyword and names, and empty
        /// for the Options.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkDescribeTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkDescribeTable(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Marks the node as an error at the given location by passing true to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SparkDescribeTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SparkDescribeTable(PlainAtom node) : base(node) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.DescribeTable;

        /// <summary>
        /// Maps indexes 0 to 5 to the members in declaration order. The Option members fill the
        /// slot through their own Fill method, which handles the empty case. Any index outside 0..5
        /// throws, so SlotCount and this switch must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(DescOrDescribeKeyword);
                case 1: return Table.Fill(ref slot);
                case 2: return Extended.Fill(ref slot);
                case 3: return slot.Fill(Name);
                case 4: return PartitionClause.Fill(ref slot);
                case 5: return ColName.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Bounds the indexes callers may pass to GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Guaranteed non-null only on nodes built through the validating internal constructors.
        /// </summary>
        public readonly SparkDescOrDescribeKeyword DescOrDescribeKeyword;

        /// <summary>
        /// Present when the statement spells out TABLE. Copy and the Builder expose it only as a
        /// yes/no flag, so the keyword instance itself is not carried over when the flag is set.
        /// </summary>
        public readonly Option<SqlKeyword> Table;

        public readonly Option<SparkKeyword> Extended;

        /// <summary>
        /// Required table name; the Builder's Name setter also rejects null.
        /// </summary>
        public readonly SqlName Name;

        /// <summary>
        /// Empty when no partition clause follows the name.
        /// </summary>
        public readonly Option<HvPartitionClause> PartitionClause;

        public readonly Option<SqlName> ColName;

        /// <summary>
        /// Node name string exposed as a constant of this type.
        /// </summary>
        public const string NodeName = "DescribeTable";

        /// <summary>
        /// Set only by the static constructor from SparkLanguageServices.InitToken.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        static SparkDescribeTable() { InitToken = SparkLanguageServices.InitToken; }

        /// <summary>A singleton for the factory of this kind of node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SparkDescribeTable, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Backing cache for Factory; null until the first read, then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723765232785;

        /// <summary>Creates a copy of this node with the given members replaced</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SparkDescribeTable Copy(
            SparkDescOrDescribeKeyword descOrDescribeKeyword = null,
            bool? table = null,
            bool? extended = null,
            SqlName name = null,
            System.Nullable<Option<HvPartitionClause>> partitionClause = null,
            System.Nullable<Option<SqlName>> colName = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null or missing arguments keep the current member. For table and extended, true
            // emits the standard keyword and false clears it. For example, Copy(table: false)
            // drops TABLE, while Copy() keeps it. The partition clause and column name take
            // nullable Options, so passing Option.Empty clears them and null keeps them. The
            // keyword and name cannot be cleared here, because null means keep.
            var result = SparkEmit.Instance.CreateDescribeTable(
                 descOrDescribeKeyword ?? DescOrDescribeKeyword,
                 table.HasValue ? (table.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Table : Option.Empty) : Table,
                 extended.HasValue ? (extended.Value ? (Option<SparkKeyword>)(SparkKeyword)Keyword.Extended : Option.Empty) : Extended,
                 name ?? Name,
                 partitionClause.HasValue ? partitionClause.Value : PartitionClause,
                 colName.HasValue ? colName.Value : ColName
                );
            // Records the link between this node and its copy, using the optional token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each member through the replacer context in slot order, then builds the
            // result through the same emitter Copy uses.
            return SparkEmit.Instance.CreateDescribeTable(
                 ctx.Apply(DescOrDescribeKeyword),
                 ctx.Apply(Table),
                 ctx.Apply(Extended),
                 ctx.Apply(Name),
                 ctx.Apply(PartitionClause),
                 ctx.Apply(ColName)
                );
        }

        /// <summary>
        /// Ties the node to the Spark language services singleton.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;


        /// <summary>The factory of this kind of node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<SparkDescribeTable, Builder>
        {
            /// <inheritdoc />
            protected override SparkDescribeTable CreateErrorNode(ref LocationInfo location)
                => new SparkDescribeTable(ref location);

            /// <inheritdoc />
            protected override SparkDescribeTable CreateErrorNode(Sequence<PlainAtom> text)
                => new SparkDescribeTable(text);

            /// <inheritdoc />
            public override Builder CreateBuilder(SparkDescribeTable node)
                => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. The serializer system matches it to this
        /// node type by uniqueKey.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkDescribeTable>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, or members are read into
            /// the wrong slots.
            /// </summary>
            protected override void WriteChildren(SparkDescribeTable node, SerializerContext ctx)
            {
                ctx.Write(node.DescOrDescribeKeyword);
                node.Table.Serialize(ctx);
                node.Extended.Serialize(ctx);
                ctx.Write(node.Name);
                node.PartitionClause.Serialize(ctx);
                node.ColName.Serialize(ctx);
            }

            /// <summary>
            /// Uses the protected, unvalidated constructor, so a stored null keyword or name is not
            /// rejected here.
            /// </summary>
            protected override SparkDescribeTable CreateObject(SerializerContext ctx)
                => new SparkDescribeTable((SparkDescOrDescribeKeyword)ctx.Read(),
                                               Option<SqlKeyword>.Read(ctx),
                                               Option<SparkKeyword>.Read(ctx),
                                               (SqlName)ctx.Read(),
                                               Option<HvPartitionClause>.Read(ctx),
                                               Option<SqlName>.Read(ctx), 0);
        }

        /// <summary>A builder of the SparkDescribeTable node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkDescribeTable>
        {
            /// <summary>Initializes the Builder metaobject with default or origin values for the members</summary>
            public Builder(SparkDescribeTable origin = default) : base(origin)
            {
                // With an origin, the constructor copies the members. Table and extended are set
                // to true only when present and otherwise stay null. Null means keep, and Copy
                // then keeps the origin's empty Option, which gives the same result.
                if (origin != null)
                {
                    descOrDescribeKeyword = origin.DescOrDescribeKeyword;
                    if (origin.Table.HasValue)
                        table = origin.Table.HasValue;
                    if (origin.Extended.HasValue)
                        extended = origin.Extended.HasValue;
                    name.Value = origin.Name;
                    if (origin.PartitionClause.HasValue)
                        partitionClause.Value = origin.PartitionClause.Value;
                    if (origin.ColName.HasValue)
                        colName.Value = origin.ColName.Value;
                }
            }

            /// <inheritdoc />
            public override int TypeId => SparkConstants.DescribeTable;

            /// <summary>Gets or sets the DescOrDescribeKeyword member.</summary>
            public SparkDescOrDescribeKeyword DescOrDescribeKeyword
            {
                get => descOrDescribeKeyword;
                set
                {
                    // The null check applies only without an origin. With an origin, null falls
                    // back to the origin's keyword through Copy's ?? operator.
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException(nameof(value), "DescOrDescribeKeyword value can't be null.");
                    descOrDescribeKeyword = value;
                    SetModified();
                }
            }

            /// <summary>Gets or sets the Table member.</summary>
            public bool? Table { get => table; set { table = value; SetModified(); } }

            /// <summary>Gets or sets the Extended member.</summary>
            public bool? Extended { get => extended; set { extended = value; SetModified(); } }

            /// <summary>Gets or sets the Name member.</summary>
            public SqlName Name { get => name.Value;
                                  // Rejects null even when an origin exists, so the name can be
                                  // replaced but never cleared.
                                  set => name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }

            /// <summary>Gets a SqlName builder for that member, that can be modified afterwards.</summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref name);

            /// <summary>Sets a SqlName builder for that member.</summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => name.SetBuilder(builder, this);

            /// <summary>Gets a <see cref="MemberProxy&lt;SqlName&gt;"/> for that member which, among other things,
            /// can be used to unset that member so the value is the default.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
                => CreateMemberProxy(this, static builder => ref builder.name);

            /// <summary>Gets or sets the PartitionClause member.</summary>
            public HvPartitionClause PartitionClause { get => partitionClause.Value; set => partitionClause.SetValue(value, this); }

            /// <summary>Gets a HvPartitionClause builder for that member, that can be modified afterwards.</summary>
            public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : HvPartitionClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref partitionClause);
            /// <summary>Gets a HvPartitionClause builder for that member, that can be modified afterwards.</summary>
            public HvPartitionClause.Builder GetPartitionClauseBuilder()
                        => GetPartitionClauseBuilder(HvPartitionClause.Factory);

        /// <summary>Sets a HvPartitionClause builder for that member.</summary>
            public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
                => partitionClause.SetBuilder(builder, this);

            /// <summary>Gets a <see cref="MemberProxy&lt;HvPartitionClause&gt;"/> for that member which, among other things,
            /// can be used to unset that member so the value is the default.
            /// </summary>
            public MemberProxy<HvPartitionClause> GetPartitionClauseSlot()
                => CreateMemberProxy(this, static builder => ref builder.partitionClause);

            /// <summary>Gets or sets the ColName member.</summary>
            public SqlName ColName { get => colName.Value; set => colName.SetValue(value, this); }

            /// <summary>Gets a SqlName builder for that member, that can be modified afterwards.</summary>
            public TBuilder GetColNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
                        => GetBuilder(factory, ref colName);

            /// <summary>Sets a SqlName builder for that member.</summary>
            public void SetColNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => colName.SetBuilder(builder, this);

            /// <summary>Gets a <see cref="MemberProxy&lt;SqlName&gt;"/> for that member which, among other things,
            /// can be used to unset that member so the value is the default.
            /// </summary>
            public MemberProxy<SqlName> GetColNameSlot()
                => CreateMemberProxy(this, static builder => ref builder.colName);

            /// <inheritdoc />
            protected override SparkDescribeTable BuildImpl()
            {
                // With an origin, building goes through Copy, so unset builder fields keep the
                // origin's values and the copy is tracked with CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(descOrDescribeKeyword, table, extended, name.GetValue(),
                                       Option.New(partitionClause.GetValue()), Option.New(colName.GetValue()),
                                       CopyTrackerToken);

                // Without an origin, this emitter overload takes the name second, before the TABLE
                // and EXTENDED flags, and also receives the builder's Comments.
                try
                {
                    return SparkEmit.Instance.DescribeTable(
                     descOrDescribeKeyword,
                     name.GetValue(),
                     table,
                     extended,
                     partitionClause.GetValue(),
                     colName.GetValue(),
                     Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A missing required member surfaces as an ArgumentNullException from the
                    // emitter. It is converted here into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// Each Member can hold either a value or a nested builder set through the
            /// Set...Builder methods. The stored value is read with GetValue at build time.
            /// </summary>
            Member<SqlName> name;
            Member<HvPartitionClause> partitionClause;
            Member<SqlName> colName;

            /// <summary>
            /// Plain field, because this keyword has no nested builder support.
            /// </summary>
            SparkDescOrDescribeKeyword descOrDescribeKeyword;

            /// <summary>
            /// Null leaves the choice to the origin or the emitter; true or false states whether
            /// TABLE is present.
            /// </summary>
            bool? table;

            bool? extended;
        }

    }
}
