/*
 * Factory methods that the parser calls to turn scanned tokens and already-built subnodes into
 * syntax tree nodes for JSON array steps, privilege and grant clauses, and primary time index
 * clauses. Each token is passed to ToAtom together with the Keyword, TdKeywords or Punctuator
 * value it is expected to be, so every node records both its text and its meaning. Item lists and
 * their separating commas are merged by ToCommaSeq. Privilege and UDT grant words are not fixed at
 * one keyword, so they go through ToPrivilegeKeyword and ToUdtGrantKeyword, which resolve them
 * through the shared mapper by a family tag. The virtual factories can be overridden by a
 * subclass; the others cannot.
 */
#pragma warning disable 109

namespace Miberia.T12Data.Sql.Parser
{
using System;
using System.IO;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using AnsiSql.AST;
using AnsiSql.Parser;
using T12Data.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using TdKeywords = Miberia.T12Data.Sql.Ast.Keyword;


public partial class TdParser : SqlParser {
	/// <summary>
	/// Wraps one array step element between its bracket atoms. The element is one of the three
	/// kinds built by the factories below: integer, pointer or slice.
	/// </summary>
	protected virtual TdJsonArrayStep CreateJsonArrayStep(Token tklb, TdJsonArrayStepElement element, Token tkrb) {
		return new TdJsonArrayStep(ToAtom(tklb, Punctuator.Lbracket), element, ToAtom(tkrb, Punctuator.Rbracket));
	}
	
	/// <summary>
	/// An integer step keeps the literal expression as parsed, with no conversion to a number here.
	/// </summary>
	protected virtual TdJsonArrayStepInteger CreateJsonArrayStepInteger(SqlLiteralExpr expr) {
		return new TdJsonArrayStepInteger(expr);
	}
	
	/// <summary>
	/// The pointer step holds only the single token, tagged as Punctuator.Pointer.
	/// </summary>
	protected virtual TdJsonArrayStepPointer CreateJsonArrayStepPointer(Token tkt) {
		return new TdJsonArrayStepPointer(ToAtom(tkt, Punctuator.Pointer));
	}
	
	/// <summary>
	/// The start is a bare literal, while stop and step each carry their own leading colon from
	/// CreateJsonArrayStepSlicePart. For example, [1:5:2] gives start 1, stop (":" 5) and step (":"
	/// 2).
	/// </summary>
	protected virtual TdJsonArrayStepSlice CreateJsonArrayStepSlice(SqlLiteralExpr start, TdJsonArrayStepSlicePart stop, TdJsonArrayStepSlicePart step) {
		return new TdJsonArrayStepSlice(start, stop, step);
	}
	
	/// <summary>
	/// Pairs the colon atom with the integer that follows it, so a slice can be printed back with
	/// its separators.
	/// </summary>
	protected virtual TdJsonArrayStepSlicePart CreateJsonArrayStepSlicePart(Token cl, SqlLiteralExpr intgr) {
		return new TdJsonArrayStepSlicePart(ToAtom(cl, Punctuator.Colon), intgr);
	}
	
	/// <summary>
	/// The name token is wrapped with no expected keyword, since any identifier can appear here.
	/// </summary>
	protected virtual TdUnicodeCharacterName CreateUnicodeCharacterName(Token name, SqlUnicodeEscapeSpecifier ues) {
		return new TdUnicodeCharacterName(ToAtom(name), ues);
	}
	
	/// <summary>
	/// Builds the brace form of a date cast: the left brace, the D keyword, the date literal and
	/// the right brace, each kept as its own atom.
	/// </summary>
	protected virtual TdDateCastCurlyBraces CreateDateCastCurlyBraces(Token lbrace, Token d, SqlLiteral dateLiteral, Token rbrace) {
		return new TdDateCastCurlyBraces(ToAtom(lbrace, Punctuator.Lbrace), ToAtom(d, TdKeywords.D), dateLiteral, ToAtom(rbrace, Punctuator.Rbrace));
	}
	
	/// <summary>
	/// All the names in the list share one declared type, the same character set and case
	/// attributes, and one assignment expression.
	/// </summary>
	protected virtual TdLocalVariableDeclare CreateLocalVariableDeclare(SqlNameList names, SqlTypeAttribute type, TdProcedureParameterCharacterSetAttribute charSetAttribute, TdProcedureParameterCaseSpecificAttribute caseAttribute, SqlLocalVariableAssignExpression localVariableAssignExpression) {
		return new TdLocalVariableDeclare(names, type, charSetAttribute, caseAttribute, localVariableAssignExpression);
	}
	
	/// <summary>
	/// The keyword atom itself comes from CreateTdParameterStyleKeyword, and this method only wraps
	/// it in the keywords node.
	/// </summary>
	protected virtual TdParameterStyleKeywords CreateTdParameterStyleKeywords(Token styleKeyword) {
		return new TdParameterStyleKeywords(CreateTdParameterStyleKeyword(styleKeyword));
	}
	
