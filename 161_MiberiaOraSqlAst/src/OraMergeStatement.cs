/*
 * Represents an Oracle MERGE statement as an immutable syntax-tree node. It extends the generic
 * SQL merge node with two optional clauses: a partition clause after the target and an
 * error-logging clause after the match operations. The internal constructors check the required
 * children before chaining to a protected constructor that stores them, while the serializer's
 * reader skips that check. The eleven children are exposed in one fixed order through GetSlot,
 * written and read in that same order by the nested Serializer, and rebuilt through OraEmit by
 * Replace and Copy. The nested Builder gathers edited members and produces either a copy of an
 * origin node or a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Token = System.Int32;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// OraMergeStatement
    /// </summary>
    /// <example>
    /// MERGE  INTO EMPLOYEE
    /// USING SNAPSHOT ON SNAPSHOT.EMPLOY_ID = EMPLOYEE.EMPLOY_ID
    /// WHEN MATCHED THEN UPDATE SET EMPLOYEE.NAME = SNAPSHOT.NAME
    /// WHEN NOT MATCHED THEN INSERT VALUES (SNAPSHOT.EMPLOY_ID, SNAPSHOT.NAME)
    /// LOG ERRORS INTO err$_employee ('test') REJECT LIMIT UNLIMITED
    ///
    /// MERGE INTO EMPLOYEE PARTITION FOR (SYSDATE)
    /// USING SNAPSHOT ON SNAPSHOT.EMPLOY_ID = EMPLOYEE.EMPLOY_ID
    /// WHEN MATCHED THEN UPDATE SET EMPLOYEE.NAME = SNAPSHOT.NAME
    /// WHEN NOT MATCHED THEN INSERT VALUES (SNAPSHOT.EMPLOY_ID, SNAPSHOT.NAME)
    /// </example>
    [GrammarElement("MERGE")]
    [Category("DML", true, false)]
    public class OraMergeStatement : SqlMergeStatement
    {
        /// <summary>
        /// MERGE Statement Node
        /// </summary>
        public const string NodeName = "MergeStatement";

        /// <summary>
        /// Partition Clause
        /// </summary>
        [After(nameof(Target))]
        public readonly Option<OraPartitionExtensionClause> PartitionClause;

        /// <summary>
        /// Error Logging part
        /// </summary>
        [After(nameof(MergeOperation))]
        public readonly Option<OraErrorLoggingClause> ErrorLogging;

        /// <summary>
        /// Holds the value the static constructor copies from OraLanguageServices.InitToken; every
        /// instance constructor reads it.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Cached factory, created on first access to the Factory property.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        const long uniqueKey = 639276723780215556L;

        static OraMergeStatement()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the constructor initializer, so the
        /// required children are checked before any base constructor executes. It either returns
        /// true, passing merge through, or throws, so the null branch of the conditional is never
        /// taken. The optional children into, partitionClause, asCorrelationName and errorLogging
        /// are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<OraPartitionExtensionClause> partitionClause,
            Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition,
            Sequence<ISqlMergeMatchOperation> mergeOperation, Option<OraErrorLoggingClause> errorLogging)
            : this(MemberValidation(merge, target, @using, mergeUsing, on, searchCondition, mergeOperation) ? merge : null, into,
                  target, partitionClause, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, errorLogging, 0)
        {
        }

        /// <summary>
        /// Finds the first null required child in the listed order and throws ArgumentNullException
        /// naming the matching property. For example, with merge set but both target and on null,
        /// the exception names Target only. Returns true when all seven are present, which lets
        /// callers use it inside an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword merge, SqlMergeTarget target, SqlKeyword @using,
            SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation)
        {
            var paramName =
                merge == null ? nameof(Merge) :
                target == null ? nameof(Target) :
                @using == null ? nameof(Using) :
                mergeUsing == null ? nameof(MergeUsing) :
                on == null ? nameof(On) :
                searchCondition == null ? nameof(SearchCondition) :
                mergeOperation == null ? nameof(MergeOperation) :
                null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, $"{nameof(OraMergeStatement)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storing constructor that does no null checks of its own. The trailing __filler is never
        /// read; it only gives this overload a signature distinct from the validating one above.
        /// The Serializer builds nodes through it, passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<OraPartitionExtensionClause> partitionClause,
            Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition,
            Sequence<ISqlMergeMatchOperation> mergeOperation, Option<OraErrorLoggingClause> errorLogging, Int32 __filler)
            : base(merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, 0)
        {
            // The read of InitToken is discarded; its only effect is to reference the statically
            // initialized field from this construction path.
            _ = InitToken;
            PartitionClause = partitionClause;
            ErrorLogging = errorLogging;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is passed by reference
        /// into the location-aware storing constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<OraPartitionExtensionClause> partitionClause,
            Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition,
            Sequence<ISqlMergeMatchOperation> mergeOperation, Option<OraErrorLoggingClause> errorLogging, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(merge, target, @using, mergeUsing, on, searchCondition, mergeOperation) ? merge : null, into, target,
                  partitionClause, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, errorLogging)
        {
        }

        /// <summary>
        /// Stores the Oracle-specific clauses after the base constructor has stored the shared
        /// merge members together with the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMergeStatement(ref LocationInfo locationInfo, SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<OraPartitionExtensionClause> partitionClause,
            Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition,
            Sequence<ISqlMergeMatchOperation> mergeOperation, Option<OraErrorLoggingClause> errorLogging)
            : base(ref locationInfo, merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation)
        {
            _ = InitToken;
            PartitionClause = partitionClause;
            ErrorLogging = errorLogging;
        }

        /// <summary>
        /// Error-node constructor: only the location and the error flag reach the base, so
        /// PartitionClause and ErrorLogging keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMergeStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw atoms; NodeFactory uses it for error nodes made from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraMergeStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory for location-based error nodes; it always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraMergeStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single atom through the base; the Oracle clauses stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraMergeStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same constant as Builder.TypeId, so a node and its builder report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.MergeStatement;

        /// <summary>
        /// Maps a child index to its value. Indices run 0 to 10 in source order, with the Oracle
        /// clauses at 3 and 10. Optional and sequence members fill the slot through their own Fill,
        /// and required ones through slot.Fill. This order must stay in step with SlotCount, the
        /// Serializer and Replace whenever a child is added or moved. Any index outside 0 to 10
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Merge);
                case 1: return Into.Fill(ref slot);
                case 2: return slot.Fill(Target);
                case 3: return PartitionClause.Fill(ref slot);
                case 4: return AsCorrelationName.Fill(ref slot);
                case 5: return slot.Fill(Using);
                case 6: return slot.Fill(MergeUsing);
                case 7: return slot.Fill(On);
                case 8: return slot.Fill(SearchCondition);
                case 9: return MergeOperation.Fill(ref slot);
                case 10: return ErrorLogging.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Number of indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 11;

        /// <summary>
        /// Created lazily on first read and cached in the static field, without locking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraMergeStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a new node in which each argument left at its default keeps this node's value.
        /// The nullable Option parameters let a caller pass Option.Empty to remove a clause, which
        /// differs from null, meaning keep. The into argument acts as a switch: true inserts the
        /// INTO keyword, false drops it, and null keeps the current one. Merge, Using and On are
        /// always reused; for example, Copy(into: false) yields the same statement without INTO.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraMergeStatement Copy(bool? into = default, SqlMergeTarget target = null, Option<OraPartitionExtensionClause>? partitionClause = default,
            Option<SqlAsCorrelationName>? asCorrelationName = default, SqlMergeUsing mergeUsing = null, SqlExpr searchCondition = null,
            Sequence<ISqlMergeMatchOperation> mergeOperation = null, Option<OraErrorLoggingClause>? errorLogging = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateMergeStatement(
                Merge,
                into.HasValue ? (into.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Into : Option.Empty) : Into,
                target ?? Target,
                partitionClause ?? PartitionClause,
                asCorrelationName ?? AsCorrelationName,
                Using,
                mergeUsing ?? MergeUsing,
                On,
                searchCondition ?? SearchCondition,
                mergeOperation ?? MergeOperation,
                errorLogging ?? ErrorLogging);
            // Records the copy against the tracker token source before returning it; the source is
            // null when the caller passes none.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to every child, keywords included, in slot order, and emits
        /// a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateMergeStatement(
                ctx.Apply<SqlKeyword>(Merge),
                ctx.Apply<SqlKeyword>(Into),
                ctx.Apply<SqlMergeTarget>(Target),
                ctx.Apply<OraPartitionExtensionClause>(PartitionClause),
                ctx.Apply<SqlAsCorrelationName>(AsCorrelationName),
                ctx.Apply<SqlKeyword>(Using),
                ctx.Apply<SqlMergeUsing>(MergeUsing),
                ctx.Apply<SqlKeyword>(On),
                ctx.Apply<SqlExpr>(SearchCondition),
                ctx.Apply<ISqlMergeMatchOperation>(MergeOperation),
                ctx.Apply<OraErrorLoggingClause>(ErrorLogging));

        /// <summary>
        /// Reports Oracle language services for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory; both error-node paths produce
        /// nodes without the Oracle clauses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<OraMergeStatement, Builder>
        {
            protected override OraMergeStatement CreateErrorNode(ref LocationInfo location) => new OraMergeStatement(ref location);

            protected override OraMergeStatement CreateErrorNode(Sequence<PlainAtom> text) => new OraMergeStatement(text);

            /// <summary>
            /// The builder is seeded from the given node, which becomes its origin.
            /// </summary>
            public override Builder CreateBuilder(OraMergeStatement node) => new Builder(node);
        }

        /// <summary>
        /// Serializer For Compound Tree
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraMergeStatement>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in GetSlot order. Required members go through ctx.Write, while
            /// Option and Sequence members serialize themselves so their presence can be read back.
            /// CreateObject reads in exactly this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraMergeStatement node, SerializerContext ctx)

            {
                ctx.Write(node.Merge);
                node.Into.Serialize(ctx);
                ctx.Write(node.Target);
                node.PartitionClause.Serialize(ctx);
                node.AsCorrelationName.Serialize(ctx);
                ctx.Write(node.Using);
                ctx.Write(node.MergeUsing);
                ctx.Write(node.On);
                ctx.Write(node.SearchCondition);
                node.MergeOperation.Serialize(ctx);
                node.ErrorLogging.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds the node through the non-validating storing constructor, casting each read
            /// value to its member type; the final 0 selects that overload.
            /// </summary>
            protected override OraMergeStatement CreateObject(SerializerContext ctx) =>
               new OraMergeStatement(
                   (SqlKeyword)ctx.Read(),
                   Option<SqlKeyword>.Read(ctx),
                   (SqlMergeTarget)ctx.Read(),
                   Option<OraPartitionExtensionClause>.Read(ctx),
                   Option<SqlAsCorrelationName>.Read(ctx),
                   (SqlKeyword)ctx.Read(),
                   (SqlMergeUsing)ctx.Read(),
                   (SqlKeyword)ctx.Read(),
                   (SqlExpr)ctx.Read(),
                   Sequence<ISqlMergeMatchOperation>.Read(ctx),
                   Option<OraErrorLoggingClause>.Read(ctx),
                   0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraMergeStatement>
        {
            /// <summary>
            /// Null means the INTO choice was never set, so a copy keeps the origin's keyword.
            /// </summary>
            bool? into;

            Member<SqlMergeTarget> target;

            Member<OraPartitionExtensionClause> partitionClause;

            Member<SqlAsCorrelationName> asCorrelationName;

            Member<SqlMergeUsing> mergeUsing;

            Member<SqlExpr> searchCondition;

            /// <summary>
            /// Current merge operations. Once mergeOperationBuilder exists, its result is used in
            /// preference to this sequence.
            /// </summary>
            Sequence<ISqlMergeMatchOperation> mergeOperation;
            SequenceBuilder<ISqlMergeMatchOperation> mergeOperationBuilder;
            Member<OraErrorLoggingClause> errorLogging;


            /// <summary>
            /// Seeds the fields from the origin when one is given. Optional clauses are copied only
            /// if present, so an absent clause leaves its member empty. into becomes true when the
            /// origin has INTO and otherwise stays null.
            /// </summary>
            public Builder(OraMergeStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Into.HasValue)
                        into = origin.Into.HasValue;
                    target.Value = origin.Target;
                    if (origin.PartitionClause.HasValue)
                        partitionClause.Value = origin.PartitionClause.Value;
                    if (origin.AsCorrelationName.HasValue)
                        asCorrelationName.Value = origin.AsCorrelationName.Value;
                    mergeUsing.Value = origin.MergeUsing;
                    searchCondition.Value = origin.SearchCondition;
                    mergeOperation = origin.MergeOperation;
                    if (origin.ErrorLogging.HasValue)
                        errorLogging.Value = origin.ErrorLogging.Value;
                }
            }

            /// <summary>
            /// Matches the node's AstType.
            /// </summary>
            public override Token TypeId => OraConstants.MergeStatement;

            /// <summary>
            /// Any assignment, including null, marks the builder as modified.
            /// </summary>
            public bool? Into { get => into; set { into = value; SetModified(); } }

            /// <summary>
            /// Required member, so assigning null throws at once. Target, MergeUsing and
            /// SearchCondition follow this rule, while PartitionClause, AsCorrelationName and
            /// ErrorLogging accept null.
            /// </summary>
            public SqlMergeTarget Target { get => target.Value; set => target.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Target value can't be null."), this); }
            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlMergeTarget where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref target);
            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlMergeTarget => target.SetBuilder(builder, this);
            public MemberProxy<SqlMergeTarget> GetTargetSlot() => CreateMemberProxy(this, static builder => ref builder.target);
            public OraPartitionExtensionClause PartitionClause { get => partitionClause.Value; set => partitionClause.SetValue(value, this); }
            public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPartitionExtensionClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref partitionClause);
            public OraPartitionExtensionClause.Builder GetPartitionClauseBuilder() => GetPartitionClauseBuilder(OraPartitionExtensionClause.Factory);
            public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPartitionExtensionClause => partitionClause.SetBuilder(builder, this);
            public MemberProxy<OraPartitionExtensionClause> GetPartitionClauseSlot() => CreateMemberProxy(this, static builder => ref builder.partitionClause);
            public SqlAsCorrelationName AsCorrelationName { get => asCorrelationName.Value; set => asCorrelationName.SetValue(value, this); }
            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref asCorrelationName);
            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName => asCorrelationName.SetBuilder(builder, this);
            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot() => CreateMemberProxy(this, static builder => ref builder.asCorrelationName);
            public SqlMergeUsing MergeUsing { get => mergeUsing.Value; set => mergeUsing.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MergeUsing value can't be null."), this); }
            public TBuilder GetMergeUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlMergeUsing where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref mergeUsing);
            public void SetMergeUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlMergeUsing => mergeUsing.SetBuilder(builder, this);
            public MemberProxy<SqlMergeUsing> GetMergeUsingSlot() => CreateMemberProxy(this, static builder => ref builder.mergeUsing);
            public SqlExpr SearchCondition { get => searchCondition.Value; set => searchCondition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SearchCondition value can't be null."), this); }
            public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref searchCondition);
            public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => searchCondition.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetSearchConditionSlot() => CreateMemberProxy(this, static builder => ref builder.searchCondition);
            /// <summary>
            /// Created on first access from the current sequence and then cached; once it exists,
            /// BuildImpl uses its result instead of mergeOperation.
            /// </summary>
            public SequenceBuilder<ISqlMergeMatchOperation> MergeOperationBuilder => mergeOperationBuilder ?? (mergeOperationBuilder = CreateSequenceBuilder<ISqlMergeMatchOperation>(mergeOperation));
            /// <summary>
            /// Assigning the sequence discards any existing sequence builder. Later edits then
            /// start from the new value, and a stale builder cannot override it.
            /// </summary>
            public Sequence<ISqlMergeMatchOperation> MergeOperation { get => mergeOperation; set { mergeOperation = value; SetModified(); mergeOperationBuilder = null; } }
            public OraErrorLoggingClause ErrorLogging { get => errorLogging.Value; set => errorLogging.SetValue(value, this); }
            public TBuilder GetErrorLoggingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraErrorLoggingClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref errorLogging);
            public void SetErrorLoggingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraErrorLoggingClause => errorLogging.SetBuilder(builder, this);
            public MemberProxy<OraErrorLoggingClause> GetErrorLoggingSlot() => CreateMemberProxy(this, static builder => ref builder.errorLogging);
            /// <summary>
            /// With an origin, returns a copy in which each member comes from its nested builder if
            /// one exists, and otherwise from its stored value; Merge, Using and On come from the
            /// origin. Without an origin, OraEmit.MergeStatement receives the three required
            /// members positionally and the rest as named arguments, together with the builder's
            /// Comments.
            /// </summary>
            protected override OraMergeStatement BuildImpl()
            {
                // Optional results are wrapped with Option.New, so Copy sees a supplied value for
                // each optional clause rather than a request to keep the origin's clause.
                if (Origin != null) return Origin.Copy(
                                           into: into,
                                           target: target.GetValue(),
                                           partitionClause: Option.New(partitionClause.Builder?.Build() ?? partitionClause.Value),
                                           asCorrelationName: Option.New(asCorrelationName.Builder?.Build() ?? asCorrelationName.Value),
                                           mergeUsing: mergeUsing.GetValue(),
                                           searchCondition: searchCondition.GetValue(),
                                           mergeOperation: mergeOperationBuilder?.Build() ?? mergeOperation,
                                           errorLogging: Option.New(errorLogging.Builder?.Build() ?? errorLogging.Value),
                                           trackerTokenSource: CopyTrackerToken);
                // A missing required member raises ArgumentNullException during construction,
                // which is rethrown as the builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.MergeStatement(
                        target.GetValue(),
                        mergeUsing.GetValue(),
                        searchCondition.GetValue(),
                        into: into,
                        partitionClause: partitionClause.Builder?.Build() ?? partitionClause.Value,
                        asCorrelationName: asCorrelationName.Builder?.Build() ?? asCorrelationName.Value,
                        mergeOperation: mergeOperationBuilder?.Build() ?? mergeOperation,
                        errorLogging: errorLogging.Builder?.Build() ?? errorLogging.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
