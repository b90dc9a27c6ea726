/*
 * Matchers that test SQL/XML query, passing-clause and XML-table column nodes against a
 * sub-matcher for each of their properties. Each matcher's Match checks properties in a fixed
 * order, stops at the first failing one and otherwise combines the partial results.
 * MultiMatchCompound lazily enumerates every binding set: the bindings produced by one property
 * are handed to the next property's matcher through nested loops. GenerateMatchinePattern writes a
 * textual pattern with one parenthesised, &-joined section per property. Optional properties use
 * OptionMatcher, and list properties use ISeqMatcher starting at index 0.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;
namespace Miberia.AnsiSql.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {

	public partial class SqlXmlQueryMatcher : BaseTypeMatcher {

		/// <summary>
		/// Checks XQueryExpression, then PassingClause, then Returning. The first property that
		/// fails ends the match, and that failing result is returned. Otherwise the three results
		/// are folded into p by Combine.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlQuery ) { 
				var t = (SqlXmlQuery) compound;
				// p starts as an empty success, so Combine only has to merge each property's
				// result into it; with no property contributing bindings it stays a plain success.
				IMatchResult p = new MatchResult(true);
				var r = XQueryExpressionPropMatcher.MatchCompound(t.XQueryExpression);
				// The sub-matcher's own failing result is passed back rather than
				// MatchResult.Fail, so whatever it carries reaches the caller.
				if(!r.Success )
					return r;
				p = p.Combine(r);
				// Optional rule: both present delegates to the sub-matcher, and both absent
				// succeeds with nothing to bind. A mismatch fails, for example a node with a
				// PassingClause checked against an unspecified PassingClausePropMatcher.
				if(t.PassingClause.HasValue && this.PassingClausePropMatcher.Specified )
					r= this.PassingClausePropMatcher.Matcher.MatchCompound(t.PassingClause.Value);
				else if (!t.PassingClause.HasValue && !this.PassingClausePropMatcher.Specified )
					r = new MatchResult(true);
				else 
					r= MatchResult.Fail;
				if(!r.Success )
					return r;
					p = p.Combine(r);
				// Same presence rule for Returning; this is only reached after XQueryExpression
				// and PassingClause have both succeeded.
				if(t.Returning.HasValue && this.ReturningPropMatcher.Specified )
					r= this.ReturningPropMatcher.Matcher.MatchCompound(t.Returning.Value);
				else if (!t.Returning.HasValue && !this.ReturningPropMatcher.Specified )
					r = new MatchResult(true);
				else 
					r= MatchResult.Fail;
				if(!r.Success )
					return r;
					p = p.Combine(r);
					return p;
			}
			else {
				// A node of any other type never matches here.
				return MatchResult.Fail;
			}
		}

		/// <summary>
		/// Nested enumeration: each binding set from XQueryExpression seeds the PassingClause
		/// matcher, and each of those results seeds Returning. For example, 2 sets from the first
		/// property, each giving 1 passing-clause set and 3 returning sets, yields 6 results to the
		/// caller.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var currentBindings = currBs;
			if(compound is SqlXmlQuery ) { 
				var t = (SqlXmlQuery) compound;
					foreach(var _item1 in XQueryExpressionPropMatcher.MultiMatchCompound(t.XQueryExpression, currentBindings, ctxt) )
				{	
					// Reassigning currentBindings makes the next property's matcher extend the
					// bindings just produced rather than the caller's originals.
					currentBindings = _item1;
					IEnumerable<IMatchResult> passingClauseResults;
					if(t.PassingClause.HasValue && this.PassingClausePropMatcher.Specified )
						passingClauseResults = this.PassingClausePropMatcher.Matcher.MultiMatchCompound(t.PassingClause.Value, currentBindings, ctxt);
					else if (!t.PassingClause.HasValue && !this.PassingClausePropMatcher.Specified )
						passingClauseResults = MatchResult.SingleElementSequence(currentBindings);
					else
						break;
					foreach(var _item2 in passingClauseResults)
					{
						currentBindings = _item2;
						IEnumerable<IMatchResult> returningResults;
						if(t.Returning.HasValue && this.ReturningPropMatcher.Specified )
							returningResults = this.ReturningPropMatcher.Matcher.MultiMatchCompound(t.Returning.Value, currentBindings, ctxt);
						else if (!t.Returning.HasValue && !this.ReturningPropMatcher.Specified )
							returningResults = MatchResult.SingleElementSequence(currentBindings);
						else
							yield break;
						foreach(var _item3 in returningResults)
						{
							currentBindings = _item3;
							yield return currentBindings;
						}
					}
				}
			}
			// A node that is not a SqlXmlQuery produces an empty sequence rather than a failure
			// result.
			yield break;
		}

        /// <summary>
        /// Produces "(SqlXmlQuery _: ((@`_.XQueryExpression` :X)&amp;(@`_.PassingClause`
        /// :P)&amp;(@`_.Returning` :R)))", where X, P and R are written by the sub-matchers in
        /// place. The opening and closing appends must stay paired for the parentheses to balance.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
			builder.Append("("); // start SqlXmlQuery
			builder.Append("SqlXmlQuery _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.XQueryExpression` :");
				this.XQueryExpressionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&"); // next SqlXmlQuery prop ...
			builder.Append("(");
			builder.Append("@`_.PassingClause` :");
				this.PassingClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&"); // next SqlXmlQuery prop ...
			builder.Append("(");
			builder.Append("@`_.Returning` :");
				this.ReturningPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")"); //end and prefix ops
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a for-ordinality column solely by its ColumnName through one compound sub-matcher.
	/// </summary>
	public class SqlXmlColumnForOrdinalityMatcher : BaseTypeMatcher {
		private IMatcher ColumnNamePropMatcher;

		public SqlXmlColumnForOrdinalityMatcher(IMatcher ColumnNamePropMatcher){ 
			this.ColumnNamePropMatcher = ColumnNamePropMatcher;
		}

		/// <summary>
		/// Succeeds exactly when the node has this type and its ColumnName matches; the result is
		/// that sub-match merged into an empty success.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlColumnForOrdinality ) { 
				var t = (SqlXmlColumnForOrdinality) compound;
				IMatchResult p = new MatchResult(true);
				var r = this.ColumnNamePropMatcher.MatchCompound(t.ColumnName);
				if(!r.Success )
					return r;
				p = p.Combine(r);
				return p;
			}
			else {
				return MatchResult.Fail;
			}
		}

		/// <summary>
		/// Yields every binding set the ColumnName matcher produces from the caller's bindings, one
		/// by one and lazily.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var currentBindings = currBs;
			if(compound is SqlXmlColumnForOrdinality ) { 
				var t = (SqlXmlColumnForOrdinality) compound;
					foreach(var _item1 in this.ColumnNamePropMatcher.MultiMatchCompound(t.ColumnName, currentBindings, ctxt) )
				{	
					currentBindings = _item1;
					yield return currentBindings;
				}
			}
			yield break;
		}

        /// <summary>
        /// For sub-pattern S this writes "(SqlXmlColumnForOrdinality _: ((@`_.ColumnName` :S)))":
        /// three opening and three closing parentheses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
			builder.Append("("); // start SqlXmlColumnForOrdinality
			builder.Append("SqlXmlColumnForOrdinality _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ColumnName` :");
				this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")"); //end and prefix ops
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a columns node by running a sequence matcher over its ColumnList.
	/// </summary>
	public class SqlXmlColumnsMatcher : BaseTypeMatcher {
		private ISeqMatcher<SqlXmlColumnElement> ColumnListPropMatcher;

		public SqlXmlColumnsMatcher(ISeqMatcher<SqlXmlColumnElement> ColumnListPropMatcher){ 
			this.ColumnListPropMatcher = ColumnListPropMatcher;
		}

		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlColumns ) { 
				var t = (SqlXmlColumns) compound;
				IMatchResult p = new MatchResult(true);
				// The sequence matcher is started at position 0 so that it is applied from the
				// first column element.
				var r = this.ColumnListPropMatcher.Match(0, t.ColumnList);
				if(!r.Success )
					return r;
				p = p.Combine(r);
				return p;
			}
			else {
				return MatchResult.Fail;
			}
		}

		/// <summary>
		/// Each binding set from matching the whole ColumnList from index 0 is passed straight
		/// through to the caller.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var currentBindings = currBs;
			if(compound is SqlXmlColumns ) { 
				var t = (SqlXmlColumns) compound;
					foreach(var _item1 in this.ColumnListPropMatcher.MultiMatch(0, t.ColumnList, currentBindings, ctxt) )
				{	
					currentBindings = _item1;
					yield return currentBindings;
				}
			}
			yield break;
		}

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
			builder.Append("("); // start SqlXmlColumns
			builder.Append("SqlXmlColumns _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ColumnList` :");
				this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")"); //end and prefix ops
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a passing clause by the optional atom properties By and Keyword and the Argument
	/// list, in that order.
	/// </summary>
	public class SqlXmlPassingClauseMatcher : BaseTypeMatcher {
		private OptionMatcher ByPropMatcher;
		private OptionMatcher KeywordPropMatcher;
		private ISeqMatcher<SqlXmlPassingClauseExpr> ArgumentPropMatcher;

		public SqlXmlPassingClauseMatcher(OptionMatcher ByPropMatcher, OptionMatcher KeywordPropMatcher, ISeqMatcher<SqlXmlPassingClauseExpr> ArgumentPropMatcher){ 
			this.ByPropMatcher = ByPropMatcher;
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.ArgumentPropMatcher = ArgumentPropMatcher;
		}

		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlPassingClause ) { 
				var t = (SqlXmlPassingClause) compound;
				IMatchResult p = new MatchResult(true);
				IMatchResult r;
				// By and Keyword are checked with MatchAtom rather than MatchCompound, under the
				// same both-present, both-absent or fail rule as the compound options.
				if(t.By.HasValue && this.ByPropMatcher.Specified )
					r= this.ByPropMatcher.Matcher.MatchAtom(t.By.Value);
				else if (!t.By.HasValue && !this.ByPropMatcher.Specified )
					r = new MatchResult(true);
				else 
					r= MatchResult.Fail;
				if(!r.Success )
					return r;
					p = p.Combine(r);
				if(t.Keyword.HasValue && this.KeywordPropMatcher.Specified )
					r= this.KeywordPropMatcher.Matcher.MatchAtom(t.Keyword.Value);
				else if (!t.Keyword.HasValue && !this.KeywordPropMatcher.Specified )
					r = new MatchResult(true);
				else 
					r= MatchResult.Fail;
				if(!r.Success )
					return r;
					p = p.Combine(r);
					// Only reached when By and Keyword have both passed; the Argument list is
					// matched from index 0.
					r = this.ArgumentPropMatcher.Match(0, t.Argument);
				if(!r.Success )
					return r;
				p = p.Combine(r);
				return p;
			}
			else {
				return MatchResult.Fail;
			}
		}

		/// <summary>
		/// byResults is computed once from the caller's bindings. A presence mismatch on By ends
		/// the sequence before anything is yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var currentBindings = currBs;
			if(compound is SqlXmlPassingClause ) { 
				var t = (SqlXmlPassingClause) compound;
				IEnumerable<IMatchResult> byResults;
				if(t.By.HasValue && this.ByPropMatcher.Specified )
					byResults = this.ByPropMatcher.Matcher.MultiMatchAtom(t.By.Value, currentBindings, ctxt);
				else if (!t.By.HasValue && !this.ByPropMatcher.Specified )
					byResults = MatchResult.SingleElementSequence(currentBindings);
				else
					yield break;
				foreach(var _item1 in byResults)
				{
					currentBindings = _item1;
					IEnumerable<IMatchResult> keywordResults;
					if(t.Keyword.HasValue && this.KeywordPropMatcher.Specified )
						keywordResults = this.KeywordPropMatcher.Matcher.MultiMatchAtom(t.Keyword.Value, currentBindings, ctxt);
					else if (!t.Keyword.HasValue && !this.KeywordPropMatcher.Specified )
						keywordResults = MatchResult.SingleElementSequence(currentBindings);
					else
						break;
					foreach(var _item2 in keywordResults)
					{
						currentBindings = _item2;
							// Every argument-list match is seeded with the bindings accumulated
							// from By and Keyword, so one result is yielded per combined binding
							// set.
							foreach(var _item3 in this.ArgumentPropMatcher.MultiMatch(0, t.Argument, currentBindings, ctxt))
						{	
							currentBindings = _item3;
							yield return currentBindings;
						}
					}
				}
			}
			yield break;
		}

        /// <summary>
        /// Three &amp;-joined sections are written in the same order Match checks the properties:
        /// By, Keyword, Argument.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
			builder.Append("("); // start SqlXmlPassingClause
			builder.Append("SqlXmlPassingClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.By` :");
				this.ByPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&"); // next SqlXmlPassingClause prop ...
			builder.Append("(");
			builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&"); // next SqlXmlPassingClause prop ...
			builder.Append("(");
			builder.Append("@`_.Argument` :");
				this.ArgumentPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")"); //end and prefix ops
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a passing-clause expression node by its Expression alone.
	/// </summary>
	public class SqlXmlPassingClauseExprMatcher : BaseTypeMatcher {
		private IMatcher ExpressionPropMatcher;

		public SqlXmlPassingClauseExprMatcher(IMatcher ExpressionPropMatcher){ 
			this.ExpressionPropMatcher = ExpressionPropMatcher;
		}

		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlPassingClauseExpr ) { 
				var t = (SqlXmlPassingClauseExpr) compound;
				IMatchResult p = new MatchResult(true);
				var r = this.ExpressionPropMatcher.MatchCompound(t.Expression);
				if(!r.Success )
					return r;
				p = p.Combine(r);
				return p;
			}
			else {
				return MatchResult.Fail;
			}
		}

		/// <summary>
		/// Binding sets from the Expression matcher are forwarded unchanged; a node of another type
		/// yields none.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var currentBindings = currBs;
			if(compound is SqlXmlPassingClauseExpr ) { 
				var t = (SqlXmlPassingClauseExpr) compound;
					foreach(var _item1 in this.ExpressionPropMatcher.MultiMatchCompound(t.Expression, currentBindings, ctxt) )
				{	
					currentBindings = _item1;
					yield return currentBindings;
				}
			}
			yield break;
		}

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
			builder.Append("("); // start SqlXmlPassingClauseExpr
			builder.Append("SqlXmlPassingClauseExpr _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expression` :");
				this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")"); //end and prefix ops
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a regular column definition by its ColumnDefinition compound and then its Element
	/// list of options.
	/// </summary>
	public class SqlXmlRegularColumnDefinitionMatcher : BaseTypeMatcher {
		private IMatcher ColumnDefinitionPropMatcher;
		private ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher;

		public SqlXmlRegularColumnDefinitionMatcher(IMatcher ColumnDefinitionPropMatcher, ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher){ 
			this.ColumnDefinitionPropMatcher = ColumnDefinitionPropMatcher;
			this.ElementPropMatcher = ElementPropMatcher;
		}

		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlRegularColumnDefinition ) { 
				var t = (SqlXmlRegularColumnDefinition) compound;
				IMatchResult p = new MatchResult(true);
				var r = this.ColumnDefinitionPropMatcher.MatchCompound(t.ColumnDefinition);
				if(!r.Success )
					return r;
				p = p.Combine(r);
					// The option list is matched from index 0 only after the ColumnDefinition has
					// succeeded.
					r = this.ElementPropMatcher.Match(0, t.Element);
				if(!r.Success )
					return r;
				p = p.Combine(r);
				return p;
			}
			else {
				return MatchResult.Fail;
			}
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var currentBindings = currBs;
			if(compound is SqlXmlRegularColumnDefinition ) { 
				var t = (SqlXmlRegularColumnDefinition) compound;
					foreach(var _item1 in this.ColumnDefinitionPropMatcher.MultiMatchCompound(t.ColumnDefinition, currentBindings, ctxt) )
				{	
					currentBindings = _item1;
					// Each ColumnDefinition binding set seeds a separate run over the Element
					// list, so the results are all Element matches for every ColumnDefinition
					// match.
					foreach(var _item2 in this.ElementPropMatcher.MultiMatch(0, t.Element, currentBindings, ctxt))
				{	
					currentBindings = _item2;
					yield return currentBindings;
				}}
			}
			yield break;
		}

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
			builder.Append("("); // start SqlXmlRegularColumnDefinition
			builder.Append("SqlXmlRegularColumnDefinition _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ColumnDefinition` :");
				this.ColumnDefinitionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&"); // next SqlXmlRegularColumnDefinition prop ...
			builder.Append("(");
			builder.Append("@`_.Element` :");
				this.ElementPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")"); //end and prefix ops
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a default-clause column option by its DefaultClause only.
	/// </summary>
	public class SqlXmlRegularColumnDefinitionDefaultMatcher : BaseTypeMatcher {
		private IMatcher DefaultClausePropMatcher;

		public SqlXmlRegularColumnDefinitionDefaultMatcher(IMatcher DefaultClausePropMatcher){ 
			this.DefaultClausePropMatcher = DefaultClausePropMatcher;
		}

		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlRegularColumnDefinitionDefault ) { 
				var t = (SqlXmlRegularColumnDefinitionDefault) compound;
				IMatchResult p = new MatchResult(true);
				// Succeeds exactly when the node is of this type and its DefaultClause matches.
				var r = this.DefaultClausePropMatcher.MatchCompound(t.DefaultClause);
				if(!r.Success )
					return r;
				p = p.Combine(r);
				return p;
			}
			else {
				return MatchResult.Fail;
			}
		}

		/// <summary>
		/// Results come solely from the DefaultClause matcher, extended from the caller's bindings.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var currentBindings = currBs;
			if(compound is SqlXmlRegularColumnDefinitionDefault ) { 
				var t = (SqlXmlRegularColumnDefinitionDefault) compound;
					foreach(var _item1 in this.DefaultClausePropMatcher.MultiMatchCompound(t.DefaultClause, currentBindings, ctxt) )
				{	
					currentBindings = _item1;
					yield return currentBindings;
				}
			}
			yield break;
		}

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
			builder.Append("("); // start SqlXmlRegularColumnDefinitionDefault
			builder.Append("SqlXmlRegularColumnDefinitionDefault _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.DefaultClause` :");
				this.DefaultClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")"); //end and prefix ops
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a path column option by its Expr only.
	/// </summary>
	public class SqlXmlRegularColumnsDefinitionPathMatcher : BaseTypeMatcher {
		private IMatcher ExprPropMatcher;

		public SqlXmlRegularColumnsDefinitionPathMatcher(IMatcher ExprPropMatcher){ 
			this.ExprPropMatcher = ExprPropMatcher;
		}

		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlRegularColumnsDefinitionPath ) { 
				var t = (SqlXmlRegularColumnsDefinitionPath) compound;
				IMatchResult p = new MatchResult(true);
				// Succeeds exactly when the node is of this type and its Expr matches; no other
				// property is examined.
				var r = this.ExprPropMatcher.MatchCompound(t.Expr);
				if(!r.Success )
					return r;
				p = p.Combine(r);
				return p;
			}
			else {
				return MatchResult.Fail;
			}
		}

		/// <summary>
		/// Yields each binding set the Expr matcher derives from the caller's bindings.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var currentBindings = currBs;
			if(compound is SqlXmlRegularColumnsDefinitionPath ) { 
				var t = (SqlXmlRegularColumnsDefinitionPath) compound;
					foreach(var _item1 in this.ExprPropMatcher.MultiMatchCompound(t.Expr, currentBindings, ctxt) )
				{	
					currentBindings = _item1;
					yield return currentBindings;
				}
			}
			yield break;
		}

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
			builder.Append("("); // start SqlXmlRegularColumnsDefinitionPath
			builder.Append("SqlXmlRegularColumnsDefinitionPath _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")"); //end and prefix ops
			builder.Append(")");
		}
	}

	public partial class SqlXmlTableFunctionMatcher : BaseTypeMatcher {
		/// <summary>
		/// XmlNamespace and Comma are optional, so each is held as an OptionMatcher whose Specified
		/// flag must agree with whether the node has the value.
		/// </summary>
		private OptionMatcher XmlNamespacePropMatcher;
		private OptionMatcher CommaPropMatcher;
		private IMatcher ExprPropMatcher;
		private ISeqMatcher<SqlXmlTableFunctionOptions> OptionsPropMatcher;

		public SqlXmlTableFunctionMatcher(OptionMatcher XmlNamespacePropMatcher, OptionMatcher CommaPropMatcher, IMatcher ExprPropMatcher, ISeqMatcher<SqlXmlTableFunctionOptions> OptionsPropMatcher){ 
			this.XmlNamespacePropMatcher = XmlNamespacePropMatcher;
			this.CommaPropMatcher = CommaPropMatcher;
			this.ExprPropMatcher = ExprPropMatcher;
			this.OptionsPropMatcher = OptionsPropMatcher;
		}

		/// <summary>
		/// Checks XmlNamespace (compound), then Comma (atom), then Expr, then the Options list from
		/// index 0. The first failing property ends the match with its own result.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			if (compound is SqlXmlTableFunction ) { 
				var t = (SqlXmlTableFunction) compound;
				IMatchResult p = new MatchResult(true);
				IMatchResult r;
				if(t.XmlNamespace.HasValue && this.XmlNamespacePropMatcher.Specified )
					r= this.XmlNamespacePropMatcher.Matcher.MatchCompound(t.XmlNamespace.Value);
				else if (!t.XmlNamespace.HasValue && !this.XmlNamespacePropMatcher.Specified )
					r = new MatchResult(true);
				else 
					r= MatchResult.Fail;
				if(!r.Success )
					return r;
					p = p.Combine(r);
				// Comma is matched as an atom under the same presence rule, so a node with a comma
				// fails against an unspecified CommaPropMatcher.
				if(t.Comma.HasValue && this.CommaPropMatcher.Specified )
					r= this.CommaPropMatcher.Matcher.MatchAtom(t.Comma.Value);
				else if (!t.Comma.HasValue && !this.CommaPropMatcher.Specified )
					r = new MatchResult(true);
				else 
					r= MatchResult.Fail;
				if(!r.Success )
					return r;
					p = p.Combine(r);
					r = this.ExprPropMatcher.MatchCompound(t.Expr);
				if(!r.Success )
					return r;
				p = p.Combine(r);
					// Options are matched last, starting at index 0, only after both optional
					// properties and Expr have succeeded.
					r = this.OptionsPropMatcher.Match(0, t.Options);
				if(!r.Success )
					return r;
				p = p.Combine(r);
				return p;
			}
			else {
				// A node that is not a SqlXmlTableFunction fails without any property being
				// examined.
				return MatchResult.Fail;
			}
		}
	}

}
