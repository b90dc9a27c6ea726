/*
 * Builds syntax-tree nodes for T12Data SQL statements and clauses, from SHOW STATISTICS through
 * temporal DML, time options and time-zone expressions. Each node has a public factory method
 * paired with an internal Create method. The public method takes required nodes first, wraps
 * optional nodes with Option.New and turns each nullable bool flag, resolved against a per-node
 * default field, into a keyword or an empty Option. It also emits fixed keywords and operators
 * from the ANSI SqlEmit.Instance or this dialect's Instance, passing the caller's comments to
 * each. The Create method takes every part in the constructor's order and builds the node, and
 * three of them route a node with no parts present to a constructor overload that takes an empty
 * location.
 */
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Constructor for TdShowStatistics
        /// </summary>
        /// <param name="inXmlOption">Implementation of node TdShowStatistics's property InXmlOption</param>
        /// <param name="summary">Implementation of node TdShowStatistics's property Summary</param>
        /// <param name="current">Implementation of node TdShowStatistics's property Current</param>
        /// <param name="valuesSequence">Implementation of node TdShowStatistics's property ValuesSequence</param>
        /// <param name="indexAll">Implementation of node TdShowStatistics's property IndexAll</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdShowStatistics ShowStatistics(Miberia.T12Data.Sql.Ast.TdStatisticsStat statistics, Miberia.T12Data.Sql.Ast.TdTemporary collectOnTemporary, Miberia.T12Data.Sql.Ast.TdInXmlOption inXmlOption = default(Miberia.T12Data.Sql.Ast.TdInXmlOption), bool? summary = default(bool?), bool? current = default(bool?), Miberia.T12Data.Sql.Ast.TdValuesSequence valuesSequence = default(Miberia.T12Data.Sql.Ast.TdValuesSequence), Miberia.T12Data.Sql.Ast.TdCollectExpr indexAll = default(Miberia.T12Data.Sql.Ast.TdCollectExpr), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Every token the node needs is made here rather than by the caller: SHOW, CURRENT and
            // ON come from the ANSI emitter and SUMMARY from this dialect's keywords, and all of
            // them get the same comments object. A null summary falls back to
            // showStatisticsSummaryDefaultValue, so summary: true yields a SUMMARY keyword and
            // summary: false yields Option<TdKeyword>.Empty. current works the same way against
            // showStatisticsCurrentDefaultValue. statistics and collectOnTemporary lead the
            // signature because C# requires required parameters before optional ones.
            return CreateShowStatistics(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments), Zenletia.Common.AST.Option.New(inXmlOption), (summary.HasValue ? summary.Value : showStatisticsSummaryDefaultValue) ? Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Summary, comments) : Zenletia.Common.AST.Option<TdKeyword>.Empty, (current.HasValue ? current.Value : showStatisticsCurrentDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, statistics, Zenletia.Common.AST.Option.New(valuesSequence), Zenletia.Common.AST.Option.New(indexAll), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), collectOnTemporary);
        }

        /// <summary>
        /// ExcludeFromCodeCoverage keeps this method, like every factory here, out of code-coverage
        /// measurement. It takes the already-built parts in the constructor's order: SHOW, the
        /// optional XML option, SUMMARY, CURRENT, statistics, values, index, ON and the target. No
        /// flag resolution or keyword creation happens here, so a caller must supply keyword nodes
        /// itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdShowStatistics CreateShowStatistics(Miberia.AnsiSql.AST.SqlKeyword show, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdInXmlOption> inXmlOption, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> summary, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> current, Miberia.T12Data.Sql.Ast.TdStatisticsStat statistics, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdValuesSequence> valuesSequence, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCollectExpr> indexAll, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.T12Data.Sql.Ast.TdTemporary collectOnTemporary)
        {
            // Nothing is checked before construction; a null required part such as statistics or
            // on reaches the TdShowStatistics constructor as given.
            return new TdShowStatistics(show, inXmlOption, summary, current, statistics, valuesSequence, indexAll, on, collectOnTemporary);
        }
        
        /// <summary>
        /// Constructor for TdShowStatisticsQCD
        /// </summary>
        /// <param name="id">Implementation of node TdShowStatisticsQCD's property Id</param>
        /// <param name="inXmlOption">Implementation of node TdShowStatisticsQCD's property InXmlOption</param>
        /// <param name="valuesSequence">Implementation of node TdShowStatisticsQCD's property ValuesSequence</param>
        /// <param name="indexAll">Implementation of node TdShowStatisticsQCD's property IndexAll</param>
        /// <param name="forQuery">Implementation of node TdShowStatisticsQCD's property ForQuery</param>
        /// <param name="sampleId">Implementation of node TdShowStatisticsQCD's property SampleId</param>
        /// <param name="usingModified">Implementation of node TdShowStatisticsQCD's property UsingModified</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdShowStatisticsQCD ShowStatisticsQCD(Miberia.T12Data.Sql.Ast.TdStatisticsStat statistics, Miberia.T12Data.Sql.Ast.TdTemporary collectOnTemporary, Miberia.AnsiSql.AST.SqlName id, Miberia.T12Data.Sql.Ast.TdInXmlOption inXmlOption = default(Miberia.T12Data.Sql.Ast.TdInXmlOption), Miberia.T12Data.Sql.Ast.TdValuesSequence valuesSequence = default(Miberia.T12Data.Sql.Ast.TdValuesSequence), Miberia.T12Data.Sql.Ast.TdCollectExpr indexAll = default(Miberia.T12Data.Sql.Ast.TdCollectExpr), Miberia.T12Data.Sql.Ast.TdForQuery forQuery = default(Miberia.T12Data.Sql.Ast.TdForQuery), Miberia.T12Data.Sql.Ast.TdSampleId sampleId = default(Miberia.T12Data.Sql.Ast.TdSampleId), Miberia.T12Data.Sql.Ast.TdUsingModified usingModified = default(Miberia.T12Data.Sql.Ast.TdUsingModified), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds the same SHOW and ON keywords as ShowStatistics but has no SUMMARY or CURRENT
            // flags. It adds a FROM keyword, also ANSI and carrying the same comments, which
            // precedes the required id in the constructor order. forQuery, sampleId and
            // usingModified are optional and each is wrapped with Option.New. id is required even
            // though it follows statistics and collectOnTemporary in the signature.
            return CreateShowStatisticsQCD(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments), Zenletia.Common.AST.Option.New(inXmlOption), statistics, Zenletia.Common.AST.Option.New(valuesSequence), Zenletia.Common.AST.Option.New(indexAll), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), collectOnTemporary, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), id, Zenletia.Common.AST.Option.New(forQuery), Zenletia.Common.AST.Option.New(sampleId), Zenletia.Common.AST.Option.New(usingModified));
        }

        /// <summary>
        /// The parameter order here differs from ShowStatisticsQCD. inXmlOption sits between show
        /// and statistics, and from sits between collectOnTemporary and id, so arguments cannot be
        /// copied positionally from the public method.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdShowStatisticsQCD CreateShowStatisticsQCD(Miberia.AnsiSql.AST.SqlKeyword show, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdInXmlOption> inXmlOption, Miberia.T12Data.Sql.Ast.TdStatisticsStat statistics, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdValuesSequence> valuesSequence, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCollectExpr> indexAll, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.T12Data.Sql.Ast.TdTemporary collectOnTemporary, Miberia.AnsiSql.AST.SqlKeyword from, Miberia.AnsiSql.AST.SqlName id, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdForQuery> forQuery, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdSampleId> sampleId, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdUsingModified> usingModified)
        {
            return new TdShowStatisticsQCD(show, inXmlOption, statistics, valuesSequence, indexAll, on, collectOnTemporary, from, id, forQuery, sampleId, usingModified);
        }
        
        /// <summary>
        /// Constructor for TdUsingModified
        /// </summary>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdUsingModified UsingModified(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Both tokens are fixed, so the only input is comments, which is given to each. USING
            // comes from the ANSI keyword set and MODIFIED from this dialect's set, which is why
            // two different emitters are called. The result has the TdUsingModified type that
            // ShowStatisticsQCD accepts as its optional usingModified part.
            return CreateUsingModified(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Modified, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdUsingModified CreateUsingModified(Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.T12Data.Sql.Ast.TdKeyword modified)
        {
            return new TdUsingModified(@using, modified);
        }
        
        /// <summary>
        /// Constructor for TdStatisticsKeyword
        /// </summary>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdStatisticsKeyword StatisticsKeyword(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The node's single part is the dialect keyword Statistics, built with the caller's
            // comments. StatKeyword below follows the same pattern with the Stat keyword, so the
            // caller picks the keyword by picking the method.
            return CreateStatisticsKeyword(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Statistics, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdStatisticsKeyword CreateStatisticsKeyword(Miberia.T12Data.Sql.Ast.TdKeyword statistics)
        {
            return new TdStatisticsKeyword(statistics);
        }
        
        /// <summary>
        /// Constructor for TdStatKeyword
        /// </summary>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdStatKeyword StatKeyword(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The only part is a dialect keyword from Instance.Keyword, which carries the given
            // comments.
            return CreateStatKeyword(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Stat, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdStatKeyword CreateStatKeyword(Miberia.T12Data.Sql.Ast.TdKeyword stat)
        {
            return new TdStatKeyword(stat);
        }
        
        /// <summary>
        /// Constructor for TdStorageFormat
        /// </summary>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdStorageFormat StorageFormat(Miberia.T12Data.Sql.Ast.TdBinaryJsonKeyword binaryOption = default(Miberia.T12Data.Sql.Ast.TdBinaryJsonKeyword), Miberia.T12Data.Sql.Ast.DatasetStorageFormatKeyword? datasetStorageFormat = default(Miberia.T12Data.Sql.Ast.DatasetStorageFormatKeyword?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // STORAGE, a dialect keyword, and FORMAT, an ANSI keyword, are always emitted, so the
            // node always has its two leading keywords. datasetStorageFormat is a nullable enum
            // rather than a node: null gives Option<TdDatasetStorageFormatKeyword>.Empty, and a
            // value is turned into a keyword node by Instance.DatasetStorageFormatKeyword with the
            // same comments. binaryOption is already a node and is only wrapped with Option.New.
            return CreateStorageFormat(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Storage, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Format, comments), Zenletia.Common.AST.Option.New(binaryOption), !datasetStorageFormat.HasValue ? Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdDatasetStorageFormatKeyword>.Empty : Instance.DatasetStorageFormatKeyword(datasetStorageFormat.Value, comments));
        }

        /// <summary>
        /// Here datasetStorageFormat is an Option of the keyword node, not the enum, so a direct
        /// caller does the enum-to-node step that StorageFormat performs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdStorageFormat CreateStorageFormat(Miberia.T12Data.Sql.Ast.TdKeyword storage, Miberia.AnsiSql.AST.SqlKeyword format, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdBinaryJsonKeyword> binaryOption, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdDatasetStorageFormatKeyword> datasetStorageFormat)
        {
            return new TdStorageFormat(storage, format, binaryOption, datasetStorageFormat);
        }
        
        /// <summary>
        /// Constructor for TdSysExecSqlCall
        /// </summary>
        /// <param name="routineInvocation">Implementation of node TdSysExecSqlCall's property RoutineInvocation</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdSysExecSqlCall SysExecSqlCall(Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Only the ANSI CALL keyword is added. The routine invocation is a required ANSI node
            // that the caller supplies whole.
            return CreateSysExecSqlCall(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Call, comments), routineInvocation);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdSysExecSqlCall CreateSysExecSqlCall(Miberia.AnsiSql.AST.SqlKeyword call, Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation)
        {
            return new TdSysExecSqlCall(call, routineInvocation);
        }
        
        /// <summary>
        /// Constructor for TdTemporalAbort
        /// </summary>
        /// <param name="timeOptionExpression">Implementation of node TdTemporalAbort's property TimeOptionExpression</param>
        /// <param name="abort">Implementation of node TdTemporalAbort's property Abort</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporalAbort TemporalAbort(Miberia.T12Data.Sql.Ast.TdTimeOptionExpression timeOptionExpression = default(Miberia.T12Data.Sql.Ast.TdTimeOptionExpression), Miberia.T12Data.Sql.Ast.TdAbort abort = default(Miberia.T12Data.Sql.Ast.TdAbort))
        {
            // A missing abort is not left empty: abort ?? Instance.Abort() builds a default
            // TdAbort node, so TemporalAbort() with no arguments still gets an abort part.
            // timeOptionExpression stays optional and is only wrapped with Option.New.
            return CreateTemporalAbort(Zenletia.Common.AST.Option.New(timeOptionExpression), abort ?? Instance.Abort());
        }

        /// <summary>
        /// abort is a plain node, not an Option, which matches the null substitution done in
        /// TemporalAbort.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporalAbort CreateTemporalAbort(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> timeOptionExpression, Miberia.T12Data.Sql.Ast.TdAbort abort)
        {
            return new TdTemporalAbort(timeOptionExpression, abort);
        }
        
        /// <summary>
        /// Constructor for TdTemporalColumn
        /// </summary>
        /// <param name="columnIdent">Implementation of node TdTemporalColumn's property ColumnIdent</param>
        /// <param name="periodType">Implementation of node TdTemporalColumn's property PeriodType</param>
        /// <param name="notNull">Implementation of node TdTemporalColumn's property NotNull</param>
        /// <param name="aas">Implementation of node TdTemporalColumn's property AAS</param>
        /// <param name="time">Implementation of node TdTemporalColumn's property Time</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporalColumn TemporalColumn(Miberia.AnsiSql.AST.SqlName columnIdent, Miberia.T12Data.Sql.Ast.TdPeriodType periodType, Miberia.T12Data.Sql.Ast.TdValidOrTransactionTime time, Miberia.T12Data.Sql.Ast.TdNotNullAttribute notNull = default(Miberia.T12Data.Sql.Ast.TdNotNullAttribute), bool? aas = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // columnIdent, periodType and time are required and notNull is an optional node
            // wrapped with Option.New. A null aas falls back to temporalColumnAasDefaultValue;
            // true emits the ANSI Aas keyword with the comments and false gives an empty Option.
            // time comes third in this signature but last in the constructor order, after aas.
            return CreateTemporalColumn(columnIdent, periodType, Zenletia.Common.AST.Option.New(notNull), (aas.HasValue ? aas.Value : temporalColumnAasDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, time);
        }

        /// <summary>
        /// The argument order matches the constructor: name, period type, the optional NOT NULL
        /// attribute, the optional Aas keyword, then time.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporalColumn CreateTemporalColumn(Miberia.AnsiSql.AST.SqlName columnIdent, Miberia.T12Data.Sql.Ast.TdPeriodType periodType, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdNotNullAttribute> notNull, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.T12Data.Sql.Ast.TdValidOrTransactionTime time)
        {
            return new TdTemporalColumn(columnIdent, periodType, notNull, aas, time);
        }
        
        /// <summary>
        /// Constructor for TdTemporalDelete
        /// </summary>
        /// <param name="validTime">Implementation of node TdTemporalDelete's property ValidTime</param>
        /// <param name="delete">Implementation of node TdTemporalDelete's property Delete</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporalDelete TemporalDelete(Miberia.AnsiSql.AST.SqlDelete delete, Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime validTime = default(Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime))
        {
            // validTime is an optional prefix and delete is the required ANSI statement it
            // qualifies. The Create method takes the prefix first, the reverse of this signature,
            // where C# forces the required parameter ahead of the optional one. No keyword is
            // generated, so there is no comments parameter.
            return CreateTemporalDelete(Zenletia.Common.AST.Option.New(validTime), delete);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporalDelete CreateTemporalDelete(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime> validTime, Miberia.AnsiSql.AST.SqlDelete delete)
        {
            return new TdTemporalDelete(validTime, delete);
        }
        
        /// <summary>
        /// Constructor for TdTemporalInsert
        /// </summary>
        /// <param name="validTime">Implementation of node TdTemporalInsert's property ValidTime</param>
        /// <param name="insert">Implementation of node TdTemporalInsert's property Insert</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporalInsert TemporalInsert(Miberia.AnsiSql.AST.SqlInsertStatement insert, Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime validTime = default(Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime))
        {
            // Same shape as TemporalDelete: an optional TdTimeOptionValidTime in front of a
            // required ANSI insert statement, with no token of its own added.
            return CreateTemporalInsert(Zenletia.Common.AST.Option.New(validTime), insert);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporalInsert CreateTemporalInsert(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime> validTime, Miberia.AnsiSql.AST.SqlInsertStatement insert)
        {
            return new TdTemporalInsert(validTime, insert);
        }
        
        /// <summary>
        /// Constructor for TdTemporalMerge
        /// </summary>
        /// <param name="validTime">Implementation of node TdTemporalMerge's property ValidTime</param>
        /// <param name="merge">Implementation of node TdTemporalMerge's property Merge</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporalMerge TemporalMerge(Miberia.T12Data.Sql.Ast.TdMergeStatement merge, Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime validTime = default(Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime))
        {
            // Same pattern again, except the wrapped statement is this dialect's TdMergeStatement
            // rather than an ANSI node.
            return CreateTemporalMerge(Zenletia.Common.AST.Option.New(validTime), merge);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporalMerge CreateTemporalMerge(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime> validTime, Miberia.T12Data.Sql.Ast.TdMergeStatement merge)
        {
            return new TdTemporalMerge(validTime, merge);
        }
        
        /// <summary>
        /// Constructor for TdTemporalSelect
        /// </summary>
        /// <param name="timeOptionExpression">Implementation of node TdTemporalSelect's property TimeOptionExpression</param>
        /// <param name="select">Implementation of node TdTemporalSelect's property Select</param>
        /// <param name="orderBy">Implementation of node TdTemporalSelect's property OrderBy</param>
        /// <param name="resultOffset">Implementation of node TdTemporalSelect's property ResultOffset</param>
        /// <param name="fetchFirstClause">Implementation of node TdTemporalSelect's property FetchFirstClause</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporalSelect TemporalSelect(Miberia.T12Data.Sql.Ast.TdTimeOptionExpression timeOptionExpression = default(Miberia.T12Data.Sql.Ast.TdTimeOptionExpression), Miberia.AnsiSql.AST.SqlSelect select = default(Miberia.AnsiSql.AST.SqlSelect), Miberia.AnsiSql.AST.SqlOrderBy orderBy = default(Miberia.AnsiSql.AST.SqlOrderBy), Miberia.AnsiSql.AST.SqlResultOffsetClause resultOffset = default(Miberia.AnsiSql.AST.SqlResultOffsetClause), Miberia.AnsiSql.AST.SqlFetchFirstClause fetchFirstClause = default(Miberia.AnsiSql.AST.SqlFetchFirstClause))
        {
            // Every parameter is optional, but a null select is replaced by
            // SqlEmit.Instance.Select() from the ANSI emitter. As a result, TemporalSelect() with
            // no arguments still yields a node with a select part. timeOptionExpression, orderBy,
            // resultOffset and fetchFirstClause are each wrapped with Option.New.
            return CreateTemporalSelect(Zenletia.Common.AST.Option.New(timeOptionExpression), select ?? Miberia.AnsiSql.AST.SqlEmit.Instance.Select(), Zenletia.Common.AST.Option.New(orderBy), Zenletia.Common.AST.Option.New(resultOffset), Zenletia.Common.AST.Option.New(fetchFirstClause));
        }

        /// <summary>
        /// select is a plain node here, not an Option, which matches the substitution done in
        /// TemporalSelect.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporalSelect CreateTemporalSelect(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> timeOptionExpression, Miberia.AnsiSql.AST.SqlSelect select, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy> orderBy, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlResultOffsetClause> resultOffset, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlFetchFirstClause> fetchFirstClause)
        {
            return new TdTemporalSelect(timeOptionExpression, select, orderBy, resultOffset, fetchFirstClause);
        }
        
        /// <summary>
        /// Constructor for TdTemporalTableConstraintDefinition
        /// </summary>
        /// <param name="constraintNameDefinition">Implementation of node TdTemporalTableConstraintDefinition's property ConstraintNameDefinition</param>
        /// <param name="timeOptionExpression">Implementation of node TdTemporalTableConstraintDefinition's property TimeOptionExpression</param>
        /// <param name="tableConstraint">Implementation of node TdTemporalTableConstraintDefinition's property TableConstraint</param>
        /// <param name="constraintCharacteristics">Implementation of node TdTemporalTableConstraintDefinition's property ConstraintCharacteristics</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporalTableConstraintDefinition TemporalTableConstraintDefinition(Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint, Miberia.AnsiSql.AST.SqlConstraintNameDefinition constraintNameDefinition = default(Miberia.AnsiSql.AST.SqlConstraintNameDefinition), Miberia.T12Data.Sql.Ast.TdTimeOptionExpression timeOptionExpression = default(Miberia.T12Data.Sql.Ast.TdTimeOptionExpression), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics = null)
        {
            // constraintCharacteristics is a Sequence rather than an Option, so its missing case
            // is handled differently: null becomes Sequence<ISqlConstraintCharacteristics>.Empty
            // and the node gets an empty sequence instead of null. constraintNameDefinition and
            // timeOptionExpression are optional and wrapped with Option.New, while tableConstraint
            // is required.
            return CreateTemporalTableConstraintDefinition(Zenletia.Common.AST.Option.New(constraintNameDefinition), Zenletia.Common.AST.Option.New(timeOptionExpression), tableConstraint, constraintCharacteristics ?? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics>.Empty);
        }

        /// <summary>
        /// The constraint name precedes the time option and the table constraint, and the
        /// characteristics sequence comes last; this is the constructor order, not the order of the
        /// public signature.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporalTableConstraintDefinition CreateTemporalTableConstraintDefinition(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> constraintNameDefinition, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> timeOptionExpression, Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics)
        {
            return new TdTemporalTableConstraintDefinition(constraintNameDefinition, timeOptionExpression, tableConstraint, constraintCharacteristics);
        }
        
        /// <summary>
        /// Constructor for TdTemporalUpdate
        /// </summary>
        /// <param name="validTime">Implementation of node TdTemporalUpdate's property ValidTime</param>
        /// <param name="update">Implementation of node TdTemporalUpdate's property Update</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporalUpdate TemporalUpdate(Miberia.AnsiSql.AST.SqlDataManipulationLanguage update, Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime validTime = default(Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime))
        {
            // The update part is typed as SqlDataManipulationLanguage, a wider parameter type than
            // the SqlDelete and SqlInsertStatement used by the sibling methods. Any node of that
            // type is passed on here without further check.
            return CreateTemporalUpdate(Zenletia.Common.AST.Option.New(validTime), update);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporalUpdate CreateTemporalUpdate(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime> validTime, Miberia.AnsiSql.AST.SqlDataManipulationLanguage update)
        {
            return new TdTemporalUpdate(validTime, update);
        }
        
        /// <summary>
        /// Constructor for TdTemporary
        /// </summary>
        /// <param name="temporary">Implementation of node TdTemporary's property Temporary</param>
        /// <param name="tableOrIndexName">Implementation of node TdTemporary's property TableOrIndexName</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTemporary Temporary(Miberia.AnsiSql.AST.SqlName tableOrIndexName, bool? temporary = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // tableOrIndexName is required, and the temporary flag decides whether the ANSI
            // TEMPORARY keyword precedes it, with null falling back to
            // temporaryTemporaryDefaultValue. For example, Temporary(name, true) gives an Option
            // holding TEMPORARY plus the name, and Temporary(name, false) gives an empty keyword
            // Option plus the name.
            return CreateTemporary((temporary.HasValue ? temporary.Value : temporaryTemporaryDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Temporary, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, tableOrIndexName);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTemporary CreateTemporary(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> temporary, Miberia.AnsiSql.AST.SqlName tableOrIndexName)
        {
            return new TdTemporary(temporary, tableOrIndexName);
        }
        
        /// <summary>
        /// Constructor for TdTimeDateWZControl
        /// </summary>
        /// <param name="timeDateNumber">Implementation of node TdTimeDateWZControl's property TimeDateNumber</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTimeDateWZControl TimeDateWZControl(Miberia.AnsiSql.AST.SqlLiteral timeDateNumber, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Three parts are emitted in order: the dialect keyword TimeDateWZControl, the ANSI
            // Equal operator from SqlEmit.Instance.Operator, and the caller's literal. Both
            // generated tokens carry the same comments, and the literal is required.
            return CreateTimeDateWZControl(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.TimeDateWZControl, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), timeDateNumber);
        }

        /// <summary>
        /// equal is an operator node rather than a keyword, the only such part in this file.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTimeDateWZControl CreateTimeDateWZControl(Miberia.T12Data.Sql.Ast.TdKeyword timeDateWZControl, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlLiteral timeDateNumber)
        {
            return new TdTimeDateWZControl(timeDateWZControl, equal, timeDateNumber);
        }
        
        /// <summary>
        /// Constructor for TdTimeOptionAsOf
        /// </summary>
        /// <param name="aas">Implementation of node TdTimeOptionAsOf's property AAS</param>
        /// <param name="of">Implementation of node TdTimeOptionAsOf's property Of</param>
        /// <param name="timeExpression">Implementation of node TdTimeOptionAsOf's property TimeExpression</param>
        /// <param name="queryExpression">Implementation of node TdTimeOptionAsOf's property QueryExpression</param>
        /// <param name="aliasName">Implementation of node TdTimeOptionAsOf's property AliasName</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTimeOptionAsOf TimeOptionAsOf(bool? aas = default(bool?), bool? of = default(bool?), Miberia.AnsiSql.AST.SqlCompound timeExpression = default(Miberia.AnsiSql.AST.SqlCompound), Miberia.AnsiSql.AST.SqlSubQuery queryExpression = default(Miberia.AnsiSql.AST.SqlSubQuery), Miberia.AnsiSql.AST.SqlName aliasName = default(Miberia.AnsiSql.AST.SqlName), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Every part is optional. aas and of are resolved independently against
            // timeOptionAsOfAasDefaultValue and timeOptionAsOfOfDefaultValue, each giving an ANSI
            // keyword or an empty Option, so one can be present without the other. timeExpression,
            // queryExpression and aliasName are each wrapped with Option.New.
            return CreateTimeOptionAsOf((aas.HasValue ? aas.Value : timeOptionAsOfAasDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, (of.HasValue ? of.Value : timeOptionAsOfOfDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, Zenletia.Common.AST.Option.New(timeExpression), Zenletia.Common.AST.Option.New(queryExpression), Zenletia.Common.AST.Option.New(aliasName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTimeOptionAsOf CreateTimeOptionAsOf(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> of, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCompound> timeExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSubQuery> queryExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> aliasName)
        {
            // When all five parts are empty, the node is built through the overload that takes a
            // LocationInfo by ref, given default(LocationInfo). Any single present part sends it
            // to the plain constructor. For example, TimeOptionAsOf(aas: true) has an Aas keyword
            // and takes the plain constructor.
            if(!aas.HasValue && !of.HasValue && !timeExpression.HasValue && !queryExpression.HasValue && !aliasName.HasValue)
            {
                // The default location is stored in a local because a ref argument must be a
                // variable, not a value expression.
                Zenletia.Common.AST.LocationInfo emptyLocation = default(Zenletia.Common.AST.LocationInfo);
                return new TdTimeOptionAsOf(aas, of, timeExpression, queryExpression, aliasName, ref emptyLocation);
            }
            return new TdTimeOptionAsOf(aas, of, timeExpression, queryExpression, aliasName);
        }
        
        /// <summary>
        /// Constructor for TdTimeOptionExpression
        /// </summary>
        /// <param name="tdTimeOption1">Implementation of node TdTimeOptionExpression's property TdTimeOption1</param>
        /// <param name="and">Implementation of node TdTimeOptionExpression's property And</param>
        /// <param name="tdTimeOption2">Implementation of node TdTimeOptionExpression's property TdTimeOption2</param>
        /// <param name="asOf">Implementation of node TdTimeOptionExpression's property AsOf</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTimeOptionExpression TimeOptionExpression(Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier tdTimeOption1 = default(Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier), bool? and = default(bool?), Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier tdTimeOption2 = default(Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier), Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf asOf = default(Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The and flag, falling back to timeOptionExpressionAndDefaultValue, decides whether
            // the ANSI And keyword is emitted. It is independent of whether tdTimeOption1 or
            // tdTimeOption2 is given. asOf takes the TdTimeOptionAsOf node type that
            // TimeOptionAsOf builds.
            return CreateTimeOptionExpression(Zenletia.Common.AST.Option.New(tdTimeOption1), (and.HasValue ? and.Value : timeOptionExpressionAndDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, Zenletia.Common.AST.Option.New(tdTimeOption2), Zenletia.Common.AST.Option.New(asOf));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTimeOptionExpression CreateTimeOptionExpression(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier> tdTimeOption1, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> and, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier> tdTimeOption2, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf> asOf)
        {
            // Same empty-node rule as CreateTimeOptionAsOf, over four parts. The LocationInfo
            // overload is used only when both qualifiers, the And keyword and asOf are all absent.
            if(!tdTimeOption1.HasValue && !and.HasValue && !tdTimeOption2.HasValue && !asOf.HasValue)
            {
                // As in CreateTimeOptionAsOf, the default location must be a local so it can be
                // passed by ref.
                Zenletia.Common.AST.LocationInfo emptyLocation = default(Zenletia.Common.AST.LocationInfo);
                return new TdTimeOptionExpression(tdTimeOption1, and, tdTimeOption2, asOf, ref emptyLocation);
            }
            return new TdTimeOptionExpression(tdTimeOption1, and, tdTimeOption2, asOf);
        }
        
        /// <summary>
        /// Constructor for TdTimeOptionTransactionTime
        /// </summary>
        /// <param name="keyword">Implementation of node TdTimeOptionTransactionTime's property Keyword</param>
        /// <param name="transactiontime">Implementation of node TdTimeOptionTransactionTime's property Transactiontime</param>
        /// <param name="asOf">Implementation of node TdTimeOptionTransactionTime's property AsOf</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTimeOptionTransactionTime TimeOptionTransactionTime(Miberia.T12Data.Sql.Ast.TdTransactionTimeValidTimeKeyword transactiontime, Miberia.T12Data.Sql.Ast.CurrentSequencedKeyword? keyword = default(Miberia.T12Data.Sql.Ast.CurrentSequencedKeyword?), Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf asOf = default(Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // transactiontime is the required keyword node. keyword is a nullable
            // CurrentSequencedKeyword enum: when set, Instance.CurrentSequencedKeyword turns it
            // into a TdCurrentSequencedKeyword node with the comments; when null, it becomes an
            // empty Option. Unlike the valid-time and as-of variants,
            // CreateTimeOptionTransactionTime has no empty-node branch, since it takes a required
            // transactiontime.
            return CreateTimeOptionTransactionTime(!keyword.HasValue ? Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCurrentSequencedKeyword>.Empty : Instance.CurrentSequencedKeyword(keyword.Value, comments), transactiontime, Zenletia.Common.AST.Option.New(asOf));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTimeOptionTransactionTime CreateTimeOptionTransactionTime(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCurrentSequencedKeyword> keyword, Miberia.T12Data.Sql.Ast.TdTransactionTimeValidTimeKeyword transactiontime, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf> asOf)
        {
            return new TdTimeOptionTransactionTime(keyword, transactiontime, asOf);
        }
        
        /// <summary>
        /// Constructor for TdTimeOptionValidTime
        /// </summary>
        /// <param name="keyword">Implementation of node TdTimeOptionValidTime's property Keyword</param>
        /// <param name="validTime">Implementation of node TdTimeOptionValidTime's property ValidTime</param>
        /// <param name="periodLiteral">Implementation of node TdTimeOptionValidTime's property PeriodLiteral</param>
        /// <param name="periodConstructor">Implementation of node TdTimeOptionValidTime's property PeriodConstructor</param>
        /// <param name="asOf">Implementation of node TdTimeOptionValidTime's property AsOf</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTimeOptionValidTime TimeOptionValidTime(Miberia.T12Data.Sql.Ast.CurrentSequencedKeyword? keyword = default(Miberia.T12Data.Sql.Ast.CurrentSequencedKeyword?), bool? validTime = default(bool?), Miberia.T12Data.Sql.Ast.TdPeriodLiteral periodLiteral = default(Miberia.T12Data.Sql.Ast.TdPeriodLiteral), Miberia.AnsiSql.AST.SqlFunctionExpr periodConstructor = default(Miberia.AnsiSql.AST.SqlFunctionExpr), Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf asOf = default(Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Both conversions used in this file meet here. The nullable enum keyword becomes a
            // TdCurrentSequencedKeyword node or an empty Option. The validTime flag, falling back
            // to timeOptionValidTimeValidTimeDefaultValue, becomes the dialect ValidTime keyword
            // or Option<TdKeyword>.Empty. periodLiteral, periodConstructor and asOf are each
            // wrapped with Option.New.
            return CreateTimeOptionValidTime(!keyword.HasValue ? Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCurrentSequencedKeyword>.Empty : Instance.CurrentSequencedKeyword(keyword.Value, comments), (validTime.HasValue ? validTime.Value : timeOptionValidTimeValidTimeDefaultValue) ? Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.ValidTime, comments) : Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword>.Empty, Zenletia.Common.AST.Option.New(periodLiteral), Zenletia.Common.AST.Option.New(periodConstructor), Zenletia.Common.AST.Option.New(asOf));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTimeOptionValidTime CreateTimeOptionValidTime(Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCurrentSequencedKeyword> keyword, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdKeyword> validTime, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdPeriodLiteral> periodLiteral, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlFunctionExpr> periodConstructor, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf> asOf)
        {
            // If all five parts are empty, the LocationInfo overload is chosen as in
            // CreateTimeOptionAsOf. For example, TimeOptionValidTime(validTime: true) holds a
            // ValidTime keyword and so takes the plain constructor.
            if(!keyword.HasValue && !validTime.HasValue && !periodLiteral.HasValue && !periodConstructor.HasValue && !asOf.HasValue)
            {
                // A local is needed because the overload takes the location by ref.
                Zenletia.Common.AST.LocationInfo emptyLocation = default(Zenletia.Common.AST.LocationInfo);
                return new TdTimeOptionValidTime(keyword, validTime, periodLiteral, periodConstructor, asOf, ref emptyLocation);
            }
            return new TdTimeOptionValidTime(keyword, validTime, periodLiteral, periodConstructor, asOf);
        }
        
        /// <summary>
        /// Constructor for TdTimestampExpression
        /// </summary>
        /// <param name="expr">Implementation of node TdTimestampExpression's property Expr</param>
        /// <param name="withTimeZone">Implementation of node TdTimestampExpression's property WithTimeZone</param>
        /// <param name="comments">Comments related to this constructor usage</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTimestampExpression TimestampExpression(Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlWithWithoutTimeZone withTimeZone = default(Miberia.AnsiSql.AST.SqlWithWithoutTimeZone), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The ANSI TIMESTAMP keyword is emitted with the comments. withTimeZone is optional
            // and sits between the keyword and the required expr in the constructor order,
            // although expr comes first in this signature.
            return CreateTimestampExpression(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Timestamp, comments), Zenletia.Common.AST.Option.New(withTimeZone), expr);
        }

        /// <summary>
        /// timestamp is the keyword node and expr comes last; this is the constructor order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTimestampExpression CreateTimestampExpression(Miberia.AnsiSql.AST.SqlKeyword timestamp, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithWithoutTimeZone> withTimeZone, Miberia.AnsiSql.AST.SqlExpr expr)
        {
            return new TdTimestampExpression(timestamp, withTimeZone, expr);
        }
        
        /// <summary>
        /// Constructor for TdTimeZoneExpression
        /// </summary>
        /// <param name="value">Implementation of node TdTimeZoneExpression's property Value</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdTimeZoneExpression TimeZoneExpression(Miberia.AnsiSql.AST.SqlExpr value)
        {
            // This is the only public factory here without a comments parameter and without a
            // generated token. The node holds just the caller's value expression, passed through
            // unchanged.
            return CreateTimeZoneExpression(value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdTimeZoneExpression CreateTimeZoneExpression(Miberia.AnsiSql.AST.SqlExpr value)
        {
            return new TdTimeZoneExpression(value);
        }
    }
}
