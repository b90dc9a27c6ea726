/*
 * Parses Sybase scripts: Parse wraps the text in a StringBuffer, the Sybase Scanner tokenizes it,
 * and ParseSource matches the token stream as a unit of batches. Each statement goes to a nested
 * SyParser through Nest and may be followed by a semicolon. A lone semicolon becomes an empty
 * statement, and anything else goes through batch recovery. Virtual factory methods wrap results
 * in Sybase AST nodes.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Zenletia.Common.Tools.Parser;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Script.Parser;
using Miberia.Sybase.Script.Ast;
using Miberia.Sybase.Parser;
using SnowFlake.Common.Script.Ast;
using Tokens = Miberia.Transact.Script.Parser.Tokens;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using System.Collections.Generic;
using System.Threading;

namespace Miberia.Sybase.Script.Parser
{
	/// <summary>
	/// Parser class for Sybase
	/// </summary>
	public class SysParser : TSqlScriptParser
	{
		/// <summary>
		/// Identifiers use the base Tokens._IDENT kind, and isDynamicSqlContext is also handed to
		/// the nested parser.
		/// </summary>
		public SysParser(Miberia.AnsiSql.Parser.ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false) : base(Tokens._IDENT, parsingErrorMessageCustomizer, isDynamicSqlContext)
		{
		}

		/// <inheritdoc />
		public override AstSource Parse(string filename, string code, CancellationToken cancellationToken = default)
		{
			return base.Parse(filename, new StringBuffer(code), cancellationToken);
		}

		/// <inheritdoc />
		protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
		{
			return new Scanner(buffer);
		}

		/// <inheritdoc />
		protected override SysSource ParseSource()
		{
			// CommentsFilter.ScanAll supplies the token sequence that Unit matches.
			var comments = CommentsFilter.ScanAll();
			var unit = Unit(comments);
			return CreateSource(unit);
		}
		/// <summary>
		/// Wraps a Unit in a Source
		/// </summary>
		protected virtual SysSource CreateSource(SysUnit unit)
		{
			// When Unit returns null, the result is still a source, holding an empty commented
			// root instead of a unit.
			return (unit != null) 
				? new SysSource(CreateSourceMetadata(unit), unit) 
				: new SysSource(CreateSourceMetadata(), CreateCommentedRoot());
		}
		private static bool InitializeNestedParser(in Fragment<Token> tokens, SyParser nested, bool validateStart = false)
		{
			// Succeeds only when the fragment holds at least one token.
			return tokens.GetCount(1) >= 1;
		}
		/// <summary>
		/// Runs the nested SyParser over the current fragment. Any exception, or a result that is
		/// not an IScriptTopLevelElement, yields null.
		/// </summary>
		private IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
		{
			try
			{
				var result = Nest<SysParser, SyParser, string, Compound>(ref cursor, this, "",
					(in Fragment<Token> tokens, SysParser host, out SyParser nested) =>
					{
						// The nested parser is created on first use and cached in host.nested, so
						// one instance serves every statement of this parser.
						nested = (SyParser)(host.nested ?? (host.nested = new SyParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext)));
						return InitializeNestedParser(tokens, nested, true);
					},
					(SyParser nested, in Fragment<Token> tokens, string _) => nested.Parse(in tokens, CancellationToken.None));
				return result as IScriptTopLevelElement;
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Wraps a sequence of batches within unit
		/// </summary>
		protected virtual SysUnit CreateUnit(IList<TSqlsBatch> stats)
		{
			return new SysUnit(stats.ToSeq());
		}
		/// <summary>
		/// Wraps a non empty statement and its terminator
		/// </summary>
		protected override ISysStatementWithTermination CreateStatement(IScriptTopLevelElement stat, Token terminator)
		{
			return new SysStatWithTermination(stat, ToPunctuator(terminator, Miberia.Sybase.Script.Ast.Punctuator.Semicolon));
		}
		/// <summary>
		/// Wraps an empty statement (just a terminator)
		/// </summary>
		protected virtual SysStat CreateEmptyStat(Token terminator)
		{
			return new SysEmptyStat(ToPunctuator(terminator, Miberia.Sybase.Script.Ast.Punctuator.Semicolon));
		}
		/// <summary>
		/// Factory method for produce a keyword atom
		/// </summary>
		/// <returns>The keyword.</returns>
		/// <param name="tk">Tk.</param>
		/// <param name="kind">Kind.</param>
		private SysKeyword ToKeyword(Token tk, Miberia.Sybase.Script.Ast.Keyword kind)
		{
            return (tk != null) ? new SysKeyword(tk.val, kind, ref CreateAtomMetadata(tk)) : null;
        }		
		/// <summary>
		/// Factory method for produce a punctuator atom
		/// </summary>
		/// <returns>The punctuator.</returns>
		/// <param name="tk">Tk.</param>
		/// <param name="kind">Kind.</param>
		private SysPunctuator ToPunctuator(Token tk, Miberia.Sybase.Script.Ast.Punctuator kind)
		{
            return (tk != null) ? new SysPunctuator(tk.val, kind, ref CreateAtomMetadata(tk)) : null;
	    }		
		/// <summary>
		/// Matches batches one after another until Batch fails, rolling back only the failed
		/// attempt. A unit is built only if at least one batch matched and no token is left over.
		/// Otherwise the cursor is reset to root and null is returned, so empty input and trailing
		/// unmatched tokens both give null.
		/// </summary>
		private SysUnit Unit(IEnumerable<Token> s)
		{
			CursorForEnum<Token> cursor = default;
			bool matched = false;
			int root = 0;
			IList<TSqlsBatch> batches = null;
			if (AllocOps.MλAlloc(s, ref cursor))
			{
				root = cursor.c.RootIndex;
				int len = (batches == null) ? 0 : batches.Count;
				while (true)
				{
					// Saving before each attempt lets a failing Batch be undone; Sync and Commit
					// keep the consumed tokens on success.
					cursor.c.Save();
					var batch = Batch(cursor.c.CreateFragment());
					if (FailOps.MλIsFail(batch))
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding(ref batches, batch);
					matched = true;
					len = (batches == null) ? 0 : batches.Count;
				}
				if (matched)
				{
					// SetLength trims the bindings to len, the count after the last successful
					// batch.
					MatcherOps.SetLength(batches, len);
					if (!cursor.c.MoveNext())
					{
						cursor.c.SyncParent();
						return CreateUnit(batches);
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Tries three alternatives in order, resetting the cursor to root between them: a SqlStat
		/// statement with an optional ';', a bare ';' as an empty statement, and then
		/// BatchRecovery. Example: 'x ;' gives a statement with its terminator, while a statement
		/// followed by any other token keeps a null terminator.
		/// </summary>
		protected override ISysScriptStatement Statement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int root = 0;
			IScriptTopLevelElement statement = null;
			Token terminator = null;
			// Cleared only when allocation or SqlStat fails; a missing semicolon leaves it true.
			bool matched = true;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				var element = SqlStat(ref cursor.c);
				if (FailOps.MλIsFail(element))
				{
					matched = false;
				}
				else
				{
					statement = element;
					cursor.c.Save();
					if (cursor.c.MoveNext())
					{
						var token = cursor.c.Value;
						if (token != null && token.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType)))
						{
							this.MλMatched(token);
							terminator = token;
						}
						else
						{
							this.MλFailed(token);
							// The token that is not a semicolon is put back so the next match can
							// use it.
							cursor.c.Restore();
						}
					}
				}
			}
			else
			{
				cursor.c.Restore();
				matched = false;
			}
			if (matched)
			{
				cursor.c.SyncParent();
				return CreateStatement(statement, terminator);
			}
			cursor.c.Reset(root);

			// Second alternative: the statement is just a semicolon.
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var token = cursor.c.Value;
					if (token != null && token.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType)))
					{
						this.MλMatched(token);
						cursor.c.SyncParent();
						return CreateEmptyStat(token);
					}
					this.MλFailed(token);
				}
			}
			cursor.c.Reset(root);

			// Last resort: recovery builds a SysStatWithTermination from the fragment, and if that
			// also fails Statement returns null.
			var recovered = this.TryRecover<SysStatWithTermination>(s, TSqlScriptParser.BatchRecovery, SysStatWithTermination.Factory);
			if (!FailOps.MλIsFail(recovered))
			{
				return recovered;
			}
			return null;
		}

	    public static class RecoveryErrorCodes
	    {
        	public const int _FORCED_RECOVERY = 71;
        	public const int _STATEMENT_RECOVERY = 72;
        	public const int _LAST_ERROR_CODE = 73;
	    }
	} // end Parser
} // end namespace
