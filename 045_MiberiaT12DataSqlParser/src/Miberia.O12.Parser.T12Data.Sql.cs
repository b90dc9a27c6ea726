/*
 * Parsing rules that turn a token fragment into syntax nodes for profile values, export-width
 * settings and a MODIFY USER statement with its option lists. Each rule gets a cursor over the
 * incoming fragment from MλAlloc and tries its alternatives in a fixed order; the first one that
 * matches is built through a Create* factory and returned. A rule that fails resets the cursor to
 * its starting position and returns null, which the calling rules here test with MλIsFail.
 * Sub-rules run on a child fragment created after Save: the parent calls Rollback if the child
 * fails, or Sync and Commit to take over the child's progress. ModifyUser is the entry point for
 * the rest, taking a leading token the caller already matched and then calling the two option-list
 * rules, which call the single-option rules through base.Seq.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;

using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;

using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser {
	public partial class TdParser : SqlParser {
		/// <summary>
		/// Tries a name first and builds an identifier profile value; only if that fails does it
		/// look for the NULL keyword. If Name also accepts the NULL token, the identifier
		/// alternative wins for that input.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdProfileValue ProfileValue(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)	// ProfileValue
		{
			// _position_ keeps the cursor's root index, so each failed alternative can Reset to
			// the same starting token before the next one is tried.
			CursorForFragment<Zenletia.Parsers.Coco.Token> _fragment_ = default; int _position_ = default;
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				// The mark saved here is what Rollback returns to if Name fails on the child
				// fragment.
				_fragment_.Save();
				var p = this;
				var _fragment1_ = _fragment_.CreateFragment();
				var name = p.Name(ref _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
				{
					_fragment_.Rollback();
				}
				else
				{
					// Sync and Commit adopt the tokens the child fragment consumed before the node
					// is built.
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var name_ = name;
						{
							_fragment_.SyncParent();
							return CreateProfileIdent(name_);
						}

					}

				}

			}
			// Reached when the name alternative failed or allocation failed; the reset lets the
			// NULL check read the same first token.
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				if (_fragment_.MoveNext())
				{
					// A null token value counts as a mismatch, just like a wrong token, and is
					// reported through MλFailed; the rule then falls through to return null.
					if (_fragment_.Value == null || !_fragment_.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType)))
						MλFailed(_fragment_.Value);
					else
					{
						MλMatched(_fragment_.Value);
						var _NULL = _fragment_.Value;
						{
							_fragment_.SyncParent();
							// The matched NULL token itself is passed to the factory and becomes
							// part of the node.
							return CreateProfileNull(_NULL);
						}

					}

				}

			}
			// Neither alternative matched, so the cursor goes back to where the rule began and the
			// caller sees no tokens consumed.
			_fragment_.Reset(_position_);
			return null;
		}

		/// <summary>
		/// Matches EXPORTWIDTH, then an equals sign, then a value; every part is required. For
		/// example, with EXPORTWIDTH = DEFAULT the node gets the keyword token, the equals token
		/// and the default node built by ExportWidthValue. A missing equals sign or an unparseable
		/// value makes the whole rule return null.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdExportWidth ExportWidth(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)	// ExportWidth
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> _fragment_ = default; int _position_ = default;
			Zenletia.Parsers.Coco.Token _EXPORTWIDTH = default;
			Zenletia.Parsers.Coco.Token _EQ = default;
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				if (_fragment_.MoveNext())
				{
					if (_fragment_.Value == null || !_fragment_.Value.MλMatch(Miberia.T12Data.Sql.Parser.Tokens._EXPORTWIDTH, this, default(RObjectType)))
						MλFailed(_fragment_.Value);
					else
					{
						MλMatched(_fragment_.Value);
						_EXPORTWIDTH = _fragment_.Value;
						if (_fragment_.MoveNext())
						{
							// The equals sign is matched against the AnsiSql token set, while the
							// keyword comes from the T12Data token set.
							if (_fragment_.Value == null || !_fragment_.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
								MλFailed(_fragment_.Value);
							else
							{
								MλMatched(_fragment_.Value);
								_EQ = _fragment_.Value;
								// Saved after both tokens, so a failing value rolls back only to
								// this point; the Reset at the end of the rule still takes the
								// cursor back to the rule's start.
								_fragment_.Save();
								var _fragment1_ = _fragment_.CreateFragment();
								var exportWidthValue_1_ = ExportWidthValue(in _fragment1_);
								if (AnyTypeButStructMatch.MatcherOps.MλIsFail(exportWidthValue_1_))
								{
									_fragment_.Rollback();
								}
								else
								{
									_fragment_.Sync();
									{
										_fragment_.Commit();
										var exportWidthValue_ = exportWidthValue_1_;
										{
											_fragment_.SyncParent();
											// Both captured tokens are passed along with the
											// value, so the node keeps the exact tokens it was
											// parsed from.
											return CreateExportWidth(_EXPORTWIDTH, _EQ, exportWidthValue_);
										}

									}

								}

							}

						}

					}

				}

			}
			_fragment_.Reset(_position_);
			return null;
		}

		/// <summary>
		/// Accepts either the DEFAULT keyword or a name, in that order, and produces a default or a
		/// string width node. DEFAULT is checked first as a single token, so it takes precedence
		/// over any name reading of the same token.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdExportWidthValue ExportWidthValue(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)	// ExportWidthValue
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> _fragment_ = default; int _position_ = default;
			Zenletia.Parsers.Coco.Token _DEFAULT = default;
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				if (_fragment_.MoveNext())
				{
					if (_fragment_.Value == null || !_fragment_.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
						MλFailed(_fragment_.Value);
					else
					{
						MλMatched(_fragment_.Value);
						_DEFAULT = _fragment_.Value;
						{
							_fragment_.SyncParent();
							return CreateExportWidthDefault(_DEFAULT);
						}

					}

				}

			}
			// The reset puts the cursor back on the first token for the Name alternative, whether
			// or not the DEFAULT check read a token.
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var p = this;
				var _fragment1_ = _fragment_.CreateFragment();
				var name = p.Name(ref _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var name_ = name;
						{
							_fragment_.SyncParent();
							return CreateExportWidthString(name_);
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			return null;
		}

		/// <summary>
		/// Parses what follows a leading token the caller has already matched and passes in as
		/// modify. The shape is USER, a name and AS, then an optional first option list, an
		/// optional comma and an optional last option list. Only the USER name AS head is required.
		/// Any optional part that is missing reaches CreateModifyUser as its default value. The
		/// method is virtual, so a derived parser can replace it.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlDataDefinitionLanguage ModifyUser(Zenletia.Parsers.Coco.Token modify, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)	// ModifyUser
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> _fragment_ = default; int _position_ = default;
			Zenletia.Parsers.Coco.Token _USER = default;
			Miberia.AnsiSql.AST.SqlName name = default;
			Zenletia.Parsers.Coco.Token _AS = default;
			Miberia.T12Data.Sql.Ast.TdModifyUserFirstOptions tdModifyUserFirstOptions1 = default;
			Zenletia.Parsers.Coco.Token comma1 = default;
			Miberia.T12Data.Sql.Ast.TdModifyUserLastOptions tdModifyUserLastOptions2 = default;
			// If the input fragment cannot be allocated, the rule does not match and null is
			// returned to the caller.
			if (!s.MλAlloc(ref _fragment_))
			{
				_fragment_.Reset(_position_);
				return null;
			}
			_position_ = _fragment_.RootIndex;
			// headMatched becomes true only once USER, the name and AS have all matched in
			// sequence; any earlier mismatch leaves it false.
			var headMatched = false;
			if (_fragment_.MoveNext())
			{
				if (_fragment_.Value == null || !_fragment_.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USER, this, default(RObjectType)))
					MλFailed(_fragment_.Value);
				else
				{
					MλMatched(_fragment_.Value);
					_USER = _fragment_.Value;
					// The name is parsed on a child fragment; if it fails, Rollback runs and
					// headMatched stays false, so the whole rule fails.
					_fragment_.Save();
					var _fragment1_ = _fragment_.CreateFragment();
					var name_1_ = Name(ref _fragment1_);
					if (AnyTypeButStructMatch.MatcherOps.MλIsFail(name_1_))
					{
						_fragment_.Rollback();
					}
					else
					{
						_fragment_.Sync();
						_fragment_.Commit();
						name = name_1_;
						if (_fragment_.MoveNext())
						{
							if (_fragment_.Value == null || !_fragment_.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))
								MλFailed(_fragment_.Value);
							else
							{
								MλMatched(_fragment_.Value);
								_AS = _fragment_.Value;
								headMatched = true;
							}

						}

					}

				}

			}
			// Without the full head no node is built: the cursor returns to the rule's start and
			// null is returned.
			if (!headMatched)
			{
				_fragment_.Reset(_position_);
				return null;
			}

			// Two marks are saved before the first option list. On failure both Rollback and
			// Restore are applied, tdModifyUserFirstOptions1 stays null, and parsing continues
			// with the comma check instead of failing.
			_fragment_.Save();
			_fragment_.Save();
			var _firstFragment_ = _fragment_.CreateFragment();
			var firstOptions = ModifyUserFirstOptions(in _firstFragment_);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail(firstOptions))
			{
				_fragment_.Rollback();
				_fragment_.Restore();
			}
			else
			{
				_fragment_.Sync();
				_fragment_.Commit();
				tdModifyUserFirstOptions1 = firstOptions;
			}

			// The comma is optional. A non-comma token is reported with MλFailed, and Restore
			// returns to the mark saved just before, so the last option list can start at that
			// token.
			_fragment_.Save();
			if (_fragment_.MoveNext())
			{
				if (_fragment_.Value == null || !_fragment_.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))
				{
					MλFailed(_fragment_.Value);
					_fragment_.Restore();
				}
				else
				{
					MλMatched(_fragment_.Value);
					comma1 = _fragment_.Value;
				}

			}

			// The last option list is handled the same way as the first. None of the three
			// optional parts can make the rule fail, so the statement is built once the head has
			// matched.
			_fragment_.Save();
			_fragment_.Save();
			var _lastFragment_ = _fragment_.CreateFragment();
			var lastOptions = ModifyUserLastOptions(in _lastFragment_);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail(lastOptions))
			{
				_fragment_.Rollback();
				_fragment_.Restore();
			}
			else
			{
				_fragment_.Sync();
				_fragment_.Commit();
				tdModifyUserLastOptions2 = lastOptions;
			}

			// SyncParent is called just before every successful return in these rules.
			_fragment_.SyncParent();
			// Every captured piece goes to the factory, including the caller's modify token; parts
			// that were never matched are passed as null.
			return CreateModifyUser(modify, _USER, name, _AS, tdModifyUserFirstOptions1, comma1, tdModifyUserLastOptions2);
		}

		/// <summary>
		/// Collects ModifyUserFirstOption items separated by COMMA tokens through base.Seq. Seq
		/// hands back the parsed options and the separator tokens through the two ref lists, and
		/// both lists are given to CreateModifyUserFirstOptions. If Seq reports failure, nothing is
		/// consumed and null is returned.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdModifyUserFirstOptions ModifyUserFirstOptions(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)	// ModifyUserFirstOptions
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> _fragment_ = default; int _position_ = default;
			IList<TdOption> _element = null;
			IList<Token> _separator = null;
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				// The lambda lets Seq call back into this parser instance to parse each element on
				// its own sub-fragment s2.
				if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<TdOption, TdParser>(this, ref _fragment1_, new BaseParser.SequenceElementParser<TdOption, TdParser>((p, s2) => p.ModifyUserFirstOption(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref _element, ref _separator, false, 0, int.MaxValue)))
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var _element_ = _element;
						var _separator_ = _separator;
						{
							_fragment_.SyncParent();
							return CreateModifyUserFirstOptions(_element_, _separator_);
						}

					}

				}
				// Reached only when Seq fails; Rollback discards what the child consumed before
				// the final reset.
				_fragment_.Rollback();
			}
			_fragment_.Reset(_position_);
			return null;
		}

		/// <summary>
		/// Ordered choice over twelve option rules: Permanent, CreateUserPassword, Startup,
		/// DatabaseTemporary, Spool, DefaultDatabase, Collation, Account, DefaultMap,
		/// FallbackOption, Journal and AfterJournal. The first rule that matches wins, and its node
		/// is returned unchanged as a TdOption. Moving an alternative earlier can therefore change
		/// which node a given input produces.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdOption ModifyUserFirstOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)	// ModifyUserFirstOption
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> _fragment_ = default; int _position_ = default;
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdPermanent1 = Permanent(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdPermanent1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdPermanent1_ = tdPermanent1;
						{
							_fragment_.SyncParent();
							return tdPermanent1_;
						}

					}

				}

			}
			// Each alternative starts with a Reset to the root index, so a partly matched earlier
			// rule leaves no tokens consumed for the next one.
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdPassword1 = CreateUserPassword(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdPassword1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdPassword1_ = tdPassword1;
						{
							_fragment_.SyncParent();
							return tdPassword1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdStartup1 = Startup(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdStartup1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdStartup1_ = tdStartup1;
						{
							_fragment_.SyncParent();
							return tdStartup1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdDatabaseTemporary1 = DatabaseTemporary(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdDatabaseTemporary1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdDatabaseTemporary1_ = tdDatabaseTemporary1;
						{
							_fragment_.SyncParent();
							return tdDatabaseTemporary1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdSpool1 = Spool(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdSpool1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdSpool1_ = tdSpool1;
						{
							_fragment_.SyncParent();
							return tdSpool1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdDefaultDatabase1 = DefaultDatabase(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdDefaultDatabase1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdDefaultDatabase1_ = tdDefaultDatabase1;
						{
							_fragment_.SyncParent();
							return tdDefaultDatabase1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdCollation1 = Collation(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdCollation1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdCollation1_ = tdCollation1;
						{
							_fragment_.SyncParent();
							return tdCollation1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdAccount1 = Account(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdAccount1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdAccount1_ = tdAccount1;
						{
							_fragment_.SyncParent();
							return tdAccount1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdDefaultMap1 = DefaultMap(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdDefaultMap1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdDefaultMap1_ = tdDefaultMap1;
						{
							_fragment_.SyncParent();
							return tdDefaultMap1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdFallbackOption1 = FallbackOption(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdFallbackOption1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdFallbackOption1_ = tdFallbackOption1;
						{
							_fragment_.SyncParent();
							return tdFallbackOption1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdJournal1 = Journal(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdJournal1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdJournal1_ = tdJournal1;
						{
							_fragment_.SyncParent();
							return tdJournal1_;
						}

					}

				}

			}
			_fragment_.Reset(_position_);
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				var tdAfterJournal1 = AfterJournal(in _fragment1_);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail(tdAfterJournal1))
				{
					_fragment_.Rollback();
				}
				else
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var tdAfterJournal1_ = tdAfterJournal1;
						{
							_fragment_.SyncParent();
							return tdAfterJournal1_;
						}

					}

				}

			}
			// All twelve options failed; this null is what Seq receives from the element callback.
			_fragment_.Reset(_position_);
			return null;
		}

		/// <summary>
		/// Same shape as ModifyUserFirstOptions, but each element is parsed by ModifyUserLastOption
		/// and built with CreateModifyUserLastOptions. COMMA tokens are again collected as
		/// separators.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdModifyUserLastOptions ModifyUserLastOptions(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)	// ModifyUserLastOptions
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> _fragment_ = default; int _position_ = default;
			IList<TdOption> _element = null;
			IList<Token> _separator = null;
			if (s.MλAlloc(ref _fragment_))
			{
				_position_ = _fragment_.RootIndex;
				_fragment_.Save();
				var _fragment1_ = _fragment_.CreateFragment();
				if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<TdOption, TdParser>(this, ref _fragment1_, new BaseParser.SequenceElementParser<TdOption, TdParser>((p, s2) => p.ModifyUserLastOption(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref _element, ref _separator, false, 0, int.MaxValue)))
				{
					_fragment_.Sync();
					{
						_fragment_.Commit();
						var _element_ = _element;
						var _separator_ = _separator;
						{
							_fragment_.SyncParent();
							return CreateModifyUserLastOptions(_element_, _separator_);
						}

					}

				}
				// Seq failed, so the child's progress is rolled back, and the rule resets and
				// returns null.
				_fragment_.Rollback();
			}
			_fragment_.Reset(_position_);
			return null;
		}
	}
}