	/// <summary>
	/// Returns the base SqlTriggerStart type, so callers can treat the REPLACE TRIGGER start like
	/// any other trigger start.
	/// </summary>
	protected SqlTriggerStart CreateReplaceTriggerStart(Token replace, Token trigger, SqlName name) {
		return new TdReplaceTriggerStart(ToAtom(replace, TdKeywords.REPLACE), ToAtom(trigger, Keyword.Trigger), name);
	}
	
	protected TdCaseSpecificAttribute CreateCaseSpecificAttribute(TdCaseSpecificPhrase phrase) {
		return new TdCaseSpecificAttribute(phrase);
	}
	
	/// <summary>
	/// Keeps the expression and its argument list together without deciding which form they are.
	/// </summary>
	protected TdAmbiguousCastOrFunction CreateAmbiguousCastOrFunction(SqlExpr expr, SqlArgumentList argumentList) {
		return new TdAmbiguousCastOrFunction(expr, argumentList);
	}
	
	/// <summary>
	/// ToCommaSeq combines the privilege actions with the comma tokens between them, so the commas
	/// stay in the tree.
	/// </summary>
	protected TdMonitorPrivilegesList CreateMonitorPrivilegesList(IList<TdPrivilegeAction> privileges, IList<Token> commas) {
		return new TdMonitorPrivilegesList(ToCommaSeq(privileges, commas));
	}
	
	/// <summary>
	/// Builds the BUT NOT form, which lists privileges to leave out rather than to include.
	/// </summary>
	protected TdMonitorExcludePrivileges CreateMonitorExcludePrivileges(Token but, Token not, IList<TdPrivilegeAction> privileges, IList<Token> commas) {
		return new TdMonitorExcludePrivileges(ToAtom(but, TdKeywords.But), ToAtom(not, Keyword.Not), ToCommaSeq(privileges, commas));
	}
	
	protected TdPrivilegeOption CreatePrivilegeOption(Token privileges) {
		return new TdPrivilegeOption(ToAtom(privileges, Keyword.Privileges));
	}
	
	protected virtual TdRoleName CreateRoleName(Token all, SqlName name) {
		return new TdRoleName(ToAtom(all, Keyword.All), name);
	}
	
	protected virtual TdPermanentUsers CreatePermanentUsers(Token permanent, SqlNameList users) {
		return new TdPermanentUsers(ToAtom(permanent, TdKeywords.Permanent), users);
	}
	
	protected virtual TdWithProfile CreateWithProfile(Token with, Token profile, SqlName name) {
		return new TdWithProfile(ToAtom(with, Keyword.With), ToAtom(profile, Keyword.Profile), name);
	}
	
	protected virtual TdWithRoleNames CreateWithRoleNames(Token with, Token role, SqlNameList names) {
		return new TdWithRoleNames(ToAtom(with, Keyword.With), ToAtom(role, Keyword.Role), names);
	}
	
	/// <summary>
	/// The option list is turned into a sequence with ToSeq; unlike the privilege lists, there are
	/// no comma tokens to combine with it.
	/// </summary>
	protected virtual TdMonitorPrivilege CreateMonitorPrivilege(Token monitor, IList<ITdMonitorPrivilegeOption> monitorPrivilegeOptions) {
		return new TdMonitorPrivilege(ToAtom(monitor, TdKeywords.Monitor), monitorPrivilegeOptions.ToSeq());
	}
	
	/// <summary>
	/// The privilege word is looked up by ToPrivilegeKeyword and not checked against one fixed
	/// keyword, so a single factory serves every privilege name.
	/// </summary>
	protected virtual TdPrivilegeAction CreatePrivilegeAction(Token privilege, SqlNameList names) {
		return new TdPrivilegeAction(ToPrivilegeKeyword(privilege), names);
	}
	
	/// <summary>
	/// A null token gives a null keyword, so optional tokens can be passed through without checks.
	/// The node keeps the raw token text, the PrivilegesKeywords value that the mapper finds under
	/// the tag, and metadata that CreateAtomMetadata returns by reference.
	/// </summary>
	protected TdPrivilegeKeyword ToPrivilegeKeyword(Token alias) {
		if (alias == null) { return null; }
		var tag = "PrivilegesKeywords";
		return new TdPrivilegeKeyword(alias.val, mapper.GetKeyword<PrivilegesKeywords>(alias, tag), ref CreateAtomMetadata(alias));
	}
	
