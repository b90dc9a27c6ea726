/*
 * Structural matchers for a group of AST node types, each of which tests a node against a pattern
 * built from one sub-matcher per property. Every matcher first checks the node's runtime type and
 * then visits the properties in a fixed order. Optional properties go through an OptionMatcher,
 * whose Specified flag must agree with whether the node has a value. Choice properties go through
 * a ChoiceMatcher, whose Kind must equal the node's Kind. Match returns one combined result and
 * stops at the first failure. MultiMatchCompound passes a binding result through nested
 * enumerations and yields every combination that survives; GenerateMatchinePattern writes the same
 * structure out as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

	public partial class OraVarrayStorageClauseMatcher : BaseTypeMatcher
	{

		/// <summary>
		/// Single-result match: starts from a successful neutral result, folds in each property's
		/// result with Combine, and returns the first failing result unchanged so the caller sees
		/// that failure rather than a generic one.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is OraVarrayStorageClause)
			{
				OraVarrayStorageClause c = (OraVarrayStorageClause) compound;
				IMatchResult ts = new MatchResult(true);
				IMatchResult rs;
				// Presence rule for an optional property: a present value needs a specified
				// sub-pattern, and an absent value needs an unspecified one. For example, a node
				// with no SecureOrBasicFile against a pattern that specifies one falls to the else
				// branch and fails.
				if (c.SecureOrBasicFile.HasValue && SecureOrBasicFilePropMatcher.Specified)
				{
					rs = SecureOrBasicFilePropMatcher.Matcher.MatchAtom(c.SecureOrBasicFile.Value);
				}
				else if (!c.SecureOrBasicFile.HasValue && !SecureOrBasicFilePropMatcher.Specified)
				{
					// Both sides absent counts as a trivial success, so the property adds nothing
					// to the combined result.
					rs = new MatchResult(true);
				}
				else
				{
					return MatchResult.Fail;
				}
				// Short-circuits before the second property is examined, so later sub-matchers are
				// never called once an earlier one fails.
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				// Same presence rule for the second property, except the value is a compound and
				// goes through MatchCompound rather than MatchAtom.
				if (c.LobSegnameOrLobParameters.HasValue && LobSegnameOrLobParametersPropMatcher.Specified)
				{
					rs = LobSegnameOrLobParametersPropMatcher.Matcher.MatchCompound(c.LobSegnameOrLobParameters.Value);
				}
				else if (!c.LobSegnameOrLobParameters.HasValue && !LobSegnameOrLobParametersPropMatcher.Specified)
				{
					rs = new MatchResult(true);
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				return ts;
			}

			// Any node of another type fails outright, without consulting the sub-matchers.
			return MatchResult.Fail;
		}

		/// <summary>
		/// Backtracking match: currBs is the binding state so far, and each sub-matcher may produce
		/// several extended states. Nesting the loops yields the cross product in property order.
		/// If the first property yields two states and the second yields three for each, up to six
		/// results come out.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is OraVarrayStorageClause)
			{
				OraVarrayStorageClause c = (OraVarrayStorageClause) compound;				IEnumerable<IMatchResult> ts;
				if (c.SecureOrBasicFile.HasValue && SecureOrBasicFilePropMatcher.Specified)
				{
					ts = SecureOrBasicFilePropMatcher.Matcher.MultiMatchAtom(c.SecureOrBasicFile.Value, bs, ctxt);
				}
				else if (!c.SecureOrBasicFile.HasValue && !SecureOrBasicFilePropMatcher.Specified)
				{
					// An absent property on both sides passes the incoming state through unchanged
					// as a one-element sequence, so the next loop still runs once.
					ts = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					// A presence mismatch produces an empty sequence, meaning no match at all.
					yield break;
				}
				foreach (IMatchResult rs in ts) {					IEnumerable<IMatchResult> us;
					// Each outer candidate becomes the starting state for the second property, so
					// bindings made by the first sub-matcher are visible to the second.
					bs = rs;
					if (c.LobSegnameOrLobParameters.HasValue && LobSegnameOrLobParametersPropMatcher.Specified)
					{
						us = LobSegnameOrLobParametersPropMatcher.Matcher.MultiMatchCompound(c.LobSegnameOrLobParameters.Value, bs, ctxt);
					}
					else if (!c.LobSegnameOrLobParameters.HasValue && !LobSegnameOrLobParametersPropMatcher.Specified)
					{
						us = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// The presence check does not depend on the current binding, so if it
						// fails here it fails for every candidate. Leaving the loop therefore ends
						// the sequence with nothing yielded.
						break;
					}
					foreach (IMatchResult vs in us) {
						bs = vs;
						yield return bs;
					}				}
			}		}

		/// <summary>
		/// Emits the node type, then each property pattern joined by &amp;. The shape is
		/// (OraVarrayStorageClause _: ((@`_.SecureOrBasicFile`
		/// :X)&amp;(@`_.LobSegnameOrLobParameters` :Y))), where X and Y are written by the
		/// sub-matchers.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraVarrayStorageClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.SecureOrBasicFile` :");
			(SecureOrBasicFilePropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.LobSegnameOrLobParameters` :");
			(LobSegnameOrLobParametersPropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher with one optional compound property followed by one required compound property.
	/// </summary>
	public class OraVarrayStorageLobSegmentMatcher : BaseTypeMatcher
	{

		private OptionMatcher SegmentNamePropMatcher;
		/// <summary>
		/// A plain IMatcher rather than an OptionMatcher, so this property is matched on every node
		/// that reaches it, with no presence check.
		/// </summary>
		private IMatcher LobStorageParametersPropMatcher;
		public OraVarrayStorageLobSegmentMatcher(OptionMatcher SegmentNamePropMatcher, IMatcher LobStorageParametersPropMatcher)
		{
			this.SegmentNamePropMatcher = SegmentNamePropMatcher;
			this.LobStorageParametersPropMatcher = LobStorageParametersPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is OraVarrayStorageLobSegment)
			{
				OraVarrayStorageLobSegment c = (OraVarrayStorageLobSegment) compound;
				IMatchResult ts = new MatchResult(true);
				IMatchResult rs;
				if (c.SegmentName.HasValue && SegmentNamePropMatcher.Specified)
				{
					rs = SegmentNamePropMatcher.Matcher.MatchCompound(c.SegmentName.Value);
				}
				else if (!c.SegmentName.HasValue && !SegmentNamePropMatcher.Specified)
				{
					rs = new MatchResult(true);
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				// The required property is matched directly on the node's value.
				rs = LobStorageParametersPropMatcher.MatchCompound(c.LobStorageParameters);
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				return ts;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is OraVarrayStorageLobSegment)
			{
				OraVarrayStorageLobSegment c = (OraVarrayStorageLobSegment) compound;				IEnumerable<IMatchResult> ts;
				if (c.SegmentName.HasValue && SegmentNamePropMatcher.Specified)
				{
					ts = SegmentNamePropMatcher.Matcher.MultiMatchCompound(c.SegmentName.Value, bs, ctxt);
				}
				else if (!c.SegmentName.HasValue && !SegmentNamePropMatcher.Specified)
				{
					ts = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}
				foreach (IMatchResult rs in ts) {
					bs = rs;
					// The required property's sub-matcher is applied to every state produced by
					// the optional one, and each of its results is yielded.
					foreach (IMatchResult us in LobStorageParametersPropMatcher.MultiMatchCompound(c.LobStorageParameters, bs, ctxt)) {
						bs = us;
						yield return bs;
					}				}
			}		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraVarrayStorageLobSegment _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.SegmentName` :");
			(SegmentNamePropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.LobStorageParameters` :");
			(LobStorageParametersPropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher with four properties in the order Column (optional atom), ColumnName (required),
	/// XMLTypeStorage (optional) and XMLSchemaSpec (optional). Both the single match and the
	/// enumerating match follow this same order.
	/// </summary>
	public class OraXMLTypeColumnPropertiesMatcher : BaseTypeMatcher
	{

		private OptionMatcher ColumnPropMatcher;
		private IMatcher ColumnNamePropMatcher;
		private OptionMatcher XMLTypeStoragePropMatcher;
		private OptionMatcher XMLSchemaSpecPropMatcher;
		public OraXMLTypeColumnPropertiesMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, OptionMatcher XMLTypeStoragePropMatcher, OptionMatcher XMLSchemaSpecPropMatcher)
		{
			this.ColumnPropMatcher = ColumnPropMatcher;
			this.ColumnNamePropMatcher = ColumnNamePropMatcher;
			this.XMLTypeStoragePropMatcher = XMLTypeStoragePropMatcher;
			this.XMLSchemaSpecPropMatcher = XMLSchemaSpecPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is OraXMLTypeColumnProperties)
			{
				OraXMLTypeColumnProperties c = (OraXMLTypeColumnProperties) compound;
				IMatchResult ts = new MatchResult(true);
				IMatchResult rs;
				if (c.Column.HasValue && ColumnPropMatcher.Specified)
				{
					rs = ColumnPropMatcher.Matcher.MatchAtom(c.Column.Value);
				}
				else if (!c.Column.HasValue && !ColumnPropMatcher.Specified)
				{
					rs = new MatchResult(true);
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				// ColumnName has no presence test and is always matched once the Column check has
				// passed.
				rs = ColumnNamePropMatcher.MatchCompound(c.ColumnName);
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				if (c.XMLTypeStorage.HasValue && XMLTypeStoragePropMatcher.Specified)
				{
					rs = XMLTypeStoragePropMatcher.Matcher.MatchCompound(c.XMLTypeStorage.Value);
				}
				else if (!c.XMLTypeStorage.HasValue && !XMLTypeStoragePropMatcher.Specified)
				{
					rs = new MatchResult(true);
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				if (c.XMLSchemaSpec.HasValue && XMLSchemaSpecPropMatcher.Specified)
				{
					rs = XMLSchemaSpecPropMatcher.Matcher.MatchCompound(c.XMLSchemaSpec.Value);
				}
				else if (!c.XMLSchemaSpec.HasValue && !XMLSchemaSpecPropMatcher.Specified)
				{
					rs = new MatchResult(true);
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				return ts;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is OraXMLTypeColumnProperties)
			{
				OraXMLTypeColumnProperties c = (OraXMLTypeColumnProperties) compound;				IEnumerable<IMatchResult> ts;
				if (c.Column.HasValue && ColumnPropMatcher.Specified)
				{
					ts = ColumnPropMatcher.Matcher.MultiMatchAtom(c.Column.Value, bs, ctxt);
				}
				else if (!c.Column.HasValue && !ColumnPropMatcher.Specified)
				{
					ts = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}
				foreach (IMatchResult rs in ts) {
					bs = rs;
					// Each ColumnName binding starts a new round of the two remaining optional
					// properties.
					foreach (IMatchResult us in ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, bs, ctxt)) {						IEnumerable<IMatchResult> vs;
						bs = us;
						if (c.XMLTypeStorage.HasValue && XMLTypeStoragePropMatcher.Specified)
						{
							vs = XMLTypeStoragePropMatcher.Matcher.MultiMatchCompound(c.XMLTypeStorage.Value, bs, ctxt);
						}
						else if (!c.XMLTypeStorage.HasValue && !XMLTypeStoragePropMatcher.Specified)
						{
							vs = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// Ends the whole iterator, not just this loop. The presence mismatch
							// is independent of the binding, so the outer candidates left
							// unvisited would all have failed the same way.
							yield break;
						}
						foreach (IMatchResult ws in vs) {							IEnumerable<IMatchResult> xs;
							bs = ws;
							if (c.XMLSchemaSpec.HasValue && XMLSchemaSpecPropMatcher.Specified)
							{
								xs = XMLSchemaSpecPropMatcher.Matcher.MultiMatchCompound(c.XMLSchemaSpec.Value, bs, ctxt);
							}
							else if (!c.XMLSchemaSpec.HasValue && !XMLSchemaSpecPropMatcher.Specified)
							{
								xs = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								// Same reasoning as above for XMLSchemaSpec: the mismatch would
								// recur for every binding, so stopping yields no fewer matches.
								yield break;
							}
							foreach (IMatchResult ys in xs) {
								bs = ys;
								yield return bs;
							}						}
					}				}
			}		}

		/// <summary>
		/// Writes the four property patterns joined by &amp;, in the same order in which the match
		/// methods visit them.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraXMLTypeColumnProperties _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Column` :");
			(ColumnPropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ColumnName` :");
			(ColumnNamePropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.XMLTypeStorage` :");
			(XMLTypeStoragePropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.XMLSchemaSpec` :");
			(XMLSchemaSpecPropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for a node whose only property is a two-way choice, tagged by Kind.
	/// </summary>
	public class OraXMLTypeStorageMatcher : BaseTypeMatcher
	{

		private ChoiceMatcher StoreOptionsPropMatcher;
		public OraXMLTypeStorageMatcher(ChoiceMatcher StoreOptionsPropMatcher)
		{
			this.StoreOptionsPropMatcher = StoreOptionsPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is OraXMLTypeStorage)
			{
				OraXMLTypeStorage c = (OraXMLTypeStorage) compound;
				IMatchResult ts = new MatchResult(true);
				IMatchResult rs;
				// The branch taken by the pattern must equal the node's branch. For example, a
				// node with Kind 2 against a matcher with Kind 1 fails before any value is
				// examined.
				if (c.StoreOptions.Kind == StoreOptionsPropMatcher.Kind)
				{
					if (c.StoreOptions.Kind == 1)
					{
						// Both branches use the same sub-matcher. Only the value handed to it
						// differs: Value1 or Value2, according to Kind.
						rs = StoreOptionsPropMatcher.Matcher.MatchCompound(c.StoreOptions.Value1);
					}
					else if (c.StoreOptions.Kind == 2)
					{
						rs = StoreOptionsPropMatcher.Matcher.MatchCompound(c.StoreOptions.Value2);
					}
					else
					{
						// A Kind that equals the matcher's Kind but is neither 1 nor 2 becomes a
						// failed result, which the next check returns.
						rs = MatchResult.Fail;
					}
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				return ts;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is OraXMLTypeStorage)
			{
				OraXMLTypeStorage c = (OraXMLTypeStorage) compound;
				// On a Kind mismatch the if body is skipped and the iterator ends, so the sequence
				// is empty.
				if (c.StoreOptions.Kind == StoreOptionsPropMatcher.Kind)
				{					IEnumerable<IMatchResult> ts;
					if (c.StoreOptions.Kind == 1)
					{
						ts = StoreOptionsPropMatcher.Matcher.MultiMatchCompound(c.StoreOptions.Value1, bs, ctxt);
					}
					else if (c.StoreOptions.Kind == 2)
					{
						ts = StoreOptionsPropMatcher.Matcher.MultiMatchCompound(c.StoreOptions.Value2, bs, ctxt);
					}
					else
					{
						// An unrecognised Kind also yields nothing.
						yield break;
					}
					foreach (IMatchResult rs in ts) {
						bs = rs;
						yield return bs;
					}				}
			}		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraXMLTypeStorage _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.StoreOptions` :");
			(StoreOptionsPropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for a node with a single required compound property; the property's result is the
	/// whole outcome.
	/// </summary>
	public class OraAsSubqueryMatcher : BaseTypeMatcher
	{

		private IMatcher TableSubqueryPropMatcher;
		public OraAsSubqueryMatcher(IMatcher TableSubqueryPropMatcher)
		{
			this.TableSubqueryPropMatcher = TableSubqueryPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is OraAsSubquery)
			{
				OraAsSubquery c = (OraAsSubquery) compound;
				IMatchResult ts = new MatchResult(true);
				IMatchResult rs;
				rs = TableSubqueryPropMatcher.MatchCompound(c.TableSubquery);
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				return ts;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is OraAsSubquery)
			{
				OraAsSubquery c = (OraAsSubquery) compound;
				// Every binding produced for TableSubquery is yielded as it is, since no other
				// property follows.
				foreach (IMatchResult rs in TableSubqueryPropMatcher.MultiMatchCompound(c.TableSubquery, bs, ctxt)) {
					bs = rs;
					yield return bs;
				}			}		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraAsSubquery _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TableSubquery` :");
			(TableSubqueryPropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for a node with two optional properties: No, an atom matched through MatchAtom, and
	/// Name, a compound matched through MatchCompound.
	/// </summary>
	public class OraFlashbackArchiveClauseMatcher : BaseTypeMatcher
	{

		private OptionMatcher NoPropMatcher;
		private OptionMatcher NamePropMatcher;
		public OraFlashbackArchiveClauseMatcher(OptionMatcher NoPropMatcher, OptionMatcher NamePropMatcher)
		{
			this.NoPropMatcher = NoPropMatcher;
			this.NamePropMatcher = NamePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is OraFlashbackArchiveClause)
			{
				OraFlashbackArchiveClause c = (OraFlashbackArchiveClause) compound;
				IMatchResult ts = new MatchResult(true);
				IMatchResult rs;
				// The node's No value and the pattern's No sub-pattern must be both present or
				// both absent. A present No with an unspecified pattern fails here.
				if (c.No.HasValue && NoPropMatcher.Specified)
				{
					rs = NoPropMatcher.Matcher.MatchAtom(c.No.Value);
				}
				else if (!c.No.HasValue && !NoPropMatcher.Specified)
				{
					rs = new MatchResult(true);
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				// Reached only when No agreed. Name is then checked under the same presence rule.
				if (c.Name.HasValue && NamePropMatcher.Specified)
				{
					rs = NamePropMatcher.Matcher.MatchCompound(c.Name.Value);
				}
				else if (!c.Name.HasValue && !NamePropMatcher.Specified)
				{
					rs = new MatchResult(true);
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				return ts;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is OraFlashbackArchiveClause)
			{
				OraFlashbackArchiveClause c = (OraFlashbackArchiveClause) compound;				IEnumerable<IMatchResult> ts;
				if (c.No.HasValue && NoPropMatcher.Specified)
				{
					ts = NoPropMatcher.Matcher.MultiMatchAtom(c.No.Value, bs, ctxt);
				}
				else if (!c.No.HasValue && !NoPropMatcher.Specified)
				{
					ts = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}
				foreach (IMatchResult rs in ts) {					IEnumerable<IMatchResult> us;
					bs = rs;
					if (c.Name.HasValue && NamePropMatcher.Specified)
					{
						us = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, bs, ctxt);
					}
					else if (!c.Name.HasValue && !NamePropMatcher.Specified)
					{
						us = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// The Name mismatch does not depend on the binding from No, so leaving the
						// loop ends the sequence with no results.
						break;
					}
					foreach (IMatchResult vs in us) {
						bs = vs;
						yield return bs;
					}				}
			}		}

		/// <summary>
		/// Written in the same order as the match methods use: No first, then Name.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraFlashbackArchiveClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.No` :");
			(NoPropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			(NamePropMatcher).GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	public partial class OraForExchangeOrSubqueryMatcher : BaseTypeMatcher
	{

		/// <summary>
		/// Matcher for a node holding one property that is a two-way choice. It follows the same
		/// Kind rules as the storage-options matcher above.
		/// </summary>
		private ChoiceMatcher ItemPropMatcher;
		public OraForExchangeOrSubqueryMatcher(ChoiceMatcher ItemPropMatcher)
		{
			this.ItemPropMatcher = ItemPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is OraForExchangeOrSubquery)
			{
				OraForExchangeOrSubquery c = (OraForExchangeOrSubquery) compound;
				IMatchResult ts = new MatchResult(true);
				IMatchResult rs;
				// Kinds must agree first. Only then is Value1 or Value2 matched, chosen by Kind 1
				// or 2 respectively.
				if (c.Item.Kind == ItemPropMatcher.Kind)
				{
					if (c.Item.Kind == 1)
					{
						rs = ItemPropMatcher.Matcher.MatchCompound(c.Item.Value1);
					}
					else if (c.Item.Kind == 2)
					{
						rs = ItemPropMatcher.Matcher.MatchCompound(c.Item.Value2);
					}
					else
					{
						// An agreeing Kind other than 1 or 2 becomes a failure that the check
						// below returns.
						rs = MatchResult.Fail;
					}
				}
				else
				{
					return MatchResult.Fail;
				}
				if (!rs.Success)
					return rs;
				ts = ts.Combine(rs);
				return ts;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is OraForExchangeOrSubquery)
			{
				OraForExchangeOrSubquery c = (OraForExchangeOrSubquery) compound;
				// A Kind mismatch leaves the iterator with nothing yielded; otherwise each binding
				// from the chosen branch is passed through.
				if (c.Item.Kind == ItemPropMatcher.Kind)
				{					IEnumerable<IMatchResult> ts;
					if (c.Item.Kind == 1)
					{
						ts = ItemPropMatcher.Matcher.MultiMatchCompound(c.Item.Value1, bs, ctxt);
					}
					else if (c.Item.Kind == 2)
					{
						ts = ItemPropMatcher.Matcher.MultiMatchCompound(c.Item.Value2, bs, ctxt);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult rs in ts) {
						bs = rs;
						yield return bs;
					}				}
			}		}
	}
}
