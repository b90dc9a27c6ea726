/*
 * Parses the T-SQL statements CREATE PARTITION SCHEME and CREATE FULLTEXT CATALOG, along with the
 * catalog's optional clauses, into syntax-tree nodes built by the matching Create... factory
 * methods. Every rule follows one pattern. It allocates a cursor over the input fragment and
 * matches tokens in sequence inside a do-while(false) block, so that any mismatch breaks out; on
 * failure it resets the cursor to its root index and returns null. Nested rules such as Name or
 * Expression run on a child fragment after Save, then take either Sync plus Commit on success or
 * Rollback on failure. CreateFulltextCatalog calls the four clause rules defined here, plus
 * AuthorizationName, as optional parts.
 */
#pragma warning disable CS0219
namespace Miberia.Transact.Parser
{	
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Zenletia.Matchine.Runtime.FailTest.Nullable;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Parser;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers.Coco;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Miberia.Transact.Sql.Ast;
	using _Rule = Zenletia.Common.Tools.Parser.BaseParser;
	using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
	using ANSI = Sql.Ast;
	using TSql = Sql.Ast;
	
	public partial class TSqlParser : SqlParser
	{
		/// <summary>
		/// Recognises CREATE PARTITION SCHEME name AS PARTITION function [ALL] TO ( name, ... ) and
		/// returns the node, or null when any required part is missing or out of order. The only
		/// backtracking inside the rule is around the optional ALL keyword.
		/// </summary>
		protected virtual TSqlCreatePartitionScheme CreatePartitionScheme(
			in Fragment<Token> s
		)
		{
			CursorForFragment<Token> c;
			var l = 0;
			if(s.MλAlloc(out c))
			{
				// Records the starting position so that the final Reset can undo everything
				// consumed when the rule fails.
				l = c.c.RootIndex;
				// The do-while(false) acts as a breakable block: each break skips straight to the
				// reset and the null return.
				do
				{
					if(!c.c.MoveNext())
					{
						break;
					}
					// A null Value counts as a mismatch through the ?? false fallback, the same as
					// a wrong token.
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._CREATE, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var createKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var partitionKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(Tokens._SCHEME, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var schemeKeyword = c.c.Value;
					SqlName name;
					c.c.Save();
					// Name parses a child fragment; on success Sync moves this cursor past the
					// tokens Name consumed, and Commit drops the save point.
					if((name = Name(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var asKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var asPartitionKeyword = c.c.Value;
					SqlName function;
					c.c.Save();
					if((function = Name(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					
					Token all = null;
					var withoutAll = false;
					// This save point marks the position just after the function name, so that the
					// ALL attempt can be undone.
					c.c.Save();
					// With no token left there is nothing to test for ALL, so only the branch
					// without ALL is worth trying.
					if(!c.c.MoveNext())
					{
						withoutAll = true;
					}
					else if(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)) ?? false)
					{
						MλMatched(c.c.Value);
						all = c.c.Value;
					}
					else
					{
						MλFailed(c.c.Value);
						c.c.Restore();
						withoutAll = true;
					}
					
					// Runs at most twice: first with ALL consumed, if it was present, then, if the
					// TO clause fails, once more from the save point without ALL.
					while(true)
					{
						do
						{
							if(!c.c.MoveNext())
							{
								break;
							}
							if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._TO_, this, default(RObjectType)) ?? false))
							{
								MλFailed(c.c.Value);
								break;
							}
							MλMatched(c.c.Value);
							var to = c.c.Value;
							if(!c.c.MoveNext())
							{
								break;
							}
							if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)) ?? false))
							{
								MλFailed(c.c.Value);
								break;
							}
							MλMatched(c.c.Value);
							var par = c.c.Value;
							IList<SqlName> names = default;
							IList<Token> separators = default;
							c.c.Save();
							// Requires at least one name; names and separators are filled through
							// ref, so for TO (a, b) names holds a and b and separators holds the
							// single comma.
							if(base.Seq<SqlName, TSqlParser>(this, c.c.CreateFragment(), (p, s2) => p.Name(s2), AnsiTokens._COMMA, ref names, ref separators, false, 1, int.MaxValue).MλIsFail())
							{
								c.c.Rollback();
								break;
							}
							c.c.Sync();
							c.c.Commit();
							if(!c.c.MoveNext())
							{
								break;
							}
							if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)) ?? false))
							{
								MλFailed(c.c.Value);
								break;
							}
							MλMatched(c.c.Value);
							var rpar = c.c.Value;
							// Called only on the success path, right before the node is built, so
							// the caller's cursor reflects the tokens this rule consumed.
							c.c.SyncParent();
							return CreateCreatePartitionScheme(createKeyword, partitionKeyword, schemeKeyword, name, asKeyword, asPartitionKeyword, function, all, to, par, names, separators, rpar);
						}
						while(false);
						
						// Either ALL was never matched or the retry without it also failed, so the
						// statement is rejected.
						if(withoutAll)
						{
							break;
						}
						// Rewinds to the point before ALL and clears it, so the second pass
						// expects TO directly after the function name.
						c.c.Restore();
						withoutAll = true;
						all = null;
					}
					// Drops the save point taken before ALL before the failure reset below.
					c.c.Rollback();
				}
				while(false);
			}
			c.c.Reset(l);
			return null;
		}
		
		/// <summary>
		/// Recognises CREATE FULLTEXT CATALOG name followed by up to five optional clauses in fixed
		/// order: ON FILEGROUP, IN PATH, WITH ACCENT_SENSITIVITY, AS DEFAULT and an authorization
		/// name. Only the three keywords and the name are required; any clause that is absent stays
		/// null, and the rule still returns a node.
		/// </summary>
		protected virtual TSqlCreateFulltextCatalog CreateFulltextCatalog(
			in Fragment<Token> s
		)
		{
			CursorForFragment<Token> c;
			var l = 0;
			if(s.MλAlloc(out c))
			{
				l = c.c.RootIndex;
				do
				{
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._CREATE, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var createKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(Tokens._FULLTEXT, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var fulltextKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._CATALOG, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var catalogKeyword = c.c.Value;
					SqlName name;
					c.c.Save();
					if((name = Name(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					
					TSqlFulltextCatalogFilegroup filegroup;
					TSqlFulltextCatalogPath path;
					TSqlFulltextCatalogAccentSensitivity accentSensitivity;
					TSqlFulltextCatalogAsDefault asDefault;
					TSqlAuthorizationName authName;
					
					// Two save points: the inner one belongs to the child-fragment attempt and is
					// removed by Rollback or Commit, while the outer one lets Restore return to
					// the position before the clause when the clause is absent.
					c.c.Save();
					c.c.Save();
					if((filegroup = FulltextCatalogFilegroup(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						c.c.Restore();
						// Null marks the clause as absent in the resulting node, and parsing
						// continues with the next clause from the same position.
						filegroup = null;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
					}
					
					// Because the clauses are tried once each in this fixed order, AS DEFAULT
					// written before IN PATH leaves path null, and the IN PATH tokens after it are
					// not read here.
					c.c.Save();
					c.c.Save();
					if((path = FulltextCatalogPath(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						c.c.Restore();
						path = null;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
					}
					
					// The accent sensitivity clause is optional in the same way; a failed WITH
					// match leaves the cursor where the path attempt ended.
					c.c.Save();
					c.c.Save();
					if((accentSensitivity = FulltextCatalogAccentSensitivity(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						c.c.Restore();
						accentSensitivity = null;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
					}
					
					c.c.Save();
					c.c.Save();
					if((asDefault = FulltextCatalogAsDefault(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						c.c.Restore();
						asDefault = null;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
					}
					
					// The authorization name comes last, so it is only recognised after any of the
					// earlier clauses that are present.
					c.c.Save();
					c.c.Save();
					if((authName = AuthorizationName(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						c.c.Restore();
						authName = null;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
					}
					
					// Reached whether or not any optional clause matched, because nothing after
					// the catalog name can make this rule fail.
					c.c.SyncParent();
					return CreateCreateFulltextCatalog(createKeyword, fulltextKeyword, catalogKeyword, name, filegroup, path, accentSensitivity, asDefault, authName);
				}
				while(false);
			}
			// Reached only on failure: returns the cursor to the recorded root index so that no
			// input counts as consumed.
			c.c.Reset(l);
			return null;
		}
		
		/// <summary>
		/// Matches ON FILEGROUP followed by a name; all three parts are required, so ON alone makes
		/// the rule fail and reset.
		/// </summary>
		protected virtual TSqlFulltextCatalogFilegroup FulltextCatalogFilegroup(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			var l = 0;
			if(s.MλAlloc(out c))
			{
				l = c.c.RootIndex;
				do
				{
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var onKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(Tokens._FILEGROUP, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var filegroupKeyword = c.c.Value;
					SqlName name;
					c.c.Save();
					if((name = Name(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateFulltextCatalogFilegroup(onKeyword, filegroupKeyword, name);
				}
				while(false);
			}
			c.c.Reset(l);
			return null;
		}
		
		/// <summary>
		/// Matches IN PATH followed by whatever Expression accepts; this rule itself puts no limit
		/// on the kind of expression.
		/// </summary>
		protected virtual TSqlFulltextCatalogPath FulltextCatalogPath(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			var l = 0;
			if(s.MλAlloc(out c))
			{
				l = c.c.RootIndex;
				do
				{
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._IN, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var inKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._PATH, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var pathKeyword = c.c.Value;
					SqlExpr expr;
					c.c.Save();
					if((expr = Expression(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateFulltextCatalogPath(inKeyword, pathKeyword, expr);
				}
				while(false);
			}
			c.c.Reset(l);
			return null;
		}
		
		/// <summary>
		/// Matches WITH ACCENT_SENSITIVITY = followed by whatever OnOffKeyword accepts; all four
		/// parts are required, so WITH alone fails and resets.
		/// </summary>
		protected virtual TSqlFulltextCatalogAccentSensitivity FulltextCatalogAccentSensitivity(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			var l = 0;
			if(s.MλAlloc(out c))
			{
				l = c.c.RootIndex;
				do
				{
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var withKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(Tokens._ACCENT_SENSITIVITY, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var accentSensitivityKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var equalsSign = c.c.Value;
					SqlOnOffKeyword onOffKeyword;
					c.c.Save();
					// The value is delegated to OnOffKeyword, so the accepted spellings are
					// decided there and not in this rule.
					if((onOffKeyword = OnOffKeyword(c.c.CreateFragment())).MλIsFail())
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateFulltextCatalogAccentSensitivity(withKeyword, accentSensitivityKeyword, equalsSign, onOffKeyword);
				}
				while(false);
			}
			c.c.Reset(l);
			return null;
		}
		
		/// <summary>
		/// Matches the two keywords AS DEFAULT with nothing after them; the node holds only those
		/// two tokens.
		/// </summary>
		protected virtual TSqlFulltextCatalogAsDefault FulltextCatalogAsDefault(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			var l = 0;
			if(s.MλAlloc(out c))
			{
				l = c.c.RootIndex;
				do
				{
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var asKeyword = c.c.Value;
					if(!c.c.MoveNext())
					{
						break;
					}
					if(!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._DEFAULT, this, default(RObjectType)) ?? false))
					{
						MλFailed(c.c.Value);
						break;
					}
					MλMatched(c.c.Value);
					var defaultKeyword = c.c.Value;
					c.c.SyncParent();
					return CreateFulltextCatalogAsDefault(asKeyword, defaultKeyword);
				}
				while(false);
			}
			c.c.Reset(l);
			return null;
		}
	}
}
#pragma warning restore CS0219
