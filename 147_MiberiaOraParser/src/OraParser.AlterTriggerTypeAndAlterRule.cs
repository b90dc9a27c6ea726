/*
 * Parses the Oracle forms of ALTER SYNONYM, ALTER TRIGGER and ALTER TYPE clauses into statement
 * and action nodes by trying grammar alternatives in a fixed order and returning the first one
 * that succeeds. Each alternative gets a cursor allocated from the input fragment and records its
 * root index, and a failed alternative resets the cursor to that index before the next one is
 * tried. TryAlterRule wraps a sub-rule in a save point that is committed on success or rolled back
 * on failure. NextAlterTokenMatches consumes a single keyword or punctuation token and reports
 * whether it matched.
 */
namespace Miberia.Ora.Parser
{
	using System;
	using System.Collections.Generic;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers.Coco;
	using Zenletia.Common.Tools.Parser;
	using S = Zenletia.Common.Tools.Parser.BaseParser;
	using Token = Zenletia.Parsers.Coco.Token;
	using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
	using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
	using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Miberia.Ora.Sql.Ast;

	public partial class OraParser
	{
		/// <summary>
		/// Tries a compile option, then an editionable option, and returns null when neither
		/// matches.
		/// </summary>
		protected virtual ISqlAlterStatementAction AlterSynonymAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			ISqlAlterStatementAction action;

			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterCompileOption(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterEditionableOption(in f), out action))
				return action;

