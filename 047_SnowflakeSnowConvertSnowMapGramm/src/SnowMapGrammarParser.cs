/*
 * Parses files of mapping rules into an SMap syntax tree, one rule per mapping from an origin name
 * to a target name. ParseSource runs every token through the comments filter and hands them to
 * Unit, and parsing then descends through Rule, RuleKind, Origin or Target, FullName, NameSuffix
 * and the suffix and list rules. Each rule method opens a cursor over its fragment and gives every
 * sub-rule a child fragment after Save. A sub-rule that succeeds gets Sync and Commit, and one
 * that fails gets Rollback; the method ends with SyncParent to pass its progress up, or with Reset
 * to its root and a null result. The Create and To helpers turn matched tokens and child nodes
 * into AST nodes, and the nested Provider registers the parser for ".map" files.
 */
namespace Snowflake.SnowConvert.SnowMapGrammar.Parser
{
	using System;
	using System.Runtime;
	using System.Collections;
	using System.Collections.Generic;
	
	using Zenletia.Parsers.Coco;
	using Zenletia.Common;
	using Zenletia.Common.Store;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Parser;
	using EntryPointTag=Zenletia.Common.Entrypoint;
	using System.ComponentModel.Composition;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Zenletia.Matchine.Runtime.Matcher;
	using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
	
	using Snowflake.SnowConvert.SnowMapGrammar.AST;
	
	/// <summary>
	/// Grammar as coded: Unit is zero or more Rules; a Rule is a kind keyword (FUNCTION, TYPE,
	/// FIELD or PACKAGE), a FullName, ARROW, a FullName and SEMICOLON; a FullName is NAME followed
	/// by any number of DOT NAME, LBRACKET list RBRACKET or LPAR list RPAR suffixes, where a list
	/// is one or more FullNames separated by COMMA.
	/// </summary>
	public class SnowMapGrammarParser : BaseParser<SMapSource>
	{
		/// <summary>
		/// Parenthesis and bracket pairs, the two nesting tokens that occur inside names; handed to
		/// the rule recovery setup.
		/// </summary>
		protected static Zenletia.Common.Tools.Parser.NestingPairs StandardNesting;
	
		/// <summary>
		/// The four keywords that can open a rule, used by recovery to recognise where the next
		/// rule begins.
		/// </summary>
		private static Zenletia.Common.Tools.Parser.StartSet RuleStartSet;
	
		private static Zenletia.Common.Tools.Parser.FollowSet SemiColonFollow;
	
		private static Zenletia.Common.Tools.Parser.RecoverySetup RuleRecovery;
	
		static SnowMapGrammarParser ()
		{
			NestingPairs.Builder n = new NestingPairs.Builder();
			n.Add(Tokens._LPAR, Tokens._RPAR);
			n.Add(Tokens._LBRACKET, Tokens._RBRACKET);
			StandardNesting = n;
	
			StartSet.Builder t = new StartSet.Builder();
			t.Add(Tokens._TYPE);
			t.Add(Tokens._FIELD);
			t.Add(Tokens._FUNCTION);
			t.Add(Tokens._PACKAGE);
			RuleStartSet = t;
	
			FollowSet.Builder s = new FollowSet.Builder();
			s.Add(Tokens._SEMICOLON);
			SemiColonFollow = s;
	
			// Rule passes this recovery setup to TryRecover after a rule fails to parse, so one
			// bad rule does not have to end the parse of the file.
			RuleRecovery = new RecoverySetup(0, "Rule Map", RuleStartSet, SemiColonFollow, StandardNesting);
		}
	
