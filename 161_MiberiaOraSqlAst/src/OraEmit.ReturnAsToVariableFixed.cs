/*
 * Builds Oracle DDL syntax-tree nodes for table, storage, logging and compression clauses. Each
 * public method takes only the parts a caller varies. It creates the fixed keyword, operator and
 * parenthesis tokens itself: ANSI tokens come from SqlEmit.Instance and Oracle tokens from
 * Instance. It then passes everything to an internal Create method that just calls the node
 * constructor. In the public methods, null sequences become empty sequences, single optional parts
 * are wrapped with Option.New, and nullable bool flags fall back to per-clause default fields when
 * null. The one comments argument goes to every token a method creates, and every method is marked
 * ExcludeFromCodeCoverage so coverage tools skip it.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;
using OraKeywordKind = Miberia.Ora.Sql.Ast.Keyword;

namespace Miberia.Ora.Sql.Ast;

public partial class OraEmit : Emit
{
    /// <summary>
    /// Produces a Return keyword, an optional Aas keyword and the caller's locator-or-value
    /// keyword. With aas left null, the choice comes from returnAsAasDefaultValue. ReturnAs(k,
    /// true) always includes Aas, and ReturnAs(k, false) puts an empty Option in that slot instead.
    /// Both generated keywords carry the same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraReturnAs ReturnAs(
        OraLocatorOrValueKeyword locatorOrValue,
        bool? aas = null,
        Comments comments = default)
    {
        return CreateReturnAs(
           SqlEmit.Instance.Keyword(AnsiKeyword.Return, comments),
           (aas == null ? returnAsAasDefaultValue : (bool)aas) ? SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments) : Option<SqlKeyword>.Empty,
           locatorOrValue);
    }

    /// <summary>
    /// Builds the Oracle Salt keyword with an optional leading ANSI No keyword, and no=null defers
    /// to saltNoSaltNoDefaultValue. For example, SaltNoSalt(true) yields a node holding No then
    /// Salt, while SaltNoSalt(false) yields an empty Option followed by Salt.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraSaltNoSalt SaltNoSalt(
        bool? no = null,
        Comments comments = default)
    {
        return CreateSaltNoSalt(
            (no == null ? saltNoSaltNoDefaultValue : (bool)no) ? SqlEmit.Instance.Keyword(AnsiKeyword.No, comments) : Option<SqlKeyword>.Empty,
                Instance.Keyword(OraKeywordKind.Salt, comments));
    }

    /// <summary>
    /// Takes no varying input, so the node is always the Oracle Extended keyword followed by the
    /// ANSI Data keyword, both carrying the given comments.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraSharingExtendedData SharingExtendedData(Comments comments = default)
    {
        return CreateSharingExtendedData
            (Instance.Keyword(OraKeywordKind.Extended, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Data, comments));
    }

    /// <summary>
    /// Wraps the caller's keyword unchanged. It takes no comments parameter because it creates no
    /// token of its own.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraSharingValue SharingValue(
        OraDataNoneMetadataKeyword value)
    {
        return CreateSharingValue(value);
    }

    /// <summary>
    /// Single-token node holding the Oracle Sort keyword, with the comments attached to that token.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraSortColumnOption SortColumnOption(Comments comments = default)
    {
        return CreateSortColumnOption(Instance.Keyword(OraKeywordKind.Sort, comments));
    }

    /// <summary>
    /// Emits Store (Oracle) and Aas (ANSI) ahead of the caller's choice between an
    /// object-relational node and a file node. The Choice is passed through without inspecting
    /// which branch it holds.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraStoreAsObjectOrFile StoreAsObjectOrFile(
        Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions,
        Comments comments = default)
    {
        return CreateStoreAsObjectOrFile(Instance.Keyword(OraKeywordKind.Store, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments), storeAsOptions);
    }

    /// <summary>
    /// Passes the caller's Choice straight through. No tokens are created here, so any keywords
    /// live inside the chosen alternative.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraSubstitutableColumnClause SubstitutableColumnClause(
        Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition)
    {
        return CreateSubstitutableColumnClause(condition);
    }

    /// <summary>
    /// Surrounds the key items with Data, Lpar, Rpar and Columns tokens in that order. A null list
    /// becomes Sequence.Empty, so a call with no items still yields a node with both parentheses
    /// and an empty sequence between them, never a null member.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraSupplementalIdKeyClause SupplementalIdKeyClause(
        Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey =null,
        Comments comments = default)
    {
        return CreateSupplementalIdKeyClause(
            SqlEmit.Instance.Keyword(AnsiKeyword.Data, comments),
            SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
            supplementalIdKey ?? Sequence<OraAllPrimaryUniqueForeignItem, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments),
            SqlEmit.Instance.Keyword(AnsiKeyword.Columns, comments));
    }

    /// <summary>
    /// Prefixes the chosen log description with the Oracle Supplemental and ANSI Log keywords. That
    /// description is either a group clause or an id-key clause, both built by neighbouring methods
    /// in this class.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraSupplementalLoggingProps SupplementalLoggingProps(Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescription, Comments comments = default)
    {
        return CreateSupplementalLoggingProps(
            Instance.Keyword(OraKeywordKind.Supplemental, comments), 
            SqlEmit.Instance.Keyword(AnsiKeyword.Log, comments),
            supplementalLogDescription);
    }

    /// <summary>
    /// Builds Group, the group name, parenthesised columns and an optional trailing Always keyword.
    /// Null columns become an empty sequence, and always=null defers to
    /// supplementalLogGrpClauseAlwaysDefaultValue. So SupplementalLogGrpClause(name, cols, true)
    /// ends with Always, while passing false leaves that Option empty.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraSupplementalLogGrpClause SupplementalLogGrpClause(
        SqlName groupName,
        Sequence<OraColumnNoLog, SqlComma> columnsSequence = null,
        bool? always = null, 
        Comments comments = default)
    {
        return CreateSupplementalLogGrpClause(
            SqlEmit.Instance.Keyword(AnsiKeyword.Group, comments),
            groupName,
            SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
            columnsSequence ?? Sequence<OraColumnNoLog, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments),
            (always == null ? supplementalLogGrpClauseAlwaysDefaultValue : (bool)always) ? SqlEmit.Instance.Keyword(AnsiKeyword.Always, comments) : Option<SqlKeyword>.Empty);
    }

    /// <summary>
    /// The public parameters put the required compressNoCompress first so the optional parts can
    /// default. CreateTableCompression instead takes rowColumn, the optional Store keyword,
    /// compressNoCompress, then the options, matching the constructor. The Store token comes from
    /// the Oracle set, store=null defers to tableCompressionStoreDefaultValue, and null options
    /// become an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraTableCompression TableCompression(
        OraCompressNoCompressKeyword compressNoCompress,
        OraRowColumnKeyword rowColumn = null, 
        bool? store = null,
        Sequence<OraTableCompressionOption> tableCompressionOptions = null,
        Comments comments = default)
    {
        return CreateTableCompression(
            Option.New<OraRowColumnKeyword>(rowColumn), 
            (store == null ? tableCompressionStoreDefaultValue : (bool)store) ? Instance.Keyword(OraKeywordKind.Store, comments) : Option<OraKeyword>.Empty, 
            compressNoCompress, 
            tableCompressionOptions ?? Sequence<OraTableCompressionOption>.Empty);
    }

    /// <summary>
    /// Thin wrapper in which the chosen basic-or-advanced keyword is the whole node, so there are
    /// no comments to attach.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraTableCompressionBasicAdvanced TableCompressionBasicAdvanced(
        OraAdvancedOrBasicKeyword basicOrAdvanced)
    {
        return CreateTableCompressionBasicAdvanced(basicOrAdvanced);
    }

    /// <summary>
    /// The Oracle Memoptimize keyword and the ANSI For keyword precede the caller's
    /// OraReadWriteKeyword, both sharing the given comments.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraTableMemoptimize TableMemoptimize(
        OraReadWriteKeyword readWrite, 
        Comments comments = default)
    {
        return CreateTableMemoptimize(
            Instance.Keyword(OraKeywordKind.Memoptimize, comments), 
            SqlEmit.Instance.Keyword(AnsiKeyword.For, comments),
            readWrite);
    }

    /// <summary>
    /// The two on-commit builders differ in their closing keyword (Definition here, Rows in
    /// TableOnCommitRows) and in the middle keyword's type. This form takes an
    /// OraDropPreserveKeyword between On Commit and Definition.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraTableOnCommitDefinition TableOnCommitDefinition(
        OraDropPreserveKeyword dropPreserve, 
        Comments comments = default)
    {
        return CreateTableOnCommitDefinition(
            SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), 
            SqlEmit.Instance.Keyword(AnsiKeyword.Commit, comments), 
            dropPreserve, 
            SqlEmit.Instance.Keyword(AnsiKeyword.Definition, comments));
    }

    /// <summary>
    /// Same On Commit prefix as TableOnCommitDefinition, but the middle keyword is an ANSI
    /// SqlDeletePreserveKeyword and the closing token is Rows.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraTableOnCommitRows TableOnCommitRows(
        SqlDeletePreserveKeyword deletePreserve, 
        Comments comments = default)
    {
        return CreateTableOnCommitRows(
            SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), 
            SqlEmit.Instance.Keyword(AnsiKeyword.Commit, comments), 
            deletePreserve, 
            SqlEmit.Instance.Keyword(AnsiKeyword.Rows, comments));
    }


    /// <summary>
    /// Oracle Parent keyword followed by the caller's name, which is passed straight through.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraTableParent TableParent(
        SqlName parentName, 
        Comments comments = default)
    {
        return CreateTableParent(Instance.Keyword(OraKeywordKind.Parent, comments), parentName);
    }

    /// <summary>
    /// Unlike the other methods, the keyword is built from the caller's TableScopeKeyword value
    /// through Instance.TableScopeKeyword. That call yields the OraTableScopeKeyword that
    /// CreateTableScope expects and is where the comments get attached.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraTableScope TableScope(
        TableScopeKeyword scope, 
        Comments comments = default)
    {
        return CreateTableScope(Instance.TableScopeKeyword(scope, comments));
    }

    /// <summary>
    /// Builds Sharing, an ANSI Equal operator token, then the sharing option, in that order within
    /// the node.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraTableSharing TableSharing(
        OraSharingOption sharingOption, 
        Comments comments = default)
    {
        return CreateTableSharing(Instance.Keyword(OraKeywordKind.Sharing, comments), SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), sharingOption);
    }

    /// <summary>
    /// Using and Clob keywords, both from the ANSI set, followed by the caller's subquery.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraUsingClob UsingClob(
        SqlSubQuery subquery, 
        Comments comments = default)
    {
        return CreateUsingClob(SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Clob, comments), subquery);
    }

    /// <summary>
    /// A null item list becomes empty, so the node always holds an Lpar and an Rpar around a
    /// sequence that may have no items.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraNestedTableProperties NestedTableProperties(
        Sequence<SqlClause> items = null, 
        Comments comments = default)
    {
        return CreateNestedTableProperties( 
            SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), 
            items ?? Sequence<SqlClause>.Empty, 
            SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));
    }

    /// <summary>
    /// Internal constructor call with no defaulting. Callers supply every token and a non-null
    /// sequence, as NestedTableProperties does.
    /// </summary>
    [ExcludeFromCodeCoverage] internal OraNestedTableProperties CreateNestedTableProperties(
        SqlPunctuator lpar, 
        Sequence<SqlClause> items, 
        SqlPunctuator rpar)
    {
        return new OraNestedTableProperties( lpar, items, rpar);
    }

    /// <summary>
    /// Object comes from the ANSI keyword set and Relational from the Oracle set. The result is one
    /// of the two alternatives StoreAsObjectOrFile accepts.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraObjectRelational ObjectRelational(
        Comments comments = default)
    {
        return CreateObjectRelational(SqlEmit.Instance.Keyword(AnsiKeyword.Object, comments), Instance.Keyword(OraKeywordKind.Relational, comments));
    }

    [ExcludeFromCodeCoverage] internal OraObjectRelational CreateObjectRelational(
        SqlKeyword @object, 
        OraKeyword relational)
    {
        return new OraObjectRelational(@object, relational);
    }

    /// <summary>
    /// Of keyword plus the object type name, then five optional parts, each wrapped with Option.New
    /// in the constructor's order. Only the Of keyword is created here, so it is the only token
    /// that receives the comments.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraObjectTable ObjectTable(
        SqlName objectType, 
        SqlTableElementList objectProperties = null, 
        OraTableOnCommitRows commitRows = null, 
        OraOidClause oidClause = null, 
        OraOidIndexClause oidIndexClause = null, 
        OraPhysicalAndTableProperties physicalAndTableProperty = null, 
        Comments comments = default)
    {
        return CreateObjectTable( 
            SqlEmit.Instance.Keyword(AnsiKeyword.Of, comments), 
            objectType, 
            Option.New<SqlTableElementList>( objectProperties), 
            Option.New<OraTableOnCommitRows>( commitRows), 
            Option.New<OraOidClause>( oidClause), 
            Option.New<OraOidIndexClause>( oidIndexClause), 
            Option.New<OraPhysicalAndTableProperties>( physicalAndTableProperty));
    }

    [ExcludeFromCodeCoverage] internal OraObjectTable CreateObjectTable(
        SqlKeyword of, 
        SqlName objectType, 
        Option<SqlTableElementList> objectProperties, 
        Option<OraTableOnCommitRows> commitRows, 
        Option<OraOidClause> oidClause, 
        Option<OraOidIndexClause> oidIndexClause, 
        Option<OraPhysicalAndTableProperties> physicalAndTableProperty)
    {
        return new OraObjectTable( of, objectType, objectProperties, commitRows, oidClause, oidIndexClause, physicalAndTableProperty);
    }

    /// <summary>
    /// Pure pass-through: the constraint node is stored as given, with no tokens added.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraOutOfLineConstraintProperty OutOfLineConstraintProperty(
        OraColumnOutOfLineConstraint item)
    {
        return CreateOutOfLineConstraintProperty(item);
    }

    [ExcludeFromCodeCoverage] internal OraOutOfLineConstraintProperty CreateOutOfLineConstraintProperty(
        OraColumnOutOfLineConstraint item)
    {
        return new OraOutOfLineConstraintProperty( item);
    }

    /// <summary>
    /// Oracle Private followed by ANSI Temporary, both created here and sharing the comments.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraPrivateTableScope PrivateTableScope(
        Comments comments = default)
    {
        return CreatePrivateTableScope(Instance.Keyword(OraKeywordKind.Private, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Temporary, comments));
    }

    [ExcludeFromCodeCoverage] internal OraPrivateTableScope CreatePrivateTableScope(
        OraKeyword @private, 
        SqlKeyword temporary)
    {
        return new OraPrivateTableScope( @private, temporary);
    }

    /// <summary>
    /// RejectLimit holds only Reject and Limit. RejectLimitValue builds the same two leading tokens
    /// and adds a value that is either a literal or an Oracle keyword.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraRejectLimit RejectLimit(
        Comments comments = default)
    {
        return CreateRejectLimit(Instance.Keyword(OraKeywordKind.Reject, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Limit, comments));
    }

    [ExcludeFromCodeCoverage] internal OraRejectLimit CreateRejectLimit(
        OraKeyword reject, 
        SqlKeyword limit)
    {
        return new OraRejectLimit( reject, limit);
    }

    /// <summary>
    /// The value Choice is passed through without checking which alternative it holds.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraRejectLimitValue RejectLimitValue(
        Choice<SqlLiteral, OraKeyword> value, 
        Comments comments = default)
    {
        return CreateRejectLimitValue(Instance.Keyword(OraKeywordKind.Reject, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Limit, comments), value);
    }

    [ExcludeFromCodeCoverage] internal OraRejectLimitValue CreateRejectLimitValue(
        OraKeyword reject, 
        SqlKeyword limit, 
        Choice<SqlLiteral, OraKeyword> value)
    {
        return new OraRejectLimitValue( reject, limit, value);
    }

    /// <summary>
    /// Wraps the table elements in Lpar and Rpar, turning a null list into an empty one. It then
    /// adds six optional trailing clauses through Option.New in constructor order: blockchain,
    /// collation, on-commit definition, on-commit rows, usage queue and physical properties.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraRelationalTable RelationalTable(
        Sequence<ISqlTableElement, SqlComma> tableElements = null, 
        OraBlockchainTableClause blockchainClause = null, 
        OraRelationalTableDefaultCollation defaultCollation = null, 
        OraTableOnCommitDefinition onCommitDefinition = null, 
        OraTableOnCommitRows onCommitRows = null, 
        OraUsageQueue usageQueue = null, 
        OraPhysicalAndTableProperties properties = null, 
        Comments comments = default)
    {
        return CreateRelationalTable( 
            SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), 
            tableElements ?? Sequence<ISqlTableElement, SqlComma>.Empty, 
            SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments), 
            Option.New<OraBlockchainTableClause>( blockchainClause), 
            Option.New<OraRelationalTableDefaultCollation>( defaultCollation), 
            Option.New<OraTableOnCommitDefinition>( onCommitDefinition), 
            Option.New<OraTableOnCommitRows>( onCommitRows), 
            Option.New<OraUsageQueue>( usageQueue), 
            Option.New<OraPhysicalAndTableProperties>( properties));
    }

    [ExcludeFromCodeCoverage] internal OraRelationalTable CreateRelationalTable(
        SqlPunctuator lpar, 
        Sequence<ISqlTableElement, SqlComma> tableElements, 
        SqlPunctuator rpar, 
        Option<OraBlockchainTableClause> blockchainClause, 
        Option<OraRelationalTableDefaultCollation> defaultCollation, 
        Option<OraTableOnCommitDefinition> onCommitDefinition, 
        Option<OraTableOnCommitRows> onCommitRows, 
        Option<OraUsageQueue> usageQueue, 
        Option<OraPhysicalAndTableProperties> properties)
    {
        return new OraRelationalTable( lpar, tableElements, rpar, blockchainClause, defaultCollation, onCommitDefinition, onCommitRows, usageQueue, properties);
    }

    [ExcludeFromCodeCoverage] public OraRelationalTableDefaultCollation RelationalTableDefaultCollation(
        OraDefaultCollationClause defaultCollation)
    {
        return CreateRelationalTableDefaultCollation(defaultCollation);
    }

    [ExcludeFromCodeCoverage] internal OraRelationalTableDefaultCollation CreateRelationalTableDefaultCollation(
        OraDefaultCollationClause defaultCollation)
    {
        return new OraRelationalTableDefaultCollation( defaultCollation);
    }

    /// <summary>
    /// Receives the Aas slot already resolved by ReturnAs to either a keyword or an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage] internal OraReturnAs CreateReturnAs(
        SqlKeyword @return, 
        Option<SqlKeyword> aas, 
        OraLocatorOrValueKeyword locatorOrValue)
    {
        return new OraReturnAs( @return, aas, locatorOrValue);
    }

    [ExcludeFromCodeCoverage] internal OraSaltNoSalt CreateSaltNoSalt(
        Option<SqlKeyword> no, 
        OraKeyword salt)
    {
        return new OraSaltNoSalt( no, salt);
    }

    [ExcludeFromCodeCoverage] internal OraSharingExtendedData CreateSharingExtendedData(
        OraKeyword extended, 
        SqlKeyword data)
    {
        return new OraSharingExtendedData( extended, data);
    }

    [ExcludeFromCodeCoverage] internal OraSharingValue CreateSharingValue(
        OraDataNoneMetadataKeyword value)
    {
        return new OraSharingValue( value);
    }

    [ExcludeFromCodeCoverage] internal OraSortColumnOption CreateSortColumnOption(
        OraKeyword sort)
    {
        return new OraSortColumnOption( sort);
    }

    [ExcludeFromCodeCoverage] internal OraStoreAsObjectOrFile CreateStoreAsObjectOrFile(
        OraKeyword store, 
        SqlKeyword aas, 
        Choice<OraObjectRelational, OraFileWithClobOrBinaryAndLobParameter> storeAsOptions)
    {
        return new OraStoreAsObjectOrFile( store, aas, storeAsOptions);
    }

    [ExcludeFromCodeCoverage] internal OraSubstitutableColumnClause CreateSubstitutableColumnClause(
        Choice<OraIsOfType, OraSubstitutableAtAllLevels> condition)
    {
        return new OraSubstitutableColumnClause( condition);
    }

    [ExcludeFromCodeCoverage] internal OraSupplementalIdKeyClause CreateSupplementalIdKeyClause(
        SqlKeyword data, 
        SqlPunctuator lpar, 
        Sequence<OraAllPrimaryUniqueForeignItem, SqlComma> supplementalIdKey, 
        SqlPunctuator rpar, 
        SqlKeyword columns)
    {
        return new OraSupplementalIdKeyClause( data, lpar, supplementalIdKey, rpar, columns);
    }

    [ExcludeFromCodeCoverage] internal OraSupplementalLogGrpClause CreateSupplementalLogGrpClause(
        SqlKeyword group, 
        SqlName groupName, 
        SqlPunctuator lpar, 
        Sequence<OraColumnNoLog, SqlComma> columnsSequence, 
        SqlPunctuator rpar, 
        Option<SqlKeyword> always)
    {
        return new OraSupplementalLogGrpClause( group, groupName, lpar, columnsSequence, rpar, always);
    }

    [ExcludeFromCodeCoverage] internal OraSupplementalLoggingProps CreateSupplementalLoggingProps(
        OraKeyword supplemental, 
        SqlKeyword log, 
        Choice<OraSupplementalLogGrpClause, OraSupplementalIdKeyClause> supplementalLogDescription)
    {
        return new OraSupplementalLoggingProps( supplemental, log, supplementalLogDescription);
    }

    /// <summary>
    /// Parameter order here is the constructor's order, not the order of the public
    /// TableCompression method.
    /// </summary>
    [ExcludeFromCodeCoverage] internal OraTableCompression CreateTableCompression(
        Option<OraRowColumnKeyword> rowColumn, 
        Option<OraKeyword> store, 
        OraCompressNoCompressKeyword compressNoCompress, 
        Sequence<OraTableCompressionOption> tableCompressionOptions)
    {
        return new OraTableCompression( rowColumn, store, compressNoCompress, tableCompressionOptions);
    }

    [ExcludeFromCodeCoverage] internal OraTableCompressionBasicAdvanced CreateTableCompressionBasicAdvanced(
        OraAdvancedOrBasicKeyword basicOrAdvanced)
    {
        return new OraTableCompressionBasicAdvanced( basicOrAdvanced);
    }

    [ExcludeFromCodeCoverage] internal OraTableMemoptimize CreateTableMemoptimize(
        OraKeyword memoptimize, 
        SqlKeyword @for, 
        OraReadWriteKeyword readWrite)
    {
        return new OraTableMemoptimize( memoptimize, @for, readWrite);
    }

    [ExcludeFromCodeCoverage] internal OraTableOnCommitDefinition CreateTableOnCommitDefinition(
        SqlKeyword on, 
        SqlKeyword commit, 
        OraDropPreserveKeyword dropPreserve, 
        SqlKeyword definition)
    {
        return new OraTableOnCommitDefinition( on, commit, dropPreserve, definition);
    }

    [ExcludeFromCodeCoverage] internal OraTableOnCommitRows CreateTableOnCommitRows(
        SqlKeyword on, 
        SqlKeyword commit, 
        SqlDeletePreserveKeyword deletePreserve, 
        SqlKeyword rows)
    {
        return new OraTableOnCommitRows( on, commit, deletePreserve, rows);
    }

    [ExcludeFromCodeCoverage] internal OraTableParent CreateTableParent(
        OraKeyword parent, 
        SqlName parentName)
    {
        return new OraTableParent( parent, parentName);
    }

    /// <summary>
    /// Takes the Oracle scope keyword that TableScope has already produced from the caller's
    /// TableScopeKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage] internal OraTableScope CreateTableScope(
        OraTableScopeKeyword scope)
    {
        return new OraTableScope( scope);
    }

    [ExcludeFromCodeCoverage] internal OraTableSharing CreateTableSharing(
        OraKeyword sharing, 
        SqlOperator equal, 
        OraSharingOption sharingOption)
    {
        return new OraTableSharing( sharing, equal, sharingOption);
    }

    /// <summary>
    /// Always holds a Unique keyword. It adds Index when the flag is true, or when the flag is null
    /// and uniqueIndexIndexDefaultValue is true. For example, UniqueIndex(false) holds just Unique
    /// and an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraUniqueIndex UniqueIndex(
        bool? index = null, 
        Comments comments = default)
    {
        return CreateUniqueIndex(
            SqlEmit.Instance.Keyword(AnsiKeyword.Unique, comments), (index == null ? uniqueIndexIndexDefaultValue :(bool)index) ? SqlEmit.Instance.Keyword(AnsiKeyword.Index, comments) : Option<SqlKeyword>.Empty);
    }

    [ExcludeFromCodeCoverage] internal OraUniqueIndex CreateUniqueIndex(
        SqlKeyword unique, 
        Option<SqlKeyword> index)
    {
        return new OraUniqueIndex( unique, index);
    }

    [ExcludeFromCodeCoverage] internal OraUsingClob CreateUsingClob(
        SqlKeyword @using, 
        SqlKeyword clob, 
        SqlSubQuery subquery)
    {
        return new OraUsingClob( @using, clob, subquery);
    }

    /// <summary>
    /// Passes the keyword and literal straight to CreateVariableFixed without creating any token,
    /// so no comments parameter is taken.
    /// </summary>
    [ExcludeFromCodeCoverage] public OraVariableFixed VariableFixed(
        OraVariableFixedKeyword keyword, 
        SqlLiteral value)
    {
        return CreateVariableFixed( keyword, value);
    }
}
