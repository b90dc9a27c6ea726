/*
 * Parses the part of an SQL predicate that follows an already parsed left operand, and reads one
 * additive-level operator token. Both methods work as an ordered choice. Each alternative takes a
 * cursor over the caller's token fragment, tries one sub-rule or token sequence, and on failure
 * rewinds the cursor so the next alternative starts at the same token. The first alternative that
 * succeeds commits its cursor, syncs the parent and returns. If none succeeds, the method returns
 * default.
 */
namespace Miberia.AnsiSql.Parser
{
	using System;
	using System.Collections.Immutable;
	using System.IO.IsolatedStorage;
	using Zenletia.Common.Tools.Parser;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.FailTest;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers;
	using Zenletia.Parsers.Coco;
	using Miberia.AnsiSql.AST;
	using SnowFlake.Common.Script.Ast;

	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		#region Methods

		

	#region PredicateRightValues


		/// <summary>
		/// Tries twenty-one right-hand forms in a fixed order, from comparison through IS
		/// TRUE/FALSE, and returns the first result that is not a fail. Every alternative except
		/// the deference one receives the same left operand l. Because the first success wins,
		/// moving an alternative earlier or later changes which parse is chosen when more than one
		/// form could match the same tokens.
		/// </summary>
		protected virtual SqlExpr PredicateRightValues(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<Token> z;
			z = default;
			Int32 i3;
			i3 = 0;
			SqlExpr l4;
			l4 = default;
			SqlExpr l5;
			l5 = default;
			// The first alternative shows the pattern the later ones repeat: allocate the cursor,
			// record its root index, save, run the sub-rule on a child fragment, then either roll
			// back or sync and commit.
			if (s.MλAlloc(ref z))
			{
				// i3 is the position that Reset returns to if this alternative fails. Save marks
				// the point that Rollback undoes.
				i3 = z.RootIndex; z.Save();
				SqlParser o6;
				SqlExpr l7;
				Fragment<Token> s8;
				o6 = this; l7 = l; s8 = z.CreateFragment();
				l4 = o6.ComparisonExpressions(l7, in s8);
				// MλIsFail decides success; a result that passes this check is taken as final
				// without trying the remaining alternatives.
				if ((MλIsFail(l4)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l5 = l4; goto L0; }
			}

			// Reached on failure, including when the cursor could not be allocated. Resetting to
			// i3 makes the next alternative see the same first token.
			z.Reset(i3);
			goto L1;
		// On success the child cursor's progress is pushed up to the parent fragment before
		// returning, so the caller continues after the consumed tokens.
		L0:
			z.SyncParent();
			return l5;
		L1:;
			Token l9;
			l9 = null;
			SqlExpr l10;
			l10 = default;
			SqlExpr l11;
			l11 = default;
			SqlExpr l12;
			l12 = default;
			// Deference form: a DEFERENCE token, then a unary expression, then an additive tail
			// that extends that unary expression.
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex;
				// With no token left, the whole alternative falls through to the reset below.
				if (z.MoveNext())
				{
					if (!((z.Value?.MλMatch(Tokens._DEFERENCE, this) ?? false)))
					{
						// A token of the wrong kind is reported through mFailed and nothing is
						// consumed, because the reset below rewinds the cursor.
						this.mFailed(z.Value);
					}
					else
					{
						this.mMatched(z.Value);
						l9 = z.Value;
						// The save point is placed after the matched DEFERENCE token, so a later
						// rollback keeps that token. The reset at the end still rewinds it when
						// the alternative fails.
						z.Save();
						SqlParser o13;
						SqlExpr l14;
						Fragment<Token> s15;
						o13 = this; s15 = z.CreateFragment();
						// UnaryExpression takes no left operand. It parses a fresh operand rather
						// than building on l.
						l14 = o13.UnaryExpression(in s15);
						if ((MλIsFail(l14)))
						{
							z.Rollback();
						}
						else
						{ z.Sync(); z.Commit(); l10 = l14; z.Save();
							SqlParser o16;
							SqlExpr l17;
							Fragment<Token> s18;
							o16 = this; l17 = l10; s18 = z.CreateFragment();
							// AddExpression gets the unary result as its left operand. On success
							// l10 is replaced by the extended expression, so l10 always holds the
							// most complete right side.
							l11 = o16.AddExpression(l17, in s18);
							if ((MλIsFail(l11)))
							{
								z.Rollback();
							}
							else
							{ z.Sync(); z.Commit(); l10 = l11; goto L2; } }
					}
				}
			}

			z.Reset(i3);
			goto L3;
		L2:
			z.SyncParent();
			// Builds the node from the original left operand, the DEFERENCE token and the parsed
			// right side. This is the only alternative whose result is not returned as the
			// sub-rule gave it.
			return CreateDeferenceExpr(l, l9, l10);
		L3:;
			SqlBetweenPredicate l19;
			l19 = default;
			SqlBetweenPredicate l20;
			l20 = default;
			// From here on each block repeats the first alternative's shape, changing only the
			// sub-rule called and the result's static type.
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o21;
				SqlExpr l22;
				Fragment<Token> s23;
				o21 = this; l22 = l; s23 = z.CreateFragment();
				l19 = o21.BetweenPredicate(l22, in s23);
				if ((MλIsFail(l19)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l20 = l19; goto L4; }
			}

			z.Reset(i3);
			goto L5;
		L4:
			z.SyncParent();
			return l20;
		L5:;
			SqlExpr l24;
			l24 = default;
			SqlExpr l25;
			l25 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o26;
				SqlExpr l27;
				Fragment<Token> s28;
				o26 = this; l27 = l; s28 = z.CreateFragment();
				l24 = o26.LikeExpression(l27, in s28);
				if ((MλIsFail(l24)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l25 = l24; goto L6; }
			}

			z.Reset(i3);
			goto L7;
		L6:
			z.SyncParent();
			return l25;
		L7:;
			SqlNullPredicate l29;
			l29 = default;
			SqlNullPredicate l30;
			l30 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o31;
				SqlExpr l32;
				Fragment<Token> s33;
				o31 = this; l32 = l; s33 = z.CreateFragment();
				l29 = o31.NullPredicate(l32, in s33);
				if ((MλIsFail(l29)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l30 = l29; goto L8; }
			}

			z.Reset(i3);
			goto L9;
		L8:
			z.SyncParent();
			return l30;
		L9:;
			SqlExpr l34;
			l34 = default;
			SqlExpr l35;
			l35 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o36;
				SqlExpr l37;
				Fragment<Token> s38;
				o36 = this; l37 = l; s38 = z.CreateFragment();
				l34 = o36.SetExpression(l37, in s38);
				if ((MλIsFail(l34)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l35 = l34; goto L10; }
			}

			z.Reset(i3);
			goto L11;
		L10:
			z.SyncParent();
			return l35;
		L11:;
			SqlInPredicate l39;
			l39 = default;
			SqlInPredicate l40;
			l40 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o41;
				SqlExpr l42;
				Fragment<Token> s43;
				o41 = this; l42 = l; s43 = z.CreateFragment();
				l39 = o41.InPredicate(l42, in s43);
				if ((MλIsFail(l39)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l40 = l39; goto L12; }
			}

			z.Reset(i3);
			goto L13;
		L12:
			z.SyncParent();
			return l40;
		L13:;
			SqlExpr l44;
			l44 = default;
			SqlExpr l45;
			l45 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o46;
				SqlExpr l47;
				Fragment<Token> s48;
				o46 = this; l47 = l; s48 = z.CreateFragment();
				l44 = o46.PeriodExpression(l47, in s48);
				if ((MλIsFail(l44)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l45 = l44; goto L14; }
			}

			z.Reset(i3);
			goto L15;
		L14:
			z.SyncParent();
			return l45;
		L15:;
			SqlExpr l49;
			l49 = default;
			SqlExpr l50;
			l50 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o51;
				SqlExpr l52;
				Fragment<Token> s53;
				o51 = this; l52 = l; s53 = z.CreateFragment();
				l49 = o51.SimilarExpression(l52, in s53);
				if ((MλIsFail(l49)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l50 = l49; goto L16; }
			}

			z.Reset(i3);
			goto L17;
		L16:
			z.SyncParent();
			return l50;
		L17:;
			SqlExpr l54;
			l54 = default;
			SqlExpr l55;
			l55 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o56;
				SqlExpr l57;
				Fragment<Token> s58;
				o56 = this; l57 = l; s58 = z.CreateFragment();
				l54 = o56.LikeRegexExpression(l57, in s58);
				if ((MλIsFail(l54)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l55 = l54; goto L18; }
			}

			z.Reset(i3);
			goto L19;
		L18:
			z.SyncParent();
			return l55;
		L19:;
			SqlExpr l59;
			l59 = default;
			SqlExpr l60;
			l60 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o61;
				SqlExpr l62;
				Fragment<Token> s63;
				o61 = this; l62 = l; s63 = z.CreateFragment();
				// Rlike, like every sub-rule here, is called with the shared left operand l and
				// its own child fragment of the cursor.
				l59 = o61.Rlike(l62, in s63);
				if ((MλIsFail(l59)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l60 = l59; goto L20; }
			}

			z.Reset(i3);
			goto L21;
		L20:
			z.SyncParent();
			return l60;
		L21:;
			SqlExpr l64;
			l64 = default;
			SqlExpr l65;
			l65 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o66;
				SqlExpr l67;
				Fragment<Token> s68;
				o66 = this; l67 = l; s68 = z.CreateFragment();
				l64 = o66.OverlapsExpression(l67, in s68);
				if ((MλIsFail(l64)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l65 = l64; goto L22; }
			}

			z.Reset(i3);
			goto L23;
		L22:
			z.SyncParent();
			return l65;
		L23:;
			SqlExpr l69;
			l69 = default;
			SqlExpr l70;
			l70 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o71;
				SqlExpr l72;
				Fragment<Token> s73;
				o71 = this; l72 = l; s73 = z.CreateFragment();
				l69 = o71.NormalizedExpression(l72, in s73);
				if ((MλIsFail(l69)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l70 = l69; goto L24; }
			}

			z.Reset(i3);
			goto L25;
		L24:
			z.SyncParent();
			return l70;
		L25:;
			SqlExpr l74;
			l74 = default;
			SqlExpr l75;
			l75 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o76;
				SqlExpr l77;
				Fragment<Token> s78;
				o76 = this; l77 = l; s78 = z.CreateFragment();
				l74 = o76.MatchExpression(l77, in s78);
				if ((MλIsFail(l74)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l75 = l74; goto L26; }
			}

			z.Reset(i3);
			goto L27;
		L26:
			z.SyncParent();
			return l75;
		L27:;
			SqlExpr l79;
			l79 = default;
			SqlExpr l80;
			l80 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o81;
				SqlExpr l82;
				Fragment<Token> s83;
				o81 = this; l82 = l; s83 = z.CreateFragment();
				l79 = o81.DistinctExpression(l82, in s83);
				if ((MλIsFail(l79)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l80 = l79; goto L28; }
			}

			z.Reset(i3);
			goto L29;
		L28:
			z.SyncParent();
			return l80;
		L29:;
			SqlExpr l84;
			l84 = default;
			SqlExpr l85;
			l85 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o86;
				SqlExpr l87;
				Fragment<Token> s88;
				o86 = this; l87 = l; s88 = z.CreateFragment();
				l84 = o86.MemberExpression(l87, in s88);
				if ((MλIsFail(l84)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l85 = l84; goto L30; }
			}

			z.Reset(i3);
			goto L31;
		L30:
			z.SyncParent();
			return l85;
		L31:;
			SqlExpr l89;
			l89 = default;
			SqlExpr l90;
			l90 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o91;
				SqlExpr l92;
				Fragment<Token> s93;
				o91 = this; l92 = l; s93 = z.CreateFragment();
				l89 = o91.SubmultisetExpression(l92, in s93);
				if ((MλIsFail(l89)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l90 = l89; goto L32; }
			}

			z.Reset(i3);
			goto L33;
		L32:
			z.SyncParent();
			return l90;
		L33:;
			SqlExpr l94;
			l94 = default;
			SqlExpr l95;
			l95 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o96;
				SqlExpr l97;
				Fragment<Token> s98;
				o96 = this; l97 = l; s98 = z.CreateFragment();
				l94 = o96.TypeExpression(l97, in s98);
				if ((MλIsFail(l94)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l95 = l94; goto L34; }
			}

			z.Reset(i3);
			goto L35;
		L34:
			z.SyncParent();
			return l95;
		L35:;
			SqlExpr l99;
			l99 = default;
			SqlExpr l100;
			l100 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o101;
				SqlExpr l102;
				Fragment<Token> s103;
				o101 = this; l102 = l; s103 = z.CreateFragment();
				l99 = o101.DatetimeFactorExpression(l102, in s103);
				if ((MλIsFail(l99)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l100 = l99; goto L36; }
			}

			z.Reset(i3);
			goto L37;
		L36:
			z.SyncParent();
			return l100;
		L37:;
			SqlExpr l104;
			l104 = default;
			SqlExpr l105;
			l105 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o106;
				SqlExpr l107;
				Fragment<Token> s108;
				o106 = this; l107 = l; s108 = z.CreateFragment();
				l104 = o106.ILikeExpression(l107, in s108);
				if ((MλIsFail(l104)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l105 = l104; goto L38; }
			}

			z.Reset(i3);
			goto L39;
		L38:
			z.SyncParent();
			return l105;
		L39:;
			SqlIsTrueFalsePredicate l109;
			l109 = default;
			SqlIsTrueFalsePredicate l110;
			l110 = default;
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex; z.Save();
				SqlParser o111;
				SqlExpr l112;
				Fragment<Token> s113;
				o111 = this; l112 = l; s113 = z.CreateFragment();
				// IS TRUE/FALSE is the last alternative tried.
				l109 = o111.IsTrueFalsePredicate(l112, in s113);
				if ((MλIsFail(l109)))
				{
					z.Rollback();
				}
				else
				{ z.Sync(); z.Commit(); l110 = l109; goto L40; }
			}