	/// <summary>
	/// From here on, each grant factory builds a fixed sequence of keywords, and every token is
	/// checked against its own expected keyword. Some words come from the shared ANSI Keyword set
	/// and others from TdKeywords.
	/// </summary>
	protected virtual TdAbortSession CreateAbortSessionGrant(Token abort, Token session) {
		return new TdAbortSession(ToAtom(abort, TdKeywords.Abort), ToAtom(session, Keyword.Session));
	}
	
	protected virtual TdConnectThrough CreateConnectThroughGrant(Token connect, Token through) {
		return new TdConnectThrough(ToAtom(connect, Keyword.Connect), ToAtom(through, TdKeywords.Through));
	}
	
	protected virtual TdConstraintAssignment CreateConstraintAssignmentGrant(Token constraint, Token assignment) {
		return new TdConstraintAssignment(ToAtom(constraint, Keyword.Constraint), ToAtom(assignment, TdKeywords.Assignment));
	}
	
	protected virtual TdConstraintDefinition CreateConstraintDefinitionGrant(Token constraint, Token definition) {
		return new TdConstraintDefinition(ToAtom(constraint, Keyword.Constraint), ToAtom(definition, Keyword.Definition));
	}
	
	/// <summary>
	/// A three-word grant, so three atoms are passed in order: CREATE, DATASET and SCHEMA.
	/// </summary>
	protected virtual TdCreateDatasetSchemaGrant CreateDatasetSchemaGrant(Token create, Token dataset, Token schema) {
		return new TdCreateDatasetSchemaGrant(ToAtom(create, Keyword.Create), ToAtom(dataset, TdKeywords.Dataset), ToAtom(schema, Keyword.Schema));
	}
	
	/// <summary>
	/// The storage format token is not one fixed keyword, so CreateTdDatasetStorageFormatKeyword
	/// resolves it. The schema name and the literal after AS are kept as separate nodes.
	/// </summary>
	protected virtual TdCreateDatasetSchema CreateCreateDatasetSchema(Token create, Token storageFormat, Token schema, SqlName schemaName, Token aas, SqlLiteral schemaValue) {
		return new TdCreateDatasetSchema(ToAtom(create, Keyword.Create), CreateTdDatasetStorageFormatKeyword(storageFormat), ToAtom(schema, Keyword.Schema), schemaName, ToAtom(aas, Keyword.Aas), schemaValue);
	}
	
	protected virtual TdCreateMapGrant CreateMapGrant(Token create, Token map) {
		return new TdCreateMapGrant(ToAtom(create, Keyword.Create), ToAtom(map, Keyword.Map));
	}
	
	protected virtual TdCreateOwnerProcedureGrant CreateOwnerProcedureGrant(Token create, Token owner, Token procedure) {
		return new TdCreateOwnerProcedureGrant(ToAtom(create, Keyword.Create), ToAtom(owner, Keyword.Owner), ToAtom(procedure, Keyword.Procedure));
	}
	
	protected virtual TdCreateServerGrant CreateServerGrant(Token create, Token server) {
		return new TdCreateServerGrant(ToAtom(create, Keyword.Create), ToAtom(server, Keyword.Server));
	}
	
	protected virtual TdCreateZoneGrant CreateZoneGrant(Token create, Token zone) {
		return new TdCreateZoneGrant(ToAtom(create, Keyword.Create), ToAtom(zone, Keyword.Zone));
	}
	
	protected virtual TdDropDatasetSchemaGrant CreateDropDatasetSchemaGrant(Token drop, Token dataset, Token schema) {
		return new TdDropDatasetSchemaGrant(ToAtom(drop, Keyword.Drop), ToAtom(dataset, TdKeywords.Dataset), ToAtom(schema, Keyword.Schema));
	}
	
	protected virtual TdDropMapGrant CreateDropMapGrant(Token drop, Token map) {
		return new TdDropMapGrant(ToAtom(drop, Keyword.Drop), ToAtom(map, Keyword.Map));
	}
	
	protected virtual TdDropServerGrant CreateDropServerGrant(Token drop, Token server) {
		return new TdDropServerGrant(ToAtom(drop, Keyword.Drop), ToAtom(server, Keyword.Server));
	}
	
	protected virtual TdDropZoneGrant CreateDropZoneGrant(Token drop, Token zone) {
		return new TdDropZoneGrant(ToAtom(drop, Keyword.Drop), ToAtom(zone, Keyword.Zone));
	}
	
	protected virtual TdGlopMemberGrant CreateGlopMemberGrant(Token glop, Token member) {
		return new TdGlopMemberGrant(ToAtom(glop, TdKeywords.Glop), ToAtom(member, Keyword.Member));
	}
	
	protected virtual TdMonitorResourceGrant CreateMonitorResourceGrant(Token monitor, Token resource) {
		return new TdMonitorResourceGrant(ToAtom(monitor, TdKeywords.Monitor), ToAtom(resource, Keyword.Resource));
	}
	
