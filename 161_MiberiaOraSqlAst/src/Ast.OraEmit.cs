/*
 * Builds Oracle-specific SQL syntax-tree nodes for table partition items, object-identifier
 * clauses, XMLType tables and triggers. The methods come in pairs. Each public method takes the
 * meaningful parts of a node, creates the fixed keyword and punctuator tokens itself, fills in
 * defaults, and hands everything to an internal Create method. That Create method only calls the
 * node constructor, passing the parts in the order the node expects. Tokens come from the shared
 * SqlEmit.Instance and OraEmit.Instance rather than from this, and one comments value is attached
 * to every token that a single call makes.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        /// <summary>
        /// Wraps a deferred segment creation setting in a partition item. There is no public
        /// wrapper beside it here, so callers in this assembly build the item directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTablePartitionDeferredSegmentItem CreateTablePartitionDeferredSegmentItem(OraDeferredSegmentCreation deferredSegmentCreation)
            => new OraTablePartitionDeferredSegmentItem(deferredSegmentCreation);
        /// <summary>
        /// Entry point for a partition description option item. A null or omitted sequence is
        /// replaced with Sequence.Empty, so the Create method below never receives null. That
        /// matters because it reads IsEmpty straight away.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTablePartitionDescriptionOptionItem TablePartitionDescriptionOptionItem(Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence = default(Sequence<OraTablePartitionDescriptionOption>))
            => this.CreateTablePartitionDescriptionOptionItem(tableDescriptionOptionsSequence == null ? Sequence<OraTablePartitionDescriptionOption>.Empty : tableDescriptionOptionsSequence);
        /// <summary>
        /// Picks a constructor overload from whether the options are present. Passing null here,
        /// instead of going through the public wrapper, is not guarded.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTablePartitionDescriptionOptionItem CreateTablePartitionDescriptionOptionItem(Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence)
        {
            // An empty sequence carries no tokens for the node to take a position from, so this
            // branch supplies a location of its own.
            if (tableDescriptionOptionsSequence.IsEmpty)
            {
                // The default LocationInfo is put in a local because the constructor takes it by
                // ref, and a default expression cannot be passed by reference.
                var locationInfo = default(LocationInfo);
                return new OraTablePartitionDescriptionOptionItem(tableDescriptionOptionsSequence, ref locationInfo);
            }
            // With at least one option, the overload without an explicit location is used.
            return new OraTablePartitionDescriptionOptionItem(tableDescriptionOptionsSequence);
        }
        /// <summary>
        /// Wraps an ILM clause in a partition item. It adds no tokens and passes the clause through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTablePartitionIlmClauseItem TablePartitionIlmClauseItem(OraIlmClause ilmClause)
            => this.CreateTablePartitionIlmClauseItem(ilmClause);
        /// <summary>
        /// Direct constructor call with the same single argument as the public method above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTablePartitionIlmClauseItem CreateTablePartitionIlmClauseItem(OraIlmClause ilmClause)
            => new OraTablePartitionIlmClauseItem(ilmClause);
        /// <summary>
        /// Wraps an indexing clause in a partition item. Like the other single-clause partition
        /// items, it adds no keywords of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTablePartitionIndexingClauseItem TablePartitionIndexingClauseItem(OraIndexingClause indexingClause)
            => this.CreateTablePartitionIndexingClauseItem(indexingClause);
        /// <summary>
        /// Direct constructor call for the indexing item.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTablePartitionIndexingClauseItem CreateTablePartitionIndexingClauseItem(OraIndexingClause indexingClause)
            => new OraTablePartitionIndexingClauseItem(indexingClause);
        /// <summary>
        /// Wraps an in-memory clause in a partition item, passing it through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTablePartitionInmemoryClauseItem TablePartitionInmemoryClauseItem(OraInmemoryClause inmemoryClause)
            => this.CreateTablePartitionInmemoryClauseItem(inmemoryClause);
        /// <summary>
        /// Direct constructor call for the in-memory item.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTablePartitionInmemoryClauseItem CreateTablePartitionInmemoryClauseItem(OraInmemoryClause inmemoryClause)
            => new OraTablePartitionInmemoryClauseItem(inmemoryClause);
        /// <summary>
        /// Wraps an internal-or-external keyword node in a partition item. The caller picks which
        /// keyword it is, since this method adds no token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTablePartitionInternalExternalItem TablePartitionInternalExternalItem(OraInternalExternalKeyword internalOrExternal)
            => this.CreateTablePartitionInternalExternalItem(internalOrExternal);
        /// <summary>
        /// Direct constructor call for the internal/external item.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTablePartitionInternalExternalItem CreateTablePartitionInternalExternalItem(OraInternalExternalKeyword internalOrExternal)
            => new OraTablePartitionInternalExternalItem(internalOrExternal);
        /// <summary>
        /// Wraps a read-only clause in a partition item, passing it through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTablePartitionReadOnlyClauseItem TablePartitionReadOnlyClauseItem(OraReadOnlyClause readOnlyClause)
            => this.CreateTablePartitionReadOnlyClauseItem(readOnlyClause);
        /// <summary>
        /// Direct constructor call for the read-only item.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTablePartitionReadOnlyClauseItem CreateTablePartitionReadOnlyClauseItem(OraReadOnlyClause readOnlyClause)
            => new OraTablePartitionReadOnlyClauseItem(readOnlyClause);
        /// <summary>
        /// A null or omitted clause is replaced by a segment attributes clause built from
        /// OraEmit.Instance with no arguments. The Create method below therefore always receives a
        /// clause object from this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTablePartitionSegmentAttributesItem TablePartitionSegmentAttributesItem(OraSegmentAttributesClause segmentAttributesClause = default(OraSegmentAttributesClause))
            => this.CreateTablePartitionSegmentAttributesItem(segmentAttributesClause ?? OraEmit.Instance.SegmentAttributesClause());
        /// <summary>
        /// Chooses the constructor overload by whether the clause has a start token. A clause with
        /// nothing in it, such as the default made by the wrapper above, may report no start.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTablePartitionSegmentAttributesItem CreateTablePartitionSegmentAttributesItem(OraSegmentAttributesClause segmentAttributesClause)
        {
            // GetStart is read from the clause itself, so this call expects a non-null clause. The
            // public wrapper guarantees that; a direct caller must as well.
            if (segmentAttributesClause.GetStart() == null)
            {
                // As with the description option item, a default LocationInfo is passed by ref
                // when the clause has no start token to locate the node by.
                var locationInfo = default(LocationInfo);
                return new OraTablePartitionSegmentAttributesItem(segmentAttributesClause, ref locationInfo);
            }
            return new OraTablePartitionSegmentAttributesItem(segmentAttributesClause);
        }
        /// <summary>
        /// Builds an OBJECT IDENTIFIER IS clause around the given unique specification. OBJECT and
        /// IS come from the ANSI keyword set through SqlEmit, and IDENTIFIER comes from the Oracle
        /// keyword set through OraEmit. All three tokens carry the same comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOidClause OidClause(SqlUniqueSpecification uniqueSpecification, Comments comments = default(Comments))
            => this.CreateOidClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Identifier, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments), uniqueSpecification);
        /// <summary>
        /// Constructor order is object keyword, identifier keyword, is keyword, then the
        /// specification, which matches the order of the emitted text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOidClause CreateOidClause(SqlKeyword @object, OraKeyword identifier, SqlKeyword @is, SqlUniqueSpecification uniqueSpecification)
            => new OraOidClause(@object, identifier, @is, uniqueSpecification);
        /// <summary>
        /// Builds an OIDINDEX clause with an optional index name and a parenthesised list of
        /// physical attributes. Both parentheses are always created, so an omitted attribute list
        /// still gives OIDINDEX followed by an empty pair of parentheses. A null list becomes
        /// Sequence.Empty, and the index name is wrapped with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOidIndexClause OidIndexClause(SqlName indexName = default(SqlName), Sequence<SqlClause> physicalAttributesItems = default(Sequence<SqlClause>), Comments comments = default(Comments))
            => this.CreateOidIndexClause(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Oidindex, comments), Option.New(indexName), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), physicalAttributesItems == null ? Sequence<SqlClause>.Empty : physicalAttributesItems, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        /// <summary>
        /// Parts arrive in text order: the keyword, the optional name, the left parenthesis, the
        /// attributes, then the right parenthesis.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOidIndexClause CreateOidIndexClause(OraKeyword oidindex, Option<SqlName> indexName, SqlPunctuator lpar, Sequence<SqlClause> physicalAttributesItems, SqlPunctuator rpar)
            => new OraOidIndexClause(oidindex, indexName, lpar, physicalAttributesItems, rpar);
        /// <summary>
        /// Builds an OF XMLTYPE table node. Only the two leading keywords are fixed. Each of the
        /// eight remaining parts is optional, defaults to null and is wrapped with Option.New
        /// before being passed on, so any mix of them may be given, including none. OF comes from
        /// SqlEmit and XMLTYPE from OraEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraXmlTypeTable XmlTypeTable(SqlTableElementList objectProperties = default(SqlTableElementList), OraXmlTypeWithStorage xmlTypeWithStorage = default(OraXmlTypeWithStorage), OraXMLSchemaSpec xmlSchemaSpec = default(OraXMLSchemaSpec), OraXMLTypeVirtualColumns virtualColumns = default(OraXMLTypeVirtualColumns), OraTableOnCommitRows commitRows = default(OraTableOnCommitRows), OraOidClause oidClause = default(OraOidClause), OraOidIndexClause oidIndexClause = default(OraOidIndexClause), OraPhysicalAndTableProperties physicalAndTableProperty = default(OraPhysicalAndTableProperties), Comments comments = default(Comments))
            => this.CreateXmlTypeTable(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.XMLType, comments), Option.New(objectProperties), Option.New(xmlTypeWithStorage), Option.New(xmlSchemaSpec), Option.New(virtualColumns), Option.New(commitRows), Option.New(oidClause), Option.New(oidIndexClause), Option.New(physicalAndTableProperty));
        /// <summary>
        /// The ten constructor arguments keep the order of the public parameters, with the two
        /// keywords placed first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXmlTypeTable CreateXmlTypeTable(SqlKeyword of, OraKeyword xMLType, Option<SqlTableElementList> objectProperties, Option<OraXmlTypeWithStorage> xmlTypeWithStorage, Option<OraXMLSchemaSpec> xmlSchemaSpec, Option<OraXMLTypeVirtualColumns> virtualColumns, Option<OraTableOnCommitRows> commitRows, Option<OraOidClause> oidClause, Option<OraOidIndexClause> oidIndexClause, Option<OraPhysicalAndTableProperties> physicalAndTableProperty)
            => new OraXmlTypeTable(of, xMLType, objectProperties, xmlTypeWithStorage, xmlSchemaSpec, virtualColumns, commitRows, oidClause, oidIndexClause, physicalAndTableProperty);
        /// <summary>
        /// Puts an XMLTYPE keyword before the given storage clause. The keyword takes the supplied
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraXmlTypeWithStorage XmlTypeWithStorage(OraXMLTypeStorage xmlTypeStorage, Comments comments = default(Comments))
            => this.CreateXmlTypeWithStorage(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.XMLType, comments), xmlTypeStorage);
        /// <summary>
        /// Direct constructor call with the keyword first and the storage clause second.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXmlTypeWithStorage CreateXmlTypeWithStorage(OraKeyword xMLType, OraXMLTypeStorage xmlTypeStorage)
            => new OraXmlTypeWithStorage(xMLType, xmlTypeStorage);
        /// <summary>
        /// Puts the caller's associate-or-disassociate keyword node before a newly created
        /// STATISTICS keyword. The comments apply only to STATISTICS, because the first keyword is
        /// passed in already built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraAssociatesStatisticsTriggerEvent AssociatesStatisticsTriggerEvent(OraAssociateDisassociateKeyword associateDissassociateKeyword, Comments comments = default(Comments))
            => this.CreateAssociatesStatisticsTriggerEvent(associateDissassociateKeyword, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Statistics, comments));
        /// <summary>
        /// Direct constructor call in text order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAssociatesStatisticsTriggerEvent CreateAssociatesStatisticsTriggerEvent(OraAssociateDisassociateKeyword associateDissassociateKeyword, SqlKeyword statistics)
            => new OraAssociatesStatisticsTriggerEvent(associateDissassociateKeyword, statistics);
        /// <summary>
        /// Builds a COMPOUND TRIGGER body. Its layout is COMPOUND, TRIGGER, an optional declare
        /// section, the timing point sections, END, and an optional trigger name. A null section
        /// list becomes Sequence.Empty, so a call with no arguments still yields COMPOUND TRIGGER
        /// ... END with nothing between.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraCompoundTrigger CompoundTrigger(SqlStat declareSection = default(SqlStat), Sequence<OraTimingPointSection> timingSection = default(Sequence<OraTimingPointSection>), SqlName triggerName = default(SqlName), Comments comments = default(Comments))
            => this.CreateCompoundTrigger(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Compound_, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trigger, comments), Option.New(declareSection), timingSection == null ? Sequence<OraTimingPointSection>.Empty : timingSection, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments), Option.New(triggerName));
        /// <summary>
        /// Takes the six parts in the order they appear in the trigger text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraCompoundTrigger CreateCompoundTrigger(OraKeyword compound_, SqlKeyword trigger, Option<SqlStat> declareSection, Sequence<OraTimingPointSection> timingSection, SqlKeyword end_, Option<SqlName> triggerName)
            => new OraCompoundTrigger(compound_, trigger, declareSection, timingSection, end_, triggerName);
        /// <summary>
        /// Builds the head of a CREATE TRIGGER statement: CREATE, an optional OR REPLACE, an
        /// optional editionable keyword, TRIGGER, then the name. The name is the only required
        /// argument and comes first among the parameters, although it is last in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraCreateTriggerStart CreateTriggerStart(SqlName name, SqlOrReplace orReplace = default(SqlOrReplace), OraNonEditionableKeyword editionableKeyword = default(OraNonEditionableKeyword), Comments comments = default(Comments))
            => this.CreateCreateTriggerStart(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Option.New(orReplace), Option.New(editionableKeyword), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trigger, comments), name);
        /// <summary>
        /// The constructor receives the parts in text order, unlike the parameter order of the
        /// public method above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraCreateTriggerStart CreateCreateTriggerStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword trigger, SqlName name)
            => new OraCreateTriggerStart(create, orReplace, editionableKeyword, trigger, name);
        /// <summary>
        /// Wraps a database event keyword as a trigger event, passing it through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraDatabaseTriggerEvent DatabaseTriggerEvent(OraDatabaseEventKeyword databaseEvent)
            => this.CreateDatabaseTriggerEvent(databaseEvent);
        /// <summary>
        /// Direct constructor call for the database trigger event.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraDatabaseTriggerEvent CreateDatabaseTriggerEvent(OraDatabaseEventKeyword databaseEvent)
            => new OraDatabaseTriggerEvent(databaseEvent);
        /// <summary>
        /// Wraps a DDL event keyword as a trigger event, passing it through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraDdlTriggerEvent DdlTriggerEvent(OraDdlEventKeyword ddlEvent)
            => this.CreateDdlTriggerEvent(ddlEvent);
        /// <summary>
        /// Direct constructor call for the DDL trigger event.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraDdlTriggerEvent CreateDdlTriggerEvent(OraDdlEventKeyword ddlEvent)
            => new OraDdlTriggerEvent(ddlEvent);
        /// <summary>
        /// Builds the EACH ROW timing option from two ANSI keywords, which share the given
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraEachRowTimingOption EachRowTimingOption(Comments comments = default(Comments))
            => this.CreateEachRowTimingOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Each, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments));
        /// <summary>
        /// Direct constructor call with EACH before ROW.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraEachRowTimingOption CreateEachRowTimingOption(SqlKeyword each, SqlKeyword row)
            => new OraEachRowTimingOption(each, row);
        /// <summary>
        /// Builds the FOR action time from a single ANSI keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraForActionTime ForActionTime(Comments comments = default(Comments))
            => this.CreateForActionTime(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments));
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraForActionTime CreateForActionTime(SqlKeyword @for)
            => new OraForActionTime(@for);
        /// <summary>
        /// Builds NESTED TABLE column OF. The caller supplies only the column name between the
        /// fixed keywords, and all three keywords share the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraNestedTableOfClause NestedTableOfClause(SqlName nestedTableColumn, Comments comments = default(Comments))
            => this.CreateNestedTableOfClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Nested, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), nestedTableColumn, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments));
        /// <summary>
        /// Direct constructor call in text order, with the column name between TABLE and OF.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraNestedTableOfClause CreateNestedTableOfClause(SqlKeyword nested, SqlKeyword table, SqlName nestedTableColumn, SqlKeyword of)
            => new OraNestedTableOfClause(nested, table, nestedTableColumn, of);
        /// <summary>
        /// Builds the SET CONTAINER trigger event. SET comes from the ANSI keyword set and
        /// CONTAINER from the Oracle one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraSetContainerTriggerEvent SetContainerTriggerEvent(Comments comments = default(Comments))
            => this.CreateSetContainerTriggerEvent(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Container, comments));
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraSetContainerTriggerEvent CreateSetContainerTriggerEvent(SqlKeyword @set, OraKeyword container)
            => new OraSetContainerTriggerEvent(@set, container);
        /// <summary>
        /// Builds the STATEMENT timing option from a single ANSI keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraStatementTimingOption StatementTimingOption(Comments comments = default(Comments))
            => this.CreateStatementTimingOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Statement, comments));
        /// <summary>
        /// Direct constructor call for the STATEMENT option.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraStatementTimingOption CreateStatementTimingOption(SqlKeyword statement)
            => new OraStatementTimingOption(statement);
        /// <summary>
        /// Pairs an action time with a timing option, either of which may be one of the options
        /// built above, such as FOR with EACH ROW. No tokens are added here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTimingPoint TimingPoint(SqlActionTime actionTime, IOraTimingPointOption timingOption)
            => this.CreateTimingPoint(actionTime, timingOption);
        /// <summary>
        /// Direct constructor call with the action time first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTimingPoint CreateTimingPoint(SqlActionTime actionTime, IOraTimingPointOption timingOption)
            => new OraTimingPoint(actionTime, timingOption);
        /// <summary>
        /// Builds one section of a compound trigger: the opening timing point, IS, BEGIN, the
        /// statements, an optional exception handler section, END, the closing timing point, and a
        /// semicolon. The caller passes both timing points, which are used as given, so the closing
        /// one names the section's end. A null statement list becomes Sequence.Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTimingPointSection TimingPointSection(OraTimingPoint timingPoint1, OraTimingPoint timingPoint2, Sequence<ISqlStatement> statements = default(Sequence<ISqlStatement>), SqlExceptionHandlerSection exception = default(SqlExceptionHandlerSection), Comments comments = default(Comments))
            => this.CreateTimingPointSection(timingPoint1, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments), statements == null ? Sequence<ISqlStatement>.Empty : statements, Option.New(exception), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments), timingPoint2, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments));
        /// <summary>
        /// The eight parts go to the constructor in text order, with the closing timing point
        /// between END and the semicolon.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTimingPointSection CreateTimingPointSection(OraTimingPoint timingPoint1, SqlKeyword @is, SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, OraTimingPoint timingPoint2, SqlPunctuator semicolon)
            => new OraTimingPointSection(timingPoint1, @is, begin, statements, exception, end_, timingPoint2, semicolon);
        /// <summary>
        /// Pairs a referencing option keyword with an AS clause for a transition table or variable,
        /// adding no tokens of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTransitionTableOrVariable TransitionTableOrVariable(OraReferencingOptionKeyword referencingOption, SqlAsClause asClause)
            => this.CreateTransitionTableOrVariable(referencingOption, asClause);
        /// <summary>
        /// Direct constructor call in the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTransitionTableOrVariable CreateTransitionTableOrVariable(OraReferencingOptionKeyword referencingOption, SqlAsClause asClause)
            => new OraTransitionTableOrVariable(referencingOption, asClause);
        /// <summary>
        /// Builds a trigger action from a required triggered statement and five optional clauses,
        /// each wrapped with Option.New. The statement comes first in this parameter list but last
        /// in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTriggerAction TriggerAction(SqlTriggeredStatement triggeredStatement, SqlForEachTriggeredAction forEach = default(SqlForEachTriggeredAction), OraTriggerEditionClause editionClause = default(OraTriggerEditionClause), OraTriggerOrderingClause orderingClause = default(OraTriggerOrderingClause), SqlEnableDisableKeyword enableDisable = default(SqlEnableDisableKeyword), SqlTriggeredWhen whenClause = default(SqlTriggeredWhen))
            => this.CreateTriggerAction(Option.New(forEach), Option.New(editionClause), Option.New(orderingClause), Option.New(enableDisable), Option.New(whenClause), triggeredStatement);
        /// <summary>
        /// Optional parts come in the node's order: for-each, edition, ordering, enable/disable,
        /// when. The triggered statement follows them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTriggerAction CreateTriggerAction(Option<SqlForEachTriggeredAction> forEach, Option<OraTriggerEditionClause> editionClause, Option<OraTriggerOrderingClause> orderingClause, Option<SqlEnableDisableKeyword> enableDisable, Option<SqlTriggeredWhen> whenClause, SqlTriggeredStatement triggeredStatement)
            => new OraTriggerAction(forEach, editionClause, orderingClause, enableDisable, whenClause, triggeredStatement);
        /// <summary>
        /// Builds a labelled PL/SQL block statement for a trigger. Null labels become
        /// Sequence.Empty. A null block is replaced by OraEmit.Instance.PlSqlBlock() called with no
        /// arguments, so the node always has a block object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTriggeredBlockStatement TriggeredBlockStatement(Sequence<SqlLabelTagged> labels = default(Sequence<SqlLabelTagged>), OraPlSqlBlock plSqlBlock = default(OraPlSqlBlock))
            => this.CreateTriggeredBlockStatement(labels == null ? Sequence<SqlLabelTagged>.Empty : labels, plSqlBlock ?? OraEmit.Instance.PlSqlBlock());
        /// <summary>
        /// Direct constructor call with the labels before the block.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTriggeredBlockStatement CreateTriggeredBlockStatement(Sequence<SqlLabelTagged> labels, OraPlSqlBlock plSqlBlock)
            => new OraTriggeredBlockStatement(labels, plSqlBlock);
        /// <summary>
        /// Puts the caller's forward-or-reverse keyword before a newly created CROSSEDITION
        /// keyword, which alone takes the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTriggerEditionClause TriggerEditionClause(OraForwardReverseKeyword forwardReverse, Comments comments = default(Comments))
            => this.CreateTriggerEditionClause(forwardReverse, OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Crossedition, comments));
        /// <summary>
        /// Direct constructor call in text order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTriggerEditionClause CreateTriggerEditionClause(OraForwardReverseKeyword forwardReverse, OraKeyword crossedition)
            => new OraTriggerEditionClause(forwardReverse, crossedition);
        /// <summary>
        /// Builds ON, a nested-table-of clause, then the table or view name. The nested clause is
        /// normally built with NestedTableOfClause above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTriggerOnNestedTable TriggerOnNestedTable(OraNestedTableOfClause nestedTableClause, SqlName tableOrViewName, Comments comments = default(Comments))
            => this.CreateTriggerOnNestedTable(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), nestedTableClause, tableOrViewName);
        /// <summary>
        /// Direct constructor call with ON first, matching the text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTriggerOnNestedTable CreateTriggerOnNestedTable(SqlKeyword on, OraNestedTableOfClause nestedTableClause, SqlName tableOrViewName)
            => new OraTriggerOnNestedTable(on, nestedTableClause, tableOrViewName);
        /// <summary>
        /// Builds ON [PLUGGABLE] DATABASE. A null pluggable argument falls back to the field
        /// triggerOnPluggableDatabasePluggableDefaultValue. When the resulting flag is true, a
        /// PLUGGABLE keyword with the same comments is added; when it is false,
        /// Option&lt;OraKeyword&gt;.Empty is passed instead. For example, passing true gives ON
        /// PLUGGABLE DATABASE, and passing false gives ON DATABASE.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTriggerOnPluggableDatabase TriggerOnPluggableDatabase(bool? pluggable = default(bool?), Comments comments = default(Comments))
            => this.CreateTriggerOnPluggableDatabase(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), (!pluggable.HasValue ? this.triggerOnPluggableDatabasePluggableDefaultValue : pluggable.Value) ? Option.New(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Pluggable, comments)) : Option<OraKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments));
        /// <summary>
        /// Direct constructor call; the optional PLUGGABLE keyword sits between ON and DATABASE.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTriggerOnPluggableDatabase CreateTriggerOnPluggableDatabase(SqlKeyword on, Option<OraKeyword> pluggable, SqlKeyword database)
            => new OraTriggerOnPluggableDatabase(on, pluggable, database);
    }
}
