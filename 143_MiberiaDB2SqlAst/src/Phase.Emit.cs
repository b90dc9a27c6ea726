/*
 * Builds the DB2 table-option syntax nodes, such as partitioning, organisation, logging,
 * distribution and sequence-key clauses, for code that assembles DB2 SQL trees by hand. Each
 * clause has a public factory with convenient arguments and an internal Create method that only
 * calls the node constructor. The public factory creates the fixed keyword and punctuator tokens
 * itself. DB2-only words come from Instance.Keyword with a Db2Ast.Keyword value, and ANSI words
 * and punctuation come from SqlEmit.Instance. One Comments value is handed to every token made in
 * a single call. Optional flags and children end up as Option values that are either a token or
 * Empty.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    using static Zenletia.Common.AST.Option;
    using SqlAst = Miberia.AnsiSql.AST;
    using Db2Ast = Miberia.DB2.Sql.Ast;
    public sealed partial class Db2Emit
    {
                /// <summary>
                /// Pass-through factory: the keyword is stored unchanged, with no tokens added and
                /// no comments argument.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2DistributionClauseKeyword DistributionClauseKeyword(Db2ReplicationRandomKeyword keyword) 
            => CreateDistributionClauseKeyword(keyword);
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2DistributionClauseKeyword CreateDistributionClauseKeyword(Db2ReplicationRandomKeyword keyword) 
            => new Db2DistributionClauseKeyword(keyword);

                /// <summary>
                /// ENDING is always emitted. AT depends on the at flag, and a null flag falls back
                /// to endingAtAtDefaultValue. For example, EndingAt(at: false) yields ENDING with
                /// AT set to Empty, while EndingAt(at: true) yields ENDING AT. Both tokens receive
                /// the same comments.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2EndingAt EndingAt(
                    bool? at = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateEndingAt(
                    eNDING: Instance.Keyword(Db2Ast.Keyword.ENDING, comments),
                    at: (at ?? endingAtAtDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.At, comments): Empty);
                /// <summary>
                /// Takes already-built tokens and does no defaulting, so internal callers must
                /// supply the Option for AT themselves.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2EndingAt CreateEndingAt(
                    Db2Keyword eNDING,
                    global::Zenletia.Common.AST.Option<SqlKeyword> at) 
            => new Db2EndingAt(eNDING, at);

                /// <summary>
                /// LOGGED is the only word that is always present. NOT and INITIALLY are each
                /// chosen by a bool? flag that falls back to its own default-value field when null.
                /// For example, NotLoggedInitially(not: true, initially: false) gives NOT LOGGED
                /// with INITIALLY set to Empty. The onRollback clause is wrapped by New into the
                /// Option the node stores.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2NotLoggedInitially NotLoggedInitially(
                    bool? not = default,
                    bool? initially = default,
                    Db2OnRollback onRollback = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateNotLoggedInitially(
                    not: (not ?? notLoggedInitiallyNotDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Not, comments): Empty,
                    lOGGED: Instance.Keyword(Db2Ast.Keyword.LOGGED, comments),
                    initially: (initially ?? notLoggedInitiallyInitiallyDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Initially, comments): Empty,
                    onRollback: New(onRollback));
                /// <summary>
                /// Argument order matches the node constructor: NOT, LOGGED, INITIALLY, then the
                /// optional rollback clause.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2NotLoggedInitially CreateNotLoggedInitially(
                    global::Zenletia.Common.AST.Option<SqlKeyword> not,
                    Db2Keyword lOGGED,
                    global::Zenletia.Common.AST.Option<SqlKeyword> initially,
                    global::Zenletia.Common.AST.Option<Db2OnRollback> onRollback) 
            => new Db2NotLoggedInitially(not, lOGGED, initially, onRollback);

                /// <summary>
                /// The caller supplies only the DELETE/PRESERVE choice. ON, ROLLBACK and ROWS are
                /// always created around it, in the order ON ROLLBACK &lt;choice&gt; ROWS. All
                /// three keywords share the given comments.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2OnRollback OnRollback(
                    SqlDeletePreserveKeyword deletePreserve,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateOnRollback(
                    on: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.On, comments),
                    rollback: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Rollback, comments),
                    deletePreserve: deletePreserve,
                    rows: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Rows, comments));
                /// <summary>
                /// Every part is required here; unlike most Create methods in this class, none of
                /// them is an Option.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2OnRollback CreateOnRollback(
                    SqlKeyword on,
                    SqlKeyword rollback,
                    SqlDeletePreserveKeyword deletePreserve,
                    SqlKeyword rows) 
            => new Db2OnRollback(on, rollback, deletePreserve, rows);

                /// <summary>
                /// ORGANIZE comes from the DB2 keyword set and BY from the ANSI set, so the two
                /// tokens are built by different emitters. The value that follows them comes from
                /// the caller unchanged.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2OrganizeBy OrganizeBy(
                    Db2OrganizeByValue value,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateOrganizeBy(
                    oRGANIZE: Instance.Keyword(Db2Ast.Keyword.ORGANIZE, comments),
                    by: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.By, comments),
                    value: value);
                /// <summary>
                /// Stores ORGANIZE, BY and the value in that order.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2OrganizeBy CreateOrganizeBy(
                    Db2Keyword oRGANIZE,
                    SqlKeyword by,
                    Db2OrganizeByValue value) 
            => new Db2OrganizeBy(oRGANIZE, by, value);

                /// <summary>
                /// ROW and USING are optional words chosen by flags. A null flag reads
                /// organizeByDimensionsClauseRowDefaultValue or
                /// organizeByDimensionsClauseUsingDefaultValue. If dimensionsClause is null, a
                /// fresh one is built by calling Instance.DimensionsClause() with no arguments, so
                /// the node never receives a null dimensions clause from this path.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2OrganizeByDimensionsClause OrganizeByDimensionsClause(
                    bool? row = default,
                    bool? @using = default,
                    Db2DimensionsClause dimensionsClause = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateOrganizeByDimensionsClause(
                    row: (row ?? organizeByDimensionsClauseRowDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Row, comments): Empty,
                    @using: (@using ?? organizeByDimensionsClauseUsingDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Using, comments): Empty,
                    dimensionsClause: dimensionsClause ?? Instance.DimensionsClause());
                /// <summary>
                /// The dimensions clause is required here, so the null fallback exists only in the
                /// public factory.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2OrganizeByDimensionsClause CreateOrganizeByDimensionsClause(
                    global::Zenletia.Common.AST.Option<SqlKeyword> row,
                    global::Zenletia.Common.AST.Option<SqlKeyword> @using,
                    Db2DimensionsClause dimensionsClause) 
            => new Db2OrganizeByDimensionsClause(row, @using, dimensionsClause);

                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2OrganizeByInsertTime OrganizeByInsertTime(
                    bool? row = default,
                    bool? @using = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateOrganizeByInsertTime(
                    row: (row ?? organizeByInsertTimeRowDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Row, comments): Empty,
                    @using: (@using ?? organizeByInsertTimeUsingDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Using, comments): Empty,
                    insert: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Insert, comments),
                    time: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Time, comments));
                /// <summary>
                /// Stores the two optional words first and the two fixed keywords last.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2OrganizeByInsertTime CreateOrganizeByInsertTime(
                    global::Zenletia.Common.AST.Option<SqlKeyword> row,
                    global::Zenletia.Common.AST.Option<SqlKeyword> @using,
                    SqlKeyword insert,
                    SqlKeyword time) 
            => new Db2OrganizeByInsertTime(row, @using, insert, time);

                /// <summary>
                /// The sequence key spec is the only required argument, so it comes first in the
                /// signature, as C# requires optional parameters to follow required ones. The named
                /// arguments then put it last, after the fixed words KEY and SEQUENCE.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2OrganizeByKeySequence OrganizeByKeySequence(
                    Db2SequenceKeySpec sequenceKeySpec,
                    bool? row = default,
                    bool? @using = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateOrganizeByKeySequence(
                    row: (row ?? organizeByKeySequenceRowDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Row, comments): Empty,
                    @using: (@using ?? organizeByKeySequenceUsingDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Using, comments): Empty,
                    key: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Key, comments),
                    sequence_: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Sequence_, comments),
                    sequenceKeySpec: sequenceKeySpec);
                /// <summary>
                /// Argument order is ROW, USING, KEY, SEQUENCE and then the key spec, which differs
                /// from the public factory's parameter order.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2OrganizeByKeySequence CreateOrganizeByKeySequence(
                    global::Zenletia.Common.AST.Option<SqlKeyword> row,
                    global::Zenletia.Common.AST.Option<SqlKeyword> @using,
                    SqlKeyword key,
                    SqlKeyword sequence_,
                    Db2SequenceKeySpec sequenceKeySpec) 
            => new Db2OrganizeByKeySequence(row, @using, key, sequence_, sequenceKeySpec);

                /// <summary>
                /// Pass-through factory that wraps the row/column keyword without adding tokens.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2OrganizeByRowColumn OrganizeByRowColumn(Db2RowColumnKeyword keyword) 
            => CreateOrganizeByRowColumn(keyword);
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2OrganizeByRowColumn CreateOrganizeByRowColumn(Db2RowColumnKeyword keyword) 
            => new Db2OrganizeByRowColumn(keyword);

                /// <summary>
                /// The partition keyword is supplied by the caller, and BY SIZE is always added
                /// after it. EVERY appears only when the resolved every flag is true, with
                /// partitionBySizeEveryDefaultValue used when the flag is null. The integer
                /// constant is wrapped by New. The EVERY token and the constant are set separately,
                /// so either can be present without the other.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PartitionBySize PartitionBySize(
                    Db2PartitionKeyword partition,
                    bool? every = default,
                    SqlLiteralExpr integerConstant = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreatePartitionBySize(
                    partition: partition,
                    by: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.By, comments),
                    size: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Size, comments),
                    every: (every ?? partitionBySizeEveryDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Every, comments): Empty,
                    integerConstant: New(integerConstant));
                /// <summary>
                /// Expects BY and SIZE as plain keywords but EVERY and the constant as Option
                /// values.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PartitionBySize CreatePartitionBySize(
                    Db2PartitionKeyword partition,
                    SqlKeyword by,
                    SqlKeyword size,
                    global::Zenletia.Common.AST.Option<SqlKeyword> every,
                    global::Zenletia.Common.AST.Option<SqlLiteralExpr> integerConstant) 
            => new Db2PartitionBySize(partition, by, size, every, integerConstant);

                /// <summary>
                /// The boundary spec is required and placed first in the signature. The partition
                /// keyword, the partition name and the partition properties are each wrapped by
                /// New. No comments argument exists, because this factory creates no tokens of its
                /// own.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PartitionElement PartitionElement(
                    Db2BoundarySpec boundarySpec,
                    Db2PartitionKeyword partition = default,
                    SqlExpr partitionName = default,
                    Db2PartitionProperty partitionProperties = default)
            => CreatePartitionElement(
                    partition: New(partition),
                    partitionName: New(partitionName),
                    boundarySpec: boundarySpec,
                    partitionProperties: New(partitionProperties));
                /// <summary>
                /// The boundary spec sits between the optional name and the optional properties,
                /// following the constructor's field order.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PartitionElement CreatePartitionElement(
                    global::Zenletia.Common.AST.Option<Db2PartitionKeyword> partition,
                    global::Zenletia.Common.AST.Option<SqlExpr> partitionName,
                    Db2BoundarySpec boundarySpec,
                    global::Zenletia.Common.AST.Option<Db2PartitionProperty> partitionProperties) 
            => new Db2PartitionElement(partition, partitionName, boundarySpec, partitionProperties);

                /// <summary>
                /// HASH and SPACE are always created. The integer literal is passed through
                /// unchanged and is not checked to be an integer here.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PartitionHashSpace PartitionHashSpace(
                    SqlLiteralExpr integer,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreatePartitionHashSpace(
                    hash: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Hash, comments),
                    space: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Space, comments),
                    integer: integer);
                /// <summary>
                /// Stores HASH, SPACE and the literal in that order.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PartitionHashSpace CreatePartitionHashSpace(
                    SqlKeyword hash,
                    SqlKeyword space,
                    SqlLiteralExpr integer) 
            => new Db2PartitionHashSpace(hash, space, integer);

                /// <summary>
                /// BY always follows the caller's partition keyword. RANGE depends on the range
                /// flag, with partitioningClauseRangeDefaultValue used when null. A null
                /// rangePartitionSpec is replaced by Instance.RangePartitionSpec() called with no
                /// arguments, which builds both parenthesised lists empty.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PartitioningClause PartitioningClause(
                    Db2PartitionKeyword partition,
                    bool? range = default,
                    Db2RangePartitionSpec rangePartitionSpec = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreatePartitioningClause(
                    partition: partition,
                    by: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.By, comments),
                    range: (range ?? partitioningClauseRangeDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Range, comments): Empty,
                    rangePartitionSpec: rangePartitionSpec ?? Instance.RangePartitionSpec());
                /// <summary>
                /// The range spec must be non-null here, because the fallback lives only in the
                /// public factory.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PartitioningClause CreatePartitioningClause(
                    Db2PartitionKeyword partition,
                    SqlKeyword by,
                    global::Zenletia.Common.AST.Option<SqlKeyword> range,
                    Db2RangePartitionSpec rangePartitionSpec) 
            => new Db2PartitioningClause(partition, by, range, rangePartitionSpec);

                /// <summary>
                /// PARTITIONING comes from the DB2 keyword set and KEY from the ANSI set, and both
                /// carry the same comments.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PartitioningKey PartitioningKey(global::Zenletia.Common.AST.Comments comments = default) 
            => CreatePartitioningKey(Instance.Keyword(Db2Ast.Keyword.PARTITIONING, comments),
                    /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Key, comments));
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PartitioningKey CreatePartitioningKey(Db2Keyword pARTITIONING, SqlKeyword key) 
            => new Db2PartitioningKey(pARTITIONING, key);

                /// <summary>
                /// EVERY is always emitted. The parentheses are independent flags with their own
                /// defaults, so one can be emitted without the other. The duration label has no
                /// default field: it is built through Instance.DurationLabel only when a value is
                /// given, and is Empty otherwise. For example, passing lpar: true, a label and
                /// rpar: true yields EVERY ( constant label ), while omitting the label leaves just
                /// EVERY ( constant ).
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PartitionRangeWidth PartitionRangeWidth(
                    SqlLiteralExpr constant,
                    bool? lpar = default,
                    DurationLabel? durationLabel = default,
                    bool? rpar = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreatePartitionRangeWidth(
                    every: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Every, comments),
                    lpar: (lpar ?? partitionRangeWidthLparDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Lpar, comments): Empty,
                    constant: constant,
                    durationLabel: (durationLabel.HasValue) ? New(Instance.DurationLabel(durationLabel.Value, comments)) : Empty,
                    rpar: (rpar ?? partitionRangeWidthRparDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Rpar, comments): Empty);
                /// <summary>
                /// The constant is required, and the parentheses and the duration label are
                /// Options.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PartitionRangeWidth CreatePartitionRangeWidth(
                    SqlKeyword every,
                    global::Zenletia.Common.AST.Option<SqlPunctuator> lpar,
                    SqlLiteralExpr constant,
                    global::Zenletia.Common.AST.Option<Db2DurationLabel> durationLabel,
                    global::Zenletia.Common.AST.Option<SqlPunctuator> rpar) 
            => new Db2PartitionRangeWidth(every, lpar, constant, durationLabel, rpar);

                /// <summary>
                /// A null tablespace sequence becomes Sequence.Empty before the Create method is
                /// called.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2PartitionTablespace PartitionTablespace(Zenletia.Common.AST.Sequence<Db2TablespaceClause> tablespace = default)
            => CreatePartitionTablespace(tablespace: tablespace ?? Zenletia.Common.AST.Sequence<Db2TablespaceClause>.Empty);
                /// <summary>
                /// An empty sequence goes through the constructor overload that takes an explicit,
                /// default-initialised LocationInfo by reference. A non-empty one uses the
                /// single-argument constructor. Internal callers that skip the public factory must
                /// therefore not pass null, because IsEmpty is read directly.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2PartitionTablespace CreatePartitionTablespace(Zenletia.Common.AST.Sequence<Db2TablespaceClause> tablespace) 
        { if (tablespace.IsEmpty) { var x = new global::Zenletia.Common.AST.LocationInfo(); return new Db2PartitionTablespace(tablespace, ref x); } return new Db2PartitionTablespace(tablespace); }

                /// <summary>
                /// PCTFREE is a DB2 keyword, and the literal after it is stored unchanged, with no
                /// range check on the percentage.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2Pctfree Pctfree(
                    SqlLiteralExpr value,
                    global::Zenletia.Common.AST.Comments comments = default) 
            => CreatePctfree(Instance.Keyword(Db2Ast.Keyword.PCTFREE, comments), value);
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2Pctfree CreatePctfree(Db2Keyword pCTFREE, SqlLiteralExpr value) 
            => new Db2Pctfree(pCTFREE, value);

                /// <summary>
                /// Builds two separate parenthesised lists, lpar/rpar around the partition
                /// expressions and lpar2/rpar2 around the partition elements. All four punctuators
                /// are always created, even when a list is empty. A null list becomes the matching
                /// Sequence.Empty. This is also the path used when the other factories fall back to
                /// a default range spec.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2RangePartitionSpec RangePartitionSpec(
                    Zenletia.Common.AST.Sequence<SqlOrderDirection, SqlComma> partitionExpression = default,
                    Zenletia.Common.AST.Sequence<Db2PartitionElement, SqlComma> partitionElement = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateRangePartitionSpec(
                    lpar: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Lpar, comments),
                    partitionExpression: partitionExpression ?? Zenletia.Common.AST.Sequence<SqlOrderDirection, SqlComma>.Empty,
                    rpar: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Rpar, comments),
                    lpar2: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Lpar, comments),
                    partitionElement: partitionElement ?? Zenletia.Common.AST.Sequence<Db2PartitionElement, SqlComma>.Empty,
                    rpar2: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Rpar, comments));
                /// <summary>
                /// The six parts follow source order: open, expressions, close, open, elements,
                /// close.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2RangePartitionSpec CreateRangePartitionSpec(
                    SqlPunctuator lpar,
                    Zenletia.Common.AST.Sequence<SqlOrderDirection, SqlComma> partitionExpression,
                    SqlPunctuator rpar,
                    SqlPunctuator lpar2,
                    Zenletia.Common.AST.Sequence<Db2PartitionElement, SqlComma> partitionElement,
                    SqlPunctuator rpar2) 
            => new Db2RangePartitionSpec(lpar, partitionExpression, rpar, lpar2, partitionElement, rpar2);

                /// <summary>
                /// The only token is the DB2 keyword REPLICATED.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2Replicated Replicated(global::Zenletia.Common.AST.Comments comments = default) 
            => CreateReplicated(Instance.Keyword(Db2Ast.Keyword.REPLICATED, comments));
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2Replicated CreateReplicated(Db2Keyword rEPLICATED) 
            => new Db2Replicated(rEPLICATED);

                /// <summary>
                /// SECURITY and POLICY are ANSI keywords created here. The policy name is the
                /// caller's value, passed through unchanged.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2SecurityPolicy SecurityPolicy(
                    SqlName policyName,
                    global::Zenletia.Common.AST.Comments comments = default) 
            => CreateSecurityPolicy(
                    security: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Security, comments),
                    policy: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Policy, comments),
                    policyName: policyName);
                /// <summary>
                /// Stores SECURITY, POLICY and the name in that order.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2SecurityPolicy CreateSecurityPolicy(
                    SqlKeyword security,
                    SqlKeyword policy,
                    SqlName policyName) 
            => new Db2SecurityPolicy(security, policy, policyName);

                /// <summary>
                /// Pairs one sequence-generator option with an optional trailing comma. The comma
                /// is added when the flag, or sequenceGeneratorElementCommaDefaultValue if the flag
                /// is null, is true. The comma is a Punctuator from SqlEmit, not a keyword.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2SequenceGeneratorElement SequenceGeneratorElement(
                    ISqlCommonSequenceGeneratorOption sequenceGeneratorOption,
                    bool? comma = default,
                    global::Zenletia.Common.AST.Comments comments = default) 
            => CreateSequenceGeneratorElement(
                    sequenceGeneratorOption: sequenceGeneratorOption,
                    comma: (comma ?? sequenceGeneratorElementCommaDefaultValue) ? /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Comma, comments): Empty);
                /// <summary>
                /// The option is required, and the comma is an Option punctuator.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2SequenceGeneratorElement CreateSequenceGeneratorElement(
                    ISqlCommonSequenceGeneratorOption sequenceGeneratorOption,
                    global::Zenletia.Common.AST.Option<SqlPunctuator> comma) 
            => new Db2SequenceGeneratorElement(sequenceGeneratorOption, comma);

                /// <summary>
                /// The sequence key spec lays out ( elements ) ALLOW|DISALLOW OVERFLOW [PCTFREE n].
                /// The parentheses and OVERFLOW are always created. A null elements list becomes an
                /// empty sequence, and pctfree is wrapped by New as the optional tail.
                /// allowDisallow is the only required argument, so it leads the signature.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2SequenceKeySpec SequenceKeySpec(
                    Db2AllowDisallowKeyword allowDisallow,
                    Zenletia.Common.AST.Sequence<Db2SequenceKeySpecElement, SqlComma> elements = default,
                    Db2Pctfree pctfree = default,
                    global::Zenletia.Common.AST.Comments comments = default)
            => CreateSequenceKeySpec(
                    lpar: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Lpar, comments),
                    elements: elements ?? Zenletia.Common.AST.Sequence<Db2SequenceKeySpecElement, SqlComma>.Empty,
                    rpar: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Rpar, comments),
                    allowDisallow: allowDisallow,
                    overflow: /*ReferenceSyntax*/Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(SqlAst.Keyword.Overflow, comments),
                    pctfree: New(pctfree));
                /// <summary>
                /// Argument order follows the emitted text rather than the public factory's
                /// parameter order.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2SequenceKeySpec CreateSequenceKeySpec(
                    SqlPunctuator lpar,
                    Zenletia.Common.AST.Sequence<Db2SequenceKeySpecElement, SqlComma> elements,
                    SqlPunctuator rpar,
                    Db2AllowDisallowKeyword allowDisallow,
                    SqlKeyword overflow,
                    global::Zenletia.Common.AST.Option<Db2Pctfree> pctfree) 
            => new Db2SequenceKeySpec(lpar, elements, rpar, allowDisallow, overflow, pctfree);

                /// <summary>
                /// sequenceEnding and constant2 are required, so they precede the optional starting
                /// clause and its constant in the signature. The named arguments restore the order:
                /// column, starting, constant, ending, constant2. A null starting clause is
                /// replaced by Instance.StartingClause() called with no arguments, while the first
                /// constant is wrapped by New.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2SequenceKeySpecElement SequenceKeySpecElement(
                    SqlName columnName,
                    Db2EndingClause sequenceEnding,
                    SqlLiteralExpr constant2,
                    Db2StartingClause sequenceStarting = default,
                    SqlLiteralExpr constant = default)
            => CreateSequenceKeySpecElement(
                    columnName: columnName,
                    sequenceStarting: sequenceStarting ?? Instance.StartingClause(),
                    constant: New(constant),
                    sequenceEnding: sequenceEnding,
                    constant2: constant2);
    }
}
