/*
 * Overrides the DB2 rules for column alteration actions and for the elements of a DROP clause in
 * ALTER TABLE, each building its AST node through a Create… factory or returning null. The two
 * dispatch methods try their sub-rules in a fixed order against the same starting point and return
 * the first result that is not a fail, falling back to the base parser's rule when none succeeds.
 * The keyword rules step the cursor one token at a time, report each token through MλMatched or
 * MλFailed, and reset to the anchor on any mismatch. DropColumnDefinition backtracks over its two
 * optional prefixes with nested loops, and DropTableConstraintDefinition treats its trailing drop
 * behavior as optional.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser
	{
		/// <summary>
		/// Tries nine alternatives in order, each on a fresh fragment from the cursor, and returns
		/// the first that is not a fail. Order decides ties: when input fits both an earlier rule
		/// such as ColumnAlterationSetInline and a later one such as ColumnAlterationSetExpression,
		/// the earlier rule's node is returned. When MλAlloc fails, Reset gets the previous
		/// alternative's anchor, or 0 before any alternative has run.
		/// </summary>
		protected override SqlAlterColumnAction AlterColumnAction(in Fragment<Token> s)
		{
			var match = default(CursorForFragment<Token>);
			int anchor = 0;

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				// On success the cursor runs Sync, Commit and SyncParent in that order before the
				// node is returned. On failure it runs Rollback here and Reset to the anchor
				// below, so the next alternative starts from the same root index.
				var setInline = this.ColumnAlterationSetInline(match.c.CreateFragment());
				if (!FailOps.MλIsFail(setInline))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return setInline;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var setHidden = this.ColumnAlterationSetHidden(match.c.CreateFragment());
				if (!FailOps.MλIsFail(setHidden))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return setHidden;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var setGeneratedClause = this.ColumnAlterationSetGeneratedClause(match.c.CreateFragment());
				if (!FailOps.MλIsFail(setGeneratedClause))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return setGeneratedClause;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var setExpression = this.ColumnAlterationSetExpression(match.c.CreateFragment());
				if (!FailOps.MλIsFail(setExpression))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return setExpression;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var setDataType = this.ColumnAlterationSetDataType(match.c.CreateFragment());
				if (!FailOps.MλIsFail(setDataType))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return setDataType;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var secured = this.ColumnAlterationSecured(match.c.CreateFragment());
				if (!FailOps.MλIsFail(secured))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return secured;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropGenerated = this.ColumnAlterationDropGenerated(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropGenerated))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropGenerated;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropColumnSecurity = this.ColumnAlterationDropColumnSecurity(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropColumnSecurity))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropColumnSecurity;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var compress = this.ColumnAlterationCompress(match.c.CreateFragment());
				if (!FailOps.MλIsFail(compress))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return compress;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			// Reached only after all nine alternatives have failed.
			return base.AlterColumnAction(s);
		}

		/// <summary>
		/// Parses an optional COLUMN keyword, an optional IF NOT EXISTS, a required Name and an
		/// optional drop behavior. For "COLUMN c1 CASCADE", COLUMN matches, IfNotExists fails and
		/// is skipped, Name takes c1 and DropBehavior takes CASCADE. For plain "c1", the COLUMN
		/// test fails, the cursor is restored, and Name takes c1 with firstToken left null.
		/// </summary>
		protected override SqlDropColumnDefinition DropColumnDefinition(in Fragment<Token> s)
		{
			var match = default(CursorForFragment<Token>);
			Token firstToken = null;
			SqlIfNotExists ifNotExists = null;
			SqlName name = null;
			SqlDropBehavior dropBehavior = null;

			if (s.MλAlloc(ref match))
			{
				int anchor = match.c.RootIndex;
				bool columnSkipped = false;
				match.c.Save();
				// When no token is left, COLUMN is marked skipped without a Restore, and Name is
				// still tried.
				if (!match.c.MoveNext())
					columnSkipped = true;
				else if (match.c.Value != null && match.c.Value.MλMatch<RObjectType>(Tokens._COLUMN, this, default(RObjectType)))
				{
					this.MλMatched(match.c.Value);
					firstToken = match.c.Value;
				}
				else
				{
					this.MλFailed(match.c.Value);
					match.c.Restore();
					columnSkipped = true;
					firstToken = null;
				}

				// The outer loop runs once with COLUMN consumed and once without it, and the inner
				// loop does the same for IF NOT EXISTS. Name is therefore tried at most four times
				// before the rule gives up.
				while (true)
				{
					match.c.Save();
					bool ifNotExistsSkipped = false;
					match.c.Save();
					var ifNotExistsResult = this.IfNotExists(match.c.CreateFragment());
					if (FailOps.MλIsFail(ifNotExistsResult))
					{
						match.c.Rollback();
						ifNotExistsSkipped = true;
						match.c.Restore();
						ifNotExists = null;
					}
					else
					{
						match.c.Sync();
						match.c.Commit();
						ifNotExists = ifNotExistsResult;
					}

					// Name is required. The first Name success ends both loops and returns.
					while (true)
					{
						match.c.Save();
						var nameResult = this.Name(match.c.CreateFragment());
						if (!FailOps.MλIsFail(nameResult))
						{
							match.c.Sync();
							match.c.Commit();
							name = nameResult;

							// Two Saves wrap the optional DropBehavior. On failure they are undone
							// by Rollback then Restore, leaving dropBehavior null. On success they
							// are closed by Sync then Commit. In both cases the definition still
							// succeeds.
							match.c.Save();
							match.c.Save();
							var dropBehaviorResult = this.DropBehavior(match.c.CreateFragment());
							if (FailOps.MλIsFail(dropBehaviorResult))
							{
								match.c.Rollback();
								match.c.Restore();
								dropBehavior = null;
							}
							else
							{
								match.c.Sync();
								match.c.Commit();
								dropBehavior = dropBehaviorResult;
							}

							match.c.SyncParent();
							return CreateDropColumnDefinition(firstToken, ifNotExists, name, dropBehavior);
						}

						// If Name failed after IF NOT EXISTS was consumed, the cursor restores to
						// before it and Name is retried without the prefix. If IF NOT EXISTS was
						// already skipped, control breaks to the outer loop instead.
						match.c.Rollback();
						if (ifNotExistsSkipped)
							break;
						ifNotExistsSkipped = true;
						match.c.Restore();
						ifNotExists = null;
					}

					// If COLUMN was consumed, the cursor restores to before it and the inner
					// attempts rerun from the start. This lets Name be tried on the token that was
					// taken as COLUMN. Once COLUMN is already skipped, no combination is left.
					match.c.Rollback();
					if (columnSkipped)
						break;
					match.c.Restore();
					columnSkipped = true;
					firstToken = null;
				}

				// Every combination failed, so the cursor returns to the anchor and the rule
				// reports no match with null.
				match.c.Rollback();
				match.c.Reset(anchor);
				return null;
			}

			// Reached only when MλAlloc fails. firstToken, ifNotExists, name and dropBehavior are
			// all still null here, so the factory receives only nulls.
			match.c.Restore();
			match.c.SyncParent();
			return CreateDropColumnDefinition(firstToken, ifNotExists, name, dropBehavior);
		}

		/// <summary>
		/// Parses CONSTRAINT and a Name, both required, then an optional drop behavior. A missing
		/// CONSTRAINT, a missing token or a failed Name resets to the anchor and returns null.
		/// </summary>
		protected override SqlDropTableConstraintDefinition DropTableConstraintDefinition(in Fragment<Token> s)
		{
			var match = default(CursorForFragment<Token>);
			Token firstToken = null;
			SqlName name = null;
			SqlDropBehavior dropBehavior = null;

			if (s.MλAlloc(ref match))
			{
				int anchor = match.c.RootIndex;
				if (!match.c.MoveNext())
				{
					match.c.Reset(anchor);
					return null;
				}
				if (!(match.c.Value != null && match.c.Value.MλMatch<RObjectType>(Tokens._CONSTRAINT, this, default(RObjectType))))
				{
					this.MλFailed(match.c.Value);
					match.c.Reset(anchor);
					return null;
				}
				this.MλMatched(match.c.Value);
				firstToken = match.c.Value;

				match.c.Save();
				var nameResult = this.Name(match.c.CreateFragment());
				if (FailOps.MλIsFail(nameResult))
				{
					match.c.Rollback();
					match.c.Reset(anchor);
					return null;
				}
				match.c.Sync();
				match.c.Commit();
				name = nameResult;

				match.c.Save();
				match.c.Save();
				var dropBehaviorResult = this.DropBehavior(match.c.CreateFragment());
				// A failed drop behavior is not an error. After this Rollback, control leaves the
				// if block and reaches the shared exit below with firstToken and name already set.
				if (FailOps.MλIsFail(dropBehaviorResult))
					match.c.Rollback();
				else
				{
					match.c.Sync();
					match.c.Commit();
					dropBehavior = dropBehaviorResult;
					match.c.SyncParent();
					return CreateDropTableConstraintDefinition(firstToken, name, dropBehavior);
				}
			}

			// This exit is reached in two cases. After a failed drop behavior, it builds
			// "CONSTRAINT c1" with a null drop behavior. When MλAlloc fails, every argument is
			// null.
			match.c.Restore();
			dropBehavior = null;
			match.c.SyncParent();
			return CreateDropTableConstraintDefinition(firstToken, name, dropBehavior);
		}

		/// <summary>
		/// Tries nine drop-element rules in order, from PERIOD through FOREIGN KEY, and returns the
		/// first result that is not a fail, using the same Save, Commit and Rollback sequence as
		/// AlterColumnAction. The earlier rule wins when two could match. The base rule runs only
		/// when all nine fail.
		/// </summary>
		protected override SqlDropTableElement DropTableElement(in Fragment<Token> s)
		{
			var match = default(CursorForFragment<Token>);
			int anchor = 0;

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropPeriod = this.AlterTableDropPeriod(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropPeriod))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropPeriod;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropQuery = this.AlterTableDropQuery(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropQuery))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropQuery;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropDistribution = this.AlterTableDropDistribution(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropDistribution))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropDistribution;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropRestrict = this.AlterTableDropRestrict(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropRestrict))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropRestrict;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropPrimaryKey = this.AlterTableDropPrimaryKey(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropPrimaryKey))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropPrimaryKey;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropConstraintName = this.AlterTableDropConstraintName(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropConstraintName))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropConstraintName;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropSecurityPolicy = this.AlterTableDropSecurityPolicy(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropSecurityPolicy))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropSecurityPolicy;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropVersioning = this.AlterTableDropVersioning(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropVersioning))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropVersioning;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				match.c.Save();
				var dropForeignKey = this.AlterTableDropForeignKey(match.c.CreateFragment());
				if (!FailOps.MλIsFail(dropForeignKey))
				{
					match.c.Sync();
					match.c.Commit();
					match.c.SyncParent();
					return dropForeignKey;
				}
				match.c.Rollback();
			}
			match.c.Reset(anchor);

			return base.DropTableElement(s);
		}

		/// <summary>
		/// Matches the single keyword VERSIONING. Any other token, or running out of tokens, resets
		/// to the anchor and returns null. MλFailed is called only when a token was present but did
		/// not match.
		/// </summary>
		protected virtual SqlDropTableElement AlterTableDropVersioning(in Fragment<Token> s)
		{
			var match = default(CursorForFragment<Token>);
			int anchor = 0;
			Token p1 = null;

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				if (match.c.MoveNext())
				{
					if (match.c.Value != null && match.c.Value.MλMatch<RObjectType>(Tokens._VERSIONING, this, default(RObjectType)))
					{
						this.MλMatched(match.c.Value);
						p1 = match.c.Value;
						match.c.SyncParent();
						return this.CreateAlterTableDropVersioning(p1);
					}
					this.MλFailed(match.c.Value);
				}
			}

			match.c.Reset(anchor);
			return null;
		}

		/// <summary>
		/// Requires PRIMARY followed by KEY. If PRIMARY is the last token, the second MoveNext
		/// fails and the rule resets and returns null without calling MλFailed. A token other than
		/// KEY is reported through MλFailed before the reset.
		/// </summary>
		protected virtual SqlDropTableElement AlterTableDropPrimaryKey(in Fragment<Token> s)
		{
			var match = default(CursorForFragment<Token>);
			int anchor = 0;
			Token p1 = null;
			Token p2 = null;

			if (s.MλAlloc(ref match))
			{
				anchor = match.c.RootIndex;
				if (match.c.MoveNext())
				{
					if (match.c.Value != null && match.c.Value.MλMatch<RObjectType>(Tokens._PRIMARY, this, default(RObjectType)))
					{
						this.MλMatched(match.c.Value);
						p1 = match.c.Value;
						if (match.c.MoveNext())
						{
							if (match.c.Value != null && match.c.Value.MλMatch<RObjectType>(Tokens._KEY, this, default(RObjectType)))
							{
								this.MλMatched(match.c.Value);
								p2 = match.c.Value;
								match.c.SyncParent();
								return this.CreateAlterTableDropPrimaryKey(p1, p2);
							}
							this.MλFailed(match.c.Value);
						}
					}
					else
						this.MλFailed(match.c.Value);
				}
			}

			match.c.Reset(anchor);
			return null;
		}
	}
}
