/*
 * Parsing rules for CONCAT, LOBFILE and STARTOF field definitions and the clauses inside them;
 * each rule takes a token fragment and returns an AST node, or default when it does not match.
 * Every rule allocates a cursor over its fragment, records the cursor's root index and reads
 * tokens with MoveNext, comparing each one against keyword constants. A nested rule gets a child
 * fragment created after Save, and its result chooses between Rollback and Sync followed by
 * Commit. A successful rule calls SyncParent before building its node with a Create factory, and a
 * failed rule calls Reset back to the recorded root index. LobfileDefinition reaches
 * FromDirectoryClause, CharacterSetClause and BlobClobClause through LobfileAttrList, and CONCAT
 * and LOBFILE both use FieldOrConstantDefinition for their comma lists.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Mα = Zenletia.Matchine.Runtime.Matcher;
using mΚ = Zenletia.Matchine.Runtime.MatcherOps;
using Fτ = Zenletia.Matchine.Runtime.FailTest;
namespace Miberia.Ora.Parser
{
	public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser {
		/// <summary>
		/// Parses: concatDefinition = "CONCAT" "(" fieldOrConstantDefinition { "," fieldOrConstantDefinition } ")" .
		/// </summary>
		/// <param name = "s">Input Stream</param>
		protected virtual Miberia.Ora.Sql.Ast.OraConcatDefinition ConcatDefinition(in Fragment<Zenletia.Parsers.Coco.Token>  s) {
			// hMv0 is this call's cursor, and hIx0 keeps its root index so that every failure exit
			// can rewind to where the rule began.
			CursorForFragment<Zenletia.Parsers.Coco.Token> hMv0 = default;
			int hIx0 = 0;
			Zenletia.Parsers.Coco.Token hPs0 = null, hT0 = null, hPs1 = null;
			System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition> hLs0 = null;
			System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> hLEs0 = null;
			// If no cursor can be allocated, the body is skipped and the rule falls through to the
			// reset and returns default.
			if (s.MλAlloc(ref hMv0)) {
				hIx0 = hMv0.c.RootIndex;
				{
					if (hMv0.c.MoveNext()) {
						// A token that does not match is reported through MλFailed, but running
						// out of tokens (MoveNext returning false) falls out silently with no
						// report.
						if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Tokens._CONCAT_, this, default)) {
							MλMatched(hMv0.c.Value);
							hPs0 = hMv0.c.Value;
							{
								if (hMv0.c.MoveNext()) {
									if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
										MλMatched(hMv0.c.Value);
										hPs1 = hMv0.c.Value;
										// The checkpoint is taken after "(", so a failed list
										// rolls back only the list attempt; the CONCAT and "("
										// tokens are undone only by the final Reset.
										hMv0.c.Save();
										{
											// (( fieldOrConstantDefinition { "," fieldOrConstantDefinition } ))
											var innerFragment = hMv0.c.CreateFragment();
											// Seq parses comma-separated FieldOrConstantDefinition
											// items into hLs0 and fills hLEs0 with a token list.
											// For CONCAT(a, b), hLs0 ends up holding two items.
											if (Fτ.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition, OraParser>(this, ref innerFragment, new BaseParser.SequenceElementParser<Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition, OraParser>((OraParser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => p.FieldOrConstantDefinition(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref hLs0, ref hLEs0, false, 1, int.MaxValue)))
											{
												hMv0.c.Rollback();
											}
											else
											{
												// Sync before Commit carries the inner fragment's
												// progress back to this cursor, so the next MoveNext
												// reads the token after the list.
												hMv0.c.Sync();
												hMv0.c.Commit();
												if (hMv0.c.MoveNext()) {
													if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
														MλMatched(hMv0.c.Value);
														hT0 = hMv0.c.Value;
														// SyncParent hands this cursor's final position up
														// to the caller's fragment before the node is built.
														hMv0.c.SyncParent();
														// The factory receives the CONCAT keyword, "(", the
														// item list, its token list and ")".
														return CreateConcatDefinition(hPs0, hPs1, hLs0, hLEs0, hT0);
													} else MλFailed(hMv0.c.Value);
												}
											}
										}
									} else MλFailed(hMv0.c.Value);
								}
							}
						} else MλFailed(hMv0.c.Value);
					}
				}
			}
			// This is the shared failure exit: it rewinds to the root index recorded on entry and
			// returns null for the AST node.
			hMv0.c.Reset(hIx0);
			return default;
		}
		/// <summary>
		/// Parses: fieldOrConstantDefinition = constantDefinition | name .
		/// </summary>
		/// <param name = "s">Input Stream</param>
		protected virtual Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition FieldOrConstantDefinition(in Fragment<Zenletia.Parsers.Coco.Token>  s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> hMv0 = default;
			int hIx0 = 0;
			Miberia.Ora.Sql.Ast.OraConstantDefinition hM0 = null, hF0 = null;
			Fragment<Zenletia.Parsers.Coco.Token> qlϝ0;
			Miberia.AnsiSql.AST.SqlName hM1 = null, hF1 = null;
			if (s.MλAlloc(ref hMv0)) {
				hIx0 = hMv0.c.RootIndex;
				{
					// This is an ordered choice: constantDefinition is tried first, so any input
					// that parses as a constant never reaches the name branch.
					hMv0.c.Save();
					qlϝ0 = hMv0.c.CreateFragment();
					hM0 = this.ConstantDefinition(in qlϝ0);
					if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraConstantDefinition>(hM0))
					{
						hMv0.c.Rollback();
					}
					else
					{
						hMv0.c.Sync();
						hMv0.c.Commit();
						hF0 = hM0;
						hMv0.c.SyncParent();
						// Only one of the two factory arguments is non-null, and which one it is
						// tells the node which branch matched.
						return CreateFieldOrConstantDefinition(hF0, default);
					}
				}
			}
			// The cursor is rewound to the start before the second alternative, so Name sees the
			// same tokens that the constant attempt saw.
			hMv0.c.Reset(hIx0);
			if (s.MλAlloc(ref hMv0))
			{
				hIx0 = hMv0.c.RootIndex;
				{
					hMv0.c.Save();
					qlϝ0 = hMv0.c.CreateFragment();
					// Name takes its fragment by ref, unlike the in parameter used by the rules in
					// this class.
					hM1 = this.Name(ref qlϝ0);
					if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(hM1))
					{
						hMv0.c.Rollback();
					}
					else
					{
						hMv0.c.Sync();
						hMv0.c.Commit();
						hF1 = hM1;
						hMv0.c.SyncParent();
						return CreateFieldOrConstantDefinition(default, hF1);
					}
				}
			}
			// Reached only when neither a constant nor a name matched.
			hMv0.c.Reset(hIx0);
			return default;
		}
		/// <summary>
		/// Parses: lobfileDefinition = "LOBFILE" "(" fieldOrConstantDefinition { "," fieldOrConstantDefinition } ")" { lobfileAttrList } .
		/// </summary>
		/// <param name = "s">Input Stream</param>
		protected virtual Miberia.Ora.Sql.Ast.OraLobfileDefinition LobfileDefinition(in Fragment<Zenletia.Parsers.Coco.Token>  s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> hMv0 = default;
			int hIx0 = 0;
			Zenletia.Parsers.Coco.Token hPs0 = null, hT0 = null, hPs1 = null;
			System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition> hLs0 = null;
			System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> hLEs0 = null;
			Miberia.Ora.Sql.Ast.IOraLobfileAttr hI0 = null;
			System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.IOraLobfileAttr> hLs1 = null;
			// hB0 holds the attribute count after the last accepted LobfileAttrList and is used to
			// size hLs1 once the loop stops.
			int hB0 = 0;
			if (s.MλAlloc(ref hMv0)) {
				hIx0 = hMv0.c.RootIndex;
				{
					if (hMv0.c.MoveNext())
					{
						if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Tokens._LOBFILE, this, default))
						{
							MλMatched(hMv0.c.Value);
							hPs0 = hMv0.c.Value;
							{
								if (hMv0.c.MoveNext())
								{
									if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
									{
										MλMatched(hMv0.c.Value);
										hPs1 = hMv0.c.Value;
										hMv0.c.Save();
										{
											// (( fieldOrConstantDefinition { "," fieldOrConstantDefinition } ))
											var innerFragment = hMv0.c.CreateFragment();
											if (Fτ.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition, OraParser>(this, ref innerFragment, new BaseParser.SequenceElementParser<Miberia.Ora.Sql.Ast.OraFieldOrConstantDefinition, OraParser>((OraParser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => p.FieldOrConstantDefinition(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref hLs0, ref hLEs0, false, 1, int.MaxValue)))
											{
												hMv0.c.Rollback();
											}
											else
											{
												hMv0.c.Sync();
												hMv0.c.Commit();
												if (hMv0.c.MoveNext()) {
													if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
														MλMatched(hMv0.c.Value);
														hT0 = hMv0.c.Value;
														// hLs1 is still null at this point, so hB0 starts at
														// 0.
														hB0 = hLs1 == null ? 0 : hLs1.Count;
														// Zero or more lobfileAttrList entries follow ")".
														// Each pass checkpoints, tries one attribute and, on
														// failure, rolls back only that attempt and leaves
														// the loop. For LOBFILE(f) CLOB, the first pass
														// accepts the CLOB clause and hB0 becomes 1; the
														// second pass finds nothing and breaks.
														while(true)
														{
															hMv0.c.Save();
															innerFragment = hMv0.c.CreateFragment();
															hI0 = this.LobfileAttrList(in innerFragment);
															if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.IOraLobfileAttr>(hI0))
															{
																hMv0.c.Rollback();
																break;
															}
															hMv0.c.Sync();
															hMv0.c.Commit();
															// hLs1 is passed by ref because it starts out null.
															mΚ.AddBinding<Miberia.Ora.Sql.Ast.IOraLobfileAttr, Miberia.Ora.Sql.Ast.IOraLobfileAttr>(ref hLs1, hI0);
															hB0 = hLs1 == null ? 0 : hLs1.Count;
														}
														// hLs1 is cut to hB0 entries, the count recorded
														// after the last accepted attribute; when no
														// attribute matched, hLs1 is null and hB0 is 0.
														mΚ.SetLength<Miberia.Ora.Sql.Ast.IOraLobfileAttr>(hLs1, hB0);
														hMv0.c.SyncParent();
														// hLs1 can be null here when no attributes follow
														// the closing parenthesis.
														return CreateLobfileDefinition(hPs0, hPs1, hLs0, hLEs0, hT0, hLs1);
													} else MλFailed(hMv0.c.Value);
												}
											}
										}
									} else MλFailed(hMv0.c.Value);
								}
							}
						} else MλFailed(hMv0.c.Value);
					}
				}
			}
			hMv0.c.Reset(hIx0);
			return default;
		}
		/// <summary>
		/// Parses: lobfileAttrList = fromDirectoryClause | characterSetClause | blobClobClause .
		/// </summary>
		/// <param name = "s">Input Stream</param>
		protected virtual Miberia.Ora.Sql.Ast.IOraLobfileAttr LobfileAttrList(in Fragment<Zenletia.Parsers.Coco.Token>  s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> hMv0 = default;
			int hIx0 = 0;
			Miberia.Ora.Sql.Ast.OraFromDirectoryClause hM0 = null, hF0 = null;
			Fragment<Zenletia.Parsers.Coco.Token> qlϝ0;
			Miberia.Ora.Sql.Ast.OraCharacterSetClause hM1 = null, hF1 = null;
			Miberia.Ora.Sql.Ast.OraBlobClobClause hM2 = null, hF2 = null;
			// There are three alternatives, tried in the order FROM, CHARACTERSET, then BLOB/CLOB.
			// The first one that succeeds is returned as IOraLobfileAttr, and the cursor is reset
			// to the root index before each later try.
			if (s.MλAlloc(ref hMv0)) {
				hIx0 = hMv0.c.RootIndex;
				{
					hMv0.c.Save();
					qlϝ0 = hMv0.c.CreateFragment();
					hM0 = this.FromDirectoryClause(in qlϝ0);
					if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraFromDirectoryClause>(hM0))
					{
						hMv0.c.Rollback();
					}
					else
					{
						hMv0.c.Sync();
						hMv0.c.Commit();
						hF0 = hM0;
						hMv0.c.SyncParent();
						return hF0;
					}
				}
			}
			hMv0.c.Reset(hIx0);
			if (s.MλAlloc(ref hMv0))
			{
				hIx0 = hMv0.c.RootIndex;
				{
					hMv0.c.Save();
					qlϝ0 = hMv0.c.CreateFragment();
					hM1 = this.CharacterSetClause(in qlϝ0);
					if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraCharacterSetClause>(hM1))
					{
						hMv0.c.Rollback();
					}
					else
					{
						hMv0.c.Sync();
						hMv0.c.Commit();
						hF1 = hM1;
						hMv0.c.SyncParent();
						return hF1;
					}
				}
			}
			hMv0.c.Reset(hIx0);
			if (s.MλAlloc(ref hMv0))
			{
				hIx0 = hMv0.c.RootIndex;
				{
					hMv0.c.Save();
					qlϝ0 = hMv0.c.CreateFragment();
					hM2 = this.BlobClobClause(in qlϝ0);
					if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraBlobClobClause>(hM2))
					{
						hMv0.c.Rollback();
					}
					else
					{
						hMv0.c.Sync();
						hMv0.c.Commit();
						hF2 = hM2;
						hMv0.c.SyncParent();
						return hF2;
					}
				}
			}
			hMv0.c.Reset(hIx0);
			// No alternative matched; LobfileDefinition's loop treats this null as the end of the
			// attribute list.
			return default;
		}
		/// <summary>
		/// Parses: fromDirectoryClause = "FROM" "(" name { "," name } ")" .
		/// </summary>
		/// <param name = "s">Input Stream</param>
		protected virtual Miberia.Ora.Sql.Ast.OraFromDirectoryClause FromDirectoryClause(in Fragment<Zenletia.Parsers.Coco.Token>  s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> hMv0 = default;
			int hIx0 = 0;
			Zenletia.Parsers.Coco.Token hPs0 = null, hT0 = null, hPs1 = null;
			System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlName> hLs0 = null;
			System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> hLEs0 = null;
			if (s.MλAlloc(ref hMv0)) {
				hIx0 = hMv0.c.RootIndex;
				{
					if (hMv0.c.MoveNext()) {
						// The shape matches CONCAT, but the keyword comes from the base grammar's
						// Tokens and the list items are names.
						if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default)) {
							MλMatched(hMv0.c.Value);
							hPs0 = hMv0.c.Value;
							{
								if (hMv0.c.MoveNext()) {
									if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
										MλMatched(hMv0.c.Value);
										hPs1 = hMv0.c.Value;
										hMv0.c.Save();
										{
											// (( name { "," name } ))
											var innerFragment = hMv0.c.CreateFragment();
											// The lambda passes its own copy s2 by ref, so Name's
											// by-ref signature fits the element-parser delegate.
											if (Fτ.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlName, OraParser>(this, ref innerFragment, new BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlName, OraParser>((OraParser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => p.Name(ref s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref hLs0, ref hLEs0, false, 1, int.MaxValue)))
											{
												hMv0.c.Rollback();
											}
											else
											{
												hMv0.c.Sync();
												hMv0.c.Commit();
												if (hMv0.c.MoveNext()) {
													if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
														MλMatched(hMv0.c.Value);
														hT0 = hMv0.c.Value;
														hMv0.c.SyncParent();
														// The factory receives FROM, "(", the name list, its
														// token list and ")".
														return CreateFromDirectoryClause(hPs0, hPs1, hLs0, hLEs0, hT0);
													} else MλFailed(hMv0.c.Value);
												}
											}
										}
									} else MλFailed(hMv0.c.Value);
								}
							}
						} else MλFailed(hMv0.c.Value);
					}
				}
			}
			hMv0.c.Reset(hIx0);
			return default;
		}
		/// <summary>
		/// Parses: characterSetClause = "CHARACTERSET" "=" characterSet .
		/// </summary>
		/// <param name = "s">Input Stream</param>
		protected virtual Miberia.Ora.Sql.Ast.OraCharacterSetClause CharacterSetClause(in Fragment<Zenletia.Parsers.Coco.Token>  s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> hMv0 = default;
			int hIx0 = 0;
			Zenletia.Parsers.Coco.Token hPs0 = null, hPs1 = null;
			Miberia.AnsiSql.AST.SqlCharacterSet hM0 = null, hF0 = null;
			Fragment<Zenletia.Parsers.Coco.Token> qlϝ0;
			if (s.MλAlloc(ref hMv0)) {
				hIx0 = hMv0.c.RootIndex;
				{
					if (hMv0.c.MoveNext()) {
						// CHARACTERSET comes from this parser's Tokens, while "=" comes from the
						// base grammar's Tokens.
						if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Tokens._CHARACTERSET, this, default)) {
							MλMatched(hMv0.c.Value);
							hPs0 = hMv0.c.Value;
							{
								if (hMv0.c.MoveNext()) {
									if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default)) {
										MλMatched(hMv0.c.Value);
										hPs1 = hMv0.c.Value;
										hMv0.c.Save();
										{
											qlϝ0 = hMv0.c.CreateFragment();
											hM0 = this.CharacterSet(ref qlϝ0);
											// If no character set follows "=", this attempt is
											// rolled back and the rule ends at the final Reset, so
											// no partial clause is returned.
											if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlCharacterSet>(hM0))
											{
												hMv0.c.Rollback();
											}
											else
											{
												hMv0.c.Sync();
												hMv0.c.Commit();
												hF0 = hM0;
												hMv0.c.SyncParent();
												return CreateCharacterSetClause(hPs0, hPs1, hF0);
											}
										}
									} else MλFailed(hMv0.c.Value);
								}
							}
						} else MλFailed(hMv0.c.Value);
					}
				}
			}
			hMv0.c.Reset(hIx0);
			return default;
		}
		/// <summary>
		/// Parses: blobClobClause = "BLOB" | "CLOB" .
		/// </summary>
		/// <param name = "s">Input Stream</param>
		protected virtual Miberia.Ora.Sql.Ast.OraBlobClobClause BlobClobClause(in Fragment<Zenletia.Parsers.Coco.Token>  s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> hMv0 = default;
			int hIx0 = 0;
			Zenletia.Parsers.Coco.Token hT0 = null;
			if (s.MλAlloc(ref hMv0)) {
				hIx0 = hMv0.c.RootIndex;
				{
					// When no token is left, the rule ends at once with a reset and default.
					if (!hMv0.c.MoveNext()) {
						hMv0.c.Reset(hIx0);
						return default;
					}
					// The checkpoint is taken after the single token is read, and both keyword
					// tests below compare that same current token.
					hMv0.c.Save();
					if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._BLOB, this, default)) {
						{
							MλMatched(hMv0.c.Value);
							hT0 = hMv0.c.Value;
							hMv0.c.SyncParent();
							return CreateBlobClobClauseClause(hT0);
						}
					} else MλFailed(hMv0.c.Value);
				}
			}
			else
			{
				// This branch runs only when the cursor could not be allocated.
				hMv0.c.Restore();
			}
			{
				// This test is reached after the BLOB test fails, and it checks the same current
				// token without another MoveNext. For input CLOB, the BLOB test calls MλFailed
				// first, then this test matches and the factory receives the CLOB token.
				if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CLOB, this, default)) {
					{
						MλMatched(hMv0.c.Value);
						hT0 = hMv0.c.Value;
						hMv0.c.SyncParent();
						return CreateBlobClobClauseClause(hT0);
					}
				} else MλFailed(hMv0.c.Value);
			}
			// Neither keyword matched, so the checkpoint is rolled back and the cursor is rewound
			// to the root index.
			hMv0.c.Rollback();
			hMv0.c.Reset(hIx0);
			return default;
		}
		/// <summary>
		/// Parses: startofDefinition = "STARTOF" name dataTypeSize .
		/// </summary>
		/// <param name = "s">Input Stream</param>
		protected virtual Miberia.Ora.Sql.Ast.OraStartofDefinition StartofDefinition(in Fragment<Zenletia.Parsers.Coco.Token>  s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> hMv0 = default;
			int hIx0 = 0;
			Zenletia.Parsers.Coco.Token hPs0 = null;
			Miberia.AnsiSql.AST.SqlName hM0 = null, hF0 = null;
			Fragment<Zenletia.Parsers.Coco.Token> qlϝ0;
			Miberia.AnsiSql.AST.SqlDataTypeSize hM1 = null, hF1 = null;
			if (s.MλAlloc(ref hMv0)) {
				hIx0 = hMv0.c.RootIndex;
				{
					if (hMv0.c.MoveNext()) {
						if (hMv0.c.Value != null && hMv0.c.Value.MλMatch<Mα.RObjectType>(Tokens._STARTOF, this, default)) {
							MλMatched(hMv0.c.Value);
							hPs0 = hMv0.c.Value;
							{
								// name and dataTypeSize are parsed in sequence, each behind its
								// own checkpoint. For STARTOF x with no size after x, the whole
								// rule fails, because the final Reset also undoes the already
								// committed name.
								hMv0.c.Save();
								qlϝ0 = hMv0.c.CreateFragment();
								hM0 = this.Name(ref qlϝ0);
								if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(hM0))
								{
									hMv0.c.Rollback();
								}
								else
								{
									hMv0.c.Sync();
									hMv0.c.Commit();
									hF0 = hM0;
									hMv0.c.Save();
									qlϝ0 = hMv0.c.CreateFragment();
									hM1 = this.DataTypeSize(ref qlϝ0);
									if (Fτ.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDataTypeSize>(hM1))
									{
										hMv0.c.Rollback();
									}
									else
									{
										hMv0.c.Sync();
										hMv0.c.Commit();
										hF1 = hM1;
										hMv0.c.SyncParent();
										// The factory receives the STARTOF token, the name and the
										// size.
										return CreateStartofDefinition(hPs0, hF0, hF1);
									}
								}
							}
						} else MλFailed(hMv0.c.Value);
					}
				}
			}
			// Failure exit for a missing STARTOF, name or size.
			hMv0.c.Reset(hIx0);
			return default;
		}
	}
}
