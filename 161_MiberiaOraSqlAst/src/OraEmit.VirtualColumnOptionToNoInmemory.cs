/*
 * Builds Oracle SQL syntax-tree nodes for virtual and visible/invisible column options, XMLType
 * virtual columns, physical-property starts, heap- and index-organized table clauses, mapping
 * tables and the INMEMORY attribute family. Each public factory takes the parts a caller chooses
 * and creates whatever fixed keyword and punctuator tokens the clause needs. Where a factory has
 * them, it turns null sequences into empty ones and wraps optional nodes with Option.New. It then
 * hands everything to an internal Create method that only picks and runs a node constructor.
 * Oracle-specific keywords come from Instance.Keyword, while shared ANSI keywords and parentheses
 * come from SqlEmit.Instance.
 */
using Zenletia.Common.AST;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        #region 1 Create functions to produce termninal

        /// <summary>
        /// Builds the node directly from a keyword and an ANSI literal that the caller supplies,
        /// creating no tokens of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraVariableFixed CreateVariableFixed(OraVariableFixedKeyword keyword, Miberia.AnsiSql.AST.SqlLiteral value)
        {
            return new OraVariableFixed(keyword, value);
        }


        #endregion
        #region <virtualColumnOption> Functions

        /// <summary>
        /// Produces the single-keyword VIRTUAL option. The comments value goes to the creation of
        /// that keyword, the only token made here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraVirtualColumnOption VirtualColumnOption(Comments comments = default(Comments))
        {
            return CreateVirtualColumnOption(Instance.Keyword(Ast.Keyword.Virtual, comments));
        }

        /// <summary>
        /// Only runs the constructor; the public overload above is where the keyword is made, so
        /// internal code that already holds an OraKeyword can skip that step.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraVirtualColumnOption CreateVirtualColumnOption(OraKeyword @virtual)
        {
            return new OraVirtualColumnOption(@virtual);
        }
        #endregion
        #region <visibleOrInvisibleColumnOption> Functions

        /// <summary>
        /// Passes the caller's visible/invisible keyword node through unchanged, so unlike most
        /// factories here it takes no comments argument and creates no token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraVisibleOrInvisibleColumnOption VisibleOrInvisibleColumnOption(OraVisibleOrInvisibleKeyword keyword)
        {
            return CreateVisibleOrInvisibleColumnOption(keyword);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraVisibleOrInvisibleColumnOption CreateVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleKeyword keyword)
        {
            return new OraVisibleOrInvisibleColumnOption(keyword);
        }
        #endregion
        #region <xmlTypeVirtualColumns> Functions

        /// <summary>
        /// Assembles VIRTUAL COLUMNS ( list ) in that order. All four generated tokens get the same
        /// comments value, not just the first. A null list becomes Sequence.Empty, so a call with
        /// no arguments still yields the keywords and both parentheses around nothing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraXMLTypeVirtualColumns XMLTypeVirtualColumns(Sequence<OraColumnAsExpr, Miberia.AnsiSql.AST.SqlComma> sequenceOfColumAsExpr = null, Comments comments = default(Comments))
        {
            return CreateXMLTypeVirtualColumns(Instance.Keyword(Ast.Keyword.Virtual, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (sequenceOfColumAsExpr) ?? Sequence<OraColumnAsExpr, Miberia.AnsiSql.AST.SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Takes each token separately, so a caller can supply tokens carrying their own comments
        /// instead of the shared value the public overload uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXMLTypeVirtualColumns CreateXMLTypeVirtualColumns(OraKeyword @virtual, Miberia.AnsiSql.AST.SqlKeyword columns, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraColumnAsExpr, Miberia.AnsiSql.AST.SqlComma> sequenceOfColumAsExpr, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            return new OraXMLTypeVirtualColumns(@virtual, columns, lpar, sequenceOfColumAsExpr, rpar);
        }
        #endregion

        #region <deferredSegmentPhysicalPropertyStart> Functions

        /// <summary>
        /// Wraps the optional deferred-segment clause in an Option; whether that option has a value
        /// decides which constructor the Create step uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraDeferredSegmentPhysicalPropertyStart DeferredSegmentPhysicalPropertyStart(OraDeferredSegmentCreation deferredSegment = default)
        {
            return CreateDeferredSegmentPhysicalPropertyStart(Option.New(deferredSegment));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraDeferredSegmentPhysicalPropertyStart CreateDeferredSegmentPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment)
        {
            // With no deferred-segment clause the node has no content, so the overload that takes
            // a LocationInfo by reference is used, here fed a default value. With a clause
            // present, the plain overload is used.
            if (!deferredSegment.HasValue)
            {
                // A local is needed because a ref argument must be an assignable variable, not the
                // default expression itself; the same holds for each location local below.
                LocationInfo location = default(LocationInfo);
                return new OraDeferredSegmentPhysicalPropertyStart(deferredSegment, ref location);
            }
            return new OraDeferredSegmentPhysicalPropertyStart(deferredSegment);
        }
        #endregion

        #region <externalPartitionAttributesPhysicalPropertyStart> Functions

        /// <summary>
        /// Builds EXTERNAL PARTITION ATTRIBUTES, then the external-table clause. The optional
        /// deferred-segment and reject-limit parts are wrapped by Option.New. The three keywords
        /// share the one comments value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraExternalPartitionAttributesPhysicalPropertyStart ExternalPartitionAttributesPhysicalPropertyStart(OraDeferredSegmentCreation deferredSegment = default(OraDeferredSegmentCreation), OraExternalTableClause externalTableClause = default(OraExternalTableClause), OraRejectLimit rejectLimit = default(OraRejectLimit), Comments comments = default(Comments))
        {
            // Unlike the two optional parts, a null external-table clause is replaced by one built
            // from all-default arguments and default comments. The node therefore always holds a
            // clause, and the caller's comments are not passed into that inner clause.
            return CreateExternalPartitionAttributesPhysicalPropertyStart(Option.New(deferredSegment), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attributes, comments), (externalTableClause != null) ? externalTableClause : Instance.ExternalTableClause(default(bool?), null, null, null, null, default(Comments)), Option.New(rejectLimit));
        }

        /// <summary>
        /// Takes already built keywords and a clause that is not optional; replacing a null clause
        /// happens only in the public overload above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraExternalPartitionAttributesPhysicalPropertyStart CreateExternalPartitionAttributesPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlKeyword attributes, OraExternalTableClause externalTableClause, Option<OraRejectLimit> rejectLimit)
        {
            return new OraExternalPartitionAttributesPhysicalPropertyStart(deferredSegment, external, partition, attributes, externalTableClause, rejectLimit);
        }
        #endregion
        #region <heapOrgTableClause> Functions

        /// <summary>
        /// A null clause list becomes Sequence.Empty, so the Create step can test IsEmpty without a
        /// null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraHeapOrgTableClause HeapOrgTableClause(Sequence<Miberia.AnsiSql.AST.SqlClause> clauses = null)
        {
            return CreateHeapOrgTableClause((clauses) ?? Sequence<Miberia.AnsiSql.AST.SqlClause>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraHeapOrgTableClause CreateHeapOrgTableClause(Sequence<Miberia.AnsiSql.AST.SqlClause> clauses)
        {
            // An empty list means the node has no content, so the ref LocationInfo overload
            // receives a default location; any non-empty list uses the plain overload.
            if (clauses.IsEmpty)
            {
                LocationInfo location = default(LocationInfo);
                return new OraHeapOrgTableClause(clauses, ref location);
            }
            return new OraHeapOrgTableClause(clauses);
        }
        #endregion
        #region <indexOrgOverflowClause> Functions

        /// <summary>
        /// Creates the optional INCLUDING keyword, the optional column name and the mandatory
        /// OVERFLOW keyword, then the segment attribute clauses. The nullable flag decides
        /// INCLUDING: true adds the keyword, false leaves the option empty, and null falls back to
        /// indexOrgOverflowClauseIncludingDefaultValue. The flag is not tied to columnName, so
        /// INCLUDING can be created with no column name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraIndexOrgOverflowClause IndexOrgOverflowClause(bool? including = default(bool?), Miberia.AnsiSql.AST.SqlName columnName = default(Miberia.AnsiSql.AST.SqlName), Sequence<Miberia.AnsiSql.AST.SqlClause> segmentAttributeClause = null, Comments comments = default(Comments))
        {
            // Both branches of the conditional, the keyword and Option.Empty, must end up as an
            // Option of SqlKeyword, which relies on a conversion from SqlKeyword. OVERFLOW is
            // created whatever the flag, and a null attribute list becomes empty.
            return CreateIndexOrgOverflowClause(((including ?? indexOrgOverflowClauseIncludingDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Including, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty), Option.New(columnName), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Overflow, comments), (segmentAttributeClause) ?? Sequence<Miberia.AnsiSql.AST.SqlClause>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraIndexOrgOverflowClause CreateIndexOrgOverflowClause(Option<Miberia.AnsiSql.AST.SqlKeyword> including, Option<Miberia.AnsiSql.AST.SqlName> columnName, Miberia.AnsiSql.AST.SqlKeyword overflow, Sequence<Miberia.AnsiSql.AST.SqlClause> segmentAttributeClause)
        {
            return new OraIndexOrgOverflowClause(including, columnName, overflow, segmentAttributeClause);
        }
        #endregion
        #region <indexOrgTableClause> Functions

        /// <summary>
        /// Both parts are optional: a null item sequence becomes empty, and the overflow clause is
        /// wrapped with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraIndexOrgTableClause IndexOrgTableClause(Sequence<OraMappingPctthresholdPrefix> indexOrgTableSequence = null, OraIndexOrgOverflowClause indexOrgOverflowClause = default(OraIndexOrgOverflowClause))
        {
            return CreateIndexOrgTableClause((indexOrgTableSequence) ?? Sequence<OraMappingPctthresholdPrefix>.Empty, Option.New(indexOrgOverflowClause));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraIndexOrgTableClause CreateIndexOrgTableClause(Sequence<OraMappingPctthresholdPrefix> indexOrgTableSequence, Option<OraIndexOrgOverflowClause> indexOrgOverflowClause)
        {
            // The default-location overload is used only when the item list is empty and no
            // overflow clause is present. One item alone, or an overflow clause alone, is enough
            // for the plain constructor.
            if (indexOrgTableSequence.IsEmpty && !indexOrgOverflowClause.HasValue)
            {
                LocationInfo location = default(LocationInfo);
                return new OraIndexOrgTableClause(indexOrgTableSequence, indexOrgOverflowClause, ref location);
            }
            return new OraIndexOrgTableClause(indexOrgTableSequence, indexOrgOverflowClause);
        }
        #endregion
        #region <inmemoryAttributes> Functions

        /// <summary>
        /// Always emits INMEMORY from the Oracle keyword set, then the optional options node; the
        /// comments value attaches only to that keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryAttributes InmemoryAttributes(OraInmemoryAttributesOptions inmemoryAttributesOptions = default(OraInmemoryAttributesOptions), Comments comments = default(Comments))
        {
            return CreateInmemoryAttributes(Instance.Keyword(Ast.Keyword.Inmemory, comments), Option.New(inmemoryAttributesOptions));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryAttributes CreateInmemoryAttributes(OraKeyword inmemory, Option<OraInmemoryAttributesOptions> inmemoryAttributesOptions)
        {
            return new OraInmemoryAttributes(inmemory, inmemoryAttributesOptions);
        }
        #endregion
        #region <inmemoryAttributesOptions> Functions

        /// <summary>
        /// Takes four independent optional parts (priority, memcompress, distribute and duplicate)
        /// and wraps each with Option.New without checking them against each other. It creates no
        /// token, so it has no comments argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryAttributesOptions InmemoryAttributesOptions(OraInmemoryPriority priority = default(OraInmemoryPriority), OraInmemoryMemcompress memcompress = default(OraInmemoryMemcompress), OraInmemoryDistribute distribute = default(OraInmemoryDistribute), OraInmemoryDuplicate duplicate = default(OraInmemoryDuplicate))
        {
            return CreateInmemoryAttributesOptions(Option.New(priority), Option.New(memcompress), Option.New(distribute), Option.New(duplicate));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryAttributesOptions CreateInmemoryAttributesOptions(Option<OraInmemoryPriority> priority, Option<OraInmemoryMemcompress> memcompress, Option<OraInmemoryDistribute> distribute, Option<OraInmemoryDuplicate> duplicate)
        {
            // The default-location overload is chosen only when all four options lack a value. For
            // example, a priority alone with the other three absent goes to the plain constructor.
            if (!priority.HasValue && !memcompress.HasValue && !distribute.HasValue && !duplicate.HasValue)
            {
                LocationInfo location = default(LocationInfo);
                return new OraInmemoryAttributesOptions(priority, memcompress, distribute, duplicate, ref location);
            }
            return new OraInmemoryAttributesOptions(priority, memcompress, distribute, duplicate);
        }
        #endregion
        #region <inmemoryColumItem> Functions

        /// <summary>
        /// The INMEMORY or NO INMEMORY choice is required and the column list is optional, so an
        /// item may carry no column list at all.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryColumItem InmemoryColumItem(OraInmemoryOrNoInmemory inMemoryOrNoInMemory, OraInmemoryColumns columns = default(OraInmemoryColumns))
        {
            return CreateInmemoryColumItem(inMemoryOrNoInMemory, Option.New(columns));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryColumItem CreateInmemoryColumItem(OraInmemoryOrNoInmemory inMemoryOrNoInMemory, Option<OraInmemoryColumns> columns)
        {
            return new OraInmemoryColumItem(inMemoryOrNoInMemory, columns);
        }
        #endregion

        #region <inmemoryColumns> Functions

        /// <summary>
        /// Surrounds the column names with parentheses built from the shared comments value. A null
        /// list becomes empty, giving an empty pair of parentheses rather than none.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryColumns InmemoryColumns(Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns = null, Comments comments = default(Comments))
        {
            return CreateInmemoryColumns(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (columns) ?? Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryColumns CreateInmemoryColumns(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            return new OraInmemoryColumns(lpar, columns, rpar);
        }
        #endregion
        #region <inmemoryDistribute> Functions

        /// <summary>
        /// Emits DISTRIBUTE from the Oracle keyword set, then wraps the optional AUTO-or-BY part
        /// and the optional FOR SERVICE part with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryDistribute InmemoryDistribute(OraInmemoryDistributeAutoOrBy distributeAutoOrBy = default(OraInmemoryDistributeAutoOrBy), OraInmemoryDistributeForService forService = default(OraInmemoryDistributeForService), Comments comments = default(Comments))
        {
            return CreateInmemoryDistribute(Instance.Keyword(Ast.Keyword.Distribute, comments), Option.New(distributeAutoOrBy), Option.New(forService));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryDistribute CreateInmemoryDistribute(OraKeyword distribute, Option<OraInmemoryDistributeAutoOrBy> distributeAutoOrBy, Option<OraInmemoryDistributeForService> forService)
        {
            return new OraInmemoryDistribute(distribute, distributeAutoOrBy, forService);
        }
        #endregion
        #region <inmemoryDistributeAutoOrBy> Functions

        /// <summary>
        /// Passes through the caller's choice between a bare keyword and a BY node; nothing here
        /// checks which keyword it holds.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryDistributeAutoOrBy InmemoryDistributeAutoOrBy(Choice<OraKeyword, OraInmemoryDistributeBy> autoOrBy)
        {
            return CreateInmemoryDistributeAutoOrBy(autoOrBy);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryDistributeAutoOrBy CreateInmemoryDistributeAutoOrBy(Choice<OraKeyword, OraInmemoryDistributeBy> autoOrBy)
        {
            return new OraInmemoryDistributeAutoOrBy(autoOrBy);
        }
        #endregion
        #region <inmemoryDistributeBy> Functions

        /// <summary>
        /// Prefixes BY, taken from the ANSI keyword set, to the caller's choice of a rowid range or
        /// a partition/subpartition keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryDistributeBy InmemoryDistributeBy(Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions, Comments comments = default(Comments))
        {
            return CreateInmemoryDistributeBy(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), byOptions);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryDistributeBy CreateInmemoryDistributeBy(Miberia.AnsiSql.AST.SqlKeyword by, Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions)
        {
            return new OraInmemoryDistributeBy(by, byOptions);
        }
        #endregion
        #region <inmemoryDistributeForService> Functions

        /// <summary>
        /// Produces FOR from the ANSI set and SERVICE from the Oracle set, both with the same
        /// comments. They come ahead of the caller's choice of an ALL/DEFAULT/NONE keyword or a
        /// service name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryDistributeForService InmemoryDistributeForService(Choice<OraAllDefaultNoneKeyword, Miberia.AnsiSql.AST.SqlName> forServiceOption, Comments comments = default(Comments))
        {
            return CreateInmemoryDistributeForService(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), Instance.Keyword(Ast.Keyword.Service, comments), forServiceOption);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryDistributeForService CreateInmemoryDistributeForService(Miberia.AnsiSql.AST.SqlKeyword @for, OraKeyword service, Choice<OraAllDefaultNoneKeyword, Miberia.AnsiSql.AST.SqlName> forServiceOption)
        {
            return new OraInmemoryDistributeForService(@for, service, forServiceOption);
        }
        #endregion
        #region <inmemoryDuplicate> Functions

        /// <summary>
        /// Passes through a choice between a DUPLICATE [ALL] node and a NO DUPLICATE node, each
        /// built by its own factory below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryDuplicate InmemoryDuplicate(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate)
        {
            return CreateInmemoryDuplicate(duplicateOrNoDuplicate);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryDuplicate CreateInmemoryDuplicate(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate)
        {
            return new OraInmemoryDuplicate(duplicateOrNoDuplicate);
        }
        #endregion
        #region <inmemoryDuplicateAll> Functions

        /// <summary>
        /// Always creates DUPLICATE. ALL follows when the flag is true and is left out when it is
        /// false; when the flag is null, the choice falls to inmemoryDuplicateAllAllDefaultValue.
        /// For example, all = false gives DUPLICATE alone even if that field is true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryDuplicateAll InmemoryDuplicateAll(bool? all = default(bool?), Comments comments = default(Comments))
        {
            return CreateInmemoryDuplicateAll(Instance.Keyword(Ast.Keyword.Duplicate, comments), ((all ?? inmemoryDuplicateAllAllDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryDuplicateAll CreateInmemoryDuplicateAll(OraKeyword duplicate, Option<Miberia.AnsiSql.AST.SqlKeyword> all)
        {
            return new OraInmemoryDuplicateAll(duplicate, all);
        }
        #endregion
        #region <inmemoryMemcompress> Functions

        /// <summary>
        /// Passes through a three-way choice among MEMCOMPRESS FOR, NO MEMCOMPRESS and MEMCOMPRESS
        /// AUTO, each of which a factory in this class can build.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryMemcompress InmemoryMemcompress(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause)
        {
            return CreateInmemoryMemcompress(inmemoryMemcompressClause);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryMemcompress CreateInmemoryMemcompress(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause)
        {
            return new OraInmemoryMemcompress(inmemoryMemcompressClause);
        }
        #endregion
        #region <inmemoryMemcompressAuto> Functions

        /// <summary>
        /// Both keywords come from the Oracle set and get the same comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryMemcompressAuto InmemoryMemcompressAuto(Comments comments = default(Comments))
        {
            return CreateInmemoryMemcompressAuto(Instance.Keyword(Ast.Keyword.Memcompress, comments), Instance.Keyword(Ast.Keyword.Auto, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryMemcompressAuto CreateInmemoryMemcompressAuto(OraKeyword memcompress, OraKeyword auto)
        {
            return new OraInmemoryMemcompressAuto(memcompress, auto);
        }
        #endregion
        #region <inmemoryMemcompressFor> Functions

        /// <summary>
        /// MEMCOMPRESS is an Oracle keyword while FOR comes from the ANSI set. The caller supplies
        /// what follows FOR, either a single keyword or a query/capacity level node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryMemcompressFor InmemoryMemcompressFor(Choice<OraKeyword, OraQueryOrCapacityHighOrLowStatement> forStatement, Comments comments = default(Comments))
        {
            return CreateInmemoryMemcompressFor(Instance.Keyword(Ast.Keyword.Memcompress, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), forStatement);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryMemcompressFor CreateInmemoryMemcompressFor(OraKeyword memcompress, Miberia.AnsiSql.AST.SqlKeyword @for, Choice<OraKeyword, OraQueryOrCapacityHighOrLowStatement> forStatement)
        {
            return new OraInmemoryMemcompressFor(memcompress, @for, forStatement);
        }
        #endregion
        #region <inmemoryNoDuplicate> Functions

        /// <summary>
        /// NO comes from the ANSI keyword set and DUPLICATE from the Oracle set. NO MEMCOMPRESS and
        /// NO INMEMORY below pair the ANSI NO with an Oracle keyword in the same way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryNoDuplicate InmemoryNoDuplicate(Comments comments = default(Comments))
        {
            return CreateInmemoryNoDuplicate(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Ast.Keyword.Duplicate, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryNoDuplicate CreateInmemoryNoDuplicate(Miberia.AnsiSql.AST.SqlKeyword no, OraKeyword duplicate)
        {
            return new OraInmemoryNoDuplicate(no, duplicate);
        }
        #endregion
        #region <inmemoryNoMemcompress> Functions

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryNoMemcompress InmemoryNoMemcompress(Comments comments = default(Comments))
        {
            return CreateInmemoryNoMemcompress(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Ast.Keyword.Memcompress, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryNoMemcompress CreateInmemoryNoMemcompress(Miberia.AnsiSql.AST.SqlKeyword no, OraKeyword memcompress)
        {
            return new OraInmemoryNoMemcompress(no, memcompress);
        }
        #endregion
        #region <inmemoryOrNoInmemory> Functions

        /// <summary>
        /// Passes through the choice between an INMEMORY attributes node and a NO INMEMORY node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryOrNoInmemory InmemoryOrNoInmemory(Choice<OraInmemoryAttributes, OraNoInmemory> inmemoryOrNoInmemory)
        {
            return CreateInmemoryOrNoInmemory(inmemoryOrNoInmemory);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryOrNoInmemory CreateInmemoryOrNoInmemory(Choice<OraInmemoryAttributes, OraNoInmemory> inmemoryOrNoInmemory)
        {
            return new OraInmemoryOrNoInmemory(inmemoryOrNoInmemory);
        }
        #endregion
        #region <inmemoryPriority> Functions

        /// <summary>
        /// Emits PRIORITY, then the caller's level keyword, with the comments attached only to
        /// PRIORITY.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryPriority InmemoryPriority(OraCriticalHighLowMediumNoneKeyword keyword, Comments comments = default(Comments))
        {
            return CreateInmemoryPriority(Instance.Keyword(Ast.Keyword.Priority, comments), keyword);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryPriority CreateInmemoryPriority(OraKeyword priority, OraCriticalHighLowMediumNoneKeyword keyword)
        {
            return new OraInmemoryPriority(priority, keyword);
        }
        #endregion
        #region <inmemoryTableClause> Functions

        /// <summary>
        /// A null list of column items becomes empty, which the Create step then treats as the
        /// no-content case.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInmemoryTableClause InmemoryTableClause(Sequence<OraInmemoryColumItem> inmemoryColumns = null)
        {
            return CreateInmemoryTableClause((inmemoryColumns) ?? Sequence<OraInmemoryColumItem>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInmemoryTableClause CreateInmemoryTableClause(Sequence<OraInmemoryColumItem> inmemoryColumns)
        {
            // Same rule as the heap-organized clause: no items means the ref overload with a
            // default location.
            if (inmemoryColumns.IsEmpty)
            {
                LocationInfo location = default(LocationInfo);
                return new OraInmemoryTableClause(inmemoryColumns, ref location);
            }
            return new OraInmemoryTableClause(inmemoryColumns);
        }
        #endregion

        #region <mappingPctthresholdPrefix> Functions

        /// <summary>
        /// Passes through one index-organized table item: a mapping table clause, a PCTTHRESHOLD
        /// integer or prefix compression. IndexOrgTableClause collects these items into its
        /// sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMappingPctthresholdPrefix MappingPctthresholdPrefix(Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> indexOrgTableClauseItem)
        {
            return CreateMappingPctthresholdPrefix(indexOrgTableClauseItem);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMappingPctthresholdPrefix CreateMappingPctthresholdPrefix(Choice<OraMappingTableClause, OraPctthresholdInteger, OraPrefixCompression> indexOrgTableClauseItem)
        {
            return new OraMappingPctthresholdPrefix(indexOrgTableClauseItem);
        }
        #endregion
        #region <mappingTable> Functions

        /// <summary>
        /// Emits MAPPING from the Oracle set and TABLE from the ANSI set, both with the same
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMappingTable MappingTable(Comments comments = default(Comments))
        {
            return CreateMappingTable(Instance.Keyword(Ast.Keyword.Mapping, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMappingTable CreateMappingTable(OraKeyword mapping, Miberia.AnsiSql.AST.SqlKeyword table)
        {
            return new OraMappingTable(mapping, table);
        }
        #endregion
        #region <mappingTableClause> Functions

        /// <summary>
        /// The choice is between the MAPPING TABLE node built above and a single keyword node from
        /// the caller; nothing here checks which keyword it is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMappingTableClause MappingTableClause(Choice<OraMappingTable, OraKeyword> mappingNoMapping)
        {
            return CreateMappingTableClause(mappingNoMapping);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMappingTableClause CreateMappingTableClause(Choice<OraMappingTable, OraKeyword> mappingNoMapping)
        {
            return new OraMappingTableClause(mappingNoMapping);
        }
        #endregion
        #region <noInmemory> Functions

        /// <summary>
        /// Builds NO INMEMORY, the second branch of the InmemoryOrNoInmemory choice, with the same
        /// comments on both keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraNoInmemory NoInmemory(Comments comments = default(Comments))
        {
            return CreateNoInmemory(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Ast.Keyword.Inmemory, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraNoInmemory CreateNoInmemory(Miberia.AnsiSql.AST.SqlKeyword no, OraKeyword inmemory)
        {
            return new OraNoInmemory(no, inmemory);
        }
        #endregion
    }
}