		#region Construction
		/// <summary>
		/// Builds the root node from the rules collected by Unit, in source order.
		/// </summary>
		SMapUnit CreateUnit(IList<SMapRule> ruleList)
		{
		    var rules = ruleList.ToSeq();
		
		    return new SMapUnit(rules);
		}
		#endregion
		#region Construction
		/// <summary>
		/// The arrow and semicolon tokens become punctuator atoms, so the rule node keeps every
		/// token it was parsed from.
		/// </summary>
		SMapRule CreateRule(SMapRuleKind ruleKind, SMapOriginName originName, Token arrowToken, SMapTargetName targetName, Token semiColonToken)
		{
		    var arrowP = ToPunctuator(arrowToken, Punctuator.Arrow);
		    var semiColonP = ToPunctuator(semiColonToken, Punctuator.SemiColon);
		    return new SMapRule(ruleKind, originName, arrowP, targetName, semiColonP);
		}
		#endregion
		#region Construction
		/// <summary>
		/// Called only after RuleKind has matched one of the four keyword tokens, so
		/// GetKindRuleKind's throwing branch is not reached from this path.
		/// </summary>
		SMapRuleKind CreateRuleKind(Token token)
		{
		    return new SMapRuleKind(GetKindRuleKind(token), ref CreateAtomMetadata(token));
		}
		#endregion
		#region Construction
		SMapOriginName CreateOriginName(SMapFullName name)
		{
		    return new SMapOriginName(name);
		}
		#endregion
		#region Construction
		SMapTargetName CreateTargetName(SMapFullName name)
		{
		    return new SMapTargetName(name);
		}
		#endregion
		#region Construction
		SMapFullName CreateFullName(Token name, IList<SMapNameSuffix> nameSuffixes)
		{
		    // FullName leaves the suffix list null when no suffix matched, because AddBinding
		    // creates the list only on the first add; the empty list stands in so ToSeq always has
		    // a list.
		    nameSuffixes = nameSuffixes ?? new List<SMapNameSuffix>();
		    var suffixSeq = nameSuffixes.ToSeq();
		    return SMapEmit.Instance.FullName(ToName(name), suffixSeq);
		}
		#endregion
		#region Construction
		protected SMapDotNameSuffix CreateDotNameSuffix(Token dot, Token name)
		{
		    var dotAtom = ToAtom(dot, Punctuator.Dot);
		    var nameAtom = ToName(name);
		
		    return new SMapDotNameSuffix(dotAtom, nameAtom);
		}
		#endregion
		#region Construction
		protected SMapGenericSuffix CreateGenericSuffix(Token lbracket, SMapFullNameSeq fullNames, Token rbracket)
		{
		    var lbracketAtom = ToAtom(lbracket, Punctuator.LBracket);
		    var rbracketAtom = ToAtom(rbracket, Punctuator.RBracket);
		    return new SMapGenericSuffix(lbracketAtom, fullNames, rbracketAtom);
		}
		#endregion
		#region Construction
		protected SMapParamSuffix CreateParamSuffix(Token lpar, SMapFullNameSeq fullNames, Token rpar)
		{
		    var lparAtom = ToAtom(lpar, Punctuator.LPar);
		    var rparAtom = ToAtom(rpar, Punctuator.RPar);
		    return new SMapParamSuffix(lparAtom, fullNames, rparAtom);
		}
		#endregion
		#region Construction
		/// <summary>
		/// A single name has no commas, so commas can be null here; ToKeywordSeq counts a null list
		/// as zero.
		/// </summary>
		protected SMapFullNameSeq CreateFullNameSeq(IList<SMapFullName> fullNames, IList<Token> commas)
		{
		    var seq = ToKeywordSeq(fullNames, commas, ToComma);
		
		    return new SMapFullNameSeq(seq);
		}
		#endregion
		#region Construction
		/// <summary>
		/// Maps a keyword token to its enum value; any other token kind throws ArgumentException
		/// with the token's text.
		/// </summary>
		RuleKindEnum GetKindRuleKind(Token token) => token.kind switch
		{
		    Tokens.TYPE => RuleKindEnum.Type,
		    Tokens.FIELD => RuleKindEnum.Field,
		    Tokens.FUNCTION => RuleKindEnum.Function,
		    Tokens.PACKAGE => RuleKindEnum.Package,
		    _ => throw new System.ArgumentException("Invalid value for argument token: " + token.val)
		};
		#endregion
		#region Construction
		/// <summary>
		/// Builds a separated sequence from the whole of both lists (index 0 up to each count),
		/// keeping items unchanged through Nop and turning each separator token into an atom with
		/// func.
		/// </summary>
		private static Sequence<TItem, TSep> ToKeywordSeq<TItem, TSep>(IList<TItem> items, IList<Token> seps, Func<Token, TSep> func)
		   where TItem : class, IAst
		   where TSep : Atom
		{
		    return items.ToSeq<TItem, Token, TItem, TSep>(0, Count(items),
		                     seps, 0, Count(seps),
		                     Nop<TItem>, // itemFunc
		                     func // token to separator
		                     );
		}
		#endregion
		#region Helper Methods
		/// <summary>
		/// Treats a null list as empty, which lets the lazily created binding lists be counted
		/// before anything is added.
		/// </summary>
		private static int Count<T>(IList<T> list) => list?.Count ?? 0;
		#endregion
		#region Helper Methods
		private static T Nop<T>(T x) => x;
		#endregion
		#region Token To AST
		private SMapDot ToDot(Token token) =>
		   token is null ? null : new SMapDot(ref CreateAtomMetadata(token));
		#endregion
		#region Token To AST
		/// <summary>
		/// Every To helper maps a null token to a null node and otherwise attaches metadata built
		/// from that token.
		/// </summary>
		private SMapName ToName(Token token) =>
		   token is null ? null : new SMapName(token.val, ref CreateAtomMetadata(token));
		#endregion
		#region Token To AST
		private SMapPunctuator ToPunctuator(Token token, Punctuator kind) =>
		   token is null ? null : new SMapPunctuator(kind, ref CreateAtomMetadata(token));
		#endregion
		#region Token To AST
		private SMapComma ToComma(Token tk) =>
		   tk is null ? null : new SMapComma(ref CreateAtomMetadata(tk));
		#endregion
		#region Token To AST
		private SMapPunctuator ToAtom(Token tk, Punctuator kind) =>
		   tk is null ? null : new SMapPunctuator(kind, ref CreateAtomMetadata(tk));
		#endregion
		#region Construction
		/// <summary>
		/// The identKind argument is not forwarded; the base class always receives 1.
		/// </summary>
		public SnowMapGrammarParser(int identKind = 1) : base(1)
		{
		}
		#endregion
		#region Construction
		protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer) => new Scanner(buffer);
		#endregion
		#region Construction
		/// <summary>
		/// The filter takes the parser itself rather than the scanner it is given.
		/// </summary>
		protected override CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
		   => new SMapCommentsFilter(this);
		#endregion
		#region Construction
		protected override bool IsIdent(Token tk) => tk.kind == 1;
		#endregion
		#region Parsers
		/// <summary>
		/// Any exception from scanning or parsing is caught and replaced by CreateCommentedRoot, so
		/// ParseSource returns a source node even for input that cannot be parsed.
		/// </summary>
		protected override SMapSource ParseSource()
		{
		    Compound root;
		    try
		    {
		        // ScanAll supplies the full filtered token stream, which Unit must consume
		        // completely to return a unit.
		        root = this.Unit(CommentsFilter.ScanAll());
		    }
		    catch
		    {
		        root = CreateCommentedRoot();
		    }
		    // Unit returns null when input is left over, so root can be null when it reaches
		    // CreateSourceMetadata.
		    return new SMapSource(CreateSourceMetadata(root), EntryPointTag.Value);
		}
		#endregion

