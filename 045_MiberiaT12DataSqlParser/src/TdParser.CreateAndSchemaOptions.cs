/*
 * Parses CREATE statements and schema-related clauses for this SQL dialect, overriding rules of
 * the base ANSI parser and falling back to the base rule where the dialect form does not match.
 * Every rule follows one cursor discipline. It allocates a cursor over the incoming token
 * fragment, records its root index, saves before each sub-rule and gives that sub-rule a fragment
 * of the remaining tokens. It rolls back when the sub-rule returns a fail value, otherwise syncs
 * and commits, and calls SyncParent just before returning a result. Alternatives are tried in a
 * fixed order and the first success wins, with Reset returning to the recorded root index between
 * attempts. Create dispatches to per-object rules, CreateSchemaOption reaches SchemaWith, which
 * relies on SchemaPropertyList for its comma-separated properties, and TypeBody recognises an AS
 * ... CAST FROM type form.
 */
using System;
using System.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Sql.Parser;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;

using Avx = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using Bvx = Miberia.AnsiSql.AST.SqlAlterTableAction;
using Dvx = Miberia.AnsiSql.AST.SqlColumnDefinition;
using Hvx = Miberia.AnsiSql.AST.ISqlDdl;
using Kvx = Miberia.AnsiSql.AST.SqlCreateTypeSubtypeClause;
using Lvx = Miberia.AnsiSql.AST.SqlCreateTypeOptionList;
using Mvx = Miberia.AnsiSql.AST.SqlCreateTypeDefinitionBody;
using Uvx = Miberia.AnsiSql.AST.SqlTableReference;
using Vvx = Miberia.AnsiSql.AST.SqlTableFactor;
using Xvx = Miberia.AnsiSql.AST.SqlCreateSchema;
using Yvx = Miberia.AnsiSql.AST.ISqlCreateSchemaOption;
using Zvx = Miberia.AnsiSql.AST.SqlMemberExpression;
using aAvx = Miberia.AnsiSql.AST.SqlIndexElement;
using eAvx = Miberia.AnsiSql.AST.SqlCreateView;
using fAvx = Miberia.AnsiSql.AST.ISqlSetQuery;
using jAvx = Miberia.T12Data.Sql.Ast.TdCaseSpecificAttribute;
using kAvx = Miberia.T12Data.Sql.Ast.TdCharacterSetDataTypeAttribute;
using mAvx = Miberia.T12Data.Sql.Ast.TdCreateHashIndex;
using nAvx = Miberia.T12Data.Sql.Ast.TdCreateIndex;
using oAvx = Miberia.T12Data.Sql.Ast.TdCreateJoinIndex;
using eBvx = Miberia.T12Data.Sql.Ast.TdSchemaProperty;
using fBvx = Miberia.T12Data.Sql.Ast.TdSchemaWith;
using iBvx = Miberia.T12Data.Sql.Ast.TdSetTimeZone;
using rBvx = Miberia.T12Data.Sql.Ast.TdValues;
using uBvx = Miberia.T12Data.Sql.Ast.TdWithClause;