			z.Reset(i3);
			goto L41;
		L40:
			z.SyncParent();
			return l110;
		L41:;
			// No alternative matched; the cursor was already reset by the last failed block.
			return default;
		}





		#endregion PredicateRightValues

		#region ScanAdditiveOperator


		/// <summary>
		/// Returns one operator token for the additive level. It first tries a single PLUS, MINUS,
		/// CONCAT, LOGICALOR or LOGICALAND token. Then it tries two consecutive GT tokens, then two
		/// consecutive LT tokens, and the two-token forms are combined by helper methods.
		/// </summary>
		protected virtual Token AdditiveOperatorToken(in Fragment<Token> s)
		{
			CursorForFragment<Token> z;
			z = default;
			UInt32 b114;
			b114 = default;
			Token l115;
			l115 = default;
			Int32 i3;
			i3 = 0;
			// When the cursor cannot be allocated, control jumps straight into the single-token
			// choice chain.
			if (!(s.MλAlloc(ref z)))
			{
				z.Restore();
				goto L2;
			}

			i3 = z.RootIndex;
			// An empty fragment skips the single-token choices and goes to the reset before the GT
			// GT alternative.
			if (!(z.MoveNext()))
			{
				goto L3;
			}

			z.Save();
			// These four masks clear bits 0x8, 0x4, 0x2 and 0x1. Each bit records that one of the
			// choices MINUS, CONCAT, LOGICALOR and LOGICALAND has already been tested.
			b114 &= 0xFFFFFFF7;
			b114 &= 0xFFFFFFFB;
			b114 &= 0xFFFFFFFD;
			b114 &= 0xFFFFFFFE;
			// PLUS is tested first. MINUS, CONCAT, LOGICALOR and LOGICALAND are then checked
			// against this same token in the chain below.
			if ((!((z.Value?.MλMatch(Tokens._PLUS, this) ?? false))))
			{
				this.mFailed(z.Value);
			}
			else
			{ this.mMatched(z.Value); l115 = z.Value; goto L0; }
		// Each choice sets its bit before testing, so a choice runs at most once. After MINUS and
		// CONCAT have failed, b114 is 0x1 | 0x2 = 0x3.
		L2:
			if (((b114 & 0x1) == 0))
			{
				// The bit is set before the match, so even a failed MINUS test marks this choice
				// as done.
				b114 |= 0x1;
				if (((z.Value?.MλMatch(Tokens._MINUS, this) ?? false)))
				{
					this.mMatched(z.Value);
					l115 = z.Value;
					goto L0;
				}
				 this.mFailed(z.Value); }
			if (((b114 & 0x2) == 0))
			{
				b114 |= 0x2;
				if (((z.Value?.MλMatch(Tokens._CONCAT, this) ?? false)))
				{
					this.mMatched(z.Value);
					l115 = z.Value;
					goto L0;
				}
				 this.mFailed(z.Value); }
			if (((b114 & 0x4) == 0))
			{
				b114 |= 0x4;
				if (((z.Value?.MλMatch(Tokens._LOGICALOR, this) ?? false)))
				{
					this.mMatched(z.Value);
					l115 = z.Value;
					goto L0;
				}
				 this.mFailed(z.Value); }
			if (((b114 & 0x8) == 0))
			{
				b114 |= 0x8;
				if (((z.Value?.MλMatch(Tokens._LOGICALAND, this) ?? false)))
				{
					this.mMatched(z.Value);
					l115 = z.Value;
					goto L0;
				}
				 this.mFailed(z.Value); }
			// All five single-token choices failed on the current token. Rollback returns to the
			// save point taken before that token was examined.
			z.Rollback();
		// Shared failure exit for the single-token alternative. The reset to i3 lets the GT GT
		// alternative start from the original position.
		L3:
			z.Reset(i3);
			goto L1;
		L0:
			z.SyncParent();
			return l115;
		L1:;
			Token l119;
			l119 = null;
			Token l120;
			l120 = null;
			// Two-token alternative: both tokens must be GT, read one after the other.
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex;
				if (z.MoveNext())
				{
					if (!((z.Value?.MλMatch(Tokens._GT, this) ?? false)))
					{
						this.mFailed(z.Value);
					}
					else
					{
						this.mMatched(z.Value);
						l119 = z.Value;
						// If only one GT is available, or the next token is not GT, the
						// alternative fails and the reset below rewinds both reads.
						if (z.MoveNext())
						{
							if (!((z.Value?.MλMatch(Tokens._GT, this) ?? false)))
							{
								this.mFailed(z.Value);
							}
							else
							{ this.mMatched(z.Value); l120 = z.Value; goto L4; }
						}
					}
				}
			}

			z.Reset(i3);
			goto L5;
		L4:
			z.SyncParent();
			// Both GT tokens are passed to CreateDoubleGTToken, and the single token it builds is
			// returned as the operator.
			return CreateDoubleGTToken(l119, l120);
		L5:;
			Token l121;
			l121 = null;
			Token l122;
			l122 = null;
			// Same two-token shape as GT GT, but with LT tokens, combined by CreateDoubleLTToken.
			if (s.MλAlloc(ref z))
			{
				i3 = z.RootIndex;
				if (z.MoveNext())
				{
					if (!((z.Value?.MλMatch(Tokens._LT, this) ?? false)))
					{
						this.mFailed(z.Value);
					}
					else
					{
						this.mMatched(z.Value);
						l121 = z.Value;
						if (z.MoveNext())
						{
							if (!((z.Value?.MλMatch(Tokens._LT, this) ?? false)))
							{
								this.mFailed(z.Value);
							}
							else
							{ this.mMatched(z.Value); l122 = z.Value; goto L6; }
						}
					}
				}
			}

			z.Reset(i3);
			goto L7;
		L6:
			z.SyncParent();
			return CreateDoubleLTToken(l121, l122);
		L7:;
			// None of the three alternatives matched, so default is returned after the cursor has
			// been reset.
			return default;
		}



		#endregion ScanAdditiveOperator

		#endregion Methods
	}
}
