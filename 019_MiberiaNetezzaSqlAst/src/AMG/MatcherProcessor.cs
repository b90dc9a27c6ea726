/*
 * Turns Netezza-specific AST nodes used as patterns into matcher objects, and defines those
 * matchers as nested classes. The constructor fills the inherited functions table, indexed by
 * NzConstants values, with the Prepare methods. Each Prepare method casts the pattern node to its
 * concrete type, builds matchers for its properties through inherited helpers, and hands them to
 * Factory to create the matching nested matcher. Each matcher has three methods: Match checks the
 * node type and then each property in order and gives one answer. MultiMatchCompound threads a
 * binding state through the property matchers and lazily yields every combination.
 * GenerateMatchinePattern writes a bracketed text form of the pattern.
 */
namespace Miberia.Netezza.Sql.Ast.AMG;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

using AST = Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// The Prepare methods are virtual, and the delegates stored in the table bind through virtual
/// dispatch, so a subclass can replace how one node kind becomes a matcher without touching the
/// constructor.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor : BaseMatcherProcessor
{
	/// <summary>
	/// Creates every matcher built by the Prepare methods below; it is a public field, so a caller
	/// can swap it before matchers are prepared.
	/// </summary>
	public ASTMatcherFactory Factory = new ASTMatcherFactory();
	public MatcherProcessor()
	{
		// The table has 18 slots, and each assignment puts a Prepare method at the slot whose
		// index is the matching NzConstants value, so dispatch by node kind becomes a single array
		// lookup.
		functions = new Func<ICompound, IPrepareContext, IMatcher>[18];
		functions[NzConstants.DataVersionRetentionTime] = PrepareDataVersionRetentionTimeMatcher;
		functions[NzConstants.DistributeOn] = PrepareDistributeOnMatcher;
		functions[NzConstants.DistributeOnHash] = PrepareDistributeOnHashMatcher;
		functions[NzConstants.DistributeOnRandom] = PrepareDistributeOnRandomMatcher;
		functions[NzConstants.ExternalTableOnClause] = PrepareExternalTableOnClauseMatcher;
		functions[NzConstants.ExternalTableOptions] = PrepareExternalTableOptionsMatcher;
		functions[NzConstants.ExternalTableSameas] = PrepareExternalTableSameasMatcher;
		functions[NzConstants.OrganizeOn] = PrepareOrganizeOnMatcher;
		functions[NzConstants.OrganizeOnColumn] = PrepareOrganizeOnColumnMatcher;
		functions[NzConstants.OrganizeOnNone] = PrepareOrganizeOnNoneMatcher;
		functions[NzConstants.RowSecurity] = PrepareRowSecurityMatcher;
		functions[NzConstants.DoubleDotIdentifier] = PrepareDoubleDotIdentifierMatcher;
		functions[NzConstants.SetCatalogStatement] = PrepareSetCatalogStatementMatcher;
		functions[NzConstants.Stat] = PrepareStatMatcher;
	}
	#region Metodos DataVersionRetentionTimeMatcher

	/// <summary>
	/// The cast throws InvalidCastException if xP is not an NzDataVersionRetentionTime, so this
	/// relies on the caller choosing the table slot that matches the node's kind; the same holds
	/// for every Prepare method here.
	/// </summary>
	public virtual IMatcher PrepareDataVersionRetentionTimeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzDataVersionRetentionTime)xP;
		return Factory.CreateNzDataVersionRetentionTimeMatcher(PrepareTypeMatcher(xpast.Days, ctxt));
	}
	/// <summary>
	/// Matches an NzDataVersionRetentionTime node whose Days property satisfies the matcher
	/// prepared from the pattern's own Days value.
	/// </summary>
	public class NzDataVersionRetentionTimeMatcher : BaseTypeMatcher
	{
		private IMatcher DaysPropMatcher;
		public NzDataVersionRetentionTimeMatcher(IMatcher DaysPropMatcher)
		{
			this.DaysPropMatcher = DaysPropMatcher;
		}
		/// <summary>
		/// A failing sub-result is returned as it stands rather than MatchResult.Fail, so the
		/// caller gets the property matcher's own failure; on success it is folded into a fresh
		/// successful result through Combine.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzDataVersionRetentionTime)
			{
				var c = (NzDataVersionRetentionTime)compound;
				var result = new MatchResult(true);
				var r = DaysPropMatcher.MatchCompound(c.Days);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields one state for each solution of the Days matcher, each extending currBs. For a
		/// node of another type it yields nothing, which is the lazy counterpart of Match returning
		/// Fail.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzDataVersionRetentionTime)
			{
				var c = (NzDataVersionRetentionTime)compound;
				foreach (var r in DaysPropMatcher.MultiMatchCompound(c.Days, bs, ctxt))
				{
					bs = r;
					yield return bs;
				}

			}
		}
		/// <summary>
		/// For a Days sub-pattern written as D, this appends "(NzDataVersionRetentionTime _:
		/// ((@`_.Days` :D)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzDataVersionRetentionTime");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Days` :");
			DaysPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion
	#region Metodos DistributeOnMatcher

	/// <summary>
	/// Builds the matcher for NzDistributeOn from a type matcher prepared from the pattern's Type
	/// value.
	/// </summary>
	public virtual IMatcher PrepareDistributeOnMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzDistributeOn)xP;
		return Factory.CreateNzDistributeOnMatcher(PrepareTypeMatcher(xpast.Type, ctxt));
	}
	/// <summary>
	/// Checks that the node is an NzDistributeOn and that its Type property matches.
	/// </summary>
	public class NzDistributeOnMatcher : BaseTypeMatcher
	{
		private IMatcher TypePropMatcher;
		public NzDistributeOnMatcher(IMatcher TypePropMatcher)
		{
			this.TypePropMatcher = TypePropMatcher;
		}
		/// <summary>
		/// Same scheme as the other single-property matchers: test the type, match Type, and return
		/// the first failure unchanged.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzDistributeOn)
			{
				var c = (NzDistributeOn)compound;
				var result = new MatchResult(true);
				var r = TypePropMatcher.MatchCompound(c.Type);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Each yielded state is one way Type can match, starting from currBs.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzDistributeOn)
			{
				var c = (NzDistributeOn)compound;
				foreach (var r in TypePropMatcher.MultiMatchCompound(c.Type, bs, ctxt))
				{
					bs = r;
					yield return bs;
				}

			}
		}
		/// <summary>
		/// For a Type sub-pattern T this appends "(NzDistributeOn _: ((@`_.Type` :T)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzDistributeOn");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Type` :");
			TypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Hash is nullable. When the pattern has no hash value, null goes in place of an atom matcher,
	/// so the option matcher records that the pattern leaves Hash absent. HashColumns always gets a
	/// matcher.
	/// </summary>
	public virtual IMatcher PrepareDistributeOnHashMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzDistributeOnHash)xP;
		return Factory.CreateNzDistributeOnHashMatcher(PrepareOptionTypeMatcher(false, xpast.Hash.HasValue ? PrepareAtomValueMatcher(xpast.Hash.Value, ctxt) : null), PrepareTypeMatcher(xpast.HashColumns, ctxt));
	}
	/// <summary>
	/// Matches an NzDistributeOnHash on its optional Hash atom and then on HashColumns, with Hash
	/// checked first.
	/// </summary>
	public class NzDistributeOnHashMatcher : BaseTypeMatcher
	{
		private OptionMatcher HashPropMatcher;
		private IMatcher HashColumnsPropMatcher;
		public NzDistributeOnHashMatcher(OptionMatcher HashPropMatcher, IMatcher HashColumnsPropMatcher)
		{
			this.HashPropMatcher = HashPropMatcher;
			this.HashColumnsPropMatcher = HashColumnsPropMatcher;
		}
		/// <summary>
		/// A type mismatch fails before any property matcher runs.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzDistributeOnHash)
			{
				var c = (NzDistributeOnHash)compound;
				var result = new MatchResult(true);
				IMatchResult r;
				// Presence must agree. Hash on both sides compares the atom, absent on both
				// succeeds with nothing bound, and any other mix fails. For example, a pattern
				// with a hash against a node without one returns Fail before HashColumns is looked
				// at.
				if (c.Hash.HasValue && HashPropMatcher.Specified)
				{
					r = HashPropMatcher.Matcher.MatchAtom(c.Hash.Value);
				}
				else if (!c.Hash.HasValue && !HashPropMatcher.Specified)
				{
					r = new MatchResult(true);
				}
				else r = MatchResult.Fail;
				if (!r.Success) return r;
				result = result.Combine(r);
				// Runs only after Hash has matched, so the result it folds in sits on top of any
				// Hash result.
				r = HashColumnsPropMatcher.MatchCompound(c.HashColumns);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Nested enumeration: for each way Hash matches, every way HashColumns matches from that
		/// state is yielded, so the output is the cross product in Hash-major order.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzDistributeOnHash)
			{
				var c = (NzDistributeOnHash)compound;
				IEnumerable<IMatchResult> fst;
				// The presence rule from Match applies here too. When presence disagrees the
				// method stops and yields an empty sequence.
				if (c.Hash.HasValue && HashPropMatcher.Specified)
				{
					fst = HashPropMatcher.Matcher.MultiMatchAtom(c.Hash.Value, bs, ctxt);
				}
				else if (!c.Hash.HasValue && !HashPropMatcher.Specified)
				{
					// Wraps the unchanged state as a one-element sequence, so the HashColumns loop
					// below still runs exactly once when both sides have no hash.
					fst = MatchResult.SingleElementSequence(bs);
				}
				else yield break;
				foreach (var r1 in fst)
				{
					// Reset from r1 on each outer pass, so a state reached inside one HashColumns
					// solution does not leak into the next Hash solution.
					bs = r1;
					foreach (var r2 in HashColumnsPropMatcher.MultiMatchCompound(c.HashColumns, bs, ctxt))
					{
						bs = r2;
						yield return bs;
					}

				}
			}
		}
		/// <summary>
		/// Property sections are joined by "&amp;". With sub-patterns H and C this gives
		/// "(NzDistributeOnHash _: ((@`_.Hash` :H)&amp;(@`_.HashColumns` :C)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzDistributeOnHash");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Hash` :");
			HashPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.HashColumns` :");
			HashColumnsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// The node carries nothing to compare, so the pattern instance is only cast and the matcher
	/// checks the type alone.
	/// </summary>
	public virtual IMatcher PrepareDistributeOnRandomMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzDistributeOnRandom)xP;
		return Factory.CreateNzDistributeOnRandomMatcher();
	}
	/// <summary>
	/// Succeeds on any NzDistributeOnRandom node and fails on every other type.
	/// </summary>
	public class NzDistributeOnRandomMatcher : BaseTypeMatcher
	{
		public NzDistributeOnRandomMatcher()
		{
		}
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzDistributeOnRandom)
			{
				var c = (NzDistributeOnRandom)compound;
				var result = new MatchResult(true);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields currBs unchanged exactly once when the type matches, and nothing otherwise.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzDistributeOnRandom)
			{
				var c = (NzDistributeOnRandom)compound;
				yield return bs;

			}
		}
		/// <summary>
		/// With no properties the pattern text is just "(NzDistributeOnRandom _)".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzDistributeOnRandom");
			builder.Append(" _");
			builder.Append(")");
		}
	}
	#endregion
	#region Metodos ExternalTableOnClauseMatcher

	/// <summary>
	/// Prepares the matcher for the TableName property of an NzExternalTableOnClause pattern.
	/// </summary>
	public virtual IMatcher PrepareExternalTableOnClauseMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzExternalTableOnClause)xP;
		return Factory.CreateNzExternalTableOnClauseMatcher(PrepareTypeMatcher(xpast.TableName, ctxt));
	}
	/// <summary>
	/// Matches an NzExternalTableOnClause node on its TableName.
	/// </summary>
	public class NzExternalTableOnClauseMatcher : BaseTypeMatcher
	{
		private IMatcher TableNamePropMatcher;
		public NzExternalTableOnClauseMatcher(IMatcher TableNamePropMatcher)
		{
			this.TableNamePropMatcher = TableNamePropMatcher;
		}
		/// <summary>
		/// Any failure from the TableName matcher is passed through unchanged.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzExternalTableOnClause)
			{
				var c = (NzExternalTableOnClause)compound;
				var result = new MatchResult(true);
				var r = TableNamePropMatcher.MatchCompound(c.TableName);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Each yielded state is one solution of the TableName matcher, starting from currBs.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzExternalTableOnClause)
			{
				var c = (NzExternalTableOnClause)compound;
				foreach (var r in TableNamePropMatcher.MultiMatchCompound(c.TableName, bs, ctxt))
				{
					bs = r;
					yield return bs;
				}

			}
		}
		/// <summary>
		/// With a TableName sub-pattern N this appends "(NzExternalTableOnClause _:
		/// ((@`_.TableName` :N)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzExternalTableOnClause");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TableName` :");
			TableNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion

	#region Metodos ExternalTableOptionsMatcher

	/// <summary>
	/// OptionsList is a list, so a sequence matcher is built here instead of a single type matcher;
	/// its element type is SqlNameExprValue.
	/// </summary>
	public virtual IMatcher PrepareExternalTableOptionsMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzExternalTableOptions)xP;
		return Factory.CreateNzExternalTableOptionsMatcher(PrepareCompoundSequenceTypeMatcher(xpast.OptionsList, ctxt));
	}
	/// <summary>
	/// Matches an NzExternalTableOptions node by running the sequence matcher over its OptionsList.
	/// </summary>
	public class NzExternalTableOptionsMatcher : BaseTypeMatcher
	{
		private ISeqMatcher<SqlNameExprValue> OptionsListPropMatcher;
		public NzExternalTableOptionsMatcher(ISeqMatcher<SqlNameExprValue> OptionsListPropMatcher)
		{
			this.OptionsListPropMatcher = OptionsListPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzExternalTableOptions)
			{
				var c = (NzExternalTableOptions)compound;
				var result = new MatchResult(true);
				// Matching starts at index 0 of OptionsList; what happens to elements the pattern
				// does not cover is decided inside the sequence matcher.
				var r = OptionsListPropMatcher.Match(0, c.OptionsList);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzExternalTableOptions)
			{
				var c = (NzExternalTableOptions)compound;
				// A sequence matcher can reach the same list in several ways, so this may yield
				// several states for one node, each starting from position 0 and extending currBs.
				foreach (var r in OptionsListPropMatcher.MultiMatch(0, c.OptionsList, bs, ctxt))
				{
					bs = r;
					yield return bs;
				}

			}
		}
		/// <summary>
		/// The sequence matcher writes its own text inside the "@`_.OptionsList` :" section.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzExternalTableOptions");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OptionsList` :");
			OptionsListPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion

	#region Metodos ExternalTableSameasMatcher

	/// <summary>
	/// Prepares the matcher for the TableName property of an NzExternalTableSameas pattern.
	/// </summary>
	public virtual IMatcher PrepareExternalTableSameasMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzExternalTableSameas)xP;
		return Factory.CreateNzExternalTableSameasMatcher(PrepareTypeMatcher(xpast.TableName, ctxt));
	}
	/// <summary>
	/// The same as NzExternalTableOnClauseMatcher except for the node type it accepts, so an
	/// ON-clause node never matches a SAMEAS pattern even when the table names agree.
	/// </summary>
	public class NzExternalTableSameasMatcher : BaseTypeMatcher
	{
		private IMatcher TableNamePropMatcher;
		public NzExternalTableSameasMatcher(IMatcher TableNamePropMatcher)
		{
			this.TableNamePropMatcher = TableNamePropMatcher;
		}
		/// <summary>
		/// Checks the type first, then TableName, and returns the first failure unchanged.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzExternalTableSameas)
			{
				var c = (NzExternalTableSameas)compound;
				var result = new MatchResult(true);
				var r = TableNamePropMatcher.MatchCompound(c.TableName);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields one state per TableName solution, and nothing for other node types.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzExternalTableSameas)
			{
				var c = (NzExternalTableSameas)compound;
				foreach (var r in TableNamePropMatcher.MultiMatchCompound(c.TableName, bs, ctxt))
				{
					bs = r;
					yield return bs;
				}

			}
		}
		/// <summary>
		/// With a TableName sub-pattern N this appends "(NzExternalTableSameas _: ((@`_.TableName`
		/// :N)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzExternalTableSameas");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TableName` :");
			TableNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion

	#region Metodos OrganizeOnMatcher

	/// <summary>
	/// Prepares the matcher for the Type property of an NzOrganizeOn pattern.
	/// </summary>
	public virtual IMatcher PrepareOrganizeOnMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzOrganizeOn)xP;
		return Factory.CreateNzOrganizeOnMatcher(PrepareTypeMatcher(xpast.Type, ctxt));
	}
	/// <summary>
	/// Matches an NzOrganizeOn node whose Type property satisfies the prepared sub-matcher.
	/// </summary>
	public class NzOrganizeOnMatcher : BaseTypeMatcher
	{
		private IMatcher TypePropMatcher;
		public NzOrganizeOnMatcher(IMatcher TypePropMatcher)
		{
			this.TypePropMatcher = TypePropMatcher;
		}
		/// <summary>
		/// Type is the only property, so its result is the whole outcome once the node type has
		/// passed.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzOrganizeOn)
			{
				var c = (NzOrganizeOn)compound;
				var result = new MatchResult(true);
				var r = TypePropMatcher.MatchCompound(c.Type);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields each state in which Type matches, building on currBs.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzOrganizeOn)
			{
				var c = (NzOrganizeOn)compound;
				foreach (var r in TypePropMatcher.MultiMatchCompound(c.Type, bs, ctxt))
				{
					bs = r;
					yield return bs;
				}

			}
		}
		/// <summary>
		/// With a Type sub-pattern T this appends "(NzOrganizeOn _: ((@`_.Type` :T)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzOrganizeOn");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Type` :");
			TypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion
	#region Metodos OrganizeOnColumnMatcher

	/// <summary>
	/// Prepares the matcher for the ColumnName property of an NzOrganizeOnColumn pattern.
	/// </summary>
	public virtual IMatcher PrepareOrganizeOnColumnMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzOrganizeOnColumn)xP;
		return Factory.CreateNzOrganizeOnColumnMatcher(PrepareTypeMatcher(xpast.ColumnName, ctxt));
	}
	/// <summary>
	/// Matches an NzOrganizeOnColumn node on its ColumnName.
	/// </summary>
	public class NzOrganizeOnColumnMatcher : BaseTypeMatcher
	{
		private IMatcher ColumnNamePropMatcher;
		public NzOrganizeOnColumnMatcher(IMatcher ColumnNamePropMatcher)
		{
			this.ColumnNamePropMatcher = ColumnNamePropMatcher;
		}
		/// <summary>
		/// A failing ColumnName result is returned as it stands.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzOrganizeOnColumn)
			{
				var c = (NzOrganizeOnColumn)compound;
				var result = new MatchResult(true);
				var r = ColumnNamePropMatcher.MatchCompound(c.ColumnName);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Each ColumnName solution becomes one yielded state.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzOrganizeOnColumn)
			{
				var c = (NzOrganizeOnColumn)compound;
				foreach (var r in ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, bs, ctxt))
				{
					bs = r;
					yield return bs;
				}

			}
		}
		/// <summary>
		/// With a ColumnName sub-pattern N this appends "(NzOrganizeOnColumn _: ((@`_.ColumnName`
		/// :N)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzOrganizeOnColumn");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ColumnName` :");
			ColumnNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// NzOrganizeOnNone has no properties to compare, so only the type is checked.
	/// </summary>
	public virtual IMatcher PrepareOrganizeOnNoneMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzOrganizeOnNone)xP;
		return Factory.CreateNzOrganizeOnNoneMatcher();
	}
	/// <summary>
	/// Succeeds on any NzOrganizeOnNone node and fails on every other type.
	/// </summary>
	public class NzOrganizeOnNoneMatcher : BaseTypeMatcher
	{
		public NzOrganizeOnNoneMatcher()
		{
		}
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzOrganizeOnNone)
			{
				var c = (NzOrganizeOnNone)compound;
				var result = new MatchResult(true);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields currBs once on a type match, so it neither adds bindings nor branches.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzOrganizeOnNone)
			{
				var c = (NzOrganizeOnNone)compound;
				yield return bs;

			}
		}
		/// <summary>
		/// Pattern text is "(NzOrganizeOnNone _)".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzOrganizeOnNone");
			builder.Append(" _");
			builder.Append(")");
		}
	}
	#endregion
	#region Metodos
	/// <summary>
	/// NzRowSecurity has no properties to compare, so only the type is checked.
	/// </summary>
	public virtual IMatcher PrepareRowSecurityMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzRowSecurity)xP;
		return Factory.CreateNzRowSecurityMatcher();
	}
	/// <summary>
	/// Succeeds on any NzRowSecurity node and fails on every other type.
	/// </summary>
	public class NzRowSecurityMatcher : BaseTypeMatcher
	{
		public NzRowSecurityMatcher()
		{
		}
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzRowSecurity)
			{
				var c = (NzRowSecurity)compound;
				var result = new MatchResult(true);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Passes currBs through unchanged once when the type matches.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzRowSecurity)
			{
				var c = (NzRowSecurity)compound;
				yield return bs;

			}
		}
		/// <summary>
		/// Pattern text is "(NzRowSecurity _)".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzRowSecurity");
			builder.Append(" _");
			builder.Append(")");
		}
	}
	#endregion

	#region Matchers NetezzaStat
	/// <summary>
	/// Stat always gets a type matcher. Semicolon is nullable, so the option matcher receives an
	/// atom matcher only when the pattern has a semicolon value, and null otherwise.
	/// </summary>
	public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzStat)xP;
		return Factory.CreateNzStatMatcher(PrepareTypeMatcher(xpast.Stat, ctxt), PrepareOptionTypeMatcher(false, xpast.Semicolon.HasValue ? PrepareAtomValueMatcher(xpast.Semicolon.Value, ctxt) : null));
	}
	/// <summary>
	/// Matches an NzStat on its Stat property first and then on whether, and how, it has a
	/// semicolon.
	/// </summary>
	public class NzStatMatcher : BaseTypeMatcher
	{
		private IMatcher StatPropMatcher;
		private OptionMatcher SemicolonPropMatcher;
		public NzStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
		{
			this.StatPropMatcher = StatPropMatcher;
			this.SemicolonPropMatcher = SemicolonPropMatcher;
		}
		/// <summary>
		/// Stat is matched before Semicolon, so when both disagree the caller sees Stat's failure.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzStat)
			{
				var c = (NzStat)compound;
				var result = new MatchResult(true);
				var r = StatPropMatcher.MatchCompound(c.Stat);
				if (!r.Success) return r;
				result = result.Combine(r);
				// Same presence rule as Hash in NzDistributeOnHashMatcher. For example, a pattern
				// without a semicolon against a node with one fails here even if Stat matched.
				if (c.Semicolon.HasValue && SemicolonPropMatcher.Specified)
				{
					r = SemicolonPropMatcher.Matcher.MatchAtom(c.Semicolon.Value);
				}
				else if (!c.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
				{
					r = new MatchResult(true);
				}
				else r = MatchResult.Fail;
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Stat-major nesting: each Stat solution is extended by the semicolon check and each
		/// resulting state is yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzStat)
			{
				var c = (NzStat)compound;
				foreach (var r1 in StatPropMatcher.MultiMatchCompound(c.Stat, bs, ctxt))
				{
					bs = r1;
					// The presence test does not depend on r1, so if it fails for the first Stat
					// solution it fails for all of them. The break then ends the whole enumeration
					// with nothing yielded.
					IEnumerable<IMatchResult> fst;
					if (c.Semicolon.HasValue && SemicolonPropMatcher.Specified)
					{
						fst = SemicolonPropMatcher.Matcher.MultiMatchAtom(c.Semicolon.Value, bs, ctxt);
					}
					else if (!c.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
					{
						// Both sides lack a semicolon, so the Stat state is yielded as is.
						fst = MatchResult.SingleElementSequence(bs);
					}
					else break;
					foreach (var r2 in fst)
					{
						bs = r2;
						yield return bs;
					}

				}
			}
		}
		/// <summary>
		/// With sub-patterns S and M this appends "(NzStat _: ((@`_.Stat` :S)&amp;(@`_.Semicolon`
		/// :M)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzStat");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Stat` :");
			StatPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Semicolon` :");
			SemicolonPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion
	#region Metodos DoubleDotIdentifierMatcher
	/// <summary>
	/// Builds separate type matchers for the Left and Right parts of an NzDoubleDotIdentifier
	/// pattern.
	/// </summary>
	public virtual IMatcher PrepareDoubleDotIdentifierMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzDoubleDotIdentifier)xP;
		return Factory.CreateNzDoubleDotIdentifierMatcher(PrepareTypeMatcher(xpast.Left, ctxt), PrepareTypeMatcher(xpast.Right, ctxt));
	}
	/// <summary>
	/// Matches an NzDoubleDotIdentifier when both Left and Right match their own sub-matchers.
	/// </summary>
	public class NzDoubleDotIdentifierMatcher : BaseTypeMatcher
	{
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;
		public NzDoubleDotIdentifierMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}
		/// <summary>
		/// Left is checked before Right. A Left failure returns at once, and Right's result is
		/// folded into a result that already holds Left's.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzDoubleDotIdentifier)
			{
				var c = (NzDoubleDotIdentifier)compound;
				var result = new MatchResult(true);
				var r = LeftPropMatcher.MatchCompound(c.Left);
				if (!r.Success) return r;
				result = result.Combine(r);
				r = RightPropMatcher.MatchCompound(c.Right);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Every Right solution is tried from each Left state, so the output is the cross product
		/// in Left-major order.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzDoubleDotIdentifier)
			{
				var c = (NzDoubleDotIdentifier)compound;
				foreach (var r1 in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					// Resetting from r1 each pass keeps states from one Right solution out of the
					// next Left solution.
					bs = r1;
					foreach (var r2 in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r2;
						yield return bs;
					}

				}
			}
		}
		/// <summary>
		/// With sub-patterns L and R this appends "(NzDoubleDotIdentifier _: ((@`_.Left`
		/// :L)&amp;(@`_.Right` :R)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzDoubleDotIdentifier");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	#endregion

	#region Metodos SetCatalogStatementMatcher
	/// <summary>
	/// Prepares the matcher for the Name property of an NzSetCatalogStatement pattern.
	/// </summary>
	public virtual IMatcher PrepareSetCatalogStatementMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var xpast = (NzSetCatalogStatement)xP;
		return Factory.CreateNzSetCatalogStatementMatcher(PrepareTypeMatcher(xpast.Name, ctxt));
	}
	/// <summary>
	/// Matches an NzSetCatalogStatement node on its Name.
	/// </summary>
	public class NzSetCatalogStatementMatcher : BaseTypeMatcher
	{
		private IMatcher NamePropMatcher;
		public NzSetCatalogStatementMatcher(IMatcher NamePropMatcher)
		{
			this.NamePropMatcher = NamePropMatcher;
		}
		/// <summary>
		/// A failing Name result is returned unchanged, and success is folded into a new successful
		/// result.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is NzSetCatalogStatement)
			{
				var c = (NzSetCatalogStatement)compound;
				var result = new MatchResult(true);
				var r = NamePropMatcher.MatchCompound(c.Name);
				if (!r.Success) return r;
				result = result.Combine(r);
				return result;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields one state per Name solution, and nothing for other node types.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is NzSetCatalogStatement)
			{
				var c = (NzSetCatalogStatement)compound;
				foreach (var r in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
				{
					bs = r;
					yield return bs;
				}

			}
		}
		/// <summary>
		/// With a Name sub-pattern N this appends "(NzSetCatalogStatement _: ((@`_.Name` :N)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("NzSetCatalogStatement");
			builder.Append(" _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	#endregion


}