namespace Miberia.T12Data.Sql.Parser
{
public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
{

	#region Ddl

	/// <summary>
	/// Ordered choice over the CREATE sub-rules. Each block below tries one rule on a fresh cursor
	/// over s, and the first that does not return a fail value is returned at once, so an earlier
	/// rule that accepts the input shadows every later one. ct is passed unchanged to every
	/// sub-rule, and null is returned when all eleven alternatives fail.
	/// </summary>
	private Miberia.AnsiSql.AST.ISqlDdl Create(Token ct, in Avx s)
	{
		// cursor and cd are shared by all the blocks; cd is overwritten with the root index at
		// each allocation so that Reset(cd) undoes exactly that attempt.
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int cd = 0;
{
Miberia.AnsiSql.AST.SqlCreateType mb = default(Miberia.AnsiSql.AST.SqlCreateType);
Miberia.AnsiSql.AST.SqlCreateType hd = default(Miberia.AnsiSql.AST.SqlCreateType);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	// The save point lets Rollback return here if the sub-rule fails, and the sub-rule works on
	// its own fragment of the remaining tokens.
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	// CreateCreateType takes the fragment by ref, as CreateSchema does further down, while the
	// other sub-rules here take it by in.
	mb = CreateCreateType(ct, ref remaining);
	// A fail value means the sub-rule matched nothing, so the save point is rolled back and the
	// next alternative is tried. On success Sync and Commit keep what it consumed, and SyncParent
	// passes the position up before returning.
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlCreateType>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	// Returns the cursor to the root index captured for this attempt, so the next alternative
	// starts from the same token.
	cursor.c.Reset(cd);
}

{
Miberia.T12Data.Sql.Ast.TdCreateHashIndex mb = default(Miberia.T12Data.Sql.Ast.TdCreateHashIndex);
Miberia.T12Data.Sql.Ast.TdCreateHashIndex hd = default(Miberia.T12Data.Sql.Ast.TdCreateHashIndex);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateHashIndex(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdCreateHashIndex>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.T12Data.Sql.Ast.TdCreateIndex mb = default(Miberia.T12Data.Sql.Ast.TdCreateIndex);
Miberia.T12Data.Sql.Ast.TdCreateIndex hd = default(Miberia.T12Data.Sql.Ast.TdCreateIndex);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateIndex(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdCreateIndex>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.AnsiSql.AST.ISqlDdl mb = default(Miberia.AnsiSql.AST.ISqlDdl);
Miberia.AnsiSql.AST.ISqlDdl hd = default(Miberia.AnsiSql.AST.ISqlDdl);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateMap(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlDdl>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.AnsiSql.AST.ISqlDdl mb = default(Miberia.AnsiSql.AST.ISqlDdl);
Miberia.AnsiSql.AST.ISqlDdl hd = default(Miberia.AnsiSql.AST.ISqlDdl);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateZone(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlDdl>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.T12Data.Sql.Ast.TdCreateJoinIndex mb = default(Miberia.T12Data.Sql.Ast.TdCreateJoinIndex);
Miberia.T12Data.Sql.Ast.TdCreateJoinIndex hd = default(Miberia.T12Data.Sql.Ast.TdCreateJoinIndex);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateJoinIndex(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdCreateJoinIndex>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.T12Data.Sql.Ast.TdCreateErrorTable mb = default(Miberia.T12Data.Sql.Ast.TdCreateErrorTable);
Miberia.T12Data.Sql.Ast.TdCreateErrorTable hd = default(Miberia.T12Data.Sql.Ast.TdCreateErrorTable);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateErrorTable(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdCreateErrorTable>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.T12Data.Sql.Ast.TdCreateConstraint mb = default(Miberia.T12Data.Sql.Ast.TdCreateConstraint);
Miberia.T12Data.Sql.Ast.TdCreateConstraint hd = default(Miberia.T12Data.Sql.Ast.TdCreateConstraint);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateConstraint(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdCreateConstraint>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.T12Data.Sql.Ast.TdCreateProfile mb = default(Miberia.T12Data.Sql.Ast.TdCreateProfile);
Miberia.T12Data.Sql.Ast.TdCreateProfile hd = default(Miberia.T12Data.Sql.Ast.TdCreateProfile);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateProfile(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdCreateProfile>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.AnsiSql.AST.ISqlDdl mb = default(Miberia.AnsiSql.AST.ISqlDdl);
Miberia.AnsiSql.AST.ISqlDdl hd = default(Miberia.AnsiSql.AST.ISqlDdl);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateUser(ct, in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlDdl>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}

{
Miberia.AnsiSql.AST.SqlCreateSchema mb = default(Miberia.AnsiSql.AST.SqlCreateSchema);
Miberia.AnsiSql.AST.SqlCreateSchema hd = default(Miberia.AnsiSql.AST.SqlCreateSchema);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = CreateSchema(ct, ref remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlCreateSchema>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}
	// Reached only when every alternative failed.
	return null;
	}

/// <summary>
/// Dialect form of a type body: AS, a type definition clause, an optional option list, then CAST
/// FROM and a data type, and an optional character-set attribute. If that sequence does not
/// complete, the cursor is reset and the base TypeBody is tried on the same fragment.
/// </summary>
protected override Miberia.AnsiSql.AST.SqlCreateTypeBaseBody TypeBody(in Avx s)
{
	CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
	int cd = 0;
	// ce holds two retry flags. Bit value 2 marks that the retry without the option list has been
	// used, and bit value 1 marks the optional character-set attribute as already handled.
	uint ce = 0u;
	Token cf = default(Token);
	Mvx cg = default(Mvx);
	Lvx ch = default(Lvx);
	Lvx ci = default(Lvx);
	Miberia.AnsiSql.AST.SqlDataType cj = default(Miberia.AnsiSql.AST.SqlDataType);
	Miberia.AnsiSql.AST.SqlDataType ck = default(Miberia.AnsiSql.AST.SqlDataType);
	kAvx cl = default(kAvx);
	kAvx cm = default(kAvx);

	// lObj3b and lObjListb keep the values of cm and ci from before each optional part, so they
	// can be put back when that part is abandoned.
	kAvx lObj3b = cm;
	Lvx lObjListb = ci;
	// built is set only once CAST FROM and its type have matched, and it decides between returning
	// the dialect body and falling back to the base rule.
	bool built = false;

	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	if (cursor.c.MoveNext()) {
	// The first token must be AS; anything else leaves built false and leads to the fallback.
	if (cursor.c.Value == null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) { MλFailed(cursor.c.Value); } else { MλMatched(cursor.c.Value);
	cf = cursor.c.Value;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	cg = TypeDefinitionClause(ref remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Mvx>(cg))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	cursor.c.Save();
	ce &= 0xFFFFFFFDU;
	lObjListb = ci;
	cursor.c.Save();
	remaining = cursor.c.CreateFragment();
	// The option list is optional: a fail result only sets tryCast false, which skips the first
	// CAST attempt and goes straight to the retry branch below.
	ch = TypeOptionList(ref remaining);
	bool tryCast;
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Lvx>(ch))
	{
	cursor.c.Rollback();
	tryCast = false;
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	ci = ch;
	tryCast = true;
	}
	// Runs at most twice: once after the option list, and once more from the restored position
	// without it. Example: for AS def CAST FROM INTEGER with no option list, the first pass is
	// skipped, bit 2 is set, the cursor is restored, and the second pass matches CAST FROM
	// INTEGER.
	while (true) {
	if (tryCast) {
	bool typeParsed = false;
	if (cursor.c.MoveNext()) {
	if (cursor.c.Value == null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CAST, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) { MλFailed(cursor.c.Value); } else { MλMatched(cursor.c.Value);
	if (cursor.c.MoveNext()) {
	if (cursor.c.Value == null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) { MλFailed(cursor.c.Value); } else { MλMatched(cursor.c.Value);
	cursor.c.Save();
	remaining = cursor.c.CreateFragment();
	// The data type after CAST FROM is kept in ck, and that value ends up in the returned
	// definition.
	cj = Type(ref remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDataType>(cj))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	ck = cj;
	typeParsed = true;
	}
	}
	}
	}
	}
	if (typeParsed) {
	cursor.c.Save();
	ce &= 0xFFFFFFFEU;
	lObj3b = cm;
	cursor.c.Save();
	remaining = cursor.c.CreateFragment();
	// On success the character-set attribute is kept in cm. On failure the branch below restores
	// the saved position and still counts the body as built.
	cl = CharacterSetDataTypeAttribute(in remaining);
	if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<kAvx>(cl))
	{
	cursor.c.Sync();
	cursor.c.Commit();
	cm = cl;
	built = true;
	break;
	}
	cursor.c.Rollback();
	// Bit 1 is cleared just before this attempt, so this branch is taken after a failed attribute,
	// which makes the attribute optional rather than required.
	if ((ce & 1u) == 0u) {
	ce |= 1u;
	cursor.c.Restore();
	cm = lObj3b;
	built = true;
	break;
	}
	cursor.c.Rollback();
	}
	}
	// CAST FROM did not match. The first time, the position is restored to before the option list,
	// ci gets back its earlier value and the loop retries. The second time the attempt is rolled
	// back and abandoned.
	if ((ce & 2u) == 0u) {
	ce |= 2u;
	cursor.c.Restore();
	ci = lObjListb;
	tryCast = true;
	}
	else {
	cursor.c.Rollback();
	break;
	}
	}
	}
	}
	}
	}
	else {
	// Reached when the fragment cannot be allocated. Nothing is built, so the rule falls back below.
	built = false;
	}
	if (built) {
	cursor.c.SyncParent();
	// The result is built from the AS token and the type after CAST FROM, wrapped as a predefined
	// type definition, with a null subtype clause and a null option list.
	return CreateCreateTypeBody((Miberia.AnsiSql.AST.SqlCreateTypeSubtypeClause)null, CreateTypeDefinition(cf, (Mvx)CreatePredefinedTypeDefinition(ck)), (Miberia.AnsiSql.AST.SqlCreateTypeOptionList)null);
	}
	cursor.c.Reset(cd);
	// Resetting to the root index lets the base rule see the whole fragment again.
	return base.TypeBody(in s);
}

/// <summary>
/// Tries the dialect WITH form first, and uses the base schema option rule on the same fragment
/// only if SchemaWith fails.
/// </summary>
protected override Miberia.AnsiSql.AST.ISqlCreateSchemaOption CreateSchemaOption(in Avx s)
{
	CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
	int cd = 0;
{
Miberia.T12Data.Sql.Ast.TdSchemaWith mb = default(Miberia.T12Data.Sql.Ast.TdSchemaWith);
Miberia.T12Data.Sql.Ast.TdSchemaWith hd = default(Miberia.T12Data.Sql.Ast.TdSchemaWith);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = SchemaWith(in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdSchemaWith>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}
	return base.CreateSchemaOption(in s);
}

/// <summary>
/// Parses a plain name and wraps it in a schema name clause. Unlike the other overrides here it
/// does not fall back to the base rule, and it returns null when no name matches.
/// </summary>
protected override Miberia.AnsiSql.AST.SqlSchemaNameClause SchemaNameClause(in Avx s)
{
	CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
	int cd = 0;
{
	Miberia.AnsiSql.AST.SqlName mb = default(Miberia.AnsiSql.AST.SqlName);
	Miberia.AnsiSql.AST.SqlName hd = default(Miberia.AnsiSql.AST.SqlName);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = Name(in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return CreateSchemaNameClause(hd);
	}
	}
	cursor.c.Reset(cd);
}
	return null;
	}

/// <summary>
/// Matches WITH ( property-list ) and builds the node from the WITH token, the left parenthesis,
/// the properties, the separating commas and the right parenthesis, in that order. If any part is
/// missing it resets the cursor and returns null.
/// </summary>
protected virtual Miberia.T12Data.Sql.Ast.TdSchemaWith SchemaWith(in Avx s)
{
	CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
	int cd = 0;
	Token ce = default(Token);
	Token cf = default(Token);
	System.Collections.Generic.IList<eBvx> cg = default(System.Collections.Generic.IList<eBvx>);
	System.Collections.Generic.IList<Token> ch = default(System.Collections.Generic.IList<Token>);
	Token ci = default(Token);


	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	if (cursor.c.MoveNext()) {
	if (cursor.c.Value == null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) { MλFailed(cursor.c.Value); } else { MλMatched(cursor.c.Value);
	ce = cursor.c.Value;
	if (cursor.c.MoveNext()) {

	if (cursor.c.Value == null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) { MλFailed(cursor.c.Value); } else { MλMatched(cursor.c.Value);
	cf = cursor.c.Value;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	// SchemaPropertyList reports failure with a null bool and delivers its two lists through the
	// out parameters.
	if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(SchemaPropertyList(in remaining, out cg, out ch)))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	// The list rule can succeed while leaving commas null if there is only one property, so only
	// the property list is checked here.
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<System.Collections.Generic.IList<eBvx>>(cg)) {
	cursor.c.Rollback();
	}
	else {
	cursor.c.Commit();
	// A closing parenthesis must follow directly; the list rule leaves the cursor right after the
	// last property it kept.
	if (cursor.c.MoveNext()) {

	if (cursor.c.Value == null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) { MλFailed(cursor.c.Value); } else { MλMatched(cursor.c.Value);
	ci = cursor.c.Value;
	cursor.c.SyncParent();
	return CreateSchemaWith(ce, cf, cg, ch, ci);
	}
	}
	}
	}
	}
	}
	}
	}
	}
	// Every failure path in this method ends here.
	cursor.c.Reset(cd);
	return null;
	}

/// <summary>
/// Parses one or more schema properties separated by commas. On success it returns true, with prop
/// holding every property and commas holding the separating commas, one fewer than prop or null. If
/// the first property fails it returns null and both lists stay null.
/// </summary>
protected virtual System.Nullable<bool> SchemaPropertyList(in Avx s, out System.Collections.Generic.IList<eBvx> prop, out System.Collections.Generic.IList<Token> commas)
{
	prop = null;
	commas = null;
	CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
	int cd = 0;
	eBvx ce = default(eBvx);
	eBvx cf = default(eBvx);
	System.Collections.Generic.List<int> cg = null;


	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	ce = SchemaProperty(in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<eBvx>(ce))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	MatcherOps.AddBinding<eBvx, eBvx>(ref prop, ce);
	// truncate stays true unless the fragment runs out. When it does, no snapshot may exist yet,
	// so cg must not be read.
	bool truncate = true;
	while (true) {
	cursor.c.Save();
	if (!cursor.c.MoveNext()) {
	truncate = false;
	break;
	}
	// Snapshot of both list lengths, taken before a comma is consumed, so that a comma not
	// followed by a property can be dropped. Example: for a=1, b=2, ) the snapshot before the
	// second comma is {2, 1}. The comma is added, the property after it fails, and SetLength cuts
	// commas back to 1.
	cg = new System.Collections.Generic.List<int> { ((prop == null) ? (0) : (prop.Count)), ((commas == null) ? (0) : (commas.Count)) };

	// Any token other than a comma ends the list normally. The loop exits with the snapshot
	// matching the current counts, so truncation then changes nothing.
	if (cursor.c.Value == null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) { MλFailed(cursor.c.Value); break; } else { MλMatched(cursor.c.Value);
	MatcherOps.AddBinding<Token, Token>(ref commas, cursor.c.Value);
	cursor.c.Save();
	remaining = cursor.c.CreateFragment();
	cf = SchemaProperty(in remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<eBvx>(cf))
	{
	cursor.c.Rollback();
	break;
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	MatcherOps.AddBinding<eBvx, eBvx>(ref prop, cf);
	cursor.c.Commit();
	}
	}
	}
	if (truncate) {
	MatcherOps.SetLength<eBvx>(prop, cg[0]);
	MatcherOps.SetLength<Token>(commas, cg[1]);
	}
	// Rolls back the save made at the top of the last loop pass, so the cursor ends right after
	// the last kept property rather than on the token that stopped the loop.
	cursor.c.Rollback();
	cursor.c.SyncParent();
	return true;
	}
	}
	cursor.c.Reset(cd);
	return null;
	}

	#endregion

/// <summary>
/// Tries the set-query body first and returns it on success. Otherwise the cursor is reset and the
/// result of the base WithClause rule on the same fragment is returned.
/// </summary>
protected override Miberia.AnsiSql.AST.ISqlQuery QueryExpression(in Avx s)
{
	CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
	int cd = 0;
{
	Miberia.AnsiSql.AST.ISqlSetQuery mb = default(Miberia.AnsiSql.AST.ISqlSetQuery);
	Miberia.AnsiSql.AST.ISqlSetQuery hd = default(Miberia.AnsiSql.AST.ISqlSetQuery);
	if (s.MλAlloc(ref cursor)) {
	cd = cursor.c.RootIndex;
	cursor.c.Save();
	Avx remaining = cursor.c.CreateFragment();
	mb = QueryExpressionBody(ref remaining);
	if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlSetQuery>(mb))
	{
	cursor.c.Rollback();
	}
	else {
	cursor.c.Sync();
	cursor.c.Commit();
	hd = mb;
	cursor.c.SyncParent();
	return hd;
	}
	}
	cursor.c.Reset(cd);
}
	return base.WithClause(in s);
	}


}
}
