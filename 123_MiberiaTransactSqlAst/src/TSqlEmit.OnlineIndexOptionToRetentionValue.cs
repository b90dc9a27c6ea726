/*
 * Builds T-SQL syntax tree nodes for index, partition, constraint, table option and retention
 * clauses, as part of the Emit-derived TSqlEmit class. Most nodes have a public builder that takes
 * only the variable parts, creates the fixed keywords, punctuators and operators itself through
 * SqlEmit.Instance (ANSI tokens) or Instance (T-SQL tokens), and hands everything to an internal
 * Create method that calls the node's constructor. Optional node arguments are wrapped with
 * Option.New, nullable flags are resolved against default fields, and a null sequence becomes the
 * empty sequence. The Comments argument of a builder is passed to every token that builder
 * creates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit:Emit
    {
/// <summary>
/// Takes every token ready-made, including the ON or OFF token, the optional parentheses and the
/// optional low-priority wait clause, and passes them unchanged to the constructor; no default
/// tokens are filled in here.
/// </summary>
[ExcludeFromCodeCoverage]
internal TSqlOnlineIndexOption CreateOnlineIndexOption(TSqlKeyword online,SqlOperator equal,SqlOnOffKeyword onOff,Option<SqlPunctuator> lpar,Option<TSqlWaitAtLowPriority> waitAtLowPriority,Option<SqlPunctuator> rpar)
{

            return new TSqlOnlineIndexOption(online,equal,onOff,lpar,waitAtLowPriority,rpar);
}

/// <summary>
/// Produces ON PARTITIONS with both parentheses always generated; a null list is replaced by the
/// empty sequence, so a call with no arguments still yields both keywords and an empty pair of
/// parentheses.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlOnPartitions OnPartitions(Sequence<TSqlPartitionsItem,SqlComma> partitionsValue=null,Comments comments=null)
{

            return CreateOnPartitions(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On,comments),SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partitions,comments),SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments),partitionsValue == null ? Sequence<TSqlPartitionsItem,SqlComma>.Empty : partitionsValue,SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments));
}

[ExcludeFromCodeCoverage]
internal TSqlOnPartitions CreateOnPartitions(SqlKeyword on,SqlKeyword partitions,SqlPunctuator lpar,Sequence<TSqlPartitionsItem,SqlComma> partitionsValue,SqlPunctuator rpar)
{

            return new TSqlOnPartitions(on,partitions,lpar,partitionsValue,rpar);
}

/// <summary>
/// Generated tokens are interleaved with the caller's names in constructor order: ON, the scheme
/// name, an opening parenthesis, the column name, then the closing parenthesis.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlOnPartitionSchema OnPartitionSchema(SqlName partitionSchemaName,SqlName partitionColumnName,Comments comments=null)
{

            return CreateOnPartitionSchema(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On,comments),partitionSchemaName,SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments),partitionColumnName,SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments));
}

[ExcludeFromCodeCoverage]
internal TSqlOnPartitionSchema CreateOnPartitionSchema(SqlKeyword on,SqlName partitionSchemaName,SqlPunctuator lpar,SqlName partitionColumnName,SqlPunctuator rpar)
{

            return new TSqlOnPartitionSchema(on,partitionSchemaName,lpar,partitionColumnName,rpar);
}

/// <summary>
/// A null to flag falls back to partitionsItemToDefaultValue; when the result is true a TO keyword
/// is created, otherwise the option is empty. The second expression is wrapped by Option.New
/// separately from the flag, so the two are not checked against each other.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlPartitionsItem PartitionsItem(SqlExpr partitionExpr,bool? to=null,SqlExpr partitionExpr2=null,Comments comments=null)
{

            return CreatePartitionsItem(partitionExpr,(to ?? partitionsItemToDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To,comments) : Option<SqlKeyword>.Empty,Option.New<SqlExpr>(partitionExpr2));
}

[ExcludeFromCodeCoverage]
internal TSqlPartitionsItem CreatePartitionsItem(SqlExpr partitionExpr,Option<SqlKeyword> to,Option<SqlExpr> partitionExpr2)
{

            return new TSqlPartitionsItem(partitionExpr,to,partitionExpr2);
}

/// <summary>
/// PERSISTED is a T-SQL keyword and so comes from Instance, not SqlEmit.Instance; the NOT NULL
/// clause is the only optional part.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlPersistedColumnOption PersistedColumnOption(SqlNotNullClause notNullClause=null,Comments comments=null)
{

            return CreatePersistedColumnOption(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Persisted,comments),Option.New<SqlNotNullClause>(notNullClause));
}

[ExcludeFromCodeCoverage]
internal TSqlPersistedColumnOption CreatePersistedColumnOption(TSqlKeyword persisted,Option<SqlNotNullClause> notNullClause)
{

            return new TSqlPersistedColumnOption(persisted,notNullClause);
}

/// <summary>
/// Takes no Comments and creates no tokens: every part comes from the caller, and all but unique
/// are optional. nameDefinition is the third parameter here but is moved to the first position for
/// CreateUniqueColumnConstraint, matching the constructor's order.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlUniqueColumnConstraint UniqueColumnConstraint(SqlUniqueSpecification unique,SqlConstraintNameDefinition nameDefinition=null,TSqlClusteredNonClusteredKeyword keyword=null,TSqlUniqueColumnConstraintWith withNode=null,TSqlOnPartitionOrExpr value=null,SqlColumnNameList columnNameList=null)
{

            return CreateUniqueColumnConstraint(Option.New<SqlConstraintNameDefinition>(nameDefinition),unique,Option.New<TSqlClusteredNonClusteredKeyword>(keyword),Option.New<TSqlUniqueColumnConstraintWith>(withNode),Option.New<TSqlOnPartitionOrExpr>(value),Option.New<SqlColumnNameList>(columnNameList));
}

[ExcludeFromCodeCoverage]
internal TSqlUniqueColumnConstraint CreateUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition,SqlUniqueSpecification unique,Option<TSqlClusteredNonClusteredKeyword> keyword,Option<TSqlUniqueColumnConstraintWith> withNode,Option<TSqlOnPartitionOrExpr> value,Option<SqlColumnNameList> columnNameList)
{

            return new TSqlUniqueColumnConstraint(nameDefinition,unique,keyword,withNode,value,columnNameList);
}

/// <summary>
/// A NONCLUSTERED keyword is always inserted between the unique specification and the hash bucket
/// clause; this builder offers no way to choose another keyword there.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlUniqueIndexColumnConstraint UniqueIndexColumnConstraint(SqlUniqueSpecification unique,TSqlHashBucketClause hashClause,SqlConstraintNameDefinition nameDefinition=null,Comments comments=null)
{

            return CreateUniqueIndexColumnConstraint(Option.New<SqlConstraintNameDefinition>(nameDefinition),unique,Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Nonclustered,comments),hashClause);
}

[ExcludeFromCodeCoverage]
internal TSqlUniqueIndexColumnConstraint CreateUniqueIndexColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition,SqlUniqueSpecification unique,TSqlKeyword nonclustered,TSqlHashBucketClause hashClause)
{

            return new TSqlUniqueIndexColumnConstraint(nameDefinition,unique,nonclustered,hashClause);
}

/// <summary>
/// Prefixes the fill factor node with a generated WITH keyword; unlike WithIndexOption, no
/// parentheses are added.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlWithFillFactor WithFillFactor(TSqlFillFactor fillfactor,Comments comments=null)
{

            return CreateWithFillFactor(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With,comments),fillfactor);
}

[ExcludeFromCodeCoverage]
internal TSqlWithFillFactor CreateWithFillFactor(SqlKeyword with,TSqlFillFactor fillfactor)
{

            return new TSqlWithFillFactor(with,fillfactor);
}

/// <summary>
/// Same shape as OnPartitions: WITH plus parentheses that are always generated around a possibly
/// empty, comma-separated option list.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlWithIndexOption WithIndexOption(Sequence<TSqlIndexOption,SqlComma> indexOption=null,Comments comments=null)
{

            return CreateWithIndexOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With,comments),SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments),indexOption == null ? Sequence<TSqlIndexOption,SqlComma>.Empty : indexOption,SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments));
}

[ExcludeFromCodeCoverage]
internal TSqlWithIndexOption CreateWithIndexOption(SqlKeyword with,SqlPunctuator lpar,Sequence<TSqlIndexOption,SqlComma> indexOption,SqlPunctuator rpar)
{

            return new TSqlWithIndexOption(with,lpar,indexOption,rpar);
}

/// <summary>
/// The plain OnOffKeyword value is turned into a token by SqlEmit.Instance.OnOffKeyword, and
/// XML_COMPRESSION and the equals operator are generated, so only the value and the optional ON
/// PARTITIONS node come from the caller.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlXMLCompression XMLCompression(OnOffKeyword onOff,TSqlOnPartitions onPartitions=null,Comments comments=null)
{

            return CreateXMLCompression(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Xml_Compression,comments),SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal,comments),SqlEmit.Instance.OnOffKeyword(onOff,comments),Option.New<TSqlOnPartitions>(onPartitions));
}

[ExcludeFromCodeCoverage]
internal TSqlXMLCompression CreateXMLCompression(TSqlKeyword xml_Compression,SqlOperator equals,SqlOnOffKeyword onOff,Option<TSqlOnPartitions> onPartitions)
{

            return new TSqlXMLCompression(xml_Compression,equals,onOff,onPartitions);
}

/// <summary>
/// Only the column set name varies; the four following keywords are fixed, with XML and FOR taken
/// from the ANSI keyword set and COLUMN_SET and ALL_SPARSE_COLUMNS from the T-SQL set.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlColumnSetDefinition ColumnSetDefinition(SqlName columnSetName,Comments comments=null)
{

            return CreateColumnSetDefinition(columnSetName,SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Xml,comments),Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Column_Set,comments),SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For,comments),Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.All_Sparse_Columns,comments));
}

[ExcludeFromCodeCoverage]
internal TSqlColumnSetDefinition CreateColumnSetDefinition(SqlName columnSetName,SqlKeyword xml,TSqlKeyword column_Set,SqlKeyword forParameter,TSqlKeyword all_Sparse_Columns)
{

            return new TSqlColumnSetDefinition(columnSetName,xml,column_Set,forParameter,all_Sparse_Columns);
}

/// <summary>
/// Pure pass-through: the caller supplies the complete node and no tokens or comments are added.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlFileStreamOnOption FileStreamOnOption(TSqlFileStreamOn fileStreamOn)
{

            return CreateFileStreamOnOption(fileStreamOn);
}

[ExcludeFromCodeCoverage]
internal TSqlFileStreamOnOption CreateFileStreamOnOption(TSqlFileStreamOn fileStreamOn)
{

            return new TSqlFileStreamOnOption(fileStreamOn);
}

/// <summary>
/// Only the TEXTIMAGE_ON keyword is generated; the following expression is passed through as given.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlTextImageOn TextImageOn(SqlExpr fileGroupOrDefault,Comments comments=null)
{

            return CreateTextImageOn(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Textimage_On,comments),fileGroupOrDefault);
}

[ExcludeFromCodeCoverage]
internal TSqlTextImageOn CreateTextImageOn(TSqlKeyword textimage_On,SqlExpr fileGroupOrDefault)
{

            return new TSqlTextImageOn(textimage_On,fileGroupOrDefault);
}

/// <summary>
/// The list is typed by the ISqlCreateTableOption interface, so different option nodes can share
/// one comma-separated list; a null list becomes empty while WITH and both parentheses are still
/// generated.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlWithTableOption WithTableOption(Sequence<ISqlCreateTableOption,SqlComma> tableOption=null,Comments comments=null)
{

            return CreateWithTableOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With,comments),SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments),tableOption == null ? Sequence<ISqlCreateTableOption,SqlComma>.Empty : tableOption,SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments));
}

[ExcludeFromCodeCoverage]
internal TSqlWithTableOption CreateWithTableOption(SqlKeyword with,SqlPunctuator lpar,Sequence<ISqlCreateTableOption,SqlComma> tableOption,SqlPunctuator rpar)
{

            return new TSqlWithTableOption(with,lpar,tableOption,rpar);
}

/// <summary>
/// Four nullable flags decide which optional tokens appear: unique, columnstore, lpar and rpar each
/// fall back to their tableIndex default fields when null and produce their token when true. For
/// example, passing unique: true always creates a UNIQUE token, while COLUMNSTORE and the
/// parentheses depend on those defaults. The two parenthesis flags are resolved separately, so
/// nothing forces them to agree.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlTableIndex TableIndex(SqlName indexName,bool? unique=null,TSqlClusteredNonClusteredKeyword clusteredNonClustered=null,bool? columnstore=null,bool? lpar=null,Sequence<SqlColumnNameElement,SqlComma> tableIndexSequence=null,bool? rpar=null,TSqlWithIndexOption withIndexOption=null,TSqlOnPartitionOrExpr value=null,TSqlFileStreamOn fileStreamOn=null,Comments comments=null)
{

            return CreateTableIndex(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index,comments),indexName,(unique ?? tableIndexUniqueDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique,comments) : Option<SqlKeyword>.Empty,Option.New<TSqlClusteredNonClusteredKeyword>(clusteredNonClustered),(columnstore ?? tableIndexColumnstoreDefaultValue) ? (Option<TSqlKeyword>)Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Columnstore,comments) : Option<TSqlKeyword>.Empty,(lpar ?? tableIndexLparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments) : Option<SqlPunctuator>.Empty,tableIndexSequence == null ? Sequence<SqlColumnNameElement,SqlComma>.Empty : tableIndexSequence,(rpar ?? tableIndexRparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments) : Option<SqlPunctuator>.Empty,Option.New<TSqlWithIndexOption>(withIndexOption),Option.New<TSqlOnPartitionOrExpr>(value),Option.New<TSqlFileStreamOn>(fileStreamOn));
}

[ExcludeFromCodeCoverage]
internal TSqlTableIndex CreateTableIndex(SqlKeyword index,SqlName indexName,Option<SqlKeyword> unique,Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered,Option<TSqlKeyword> columnstore,Option<SqlPunctuator> lpar,Sequence<SqlColumnNameElement,SqlComma> tableIndexSequence,Option<SqlPunctuator> rpar,Option<TSqlWithIndexOption> withIndexOption,Option<TSqlOnPartitionOrExpr> value,Option<TSqlFileStreamOn> fileStreamOn)
{

            return new TSqlTableIndex(index,indexName,unique,clusteredNonClustered,columnstore,lpar,tableIndexSequence,rpar,withIndexOption,value,fileStreamOn);
}

/// <summary>
/// Takes no Comments because no token is created; an ASC or DESC keyword, if wanted, is built by
/// the caller and wrapped as an option.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlTableIndexColumnItem TableIndexColumnItem(SqlName columnName,SqlDirectionKeyword ascDescKeyword=null)
{

            return CreateTableIndexColumnItem(columnName,Option.New<SqlDirectionKeyword>(ascDescKeyword));
}

[ExcludeFromCodeCoverage]
internal TSqlTableIndexColumnItem CreateTableIndexColumnItem(SqlName columnName,Option<SqlDirectionKeyword> ascDescKeyword)
{

            return new TSqlTableIndexColumnItem(columnName,ascDescKeyword);
}

/// <summary>
/// Same pattern as XMLCompression without a partition part: a generated keyword and equals operator
/// followed by the converted ON or OFF token.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlDataConsistencyCheck DataConsistencyCheck(OnOffKeyword onOff,Comments comments=null)
{

            return CreateDataConsistencyCheck(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Data_Consistency_Check,comments),SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal,comments),SqlEmit.Instance.OnOffKeyword(onOff,comments));
}

[ExcludeFromCodeCoverage]
internal TSqlDataConsistencyCheck CreateDataConsistencyCheck(TSqlKeyword data_Consistency_Check,SqlOperator equals,SqlOnOffKeyword onOff)
{

            return new TSqlDataConsistencyCheck(data_Consistency_Check,equals,onOff);
}

/// <summary>
/// Generates HISTORY_TABLE and the equals operator; the name argument follows them unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlHistoryTable HistoryTable(SqlName schemaName,Comments comments=null)
{

            return CreateHistoryTable(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.History_Table,comments),SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal,comments),schemaName);
}

[ExcludeFromCodeCoverage]
internal TSqlHistoryTable CreateHistoryTable(TSqlKeyword history_Table,SqlOperator equals,SqlName schemaName)
{

            return new TSqlHistoryTable(history_Table,equals,schemaName);
}

/// <summary>
/// The OFF keywords node and the migration-state setting are built by the caller; only the
/// parentheses around the setting are generated.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlOffMigrationState OffMigrationState(TSqlOffWithoutDataRecoveryKeywords off,TSqlKeywordEqualsExpr migrationState,Comments comments=null)
{

            return CreateOffMigrationState(off,SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments),migrationState,SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments));
}

[ExcludeFromCodeCoverage]
internal TSqlOffMigrationState CreateOffMigrationState(TSqlOffWithoutDataRecoveryKeywords off,SqlPunctuator lpar,TSqlKeywordEqualsExpr migrationState,SqlPunctuator rpar)
{

            return new TSqlOffMigrationState(off,lpar,migrationState,rpar);
}

/// <summary>
/// Every part is optional. Each null flag takes its onTableStretchOptions default field, so a call
/// with no arguments produces only the tokens those defaults select, possibly none.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlOnTableStretchOptions OnTableStretchOptions(bool? on=null,bool? lpar=null,Sequence<TSqlTableStretchOptions,SqlComma> tableStretchOptions=null,bool? rpar=null,Comments comments=null)
{
  return CreateOnTableStretchOptions((on ?? onTableStretchOptionsOnDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On,comments) : Option<SqlKeyword>.Empty,(lpar ?? onTableStretchOptionsLparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar,comments) : Option<SqlPunctuator>.Empty,tableStretchOptions == null ? Sequence<TSqlTableStretchOptions,SqlComma>.Empty : tableStretchOptions,(rpar ?? onTableStretchOptionsRparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar,comments) : Option<SqlPunctuator>.Empty);
}

[ExcludeFromCodeCoverage]
internal TSqlOnTableStretchOptions CreateOnTableStretchOptions(Option<SqlKeyword> on,Option<SqlPunctuator> lpar,Sequence<TSqlTableStretchOptions,SqlComma> tableStretchOptions,Option<SqlPunctuator> rpar)
{
// When there is no ON, no parenthesis and no option, the node is built from absent parts only; in
// that case the constructor overload taking a ref LocationInfo receives a freshly created
// LocationInfo instead of the overload that takes the parts alone.
if(!on.HasValue&&!lpar.HasValue&&tableStretchOptions.IsEmpty&&tableStretchOptions.IsEmpty&&!rpar.HasValue)
{

                LocationInfo mappingInfo=new LocationInfo();
                return new TSqlOnTableStretchOptions(on,lpar,tableStretchOptions,rpar,ref mappingInfo);
}

            return new TSqlOnTableStretchOptions(on,lpar,tableStretchOptions,rpar);
}

/// <summary>
/// Passes the number expression and the unit keyword node straight through; both are required, no
/// tokens are generated and no comments are attached.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlRetentionValue RetentionValue(SqlExpr number,TSqlDayWeekMonthYearKeyword keyword)
{

            return CreateRetentionValue(number,keyword);
}

[ExcludeFromCodeCoverage]
internal TSqlRetentionValue CreateRetentionValue(SqlExpr number,TSqlDayWeekMonthYearKeyword keyword)
{

            return new TSqlRetentionValue(number,keyword);
}

}
}
