/*
 * Recognizes the opening of a package statement: an optional OrReplace part, an optional
 * NONEDITIONABLE or EDITIONABLE token, the PACKAGE token, an optional BODY token, an optional
 * IfNotExists part, a required name and an optional sharing clause. It then builds the node with
 * CreateCreatePackageStart. Each optional part is tried first. If a later step fails, the cursor
 * is put back to that part's checkpoint and the rest is retried with the part left out, working
 * outward from the innermost choice. The out flags report whether PACKAGE and BODY were seen. On
 * total failure the cursor is reset to its starting root index and null is returned.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		protected virtual IOraCreatePackageStart CreatePackageStart(Token init, in Fragment<Token> s, out bool isPackage, out bool isPackageBody)
		{
			// isPackage is never cleared when a later step fails, so it can be true even when null
			// is returned; isPackageBody is cleared when BODY is skipped on a retry.
			isPackage = false;
			isPackageBody = false;

			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			bool orReplaceSkipped = false;
			bool editionableSkipped = false;
			bool editionableTried = false;
			bool bodySkipped = false;
			bool ifNotExistsSkipped = false;
			SqlOrReplace orReplace = null;
			Token editionable = null;
			Token package = null;
			Token body = null;
			SqlIfNotExists ifNotExists = null;
			SqlName name = null;
			OraPlSharingClause sharing = null;
			// These saved copies hold the values to put back when an optional part is dropped on a
			// retry.
			OraPlSharingClause savedSharing = sharing;
			SqlIfNotExists savedIfNotExists = ifNotExists;
			Token savedBody = body;
			Token savedEditionable = editionable;
			SqlOrReplace savedOrReplace = orReplace;
			Fragment<Token> fragment;

			// With no cursor available, the match fails and null is returned.
			if (!s.MλAlloc(ref c))
			{
				c.c.Restore();
				c.c.SyncParent();
				return null;
			}

			rootIndex = c.c.RootIndex;
			// The first Save marks where OrReplace starts so that a later Restore can return
			// there; the second is closed at once by Rollback or Commit.
			c.c.Save();
			orReplaceSkipped = false;
			savedOrReplace = orReplace;
			c.c.Save();
			fragment = c.c.CreateFragment();
			SqlOrReplace parsedOrReplace = this.OrReplace(ref fragment);
			bool tryEditionable;
			// When OrReplace fails, tryEditionable is false, so the first pass drops straight to
			// the skip branch at the end of the outer loop and retries with orReplace null.
			if (FailOps.MλIsFail(parsedOrReplace))
			{
				c.c.Rollback();
				tryEditionable = false;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				orReplace = parsedOrReplace;
				tryEditionable = true;
			}

			// This loop runs at most two passes, first with OrReplace and then without it.
			while (true)
			{
				if (tryEditionable)
				{
					c.c.Save();
					bool tryPackage;
					if (!c.c.MoveNext())
					{
						c.c.Restore();
						editionableSkipped = true;
						tryPackage = true;
					}
					else
					{
						editionableSkipped = false;
						savedEditionable = editionable;
						editionableTried = false;
						// NONEDITIONABLE is checked first; on a miss, tryPackage is false and
						// control reaches the EDITIONABLE check below against this same current
						// token.
						if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._NONEDITIONABLE, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							editionable = c.c.Value;
							tryPackage = true;
						}
						else
						{
							this.MλFailed(c.c.Value);
							tryPackage = false;
						}
					}

					while (true)
					{
						if (tryPackage)
						{
							if (c.c.MoveNext())
							{
								if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._PACKAGE, this, default(RObjectType)))
								{
									this.MλMatched(c.c.Value);
									package = c.c.Value;
									isPackage = true;

									c.c.Save();
									bool tryIfNotExists;
									// BODY is optional. For "PACKAGE pkg", the token read here is
									// pkg, so BODY fails and the loop below restores to before pkg
									// and continues with BODY skipped.
									if (!c.c.MoveNext())
									{
										bodySkipped = true;
										tryIfNotExists = true;
									}
									else
									{
										bodySkipped = false;
										savedBody = body;
										if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._BODY, this, default(RObjectType)))
										{
											this.MλMatched(c.c.Value);
											body = c.c.Value;
											isPackageBody = true;
											tryIfNotExists = true;
										}
										else
										{
											this.MλFailed(c.c.Value);
											tryIfNotExists = false;
										}
									}

									while (true)
									{
										if (tryIfNotExists)
										{
											c.c.Save();
											ifNotExistsSkipped = false;
											savedIfNotExists = ifNotExists;
											c.c.Save();
											fragment = c.c.CreateFragment();
											SqlIfNotExists parsedIfNotExists = this.IfNotExists(ref fragment);
											bool tryName;
											if (FailOps.MλIsFail(parsedIfNotExists))
											{
												c.c.Rollback();
												tryName = false;
											}
											else
											{
												c.c.Sync();
												c.c.Commit();
												ifNotExists = parsedIfNotExists;
												tryName = true;
											}

											while (true)
											{
												// Name is required. Its failure unwinds one level at
												// a time: without IfNotExists, then without BODY,
												// then without the editionable token, then without
												// OrReplace.
												if (tryName)
												{
													c.c.Save();
													fragment = c.c.CreateFragment();
													SqlName parsedName = this.Name(ref fragment);
													if (FailOps.MλIsFail(parsedName))
													{
														c.c.Rollback();
													}
													else
													{
														c.c.Sync();
														c.c.Commit();
														name = parsedName;

														// This is a lookahead only. Restore returns the
														// cursor whether or not WRAPPED matches, and a match
														// only clears isPackage, so "PACKAGE BODY pkg
														// WRAPPED" yields isPackage false and isPackageBody
														// true.
														c.c.Save();
														if (c.c.MoveNext())
														{
															if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._WRAPPED, this, default(RObjectType)))
															{
																this.MλMatched(c.c.Value);
																isPackage = false;
															}
															else
															{
																this.MλFailed(c.c.Value);
															}
															c.c.Restore();
														}

														c.c.Save();
														savedSharing = sharing;
														c.c.Save();
														fragment = c.c.CreateFragment();
														// The sharing clause is optional; its failure
														// restores the cursor and sharing, and the statement
														// still succeeds.
														OraPlSharingClause parsedSharing = this.PlSharingClause(in fragment);
														if (FailOps.MλIsFail(parsedSharing))
														{
															c.c.Rollback();
															c.c.Restore();
															sharing = savedSharing;
														}
														else
														{
															c.c.Sync();
															c.c.Commit();
															sharing = parsedSharing;
														}
														c.c.SyncParent();
														return CreateCreatePackageStart(init, orReplace, editionable, package, body, ifNotExists, name, sharing);
													}
												}
												if (!ifNotExistsSkipped)
												{
													ifNotExistsSkipped = true;
													c.c.Restore();
													ifNotExists = savedIfNotExists;
													tryName = true;
													continue;
												}
												c.c.Rollback();
												break;
											}
										}
										if (!bodySkipped)
										{
											c.c.Restore();
											bodySkipped = true;
											body = savedBody;
											isPackageBody = false;
											tryIfNotExists = true;
											continue;
										}
										c.c.Rollback();
										break;
									}
								}
								else
								{
									this.MλFailed(c.c.Value);
								}
							}
							// When the editionable token was already skipped, no choice is left at
							// this level.
							if (editionableSkipped)
							{
								c.c.Rollback();
								break;
							}
							c.c.Restore();
						}
						// EDITIONABLE is tried only once, against the token that failed
						// NONEDITIONABLE.
						if (!editionableTried)
						{
							editionableTried = true;
							if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._EDITIONABLE, this, default(RObjectType)))
							{
								this.MλMatched(c.c.Value);
								editionable = c.c.Value;
								tryPackage = true;
								continue;
							}
							this.MλFailed(c.c.Value);
						}
						if (!editionableSkipped)
						{
							editionableSkipped = true;
							c.c.Restore();
							editionable = savedEditionable;
							tryPackage = true;
							continue;
						}
						c.c.Rollback();
						break;
					}
				}
				if (!orReplaceSkipped)
				{
					orReplaceSkipped = true;
					c.c.Restore();
					orReplace = savedOrReplace;
					tryEditionable = true;
					continue;
				}
				// Every combination has failed, so the cursor goes back to where the method
				// started.
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}
		}
	}
}
