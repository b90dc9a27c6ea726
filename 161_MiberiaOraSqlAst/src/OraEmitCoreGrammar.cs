/*
 * Builds immutable syntax nodes for clauses in an Oracle SQL dialect: storage and extent settings,
 * JSON, VARRAY and XMLType column storage, row archival and movement, flashback archive, and
 * $IF/$ELSIF/$ELSE conditional blocks. Most clauses come as a pair of methods. The public method
 * creates the fixed keyword and punctuator tokens and attaches the caller's comments to each of
 * them. It replaces null sequences with empty ones, wraps optional children with Option.New, and
 * turns bool? flags into present or absent tokens. It then passes everything to the internal
 * Create method, which calls the node constructor with the parts in source order.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit: Emit
    {
/// <summary>
/// Makes the MAXEXTENTS keyword from this class's own Oracle keyword set. The value can be either
/// an integer literal or another keyword, held as a Choice.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraMaxextents Maxextents(Choice<SqlLiteral, OraKeyword> integerOrKeyword, Comments comments = default)
{
return CreateMaxextents(
Instance.Keyword(Ast.Keyword.Maxextents, comments), 
integerOrKeyword);
}

/// <summary>
/// Takes tokens that are already built, so callers that already hold keyword nodes can skip the
/// public overload. Each Create method in this class follows this pattern.
/// </summary>
[ExcludeFromCodeCoverage]
internal  OraMaxextents CreateMaxextents( OraKeyword maxextents, Choice<SqlLiteral, OraKeyword> integerOrKeyword)
{
return new OraMaxextents(
	maxextents, 
	integerOrKeyword);
}

[ExcludeFromCodeCoverage]
public  OraMinextents Minextents(SqlLiteral integer, Comments comments = default)
{
return CreateMinextents(
Instance.Keyword(Ast.Keyword.Minextents, comments), 
integer);
}

[ExcludeFromCodeCoverage]
internal  OraMinextents CreateMinextents( OraKeyword minextents, SqlLiteral integer)
{
return new OraMinextents(
	minextents, 
	integer);
}

/// <summary>
/// NEXT comes from the ANSI keyword set through SqlEmit.Instance, not from Instance. That is why
/// CreateNext takes a SqlKeyword where the neighbouring Create methods take OraKeyword.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraNext Next(OraSizeClause size, Comments comments = default)
{
return CreateNext(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Next, comments), 
size);
}

[ExcludeFromCodeCoverage]
internal  OraNext CreateNext( SqlKeyword next, OraSizeClause size)
{
return new OraNext(
	next, 
	size);
}

/// <summary>
/// The argument is either a size clause or a SqlKeyword, which allows a keyword in place of the
/// size.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraOptimal Optimal(Choice<OraSizeClause, SqlKeyword> sizeOrNull, Comments comments = default)
{
return CreateOptimal(
Instance.Keyword(Ast.Keyword.Optimal, comments), 
sizeOrNull);
}

[ExcludeFromCodeCoverage]
internal  OraOptimal CreateOptimal( OraKeyword optimal, Choice<OraSizeClause, SqlKeyword> sizeOrNull)
{
return new OraOptimal(
	optimal, 
	sizeOrNull);
}

[ExcludeFromCodeCoverage]
public  OraPctIncrease PctIncrease(SqlLiteral integer, Comments comments = default)
{
return CreatePctIncrease(
Instance.Keyword(Ast.Keyword.Pctincrease, comments), 
integer);
}

[ExcludeFromCodeCoverage]
internal  OraPctIncrease CreatePctIncrease( OraKeyword pctincrease, SqlLiteral integer)
{
return new OraPctIncrease(
	pctincrease, 
	integer);
}

/// <summary>
/// The same comments value is attached to all three tokens: STORAGE, the opening parenthesis and
/// the closing parenthesis. A null items argument becomes Sequence.Empty, so the node always holds
/// a sequence, even between empty parentheses.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraStorageClause StorageClause(Sequence<OraStorageClauseItem> items = null, Comments comments = default)
{
return CreateStorageClause(
Instance.Keyword(Ast.Keyword.Storage, comments), 
SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), 
items ?? Sequence<OraStorageClauseItem>.Empty, 
SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
}

[ExcludeFromCodeCoverage]
internal  OraStorageClause CreateStorageClause( OraKeyword storage, SqlPunctuator lpar, Sequence<OraStorageClauseItem> items, SqlPunctuator rpar)
{
return new OraStorageClause(
	storage, 
	lpar, 
	items, 
	rpar);
}

/// <summary>
/// Adds no keyword and takes no comments. The max-size clause is wrapped in its own node type so
/// that it can stand as a storage item.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraStorageMaxSize StorageMaxSize(OraMaxSizeClause sizeClause)
{
return CreateStorageMaxSize(sizeClause);
}

[ExcludeFromCodeCoverage]
internal  OraStorageMaxSize CreateStorageMaxSize(OraMaxSizeClause sizeClause)
{
return new OraStorageMaxSize(sizeClause);
}

/// <summary>
/// Produces the token order JSON ( columns ) STORE AS, then an optional LOB segment name and
/// optional parenthesized parameters. JSON and AS come from the ANSI keyword set and STORE from the
/// Oracle one. A null column list becomes an empty comma-separated sequence.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraJsonStorageClause JsonStorageClause(Sequence<SqlName, SqlComma> jsonColumns = null, SqlName lobSegname = null, SqlParenthesizedClauseSequence jsonParameters = null, Comments comments = default)
{
return CreateJsonStorageClause(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Json, comments), 
SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), 
jsonColumns ?? Sequence<SqlName, SqlComma>.Empty, 
SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments), 
Instance.Keyword(Ast.Keyword.Store, comments), 
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), 
Option.New(lobSegname), 
Option.New(jsonParameters));
}

[ExcludeFromCodeCoverage]
internal  OraJsonStorageClause CreateJsonStorageClause( SqlKeyword json, SqlPunctuator lpar, Sequence<SqlName, SqlComma> jsonColumns, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Option<SqlName> lobSegname, Option<SqlParenthesizedClauseSequence> jsonParameters)
{
return new OraJsonStorageClause(
	json, 
	lpar, 
	jsonColumns, 
	rpar, 
	store, 
	aas, 
	lobSegname, 
	jsonParameters);
}

/// <summary>
/// Puts the ANSI COLUMN keyword in front of the column name and the substitutable-column clause.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraObjectTypeColProperties ObjectTypeColProperties(SqlName columnName, OraSubstitutableColumnClause substitutableColumnClause, Comments comments = default)
{
return CreateObjectTypeColProperties(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments), 
columnName, 
substitutableColumnClause);
}

[ExcludeFromCodeCoverage]
internal  OraObjectTypeColProperties CreateObjectTypeColProperties( SqlKeyword column, SqlName columnName, OraSubstitutableColumnClause substitutableColumnClause)
{
return new OraObjectTypeColProperties(
	column, 
	columnName, 
	substitutableColumnClause);
}

/// <summary>
/// Either parenthesis is emitted only when its flag, or the class default field used when the flag
/// is null, is true. Otherwise that slot gets Option.Empty.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraVarrayColProperties VarrayColProperties(Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType, SqlName varrayName, Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription, bool? lpar = null, bool? rpar = null, Comments comments = default)
{
// Each parenthesis is resolved on its own. For example, lpar: true with rpar: false gives an
// opening parenthesis around the name and no closing one. No check makes the two agree.
return CreateVarrayColProperties(
varrayOrOpaqueType, 
(lpar ?? varrayColPropertiesLparDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, 
varrayName, 
(rpar ?? varrayColPropertiesRparDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, 
varrayColumDescription);
}

[ExcludeFromCodeCoverage]
internal  OraVarrayColProperties CreateVarrayColProperties( Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType, Option<SqlPunctuator> lpar, SqlName varrayName, Option<SqlPunctuator> rpar, Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription)
{
return new OraVarrayColProperties(
	varrayOrOpaqueType, 
	lpar, 
	varrayName, 
	rpar, 
	varrayColumDescription);
}

/// <summary>
/// If no storage clause is given, a default is built with VarrayStorageClause(), which gives STORE
/// AS LOB with no optional parts and default comments. The description therefore always carries a
/// storage clause, while the substitutable-column part stays optional.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraVarrayColumnPropertyDescription VarrayColumnPropertyDescription(OraSubstitutableColumnClause substitutableColumn = null, OraVarrayStorageClause varrayStorageClause = null)
{
return CreateVarrayColumnPropertyDescription(
Option.New(substitutableColumn), 
varrayStorageClause ?? Instance.VarrayStorageClause());
}

[ExcludeFromCodeCoverage]
internal  OraVarrayColumnPropertyDescription CreateVarrayColumnPropertyDescription( Option<OraSubstitutableColumnClause> substitutableColumn, OraVarrayStorageClause varrayStorageClause)
{
return new OraVarrayColumnPropertyDescription(
	substitutableColumn, 
	varrayStorageClause);
}

/// <summary>
/// Creates no tokens. It pairs a LOB storage clause or VARRAY column properties with an optional
/// partition storage.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraVarrayLobStorage VarrayLobStorage(Choice<OraLobStorageClause, OraVarrayColProperties> varrayOrLob, OraLobPartitionStorage partition = null)
{
return CreateVarrayLobStorage(
varrayOrLob, 
Option.New(partition));
}

[ExcludeFromCodeCoverage]
internal  OraVarrayLobStorage CreateVarrayLobStorage( Choice<OraLobStorageClause, OraVarrayColProperties> varrayOrLob, Option<OraLobPartitionStorage> partition)
{
return new OraVarrayLobStorage(
	varrayOrLob, 
	partition);
}

/// <summary>
/// Token order is STORE AS, an optional SECURE/BASICFILE keyword, LOB, then an optional segment
/// name or parameters. Calling it with no arguments is how VarrayColumnPropertyDescription gets its
/// default.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraVarrayStorageClause VarrayStorageClause(OraSecureBasicFileKeyword secureOrBasicFile = null, OraLobSegnameOrLobParameters lobSegnameOrLobParameters = null, Comments comments = default)
{
return CreateVarrayStorageClause(
Instance.Keyword(Ast.Keyword.Store, comments), 
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), 
Option.New(secureOrBasicFile), 
Instance.Keyword(Ast.Keyword.Lob, comments), 
Option.New(lobSegnameOrLobParameters));
}

[ExcludeFromCodeCoverage]
internal  OraVarrayStorageClause CreateVarrayStorageClause( OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureOrBasicFile, OraKeyword lob, Option<OraLobSegnameOrLobParameters> lobSegnameOrLobParameters)
{
return new OraVarrayStorageClause(
	store, 
	aas, 
	secureOrBasicFile, 
	lob, 
	lobSegnameOrLobParameters);
}

/// <summary>
/// The public signature puts lobStorageParameters first so that segmentName can be optional. The
/// Create method and the constructor take the segment name first, matching token order.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraVarrayStorageLobSegment VarrayStorageLobSegment(OraLobStorageParameters lobStorageParameters, SqlName segmentName= null)
{
return CreateVarrayStorageLobSegment(
Option.New(segmentName), 
lobStorageParameters);
}

[ExcludeFromCodeCoverage]
internal  OraVarrayStorageLobSegment CreateVarrayStorageLobSegment( Option<SqlName> segmentName, OraLobStorageParameters lobStorageParameters)
{
return new OraVarrayStorageLobSegment(
	segmentName, 
	lobStorageParameters);
}

/// <summary>
/// XMLTYPE always leads. COLUMN is added only when the flag, or the default field used for a null
/// flag, is true. Storage and schema specification are optional.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraXMLTypeColumnProperties XMLTypeColumnProperties(SqlName columnName, bool? column = null, OraXMLTypeStorage xMLTypeStorage = null, OraXMLSchemaSpec xMLSchemaSpec = null, Comments comments = default)
{
return CreateXMLTypeColumnProperties(
Instance.Keyword(Ast.Keyword.XMLType, comments), 
(column ?? xMLTypeColumnPropertiesColumnDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty, 
columnName, 
Option.New(xMLTypeStorage), 
Option.New(xMLSchemaSpec));
}

[ExcludeFromCodeCoverage]
internal  OraXMLTypeColumnProperties CreateXMLTypeColumnProperties( OraKeyword xMLType, Option<SqlKeyword> column, SqlName columnName, Option<OraXMLTypeStorage> xMLTypeStorage, Option<OraXMLSchemaSpec> xMLSchemaSpec)
{
return new OraXMLTypeColumnProperties(
	xMLType, 
	column, 
	columnName, 
	xMLTypeStorage, 
	xMLSchemaSpec);
}

/// <summary>
/// Wraps one of two storage forms: store-as-object-or-file or store-all-varrays. No tokens are
/// added here.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraXMLTypeStorage XMLTypeStorage(Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays> storeOptions)
{
return CreateXMLTypeStorage(storeOptions);
}

[ExcludeFromCodeCoverage]
internal  OraXMLTypeStorage CreateXMLTypeStorage(Choice<OraStoreAsObjectOrFile, OraStoreAllVarrays> storeOptions)
{
return new OraXMLTypeStorage(storeOptions);
}

/// <summary>
/// Puts the ANSI AS keyword before the subquery.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraAsSubquery AsSubquery(SqlSubQuery tableSubquery, Comments comments = default)
{
return CreateAsSubquery(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), 
tableSubquery);
}

[ExcludeFromCodeCoverage]
internal  OraAsSubquery CreateAsSubquery( SqlKeyword aas, SqlSubQuery tableSubquery)
{
return new OraAsSubquery(
	aas, 
	tableSubquery);
}

/// <summary>
/// With no: true and no name, the result holds NO, FLASHBACK, ARCHIVE and an optional name built
/// from null. With no: false, the NO slot is Option.Empty. NO comes from the ANSI set, while
/// FLASHBACK and ARCHIVE come from the Oracle set.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraFlashbackArchiveClause FlashbackArchiveClause(bool? no = null, SqlName name = null, Comments comments = default)
{
return CreateFlashbackArchiveClause(
(no ?? flashbackArchiveClauseNoDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, 
Instance.Keyword(Ast.Keyword.Flashback, comments), 
Instance.Keyword(Ast.Keyword.Archive, comments), 
Option.New(name));
}

[ExcludeFromCodeCoverage]
internal  OraFlashbackArchiveClause CreateFlashbackArchiveClause( Option<SqlKeyword> no, OraKeyword flashback, OraKeyword archive, Option<SqlName> name)
{
return new OraFlashbackArchiveClause(
	no, 
	flashback, 
	archive, 
	name);
}

/// <summary>
/// Has no tokens of its own. It wraps either an AS subquery or a FOR EXCHANGE clause so that it can
/// sit at the end of the physical and table properties.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraForExchangeOrSubquery ForExchangeOrSubquery(Choice<OraAsSubquery, OraForExchange> item)
{
return CreateForExchangeOrSubquery(
item);
}

[ExcludeFromCodeCoverage]
internal  OraForExchangeOrSubquery CreateForExchangeOrSubquery( Choice<OraAsSubquery, OraForExchange> item)
{
return new OraForExchangeOrSubquery(
	item);
}

/// <summary>
/// All three parts are optional. A null properties argument becomes an empty sequence, so
/// CreatePhysicalAndTableProperties can test IsEmpty without a null check.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraPhysicalAndTableProperties PhysicalAndTableProperties(OraStartingPhysicalProperty physicalPropertiesStart= null, Sequence<SqlClause> properties= null, OraForExchangeOrSubquery exchangeOrSubquery= null)
{
return CreatePhysicalAndTableProperties(
Option.New(physicalPropertiesStart), 
properties ?? Sequence<SqlClause>.Empty, 
Option.New(exchangeOrSubquery));
}

[ExcludeFromCodeCoverage]
internal  OraPhysicalAndTableProperties CreatePhysicalAndTableProperties( Option<OraStartingPhysicalProperty> physicalPropertiesStart, Sequence<SqlClause> properties, Option<OraForExchangeOrSubquery> exchangeOrSubquery)
{
// When none of the parts is present, the node is built through the constructor overload that takes
// a location by reference, instead of the three-argument one.
if(!physicalPropertiesStart.HasValue && properties.IsEmpty && !exchangeOrSubquery.HasValue)
{
	// A default-constructed LocationInfo is the location handed to that overload for the empty
	// node.
	LocationInfo location = new LocationInfo();
	return new OraPhysicalAndTableProperties(
	physicalPropertiesStart, 
	properties, 
	exchangeOrSubquery, 
	ref location);
}
return new OraPhysicalAndTableProperties(
	physicalPropertiesStart, 
	properties, 
	exchangeOrSubquery);
}

/// <summary>
/// Needs nothing but comments. It emits the ANSI ROW keyword followed by the Oracle ARCHIVAL
/// keyword.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraRowArchival RowArchival(Comments comments = default)
{
return CreateRowArchival(
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments), 
Instance.Keyword(Ast.Keyword.Archival, comments));
}

[ExcludeFromCodeCoverage]
internal  OraRowArchival CreateRowArchival( SqlKeyword row, OraKeyword archival)
{
return new OraRowArchival(
	row, 
	archival);
}

/// <summary>
/// The caller supplies the ENABLE/DISABLE keyword, and it comes before ROW MOVEMENT in both the
/// arguments and the node.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraRowMovementClause RowMovementClause(SqlEnableDisableKeyword state, Comments comments = default)
{
return CreateRowMovementClause(
state, 
SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments), 
Instance.Keyword(Ast.Keyword.Movement, comments));
}

[ExcludeFromCodeCoverage]
internal  OraRowMovementClause CreateRowMovementClause( SqlEnableDisableKeyword state, SqlKeyword row, OraKeyword movement)
{
return new OraRowMovementClause(
	state, 
	row, 
	movement);
}

/// <summary>
/// Holds the $ELSE keyword and the statements after it. A null statement list becomes empty, which
/// allows an empty $ELSE branch.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraDollarElse DollarElse(Sequence<ISqlStatement> statements= null, Comments comments = default)
{
return CreateDollarElse(
Instance.Keyword(Ast.Keyword.DollarElse, comments), 
statements ?? Sequence<ISqlStatement>.Empty);
}

[ExcludeFromCodeCoverage]
internal  OraDollarElse CreateDollarElse( OraKeyword dollarElse, Sequence<ISqlStatement> statements)
{
return new OraDollarElse(
	dollarElse, 
	statements);
}

/// <summary>
/// Token order is $ELSIF, the condition, $THEN, then the statements. As in the other $ branches,
/// null statements become an empty sequence.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraDollarElsif DollarElsif(SqlExpr conditionalExpression, Sequence<ISqlStatement> statements= null, Comments comments = default)
{
return CreateDollarElsif(
Instance.Keyword(Ast.Keyword.DollarElsif, comments), 
conditionalExpression, 
Instance.Keyword(Ast.Keyword.DollarThen, comments), 
statements ?? Sequence<ISqlStatement>.Empty);
}

[ExcludeFromCodeCoverage]
internal  OraDollarElsif CreateDollarElsif( OraKeyword dollarElsif, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlStatement> statements)
{
return new OraDollarElsif(
	dollarElsif, 
	conditionalExpression, 
	dollarThen, 
	statements);
}

/// <summary>
/// Package-level form of $IF: its branches hold declaration items rather than statements. Order is
/// $IF condition $THEN items, zero or more $ELSIF parts, an optional $ELSE, then $END. Null item
/// and elsif lists become empty sequences, so a bare $IF cond $THEN $END is possible.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraDollarIfPackageItem DollarIfPackageItem(SqlExpr conditionalExpression, Sequence<ISqlDeclarationItem> items= null, Sequence<OraDollarIfPackageItemElsif> elsIf= null, OraDollarIfPackageItemElse @else = null, Comments comments = default)
{
return CreateDollarIfPackageItem(
Instance.Keyword(Ast.Keyword.DollarIf, comments), 
conditionalExpression, 
Instance.Keyword(Ast.Keyword.DollarThen, comments), 
items ?? Sequence<ISqlDeclarationItem>.Empty, 
elsIf ?? Sequence<OraDollarIfPackageItemElsif>.Empty, 
Option.New(@else), 
Instance.Keyword(Ast.Keyword.DollarEnd, comments));
}

[ExcludeFromCodeCoverage]
internal  OraDollarIfPackageItem CreateDollarIfPackageItem( OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlDeclarationItem> items, Sequence<OraDollarIfPackageItemElsif> elsIf, Option<OraDollarIfPackageItemElse> @else, OraKeyword dollarEnd)
{
return new OraDollarIfPackageItem(
	dollarIf, 
	conditionalExpression, 
	dollarThen, 
	items, 
	elsIf, 
	@else, 
	dollarEnd);
}

/// <summary>
/// Matches DollarElse, but its branch holds declaration items, so it fits inside
/// DollarIfPackageItem.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraDollarIfPackageItemElse DollarIfPackageItemElse(Sequence<ISqlDeclarationItem> items= null, Comments comments = default)
{
return CreateDollarIfPackageItemElse(
Instance.Keyword(Ast.Keyword.DollarElse, comments), 
items ?? Sequence<ISqlDeclarationItem>.Empty);
}

[ExcludeFromCodeCoverage]
internal  OraDollarIfPackageItemElse CreateDollarIfPackageItemElse( OraKeyword dollarElse, Sequence<ISqlDeclarationItem> items)
{
return new OraDollarIfPackageItemElse(
	dollarElse, 
	items);
}

/// <summary>
/// Matches DollarElsif, but with declaration items. Each $ELSIF in a package-level $IF is one of
/// these nodes, gathered in the elsIf sequence.
/// </summary>
[ExcludeFromCodeCoverage]
public  OraDollarIfPackageItemElsif DollarIfPackageItemElsif(SqlExpr conditionalExpression, Sequence<ISqlDeclarationItem> items= null, Comments comments = default)
{
return CreateDollarIfPackageItemElsif(
Instance.Keyword(Ast.Keyword.DollarElsif, comments), 
conditionalExpression, 
Instance.Keyword(Ast.Keyword.DollarThen, comments), 
items ?? Sequence<ISqlDeclarationItem>.Empty);
}

[ExcludeFromCodeCoverage]
internal  OraDollarIfPackageItemElsif CreateDollarIfPackageItemElsif( OraKeyword dollarElsif, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlDeclarationItem> items)
{
return new OraDollarIfPackageItemElsif(
	dollarElsif, 
	conditionalExpression, 
	dollarThen, 
	items);
}
    }
}