		/// <summary>
		/// Top-level entry over the raw token stream; unlike the fragment overload, it succeeds
		/// only when no token remains after the unit.
		/// </summary>
		private SMapUnit Unit(IEnumerable<Token> s)
		{
		    CursorForEnum<Token> cursor = default;
		    int root = 0;

		    // A false result means no cursor could be opened over the stream, and the method falls
		    // to the reset and returns null.
		    if (AllocOps.MλAlloc(s, ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        // x <- Unit()
		        cursor.c.Save();
		        var fragment = cursor.c.CreateFragment();
		        SMapUnit unit = Unit(in fragment);
		        if (unit.MλIsFail())
		        {
		            cursor.c.Rollback();
		        }
		        else
		        {
		            cursor.c.Sync();
		            cursor.c.Commit();
		            // the whole input must be consumed
		            if (!cursor.c.MoveNext())
		            {
		                cursor.c.SyncParent();
		                return unit;
		            }
		        }
		    }

		    // Reached when the cursor cannot be opened, the inner unit fails or tokens remain
		    // after it; the cursor goes back to its root and null reports failure.
		    cursor.c.Reset(root);
		    return null;
		}

		/// <summary>
		/// Collects rules until one fails; since zero rules is allowed, this overload returns a
		/// unit whenever its cursor opens, even for input with no rules.
		/// </summary>
		private SMapUnit Unit(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;
		    IList<SMapRule> rules = null;

		    // Without a cursor there is nothing to parse, so the method resets and fails at once.
		    if (!s.MλAlloc(ref cursor))
		    {
		        cursor.c.Reset(root);
		        return null;
		    }

		    root = cursor.c.RootIndex;
		    int ruleCount = Count(rules);
		    while (true)
		    {
		        // x <- Rule()
		        cursor.c.Save();
		        var fragment = cursor.c.CreateFragment();
		        SMapRule rule = Rule(in fragment);
		        if (rule.MλIsFail())
		        {
		            // The failed attempt is undone, leaving the cursor after the last complete
		            // rule so the outer Unit can see any tokens left over.
		            cursor.c.Rollback();
		            break;
		        }
		        cursor.c.Sync();
		        cursor.c.Commit();
		        BindingOps.AddBinding(ref rules, rule);
		        ruleCount = Count(rules);
		    }
		    // Fixes the list length at the number of rules bound so far before the unit is built.
		    BindingOps.SetLength(rules, ruleCount);

		    cursor.c.SyncParent();
		    return CreateUnit(rules);
		}

		/// <summary>
		/// Matches RuleKind, Origin, ARROW, Target and SEMICOLON in that order. For TYPE NAME DOT
		/// NAME ARROW NAME LBRACKET NAME COMMA NAME RBRACKET SEMICOLON the origin is a name with
		/// one dot suffix and the target is a name with a generic suffix holding two names.
		/// </summary>
		private SMapRule Rule(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;
		    Fragment<Token> fragment;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        // x <- RuleKind()
		        cursor.c.Save();
		        fragment = cursor.c.CreateFragment();
		        SMapRuleKind ruleKind = RuleKind(in fragment);
		        if (ruleKind.MλIsFail())
		        {
		            cursor.c.Rollback();
		        }
		        else
		        {
		            cursor.c.Sync();
		            cursor.c.Commit();
		            // x <- Origin()
		            cursor.c.Save();
		            fragment = cursor.c.CreateFragment();
		            SMapOriginName origin = Origin(in fragment);
		            if (origin.MλIsFail())
		            {
		                cursor.c.Rollback();
		            }
		            else
		            {
		                cursor.c.Sync();
		                cursor.c.Commit();
		                // Running out of tokens before the arrow counts as a failure and leads to
		                // the reset and recovery below.
		                if (cursor.c.MoveNext())
		                {
		                    // The null-conditional call yields null for a missing token, and !=
		                    // true treats that the same as a token of the wrong kind.
		                    if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._ARROW, this, default) != true)
		                    {
		                        MλFailed(cursor.c.Value);
		                    }
		                    else
		                    {
		                        MλMatched(cursor.c.Value);
		                        Token arrow = cursor.c.Value;
		                        // x <- Target()
		                        cursor.c.Save();
		                        fragment = cursor.c.CreateFragment();
		                        SMapTargetName target = Target(in fragment);
		                        if (target.MλIsFail())
		                        {
		                            cursor.c.Rollback();
		                        }
		                        else
		                        {
		                            cursor.c.Sync();
		                            cursor.c.Commit();
		                            if (cursor.c.MoveNext())
		                            {
		                                if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default) != true)
		                                {
		                                    MλFailed(cursor.c.Value);
		                                }
		                                else
		                                {
		                                    MλMatched(cursor.c.Value);
		                                    Token semiColon = cursor.c.Value;
		                                    cursor.c.SyncParent();
		                                    // The parent cursor is synced before the node is
		                                    // built, so the caller sees the semicolon as consumed.
		                                    return CreateRule(ruleKind, origin, arrow, target, semiColon);
		                                }
		                            }
		                        }
		                    }
		                }
		            }
		        }
		    }

		    // Every failure path in this method ends here, with the cursor put back at the
		    // fragment's start before recovery.
		    cursor.c.Reset(root);

		    // Recovery runs over the original fragment with the rule start set, the semicolon
		    // follow set and the nesting pairs; if it fails too, the rule fails and Unit stops
		    // collecting.
		    SMapRule recovered = TryRecover(s, RuleRecovery, SMapRule.Factory);
		    if (!recovered.MλIsFail())
		    {
		        return recovered;
		    }
		    return null;
		}

		/// <summary>
		/// Tests one token against FUNCTION, then TYPE, FIELD and PACKAGE; the cursor does not move
		/// between the tests, so all four look at the same token.
		/// </summary>
		private SMapRuleKind RuleKind(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;
		    bool matched = false;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        // An empty fragment has no keyword to match, so the method fails before any test.
		        if (!cursor.c.MoveNext())
		        {
		            cursor.c.Reset(root);
		            return null;
		        }
		        cursor.c.Save();
		        matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._FUNCTION, this, default) == true;
		        if (matched) MλMatched(cursor.c.Value); else MλFailed(cursor.c.Value);
		    }
		    else
		    {
		        cursor.c.Restore();
		    }

		    if (!matched)
		    {
		        matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._TYPE, this, default) == true;
		        if (matched) MλMatched(cursor.c.Value); else MλFailed(cursor.c.Value);
		    }
		    if (!matched)
		    {
		        matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._FIELD, this, default) == true;
		        if (matched) MλMatched(cursor.c.Value); else MλFailed(cursor.c.Value);
		    }
		    if (!matched)
		    {
		        matched = cursor.c.Value?.MλMatch<RObjectType>(Tokens._PACKAGE, this, default) == true;
		        if (matched) MλMatched(cursor.c.Value); else MλFailed(cursor.c.Value);
		    }

		    // The matched token is still the cursor's current value, so it is taken as the keyword
		    // before syncing the parent.
		    if (matched)
		    {
		        Token kind = cursor.c.Value;
		        cursor.c.SyncParent();
		        return CreateRuleKind(kind);
		    }

		    // No keyword matched: the saved position is rolled back and the cursor reset to its
		    // root.
		    cursor.c.Rollback();
		    cursor.c.Reset(root);
		    return null;
		}

		/// <summary>
		/// Origin and Target both wrap a single FullName; they differ only in the node type built,
		/// which marks the name's side of the arrow.
		/// </summary>
		private SMapOriginName Origin(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        // x <- FullName()
		        cursor.c.Save();
		        var fragment = cursor.c.CreateFragment();
		        SMapFullName name = FullName(in fragment);
		        if (name.MλIsFail())
		        {
		            cursor.c.Rollback();
		        }
		        else
		        {
		            cursor.c.Sync();
		            cursor.c.Commit();
		            cursor.c.SyncParent();
		            return CreateOriginName(name);
		        }
		    }

		    cursor.c.Reset(root);
		    return null;
		}

		private SMapTargetName Target(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        // x <- FullName()
		        cursor.c.Save();
		        var fragment = cursor.c.CreateFragment();
		        SMapFullName name = FullName(in fragment);
		        if (name.MλIsFail())
		        {
		            cursor.c.Rollback();
		        }
		        else
		        {
		            cursor.c.Sync();
		            cursor.c.Commit();
		            cursor.c.SyncParent();
		            return CreateTargetName(name);
		        }
		    }

		    cursor.c.Reset(root);
		    return null;
		}

		/// <summary>
		/// Needs a NAME token first, then takes suffixes greedily until NameSuffix fails. For NAME
		/// DOT NAME LPAR NAME RPAR it binds two suffixes, a dot suffix and then a parameter suffix.
		/// </summary>
		private SMapFullName FullName(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        if (cursor.c.MoveNext())
		        {
		            if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._NAME, this, default) != true)
		            {
		                MλFailed(cursor.c.Value);
		            }
		            else
		            {
		                MλMatched(cursor.c.Value);
		                Token name = cursor.c.Value;
		                // Stays null until the first suffix binds; CreateFullName turns a null
		                // list into an empty one.
		                IList<SMapNameSuffix> suffixes = null;
		                int suffixCount = Count(suffixes);
		                while (true)
		                {
		                    // x <- NameSuffix()
		                    cursor.c.Save();
		                    var fragment = cursor.c.CreateFragment();
		                    SMapNameSuffix suffix = NameSuffix(in fragment);
		                    if (suffix.MλIsFail())
		                    {
		                        // The failed suffix attempt is undone, so the token that stopped
		                        // the loop, such as ARROW or SEMICOLON, is left for the caller.
		                        cursor.c.Rollback();
		                        break;
		                    }
		                    cursor.c.Sync();
		                    cursor.c.Commit();
		                    BindingOps.AddBinding(ref suffixes, suffix);
		                    suffixCount = Count(suffixes);
		                }
		                BindingOps.SetLength(suffixes, suffixCount);

		                cursor.c.SyncParent();
		                return CreateFullName(name, suffixes);
		            }
		        }
		    }

		    cursor.c.Reset(root);
		    return null;
		}

		/// <summary>
		/// Tries the dot, generic and parameter suffixes in that order; each try reopens a cursor
		/// over the same fragment, so each alternative starts at the same token.
		/// </summary>
		private SMapNameSuffix NameSuffix(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;
		    Fragment<Token> fragment;

		    // x <- DotNameSuffix()
		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        cursor.c.Save();
		        fragment = cursor.c.CreateFragment();
		        SMapDotNameSuffix dotSuffix = DotNameSuffix(in fragment);
		        if (dotSuffix.MλIsFail())
		        {
		            cursor.c.Rollback();
		        }
		        else
		        {
		            cursor.c.Sync();
		            cursor.c.Commit();
		            cursor.c.SyncParent();
		            return dotSuffix;
		        }
		    }
		    // Undoes the failed dot attempt before the generic alternative begins.
		    cursor.c.Reset(root);

		    // x <- GenericSuffix()
		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        cursor.c.Save();
		        fragment = cursor.c.CreateFragment();
		        SMapGenericSuffix genericSuffix = GenericSuffix(in fragment);
		        if (genericSuffix.MλIsFail())
		        {
		            cursor.c.Rollback();
		        }
		        else
		        {
		            cursor.c.Sync();
		            cursor.c.Commit();
		            cursor.c.SyncParent();
		            return genericSuffix;
		        }
		    }
		    // Undoes the failed generic attempt before the parameter alternative begins.
		    cursor.c.Reset(root);

		    // x <- ParamSuffix()
		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        cursor.c.Save();
		        fragment = cursor.c.CreateFragment();
		        SMapParamSuffix paramSuffix = ParamSuffix(in fragment);
		        if (paramSuffix.MλIsFail())
		        {
		            cursor.c.Rollback();
		        }
		        else
		        {
		            cursor.c.Sync();
		            cursor.c.Commit();
		            cursor.c.SyncParent();
		            return paramSuffix;
		        }
		    }
		    cursor.c.Reset(root);

		    // A null result here is what ends FullName's suffix loop.
		    return null;
		}

		/// <summary>
		/// Needs DOT directly followed by NAME; a DOT with anything else after it fails the whole
		/// suffix.
		/// </summary>
		private SMapDotNameSuffix DotNameSuffix(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        if (cursor.c.MoveNext())
		        {
		            if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._DOT, this, default) != true)
		            {
		                MλFailed(cursor.c.Value);
		            }
		            else
		            {
		                MλMatched(cursor.c.Value);
		                Token dot = cursor.c.Value;
		                if (cursor.c.MoveNext())
		                {
		                    if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._NAME, this, default) != true)
		                    {
		                        MλFailed(cursor.c.Value);
		                    }
		                    else
		                    {
		                        MλMatched(cursor.c.Value);
		                        Token name = cursor.c.Value;
		                        cursor.c.SyncParent();
		                        return CreateDotNameSuffix(dot, name);
		                    }
		                }
		            }
		        }
		    }

		    cursor.c.Reset(root);
		    return null;
		}

		/// <summary>
		/// Needs LBRACKET, a non-empty name list and RBRACKET; since FullNameSeq requires at least
		/// one name, empty brackets fail.
		/// </summary>
		private SMapGenericSuffix GenericSuffix(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        if (cursor.c.MoveNext())
		        {
		            if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._LBRACKET, this, default) != true)
		            {
		                MλFailed(cursor.c.Value);
		            }
		            else
		            {
		                MλMatched(cursor.c.Value);
		                Token open = cursor.c.Value;
		                // x <- FullNameSeq()
		                cursor.c.Save();
		                var fragment = cursor.c.CreateFragment();
		                SMapFullNameSeq fullNames = FullNameSeq(in fragment);
		                if (fullNames.MλIsFail())
		                {
		                    cursor.c.Rollback();
		                }
		                else
		                {
		                    cursor.c.Sync();
		                    cursor.c.Commit();
		                    if (cursor.c.MoveNext())
		                    {
		                        // The closing token must be RBRACKET; a mismatched closer such as
		                        // RPAR fails the suffix.
		                        if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._RBRACKET, this, default) != true)
		                        {
		                            MλFailed(cursor.c.Value);
		                        }
		                        else
		                        {
		                            MλMatched(cursor.c.Value);
		                            Token close = cursor.c.Value;
		                            cursor.c.SyncParent();
		                            return CreateGenericSuffix(open, fullNames, close);
		                        }
		                    }
		                }
		            }
		        }
		    }

		    cursor.c.Reset(root);
		    return null;
		}

		/// <summary>
		/// Same shape as GenericSuffix but with parentheses; an empty pair fails because the list
		/// needs one name.
		/// </summary>
		private SMapParamSuffix ParamSuffix(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        if (cursor.c.MoveNext())
		        {
		            if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._LPAR, this, default) != true)
		            {
		                MλFailed(cursor.c.Value);
		            }
		            else
		            {
		                MλMatched(cursor.c.Value);
		                Token open = cursor.c.Value;
		                // x <- FullNameSeq()
		                cursor.c.Save();
		                var fragment = cursor.c.CreateFragment();
		                SMapFullNameSeq fullNames = FullNameSeq(in fragment);
		                if (fullNames.MλIsFail())
		                {
		                    cursor.c.Rollback();
		                }
		                else
		                {
		                    cursor.c.Sync();
		                    cursor.c.Commit();
		                    if (cursor.c.MoveNext())
		                    {
		                        if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._RPAR, this, default) != true)
		                        {
		                            MλFailed(cursor.c.Value);
		                        }
		                        else
		                        {
		                            MλMatched(cursor.c.Value);
		                            Token close = cursor.c.Value;
		                            cursor.c.SyncParent();
		                            return CreateParamSuffix(open, fullNames, close);
		                        }
		                    }
		                }
		            }
		        }
		    }

		    cursor.c.Reset(root);
		    return null;
		}

		/// <summary>
		/// Parses one or more FullNames separated by COMMA; the first name is required, and the
		/// rest are taken two tokens at a time, comma then name.
		/// </summary>
		private SMapFullNameSeq FullNameSeq(in Fragment<Token> s)
		{
		    CursorForFragment<Token> cursor = default;
		    int root = 0;
		    // Both lists are created by the first AddBinding, so commas is still null for a
		    // one-name list.
		    IList<SMapFullName> fullNames = null;
		    IList<Token> commas = null;

		    if (s.MλAlloc(ref cursor))
		    {
		        root = cursor.c.RootIndex;
		        // x <- FullName()
		        cursor.c.Save();
		        var fragment = cursor.c.CreateFragment();
		        SMapFullName first = FullName(in fragment);
		        if (first.MλIsFail())
		        {
		            cursor.c.Rollback();
		        }
		        else
		        {
		            cursor.c.Sync();
		            cursor.c.Commit();
		            BindingOps.AddBinding(ref fullNames, first);

		            while (true)
		            {
		                // lengths to restore when this iteration does not complete
		                int fullNameCount = Count(fullNames);
		                int commaCount = Count(commas);

		                cursor.c.Save();
		                // Running out of tokens after a complete name ends the list without
		                // changing either list.
		                if (!cursor.c.MoveNext())
		                {
		                    break;
		                }
		                // Any token other than COMMA ends the list; the lengths are reset to the
		                // counts taken at the start of this iteration.
		                if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._COMMA, this, default) != true)
		                {
		                    MλFailed(cursor.c.Value);
		                    BindingOps.SetLength(fullNames, fullNameCount);
		                    BindingOps.SetLength(commas, commaCount);
		                    break;
		                }
		                MλMatched(cursor.c.Value);
		                BindingOps.AddBinding(ref commas, cursor.c.Value);

		                // x <- FullName()
		                cursor.c.Save();
		                fragment = cursor.c.CreateFragment();
		                SMapFullName next = FullName(in fragment);
		                // A comma with no name after it is dropped by resetting the lengths. For
		                // NAME COMMA NAME COMMA RBRACKET the result keeps two names and one comma.
		                if (next.MλIsFail())
		                {
		                    cursor.c.Rollback();
		                    BindingOps.SetLength(fullNames, fullNameCount);
		                    BindingOps.SetLength(commas, commaCount);
		                    break;
		                }
		                cursor.c.Sync();
		                cursor.c.Commit();
		                BindingOps.AddBinding(ref fullNames, next);
		                // This second Commit matches the Save made at the top of the iteration, as
		                // the first matches the Save before FullName.
		                cursor.c.Commit();
		            }

		            // Undoes the Save of the iteration that broke out, putting the cursor back
		            // after the last complete name; in the example above, GenericSuffix then reads
		            // the second COMMA where it needs RBRACKET and fails.
		            cursor.c.Rollback();
		            cursor.c.SyncParent();
		            return CreateFullNameSeq(fullNames, commas);
		        }
		    }

		    cursor.c.Reset(root);
		    return null;
		}

		#region Provider
		/// <summary>
		/// Exported through MEF as a LoaderProvider so the host can find the parser for the
		/// extension listed below.
		/// </summary>
		[Export(typeof(LoaderProvider))]
		class Provider : LoaderProvider
		{
		      protected override IEnumerable<string> SupportedExtensions
		      {
		         get
		         {
		            // ".map" is the only extension this provider yields.
		            yield return ".map";
		         }
		      }
		      
		      /// <summary>
		      /// The item name, host and file system are not used; each call returns a new parser
		      /// instance.
		      /// </summary>
		      protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, Miberia.Common.IO.FileSystem fileSystem)
		      {
		
		            return new Parser.SnowMapGrammarParser();
		      }
		}
		#endregion
	}
}
