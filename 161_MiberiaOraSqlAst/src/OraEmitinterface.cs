/*
 * Builds Oracle SQL syntax tree nodes for XMLPI and XMLSERIALIZE calls, index creation clauses,
 * policy clauses and partitioned index descriptions. Each node has a public builder that takes
 * only the variable parts and creates the fixed keywords and punctuation itself. It wraps optional
 * arguments with Option.New or replaces a null sequence with the matching Empty, then passes
 * everything in source order to an internal Create method. That method only calls the node's
 * constructor. Oracle-only keywords come from this class's Instance, while shared keywords,
 * punctuators and operators come from SqlEmit.Instance.
 */
namespace Miberia.Ora.Sql.Ast;

public partial class OraEmit
{
    /// <summary>
    /// Builds XMLPI ( NAME target [,] [value] ), giving the same comments value to each token it
    /// makes. The comma depends on the bool: null falls back to the xmlPiCommaDefaultValue field,
    /// true creates a Comma punctuator, and false gives an empty Option. So comma: false with a
    /// valueExpr keeps the value without any separator token. valueExpr goes through Option.New
    /// whatever the comma choice is.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraXmlPi XmlPi(Miberia.AnsiSql.AST.SqlExpr target, bool? comma = default, Miberia.AnsiSql.AST.SqlExpr valueExpr = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateXmlPi(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.XmlPi, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments), target, (comma ?? xmlPiCommaDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlExpr>(valueExpr), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    /// <summary>
    /// Takes every token already built, so no keyword or punctuator is created here and no default
    /// field is read. The arguments reach the constructor in the same order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraXmlPi CreateXmlPi(OraKeyword xmlPi, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlKeyword name, Miberia.AnsiSql.AST.SqlExpr target, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> valueExpr, Miberia.AnsiSql.AST.SqlPunctuator rpar)
    {
        return new OraXmlPi(xmlPi, lpar, name, target, comma, valueExpr, rpar);
    }
    /// <summary>
    /// Produces XMLSERIALIZE ( documentContent valueExpr [AS type] [INDENT ...] ). The caller
    /// supplies documentContent as a built keyword node, and it sits right after the opening
    /// parenthesis. asType and indent are usually made with XmlSerializeAsType and
    /// XmlSerializeIndent below. Both go through Option.New whether or not they were given.
    /// XMLSERIALIZE is an Oracle keyword from Instance, while the parentheses come from
    /// SqlEmit.Instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraXmlSerialize XmlSerialize(OraXmlSerializeDocumentContentKeyword documentContent, Miberia.AnsiSql.AST.SqlExpr valueExpr, OraXmlSerializeAsType asType = default, OraXmlSerializeIndent indent = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateXmlSerialize(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.XmlSerialize, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), documentContent, valueExpr, Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraXmlSerializeAsType>(asType), Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraXmlSerializeIndent>(indent), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    /// <summary>
    /// Gets the optional AS and INDENT parts already wrapped as Options and forwards all seven
    /// arguments unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraXmlSerialize CreateXmlSerialize(OraKeyword xmlSerialize, Miberia.AnsiSql.AST.SqlPunctuator lpar, OraXmlSerializeDocumentContentKeyword documentContent, Miberia.AnsiSql.AST.SqlExpr valueExpr, Zenletia.Common.AST.Option<OraXmlSerializeAsType> asType, Zenletia.Common.AST.Option<OraXmlSerializeIndent> indent, Miberia.AnsiSql.AST.SqlPunctuator rpar)
    {
        return new OraXmlSerialize(xmlSerialize, lpar, documentContent, valueExpr, asType, indent, rpar);
    }
    /// <summary>
    /// Creates only the shared AS keyword (the Aas member), so the comments attach to that keyword
    /// alone. dataType is passed on exactly as the caller built it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraXmlSerializeAsType XmlSerializeAsType(Miberia.AnsiSql.AST.SqlDataType dataType, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateXmlSerializeAsType(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), dataType);
    }
    /// <summary>
    /// Pairs the prebuilt AS keyword with the data type; nothing is created or defaulted here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraXmlSerializeAsType CreateXmlSerializeAsType(Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlDataType dataType)
    {
        return new OraXmlSerializeAsType(aas, dataType);
    }

    /// <summary>
    /// Builds [NO] INDENT [SIZE = n]. For example, no: true with a size assign gives the tokens NO,
    /// INDENT, SIZE, =, n. no: null uses xmlSerializeIndentNoDefaultValue instead, and no: false
    /// leaves NO out as an empty Option. NO is a shared SQL keyword, while INDENT is an Oracle
    /// keyword taken from Instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraXmlSerializeIndent XmlSerializeIndent(bool? no = default, OraXmlSerializeSizeAssign sizeAssign = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateXmlSerializeIndent((no ?? xmlSerializeIndentNoDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty, Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Indent, comments), Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraXmlSerializeSizeAssign>(sizeAssign));
    }
    /// <summary>
    /// The NO keyword arrives as an Option, so this method does not repeat the bool decision made
    /// by the public builder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraXmlSerializeIndent CreateXmlSerializeIndent(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> no, OraKeyword indent, Zenletia.Common.AST.Option<OraXmlSerializeSizeAssign> sizeAssign)
    {
        return new OraXmlSerializeIndent(no, indent, sizeAssign);
    }
    /// <summary>
    /// Builds SIZE = sizeValue. The equals sign is made through Operator.Assign and stored under
    /// the constructor parameter named equal. sizeValue is required and is not wrapped in an
    /// Option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraXmlSerializeSizeAssign XmlSerializeSizeAssign(Miberia.AnsiSql.AST.SqlExpr sizeValue, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateXmlSerializeSizeAssign(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Size, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), sizeValue);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraXmlSerializeSizeAssign CreateXmlSerializeSizeAssign(Miberia.AnsiSql.AST.SqlKeyword size, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlExpr sizeValue)
    {
        return new OraXmlSerializeSizeAssign(size, equal, sizeValue);
    }
    /// <summary>
    /// Emits ADD POLICY followed by an optional policy clause. With no argument, the node still
    /// holds both keywords, and policyClause is whatever Option.New makes of the default.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    public OraAddPolicyClause AddPolicyClause(OraPolicyClause policyClause = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateAddPolicyClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments), Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraPolicyClause>(policyClause));
    }
    /// <summary>
    /// Forwards the two keywords and the wrapped clause in their source order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraAddPolicyClause CreateAddPolicyClause(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlKeyword policy, Zenletia.Common.AST.Option<OraPolicyClause> policyClause)
    {
        return new OraAddPolicyClause(add, policy, policyClause);
    }
    /// <summary>
    /// Pass-through: the Choice already holds one of its two compression alternatives. No tokens
    /// are created and there is no comments parameter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraAdvancedIndexCompression AdvancedIndexCompression(Zenletia.Common.AST.Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress)
    {
        return CreateAdvancedIndexCompression(compress);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraAdvancedIndexCompression CreateAdvancedIndexCompression(Zenletia.Common.AST.Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress)
    {
        return new OraAdvancedIndexCompression(compress);
    }
    /// <summary>
    /// Lays out tableName ( indexed columns ) FROM joined tables, then the where clause, an
    /// optional LOCAL part and the index attributes. Only the two parentheses and FROM are created
    /// here. Both comma lists and the attribute list fall back to their Empty sequences when null.
    /// So a call with only tableName and whereCondition still yields an empty pair of parentheses
    /// and a bare FROM. The ! operator only silences nullable warnings; the value is passed on as
    /// it is.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraBitmapJoinIndexClause BitmapJoinIndexClause(Miberia.AnsiSql.AST.SqlName? tableName, Miberia.AnsiSql.AST.SqlWhereClause? whereCondition, Zenletia.Common.AST.Sequence<OraNameOrAliasWithIndexExpr, Miberia.AnsiSql.AST.SqlComma> bitmapJoinIndexClauseSeq = default, Zenletia.Common.AST.Sequence<Miberia.Ora.Sql.Ast.OraNameWithAlias, Miberia.AnsiSql.AST.SqlComma> nameWithAliaSequence = default, OraLocalPartitionedIndex localPartitionedIndex = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> indexAttributes = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateBitmapJoinIndexClause(tableName, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), bitmapJoinIndexClauseSeq ?? Zenletia.Common.AST.Sequence<OraNameOrAliasWithIndexExpr, Miberia.AnsiSql.AST.SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), nameWithAliaSequence ?? Zenletia.Common.AST.Sequence<Miberia.Ora.Sql.Ast.OraNameWithAlias, Miberia.AnsiSql.AST.SqlComma>.Empty, whereCondition!, Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraLocalPartitionedIndex>(localPartitionedIndex), indexAttributes ?? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause>.Empty);
    }
    /// <summary>
    /// Gets every list already defaulted and every token already built, then forwards them in
    /// constructor order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraBitmapJoinIndexClause CreateBitmapJoinIndexClause(Miberia.AnsiSql.AST.SqlName? tableName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraNameOrAliasWithIndexExpr, Miberia.AnsiSql.AST.SqlComma> bitmapJoinIndexClauseSeq, Miberia.AnsiSql.AST.SqlPunctuator rpar, Miberia.AnsiSql.AST.SqlKeyword from, Zenletia.Common.AST.Sequence<Miberia.Ora.Sql.Ast.OraNameWithAlias, Miberia.AnsiSql.AST.SqlComma> nameWithAliaSequence, Miberia.AnsiSql.AST.SqlWhereClause whereCondition, Zenletia.Common.AST.Option<OraLocalPartitionedIndex> localPartitionedIndex, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> indexAttributes)
    {
        return new OraBitmapJoinIndexClause(tableName!, lpar, bitmapJoinIndexClauseSeq, rpar, from, nameWithAliaSequence, whereCondition!, localPartitionedIndex, indexAttributes);
    }
    /// <summary>
    /// Builds CLUSTER clusterName followed by attributes. A null attribute list becomes
    /// Sequence&lt;SqlClause&gt;.Empty, so the constructor gets a sequence rather than null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraClusterIndexClause ClusterIndexClause(Miberia.AnsiSql.AST.SqlName? clusterName, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> indexAttributes = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateClusterIndexClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cluster, comments), clusterName!, indexAttributes ?? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause>.Empty);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraClusterIndexClause CreateClusterIndexClause(Miberia.AnsiSql.AST.SqlKeyword cluster, Miberia.AnsiSql.AST.SqlName clusterName, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> indexAttributes)
    {
        return new OraClusterIndexClause(cluster, clusterName, indexAttributes);
    }
    /// <summary>
    /// COMPRESS and ADVANCED are both Oracle keywords from Instance and share the comments. The
    /// high-or-low keyword comes already built from the caller.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraCompressAdvanced CompressAdvanced(OraHighOrLowKeyword highOrLow, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateCompressAdvanced(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Compress, comments), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Advanced, comments), highOrLow);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCompressAdvanced CreateCompressAdvanced(OraKeyword compress, OraKeyword advanced, OraHighOrLowKeyword highOrLow)
    {
        return new OraCompressAdvanced(compress, advanced, highOrLow);
    }
    /// <summary>
    /// Pass-through: the Choice holds either the tracking statistics clause or the ON function name
    /// node, and it reaches the constructor unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    public OraConditionClause ConditionClause(Zenletia.Common.AST.Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice)
    {
        return CreateConditionClause(conditionClauseChoice);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraConditionClause CreateConditionClause(Zenletia.Common.AST.Choice<OraTrackingStatisticsClause, OraOnPlSqlFunctionName> conditionClauseChoice)
    {
        return new OraConditionClause(conditionClauseChoice);
    }
    /// <summary>
    /// Wraps one prebuilt keyword node. No token is created and no comments are taken.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraCreateIndexProperties CreateIndexProperties(OraUniqueBitmapMultivalueKeyword keyw)
    {
        return CreateCreateIndexProperties(keyw);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCreateIndexProperties CreateCreateIndexProperties(OraUniqueBitmapMultivalueKeyword keyw)
    {
        return new OraCreateIndexProperties(keyw);
    }
    /// <summary>
    /// Orders tokens as CREATE [properties] INDEX [name] [ILM clause] ON definition [options].
    /// properties, indexName and ilm go through Option.New. A null option list becomes the empty
    /// ISqlCreateIndexOption sequence. CREATE, INDEX and ON come from SqlEmit.Instance and all
    /// receive the same comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraCreateIndexStatement CreateIndexStatement(Miberia.AnsiSql.AST.SqlIndexDefinition indexDefinition, Miberia.AnsiSql.AST.SqlCreateIndexProperties properties = default, Miberia.AnsiSql.AST.SqlName indexName = default, OraIlmClause ilm = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlCreateIndexOption> indexOption = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateCreateIndexStatement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlCreateIndexProperties>(properties), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlName>(indexName!), Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraIlmClause>(ilm), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), indexDefinition!, indexOption ?? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlCreateIndexOption>.Empty);
    }
    /// <summary>
    /// Gets the three optional parts as Options and the option list already non-null, then forwards
    /// all eight arguments in source order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCreateIndexStatement CreateCreateIndexStatement(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlCreateIndexProperties> properties, Miberia.AnsiSql.AST.SqlKeyword index, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> indexName, Zenletia.Common.AST.Option<OraIlmClause> ilm, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlIndexDefinition indexDefinition, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlCreateIndexOption> indexOption)
    {
        return new OraCreateIndexStatement(create, properties, index, indexName, ilm, on, indexDefinition, indexOption);
    }
    /// <summary>
    /// The caller supplies the leading keyword node. Only INVALIDATION is created, so the comments
    /// attach to that word alone.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraDeferredImmediateInvalidation DeferredImmediateInvalidation(OraImmediateOrDeferredKeyword immediateOrDeferred, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateDeferredImmediateInvalidation(immediateOrDeferred, Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Invalidation, comments));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraDeferredImmediateInvalidation CreateDeferredImmediateInvalidation(OraImmediateOrDeferredKeyword immediateOrDeferred, OraKeyword invalidation)
    {
        return new OraDeferredImmediateInvalidation(immediateOrDeferred, invalidation);
    }
    /// <summary>
    /// Places keyw first, then a newly created POLICY keyword, then policyName. The comments are
    /// given only to POLICY.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraDeleteOrEnableOrDisablePolicy DeleteOrEnableOrDisablePolicy(OraDeleteDisableEnableKeyword keyw, Miberia.AnsiSql.AST.SqlName policyName, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateDeleteOrEnableOrDisablePolicy(keyw, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments), policyName);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraDeleteOrEnableOrDisablePolicy CreateDeleteOrEnableOrDisablePolicy(OraDeleteDisableEnableKeyword keyw, Miberia.AnsiSql.AST.SqlKeyword policy, Miberia.AnsiSql.AST.SqlName policyName)
    {
        return new OraDeleteOrEnableOrDisablePolicy(keyw, policy, policyName);
    }
    /// <summary>
    /// Pass-through: the Choice holds either the advanced or the prefix compression node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    public OraIndexCompression IndexCompression(Zenletia.Common.AST.Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression)
    {
        return CreateIndexCompression(compression);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraIndexCompression CreateIndexCompression(Zenletia.Common.AST.Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression)
    {
        return new OraIndexCompression(compression);
    }
    /// <summary>
    /// Pass-through: the Choice holds either the STORE IN node or the partition sequence, and it is
    /// forwarded unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraIndexSubpartitionClause IndexSubpartitionClause(Zenletia.Common.AST.Choice<OraStoreIn, OraOnPartitionedTableSequence> storeInOrPartitionSequence)
    {
        return CreateIndexSubpartitionClause(storeInOrPartitionSequence);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraIndexSubpartitionClause CreateIndexSubpartitionClause(Zenletia.Common.AST.Choice<OraStoreIn, OraOnPartitionedTableSequence> storeInOrPartitionSequence)
    {
        return new OraIndexSubpartitionClause(storeInOrPartitionSequence);
    }
    /// <summary>
    /// Builds LOCAL with an optional parenthesised parameter list. Each parenthesis is decided on
    /// its own. null takes localDomainIndexClauseLparDefaultValue or
    /// localDomainIndexClauseRparDefaultValue, true creates the punctuator, and false leaves an
    /// empty Option. The parameter sequence is wrapped apart from both, so the caller keeps the
    /// parentheses and the list in step.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraLocalDomainIndexClause LocalDomainIndexClause(bool? lpar = default, OraPartitionODCIParametersSeq partitionODCIParametersSeq = default, bool? rpar = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateLocalDomainIndexClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments), ((lpar ?? localDomainIndexClauseLparDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty), Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraPartitionODCIParametersSeq>(partitionODCIParametersSeq), ((rpar ?? localDomainIndexClauseRparDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraLocalDomainIndexClause CreateLocalDomainIndexClause(Miberia.AnsiSql.AST.SqlKeyword local, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Option<OraPartitionODCIParametersSeq> partitionODCIParametersSeq, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
    {
        return new OraLocalDomainIndexClause(local, lpar, partitionODCIParametersSeq, rpar);
    }
    /// <summary>
    /// Builds the LOCAL keyword followed by an optional partitioned-table description.
    /// BitmapJoinIndexClause accepts this node for its localPartitionedIndex argument.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraLocalPartitionedIndex LocalPartitionedIndex(OraPartitionedTable partitionedTable = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateLocalPartitionedIndex(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments), Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraPartitionedTable>(partitionedTable));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraLocalPartitionedIndex CreateLocalPartitionedIndex(Miberia.AnsiSql.AST.SqlKeyword local, Zenletia.Common.AST.Option<OraPartitionedTable> partitionedTable)
    {
        return new OraLocalPartitionedIndex(local, partitionedTable);
    }
    /// <summary>
    /// Follows the same scheme as LocalDomainIndexClause, but reads
    /// localXMLIndexClauseLparDefaultValue and localXMLIndexClauseRparDefaultValue for the two
    /// parentheses. The parameter sequence paritionXMLIndexParametersClauseSeq is wrapped with
    /// Option.New.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraLocalXMLIndexClause LocalXMLIndexClause(bool? lpar = default, OraPartitionXMLIndexParametersClauseSeq paritionXMLIndexParametersClauseSeq = default, bool? rpar = default, Zenletia.Common.AST.Comments comments = default)
    {
        return CreateLocalXMLIndexClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments), ((lpar ?? localXMLIndexClauseLparDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty), Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraPartitionXMLIndexParametersClauseSeq>(paritionXMLIndexParametersClauseSeq), ((rpar ?? localXMLIndexClauseRparDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraLocalXMLIndexClause CreateLocalXMLIndexClause(Miberia.AnsiSql.AST.SqlKeyword local, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Option<OraPartitionXMLIndexParametersClauseSeq> paritionXMLIndexParametersClauseSeq, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
    {
        return new OraLocalXMLIndexClause(local, lpar, paritionXMLIndexParametersClauseSeq, rpar);
    }
    /// <summary>
    /// The public signature lists indexExpr first, but the Create method and the constructor take
    /// the optional alias first. Direct callers of CreateNameOrAliasWithIndexExpr must pass the
    /// alias Option before the column element.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    public OraNameOrAliasWithIndexExpr NameOrAliasWithIndexExpr(Miberia.AnsiSql.AST.SqlColumnNameElement indexExpr, Miberia.AnsiSql.AST.SqlAsCorrelationName nameOrAlias = default)
    {
        return CreateNameOrAliasWithIndexExpr(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlAsCorrelationName>(nameOrAlias), indexExpr);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraNameOrAliasWithIndexExpr CreateNameOrAliasWithIndexExpr(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> nameOrAlias, Miberia.AnsiSql.AST.SqlColumnNameElement indexExpr)
    {
        return new OraNameOrAliasWithIndexExpr(nameOrAlias, indexExpr);
    }
    /// <summary>
    /// Holds a table name and an optional alias. BitmapJoinIndexClause uses this node as the
    /// element type of its FROM list.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    public OraNameWithAlias NameWithAlias(Miberia.AnsiSql.AST.SqlName tableName, Miberia.AnsiSql.AST.SqlAsCorrelationName alias = default)
    {
        return CreateNameWithAlias(tableName, Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlAsCorrelationName>(alias));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraNameWithAlias CreateNameWithAlias(Miberia.AnsiSql.AST.SqlName tableName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> alias)
    {
        return new OraNameWithAlias(tableName, alias);
    }
    /// <summary>
    /// A null partitionSequence is replaced by this class's OnPartitionedTableSequence called with
    /// both arguments at their defaults. So the constructor gets a sequence node even when only
    /// storeIn is given. storeIn itself is only wrapped with Option.New.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    public OraOnCompPartitionedTable OnCompPartitionedTable(OraStoreIn storeIn = default, OraOnPartitionedTableSequence partitionSequence = default)
    {
        return CreateOnCompPartitionedTable(Zenletia.Common.AST.Option.New<Miberia.Ora.Sql.Ast.OraStoreIn>(storeIn), partitionSequence ?? Instance.OnPartitionedTableSequence(default, default));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraOnCompPartitionedTable CreateOnCompPartitionedTable(Zenletia.Common.AST.Option<OraStoreIn> storeIn, OraOnPartitionedTableSequence partitionSequence)
    {
        return new OraOnCompPartitionedTable(storeIn, partitionSequence);
    }
    /// <summary>
    /// Pass-through: the Choice holds either the STORE IN node or the partition sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraOnHashPartitionedTable OnHashPartitionedTable(Zenletia.Common.AST.Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence)
    {
        return CreateOnHashPartitionedTable(listOrRangePartitionSequence);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraOnHashPartitionedTable CreateOnHashPartitionedTable(Zenletia.Common.AST.Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence)
    {
        return new OraOnHashPartitionedTable(listOrRangePartitionSequence);
    }
    /// <summary>
    /// A null description is replaced by OnPartitionedTableItemDescription with all four arguments
    /// at their defaults, so the Create method never gets null for it. ident is wrapped as an
    /// Option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraOnPartitionedTableItem OnPartitionedTableItem(Miberia.AnsiSql.AST.SqlName ident = default, OraOnPartitionedTableItemDescription partitionDescription = default)
    {
        return CreateOnPartitionedTableItem(Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlName>(ident), partitionDescription ?? Instance.OnPartitionedTableItemDescription(default, default, default, default));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraOnPartitionedTableItem CreateOnPartitionedTableItem(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription)
    {
        // Neither part offers a starting element when ident is empty and GetStart on the
        // description returns null. In that case the constructor overload that takes an explicit
        // LocationInfo is used. A call with no ident takes this branch only when the description
        // also has no start.
        if (!ident.HasValue && partitionDescription.GetStart() is null)
        {
            // default(LocationInfo) is stored in a local because the overload takes it by ref,
            // which requires an assignable variable.
            Zenletia.Common.AST.LocationInfo locationInfo = default(Zenletia.Common.AST.LocationInfo);
            return new OraOnPartitionedTableItem(ident, partitionDescription, ref locationInfo);
        }
        // At least one part has a start here, so the overload without a LocationInfo is used.
        return new OraOnPartitionedTableItem(ident, partitionDescription);
    }
}
