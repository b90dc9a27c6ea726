/*
 * Builds syntax-tree nodes for CREATE USER and MODIFY USER statements and their option clauses,
 * and for several temporal, literal, locking and macro constructs, from the raw Coco tokens and
 * already-built child nodes the grammar hands over. Each factory wraps every raw token with ToAtom
 * and tags it with the keyword, operator or punctuator it stands for, then passes the atoms and
 * child nodes to the matching node constructor in source order. Option lists are paired with their
 * separating comma tokens through ToCommaSeq, and other lists become sequences through ToSeq.
 * Child nodes such as passwords, option groups and time-zone values come from their own factories
 * here and are then passed into the parent factory, for example a CreateCreateUserPassword result
 * into CreateCreateUser. The methods keep no state of their own.
 */
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using MT=Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
	{


		/// <summary>
		/// The FROM token is tagged with the ANSI From keyword, and the database name node is
		/// stored unchanged.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdFromDatabase CreateFromDatabase(Zenletia.Parsers.Coco.Token from, Miberia.AnsiSql.AST.SqlName database)
		{
			return new Miberia.T12Data.Sql.Ast.TdFromDatabase(ToAtom(from, Miberia.AnsiSql.AST.Keyword.From), database);
		}

		/// <summary>
		/// A null options list means the clause was absent, and the method returns null instead of
		/// a node with an empty sequence. The options and the commas collected between them are
		/// passed to ToCommaSeq together, so both lists must come from the same parse of the option
		/// list.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdCreateUserFirstOptions CreateCreateUserFirstOptions(System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdOption> options, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas)
		{
			if (options == null) return null;
			return new Miberia.T12Data.Sql.Ast.TdCreateUserFirstOptions(ToCommaSeq(options, commas));
		}

		/// <summary>
		/// Same null rule as the first options. The two groups stay separate node types because
		/// CreateCreateUser places its own comma2 atom between them.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdCreateUserLastOptions CreateCreateUserLastOptions(System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdOption> options, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas)
		{
			if (options == null) return null;
			return new Miberia.T12Data.Sql.Ast.TdCreateUserLastOptions(ToCommaSeq(options, commas));
		}

		/// <summary>
		/// Virtual, so a derived parser can change how the privilege target is built. The Creator
		/// tag comes from the T12Data keyword set, while the Owner factory below uses the ANSI set.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdPrivilegeCreator CreatePrivilegeCreator(Zenletia.Parsers.Coco.Token tk)
		{
			return new Miberia.T12Data.Sql.Ast.TdPrivilegeCreator(ToAtom(tk, Miberia.T12Data.Sql.Ast.Keyword.Creator));
		}

		protected virtual Miberia.T12Data.Sql.Ast.TdPrivilegeOwner CreatePrivilegeOwner(Zenletia.Parsers.Coco.Token tk)
		{
			return new Miberia.T12Data.Sql.Ast.TdPrivilegeOwner(ToAtom(tk, Miberia.AnsiSql.AST.Keyword.Owner));
		}

		/// <summary>
		/// Arguments are forwarded in the order the statement is written. Each of the three comma
		/// tokens is tagged as a Comma punctuator: comma follows the permanent part, comma1 follows
		/// the password, and comma2 separates the first and last option groups. The name and child
		/// nodes are passed through as given.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdCreateUser CreateCreateUser(Zenletia.Parsers.Coco.Token create, Zenletia.Parsers.Coco.Token user, Miberia.AnsiSql.AST.SqlName id, Miberia.T12Data.Sql.Ast.TdFromDatabase fromDatabase, Zenletia.Parsers.Coco.Token aas, Miberia.T12Data.Sql.Ast.TdPermanent permanent, Zenletia.Parsers.Coco.Token comma, Miberia.T12Data.Sql.Ast.TdPassword password, Zenletia.Parsers.Coco.Token comma1, Miberia.T12Data.Sql.Ast.TdCreateUserFirstOptions firstOptions, Zenletia.Parsers.Coco.Token comma2, Miberia.T12Data.Sql.Ast.TdCreateUserLastOptions lastOptions)
		{
			return new Miberia.T12Data.Sql.Ast.TdCreateUser(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(user, Miberia.AnsiSql.AST.Keyword.User), id, fromDatabase, ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), permanent, ToAtom(comma, Miberia.AnsiSql.AST.Punctuator.Comma), password, ToAtom(comma1, Miberia.AnsiSql.AST.Punctuator.Comma), firstOptions, ToAtom(comma2, Miberia.AnsiSql.AST.Punctuator.Comma), lastOptions);
		}

		/// <summary>
		/// Returns null when options is null, like the CREATE USER option factories, so an absent
		/// clause yields no node.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdModifyUserFirstOptions CreateModifyUserFirstOptions(System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdOption> options, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas)
		{
			if (options == null) return null;
			return new Miberia.T12Data.Sql.Ast.TdModifyUserFirstOptions(ToCommaSeq(options, commas));
		}

		protected Miberia.T12Data.Sql.Ast.TdModifyUserLastOptions CreateModifyUserLastOptions(System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdOption> options, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas)
		{
			if (options == null) return null;
			return new Miberia.T12Data.Sql.Ast.TdModifyUserLastOptions(ToCommaSeq(options, commas));
		}

		/// <summary>
		/// The slot between the PASSWORD atom and the assign atom always receives Option.Empty
		/// here, so this factory never fills it.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdPassword CreateCreateUserPassword(Zenletia.Parsers.Coco.Token password, Zenletia.Parsers.Coco.Token assign, Miberia.AnsiSql.AST.SqlExpr expression)
		{
			return new Miberia.T12Data.Sql.Ast.TdPassword(ToAtom(password, Miberia.T12Data.Sql.Ast.Keyword.Password), Option.Empty, ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign), expression);
		}

		/// <summary>
		/// STARTUP is tagged from the T12Data keyword set, and the assign token from the ANSI
		/// operator set. The expression is kept as parsed.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdStartup CreateStartup(Zenletia.Parsers.Coco.Token startup, Zenletia.Parsers.Coco.Token assign, Miberia.AnsiSql.AST.SqlExpr expr)
		{
			return new Miberia.T12Data.Sql.Ast.TdStartup(ToAtom(startup, Miberia.T12Data.Sql.Ast.Keyword.Startup), ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign), expr);
		}

		/// <summary>
		/// The collation value token is not passed to ToAtom. It is converted by
		/// CreateTdCollationValueKeyword, so the keyword type of the value is chosen there rather
		/// than fixed here.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdCollation CreateCollation(Zenletia.Parsers.Coco.Token collation, Zenletia.Parsers.Coco.Token assign, Zenletia.Parsers.Coco.Token collationKeyword)
		{
			return new Miberia.T12Data.Sql.Ast.TdCollation(ToAtom(collation, Miberia.AnsiSql.AST.Keyword.Collation), ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign), CreateTdCollationValueKeyword(collationKeyword));
		}

		/// <summary>
		/// TIME and ZONE arrive as separate tokens and each becomes its own atom, followed by the
		/// assign atom and the value node.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdTimeZone CreateTimeZone(Zenletia.Parsers.Coco.Token time, Zenletia.Parsers.Coco.Token zone, Zenletia.Parsers.Coco.Token assign, Miberia.T12Data.Sql.Ast.TdTimeZoneValues timeZoneValue)
		{
			return new Miberia.T12Data.Sql.Ast.TdTimeZone(ToAtom(time, Miberia.AnsiSql.AST.Keyword.Time), ToAtom(zone, Miberia.AnsiSql.AST.Keyword.Zone), ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign), timeZoneValue);
		}

		/// <summary>
		/// The sign node is stored apart from the literal expression. The return type is the base
		/// TdTimeZoneValues, so CreateTimeZone accepts either this string form or the keyword form
		/// below.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdTimeZoneValues CreateTimeZoneString(Miberia.AnsiSql.AST.SqlSign sign, Miberia.AnsiSql.AST.SqlExpr litExpr)
		{
			return new Miberia.T12Data.Sql.Ast.TdTimeZoneString(sign, litExpr);
		}

		/// <summary>
		/// The keyword token is turned into an enum value by CreateTdTimeZoneKeywordEnum, and that
		/// value is wrapped as a TdTimeZoneValuesEnums node.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdTimeZoneValues CreateTimeZoneKeyword(Zenletia.Parsers.Coco.Token token)
		{
			return new Miberia.T12Data.Sql.Ast.TdTimeZoneValuesEnums(CreateTdTimeZoneKeywordEnum(token));
		}

		/// <summary>
		/// The date-form keyword comes in as an already-built node, so only DATEFORM and the assign
		/// token are converted here.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdDateform CreateDateform(Zenletia.Parsers.Coco.Token dateform, Zenletia.Parsers.Coco.Token assign, Miberia.T12Data.Sql.Ast.TdDateformKeyword dateformKeyword)
		{
			return new Miberia.T12Data.Sql.Ast.TdDateform(ToAtom(dateform, Miberia.T12Data.Sql.Ast.Keyword.Dateform), ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign), dateformKeyword);
		}

		/// <summary>
		/// The character set part is a character data type node built elsewhere. Only the DEFAULT
		/// token is tagged here.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdDefaultCharacterSet CreateDefaultCharacterSet(Zenletia.Parsers.Coco.Token @default, Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType charSetPhrase)
		{
			return new Miberia.T12Data.Sql.Ast.TdDefaultCharacterSet(ToAtom(@default, Miberia.AnsiSql.AST.Keyword.Default), charSetPhrase);
		}

		/// <summary>
		/// The role value comes from one of the two factories below, both typed as
		/// TdDefaultRoleValue.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdDefaultRole CreateDefaultRole(Zenletia.Parsers.Coco.Token @default, Zenletia.Parsers.Coco.Token role, Zenletia.Parsers.Coco.Token assign, Miberia.T12Data.Sql.Ast.TdDefaultRoleValue roleKeyword)
		{
			return new Miberia.T12Data.Sql.Ast.TdDefaultRole(ToAtom(@default, Miberia.AnsiSql.AST.Keyword.Default), ToAtom(role, Miberia.AnsiSql.AST.Keyword.Role), ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign), roleKeyword);
		}

		/// <summary>
		/// Wraps a keyword form of the role value. The keyword node comes from the set-role keyword
		/// type.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdDefaultRoleValue CreateDefaultRoleValue(Miberia.T12Data.Sql.Ast.TdSetRoleValuesKeyword keyword)
		{
			return new Miberia.T12Data.Sql.Ast.TdDefaultRoleKeywordValue(keyword);
		}

		/// <summary>
		/// Wraps an identifier naming the role. It shares the base type with the keyword form, so
		/// DEFAULT ROLE can hold either.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdDefaultRoleValue CreateRoleIdentValue(Miberia.AnsiSql.AST.SqlName id)
		{
			return new Miberia.T12Data.Sql.Ast.TdRoleIdentValue(id);
		}

		/// <summary>
		/// DBA and NOT DBA share TdDba. Here the first slot is Option.Empty, while
		/// CreateNotDbaOption puts the NOT atom in that slot.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdDba CreateDbaOption(Zenletia.Parsers.Coco.Token dba)
		{
			return new Miberia.T12Data.Sql.Ast.TdDba(Option.Empty, ToAtom(dba, Miberia.T12Data.Sql.Ast.Keyword.Dba));
		}

		/// <summary>
		/// The NOT token is tagged with the ANSI Not keyword and takes the place of the empty
		/// option in CreateDbaOption.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdDba CreateNotDbaOption(Zenletia.Parsers.Coco.Token @not, Zenletia.Parsers.Coco.Token dba)
		{
			return new Miberia.T12Data.Sql.Ast.TdDba(ToAtom(@not, Miberia.AnsiSql.AST.Keyword.Not), ToAtom(dba, Miberia.T12Data.Sql.Ast.Keyword.Dba));
		}

		protected Miberia.T12Data.Sql.Ast.TdProfile CreateProfile(Zenletia.Parsers.Coco.Token profile, Zenletia.Parsers.Coco.Token assign, Miberia.T12Data.Sql.Ast.TdProfileValue profileValue)
		{
			return new Miberia.T12Data.Sql.Ast.TdProfile(ToAtom(profile, Miberia.AnsiSql.AST.Keyword.Profile), ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign), profileValue);
		}

		/// <summary>
		/// Profile value given as a name. The NULL form below returns the same base type, so
		/// CreateProfile accepts either.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdProfileValue CreateProfileIdent(Miberia.AnsiSql.AST.SqlName id)
		{
			return new Miberia.T12Data.Sql.Ast.TdProfileIdent(id);
		}

		/// <summary>
		/// The NULL token is kept as an atom rather than as an absent value, so the node records
		/// that NULL was written.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdProfileValue CreateProfileNull(Zenletia.Parsers.Coco.Token @null)
		{
			return new Miberia.T12Data.Sql.Ast.TdProfileNull(ToAtom(@null, Miberia.AnsiSql.AST.Keyword.Null));
		}

		protected Miberia.T12Data.Sql.Ast.TdExportWidth CreateExportWidth(Zenletia.Parsers.Coco.Token exportWidth, Zenletia.Parsers.Coco.Token assign, Miberia.T12Data.Sql.Ast.TdExportWidthValue exportWidthValue)
		{
			return new Miberia.T12Data.Sql.Ast.TdExportWidth(ToAtom(exportWidth, Miberia.T12Data.Sql.Ast.Keyword.ExportWidth), ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign), exportWidthValue);
		}

		/// <summary>
		/// The string form wraps a SqlName node, not a literal. DEFAULT is handled by the sibling
		/// factory below.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdExportWidthValue CreateExportWidthString(Miberia.AnsiSql.AST.SqlName id)
		{
			return new Miberia.T12Data.Sql.Ast.TdExportWidthString(id);
		}

		protected Miberia.T12Data.Sql.Ast.TdExportWidthValue CreateExportWidthDefault(Zenletia.Parsers.Coco.Token @default)
		{
			return new Miberia.T12Data.Sql.Ast.TdExportWidthDefault(ToAtom(@default, Miberia.AnsiSql.AST.Keyword.Default));
		}

		/// <summary>
		/// Unlike CreateCreateUser, this takes no FROM database, permanent or password slots and
		/// only one comma atom, which separates the two option groups.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdModifyUser CreateModifyUser(Zenletia.Parsers.Coco.Token modify, Zenletia.Parsers.Coco.Token user, Miberia.AnsiSql.AST.SqlName id, Zenletia.Parsers.Coco.Token aas, Miberia.T12Data.Sql.Ast.TdModifyUserFirstOptions firstOptions, Zenletia.Parsers.Coco.Token comma, Miberia.T12Data.Sql.Ast.TdModifyUserLastOptions lastOptions)
		{
			return new Miberia.T12Data.Sql.Ast.TdModifyUser(ToAtom(modify, Miberia.AnsiSql.AST.Keyword.Modify), ToAtom(user, Miberia.AnsiSql.AST.Keyword.User), id, ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), firstOptions, ToAtom(comma, Miberia.AnsiSql.AST.Punctuator.Comma), lastOptions);
		}

		/// <summary>
		/// The locking list becomes a sequence with ToSeq. The query is cast with as to SqlStat, so
		/// a statement of any other type is stored as null.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdLockingQuery CreateLockingQuery(System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdLocking> locking, Zenletia.Parsers.Coco.Token lpar, Miberia.AnsiSql.AST.ISqlStatement query, Zenletia.Parsers.Coco.Token rpar)
		{
			return new Miberia.T12Data.Sql.Ast.TdLockingQuery(locking.ToSeq(), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), query as Miberia.AnsiSql.AST.SqlStat, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}

		protected virtual Miberia.T12Data.Sql.Ast.TdAsClause CreateAsClause(Zenletia.Parsers.Coco.Token aas, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlColumnNameList columnNameList)
		{
			return new Miberia.T12Data.Sql.Ast.TdAsClause(ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), name, columnNameList);
		}

		/// <summary>
		/// END is tagged with the End_ keyword, and the parenthesised expression sits between the
		/// Lpar and Rpar atoms, followed by the IS clause node.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdEndFunction CreateEndFunction(Zenletia.Parsers.Coco.Token end, Zenletia.Parsers.Coco.Token lpar, Miberia.AnsiSql.AST.SqlExpr expr, Zenletia.Parsers.Coco.Token rpar, Miberia.T12Data.Sql.Ast.TdEndIsFunction isFunction)
		{
			return new Miberia.T12Data.Sql.Ast.TdEndFunction(ToAtom(end, Miberia.AnsiSql.AST.Keyword.End_), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), expr, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), isFunction);
		}

		/// <summary>
		/// Only a token whose kind is _UNTIL_CHANGED produces the until-changed node. Any other
		/// kind falls through to the until-closed node and is tagged Until_Closed. The NOT token
		/// goes through CreateNotKeyword instead of ToAtom.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdEndIsFunction CreateEndFunction(Zenletia.Parsers.Coco.Token @is, Zenletia.Parsers.Coco.Token @not, Zenletia.Parsers.Coco.Token tkFunction)
		{
			if (tkFunction.kind==Tokens._UNTIL_CHANGED)
			{
			return new Miberia.T12Data.Sql.Ast.TdEndIsUntilChangedFunction(ToAtom(@is, Miberia.AnsiSql.AST.Keyword.Is), CreateNotKeyword(not), ToAtom(tkFunction, Miberia.T12Data.Sql.Ast.Keyword.Until_Changed));
			}
			return new Miberia.T12Data.Sql.Ast.TdEndIsUntilClosedFunction(ToAtom(@is, Miberia.AnsiSql.AST.Keyword.Is), CreateNotKeyword(not), ToAtom(tkFunction, Miberia.T12Data.Sql.Ast.Keyword.Until_Closed));
		}

		/// <summary>
		/// Arguments follow the clause order: PERIOD, FOR, the period name, the begin-end
		/// expression, AS, then the time kind node.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdDerivedPeriodColumn CreateDerivedPeriodColumn(Zenletia.Parsers.Coco.Token tkp, Zenletia.Parsers.Coco.Token tkf, Miberia.AnsiSql.AST.SqlName pn, Miberia.AnsiSql.AST.SqlExpr bec, Zenletia.Parsers.Coco.Token tkas, Miberia.T12Data.Sql.Ast.TdValidOrTransactionTime vot)
		{
			return new Miberia.T12Data.Sql.Ast.TdDerivedPeriodColumn(ToAtom(tkp, Miberia.AnsiSql.AST.Keyword.Period), ToAtom(tkf, Miberia.AnsiSql.AST.Keyword.For), pn, bec, ToAtom(tkas, Miberia.AnsiSql.AST.Keyword.Aas), vot);
		}

		/// <summary>
		/// Returns the base TdValidOrTransactionTime type, so the result can be passed straight to
		/// CreateDerivedPeriodColumn.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdValidOrTransactionTime CreateSystemTime(Zenletia.Parsers.Coco.Token tks)
		{
			return new Miberia.T12Data.Sql.Ast.TdSystemTime(ToAtom(tks, Miberia.T12Data.Sql.Ast.Keyword.Systemtime));
		}

		/// <summary>
		/// Pairs a character-set keyword node with the literal, both stored as given.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdCharacterStringLiteral CreateCharacterStringLiteral(Miberia.T12Data.Sql.Ast.TdCharacterSetKeyword characterSet, Miberia.AnsiSql.AST.SqlLiteral l)
		{
			return new Miberia.T12Data.Sql.Ast.TdCharacterStringLiteral(characterSet, l);
		}

		/// <summary>
		/// The character-set slot gets default(Option&lt;...&gt;), so this node is built without a
		/// set keyword.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdCharsetSuffixedCharacterLiteral CreateCharsetSuffixedCharacterLiteral(Miberia.AnsiSql.AST.SqlLiteral l)
		{
			return new Miberia.T12Data.Sql.Ast.TdCharsetSuffixedCharacterLiteral(default(Option<Miberia.T12Data.Sql.Ast.TdCharacterSetKeyword>), l);
		}

		/// <summary>
		/// The literal list becomes a sequence with ToSeq, keeping the literals in source order.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdImplicitConcatenation CreateImplicitConcatenation(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> characterStringLiterals)
		{
			return new Miberia.T12Data.Sql.Ast.TdImplicitConcatenation(characterStringLiterals.ToSeq());
		}

		/// <summary>
		/// Same as the implicit form, with the Unicode escape specifier node stored alongside the
		/// sequence.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdUnicodeConcatenation CreateUnicodeConcatenation(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> characterStringLiterals, Miberia.AnsiSql.AST.SqlUnicodeEscapeSpecifier ues)
		{
			return new Miberia.T12Data.Sql.Ast.TdUnicodeConcatenation(characterStringLiterals.ToSeq(), ues);
		}

		/// <summary>
		/// Two qualifiers joined by an AND atom, followed by the as-of node.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdTimeOptionExpression CreateTimeOptionExpression(Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier timeOptionQualifier1, Zenletia.Parsers.Coco.Token and, Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier timeOptionQualifier2, Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf timeOptionAsOf)
		{
			return new Miberia.T12Data.Sql.Ast.TdTimeOptionExpression(timeOptionQualifier1, ToAtom(and, Miberia.AnsiSql.AST.Keyword.And), timeOptionQualifier2, timeOptionAsOf);
		}

		/// <summary>
		/// Neither token goes through ToAtom. Both are converted by helper methods that pick the
		/// keyword type from the token.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdTimeOptionTransactionTime CreateTimeOptionTransactionTime(Zenletia.Parsers.Coco.Token currentSequenceKeyword, Zenletia.Parsers.Coco.Token transactionTimeValidKeyword, Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf timeOptionAsOf)
		{
			return new Miberia.T12Data.Sql.Ast.TdTimeOptionTransactionTime(CreateTdCurrentSequencedKeyword(currentSequenceKeyword), CreateTdTransactionTimeValidTimeKeyword(transactionTimeValidKeyword), timeOptionAsOf);
		}

		/// <summary>
		/// periodConstructor defaults to null, so callers that only have a period literal can omit
		/// it. It is the last parameter, but it is passed to the node before timeOptionAsOf.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime CreateTimeOptionValidTime(Zenletia.Parsers.Coco.Token currentSequence, Zenletia.Parsers.Coco.Token validTime, Miberia.T12Data.Sql.Ast.TdPeriodLiteral periodLiteral, Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf timeOptionAsOf, Miberia.AnsiSql.AST.SqlFunctionExpr periodConstructor = null )
		{
			return new Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime(CreateTdCurrentSequencedKeyword(currentSequence), ToAtom(validTime, Miberia.T12Data.Sql.Ast.Keyword.ValidTime), periodLiteral, periodConstructor, timeOptionAsOf);
		}

		/// <summary>
		/// AS and OF become atoms. The time expression, subquery and name are all passed to the
		/// node as given.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf CreateTimeOptionAsOf(Zenletia.Parsers.Coco.Token aas, Zenletia.Parsers.Coco.Token ofToken, Miberia.AnsiSql.AST.SqlCompound timeExpression, Miberia.AnsiSql.AST.SqlSubQuery expr, Miberia.AnsiSql.AST.SqlName name)
		{
			return new Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf(ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(ofToken, Miberia.AnsiSql.AST.Keyword.Of), timeExpression, expr, name);
		}

		/// <summary>
		/// The characteristics list becomes a sequence with ToSeq, and the other parts are stored
		/// unchanged.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition CreateTemporalTableConstraintDefinition(Miberia.AnsiSql.AST.SqlConstraintNameDefinition constraintNameDefinition, Miberia.T12Data.Sql.Ast.TdTimeOptionExpression toe, Miberia.AnsiSql.AST.SqlTableConstraint tableConstraint, System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> constraintCharacteristics)
		{
			return new Miberia.T12Data.Sql.Ast.TdTemporalTableConstraintDefinition(constraintNameDefinition, toe, tableConstraint, constraintCharacteristics.ToSeq());
		}

		/// <summary>
		/// The macro arguments and their commas are paired through ToCommaSeq, between the Lpar and
		/// Rpar atoms.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdMacroColumns CreateMacroColumns(Zenletia.Parsers.Coco.Token lpar, System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdMacroArgument> ma, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rpar)
		{
			return new Miberia.T12Data.Sql.Ast.TdMacroColumns(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(ma, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
	}
}
