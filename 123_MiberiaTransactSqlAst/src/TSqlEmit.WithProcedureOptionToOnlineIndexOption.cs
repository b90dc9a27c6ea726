/*
 * Builds T-SQL syntax-tree nodes for procedure, column and index options. Each public builder
 * takes the variable parts of a clause and creates the fixed keyword, operator and punctuator
 * tokens through SqlEmit.Instance or TSqlEmit.Instance. It then passes everything to an internal
 * Create method, which hands the pieces positionally to the node constructor. Optional child nodes
 * are wrapped with Option.New, optional tokens are chosen by nullable bools that fall back to the
 * class's DefaultValue fields, and null sequences become Sequence.Empty. Wrapper options such as
 * IndexOptionDataCompression take a node built by another builder here, so the inner node is built
 * first.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {

#region WITH PROCEDURE OPTION
/// <summary>
/// Builds the WITH clause that precedes procedure options, and the With keyword token carries the
/// caller's comments. A null procedureOption becomes Sequence.Empty, so WithProcedureOption() with
/// no arguments yields a node holding only WITH and no options.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlWithProcedureOption WithProcedureOption(
Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption = default,
Comments comments = default)
{
return CreateWithProcedureOption(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
procedureOption ?? Sequence<ISqlRoutineCharacteristic, SqlComma>.Empty
);
}

/// <summary>
/// The internal counterpart does no defaulting: it expects both arguments to be non-null and passes
/// them in the order the node constructor declares them.
/// </summary>
[ExcludeFromCodeCoverage]
internal TSqlWithProcedureOption CreateWithProcedureOption(
SqlKeyword @with,
Sequence<ISqlRoutineCharacteristic, SqlComma> procedureOption
)
{
return new TSqlWithProcedureOption(
@with,
 procedureOption
);
}
#endregion WITH PROCEDURE OPTION

#region TSqlAsExpressionColumnOption Builder
/// <summary>
/// Builds a computed-column clause: the Keyword.Aas token is created here, and computedColumnExpr
/// is placed after it in the node.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlAsExpressionColumnOption AsExpressionColumnOption(
SqlExpr computedColumnExpr,
Comments comments = default)
{
return CreateAsExpressionColumnOption(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
computedColumnExpr
);
}

[ExcludeFromCodeCoverage]
internal TSqlAsExpressionColumnOption CreateAsExpressionColumnOption(
SqlKeyword aas,
SqlExpr computedColumnExpr
)
{
return new TSqlAsExpressionColumnOption(
aas,
 computedColumnExpr
);
}
#endregion TSqlAsExpressionColumnOption Builder

#region TSqlCheckColumnConstraint Builder
/// <summary>
/// Every part except the CHECK keyword is optional and is wrapped with Option.New, so
/// nameDefinition, notForReplication and body can each be left at default. NotForReplicationOption
/// builds the value expected for notForReplication.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlCheckColumnConstraint CheckColumnConstraint(
SqlConstraintNameDefinition nameDefinition = default,
TSqlNotForReplicationOption notForReplication = default,
SqlCheckBody body = default,
Comments comments = default)
{
// Only the CHECK keyword receives the comments; the optional children keep whatever comments they
// were built with.
return CreateCheckColumnConstraint(
Option.New<SqlConstraintNameDefinition>(nameDefinition),
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments),
Option.New<TSqlNotForReplicationOption>(notForReplication),
Option.New<SqlCheckBody>(body)
);
}

/// <summary>
/// Arguments run name, CHECK, NOT FOR REPLICATION, body, matching the constructor's order; keep
/// that order when calling this directly.
/// </summary>
[ExcludeFromCodeCoverage]
internal TSqlCheckColumnConstraint CreateCheckColumnConstraint(
Option<SqlConstraintNameDefinition> nameDefinition,
SqlKeyword check,
Option<TSqlNotForReplicationOption> notForReplication,
Option<SqlCheckBody> body
)
{
return new TSqlCheckColumnConstraint(
nameDefinition,
 check,
 notForReplication,
 body
);
}
#endregion TSqlCheckColumnConstraint Builder

#region TSqlColumnEncryptedOption Builder
/// <summary>
/// Produces the fixed shape ENCRYPTED WITH ( column setting , encryption type , algorithm ), and
/// none of the three settings is optional. The middle setting comes from EncryptionTypeEquals, so
/// build it first.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlColumnEncryptedOption ColumnEncryptedOption(
TSqlKeywordEqualsExpr columnEquals,
TSqlEncryptionTypeEquals encryptionEquals,
TSqlKeywordEqualsExpr algorithmEquals,
Comments comments = default)
{
// Every token created here, including both commas and both parentheses, gets the same comments
// value, so one set of comments can be attached to several tokens.
return CreateColumnEncryptedOption(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Encrypted, comments),
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
 columnEquals,
 SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments),
 encryptionEquals,
 SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments),
 algorithmEquals,
 SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
);
}

/// <summary>
/// The two commas are separate parameters: comma sits between the column and encryption-type
/// settings, and comma2 sits between encryption type and algorithm.
/// </summary>
[ExcludeFromCodeCoverage]
internal TSqlColumnEncryptedOption CreateColumnEncryptedOption(
TSqlKeyword encrypted,
SqlKeyword @with,
SqlPunctuator lpar,
TSqlKeywordEqualsExpr columnEquals,
SqlPunctuator comma,
TSqlEncryptionTypeEquals encryptionEquals,
SqlPunctuator comma2,
TSqlKeywordEqualsExpr algorithmEquals,
SqlPunctuator rpar
)
{
return new TSqlColumnEncryptedOption(
encrypted,
 @with,
 lpar,
 columnEquals,
 comma,
 encryptionEquals,
 comma2,
 algorithmEquals,
 rpar
);
}
#endregion TSqlColumnEncryptedOption Builder

#region TSqlColumnIndex Builder
/// <summary>
/// The INDEX keyword and indexName are always present. The clustering keyword, WITH index options,
/// ON partition/expression part and FILESTREAM_ON part are each wrapped with Option.New and may be
/// left at default.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlColumnIndex ColumnIndex(
SqlName indexName,
TSqlClusteredNonClusteredKeyword keyword = default,
TSqlWithIndexOption withIndex = default,
TSqlOnPartitionOrExpr value = default,
TSqlFileStreamOn fileStreamNode = default,
Comments comments = default)
{
return CreateColumnIndex(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
 indexName,
Option.New<TSqlClusteredNonClusteredKeyword>(keyword),
Option.New<TSqlWithIndexOption>(withIndex),
Option.New<TSqlOnPartitionOrExpr>(value),
Option.New<TSqlFileStreamOn>(fileStreamNode)
);
}

/// <summary>
/// Callers must pass the index keyword, then the name, then the four optional parts in exactly the
/// order listed, because that is the order the constructor receives them.
/// </summary>
[ExcludeFromCodeCoverage]
internal TSqlColumnIndex CreateColumnIndex(
SqlKeyword index,
SqlName indexName,
Option<TSqlClusteredNonClusteredKeyword> keyword,
Option<TSqlWithIndexOption> withIndex,
Option<TSqlOnPartitionOrExpr> value,
Option<TSqlFileStreamOn> fileStreamNode
)
{
return new TSqlColumnIndex(
index,
 indexName,
 keyword,
 withIndex,
 value,
 fileStreamNode
);
}
#endregion TSqlColumnIndex Builder

#region TSqlColumnMaskedOption Builder
/// <summary>
/// Only MASKED is always emitted, and each bool argument decides whether its own token appears. A
/// null bool defers to the matching columnMaskedOption DefaultValue field; true creates the token
/// and false leaves Option.Empty.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlColumnMaskedOption ColumnMaskedOption(
bool? @with = default,
bool? lpar = default,
bool? function = default,
bool? equal = default,
SqlExpr maskFunction = default,
bool? rpar = default,
Comments comments = default)
{
// Example: ColumnMaskedOption(with: true, lpar: false) gives MASKED WITH with no left parenthesis,
// whatever the default fields hold, while function, equal and rpar follow their fields. The bools
// are independent, so keeping lpar and rpar matched is up to the caller.
return CreateColumnMaskedOption(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Masked, comments),
(@with ?? columnMaskedOptionWithDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty,
(lpar ?? columnMaskedOptionLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
(function ?? columnMaskedOptionFunctionDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments) : Option<SqlKeyword>.Empty,
(equal ?? columnMaskedOptionEqualDefaultValue) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments) : Option<SqlOperator>.Empty,
Option.New<SqlExpr>(maskFunction),
(rpar ?? columnMaskedOptionRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty
);
}

/// <summary>
/// Every slot except masked is an Option, and this method passes them through unchanged without
/// applying any defaults.
/// </summary>
[ExcludeFromCodeCoverage]
internal TSqlColumnMaskedOption CreateColumnMaskedOption(
TSqlKeyword masked,
Option<SqlKeyword> @with,
Option<SqlPunctuator> lpar,
Option<SqlKeyword> function,
Option<SqlOperator> equal,
Option<SqlExpr> maskFunction,
Option<SqlPunctuator> rpar
)
{
return new TSqlColumnMaskedOption(
masked,
@with,
lpar,
function,
equal,
maskFunction,
rpar
);
}
#endregion TSqlColumnMaskedOption Builder

#region TSqlColumnOptionKeyword Builder
/// <summary>
/// Unlike the other builders, this takes no comments and creates no tokens; the enum value goes
/// straight into the node.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlColumnOptionKeyword ColumnOptionKeyword(
TSqlColumnOptionKeywords keyword)
{
return CreateColumnOptionKeyword(keyword);
}

[ExcludeFromCodeCoverage]
internal TSqlColumnOptionKeyword CreateColumnOptionKeyword(
TSqlColumnOptionKeywords keyword
)
{
return new TSqlColumnOptionKeyword(keyword);
}
#endregion TSqlColumnOptionKeyword Builder

#region TSqlDataCompression Builder
/// <summary>
/// Builds DATA_COMPRESSION = keyword with an optional ON PARTITIONS tail. The '=' slot is filled
/// from Operator.Assign, as in FillFactor and IndexOptionCompressionDelay, whereas builders such as
/// EncryptionTypeEquals use Operator.Equal.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlDataCompression DataCompression(
TSqlDataCompressionKeyword keyword,
TSqlOnPartitions onPartitions = default,
Comments comments = default)
{
return CreateDataCompression(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Data_Compression, comments),
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments),
keyword,
Option.New<TSqlOnPartitions>(onPartitions)
);
}

[ExcludeFromCodeCoverage]
internal TSqlDataCompression CreateDataCompression(
TSqlKeyword data_Compression,
SqlOperator equals,
TSqlDataCompressionKeyword keyword,
Option<TSqlOnPartitions> onPartitions
)
{
return new TSqlDataCompression(
data_Compression,
 equals,
 keyword,
 onPartitions
);
}
#endregion TSqlDataCompression Builder

#region TSqlEncryptionTypeEquals Builder
/// <summary>
/// Builds ENCRYPTION_TYPE = keyword, which is used as the middle setting of ColumnEncryptedOption.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlEncryptionTypeEquals EncryptionTypeEquals(
TSqlRandomizedDeterministicKeyword keyword,
Comments comments = default)
{
return CreateEncryptionTypeEquals(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Encryption_Type, comments),
 SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
 keyword
);
}

[ExcludeFromCodeCoverage]
internal TSqlEncryptionTypeEquals CreateEncryptionTypeEquals(
TSqlKeyword encryption_Type,
SqlOperator equal,
TSqlRandomizedDeterministicKeyword keyword
)
{
return new TSqlEncryptionTypeEquals(
encryption_Type,
 equal,
 keyword
);
}
#endregion TSqlEncryptionTypeEquals Builder

#region TSqlFileStreamOn Builder
/// <summary>
/// Places the FILESTREAM_ON keyword directly before an expression, with no operator token between
/// them.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlFileStreamOn FileStreamOn(
SqlExpr filestreamValue,
Comments comments = default)
{
return CreateFileStreamOn(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Filestream_on, comments),
filestreamValue
);
}

[ExcludeFromCodeCoverage]
internal TSqlFileStreamOn CreateFileStreamOn(
TSqlKeyword filestream_on,
SqlExpr filestreamValue
)
{
return new TSqlFileStreamOn(
filestream_on,
 filestreamValue
);
}
#endregion TSqlFileStreamOn Builder

#region TSqlFillFactor Builder
/// <summary>
/// Builds FILLFACTOR = value. The value is any SqlExpr, so the fill factor's range is not checked
/// here.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlFillFactor FillFactor(
SqlExpr fillfactorValue,
Comments comments = default)
{
return CreateFillFactor(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Fillfactor, comments),
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments),
fillfactorValue
);
}

[ExcludeFromCodeCoverage]
internal TSqlFillFactor CreateFillFactor(
TSqlKeyword fillfactor,
SqlOperator equals,
SqlExpr fillfactorValue
)
{
return new TSqlFillFactor(
fillfactor,
 equals,
 fillfactorValue
);
}
#endregion TSqlFillFactor Builder

#region TSqlGeneratedAsRow Builder
/// <summary>
/// The Aas, Row and start/end keyword tokens are always created, and StartEndKeyword is turned into
/// a token by SqlEmit.Instance.StartEndKeyword. HIDDEN is added only when hidden is true, or when
/// it is null and generatedAsRowHiddenDefaultValue is true.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlGeneratedAsRow GeneratedAsRow(
StartEndKeyword keyword,
bool? hidden = default,
Comments comments = default)
{
return CreateGeneratedAsRow(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments),
SqlEmit.Instance.StartEndKeyword(keyword, comments),
(hidden ?? generatedAsRowHiddenDefaultValue) ? TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Hidden, comments) : Option<TSqlKeyword>.Empty
);
}

[ExcludeFromCodeCoverage]
internal TSqlGeneratedAsRow CreateGeneratedAsRow(
SqlKeyword aas,
SqlKeyword row,
SqlStartEndKeyword keyword,
Option<TSqlKeyword> hidden
)
{
return new TSqlGeneratedAsRow(
aas,
 row,
 keyword,
 hidden
);
}
#endregion TSqlGeneratedAsRow Builder

#region TSqlIndexOptionCompressionDelay Builder
/// <summary>
/// The MINUTES suffix follows the same rule, where a null value falls back to a field, here
/// indexOptionCompressionDelayMinutesDefaultValue.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlIndexOptionCompressionDelay IndexOptionCompressionDelay(
SqlExpr delay,
bool? minutes = default,
Comments comments = default)
{
return CreateIndexOptionCompressionDelay(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Compression_Delay, comments),
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments),
delay,
(minutes ?? indexOptionCompressionDelayMinutesDefaultValue) ? TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Minutes, comments) : Option<TSqlKeyword>.Empty
);
}

[ExcludeFromCodeCoverage]
internal TSqlIndexOptionCompressionDelay CreateIndexOptionCompressionDelay(
TSqlKeyword compression_Delay,
SqlOperator equals,
SqlExpr delay,
Option<TSqlKeyword> minutes
)
{
return new TSqlIndexOptionCompressionDelay(
compression_Delay,
 equals,
 delay,
 minutes
);
}
#endregion TSqlIndexOptionCompressionDelay Builder

#region TSqlIndexOptionDataCompression Builder
/// <summary>
/// Wraps a DataCompression node so it can stand as an index option. No tokens or comments are
/// added, so build the inner node with DataCompression first.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlIndexOptionDataCompression IndexOptionDataCompression(
TSqlDataCompression dataCompression
)
{
return CreateIndexOptionDataCompression(
dataCompression
);
}

[ExcludeFromCodeCoverage]
internal TSqlIndexOptionDataCompression CreateIndexOptionDataCompression(
TSqlDataCompression dataCompression
)
{
return new TSqlIndexOptionDataCompression(
dataCompression
);
}
#endregion TSqlIndexOptionDataCompression Builder

#region TSqlIndexOptionFillfactor Builder
/// <summary>
/// Uses the same wrapping pattern for a node built by FillFactor, adding no tokens of its own.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlIndexOptionFillfactor IndexOptionFillfactor(
TSqlFillFactor fillfactor
)
{
return CreateIndexOptionFillfactor(
fillfactor
);
}

[ExcludeFromCodeCoverage]
internal TSqlIndexOptionFillfactor CreateIndexOptionFillfactor(
TSqlFillFactor fillfactor
)
{
return new TSqlIndexOptionFillfactor(
fillfactor
);
}
#endregion TSqlIndexOptionFillfactor Builder

#region TSqlIndexOptionOnOff Builder
/// <summary>
/// The option name is a caller-supplied SqlName rather than a fixed keyword, so any name can be
/// paired with ON or OFF. The OnOffKeyword enum is turned into a token by
/// SqlEmit.Instance.OnOffKeyword.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlIndexOptionOnOff IndexOptionOnOff(
SqlName indexOption,
OnOffKeyword keywordOnOff,
Comments comments = default)
{
return CreateIndexOptionOnOff(
indexOption,
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
SqlEmit.Instance.OnOffKeyword(keywordOnOff, comments)
);
}

[ExcludeFromCodeCoverage]
internal TSqlIndexOptionOnOff CreateIndexOptionOnOff(
SqlName indexOption,
SqlOperator equal,
SqlOnOffKeyword keywordOnOff
)
{
return new TSqlIndexOptionOnOff(
indexOption,
 equal,
 keywordOnOff
);
}
#endregion TSqlIndexOptionOnOff Builder

#region TSqlIndexOptionValue Builder
/// <summary>
/// Builds the name = value form for options whose value is a single expression;
/// IndexOptionValueList builds the parenthesized list form.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlIndexOptionValue IndexOptionValue(
SqlName indexOption,
SqlExpr value,
Comments comments = default)
{
return CreateIndexOptionValue(
indexOption,
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
value
);
}

[ExcludeFromCodeCoverage]
internal TSqlIndexOptionValue CreateIndexOptionValue(
SqlName indexOption,
SqlOperator equal,
SqlExpr value
)
{
return new TSqlIndexOptionValue(
indexOption,
 equal,
 value
);
}
#endregion TSqlIndexOptionValue Builder

#region TSqlIndexOptionValueList Builder
/// <summary>
/// The parentheses are always emitted. A null values sequence becomes Sequence.Empty, so
/// IndexOptionValueList(name) yields name = ( ) with nothing between the parentheses.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlIndexOptionValueList IndexOptionValueList(
SqlName indexOption,
Sequence<SqlExpr, SqlComma> values = default,
Comments comments = default)
{
return CreateIndexOptionValueList(
indexOption,
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
values ?? Sequence<SqlExpr, SqlComma>.Empty,
SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
);
}

[ExcludeFromCodeCoverage]
internal TSqlIndexOptionValueList CreateIndexOptionValueList(
SqlName indexOption,
SqlOperator equal,
SqlPunctuator lpar,
Sequence<SqlExpr, SqlComma> values,
SqlPunctuator rpar
)
{
return new TSqlIndexOptionValueList(
indexOption,
 equal,
 lpar,
 values,
 rpar
);
}
#endregion TSqlIndexOptionValueList Builder

#region TSqlIndexOptionXMLCompression Builder
/// <summary>
/// Uses the same wrapping pattern for an XML compression node, adding no tokens of its own.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlIndexOptionXMLCompression IndexOptionXMLCompression(
TSqlXMLCompression xMLCompression
)
{
return CreateIndexOptionXMLCompression(
xMLCompression
);
}

[ExcludeFromCodeCoverage]
internal TSqlIndexOptionXMLCompression CreateIndexOptionXMLCompression(
TSqlXMLCompression xMLCompression
)
{
return new TSqlIndexOptionXMLCompression(
xMLCompression
);
}
#endregion TSqlIndexOptionXMLCompression Builder

#region TSqlMaxdopIndexOption Builder
/// <summary>
/// parallelismDegree must be a literal expression, which is narrower than the SqlExpr accepted by
/// FillFactor.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlMaxdopIndexOption MaxdopIndexOption(
SqlLiteralExpr parallelismDegree,
Comments comments = default)
{
return CreateMaxdopIndexOption(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Maxdop, comments),
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
parallelismDegree
);
}

[ExcludeFromCodeCoverage]
internal TSqlMaxdopIndexOption CreateMaxdopIndexOption(
TSqlKeyword maxdop,
SqlOperator equal,
SqlLiteralExpr parallelismDegree
)
{
return new TSqlMaxdopIndexOption(
maxdop,
 equal,
 parallelismDegree
);
}
#endregion TSqlMaxdopIndexOption Builder

#region TSqlMaxDurationOption Builder
/// <summary>
/// As in IndexOptionCompressionDelay, a null minutes falls back to
/// maxDurationOptionMinutesDefaultValue to decide whether MINUTES follows the time.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlMaxDurationOption MaxDurationOption(
SqlLiteralExpr time,
bool? minutes = default,
Comments comments = default)
{
return CreateMaxDurationOption(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Max_Duration, comments),
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
time,
(minutes ?? maxDurationOptionMinutesDefaultValue) ? TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Minutes, comments) : Option<TSqlKeyword>.Empty
);
}

[ExcludeFromCodeCoverage]
internal TSqlMaxDurationOption CreateMaxDurationOption(
TSqlKeyword max_Duration,
SqlOperator equal,
SqlLiteralExpr time,
Option<TSqlKeyword> minutes
)
{
return new TSqlMaxDurationOption(
max_Duration,
 equal,
 time,
 minutes
);
}
#endregion TSqlMaxDurationOption Builder

#region TSqlMoveToIndexOption Builder
/// <summary>
/// Builds MOVE TO followed by the target expression, which is neither checked nor wrapped in an
/// Option.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlMoveToIndexOption MoveToIndexOption(
SqlExpr target,
Comments comments = default)
{
return CreateMoveToIndexOption(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Move, comments),
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments),
target
);
}

[ExcludeFromCodeCoverage]
internal TSqlMoveToIndexOption CreateMoveToIndexOption(
TSqlKeyword move,
SqlKeyword to,
SqlExpr target
)
{
return new TSqlMoveToIndexOption(
move,
 to,
 target
);
}
#endregion TSqlMoveToIndexOption Builder

#region TSqlNotForReplicationOption Builder
/// <summary>
/// Takes no content, only comments, which are attached to each of the three keywords NOT, FOR and
/// REPLICATION. Its result is the value CheckColumnConstraint accepts as notForReplication.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlNotForReplicationOption NotForReplicationOption(
Comments comments = default)
{
return CreateNotForReplicationOption(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments),
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Replication, comments)
);
}

[ExcludeFromCodeCoverage]
internal TSqlNotForReplicationOption CreateNotForReplicationOption(
SqlKeyword @not,
SqlKeyword @for,
TSqlKeyword replication
)
{
return new TSqlNotForReplicationOption(
@not,
 @for,
 replication
);
}
#endregion TSqlNotForReplicationOption Builder

#region TSqlOnFileGroupDefault Builder
/// <summary>
/// Builds ON followed by an expression naming a filegroup or default; which of the two it is
/// depends only on the expression passed.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlOnFileGroupDefault OnFileGroupDefault(
SqlExpr fileGroupOrDefault,
Comments comments = default)
{
return CreateOnFileGroupDefault(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
fileGroupOrDefault
);
}

[ExcludeFromCodeCoverage]
internal TSqlOnFileGroupDefault CreateOnFileGroupDefault(
SqlKeyword on,
SqlExpr fileGroupOrDefault
)
{
return new TSqlOnFileGroupDefault(
on,
 fileGroupOrDefault
);
}
#endregion TSqlOnFileGroupDefault Builder

#region TSqlOnlineIndexOption Builder
/// <summary>
/// Builds ONLINE = ON/OFF with an optional parenthesized wait-at-low-priority part. lpar and rpar
/// are decided separately from waitAtLowPriority: each uses its argument or, when null, its
/// onlineIndexOption DefaultValue field. The parentheses can therefore appear with no inner option,
/// or be absent around one.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlOnlineIndexOption OnlineIndexOption(
OnOffKeyword onOff,
bool? lpar = default,
TSqlWaitAtLowPriority waitAtLowPriority = default,
bool? rpar = default,
Comments comments = default)
{
return CreateOnlineIndexOption(
TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Online, comments),
SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
SqlEmit.Instance.OnOffKeyword(onOff, comments),
(lpar ?? onlineIndexOptionLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
Option.New<TSqlWaitAtLowPriority>(waitAtLowPriority),
(rpar ?? onlineIndexOptionRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty
);
}
#endregion TSqlOnlineIndexOption Builder
    }
}
