/*
 * Matches syntax tree nodes for column attributes, monitor privileges and permanent users against
 * patterns, with one nested matcher class per node type. Each class keeps the sub-matchers for its
 * node's properties, which it receives through the constructor. Match returns one combined result
 * for a node. MultiMatchCompound lazily yields every way the node can match, passing the running
 * result currBs into the property's sub-matcher. A node of any other type fails Match and yields
 * an empty sequence from MultiMatchCompound. GenerateMatchinePattern writes a text form of the
 * pattern, nesting each sub-matcher's own text inside the node's type name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public partial class TdConstraintAttributeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one result for each way the column-names list matches, starting at index 0 of
			/// the list and building on currBs. Because this is an iterator, nothing runs,
			/// including the type test, until the caller starts enumerating.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdConstraintAttribute)
				{
					var _compound = (TdConstraintAttribute) compound;
					
					// The sub-matcher receives currBs once, when this loop starts. Reassigning
					// previousMatch inside the loop only records the last result yielded and never
					// feeds it back into the running enumeration.
					foreach (var ret3 in ColumnNamesPropMatcher.MultiMatch(0, _compound.ColumnNames, previousMatch, ctxt))
					{
						previousMatch = ret3;
						yield return previousMatch;
					}
				}
			}
			/// <summary>
			/// For a sub-matcher that writes X, the output is "(TdConstraintAttribute _:
			/// ((@`_.ColumnNames` :X)))". The three parentheses opened before the sub-pattern are
			/// closed by the three appended after it, so the whole text stays balanced only if the
			/// sub-matcher's own text is balanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdConstraintAttribute _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.ColumnNames` :");
				ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node whose one compared property, DefaultClause, is a compound node, and
		/// delegates that comparison to the sub-matcher given at construction.
		/// </summary>
		public class TdDefaultClauseAttributeMatcher : BaseTypeMatcher
		{
			IMatcher DefaultClausePropMatcher;
			public TdDefaultClauseAttributeMatcher( IMatcher DefaultClausePropMatcher)
			{
				this.DefaultClausePropMatcher = DefaultClausePropMatcher;
			}
			/// <summary>
			/// The type test comes first, and a node of another type returns MatchResult.Fail
			/// without calling the sub-matcher. For a matching node the result starts as a success
			/// and absorbs the sub-matcher's result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdDefaultClauseAttribute)
				{
					var _compound = (TdDefaultClauseAttribute) compound;
					
					ret = new MatchResult(true);
					var auxRet = DefaultClausePropMatcher.MatchCompound(
					
					_compound.DefaultClause
					);
					// A failed sub-result is returned as it is, not replaced by MatchResult.Fail,
					// so the caller sees the sub-matcher's own failure and Combine only ever
					// receives successful results.
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			/// <summary>
			/// A node of another type yields no results at all, so the caller cannot tell a type
			/// mismatch from a sub-matcher that found no way to match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdDefaultClauseAttribute)
				{
					var _compound = (TdDefaultClauseAttribute) compound;
					
					foreach (var ret4 in DefaultClausePropMatcher.MultiMatchCompound(_compound.DefaultClause, previousMatch, ctxt))
					{
						previousMatch = ret4;
						yield return previousMatch;
					}
				}
			}
			/// <summary>
			/// Writes "(TdDefaultClauseAttribute _: ((@`_.DefaultClause` :X)))", where X is the
			/// sub-matcher's text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdDefaultClauseAttribute _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.DefaultClause` :");
				DefaultClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// Same shape as the default-clause matcher, except that QuotedString is passed to
		/// MatchAtom and MultiMatchAtom, so the sub-matcher must handle atom values.
		/// </summary>
		public class TdFormatDataTypeAttributeMatcher : BaseTypeMatcher
		{
			IMatcher QuotedStringPropMatcher;
			public TdFormatDataTypeAttributeMatcher( IMatcher QuotedStringPropMatcher)
			{
				this.QuotedStringPropMatcher = QuotedStringPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdFormatDataTypeAttribute)
				{
					var _compound = (TdFormatDataTypeAttribute) compound;
					
					ret = new MatchResult(true);
					// The atom form of the call is used here because QuotedString is compared as
					// an atom value rather than as a compound node.
					var auxRet = QuotedStringPropMatcher.MatchAtom(
					
					_compound.QuotedString
					);
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdFormatDataTypeAttribute)
				{
					var _compound = (TdFormatDataTypeAttribute) compound;
					
					// Each atom match yielded by the sub-matcher is passed straight through,
					// building on currBs.
					foreach (var ret5 in QuotedStringPropMatcher.MultiMatchAtom(_compound.QuotedString, previousMatch, ctxt))
					{
						previousMatch = ret5;
						yield return previousMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdFormatDataTypeAttribute _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.QuotedString` :");
				QuotedStringPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node by its Name property, which is compared as a compound node through the
		/// sub-matcher.
		/// </summary>
		public class TdNamedAttributeMatcher : BaseTypeMatcher
		{
			IMatcher NamePropMatcher;
			public TdNamedAttributeMatcher( IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdNamedAttribute)
				{
					var _compound = (TdNamedAttribute) compound;
					
					ret = new MatchResult(true);
					var auxRet = NamePropMatcher.MatchCompound(
					
					_compound.Name
					);
					// On failure the sub-matcher's result is returned without going through
					// Combine.
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdNamedAttribute)
				{
					var _compound = (TdNamedAttribute) compound;
					
					foreach (var ret6 in NamePropMatcher.MultiMatchCompound(_compound.Name, previousMatch, ctxt))
					{
						previousMatch = ret6;
						yield return previousMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdNamedAttribute _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// This node has no compared properties, so the match depends only on the node's runtime
		/// type.
		/// </summary>
		public class TdNoCompressAttributeMatcher : BaseTypeMatcher
		{
			public TdNoCompressAttributeMatcher()
			{
			}
			/// <summary>
			/// Succeeds for any TdNoCompressAttribute node and fails for every other type; no
			/// sub-matcher is involved.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdNoCompressAttribute)
				{
					var _compound = (TdNoCompressAttribute) compound;
					
					ret = new MatchResult(true);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			/// <summary>
			/// For a matching node this yields currBs unchanged exactly once, so it adds nothing to
			/// the bindings already gathered; any other type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdNoCompressAttribute)
				{
					var _compound = (TdNoCompressAttribute) compound;
					
					yield return previousMatch;
				}
			}
			/// <summary>
			/// With no property, the pattern is just "(TdNoCompressAttribute _)", one opening and
			/// one closing parenthesis.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdNoCompressAttribute _");
					
					builder.Append(")");
			}
		}
		/// <summary>
		/// Not is a nullable value on the node. The OptionMatcher's Specified flag says whether the
		/// pattern expects that value to be present.
		/// </summary>
		public class TdNotNullAttributeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The nested Matcher is only consulted when both the node's Not value and the
			/// pattern's option are present.
			/// </summary>
			OptionMatcher NotPropMatcher;
			public TdNotNullAttributeMatcher( OptionMatcher NotPropMatcher)
			{
				this.NotPropMatcher = NotPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdNotNullAttribute)
				{
					var _compound = (TdNotNullAttribute) compound;
					
					
					ret = new MatchResult(true);
					
					IMatchResult auxRet;
					// Four cases. Value present and pattern specified: the inner matcher compares
					// the value. Both absent: success. Only one present: failure. For example, a
					// node with Not set checked against a pattern whose option is not specified
					// fails even before any value is compared.
					if (_compound.Not.HasValue && NotPropMatcher.Specified) {
						auxRet = NotPropMatcher.Matcher.MatchAtom(_compound.Not.Value);
					}
					else if(!_compound.Not.HasValue && !NotPropMatcher.Specified) {
						auxRet = new MatchResult(true);
					}
					else {
						auxRet = MatchResult.Fail;
					}
				
					// As in the other matchers, a failing comparison is returned directly and
					// Combine is skipped.
					if(!auxRet.Success) {
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			/// <summary>
			/// Uses the same four cases as Match, but produces a sequence of results instead of one
			/// result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdNotNullAttribute)
				{
					var _compound = (TdNotNullAttribute) compound;
					
					
					IEnumerable<IMatchResult> enm7;
					if (_compound.Not.HasValue && NotPropMatcher.Specified) {
						enm7 = NotPropMatcher.Matcher.MultiMatchAtom(_compound.Not.Value, previousMatch, ctxt);
					}
					else if(!_compound.Not.HasValue && !NotPropMatcher.Specified) {
						// When both sides are absent, this yields previousMatch (which here still
						// equals currBs) once, so the running result passes through unchanged.
						enm7 = MatchResult.SingleElementSequence(previousMatch);
					}
					else {
						// When only one side is present, this ends the iteration with no results,
						// which is this method's form of failure.
						yield break;
					}
					
					// Each result from the chosen sequence is forwarded. Reassigning previousMatch
					// does not change the already-built enumerator enm7.
					foreach(var res7 in enm7)
					{
						previousMatch = res7;
						yield return previousMatch;
					}
				}
			}
			/// <summary>
			/// The option matcher writes its own text after "@`_.Not` :", whether or not it is
			/// specified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdNotNullAttribute _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// Like the format matcher, but here QuotedString goes through MatchCompound and
		/// MultiMatchCompound, so the sub-matcher must accept a compound node.
		/// </summary>
		public class TdTitleDataTypeAttributeMatcher : BaseTypeMatcher
		{
			IMatcher QuotedStringPropMatcher;
			public TdTitleDataTypeAttributeMatcher( IMatcher QuotedStringPropMatcher)
			{
				this.QuotedStringPropMatcher = QuotedStringPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdTitleDataTypeAttribute)
				{
					var _compound = (TdTitleDataTypeAttribute) compound;
					
					ret = new MatchResult(true);
					// The compound form of the call is used here, in contrast to MatchAtom in
					// TdFormatDataTypeAttributeMatcher.
					var auxRet = QuotedStringPropMatcher.MatchCompound(
					
					_compound.QuotedString
					);
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdTitleDataTypeAttribute)
				{
					var _compound = (TdTitleDataTypeAttribute) compound;
					
					foreach (var ret8 in QuotedStringPropMatcher.MultiMatchCompound(_compound.QuotedString, previousMatch, ctxt))
					{
						previousMatch = ret8;
						yield return previousMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdTitleDataTypeAttribute _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.QuotedString` :");
				QuotedStringPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node by its UppercasePhrase property, compared as a compound node.
		/// </summary>
		public class TdUpperCaseAttributeMatcher : BaseTypeMatcher
		{
			IMatcher UppercasePhrasePropMatcher;
			public TdUpperCaseAttributeMatcher( IMatcher UppercasePhrasePropMatcher)
			{
				this.UppercasePhrasePropMatcher = UppercasePhrasePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdUpperCaseAttribute)
				{
					var _compound = (TdUpperCaseAttribute) compound;
					
					ret = new MatchResult(true);
					// A type mismatch returns Fail without calling the sub-matcher. A failed
					// sub-match is returned as it is.
					var auxRet = UppercasePhrasePropMatcher.MatchCompound(
					
					_compound.UppercasePhrase
					);
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdUpperCaseAttribute)
				{
					var _compound = (TdUpperCaseAttribute) compound;
					
					// Forwards every result of the UppercasePhrase sub-matcher, each one building
					// on currBs.
					foreach (var ret9 in UppercasePhrasePropMatcher.MultiMatchCompound(_compound.UppercasePhrase, previousMatch, ctxt))
					{
						previousMatch = ret9;
						yield return previousMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdUpperCaseAttribute _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.UppercasePhrase` :");
				UppercasePhrasePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// Like TdNoCompressAttributeMatcher, this matcher compares no properties: only the node
		/// type decides the match.
		/// </summary>
		public class TdWithDefaultAttributeMatcher : BaseTypeMatcher
		{
			public TdWithDefaultAttributeMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdWithDefaultAttribute)
				{
					var _compound = (TdWithDefaultAttribute) compound;
					
					ret = new MatchResult(true);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			/// <summary>
			/// Yields currBs once for a matching node and nothing otherwise, leaving the bindings
			/// unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdWithDefaultAttribute)
				{
					var _compound = (TdWithDefaultAttribute) compound;
					
					yield return previousMatch;
				}
			}
			/// <summary>
			/// Writes "(TdWithDefaultAttribute _)", which has no property section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdWithDefaultAttribute _");
					
					builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node by its SchemaName property, compared as a compound node.
		/// </summary>
		public class TdWithSchemaAttributeMatcher : BaseTypeMatcher
		{
			IMatcher SchemaNamePropMatcher;
			public TdWithSchemaAttributeMatcher( IMatcher SchemaNamePropMatcher)
			{
				this.SchemaNamePropMatcher = SchemaNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdWithSchemaAttribute)
				{
					var _compound = (TdWithSchemaAttribute) compound;
					
					ret = new MatchResult(true);
					// The schema name is checked only after the type test has passed. A failed
					// result is returned before Combine.
					var auxRet = SchemaNamePropMatcher.MatchCompound(
					
					_compound.SchemaName
					);
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdWithSchemaAttribute)
				{
					var _compound = (TdWithSchemaAttribute) compound;
					
					// Each schema-name match is yielded in the order the sub-matcher produces it.
					foreach (var ret10 in SchemaNamePropMatcher.MultiMatchCompound(_compound.SchemaName, previousMatch, ctxt))
					{
						previousMatch = ret10;
						yield return previousMatch;
					}
				}
			}
			/// <summary>
			/// Writes "(TdWithSchemaAttribute _: ((@`_.SchemaName` :X)))", where X is the
			/// sub-matcher's text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdWithSchemaAttribute _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.SchemaName` :");
				SchemaNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
	}

	public abstract partial class MatcherProcessor
	{
		/// <summary>
		/// Matches a node whose Privileges property is a list, using a sequence matcher typed to
		/// TdPrivilegeAction elements.
		/// </summary>
		public class TdMonitorExcludePrivilegesMatcher : BaseTypeMatcher
		{
			ISeqMatcher<TdPrivilegeAction> PrivilegesPropMatcher;
			public TdMonitorExcludePrivilegesMatcher( ISeqMatcher<TdPrivilegeAction> PrivilegesPropMatcher)
			{
				this.PrivilegesPropMatcher = PrivilegesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdMonitorExcludePrivileges)
				{
					var _compound = (TdMonitorExcludePrivileges) compound;
					
					ret = new MatchResult(true);
					// The 0 starts the sequence matcher at the first element of Privileges, so the
					// whole list is compared from its start.
					var auxRet = PrivilegesPropMatcher.Match(0, _compound.Privileges);
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdMonitorExcludePrivileges)
				{
					var _compound = (TdMonitorExcludePrivileges) compound;
					
					// Yields one result for each way the privileges sequence can match from index
					// 0, each building on currBs.
					foreach (var ret11 in PrivilegesPropMatcher.MultiMatch(0, _compound.Privileges, previousMatch, ctxt))
					{
						previousMatch = ret11;
						yield return previousMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdMonitorExcludePrivileges _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.Privileges` :");
				// The sequence matcher writes its own pattern text for the list, nested inside the
				// three parentheses.
				PrivilegesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node by its MonitorOption list, whose elements are ITdMonitorPrivilegeOption
		/// values, using a sequence matcher.
		/// </summary>
		public class TdMonitorPrivilegeMatcher : BaseTypeMatcher
		{
			ISeqMatcher<ITdMonitorPrivilegeOption> MonitorOptionPropMatcher;
			public TdMonitorPrivilegeMatcher( ISeqMatcher<ITdMonitorPrivilegeOption> MonitorOptionPropMatcher)
			{
				this.MonitorOptionPropMatcher = MonitorOptionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdMonitorPrivilege)
				{
					var _compound = (TdMonitorPrivilege) compound;
					
					ret = new MatchResult(true);
					// Sequence matching begins at index 0 of MonitorOption. A failing result is
					// returned directly.
					var auxRet = MonitorOptionPropMatcher.Match(0, _compound.MonitorOption);
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdMonitorPrivilege)
				{
					var _compound = (TdMonitorPrivilege) compound;
					
					// Each way the option list matches is yielded in turn. A node of another type
					// produces an empty sequence.
					foreach (var ret12 in MonitorOptionPropMatcher.MultiMatch(0, _compound.MonitorOption, previousMatch, ctxt))
					{
						previousMatch = ret12;
						yield return previousMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdMonitorPrivilege _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.MonitorOption` :");
				MonitorOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		/// <summary>
		/// Has the same structure as TdMonitorExcludePrivilegesMatcher: a TdPrivilegeAction
		/// sequence matcher applied to the Privileges list, but for TdMonitorPrivilegesList nodes.
		/// </summary>
		public class TdMonitorPrivilegesListMatcher : BaseTypeMatcher
		{
			ISeqMatcher<TdPrivilegeAction> PrivilegesPropMatcher;
			public TdMonitorPrivilegesListMatcher( ISeqMatcher<TdPrivilegeAction> PrivilegesPropMatcher)
			{
				this.PrivilegesPropMatcher = PrivilegesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdMonitorPrivilegesList)
				{
					var _compound = (TdMonitorPrivilegesList) compound;
					
					ret = new MatchResult(true);
					// Compares the whole Privileges list from its first element, and returns the
					// sequence matcher's failure as it is.
					var auxRet = PrivilegesPropMatcher.Match(0, _compound.Privileges);
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult previousMatch = currBs;
				if (compound is TdMonitorPrivilegesList)
				{
					var _compound = (TdMonitorPrivilegesList) compound;
					
					// Forwards every sequence-match result, starting from currBs.
					foreach (var ret13 in PrivilegesPropMatcher.MultiMatch(0, _compound.Privileges, previousMatch, ctxt))
					{
						previousMatch = ret13;
						yield return previousMatch;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("TdMonitorPrivilegesList _");
					builder.Append(": (");builder.Append("(");builder.Append("@`_.Privileges` :");
				PrivilegesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");builder.Append(")");
			}
		}
		public partial class TdPermanentUsersMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the sub-matcher for the node's Users property, which is compared as a compound
			/// node.
			/// </summary>
			IMatcher UsersPropMatcher;
			public TdPermanentUsersMatcher( IMatcher UsersPropMatcher)
			{
				this.UsersPropMatcher = UsersPropMatcher;
			}
			/// <summary>
			/// Returns Fail for any node that is not a TdPermanentUsers. Otherwise it returns the
			/// Users sub-matcher's result when that result fails, or a success combined with it
			/// when it succeeds.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is TdPermanentUsers)
				{
					var _compound = (TdPermanentUsers) compound;
					
					ret = new MatchResult(true);
					var auxRet = UsersPropMatcher.MatchCompound(
					
					_compound.Users
					);
					// The early return means Combine only ever sees a successful sub-result.
					if (!auxRet.Success)
					{
						return auxRet;
					}
					ret = ret.Combine(auxRet);
				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
		}
	}
}
