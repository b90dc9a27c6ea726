    /*
     * Builds Oracle SQL syntax tree nodes for version, worker id, XML tag, caching, encryption,
     * LOB storage, access parameter and constraint-item clauses. Each node kind has a public
     * method and an internal Create method. The public method makes any fixed keyword, operator or
     * punctuator tokens, replaces null sequence arguments with empty sequences, wraps other
     * optional arguments in Option, and passes everything to the Create method, which calls the
     * node's constructor. ANSI tokens come from SqlEmit.Instance, while Oracle-only keywords come
     * from Instance with the Ast.Keyword set. A few Create methods choose a constructor overload
     * that takes a default LocationInfo by reference when every part they receive is empty.
     */
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;

    namespace Miberia.Ora.Sql.Ast
    {
        public partial class OraEmit : Zenletia.Common.AST.Emit
        {
            /// <summary>
            /// Builds VERSION, optionally followed by =, then the caller's version option. A null
            /// equal falls back to the class's default flag. True adds an Equal operator token and
            /// false passes an empty Option. The same comments value goes to both the keyword and
            /// the operator. Every method in this class carries ExcludeFromCodeCoverage, so none of
            /// them count toward coverage figures.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraVersionClause VersionClause(IOraVersionOption versionOption, bool? equal = default, Comments comments = default)
            {
                // The true branch yields a SqlOperator and the false branch an
                // Option<SqlOperator>, so the conditional relies on the operator converting to
                // Option<SqlOperator>.
                return CreateVersionClause(
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Version, comments),
                    (equal ?? versionClauseEqualDefaultValue)
                        ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments)
                        : Option<SqlOperator>.Empty,
                    versionOption);
            }

            /// <summary>
            /// Takes finished tokens and does not apply the default for equal, so whoever calls it
            /// decides whether the operator is present.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal OraVersionClause CreateVersionClause(SqlKeyword version, Option<SqlOperator> equal, IOraVersionOption versionOption)
            {
                return new OraVersionClause(version, equal, versionOption);
            }

            /// <summary>
            /// Wraps any SQL expression as the version string without adding a keyword, so its
            /// literal form is whatever the expression already holds.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraVersionString VersionString(SqlExpr version)
            {
                return CreateVersionString(version);
            }

            [ExcludeFromCodeCoverage]
            internal OraVersionString CreateVersionString(SqlExpr version)
            {
                return new OraVersionString(version);
            }

            /// <summary>
            /// WORKERID comes from the Oracle keyword set, and the number stays a signed numeric
            /// literal, so any sign is carried by the literal itself.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraWorkeridClause WorkeridClause(SqlSignedNumericLiteral number, Comments comments = default)
            {
                return CreateWorkeridClause(Instance.Keyword(Ast.Keyword.Workerid, comments), number);
            }

            [ExcludeFromCodeCoverage]
            internal OraWorkeridClause CreateWorkeridClause(OraKeyword workerid, SqlSignedNumericLiteral number)
            {
                return new OraWorkeridClause(workerid, number);
            }

            /// <summary>
            /// Pairs the Oracle XMLTAG keyword with the caller's literal, which is stored as given.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraXmlTag XmlTag(SqlLiteral literal, Comments comments = default)
            {
                return CreateXmlTag(Instance.Keyword(Ast.Keyword.XMLTag, comments), literal);
            }

            [ExcludeFromCodeCoverage]
            internal OraXmlTag CreateXmlTag(OraKeyword xmlTag, SqlLiteral literal)
            {
                return new OraXmlTag(xmlTag, literal);
            }

            /// <summary>
            /// Holds either a CACHE READS node or a cache/nocache keyword, plus a logging clause.
            /// The clause defaults to null and is wrapped in an Option before it reaches the Create
            /// method.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraCacheNoCacheCacheReads CacheNoCacheCacheReads(Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache, OraLoggingClause loggingClause = null)
            {
                return CreateCacheNoCacheCacheReads(cacheReadsOrCacheNoCache, Option.New<OraLoggingClause>(loggingClause));
            }

            [ExcludeFromCodeCoverage]
            internal OraCacheNoCacheCacheReads CreateCacheNoCacheCacheReads(Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache, Option<OraLoggingClause> loggingClause)
            {
                return new OraCacheNoCacheCacheReads(cacheReadsOrCacheNoCache, loggingClause);
            }

            /// <summary>
            /// Both CACHE and READS are ANSI keywords, and both receive the same comments value.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraCacheReads CacheReads(Comments comments = default)
            {
                return CreateCacheReads(
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cache, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Reads, comments));
            }

            [ExcludeFromCodeCoverage]
            internal OraCacheReads CreateCacheReads(SqlKeyword cache, SqlKeyword reads)
            {
                return new OraCacheReads(cache, reads);
            }

            /// <summary>
            /// The ENABLE or DISABLE keyword comes from the caller. STORAGE is an Oracle keyword,
            /// while IN and ROW are ANSI keywords. The four tokens are passed in that order, which
            /// matches the clause text.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraEnableDisableStorageInRow EnableDisableStorageInRow(SqlEnableDisableKeyword enableDisable, Comments comments = default)
            {
                return CreateEnableDisableStorageInRow(
                    enableDisable,
                    Instance.Keyword(Ast.Keyword.Storage, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments));
            }

            [ExcludeFromCodeCoverage]
            internal OraEnableDisableStorageInRow CreateEnableDisableStorageInRow(SqlEnableDisableKeyword enableDisable, OraKeyword storage, SqlKeyword @in, SqlKeyword row)
            {
                return new OraEnableDisableStorageInRow(enableDisable, storage, @in, row);
            }

            /// <summary>
            /// The choice holds either a full column-encrypt node or a bare keyword, and it is
            /// passed through unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraEncryptDecrypt EncryptDecrypt(Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt)
            {
                return CreateEncryptDecrypt(encryptOrDecrypt);
            }

            [ExcludeFromCodeCoverage]
            internal OraEncryptDecrypt CreateEncryptDecrypt(Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt)
            {
                return new OraEncryptDecrypt(encryptOrDecrypt);
            }

            /// <summary>
            /// Pairs one of the chunk, pctversion or freepools keywords, as supplied by the caller,
            /// with a literal. The literal's value is not inspected here.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobChunkPctversionFreepools LobChunkPctversionFreepools(OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword, SqlLiteral integer)
            {
                return CreateLobChunkPctversionFreepools(chunkPctVersionFreepoolsKeyword, integer);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobChunkPctversionFreepools CreateLobChunkPctversionFreepools(OraChunkPctversionFreepoolsKeyword chunkPctVersionFreepoolsKeyword, SqlLiteral integer)
            {
                return new OraLobChunkPctversionFreepools(chunkPctVersionFreepoolsKeyword, integer);
            }

            /// <summary>
            /// Emits the Oracle COMPRESS keyword followed by the caller's level keyword.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobCompress LobCompress(OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword, Comments comments = default)
            {
                return CreateLobCompress(Instance.Keyword(Ast.Keyword.Compress, comments), highMediumLowKeyword);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobCompress CreateLobCompress(OraKeyword compress, OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword)
            {
                return new OraLobCompress(compress, highMediumLowKeyword);
            }

            /// <summary>
            /// The choice holds either a bare keyword or a full COMPRESS node built by LobCompress.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobCompressionClause LobCompressionClause(Choice<OraKeyword, OraLobCompress> keywordOrLobCompress)
            {
                return CreateLobCompressionClause(keywordOrLobCompress);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobCompressionClause CreateLobCompressionClause(Choice<OraKeyword, OraLobCompress> keywordOrLobCompress)
            {
                return new OraLobCompressionClause(keywordOrLobCompress);
            }

            /// <summary>
            /// Wraps the caller's deduplicate or keep-duplicates keyword without adding any token.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobDeduplicatedClause LobDeduplicatedClause(OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates)
            {
                return CreateLobDeduplicatedClause(deduplicatedOrKeepDuplicates);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobDeduplicatedClause CreateLobDeduplicatedClause(OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates)
            {
                return new OraLobDeduplicatedClause(deduplicatedOrKeepDuplicates);
            }

            /// <summary>
            /// The node holds only the Oracle LOB keyword, which carries the comments.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobKeywordAsParameter LobKeywordAsParameter(Comments comments = default)
            {
                return CreateLobKeywordAsParameter(Instance.Keyword(Ast.Keyword.Lob, comments));
            }

            [ExcludeFromCodeCoverage]
            internal OraLobKeywordAsParameter CreateLobKeywordAsParameter(OraKeyword lob)
            {
                return new OraLobKeywordAsParameter(lob);
            }

            /// <summary>
            /// A null items argument becomes Sequence.Empty, so the Create method always receives a
            /// sequence it can test for emptiness.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobParameters LobParameters(Sequence<OraLobParametersItem> items = null)
            {
                return CreateLobParameters(items ?? Sequence<OraLobParametersItem>.Empty);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobParameters CreateLobParameters(Sequence<OraLobParametersItem> items)
            {
                // With no items there is no child node to place. The overload taking a
                // LocationInfo by reference then gets a default value. For example,
                // LobParameters() passes Sequence.Empty, IsEmpty is true, and this branch runs.
                if (items.IsEmpty)
                {
                    var location = default(LocationInfo);
                    return new OraLobParameters(items, ref location);
                }
                return new OraLobParameters(items);
            }

            /// <summary>
            /// Emits RETENTION followed by an optional option node. A null retentionOpt is wrapped
            /// in an Option rather than passed as null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobRetentionClause LobRetentionClause(OraLobRetentionOption retentionOpt = null, Comments comments = default)
            {
                return CreateLobRetentionClause(Instance.Keyword(Ast.Keyword.Retention, comments), Option.New<OraLobRetentionOption>(retentionOpt));
            }

            [ExcludeFromCodeCoverage]
            internal OraLobRetentionClause CreateLobRetentionClause(OraKeyword retention, Option<OraLobRetentionOption> retentionOpt)
            {
                return new OraLobRetentionClause(retention, retentionOpt);
            }

            /// <summary>
            /// MIN comes from the ANSI keyword set, and the integer literal follows it unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobRetentionMin LobRetentionMin(SqlLiteral integer, Comments comments = default)
            {
                return CreateLobRetentionMin(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Min, comments), integer);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobRetentionMin CreateLobRetentionMin(SqlKeyword min, SqlLiteral integer)
            {
                return new OraLobRetentionMin(min, integer);
            }

            /// <summary>
            /// The choice holds either an OraAutoMaxNoneKeyword or a MIN node from LobRetentionMin.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobRetentionOption LobRetentionOption(Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin)
            {
                return CreateLobRetentionOption(keywordOrMin);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobRetentionOption CreateLobRetentionOption(Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin)
            {
                return new OraLobRetentionOption(keywordOrMin);
            }

            /// <summary>
            /// Combines a tablespace clause or LOB parameters with a storage clause. The storage
            /// clause defaults to null and is wrapped in an Option.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobParameterOrTablespace LobParameterOrTablespace(Choice<OraTablespaceClause, OraLobParameters> property, OraStorageClause storage = null)
            {
                return CreateLobParameterOrTablespace(property, Option.New<OraStorageClause>(storage));
            }

            [ExcludeFromCodeCoverage]
            internal OraLobParameterOrTablespace CreateLobParameterOrTablespace(Choice<OraTablespaceClause, OraLobParameters> property, Option<OraStorageClause> storage)
            {
                return new OraLobParameterOrTablespace(property, storage);
            }

            /// <summary>
            /// Handles null the same way as LobParameters: it becomes Sequence.Empty before the
            /// Create method tests for emptiness.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobParameterOrTablespaceSeq LobParameterOrTablespaceSeq(Sequence<OraLobParameterOrTablespace> parameterOrTablespace = null)
            {
                return CreateLobParameterOrTablespaceSeq(parameterOrTablespace ?? Sequence<OraLobParameterOrTablespace>.Empty);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobParameterOrTablespaceSeq CreateLobParameterOrTablespaceSeq(Sequence<OraLobParameterOrTablespace> parameterOrTablespace)
            {
                // An empty sequence takes the constructor overload with a default LocationInfo
                // passed by reference. Any other sequence uses the plain constructor.
                if (parameterOrTablespace.IsEmpty)
                {
                    var location = default(LocationInfo);
                    return new OraLobParameterOrTablespaceSeq(parameterOrTablespace, ref location);
                }
                return new OraLobParameterOrTablespaceSeq(parameterOrTablespace);
            }

            /// <summary>
            /// Builds the token order LOB ( name ) STORE AS, then the optional secure or basic-file
            /// keyword and the optional second part. The same comments value is handed to all six
            /// generated tokens.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobPartitioningStorage LobPartitioningStorage(SqlName lobItemName, OraSecureBasicFileKeyword secureOrBasicFile = null, OraLobPartitioningStoragePart partTwo = null, Comments comments = default)
            {
                return CreateLobPartitioningStorage(
                    Instance.Keyword(Ast.Keyword.Lob, comments),
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                    lobItemName,
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                    Instance.Keyword(Ast.Keyword.Store, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
                    Option.New<OraSecureBasicFileKeyword>(secureOrBasicFile),
                    Option.New<OraLobPartitioningStoragePart>(partTwo));
            }

            /// <summary>
            /// The arguments follow the constructor's order exactly, so they must stay in textual
            /// order.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal OraLobPartitioningStorage CreateLobPartitioningStorage(OraKeyword lob, SqlPunctuator lpar, SqlName lobItemName, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureOrBasicFile, Option<OraLobPartitioningStoragePart> partTwo)
            {
                return new OraLobPartitioningStorage(lob, lpar, lobItemName, rpar, store, aas, secureOrBasicFile, partTwo);
            }

            /// <summary>
            /// The choice holds either varray column properties or a LOB partitioning storage node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobPartitioningStorageOrVarrayColProperties LobPartitioningStorageOrVarrayColProperties(Choice<OraVarrayColProperties, OraLobPartitioningStorage> item)
            {
                return CreateLobPartitioningStorageOrVarrayColProperties(item);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobPartitioningStorageOrVarrayColProperties CreateLobPartitioningStorageOrVarrayColProperties(Choice<OraVarrayColProperties, OraLobPartitioningStorage> item)
            {
                return new OraLobPartitioningStorageOrVarrayColProperties(item);
            }

            /// <summary>
            /// Each parenthesis is controlled by its own bool?, and a null value falls back to that
            /// parenthesis's own default flag. Lpar and rpar are decided independently of each
            /// other and of the name and tablespace.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobPartitioningStoragePart LobPartitioningStoragePart(SqlName lobSegname = null, bool? lpar = default, OraTablespaceClause tablespace = null, bool? rpar = default, Comments comments = default)
            {
                return CreateLobPartitioningStoragePart(
                    Option.New<SqlName>(lobSegname),
                    (lpar ?? lobPartitioningStoragePartLparDefaultValue)
                        ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments)
                        : Option<SqlPunctuator>.Empty,
                    Option.New<OraTablespaceClause>(tablespace),
                    (rpar ?? lobPartitioningStoragePartRparDefaultValue)
                        ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
                        : Option<SqlPunctuator>.Empty);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobPartitioningStoragePart CreateLobPartitioningStoragePart(Option<SqlName> lobSegname, Option<SqlPunctuator> lpar, Option<OraTablespaceClause> tablespace, Option<SqlPunctuator> rpar)
            {
                // The location overload is used only when all four options are empty. For example,
                // passing lpar: true creates an Lpar punctuator, so lpar.HasValue is true and the
                // plain constructor runs instead.
                if (!lobSegname.HasValue && !lpar.HasValue && !tablespace.HasValue && !rpar.HasValue)
                {
                    var location = default(LocationInfo);
                    return new OraLobPartitioningStoragePart(lobSegname, lpar, tablespace, rpar, ref location);
                }
                return new OraLobPartitioningStoragePart(lobSegname, lpar, tablespace, rpar);
            }

            /// <summary>
            /// Emits the Oracle PARTITION keyword, the partition name and the item sequence, where
            /// null becomes empty, plus an optional subpartition.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobPartitionStorage LobPartitionStorage(SqlName partitionName, Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems = null, OraLobSubpartition subpartition = null, Comments comments = default)
            {
                return CreateLobPartitionStorage(
                    Instance.Keyword(Ast.Keyword.Partition, comments),
                    partitionName,
                    lobOrVarrayItems ?? Sequence<OraLobStorageClauseOrVarrayColProperties>.Empty,
                    Option.New<OraLobSubpartition>(subpartition));
            }

            /// <summary>
            /// Unlike LobParameters, an empty item sequence here does not switch to the location
            /// overload.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal OraLobPartitionStorage CreateLobPartitionStorage(OraKeyword partition, SqlName partitionName, Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems, Option<OraLobSubpartition> subpartition)
            {
                return new OraLobPartitionStorage(partition, partitionName, lobOrVarrayItems, subpartition);
            }

            /// <summary>
            /// The choice holds either a segment name with parameters or bare storage parameters.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobSegnameOrLobParameters LobSegnameOrLobParameters(Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause)
            {
                return CreateLobSegnameOrLobParameters(lobClause);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobSegnameOrLobParameters CreateLobSegnameOrLobParameters(Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause)
            {
                return new OraLobSegnameOrLobParameters(lobClause);
            }

            /// <summary>
            /// Requires the segment name. The storage parameters default to null and are wrapped in
            /// an Option.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobSegnameWithLobParameters LobSegnameWithLobParameters(SqlName lobSegName, OraLobStorageParameters lobParameters = null)
            {
                return CreateLobSegnameWithLobParameters(lobSegName, Option.New<OraLobStorageParameters>(lobParameters));
            }

            [ExcludeFromCodeCoverage]
            internal OraLobSegnameWithLobParameters CreateLobSegnameWithLobParameters(SqlName lobSegName, Option<OraLobStorageParameters> lobParameters)
            {
                return new OraLobSegnameWithLobParameters(lobSegName, lobParameters);
            }

            /// <summary>
            /// Builds LOB ( items ) STORE AS, then an optional secure or basic-file keyword, name
            /// and parameters. A null items argument is replaced by a name list built from a
            /// default Sequence&lt;SqlName, SqlComma&gt;. All generated tokens share one comments
            /// value.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobStorageClause LobStorageClause(SqlNameList items = null, OraSecureBasicFileKeyword secureBasic = null, SqlName name = null, OraLobStorageParameters parameters = null, Comments comments = default)
            {
                return CreateLobStorageClause(
                    Instance.Keyword(Ast.Keyword.Lob, comments),
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                    items ?? SqlEmit.Instance.NameList(default(Sequence<SqlName, SqlComma>)),
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                    Instance.Keyword(Ast.Keyword.Store, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
                    Option.New<OraSecureBasicFileKeyword>(secureBasic),
                    Option.New<SqlName>(name),
                    Option.New<OraLobStorageParameters>(parameters));
            }

            /// <summary>
            /// The name list sits between the two parentheses, and the three trailing Options
            /// follow STORE AS in textual order.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal OraLobStorageClause CreateLobStorageClause(OraKeyword lob, SqlPunctuator lpar, SqlNameList items, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureBasic, Option<SqlName> name, Option<OraLobStorageParameters> parameters)
            {
                return new OraLobStorageClause(lob, lpar, items, rpar, store, aas, secureBasic, name, parameters);
            }

            /// <summary>
            /// The choice holds either a LOB storage clause or varray column properties, and it is
            /// passed through unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobStorageClauseOrVarrayColProperties LobStorageClauseOrVarrayColProperties(Choice<OraLobStorageClause, OraVarrayColProperties> item)
            {
                return CreateLobStorageClauseOrVarrayColProperties(item);
            }

            [ExcludeFromCodeCoverage]
            internal OraLobStorageClauseOrVarrayColProperties CreateLobStorageClauseOrVarrayColProperties(Choice<OraLobStorageClause, OraVarrayColProperties> item)
            {
                return new OraLobStorageClauseOrVarrayColProperties(item);
            }

            /// <summary>
            /// Encloses the storage clause or parameter sequence in ANSI parentheses, both of which
            /// carry the same comments.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobStorageParameters LobStorageParameters(Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter, Comments comments = default)
            {
                return CreateLobStorageParameters(
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                    parameter,
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
            }

            [ExcludeFromCodeCoverage]
            internal OraLobStorageParameters CreateLobStorageParameters(SqlPunctuator lpar, Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter, SqlPunctuator rpar)
            {
                return new OraLobStorageParameters(lpar, parameter, rpar);
            }

            /// <summary>
            /// The opening parenthesis comes before the SUBPARTITION keyword, and the closing one
            /// follows the items, giving ( SUBPARTITION name items ). A null items argument becomes
            /// an empty sequence.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraLobSubpartition LobSubpartition(SqlName subpartitionName, Sequence<OraLobPartitioningStorageOrVarrayColProperties> items = null, Comments comments = default)
            {
                return CreateLobSubpartition(
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                    Instance.Keyword(Ast.Keyword.Subpartition, comments),
                    subpartitionName,
                    items ?? Sequence<OraLobPartitioningStorageOrVarrayColProperties>.Empty,
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
            }

            /// <summary>
            /// The arguments follow the constructor's order, so lpar comes first and rpar last.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal OraLobSubpartition CreateLobSubpartition(SqlPunctuator lpar, OraKeyword subpartition, SqlName subpartitionName, Sequence<OraLobPartitioningStorageOrVarrayColProperties> items, SqlPunctuator rpar)
            {
                return new OraLobSubpartition(lpar, subpartition, subpartitionName, items, rpar);
            }

            /// <summary>
            /// Emits the ANSI keywords ACCESS and PARAMETERS followed by the option sequence, where
            /// null becomes empty.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraAccessParameters AccessParameters(Sequence<IOraAccessParametersOption> accessOption = null, Comments comments = default)
            {
                return CreateAccessParameters(
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Access, comments),
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Parameters, comments),
                    accessOption ?? Sequence<IOraAccessParametersOption>.Empty);
            }

            /// <summary>
            /// An empty option sequence still goes to the plain constructor alongside the two
            /// keyword tokens; there is no location branch here.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal OraAccessParameters CreateAccessParameters(SqlKeyword access, SqlKeyword parameters, Sequence<IOraAccessParametersOption> accessOption)
            {
                return new OraAccessParameters(access, parameters, accessOption);
            }

            /// <summary>
            /// The three-way choice holds a keyword, a unique specification or a foreign key node,
            /// and it is passed through unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public OraAllPrimaryUniqueForeignItem AllPrimaryUniqueForeignItem(Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem)
            {
                return CreateAllPrimaryUniqueForeignItem(allPrimaryUniqueForeignItem);
            }

            [ExcludeFromCodeCoverage]
            internal OraAllPrimaryUniqueForeignItem CreateAllPrimaryUniqueForeignItem(Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem)
            {
                return new OraAllPrimaryUniqueForeignItem(allPrimaryUniqueForeignItem);
            }
        }
    }