	protected virtual TdMonitorSessionGrant CreateMonitorSessionGrant(Token monitor, Token session) {
		return new TdMonitorSessionGrant(ToAtom(monitor, TdKeywords.Monitor), ToAtom(session, Keyword.Session));
	}
	
	protected virtual TdSetResourceRateGrant CreateSetResourceRateGrant(Token set, Token resource, Token rate) {
		return new TdSetResourceRateGrant(ToAtom(set, Keyword.Set), ToAtom(resource, Keyword.Resource), ToAtom(rate, TdKeywords.Rate));
	}
	
	protected virtual TdSetSessionRateGrant CreateSetSessionRateGrant(Token set, Token session, Token rate) {
		return new TdSetSessionRateGrant(ToAtom(set, Keyword.Set), ToAtom(session, Keyword.Session), ToAtom(rate, TdKeywords.Rate));
	}
	
	/// <summary>
	/// The word after UDT can vary, so it is resolved by ToUdtGrantKeyword instead of ToAtom.
	/// </summary>
	protected virtual TdUdtGrant CreateUdtGrant(Token udt, Token grant) {
		return new TdUdtGrant(ToAtom(udt, TdKeywords.Udt), ToUdtGrantKeyword(grant));
	}
	
	protected virtual TdWithDatasetSchemaGrant CreateWithDatasetSchemaGrant(Token with, Token dataset, Token schema) {
		return new TdWithDatasetSchemaGrant(ToAtom(with, Keyword.With), ToAtom(dataset, TdKeywords.Dataset), ToAtom(schema, Keyword.Schema));
	}
	
	protected virtual TdZoneOverrideGrant CreateZoneOverrideGrant(Token zone, Token @override) {
		return new TdZoneOverrideGrant(ToAtom(zone, Keyword.Zone), ToAtom(@override, TdKeywords.Override));
	}
	
	/// <summary>
	/// Follows the same steps as ToPrivilegeKeyword, but looks the word up under the
	/// UdtGrantKeywords family and its own tag.
	/// </summary>
	protected TdUdtGrantKeyword ToUdtGrantKeyword(Token alias) {
		if (alias == null) { return null; }
		var tag = "UdtGrantKeywords";
		return new TdUdtGrantKeyword(alias.val, mapper.GetKeyword<UdtGrantKeywords>(alias, tag), ref CreateAtomMetadata(alias));
	}
	
	/// <summary>
	/// PRIMARY TIME INDEX, an optional name, then a parenthesised list of options. ToCommaSeq
	/// merges the options with their commas, and each option is built by one of the factories
	/// below.
	/// </summary>
	protected virtual TdPrimaryTimeIndex CreatePrimaryTimeIndex(Token pr, Token time, Token ind, SqlName name, Token lpar, IList<ITdOptionPrimaryTimeIndex> options, IList<Token> commas, Token rpar) {
		return new TdPrimaryTimeIndex(ToAtom(pr, Keyword.Primary), ToAtom(time, Keyword.Time), ToAtom(ind, Keyword.Index), name, ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(options, commas), ToAtom(rpar, Punctuator.Rpar));
	}
	
	/// <summary>
	/// A TIMESTAMP option, with a precision size that is stored as parsed.
	/// </summary>
	protected virtual TdTimeCodePrimaryTimeIndex CreateTimeCodePrimaryTimeIndex(Token timestamp, SqlDataTypeSize timePrecision) {
		return new TdTimeCodePrimaryTimeIndex(ToAtom(timestamp, Keyword.Timestamp), timePrecision);
	}
	
	/// <summary>
	/// Takes only the date literal, since this option has no keyword token of its own here.
	/// </summary>
	protected virtual TdTimeZeroDatePrimaryTimeIndex CreateTimeZeroDatePrimaryTimeIndex(SqlDateLiteral dateLiteral) {
		return new TdTimeZeroDatePrimaryTimeIndex(dateLiteral);
	}
	
	/// <summary>
	/// An option made of the HOURS keyword plus a size.
	/// </summary>
	protected virtual TdTimeBucketPrimaryTimeIndex CreateTimeBucketPrimaryTimeIndex(Token hours, SqlDataTypeSize precision) {
		return new TdTimeBucketPrimaryTimeIndex(ToAtom(hours, TdKeywords.Hours), precision);
	}
	
	/// <summary>
	/// The COLUMNS option keeps its parentheses as separate atoms around the list of column names.
	/// </summary>
	protected virtual TdColumnsPrimaryTimeIndex CreateColumnsPrimaryTimeIndex(Token columns, Token tklpar, SqlNameList names, Token tkrpar) {
		return new TdColumnsPrimaryTimeIndex(ToAtom(columns, Keyword.Columns), ToAtom(tklpar, Punctuator.Lpar), names, ToAtom(tkrpar, Punctuator.Rpar));
	}
}

}
