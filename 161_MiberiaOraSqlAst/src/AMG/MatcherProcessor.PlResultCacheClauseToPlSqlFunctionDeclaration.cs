/*
 * Matchers for a set of Oracle PL/SQL AST node types, each testing a node's runtime type and then
 * handing each property to a sub-matcher supplied through its constructor. Match returns one
 * result: it starts from success, combines each property's result in turn and returns the first
 * failing one unchanged. MultiMatchCompound walks the properties as nested lazy enumerations,
 * threading the binding state from each result into the next property, so every combination of
 * property matches is yielded. GenerateMatchinePattern writes a textual pattern of the form (Type
 * _: ((@`_.Prop` : sub) & ...)). Optional properties go through an OptionMatcher whose presence
 * must agree with the node, and choice properties through a ChoiceMatcher whose Kind must equal
 * the node's.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	#region  BaseMatchers

	public partial class OraPlRecordCallMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Writes the record-call node's pattern by delegating the RecordCall property to its
		/// sub-matcher; the three closing parentheses balance the opening "(", ": (" and "("
		/// appended before the property.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlRecordCall _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.RecordCall` :");
			this.RecordCallPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a result-cache clause node whose optional ReliesOn part is checked by an
	/// OptionMatcher.
	/// </summary>
	public class OraPlResultCacheClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Specified says whether the pattern expects ReliesOn to be present; Matcher is read only
		/// when it is, so an unspecified option is never dereferenced.
		/// </summary>
		private  OptionMatcher ReliesOnPropMatcher;
		public OraPlResultCacheClauseMatcher( OptionMatcher ReliesOnPropMatcher) : base()
		{
			this.ReliesOnPropMatcher = ReliesOnPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			// Any compound of another type fails at once, without looking at properties.
			if (compound is OraPlResultCacheClause)
			{
				IMatchResult mrPros;
				var o = (OraPlResultCacheClause)compound;
				// Starting from success lets Combine fold in each property result; a node with no
				// failing property ends up with the combined bindings.
				mrRes = new MatchResult(true);
				// Presence must agree on both sides: node has ReliesOn and pattern specifies it,
				// delegate to the sub-matcher; neither has it, succeed with no bindings; one has
				// it and the other not, fail.
				if (o.ReliesOn.HasValue && this.ReliesOnPropMatcher.Specified)
				{
					mrPros = this.ReliesOnPropMatcher.Matcher.MatchCompound(o.ReliesOn.Value);
				}
				else if (!o.ReliesOn.HasValue && !this.ReliesOnPropMatcher.Specified)
				{
					mrPros = new MatchResult(true);
				}
				else
				{
					mrPros = MatchResult.Fail;
				}
				// The failing result is returned as is, so callers see the property's own failure
				// rather than a combined one.
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		/// <summary>
		/// Lazy generator: yields nothing when the type differs or when presence disagrees, and
		/// yields currBs unchanged exactly once when both sides lack ReliesOn.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlResultCacheClause)
			{
				var o = (OraPlResultCacheClause)compound;
				IEnumerable<IMatchResult> matcherGenerator;
				if (o.ReliesOn.HasValue && this.ReliesOnPropMatcher.Specified)
				{
					matcherGenerator = this.ReliesOnPropMatcher.Matcher.MultiMatchCompound(o.ReliesOn.Value, bs, ctxt);
				}
				else if (o.ReliesOn.HasValue || this.ReliesOnPropMatcher.Specified)
				{
					yield break;
				}
				else
				{
					// Wrapping the current bindings in a one-item sequence lets the absent case
					// share the loop below, yielding them unchanged.
					matcherGenerator = MatchResult.SingleElementSequence(bs);
				}
				foreach (var mrPros in matcherGenerator)
				{
					// Each alternative from the sub-matcher replaces bs before being yielded, so
					// callers receive the bindings extended by this property.
					bs = mrPros;
					yield return bs;
				}
			}
		}

		/// <summary>
		/// ReliesOn is the only property, so the pattern has a single group and no "&amp;"
		/// separator; the option matcher writes its own form for specified or unspecified.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlResultCacheClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ReliesOn` :");
			this.ReliesOnPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Same presence-agreement scheme as the result-cache clause matcher, applied to the optional
	/// DatasourceList of a relies-on node.
	/// </summary>
	public class OraPlResultReliesOnMatcher : BaseTypeMatcher
	{
		private  OptionMatcher DatasourceListPropMatcher;
		public OraPlResultReliesOnMatcher( OptionMatcher DatasourceListPropMatcher) : base()
		{
			this.DatasourceListPropMatcher = DatasourceListPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlResultReliesOn)
			{
				IMatchResult mrPros;
				var o = (OraPlResultReliesOn)compound;
				mrRes = new MatchResult(true);
				// Example: a node with a DatasourceList against an unspecified option falls to the
				// else branch and fails; a node without one against an unspecified option
				// succeeds.
				if (o.DatasourceList.HasValue && this.DatasourceListPropMatcher.Specified)
				{
					mrPros = this.DatasourceListPropMatcher.Matcher.MatchCompound(o.DatasourceList.Value);
				}
				else if (!o.DatasourceList.HasValue && !this.DatasourceListPropMatcher.Specified)
				{
					mrPros = new MatchResult(true);
				}
				else
				{
					mrPros = MatchResult.Fail;
				}
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlResultReliesOn)
			{
				var o = (OraPlResultReliesOn)compound;
				IEnumerable<IMatchResult> matcherGenerator;
				if (o.DatasourceList.HasValue && this.DatasourceListPropMatcher.Specified)
				{
					matcherGenerator = this.DatasourceListPropMatcher.Matcher.MultiMatchCompound(o.DatasourceList.Value, bs, ctxt);
				}
				else if (o.DatasourceList.HasValue || this.DatasourceListPropMatcher.Specified)
				{
					yield break;
				}
				else
				{
					matcherGenerator = MatchResult.SingleElementSequence(bs);
				}
				foreach (var mrPros in matcherGenerator)
				{
					bs = mrPros;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlResultReliesOn _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.DatasourceList` :");
			this.DatasourceListPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a bulk-collect-into clause by running a sequence matcher over its Arguments list.
	/// </summary>
	public class OraPlBulkCollectIntoClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// A sequence matcher over SqlArgumentBase items, called with a start index rather than a
		/// single compound.
		/// </summary>
		private  ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher;
		public OraPlBulkCollectIntoClauseMatcher( ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher) : base()
		{
			this.ArgumentsPropMatcher = ArgumentsPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlBulkCollectIntoClause)
			{
				IMatchResult mrPros;
				var o = (OraPlBulkCollectIntoClause)compound;
				mrRes = new MatchResult(true);
				// Matching begins at index 0 of Arguments; how much of the list must be covered is
				// decided by the sequence matcher.
				mrPros = this.ArgumentsPropMatcher.Match(0, o.Arguments);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlBulkCollectIntoClause)
			{
				var o = (OraPlBulkCollectIntoClause)compound;
				// Each alternative way the sequence matcher fits the arguments, starting from
				// index 0 and the current bindings, is passed on in turn.
				foreach (var mrPros in this.ArgumentsPropMatcher.MultiMatch(0,
					o.Arguments, bs, ctxt))
				{
					bs = mrPros;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlBulkCollectIntoClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Arguments` :");
			this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a bulk collection item whose Item property is a two-way choice, held in Value1 or
	/// Value2 according to its Kind.
	/// </summary>
	public class OraPlBulkCollectionItemMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// The ChoiceMatcher's Kind picks which alternative of Item the pattern expects, and its
		/// Matcher is applied to that alternative's value.
		/// </summary>
		private  ChoiceMatcher ItemPropMatcher;
		public OraPlBulkCollectionItemMatcher( ChoiceMatcher ItemPropMatcher) : base()
		{
			this.ItemPropMatcher = ItemPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlBulkCollectionItem)
			{
				IMatchResult mrPros;
				var o = (OraPlBulkCollectionItem)compound;
				mrRes = new MatchResult(true);
				// Kinds must be equal before any value is looked at; a pattern for kind 1 never
				// matches an item of kind 2.
				if (o.Item.Kind == this.ItemPropMatcher.Kind)
				{
					// Kind 1 reads Value1 and kind 2 reads Value2; any other kind fails even when
					// both sides report the same kind.
					if (o.Item.Kind == 1)
					{
						mrPros = this.ItemPropMatcher.Matcher.MatchCompound(o.Item.Value1);
					}
					else if (o.Item.Kind == 2)
					{
						mrPros = this.ItemPropMatcher.Matcher.MatchCompound(o.Item.Value2);
					}
					else
					{
						mrPros = MatchResult.Fail;
					}
				}
				else
				{
					mrPros = MatchResult.Fail;
				}
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlBulkCollectionItem)
			{
				var o = (OraPlBulkCollectionItem)compound;
				// A kind mismatch skips the whole body, so the generator ends without yielding
				// anything.
				if (o.Item.Kind == this.ItemPropMatcher.Kind)
				{
					IEnumerable<IMatchResult> matcherGenerator;
					if (o.Item.Kind == 1)
					{
						matcherGenerator = this.ItemPropMatcher.Matcher.MultiMatchCompound(o.Item.Value1, bs, ctxt);
					}
					else if (o.Item.Kind == 2)
					{
						matcherGenerator = this.ItemPropMatcher.Matcher.MultiMatchCompound(o.Item.Value2, bs, ctxt);
					}
					else
					{
						// A kind other than 1 or 2 ends the sequence empty, matching the failure
						// Match gives for the same case.
						yield break;
					}
					foreach (var mrPros in matcherGenerator)
					{
						bs = mrPros;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlBulkCollectionItem _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Item` :");
			this.ItemPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a dynamic returning clause on two required properties: the Keyword atom, then the
	/// RetuningIntoClause compound.
	/// </summary>
	public class OraPlDynamicReturningClauseMatcher : BaseTypeMatcher
	{
		private  IMatcher KeywordPropMatcher;
		private  IMatcher RetuningIntoClausePropMatcher;
		public OraPlDynamicReturningClauseMatcher( IMatcher KeywordPropMatcher,  IMatcher RetuningIntoClausePropMatcher) : base()
		{
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.RetuningIntoClausePropMatcher = RetuningIntoClausePropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlDynamicReturningClause)
			{
				IMatchResult mrPros;
				var o = (OraPlDynamicReturningClause)compound;
				mrRes = new MatchResult(true);
				// Keyword is matched as an atom and the clause as a compound, so each sub-matcher
				// is called through the entry point that fits its value.
				mrPros = this.KeywordPropMatcher.MatchAtom(o.Keyword);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
				// The clause is checked only after the keyword matched; a keyword failure returns
				// before the clause is visited.
				mrPros = this.RetuningIntoClausePropMatcher.MatchCompound(o.RetuningIntoClause);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlDynamicReturningClause)
			{
				var o = (OraPlDynamicReturningClause)compound;
				// Nested loops give backtracking: for each way the keyword matches, every way the
				// clause matches under those bindings is yielded.
				foreach (var mrPros in this.KeywordPropMatcher.MultiMatchAtom(o.Keyword, bs,
					ctxt))
				{
					bs = mrPros;
					// The inner generator starts from the bindings just produced by the keyword,
					// so the clause's results extend them rather than the original currBs.
					foreach (var mrPros1 in this.RetuningIntoClausePropMatcher.MultiMatchCompound(
						o.RetuningIntoClause, bs, ctxt))
					{
						bs = mrPros1;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlDynamicReturningClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :");
			this.KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// "&" joins the two property groups, showing that both must match.
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.RetuningIntoClause` :");
			this.RetuningIntoClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a return-type attribute by passing its Type property as a compound to a single
	/// sub-matcher.
	/// </summary>
	public class OraPlReturnTypeAttributeMatcher : BaseTypeMatcher
	{
		private  IMatcher TypePropMatcher;
		public OraPlReturnTypeAttributeMatcher( IMatcher TypePropMatcher) : base()
		{
			this.TypePropMatcher = TypePropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlReturnTypeAttribute)
			{
				IMatchResult mrPros;
				var o = (OraPlReturnTypeAttribute)compound;
				mrRes = new MatchResult(true);
				mrPros = this.TypePropMatcher.MatchCompound(o.Type);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlReturnTypeAttribute)
			{
				var o = (OraPlReturnTypeAttribute)compound;
				// Every alternative from the Type sub-matcher is forwarded unchanged apart from
				// becoming the new bs.
				foreach (var mrPros in this.TypePropMatcher.MultiMatchCompound(o.Type, bs,
					ctxt))
				{
					bs = mrPros;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlReturnTypeAttribute _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Type` :");
			this.TypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a routine body: the IsAsKeyword atom first, then the SourceBody compound, both
	/// required.
	/// </summary>
	public class OraPlRoutineBodyMatcher : BaseTypeMatcher
	{
		private  IMatcher IsAsKeywordPropMatcher;
		private  IMatcher SourceBodyPropMatcher;
		public OraPlRoutineBodyMatcher( IMatcher IsAsKeywordPropMatcher,  IMatcher SourceBodyPropMatcher) : base()
		{
			this.IsAsKeywordPropMatcher = IsAsKeywordPropMatcher;
			this.SourceBodyPropMatcher = SourceBodyPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlRoutineBody)
			{
				IMatchResult mrPros;
				var o = (OraPlRoutineBody)compound;
				mrRes = new MatchResult(true);
				// The keyword is an atom, matched through MatchAtom; a failure here returns before
				// SourceBody is visited.
				mrPros = this.IsAsKeywordPropMatcher.MatchAtom(o.IsAsKeyword);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
				mrPros = this.SourceBodyPropMatcher.MatchCompound(o.SourceBody);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlRoutineBody)
			{
				var o = (OraPlRoutineBody)compound;
				foreach (var mrPros in this.IsAsKeywordPropMatcher.MultiMatchAtom(o.IsAsKeyword,
					bs, ctxt))
				{
					bs = mrPros;
					// For each keyword alternative the body is matched from that alternative's
					// bindings; two keyword results with three body results each would yield six.
					foreach (var mrPros1 in this.SourceBodyPropMatcher.MultiMatchCompound(o.SourceBody,
						bs, ctxt))
					{
						bs = mrPros1;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlRoutineBody _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.IsAsKeyword` :");
			this.IsAsKeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.SourceBody` :");
			this.SourceBodyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a sharing clause on its Keyword atom alone.
	/// </summary>
	public class OraPlSharingClauseMatcher : BaseTypeMatcher
	{
		private  IMatcher KeywordPropMatcher;
		public OraPlSharingClauseMatcher( IMatcher KeywordPropMatcher) : base()
		{
			this.KeywordPropMatcher = KeywordPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlSharingClause)
			{
				IMatchResult mrPros;
				var o = (OraPlSharingClause)compound;
				mrRes = new MatchResult(true);
				mrPros = this.KeywordPropMatcher.MatchAtom(o.Keyword);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlSharingClause)
			{
				var o = (OraPlSharingClause)compound;
				// Each way the keyword atom matches becomes one yielded result; no other property
				// is involved.
				foreach (var mrPros in this.KeywordPropMatcher.MultiMatchAtom(o.Keyword, bs,
					ctxt))
				{
					bs = mrPros;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlSharingClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :");
			this.KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches a PL/SQL block: an optional DeclareSection under the presence-agreement rule, then
	/// the required Body.
	/// </summary>
	public class OraPlSqlBlockMatcher : BaseTypeMatcher
	{
		private  OptionMatcher DeclareSectionPropMatcher;
		private  IMatcher BodyPropMatcher;
		public OraPlSqlBlockMatcher( OptionMatcher DeclareSectionPropMatcher,  IMatcher BodyPropMatcher) : base()
		{
			this.DeclareSectionPropMatcher = DeclareSectionPropMatcher;
			this.BodyPropMatcher = BodyPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlSqlBlock)
			{
				IMatchResult mrPros;
				var o = (OraPlSqlBlock)compound;
				mrRes = new MatchResult(true);
				// Same rule as the other option properties: both present delegate, both absent
				// succeed, any disagreement fails.
				if (o.DeclareSection.HasValue && this.DeclareSectionPropMatcher.Specified)
				{
					mrPros = this.DeclareSectionPropMatcher.Matcher.MatchCompound(o.DeclareSection.Value);
				}
				else if (!o.DeclareSection.HasValue && !this.DeclareSectionPropMatcher.Specified)
				{
					mrPros = new MatchResult(true);
				}
				else
				{
					mrPros = MatchResult.Fail;
				}
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
				// Body is checked only once the declare section agreed; a block whose
				// DeclareSection disagrees with the pattern fails without its body being examined.
				mrPros = this.BodyPropMatcher.MatchCompound(o.Body);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
			IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is OraPlSqlBlock)
			{
				var o = (OraPlSqlBlock)compound;
				IEnumerable<IMatchResult> matcherGenerator;
				if (o.DeclareSection.HasValue && this.DeclareSectionPropMatcher.Specified)
				{
					matcherGenerator = this.DeclareSectionPropMatcher.Matcher.MultiMatchCompound(o.DeclareSection.Value, bs, ctxt);
				}
				else if (o.DeclareSection.HasValue || this.DeclareSectionPropMatcher.Specified)
				{
					yield break;
				}
				else
				{
					matcherGenerator = MatchResult.SingleElementSequence(bs);
				}
				foreach (var mrPros in matcherGenerator)
				{
					bs = mrPros;
					// Each declare-section alternative, or the unchanged bindings when neither
					// side has one, seeds a separate run of the body matcher, and every body
					// result is yielded.
					foreach (var mrPros1 in this.BodyPropMatcher.MultiMatchCompound(o.Body,
						bs, ctxt))
					{
						bs = mrPros1;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraPlSqlBlock _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.DeclareSection` :");
			this.DeclareSectionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// Both property groups are joined by "&"; the declare-section group is written even
			// when unspecified, using the option matcher's own form.
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Body` :");
			this.BodyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	public partial class OraPlSqlFunctionDeclarationMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Sub-matcher for the single FunctionDeclaration property, applied to it as a compound.
		/// </summary>
		private  IMatcher FunctionDeclarationPropMatcher;
		public OraPlSqlFunctionDeclarationMatcher( IMatcher FunctionDeclarationPropMatcher) : base()
		{
			this.FunctionDeclarationPropMatcher = FunctionDeclarationPropMatcher;
		}
		/// <summary>
		/// Type test first, then delegation to the FunctionDeclaration sub-matcher; its failure is
		/// returned directly and its success is folded into the initial success result.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mrRes;
			if (compound is OraPlSqlFunctionDeclaration)
			{
				IMatchResult mrPros;
				var o = (OraPlSqlFunctionDeclaration)compound;
				mrRes = new MatchResult(true);
				mrPros = this.FunctionDeclarationPropMatcher.MatchCompound(o.FunctionDeclaration);
				if (!mrPros.Success)
					return mrPros;
				mrRes = mrRes.Combine(mrPros);
			}
			else
			{
				mrRes = MatchResult.Fail;
			}
			return mrRes;
		}
	}
	#endregion
}
