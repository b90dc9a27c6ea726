/*
 * Matchers for Oracle PL/SQL syntax-tree nodes, one class per node type. Each class first checks
 * the node's runtime type and then tests the node's properties against injected sub-matchers in a
 * fixed order. Match stops at the first failing property and merges the successful results with
 * Combine. MultiMatchCompound threads a binding state through nested loops over every sub-matcher
 * alternative and yields one state per full combination. GenerateMatchinePattern writes a textual
 * pattern with the same property order, so sub-matchers must be supplied before any of the three
 * methods runs.
 */
#pragma warning disable 1591

#region Using Directives

using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

#endregion

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraPlProcedureDefinitionMatcher :  BaseTypeMatcher
		{
			#region Public Methods

			/// <summary>
			/// Single-result match: a non-OraPlProcedureDefinition node fails at once; otherwise
			/// Heading, Properties and RoutineBody are checked in that order, and the first failure
			/// is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlProcedureDefinition)
				{
					IMatchResult result;

					OraPlProcedureDefinition ast_cast = (OraPlProcedureDefinition) compound;
					
					// Starts from a plain success so each passing property result can be folded in
					// with Combine.
					result = new MatchResult(true);

					// Heading is a required compound property, so its sub-matcher is called
					// directly with no presence check.
					IMatchResult auxResult = HeadingPropMatcher.MatchCompound(ast_cast.Heading);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					// Properties is a sequence; the 0 passes index 0 to the sequence matcher.
					auxResult = PropertiesPropMatcher.Match(0, ast_cast.Properties);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	

					// Optional property rule: a value and a specified matcher delegate to that
					// matcher, and neither present counts as success. One without the other fails,
					// for example a body present while the pattern leaves it unspecified.
					if (ast_cast.RoutineBody.HasValue && RoutineBodyPropMatcher.Specified)
					{
						auxResult = RoutineBodyPropMatcher.Matcher.MatchCompound(ast_cast.RoutineBody.Value);
					}
					else if (!ast_cast.RoutineBody.HasValue && !RoutineBodyPropMatcher.Specified)
					{
						auxResult = new MatchResult(true);
					}
					else
					{
						// Presence mismatch, so the whole node match fails here.
						auxResult = MatchResult.Fail;
					}
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        /// <summary>
	        /// Backtracking match that can yield several binding states. Each Heading result seeds
	        /// the Properties matcher, and each Properties result seeds the RoutineBody step, so
	        /// every yielded state carries all three properties' bindings. A node of another type
	        /// yields nothing.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlProcedureDefinition)
				{
					IEnumerable<IMatchResult> multiResult;
					OraPlProcedureDefinition ast_cast = (OraPlProcedureDefinition) compound;

	                // newBs is overwritten on each alternative. Every inner call is passed the
	                // result of the enclosing loop, so bindings from earlier properties reach
	                // later ones.
	                foreach (var HeadingResult1 in HeadingPropMatcher.MultiMatchCompound(ast_cast.Heading, newBs, ctxt))
					{
						newBs = HeadingResult1;
	                    foreach (var PropertiesResult2 in PropertiesPropMatcher.MultiMatch(0, ast_cast.Properties, newBs, ctxt))
						{
							newBs = PropertiesResult2;

							if (ast_cast.RoutineBody.HasValue && RoutineBodyPropMatcher.Specified)
							{
								multiResult = RoutineBodyPropMatcher.Matcher.MultiMatchCompound(ast_cast.RoutineBody.Value, newBs, ctxt);
							}
							else if (!ast_cast.RoutineBody.HasValue && !RoutineBodyPropMatcher.Specified)
							{
								// Both sides absent: the current state passes through unchanged as
								// a one-item sequence.
								multiResult = MatchResult.SingleElementSequence(newBs);
							}
							else
							{
								// Presence mismatch ends the whole enumeration. The test does not
								// depend on the loop variables, so every later alternative would
								// fail the same way.
								yield break;
							}
							foreach (var RoutineBodyResult3 in multiResult)
							{
								newBs = RoutineBodyResult3;
			                    yield return newBs;
							}
						}
					}
				}
			}

			/// <summary>
			/// Appends a text form of this matcher: the node type bound to _, then each property
			/// path with its sub-pattern, joined by &amp;, inside nested parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");

				builder.Append("OraPlProcedureDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Heading` :");
				HeadingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// & joins the per-property sub-patterns, so all of them must hold together.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RoutineBody` :");
				RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
		/// <summary>
		/// Matches OraPlAccessibleByClause nodes through their single Accessor sequence.
		/// </summary>
		public class OraPlAccessibleByClauseMatcher :  BaseTypeMatcher
		{
			#region Private Members

			/// <summary>
			/// Sequence matcher applied to the Accessor list, starting at index 0.
			/// </summary>
			private ISeqMatcher<OraPlAccessor> AccessorPropMatcher ; 
			
			#endregion
			
			#region Public Methods
			public OraPlAccessibleByClauseMatcher(ISeqMatcher<OraPlAccessor> AccessorPropMatcher)
			{
				this.AccessorPropMatcher = AccessorPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlAccessibleByClause)
				{
					IMatchResult result;

					OraPlAccessibleByClause ast_cast = (OraPlAccessibleByClause) compound;
					
					result = new MatchResult(true);
					
					// The clause matches exactly when the Accessor sequence matches. A failing
					// sequence result is returned unchanged.
					IMatchResult auxResult = AccessorPropMatcher.Match(0, ast_cast.Accessor);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        /// <summary>
	        /// Yields one binding state per alternative of the Accessor sequence match, each
	        /// extending currBs. A node of another type gives an empty sequence.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlAccessibleByClause)
				{
					OraPlAccessibleByClause ast_cast = (OraPlAccessibleByClause) compound;
	                foreach (var AccessorResult1 in AccessorPropMatcher.MultiMatch(0, ast_cast.Accessor, newBs, ctxt))
					{
						newBs = AccessorResult1;
	                    yield return newBs;
					}
				}
			}

			/// <summary>
			/// With an Accessor sub-pattern S, the output is (OraPlAccessibleByClause _:
			/// ((@`_.Accessor` :S))); the three closing parentheses close the property, the
			/// property group and the outer group.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");

				builder.Append("OraPlAccessibleByClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Accessor` :");
				AccessorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
		/// <summary>
		/// Matches OraPlDefaultCollationClause nodes by delegating their DefaultCollation compound
		/// to one sub-matcher.
		/// </summary>
		public class OraPlDefaultCollationClauseMatcher :  BaseTypeMatcher
		{
			#region Private Members

			private IMatcher DefaultCollationPropMatcher ; 
			
			#endregion
			
			#region Public Methods
			public OraPlDefaultCollationClauseMatcher(IMatcher DefaultCollationPropMatcher)
			{
				this.DefaultCollationPropMatcher = DefaultCollationPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlDefaultCollationClause)
				{
					IMatchResult result;

					OraPlDefaultCollationClause ast_cast = (OraPlDefaultCollationClause) compound;
					
					result = new MatchResult(true);
					
					// DefaultCollation is required, so it is matched as a compound with no
					// presence check.
					IMatchResult auxResult = DefaultCollationPropMatcher.MatchCompound(ast_cast.DefaultCollation);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlDefaultCollationClause)
				{
					OraPlDefaultCollationClause ast_cast = (OraPlDefaultCollationClause) compound;
	                // Each state yielded by the sub-matcher is passed straight on.
	                foreach (var DefaultCollationResult1 in DefaultCollationPropMatcher.MultiMatchCompound(ast_cast.DefaultCollation, newBs, ctxt))
					{
						newBs = DefaultCollationResult1;
	                    yield return newBs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");

				builder.Append("OraPlDefaultCollationClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DefaultCollation` :");
				DefaultCollationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
		/// <summary>
		/// Matches OraPlInvokerRightsClause nodes on their Keyword.
		/// </summary>
		public class OraPlInvokerRightsClauseMatcher :  BaseTypeMatcher
		{
			#region Private Members

			private IMatcher KeywordPropMatcher ; 
			
			#endregion
			
			#region Public Methods
			public OraPlInvokerRightsClauseMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlInvokerRightsClause)
				{
					IMatchResult result;

					OraPlInvokerRightsClause ast_cast = (OraPlInvokerRightsClause) compound;
					
					result = new MatchResult(true);
					
					// Keyword is matched as an atom (MatchAtom), not as a compound.
					IMatchResult auxResult = KeywordPropMatcher.MatchAtom(ast_cast.Keyword);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlInvokerRightsClause)
				{
					OraPlInvokerRightsClause ast_cast = (OraPlInvokerRightsClause) compound;
	                // MultiMatchAtom is the atom counterpart; its alternatives are yielded in
	                // order.
	                foreach (var KeywordResult1 in KeywordPropMatcher.MultiMatchAtom(ast_cast.Keyword, newBs, ctxt))
					{
						newBs = KeywordResult1;
	                    yield return newBs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");

				builder.Append("OraPlInvokerRightsClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
		/// <summary>
		/// Matches OraPlBody nodes: a required Stats sequence, then an optional
		/// ExceptionHandlerClause, then an optional Name, in that order.
		/// </summary>
		public class OraPlBodyMatcher :  BaseTypeMatcher
		{
			#region Private Members

			private ISeqMatcher<ISqlStatement> StatsPropMatcher ; 
			/// <summary>
			/// Option wrappers: Specified tells whether the pattern constrains the property at all,
			/// and Matcher is only used when it does.
			/// </summary>
			private OptionMatcher ExceptionHandlerClausePropMatcher ; 
			private OptionMatcher NamePropMatcher ; 
			
			#endregion
			
			#region Public Methods
			public OraPlBodyMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher, OptionMatcher ExceptionHandlerClausePropMatcher, OptionMatcher NamePropMatcher)
			{
				this.StatsPropMatcher = StatsPropMatcher;
				this.ExceptionHandlerClausePropMatcher = ExceptionHandlerClausePropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlBody)
				{
					IMatchResult result;

					OraPlBody ast_cast = (OraPlBody) compound;
					
					result = new MatchResult(true);
					
					// Statements are matched as a sequence from index 0. A failure here skips both
					// optional checks.
					IMatchResult auxResult = StatsPropMatcher.Match(0, ast_cast.Stats);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	

					// Same presence rule as the other options: both present delegates, both absent
					// passes, a mismatch fails.
					if (ast_cast.ExceptionHandlerClause.HasValue && ExceptionHandlerClausePropMatcher.Specified)
					{
						auxResult = ExceptionHandlerClausePropMatcher.Matcher.MatchCompound(ast_cast.ExceptionHandlerClause.Value);
					}
					else if (!ast_cast.ExceptionHandlerClause.HasValue && !ExceptionHandlerClausePropMatcher.Specified)
					{
						auxResult = new MatchResult(true);
					}
					else
					{
						auxResult = MatchResult.Fail;
					}
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	

					// Name is checked only after the exception handler part has passed.
					if (ast_cast.Name.HasValue && NamePropMatcher.Specified)
					{
						auxResult = NamePropMatcher.Matcher.MatchCompound(ast_cast.Name.Value);
					}
					else if (!ast_cast.Name.HasValue && !NamePropMatcher.Specified)
					{
						auxResult = new MatchResult(true);
					}
					else
					{
						auxResult = MatchResult.Fail;
					}
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlBody)
				{
					IEnumerable<IMatchResult> multiResult;
					OraPlBody ast_cast = (OraPlBody) compound;

	                // Outer loop over statement-sequence alternatives. Each one seeds the
	                // exception handler step.
	                foreach (var StatsResult1 in StatsPropMatcher.MultiMatch(0, ast_cast.Stats, newBs, ctxt))
					{
						newBs = StatsResult1;

						if (ast_cast.ExceptionHandlerClause.HasValue && ExceptionHandlerClausePropMatcher.Specified)
						{
							multiResult = ExceptionHandlerClausePropMatcher.Matcher.MultiMatchCompound(ast_cast.ExceptionHandlerClause.Value, newBs, ctxt);
						}
						else if (!ast_cast.ExceptionHandlerClause.HasValue && !ExceptionHandlerClausePropMatcher.Specified)
						{
							multiResult = MatchResult.SingleElementSequence(newBs);
						}
						else
						{
							// break leaves the Stats loop. Nothing follows it, so the enumeration
							// ends with nothing yielded for this node.
							break;
						}
						foreach (var ExceptionHandlerClauseResult2 in multiResult)
						{
							newBs = ExceptionHandlerClauseResult2;

							if (ast_cast.Name.HasValue && NamePropMatcher.Specified)
							{
								// The foreach over multiResult already holds its enumerator, so
								// reusing the variable for the Name alternatives does not change
								// the loop that is running.
								multiResult = NamePropMatcher.Matcher.MultiMatchCompound(ast_cast.Name.Value, newBs, ctxt);
							}
							else if (!ast_cast.Name.HasValue && !NamePropMatcher.Specified)
							{
								multiResult = MatchResult.SingleElementSequence(newBs);
							}
							else
							{
								// Name presence mismatch ends the whole enumeration, since it
								// would fail the same way for every earlier alternative.
								yield break;
							}
							foreach (var NameResult3 in multiResult)
							{
								newBs = NameResult3;
			                    yield return newBs;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the three property sub-patterns joined by &amp;, in the same order Match
			/// checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");

				builder.Append("OraPlBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Stats` :");
				StatsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExceptionHandlerClause` :");
				ExceptionHandlerClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
		/// <summary>
		/// Matches OraPlDataTypeAttributeRef nodes: an optional atom Ref followed by a required
		/// DataType compound.
		/// </summary>
		public class OraPlDataTypeAttributeRefMatcher :  BaseTypeMatcher
		{
			#region Private Members

			private OptionMatcher RefPropMatcher ; 
			private IMatcher DataTypePropMatcher ; 
			
			#endregion
			
			#region Public Methods
			public OraPlDataTypeAttributeRefMatcher(OptionMatcher RefPropMatcher, IMatcher DataTypePropMatcher)
			{
				this.RefPropMatcher = RefPropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlDataTypeAttributeRef)
				{
					IMatchResult result;

					OraPlDataTypeAttributeRef ast_cast = (OraPlDataTypeAttributeRef) compound;
					
					result = new MatchResult(true);

					IMatchResult auxResult;
					// Ref is an optional atom, so the option's Matcher is called with MatchAtom on
					// the unwrapped value.
					if (ast_cast.Ref.HasValue && RefPropMatcher.Specified)
					{
						auxResult = RefPropMatcher.Matcher.MatchAtom(ast_cast.Ref.Value);
					}
					else if (!ast_cast.Ref.HasValue && !RefPropMatcher.Specified)
					{
						auxResult = new MatchResult(true);
					}
					else
					{
						auxResult = MatchResult.Fail;
					}
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	

					// DataType is checked only when the Ref rule has passed.
					auxResult = DataTypePropMatcher.MatchCompound(ast_cast.DataType);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlDataTypeAttributeRef)
				{
					IEnumerable<IMatchResult> multiResult;
					OraPlDataTypeAttributeRef ast_cast = (OraPlDataTypeAttributeRef) compound;

					// Here the optional Ref is resolved before any loop, so a presence mismatch
					// yields nothing and DataType is never tried.
					if (ast_cast.Ref.HasValue && RefPropMatcher.Specified)
					{
						multiResult = RefPropMatcher.Matcher.MultiMatchAtom(ast_cast.Ref.Value, newBs, ctxt);
					}
					else if (!ast_cast.Ref.HasValue && !RefPropMatcher.Specified)
					{
						multiResult = MatchResult.SingleElementSequence(newBs);
					}
					else
					{
						yield break;
					}
					foreach (var RefResult1 in multiResult)
					{
						newBs = RefResult1;
	                    // Each Ref alternative seeds a fresh DataType match, so results are the
	                    // cross product of both properties' alternatives.
	                    foreach (var DataTypeResult2 in DataTypePropMatcher.MultiMatchCompound(ast_cast.DataType, newBs, ctxt))
						{
							newBs = DataTypeResult2;
		                    yield return newBs;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");

				builder.Append("OraPlDataTypeAttributeRef _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Ref` :");
				RefPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
		/// <summary>
		/// Matches OraPlProcedureDeclareSectionBody nodes: an optional DeclareSection followed by a
		/// required Body.
		/// </summary>
		public class OraPlProcedureDeclareSectionBodyMatcher :  BaseTypeMatcher
		{
			#region Private Members

			private OptionMatcher DeclareSectionPropMatcher ; 
			private IMatcher BodyPropMatcher ; 
			
			#endregion
			
			#region Public Methods
			public OraPlProcedureDeclareSectionBodyMatcher(OptionMatcher DeclareSectionPropMatcher, IMatcher BodyPropMatcher)
			{
				this.DeclareSectionPropMatcher = DeclareSectionPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlProcedureDeclareSectionBody)
				{
					IMatchResult result;

					OraPlProcedureDeclareSectionBody ast_cast = (OraPlProcedureDeclareSectionBody) compound;
					
					result = new MatchResult(true);

					IMatchResult auxResult;
					// A node without a declare section matches only if the pattern also leaves
					// DeclareSection unspecified.
					if (ast_cast.DeclareSection.HasValue && DeclareSectionPropMatcher.Specified)
					{
						auxResult = DeclareSectionPropMatcher.Matcher.MatchCompound(ast_cast.DeclareSection.Value);
					}
					else if (!ast_cast.DeclareSection.HasValue && !DeclareSectionPropMatcher.Specified)
					{
						auxResult = new MatchResult(true);
					}
					else
					{
						auxResult = MatchResult.Fail;
					}
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	

					// Body is mandatory and is matched after the declare section has passed.
					auxResult = BodyPropMatcher.MatchCompound(ast_cast.Body);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlProcedureDeclareSectionBody)
				{
					IEnumerable<IMatchResult> multiResult;
					OraPlProcedureDeclareSectionBody ast_cast = (OraPlProcedureDeclareSectionBody) compound;

					if (ast_cast.DeclareSection.HasValue && DeclareSectionPropMatcher.Specified)
					{
						multiResult = DeclareSectionPropMatcher.Matcher.MultiMatchCompound(ast_cast.DeclareSection.Value, newBs, ctxt);
					}
					else if (!ast_cast.DeclareSection.HasValue && !DeclareSectionPropMatcher.Specified)
					{
						multiResult = MatchResult.SingleElementSequence(newBs);
					}
					else
					{
						yield break;
					}
					// Each declare-section alternative, or the unchanged state when both sides are
					// absent, is extended by every Body alternative.
					foreach (var DeclareSectionResult1 in multiResult)
					{
						newBs = DeclareSectionResult1;
	                    foreach (var BodyResult2 in BodyPropMatcher.MultiMatchCompound(ast_cast.Body, newBs, ctxt))
						{
							newBs = BodyResult2;
		                    yield return newBs;
						}
					}
				}
			}

			/// <summary>
			/// Pattern text order (DeclareSection, then Body) follows the order of the checks in
			/// Match.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");

				builder.Append("OraPlProcedureDeclareSectionBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DeclareSection` :");
				DeclareSectionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
		/// <summary>
		/// Matches OraPlRangeBoundsClauseLowerUpper nodes by passing their BoundsClauseLowerUpper
		/// compound to one sub-matcher.
		/// </summary>
		public class OraPlRangeBoundsClauseLowerUpperMatcher :  BaseTypeMatcher
		{
			#region Private Members

			private IMatcher BoundsClauseLowerUpperPropMatcher ; 
			
			#endregion
			
			#region Public Methods
			public OraPlRangeBoundsClauseLowerUpperMatcher(IMatcher BoundsClauseLowerUpperPropMatcher)
			{
				this.BoundsClauseLowerUpperPropMatcher = BoundsClauseLowerUpperPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlRangeBoundsClauseLowerUpper)
				{
					IMatchResult result;

					OraPlRangeBoundsClauseLowerUpper ast_cast = (OraPlRangeBoundsClauseLowerUpper) compound;
					
					result = new MatchResult(true);
					
					// The whole node result is the sub-matcher's result, combined with the initial
					// success.
					IMatchResult auxResult = BoundsClauseLowerUpperPropMatcher.MatchCompound(ast_cast.BoundsClauseLowerUpper);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlRangeBoundsClauseLowerUpper)
				{
					OraPlRangeBoundsClauseLowerUpper ast_cast = (OraPlRangeBoundsClauseLowerUpper) compound;
	                // Each alternative from the sub-matcher is yielded as a full result, since
	                // there is only one property.
	                foreach (var BoundsClauseLowerUpperResult1 in BoundsClauseLowerUpperPropMatcher.MultiMatchCompound(ast_cast.BoundsClauseLowerUpper, newBs, ctxt))
					{
						newBs = BoundsClauseLowerUpperResult1;
	                    yield return newBs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");

				builder.Append("OraPlRangeBoundsClauseLowerUpper _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.BoundsClauseLowerUpper` :");
				BoundsClauseLowerUpperPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
		public partial class OraPlRecordCallMatcher :  BaseTypeMatcher
		{
			#region Private Members

			/// <summary>
			/// Sub-matcher for the RecordCall compound property, set once in the constructor.
			/// </summary>
			private IMatcher RecordCallPropMatcher ; 
			
			#endregion
			
			#region Public Methods
			public OraPlRecordCallMatcher(IMatcher RecordCallPropMatcher)
			{
				this.RecordCallPropMatcher = RecordCallPropMatcher;
			}

			/// <summary>
			/// A node of another type fails. Otherwise the result depends only on matching
			/// RecordCall.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlRecordCall)
				{
					IMatchResult result;

					OraPlRecordCall ast_cast = (OraPlRecordCall) compound;
					
					result = new MatchResult(true);
					
					IMatchResult auxResult = RecordCallPropMatcher.MatchCompound(ast_cast.RecordCall);
					if (!auxResult.Success)
					{ 
						return auxResult;
					}						

					result = result.Combine(auxResult);	
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
	        /// <summary>
	        /// Forwards each binding state from the RecordCall sub-matcher. A node of another type
	        /// yields nothing.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	        {
	    		IMatchResult newBs = currBs;

				if (compound is OraPlRecordCall)
				{
					OraPlRecordCall ast_cast = (OraPlRecordCall) compound;
	                foreach (var RecordCallResult1 in RecordCallPropMatcher.MultiMatchCompound(ast_cast.RecordCall, newBs, ctxt))
					{
						newBs = RecordCallResult1;
	                    yield return newBs;
					}
				}
			}

			#endregion
		}
	}
}
