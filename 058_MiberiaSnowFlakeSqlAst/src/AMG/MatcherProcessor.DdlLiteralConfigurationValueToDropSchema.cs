/*
 * Matchers that test Snowflake DDL syntax-tree nodes against patterns built from child matchers
 * given to each constructor. Each matcher first checks the node's runtime type, then checks the
 * node's properties in a fixed order. Match returns one combined result and stops at the first
 * property that fails. MultiMatchCompound runs nested loops that pass the running result into each
 * next property's matcher and yields every combination that gets through all properties.
 * GenerateMatchinePattern writes a text pattern of the form "(Type _: ((@`_.Prop` :child)&...))",
 * and optional properties go through an OptionMatcher whose Specified flag must agree with whether
 * the node's value is present.
 */
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.SnowFlake.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public partial class SfDdlLiteralConfigurationValueMatcher :
		BaseTypeMatcher
	{
		/// <summary>
		/// A node of any other type yields an empty sequence; otherwise there is one yield per
		/// result LiteralPropMatcher produces for the Literal atom, each seeded with currBs.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult mr = currBs;
			//Check compound
			if ( compound is SfDdlLiteralConfigurationValue )
		{
			var _cr = (SfDdlLiteralConfigurationValue)compound;
			//Matching properties
					//Check Literal
				
				foreach ( var mr1 in LiteralPropMatcher.MultiMatchAtom(_cr.Literal, mr,ctxt) ) {
							mr = mr1;
				yield return mr;
}
		}
		}
		/// <summary>
		/// For this type the output is "(SfDdlLiteralConfigurationValue _: ((@`_.Literal` :"
		/// followed by the child pattern and ")))"; there is no "&amp;" because there is only one
		/// property.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfDdlLiteralConfigurationValue _");
			builder.Append(": (");
			//Property Literal { PROP-REC }
			builder.Append("(");
			builder.Append("@`_.Literal` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			LiteralPropMatcher.GenerateMatchinePattern(builder);
			
			// The three closing parentheses close, in order, the property group, the property list
			// opened by ": (" and the outer group.
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches SfSimpleDdlConfigurationElement nodes: ConfigurationKeyword as an atom, then Value
	/// as a compound.
	/// </summary>
	public class SfSimpleDdlConfigurationElementMatcher :
		BaseTypeMatcher
	{
		/// <summary>
		/// Checks the ConfigurationKeyword atom; ValuePropMatcher on the next line checks the Value
		/// compound.
		/// </summary>
		private IMatcher ConfigurationKeywordPropMatcher;
		private IMatcher ValuePropMatcher;

		/// <summary>
		/// Stores the two child matchers as given; nothing here checks them for null.
		/// </summary>
		public SfSimpleDdlConfigurationElementMatcher(IMatcher ConfigurationKeywordPropMatcher, IMatcher ValuePropMatcher)
		{
			this.ConfigurationKeywordPropMatcher = ConfigurationKeywordPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}

		/// <summary>
		/// Starts from a successful result and combines in each property's result. When a property
		/// fails, the method returns that property's failing result, not MatchResult.Fail, so the
		/// caller sees the child's failure. A node of another type returns MatchResult.Fail.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mr = MatchResult.Fail;
			//Check compound
			if ( compound is SfSimpleDdlConfigurationElement )
		{
			IMatchResult mrTmp;
			var _cr = (SfSimpleDdlConfigurationElement)compound;
			mr = new MatchResult(true);
			//Matching properties
			//Check ConfigurationKeyword
			mrTmp = ConfigurationKeywordPropMatcher.MatchAtom( _cr.ConfigurationKeyword);
			// Value is not checked once the keyword fails.
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check Value
			mrTmp = ValuePropMatcher.MatchCompound( _cr.Value);
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
		}
		else { return MatchResult.Fail; }
			return mr;
		}
		/// <summary>
		/// Yields the cross product of keyword and value results: if the keyword matcher gives 2
		/// results and the value matcher gives 3 for each, up to 6 results are yielded. The value
		/// matcher is seeded with the keyword result, not with currBs.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult mr = currBs;
			//Check compound
			if ( compound is SfSimpleDdlConfigurationElement )
		{
			var _cr = (SfSimpleDdlConfigurationElement)compound;
			//Matching properties
					//Check ConfigurationKeyword
				
				foreach ( var mr1 in ConfigurationKeywordPropMatcher.MultiMatchAtom(_cr.ConfigurationKeyword, mr,ctxt) ) {
					// mr is reset here on each outer pass. The inner foreach already evaluated its
					// arguments, so reassigning mr inside it does not change the enumeration that
					// is running.
					mr = mr1;
					//Check Value
				
				foreach ( var mr2 in ValuePropMatcher.MultiMatchCompound(_cr.Value, mr,ctxt) ) {
							// Each yielded result carries both the keyword step and the value
							// step, because it came out of a value match that was seeded with the
							// keyword result.
							mr = mr2;
				yield return mr;
}}
		}
		}
		/// <summary>
		/// Writes the same shape as above, but with two property groups joined by "&amp;".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfSimpleDdlConfigurationElement _");
			builder.Append(": (");
			//Property ConfigurationKeyword { PROP-SIMPLE }
			builder.Append("(");
			builder.Append("@`_.ConfigurationKeyword` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			ConfigurationKeywordPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			// "&" separates property groups, so the generated pattern needs every property to
			// match.
			builder.Append("&");
			//Property Value { PROP-REC }
			builder.Append("(");
			builder.Append("@`_.Value` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			ValuePropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches SfWithProvision nodes: an optional With atom, then the Properties sequence.
	/// </summary>
	public class SfWithProvisionMatcher :
		BaseTypeMatcher
	{
		/// <summary>
		/// An OptionMatcher pairs a Specified flag with a Matcher used only when the node's value
		/// is present.
		/// </summary>
		private OptionMatcher WithPropMatcher;
		private ISeqMatcher<SqlNameExprValue> PropertiesPropMatcher;

		public SfWithProvisionMatcher(OptionMatcher WithPropMatcher, ISeqMatcher<SqlNameExprValue> PropertiesPropMatcher)
		{
			this.WithPropMatcher = WithPropMatcher;
			this.PropertiesPropMatcher = PropertiesPropMatcher;
		}

		/// <summary>
		/// With is handled in three cases. If the value is present and the matcher is specified,
		/// the inner matcher is run. If both are absent, the step succeeds with no check. Any mix
		/// of the two, such as a present With against an unspecified matcher, fails at once.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mr = MatchResult.Fail;
			//Check compound
			if ( compound is SfWithProvision )
		{
			IMatchResult mrTmp;
			var _cr = (SfWithProvision)compound;
			mr = new MatchResult(true);
			//Matching properties
			//Check With
			if ( _cr.With.HasValue && WithPropMatcher.Specified ) {
				// The inner matcher sees only the unwrapped With.Value.
				mrTmp = WithPropMatcher.Matcher.MatchAtom( _cr.With.Value);
			} else if ( !_cr.With.HasValue && !WithPropMatcher.Specified) {
				mrTmp = new MatchResult(true);
			} else { return MatchResult.Fail; }
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check Properties
			mrTmp = PropertiesPropMatcher.Match( 0,  _cr.Properties);
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
		}
		else { return MatchResult.Fail; }
			return mr;
		}
		/// <summary>
		/// Uses the same three-case rule for With as Match, but a mismatch ends the sequence with
		/// no results.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult mr = currBs;
			//Check compound
			if ( compound is SfWithProvision )
		{
			var _cr = (SfWithProvision)compound;
			IEnumerable<IMatchResult> withResults;
			//Matching properties
					//Check With
			if ( _cr.With.HasValue && WithPropMatcher.Specified ) {
				withResults = WithPropMatcher.Matcher.MultiMatchAtom(_cr.With.Value, mr, ctxt);
			} else if( !_cr.With.HasValue && !WithPropMatcher.Specified ) {
				// When With is absent on both sides, the incoming result is wrapped as a
				// one-element sequence, so the loop below runs once with currBs unchanged.
				withResults = MatchResult.SingleElementSequence(mr);
			}
			else { yield break; }
			// Every With result seeds a separate Properties match from index 0.
			foreach ( var mr1 in withResults ) {
				mr = mr1;
					//Check Properties
				
				foreach ( var mr2 in PropertiesPropMatcher.MultiMatch( 0,  _cr.Properties, mr,ctxt) ) {
							// Each yielded result has passed both the With step and the Properties
							// step.
							mr = mr2;
				yield return mr;
}}
		}
		}
		/// <summary>
		/// The With group holds whatever the OptionMatcher writes for itself, so an unspecified
		/// option still gets its own "(@`_.With` :...)" group.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfWithProvision _");
			builder.Append(": (");
			//Property With { PROP-OPTION }
			builder.Append("(");
			builder.Append("@`_.With` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			WithPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			// "&" joins the option group and the sequence group.
			builder.Append("&");
			//Property Properties { PROP-SEQUENCE }
			builder.Append("(");
			builder.Append("@`_.Properties` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			PropertiesPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches SfCreateStandardDatabase nodes in this order: OrReplace, Transient, IfNotExists,
	/// Name, Options. The optional OrReplace and IfNotExists values are matched as compounds, and
	/// the optional Transient value as an atom.
	/// </summary>
	public class SfCreateStandardDatabaseMatcher :
		BaseTypeMatcher
	{
		/// <summary>
		/// OrReplace, Transient and IfNotExists each pass the presence rule below: the node's value
		/// and the matcher's Specified flag must both be present or both be absent.
		/// </summary>
		private OptionMatcher OrReplacePropMatcher;
		private OptionMatcher TransientPropMatcher;
		private OptionMatcher IfNotExistsPropMatcher;
		private IMatcher NamePropMatcher;
		/// <summary>
		/// Options are matched as a sequence, starting at index 0.
		/// </summary>
		private ISeqMatcher<ISqlDdlOption> OptionsPropMatcher;

		/// <summary>
		/// Stores the five child matchers in the order the match methods use them.
		/// </summary>
		public SfCreateStandardDatabaseMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TransientPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher)
		{
			this.OrReplacePropMatcher = OrReplacePropMatcher;
			this.TransientPropMatcher = TransientPropMatcher;
			this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
			this.NamePropMatcher = NamePropMatcher;
			this.OptionsPropMatcher = OptionsPropMatcher;
		}

		/// <summary>
		/// Stops at the first property that fails. For example, a node with OrReplace set, checked
		/// against an unspecified OrReplace matcher, returns MatchResult.Fail before Transient,
		/// Name or Options are looked at.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mr = MatchResult.Fail;
			//Check compound
			if ( compound is SfCreateStandardDatabase )
		{
			IMatchResult mrTmp;
			var _cr = (SfCreateStandardDatabase)compound;
			mr = new MatchResult(true);
			//Matching properties
			//Check OrReplace
			if ( _cr.OrReplace.HasValue && OrReplacePropMatcher.Specified ) {
				// OrReplace uses MatchCompound here, while Transient below uses MatchAtom,
				// following how each value is modelled on the node.
				mrTmp = OrReplacePropMatcher.Matcher.MatchCompound( _cr.OrReplace.Value);
			} else if ( !_cr.OrReplace.HasValue && !OrReplacePropMatcher.Specified) {
				mrTmp = new MatchResult(true);
			} else { return MatchResult.Fail; }
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check Transient
			if ( _cr.Transient.HasValue && TransientPropMatcher.Specified ) {
				// Transient goes through the same presence rule as OrReplace.
				mrTmp = TransientPropMatcher.Matcher.MatchAtom( _cr.Transient.Value);
			} else if ( !_cr.Transient.HasValue && !TransientPropMatcher.Specified) {
				mrTmp = new MatchResult(true);
			} else { return MatchResult.Fail; }
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check IfNotExists
			if ( _cr.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified ) {
				// IfNotExists is matched as a compound, just like OrReplace.
				mrTmp = IfNotExistsPropMatcher.Matcher.MatchCompound( _cr.IfNotExists.Value);
			} else if ( !_cr.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
				mrTmp = new MatchResult(true);
			} else { return MatchResult.Fail; }
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check Name
			mrTmp = NamePropMatcher.MatchCompound( _cr.Name);
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check Options
			mrTmp = OptionsPropMatcher.Match( 0,  _cr.Options);
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
		}
		else { return MatchResult.Fail; }
			return mr;
		}
		/// <summary>
		/// Five nested loops thread mr through the properties in the same order as Match. The
		/// presence checks for Transient and IfNotExists sit inside the loops but depend only on
		/// the node and the matchers. A mismatch there therefore reaches yield break on the first
		/// pass and ends the whole sequence, not just one branch.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult mr = currBs;
			//Check compound
			if ( compound is SfCreateStandardDatabase )
		{
			var _cr = (SfCreateStandardDatabase)compound;
			IEnumerable<IMatchResult> orReplaceResults;
			//Matching properties
					//Check OrReplace
			if ( _cr.OrReplace.HasValue && OrReplacePropMatcher.Specified ) {
				orReplaceResults = OrReplacePropMatcher.Matcher.MultiMatchCompound(_cr.OrReplace.Value, mr, ctxt);
			} else if( !_cr.OrReplace.HasValue && !OrReplacePropMatcher.Specified ) {
				// When OrReplace is absent on both sides, the input is passed on as one element,
				// so the later loops still run exactly once at this level.
				orReplaceResults = MatchResult.SingleElementSequence(mr);
			}
			else { yield break; }
			// Each OrReplace result seeds the Transient step, so a later result builds on the
			// earlier one.
			foreach ( var mr1 in orReplaceResults ) {
				IEnumerable<IMatchResult> transientResults;
				mr = mr1;
			//Check Transient
			if ( _cr.Transient.HasValue && TransientPropMatcher.Specified ) {
				transientResults = TransientPropMatcher.Matcher.MultiMatchAtom(_cr.Transient.Value, mr, ctxt);
			} else if( !_cr.Transient.HasValue && !TransientPropMatcher.Specified ) {
				// The same pass-through pattern lets an absent Transient keep the OrReplace result
				// unchanged.
				transientResults = MatchResult.SingleElementSequence(mr);
			}
			else { yield break; }
			// transientResults is chosen anew for each OrReplace result, because its seed mr
			// changes on every pass.
			foreach ( var mr2 in transientResults ) {
				IEnumerable<IMatchResult> ifNotExistsResults;
				mr = mr2;
			//Check IfNotExists
			if ( _cr.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified ) {
				ifNotExistsResults = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(_cr.IfNotExists.Value, mr, ctxt);
			} else if( !_cr.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified ) {
				ifNotExistsResults = MatchResult.SingleElementSequence(mr);
			}
			else { yield break; }
			// Name and Options run once for every combination of the three optional results.
			foreach ( var mr3 in ifNotExistsResults ) {
				mr = mr3;
					//Check Name
				
				foreach ( var mr4 in NamePropMatcher.MultiMatchCompound(_cr.Name, mr,ctxt) ) {
					mr = mr4;
					//Check Options
				
				foreach ( var mr5 in OptionsPropMatcher.MultiMatch( 0,  _cr.Options, mr,ctxt) ) {
							mr = mr5;
				// The number of results yielded is the product of the result counts at each level.
				// With one result per option, 2 Name results and 2 Options results each, that
				// gives 4.
				yield return mr;
}}}}}
		}
		}
		/// <summary>
		/// Produces "(SfCreateStandardDatabase _: (" followed by five property groups joined by
		/// "&amp;" and closed with "))". Options keeps the same group form as the other properties.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfCreateStandardDatabase _");
			builder.Append(": (");
			//Property OrReplace { PROP-OPTION }
			builder.Append("(");
			builder.Append("@`_.OrReplace` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			OrReplacePropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append("&");
			//Property Transient { PROP-OPTION }
			builder.Append("(");
			builder.Append("@`_.Transient` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			TransientPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append("&");
			//Property IfNotExists { PROP-OPTION }
			builder.Append("(");
			builder.Append("@`_.IfNotExists` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append("&");
			//Property Name { PROP-REC }
			builder.Append("(");
			builder.Append("@`_.Name` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			NamePropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append("&");
			//Property Options { PROP-SEQUENCE-DISJUNCTIONS }
			builder.Append("(");
			builder.Append("@`_.Options` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			OptionsPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches SfCreateSchema nodes with the same five properties, the same order and the same
	/// presence rules as the database matcher; only the type test and the type name in the pattern
	/// differ.
	/// </summary>
	public class SfCreateSchemaMatcher :
		BaseTypeMatcher
	{
		private OptionMatcher OrReplacePropMatcher;
		private OptionMatcher TransientPropMatcher;
		private OptionMatcher IfNotExistsPropMatcher;
		private IMatcher NamePropMatcher;
		/// <summary>
		/// Options are matched as a sequence starting at index 0, just as for databases.
		/// </summary>
		private ISeqMatcher<ISqlDdlOption> OptionsPropMatcher;

		/// <summary>
		/// Stores the child matchers in the order used by Match and MultiMatchCompound.
		/// </summary>
		public SfCreateSchemaMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TransientPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher)
		{
			this.OrReplacePropMatcher = OrReplacePropMatcher;
			this.TransientPropMatcher = TransientPropMatcher;
			this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
			this.NamePropMatcher = NamePropMatcher;
			this.OptionsPropMatcher = OptionsPropMatcher;
		}

		/// <summary>
		/// Returns the result of the first failing property. When everything passes, it returns the
		/// combination of all five property results.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mr = MatchResult.Fail;
			//Check compound
			if ( compound is SfCreateSchema )
		{
			IMatchResult mrTmp;
			var _cr = (SfCreateSchema)compound;
			mr = new MatchResult(true);
			//Matching properties
			//Check OrReplace
			if ( _cr.OrReplace.HasValue && OrReplacePropMatcher.Specified ) {
				// OrReplace is matched as a compound, and Transient below as an atom.
				mrTmp = OrReplacePropMatcher.Matcher.MatchCompound( _cr.OrReplace.Value);
			} else if ( !_cr.OrReplace.HasValue && !OrReplacePropMatcher.Specified) {
				mrTmp = new MatchResult(true);
			} else { return MatchResult.Fail; }
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check Transient
			if ( _cr.Transient.HasValue && TransientPropMatcher.Specified ) {
				mrTmp = TransientPropMatcher.Matcher.MatchAtom( _cr.Transient.Value);
			} else if ( !_cr.Transient.HasValue && !TransientPropMatcher.Specified) {
				mrTmp = new MatchResult(true);
			} else { return MatchResult.Fail; }
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check IfNotExists
			if ( _cr.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified ) {
				mrTmp = IfNotExistsPropMatcher.Matcher.MatchCompound( _cr.IfNotExists.Value);
			} else if ( !_cr.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
				mrTmp = new MatchResult(true);
			} else { return MatchResult.Fail; }
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check Name
			mrTmp = NamePropMatcher.MatchCompound( _cr.Name);
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
			//Check Options
			mrTmp = OptionsPropMatcher.Match( 0,  _cr.Options);
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
		}
		else { return MatchResult.Fail; }
			return mr;
		}
		/// <summary>
		/// Works like the database version: an optional-property mismatch ends the sequence, and
		/// otherwise the results multiply across the five levels.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult mr = currBs;
			//Check compound
			if ( compound is SfCreateSchema )
		{
			var _cr = (SfCreateSchema)compound;
			IEnumerable<IMatchResult> orReplaceResults;
			//Matching properties
					//Check OrReplace
			if ( _cr.OrReplace.HasValue && OrReplacePropMatcher.Specified ) {
				orReplaceResults = OrReplacePropMatcher.Matcher.MultiMatchCompound(_cr.OrReplace.Value, mr, ctxt);
			} else if( !_cr.OrReplace.HasValue && !OrReplacePropMatcher.Specified ) {
				// When OrReplace is absent on both sides, the incoming result passes through
				// unchanged as a single element.
				orReplaceResults = MatchResult.SingleElementSequence(mr);
			}
			else { yield break; }
			foreach ( var mr1 in orReplaceResults ) {
				IEnumerable<IMatchResult> transientResults;
				mr = mr1;
			//Check Transient
			if ( _cr.Transient.HasValue && TransientPropMatcher.Specified ) {
				transientResults = TransientPropMatcher.Matcher.MultiMatchAtom(_cr.Transient.Value, mr, ctxt);
			} else if( !_cr.Transient.HasValue && !TransientPropMatcher.Specified ) {
				transientResults = MatchResult.SingleElementSequence(mr);
			}
			else { yield break; }
			foreach ( var mr2 in transientResults ) {
				IEnumerable<IMatchResult> ifNotExistsResults;
				mr = mr2;
			//Check IfNotExists
			if ( _cr.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified ) {
				ifNotExistsResults = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(_cr.IfNotExists.Value, mr, ctxt);
			} else if( !_cr.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified ) {
				ifNotExistsResults = MatchResult.SingleElementSequence(mr);
			}
			else { yield break; }
			foreach ( var mr3 in ifNotExistsResults ) {
				mr = mr3;
					//Check Name
				
				foreach ( var mr4 in NamePropMatcher.MultiMatchCompound(_cr.Name, mr,ctxt) ) {
					mr = mr4;
					//Check Options
				
				foreach ( var mr5 in OptionsPropMatcher.MultiMatch( 0,  _cr.Options, mr,ctxt) ) {
							mr = mr5;
				// Each yielded result has passed through all five property matchers in order.
				yield return mr;
}}}}}
		}
		}
		/// <summary>
		/// The pattern differs from the database version only in the type name "SfCreateSchema".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfCreateSchema _");
			builder.Append(": (");
			//Property OrReplace { PROP-OPTION }
			builder.Append("(");
			builder.Append("@`_.OrReplace` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			OrReplacePropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append("&");
			//Property Transient { PROP-OPTION }
			builder.Append("(");
			builder.Append("@`_.Transient` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			TransientPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append("&");
			//Property IfNotExists { PROP-OPTION }
			builder.Append("(");
			builder.Append("@`_.IfNotExists` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append("&");
			//Property Name { PROP-REC }
			builder.Append("(");
			builder.Append("@`_.Name` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			NamePropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append("&");
			//Property Options { PROP-SEQUENCE-DISJUNCTIONS }
			builder.Append("(");
			builder.Append("@`_.Options` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			OptionsPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches SfDataRetentionTime nodes by checking only the Days atom.
	/// </summary>
	public class SfDataRetentionTimeMatcher :
		BaseTypeMatcher
	{
		private IMatcher DaysPropMatcher;

		public SfDataRetentionTimeMatcher(IMatcher DaysPropMatcher)
		{
			this.DaysPropMatcher = DaysPropMatcher;
		}

		/// <summary>
		/// Success depends only on the type test and on DaysPropMatcher. When Days fails, its own
		/// failing result is returned.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult mr = MatchResult.Fail;
			//Check compound
			if ( compound is SfDataRetentionTime )
		{
			IMatchResult mrTmp;
			var _cr = (SfDataRetentionTime)compound;
			mr = new MatchResult(true);
			//Matching properties
			//Check Days
			mrTmp = DaysPropMatcher.MatchAtom( _cr.Days);
			if( !mrTmp.Success ) return mrTmp;
			mr = mr.Combine(mrTmp);
		}
		else { return MatchResult.Fail; }
			return mr;
		}
		/// <summary>
		/// Yields one result per Days result, each seeded with currBs; a node of another type
		/// yields nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult mr = currBs;
			//Check compound
			if ( compound is SfDataRetentionTime )
		{
			var _cr = (SfDataRetentionTime)compound;
			//Matching properties
					//Check Days
				
				foreach ( var mr1 in DaysPropMatcher.MultiMatchAtom(_cr.Days, mr,ctxt) ) {
							mr = mr1;
				yield return mr;
}
		}
		}
		/// <summary>
		/// Writes "(SfDataRetentionTime _: ((@`_.Days` :" followed by the child pattern and ")))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfDataRetentionTime _");
			builder.Append(": (");
			//Property Days { PROP-SIMPLE }
			builder.Append("(");
			builder.Append("@`_.Days` :");
			//Support for CO recursions && Support for concrete non-abstract properties

			DaysPropMatcher.GenerateMatchinePattern(builder);
			
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	public partial class SfDropSchemaMatcher :
		BaseTypeMatcher
	{
		/// <summary>
		/// IfExists and CascadeRestrictKeyword are OptionMatchers, while SchemaName is a plain
		/// IMatcher.
		/// </summary>
		private OptionMatcher IfExistsPropMatcher;
		private IMatcher SchemaNamePropMatcher;
		private OptionMatcher CascadeRestrictKeywordPropMatcher;

		/// <summary>
		/// Stores the three child matchers as given.
		/// </summary>
		public SfDropSchemaMatcher(OptionMatcher IfExistsPropMatcher, IMatcher SchemaNamePropMatcher, OptionMatcher CascadeRestrictKeywordPropMatcher)
		{
			this.IfExistsPropMatcher = IfExistsPropMatcher;
			this.SchemaNamePropMatcher = SchemaNamePropMatcher;
			this.CascadeRestrictKeywordPropMatcher = CascadeRestrictKeywordPropMatcher;
		}
	}
}