			return null;
		}
		/// <summary>
		/// Succeeds only if TRIGGER, a name and a trigger action follow in that order. The ALTER
		/// token comes from the caller and is passed through to the node.
		/// </summary>
		protected virtual OraAlterTrigger AlterTrigger(Zenletia.Parsers.Coco.Token alter, in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rootIndex = 0;

			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (NextAlterTokenMatches(ref c, t => t.MλMatch<RObjectType>(AnsiTokens._TRIGGER, this, default(RObjectType)), out Token trigger) &&
				    TryAlterRule<SqlName>(ref c, (p, f) => p.Name(ref f), out SqlName name) &&
				    TryAlterRule<ISqlAlterStatementAction>(ref c, (p, f) => p.AlterTriggerAction(in f), out ISqlAlterStatementAction action))
				{
					c.c.SyncParent();
					return CreateAlterTrigger(alter, trigger, name, action);
				}
			}
			// Also runs when allocation fails, in which case rootIndex is still 0.
			c.c.Reset(rootIndex);

			return null;
		}
		/// <summary>
		/// Accepts a compile, enable/disable or rename option. The first alternative that parses
		/// wins, so the order decides which rule gets the input first.
		/// </summary>
		protected virtual ISqlAlterStatementAction AlterTriggerAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			ISqlAlterStatementAction action;

			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterCompileOption(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterEnableDisableOption(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterRenameWithoutColumnOption(in f), out action))
				return action;

			return null;
		}
		/// <summary>
		/// Tries the Oracle-specific type actions in order and hands the fragment to the base rule
		/// only when all nine fail.
		/// </summary>
		protected override ISqlAlterStatementAction AlterTypeAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			ISqlAlterStatementAction action;

			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterCompileOption(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterInstantiableOption(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterEditionableOption(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterTypeAddAttribute(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterTypeDropAttribute(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterTypeModifyAttribute(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterTypeModifyElementType(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterTypeAddMethod(in f), out action))
				return action;
			if (TryAlterAlternative<ISqlAlterStatementAction>(in s, ref c, ref rootIndex, (p, f) => p.AlterTypeDropMethod(in f), out action))
				return action;

			return base.AlterTypeAction(in s);
		}
		// ADD ATTRIBUTE '(' col_def (',' col_def)* ')' [dependent_handling]
		// ADD ATTRIBUTE col_def bare_attribute_tail
		protected virtual ISqlAlterStatementAction AlterTypeAddAttribute(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token add = null;        // ADD
			Token attribute = null;  // ATTRIBUTE
			Token lpar = null;       // (
			IList<SqlColumnDefinition> definitions = null;
			IList<Token> commas = null;
			Token rpar = null;       // )
			// Starts false so that if the fragment cannot be allocated, the method does not take
			// the restore path below, which needs a save point after the closing parenthesis.
			bool restoreWithoutHandling = false;

			// Paren form first.
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				// Cleared again on each allocation, so a flag from a failed attempt cannot carry
				// into the restore path.
				restoreWithoutHandling = false;
				if (NextAlterTokenMatches(ref c, t => t.MλMatch<RObjectType>(AnsiTokens._ADD, this, default(RObjectType)), out add) &&
				    NextAlterTokenMatches(ref c, t => t.MλMatch<RObjectType>(AnsiTokens._ATTRIBUTE, this, default(RObjectType)), out attribute) &&
				    NextAlterTokenMatches(ref c, t => t.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)), out lpar))
				{
					// Save point before the list, so a failed list parse rolls the cursor back to
					// just after '('.
					c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					// Requires at least one column definition, with commas between them.
					// ColumnDefinition gets true here and false in the bare form below.
					if (NullableFailOps.MλIsFail<bool>(base.Seq<SqlColumnDefinition, OraParser>(this, ref fragment,
					        new BaseParser.SequenceElementParser<SqlColumnDefinition, OraParser>((p, element) => p.ColumnDefinition(ref element, true)),
					        AnsiTokens._COMMA, ref definitions, ref commas, false, 1, int.MaxValue)))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();	c.c.Commit();
						if (NextAlterTokenMatches(ref c, t => t.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)), out rpar))
						{
							// This save point marks the position after ')', so the restore below
							// can return here if the dependent-handling clause is absent or fails.
							c.c.Save();
							restoreWithoutHandling = true;
							// TryAlterRule rolls back on failure, but the paren form is already
							// complete at this point, so the flag lets the method still succeed
							// without handling.
							if (TryAlterRule<OraAlterTypeDependentHandling>(ref c, (p, f) => p.AlterTypeDependentHandling(in f), out OraAlterTypeDependentHandling handling))
							{
								c.c.SyncParent();
								return CreateAlterTypeAddAttribute(add, attribute, lpar, definitions, commas, rpar, handling);
							}
						}
					}
				}
			}
			// For example, "ADD ATTRIBUTE (a NUMBER)" with nothing after ')' ends here and builds
			// the node with null handling.
			if (restoreWithoutHandling)
			{
				c.c.Restore();
				c.c.SyncParent();
				return CreateAlterTypeAddAttribute(add, attribute, lpar, definitions, commas, rpar, null);
			}
			// Reached when ADD, ATTRIBUTE or '(' is missing, when the column list fails, or when
			// ')' is missing. The cursor is reset so the bare form starts again from the root.
			c.c.Reset(rootIndex);

			// Bare form: ADD ATTRIBUTE col_def bare_attribute_tail.
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				// Unlike the paren form, the bare form needs its tail rule to succeed, and there
				// is no fallback without it.
				if (NextAlterTokenMatches(ref c, t => t.MλMatch<RObjectType>(AnsiTokens._ADD, this, default(RObjectType)), out Token bareAdd) &&
				    NextAlterTokenMatches(ref c, t => t.MλMatch<RObjectType>(AnsiTokens._ATTRIBUTE, this, default(RObjectType)), out Token bareAttribute) &&
				    TryAlterRule<SqlColumnDefinition>(ref c, (p, f) => p.ColumnDefinition(ref f, false), out SqlColumnDefinition column) &&
				    TryAlterRule<OraAlterTypeDependentHandling>(ref c, (p, f) => p.AlterTypeBareAttributeTail(in f), out OraAlterTypeDependentHandling tail))
				{
					c.c.SyncParent();
					return CreateAlterTypeAddAttributeBare(bareAdd, bareAttribute, column, tail);
				}
			}
			c.c.Reset(rootIndex);

			return null;
		}

		/// <summary>
		/// Allocates a fresh cursor from s on every call, so each alternative starts from the same
		/// input position. rootIndex is passed by ref because the caller shares one variable across
		/// all its alternatives.
		/// </summary>
		private bool TryAlterAlternative<T>(in Fragment<Token> s, ref CursorForFragment<Token> c, ref int rootIndex,
		                                    Func<OraParser, Fragment<Token>, T> rule, out T result) where T : class
		{
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (TryAlterRule(ref c, rule, out result))
				{
					// Carries the position the rule consumed up to the parent, so the caller
					// continues after the matched text.
					c.c.SyncParent();
					return true;
				}
			}
			// Also runs when allocation fails, so the cursor is reset in every failure case.
			c.c.Reset(rootIndex);
			result = null;
			return false;
		}

		/// <summary>
		/// The rule receives a fragment created at the cursor's current position. Its result is
		/// tested with MλIsFail rather than a null check.
		/// </summary>
		private bool TryAlterRule<T>(ref CursorForFragment<Token> c, Func<OraParser, Fragment<Token>, T> rule, out T result) where T : class
		{
			c.c.Save();
			result = rule(this, c.c.CreateFragment());
			if (FailOps.MλIsFail<T>(result))
			{
				// Rolls back to the save point, so the cursor is as it was before the rule ran.
				c.c.Rollback();
				return false;
			}
			// Sync moves this cursor to where the sub-rule stopped, and Commit then discards the
			// save point.
			c.c.Sync();	c.c.Commit();
			return true;
		}

		private bool NextAlterTokenMatches(ref CursorForFragment<Token> c, Func<Token, bool> matches, out Token token)
		{
			token = null;
			// At end of input the method returns false without reporting a failed token.
			if (!c.c.MoveNext())
				return false;

			Token value = c.c.Value;
			// A null token or a token the predicate rejects is reported through MλFailed, and
			// token stays null.
			if (value is null || !matches(value))
			{
				this.MλFailed(value);
				return false;
			}
			this.MλMatched(value);
			token = value;
			return true;
		}
	}
}
