/*
 * Matchers for several DB2 syntax-tree node kinds (Db2RootViewDefinition, Db2SubViewDefinition,
 * Db2WithRowMovement, Db2AnchoredDataType, Db2ArrayDataType) first test a node's runtime type,
 * then check its properties in a fixed order against child matchers passed to the constructor. A
 * required child goes straight to an IMatcher. An optional child uses an OptionMatcher, whose
 * Specified flag must agree with whether the node holds a value. Match returns one combined result
 * and stops at the first failing property. MultiMatchCompound lazily yields every way the
 * properties can match, passing each partial result into the next property's matcher, and
 * GenerateMatchinePattern writes the same property order out as pattern text.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Miberia.AnsiSql.AST;
	
	public abstract partial class MatcherProcessor
	{
		public partial class Db2RootViewDefinitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields every binding state under which Lpar, OIDColumnDefinition, Comma,
			/// Db2WithOptions and Rpar all match, in that order, starting from currBs. Each nested
			/// loop feeds one alternative from the property before it into the next property's
			/// matcher, so the output is every compatible combination, produced only as the caller
			/// enumerates. A compound that is not a Db2RootViewDefinition yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// bs carries the binding state forward. Each loop level overwrites it with its own
				// current alternative before calling the next matcher, so an inner matcher always
				// sees the state produced by the levels above it.
				IMatchResult bs = currBs;
				 if( 	compound is Db2RootViewDefinition	) {
					Db2RootViewDefinition ctxt_Db2RootViewDefinitionVar = (Db2RootViewDefinition)compound;
					System.Collections.Generic.IEnumerable<IMatchResult> res4LparProp;
					// Optional-property rule used throughout: a present value with a specified
					// matcher delegates to that matcher. An absent value with an unspecified
					// matcher passes bs through unchanged as a one-element sequence. Any other
					// pairing, for example Lpar present but no Lpar pattern, is a mismatch.
					if (ctxt_Db2RootViewDefinitionVar.Lpar.HasValue && LparPropMatcher.Specified)
						res4LparProp = LparPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2RootViewDefinitionVar.Lpar.Value, bs, ctxt);
					else if (!ctxt_Db2RootViewDefinitionVar.Lpar.HasValue && !LparPropMatcher.Specified)
						res4LparProp = MatchResult.SingleElementSequence(bs);
					else
						yield break;
					// When the Lpar matcher yields several results, each one is tried in turn
					// against all the remaining properties before the next is taken.
					foreach (var bs1 in res4LparProp) {
						System.Collections.Generic.IEnumerable<IMatchResult> resRPar;
						bs = bs1;
						// OIDColumnDefinition is required, so it goes straight to its matcher with
						// no presence check. If that matcher yields nothing for a given bs1, the
						// later properties are never tried for that alternative.
						foreach (var bs2 in OIDColumnDefinitionPropMatcher.MultiMatchCompound(ctxt_Db2RootViewDefinitionVar.OIDColumnDefinition, bs, ctxt)) {
							System.Collections.Generic.IEnumerable<IMatchResult> res4CommaProp;
							bs = bs2;
							// The presence test depends only on the node and the matcher, never on
							// bs, so a mismatch shows up on the first pass. The yield break then
							// ends the whole enumeration rather than skipping one alternative.
							if (ctxt_Db2RootViewDefinitionVar.Comma.HasValue && CommaPropMatcher.Specified)
								res4CommaProp = CommaPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2RootViewDefinitionVar.Comma.Value, bs, ctxt);
							else if (!ctxt_Db2RootViewDefinitionVar.Comma.HasValue && !CommaPropMatcher.Specified)
								res4CommaProp = MatchResult.SingleElementSequence(bs);
							else
								yield break;
							foreach (var bs3 in res4CommaProp) {
								System.Collections.Generic.IEnumerable<IMatchResult> resDb2WithOptions;
								bs = bs3;
								// Db2WithOptions wraps a compound rather than an atom, so its
								// matcher is reached through MultiMatchCompound.
								if (ctxt_Db2RootViewDefinitionVar.Db2WithOptions.HasValue && Db2WithOptionsPropMatcher.Specified)
									resDb2WithOptions = Db2WithOptionsPropMatcher.Matcher.MultiMatchCompound(ctxt_Db2RootViewDefinitionVar.Db2WithOptions.Value, bs, ctxt);
								else if (!ctxt_Db2RootViewDefinitionVar.Db2WithOptions.HasValue && !Db2WithOptionsPropMatcher.Specified)
									resDb2WithOptions = MatchResult.SingleElementSequence(bs);
								else
									yield break;
								foreach (var bs4 in resDb2WithOptions) {
									bs = bs4;
									if (ctxt_Db2RootViewDefinitionVar.Rpar.HasValue && RparPropMatcher.Specified)
										resRPar = RparPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2RootViewDefinitionVar.Rpar.Value, bs, ctxt);
									else if (!ctxt_Db2RootViewDefinitionVar.Rpar.HasValue && !RparPropMatcher.Specified)
										resRPar = MatchResult.SingleElementSequence(bs);
									else
										yield break;
									// resRPar is declared at the outer level but rebuilt here for
									// each Db2WithOptions alternative.
									foreach (var bs5 in resRPar) {
										bs = bs5;
										// Only states that survived all five properties reach this
										// point. Each one is yielded as a full match of the node.
										yield return bs;
									}
								}
							}
						}
					}
				}
			}
		
			/// <summary>
			/// Writes the node's pattern as text: the type name bound to _, then one parenthesised
			/// @`_.Prop` : clause per property, joined by &amp;. Each clause is filled in by that
			/// property's own matcher. The first clause begins (@`_.Lpar` : followed by whatever
			/// LparPropMatcher appends. The clause order is the same as the order
			/// MultiMatchCompound checks.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2RootViewDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OIDColumnDefinition` :");
				OIDColumnDefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Db2WithOptions` :");
				Db2WithOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two closers balance the ": (" opened after the type name and the outermost
				// "(".
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches Db2SubViewDefinition nodes on a required UnderClause and on optional Lpar,
		/// Db2WithOptions, Rpar and EXTEND, in that order.
		/// </summary>
		public class Db2SubViewDefinitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the required UnderClause. Each OptionMatcher field pairs a Specified
			/// flag with the Matcher used when that flag is set.
			/// </summary>
			private IMatcher UnderClausePropMatcher;
			private OptionMatcher LparPropMatcher;
			private OptionMatcher Db2WithOptionsPropMatcher;
			private OptionMatcher RparPropMatcher;
			private OptionMatcher EXTENDPropMatcher;
			/// <summary>
			/// Stores the child matchers as given without checking them. A null matcher makes a
			/// later Match, MultiMatchCompound or GenerateMatchinePattern call throw when it is
			/// dereferenced.
			/// </summary>
			public Db2SubViewDefinitionMatcher(IMatcher UnderClausePropMatcher, OptionMatcher LparPropMatcher, OptionMatcher Db2WithOptionsPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher EXTENDPropMatcher)
			{
				this.UnderClausePropMatcher = UnderClausePropMatcher;
				this.LparPropMatcher = LparPropMatcher;
				this.Db2WithOptionsPropMatcher = Db2WithOptionsPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.EXTENDPropMatcher = EXTENDPropMatcher;
			}
			/// <summary>
			/// Checks the properties one after another and returns the first failing result as it
			/// is, discarding what was combined so far. If every property passes, it returns the
			/// starting success combined with each property's result. Any other node type gives
			/// MatchResult.Fail.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult result;
				 if( 	compound is Db2SubViewDefinition	) {
					IMatchResult matchResult;
					Db2SubViewDefinition node = (Db2SubViewDefinition)compound;
					// Starts from a plain success so that Combine has something to fold into
					// before the first property.
					result = new MatchResult(true);
					matchResult = UnderClausePropMatcher.MatchCompound(node.UnderClause);
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					// Example: Lpar absent and LparPropMatcher unspecified gives a bare success.
					// Lpar present with an unspecified matcher gives MatchResult.Fail, which the
					// check below returns at once.
					if (node.Lpar.HasValue && LparPropMatcher.Specified)
						matchResult = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
					else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					// Db2WithOptions is a compound, so its value goes to MatchCompound, while
					// Lpar, Rpar and EXTEND go to MatchAtom.
					if (node.Db2WithOptions.HasValue && Db2WithOptionsPropMatcher.Specified)
						matchResult = Db2WithOptionsPropMatcher.Matcher.MatchCompound(node.Db2WithOptions.Value);
					else if (!node.Db2WithOptions.HasValue && !Db2WithOptionsPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					if (node.Rpar.HasValue && RparPropMatcher.Specified)
						matchResult = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
					else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					if (node.EXTEND.HasValue && EXTENDPropMatcher.Specified)
						matchResult = EXTENDPropMatcher.Matcher.MatchAtom(node.EXTEND.Value);
					else if (!node.EXTEND.HasValue && !EXTENDPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
			/// <summary>
			/// Backtracking form of Match over the same five properties in the same order. Each
			/// matcher may yield several results, and each result is tried against all the
			/// remaining properties. An UnderClause matcher that yields nothing makes the whole
			/// sequence empty.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				 if( 	compound is Db2SubViewDefinition	) {
					Db2SubViewDefinition ctxt_Db2SubViewDefinitionVar = (Db2SubViewDefinition)compound;
					foreach (var bs1 in UnderClausePropMatcher.MultiMatchCompound(ctxt_Db2SubViewDefinitionVar.UnderClause, bs, ctxt)) {
						System.Collections.Generic.IEnumerable<IMatchResult> resDo;
						System.Collections.Generic.IEnumerable<IMatchResult> res4LparProp;
						bs = bs1;
						// On an Lpar mismatch, break leaves the UnderClause loop. Nothing follows
						// that loop, so the enumeration ends just as it does with the yield break
						// used at the later properties.
						if (ctxt_Db2SubViewDefinitionVar.Lpar.HasValue && LparPropMatcher.Specified)
							res4LparProp = LparPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2SubViewDefinitionVar.Lpar.Value, bs, ctxt);
						else if (!ctxt_Db2SubViewDefinitionVar.Lpar.HasValue && !LparPropMatcher.Specified)
							res4LparProp = MatchResult.SingleElementSequence(bs);
						else
							break;
						foreach (var bs2 in res4LparProp) {
							bs = bs2;
							if (ctxt_Db2SubViewDefinitionVar.Db2WithOptions.HasValue && Db2WithOptionsPropMatcher.Specified)
								resDo = Db2WithOptionsPropMatcher.Matcher.MultiMatchCompound(ctxt_Db2SubViewDefinitionVar.Db2WithOptions.Value, bs, ctxt);
							else if (!ctxt_Db2SubViewDefinitionVar.Db2WithOptions.HasValue && !Db2WithOptionsPropMatcher.Specified)
								resDo = MatchResult.SingleElementSequence(bs);
							else
								yield break;
							// resDo holds the Db2WithOptions alternatives for the current Lpar
							// result and is rebuilt on each pass of the enclosing loop.
							foreach (var bs3 in resDo) {
								System.Collections.Generic.IEnumerable<IMatchResult> resRPar;
								bs = bs3;
								if (ctxt_Db2SubViewDefinitionVar.Rpar.HasValue && RparPropMatcher.Specified)
									resRPar = RparPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2SubViewDefinitionVar.Rpar.Value, bs, ctxt);
								else if (!ctxt_Db2SubViewDefinitionVar.Rpar.HasValue && !RparPropMatcher.Specified)
									resRPar = MatchResult.SingleElementSequence(bs);
								else
									yield break;
								foreach (var bs4 in resRPar) {
									bs = bs4;
									System.Collections.Generic.IEnumerable<IMatchResult> res4EXTENDProp1;
									// EXTEND is the last property, so each of its results is a
									// complete match for this node.
									if (ctxt_Db2SubViewDefinitionVar.EXTEND.HasValue && EXTENDPropMatcher.Specified)
										res4EXTENDProp1 = EXTENDPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2SubViewDefinitionVar.EXTEND.Value, bs, ctxt);
									else if (!ctxt_Db2SubViewDefinitionVar.EXTEND.HasValue && !EXTENDPropMatcher.Specified)
										res4EXTENDProp1 = MatchResult.SingleElementSequence(bs);
									else
										yield break;
									foreach (var bs5 in res4EXTENDProp1) {
										bs = bs5;
										yield return bs;
									}
								}
							}
						}
					}
				}
			}
		
			/// <summary>
			/// Emits the clauses in the order UnderClause, Lpar, Db2WithOptions, Rpar, EXTEND, each
			/// wrapped in parentheses and joined by &amp;, using the same framing as the other
			/// matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2SubViewDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.UnderClause` :");
				UnderClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Db2WithOptions` :");
				Db2WithOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EXTEND` :");
				EXTENDPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches Db2WithRowMovement nodes on their single optional No property.
		/// </summary>
		public class Db2WithRowMovementMatcher : BaseTypeMatcher
		{
			private OptionMatcher NoPropMatcher;
			/// <summary>
			/// Takes only the OptionMatcher for No. Its Specified flag decides whether a node must
			/// carry No to match.
			/// </summary>
			public Db2WithRowMovementMatcher(OptionMatcher NoPropMatcher)
			{
				this.NoPropMatcher = NoPropMatcher;
			}
			/// <summary>
			/// With only No to check, the result is one of three: No's own failure,
			/// MatchResult.Fail for a wrong node type, or the initial success combined with No's
			/// result.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult result;
				 if( 	compound is Db2WithRowMovement	) {
					IMatchResult matchResult;
					Db2WithRowMovement node = (Db2WithRowMovement)compound;
					result = new MatchResult(true);
					if (node.No.HasValue && NoPropMatcher.Specified)
						matchResult = NoPropMatcher.Matcher.MatchAtom(node.No.Value);
					else if (!node.No.HasValue && !NoPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
			/// <summary>
			/// Yields nothing for other node types or when No and its matcher disagree. It yields
			/// one copy of currBs when No is absent and unspecified, and otherwise whatever No's
			/// matcher yields for currBs.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				 if( 	compound is Db2WithRowMovement	) {
					Db2WithRowMovement ctxt_Db2WithRowMovementVar = (Db2WithRowMovement)compound;
					System.Collections.Generic.IEnumerable<IMatchResult> resDo;
					if (ctxt_Db2WithRowMovementVar.No.HasValue && NoPropMatcher.Specified)
						resDo = NoPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2WithRowMovementVar.No.Value, bs, ctxt);
					else if (!ctxt_Db2WithRowMovementVar.No.HasValue && !NoPropMatcher.Specified)
						resDo = MatchResult.SingleElementSequence(bs);
					else
						yield break;
					foreach (var bs1 in resDo) {
						bs = bs1;
						yield return bs;
					}
				}
			}
		
			/// <summary>
			/// Example output: (Db2WithRowMovement _: ((@`_.No` : then the No matcher's text, then
			/// ))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2WithRowMovement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.No` :");
				NoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches Db2AnchoredDataType nodes on five optional atoms, Data, Type, To, Row and Of,
		/// and on the required compound Name, checked in that order.
		/// </summary>
		public class Db2AnchoredDataTypeMatcher : BaseTypeMatcher
		{
			private OptionMatcher DataPropMatcher;
			private OptionMatcher TypePropMatcher;
			private OptionMatcher ToPropMatcher;
			private OptionMatcher RowPropMatcher;
			private OptionMatcher OfPropMatcher;
			private IMatcher NamePropMatcher;
			/// <summary>
			/// Argument order follows the order in which the properties are checked.
			/// </summary>
			public Db2AnchoredDataTypeMatcher(OptionMatcher DataPropMatcher, OptionMatcher TypePropMatcher, OptionMatcher ToPropMatcher, OptionMatcher RowPropMatcher, OptionMatcher OfPropMatcher, IMatcher NamePropMatcher)
			{
				this.DataPropMatcher = DataPropMatcher;
				this.TypePropMatcher = TypePropMatcher;
				this.ToPropMatcher = ToPropMatcher;
				this.RowPropMatcher = RowPropMatcher;
				this.OfPropMatcher = OfPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}
			/// <summary>
			/// Short-circuits like the other Match methods. Name is checked last and without a
			/// presence test, so it is reached only when every optional atom agrees with its
			/// matcher.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult result;
				 if( 	compound is Db2AnchoredDataType	) {
					IMatchResult matchResult;
					Db2AnchoredDataType node = (Db2AnchoredDataType)compound;
					result = new MatchResult(true);
					if (node.Data.HasValue && DataPropMatcher.Specified)
						matchResult = DataPropMatcher.Matcher.MatchAtom(node.Data.Value);
					else if (!node.Data.HasValue && !DataPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					if (node.Type.HasValue && TypePropMatcher.Specified)
						matchResult = TypePropMatcher.Matcher.MatchAtom(node.Type.Value);
					else if (!node.Type.HasValue && !TypePropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					if (node.To.HasValue && ToPropMatcher.Specified)
						matchResult = ToPropMatcher.Matcher.MatchAtom(node.To.Value);
					else if (!node.To.HasValue && !ToPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					if (node.Row.HasValue && RowPropMatcher.Specified)
						matchResult = RowPropMatcher.Matcher.MatchAtom(node.Row.Value);
					else if (!node.Row.HasValue && !RowPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					if (node.Of.HasValue && OfPropMatcher.Specified)
						matchResult = OfPropMatcher.Matcher.MatchAtom(node.Of.Value);
					else if (!node.Of.HasValue && !OfPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					// Name is required, so its matcher alone decides whether this step passes.
					matchResult = NamePropMatcher.MatchCompound(node.Name);
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
			/// <summary>
			/// Nested enumeration over Data, Type, To, Row, Of and Name. Each level passes its
			/// current state to the next, and only states that satisfy all six are yielded.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				 if( 	compound is Db2AnchoredDataType	) {
					Db2AnchoredDataType ctxt_Db2AnchoredDataTypeVar = (Db2AnchoredDataType)compound;
					// resDo is shared by the Data and To levels, with resDo1 used for Row and
					// resDo2 for Of.
					System.Collections.Generic.IEnumerable<IMatchResult> resDo, resDo1, resDo2;
					if (ctxt_Db2AnchoredDataTypeVar.Data.HasValue && DataPropMatcher.Specified)
						resDo = DataPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2AnchoredDataTypeVar.Data.Value, bs, ctxt);
					else if (!ctxt_Db2AnchoredDataTypeVar.Data.HasValue && !DataPropMatcher.Specified)
						resDo = MatchResult.SingleElementSequence(bs);
					else
						yield break;
					foreach (var bs1 in resDo) {
						System.Collections.Generic.IEnumerable<IMatchResult> res4TypeProp;
						bs = bs1;
						// On a Type mismatch, break leaves the Data loop. With nothing after that
						// loop, this ends the enumeration.
						if (ctxt_Db2AnchoredDataTypeVar.Type.HasValue && TypePropMatcher.Specified)
							res4TypeProp = TypePropMatcher.Matcher.MultiMatchAtom(ctxt_Db2AnchoredDataTypeVar.Type.Value, bs, ctxt);
						else if (!ctxt_Db2AnchoredDataTypeVar.Type.HasValue && !TypePropMatcher.Specified)
							res4TypeProp = MatchResult.SingleElementSequence(bs);
						else
							break;
						foreach (var bs2 in res4TypeProp) {
							bs = bs2;
							// Reassigning resDo here does not disturb the loop over Data results,
							// because foreach already holds that sequence's enumerator.
							if (ctxt_Db2AnchoredDataTypeVar.To.HasValue && ToPropMatcher.Specified)
								resDo = ToPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2AnchoredDataTypeVar.To.Value, bs, ctxt);
							else if (!ctxt_Db2AnchoredDataTypeVar.To.HasValue && !ToPropMatcher.Specified)
								resDo = MatchResult.SingleElementSequence(bs);
							else
								yield break;
							foreach (var bs3 in resDo) {
								bs = bs3;
								if (ctxt_Db2AnchoredDataTypeVar.Row.HasValue && RowPropMatcher.Specified)
									resDo1 = RowPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2AnchoredDataTypeVar.Row.Value, bs, ctxt);
								else if (!ctxt_Db2AnchoredDataTypeVar.Row.HasValue && !RowPropMatcher.Specified)
									resDo1 = MatchResult.SingleElementSequence(bs);
								else
									yield break;
								foreach (var bs4 in resDo1) {
									bs = bs4;
									if (ctxt_Db2AnchoredDataTypeVar.Of.HasValue && OfPropMatcher.Specified)
										resDo2 = OfPropMatcher.Matcher.MultiMatchAtom(ctxt_Db2AnchoredDataTypeVar.Of.Value, bs, ctxt);
									else if (!ctxt_Db2AnchoredDataTypeVar.Of.HasValue && !OfPropMatcher.Specified)
										resDo2 = MatchResult.SingleElementSequence(bs);
									else
										yield break;
									foreach (var bs5 in resDo2) {
										bs = bs5;
										// Name is matched last, once per surviving Of result, and
										// every result it yields is a full match.
										foreach (var bs6 in NamePropMatcher.MultiMatchCompound(ctxt_Db2AnchoredDataTypeVar.Name, bs, ctxt)) {
											bs = bs6;
											yield return bs;
										}
									}
								}
							}
						}
					}
				}
			}
		
			/// <summary>
			/// Emits six clauses in the same order the matchers check them, with Name's clause
			/// filled in by its required matcher rather than an OptionMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2AnchoredDataType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Data` :");
				DataPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.To` :");
				ToPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Row` :");
				RowPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Of` :");
				OfPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class Db2ArrayDataTypeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the required DataType. Expr and DataType2 are optional and use
			/// OptionMatcher.
			/// </summary>
			private IMatcher DataTypePropMatcher;
			private OptionMatcher ExprPropMatcher;
			private OptionMatcher DataType2PropMatcher;
			public Db2ArrayDataTypeMatcher(IMatcher DataTypePropMatcher, OptionMatcher ExprPropMatcher, OptionMatcher DataType2PropMatcher)
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
				this.DataType2PropMatcher = DataType2PropMatcher;
			}
			/// <summary>
			/// DataType must match first. Expr and DataType2 are optional compounds, so when
			/// present and specified their wrapped values go to MatchCompound. The first failure is
			/// returned as it is, and a node of another type gives MatchResult.Fail.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult result;
				 if( 	compound is Db2ArrayDataType	) {
					IMatchResult matchResult;
					Db2ArrayDataType node = (Db2ArrayDataType)compound;
					result = new MatchResult(true);
					matchResult = DataTypePropMatcher.MatchCompound(node.DataType);
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					if (node.Expr.HasValue && ExprPropMatcher.Specified)
						matchResult = ExprPropMatcher.Matcher.MatchCompound(node.Expr.Value);
					else if (!node.Expr.HasValue && !ExprPropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
					// Example: DataType2 present with DataType2PropMatcher unspecified fails here
					// even when DataType and Expr both matched.
					if (node.DataType2.HasValue && DataType2PropMatcher.Specified)
						matchResult = DataType2PropMatcher.Matcher.MatchCompound(node.DataType2.Value);
					else if (!node.DataType2.HasValue && !DataType2PropMatcher.Specified)
						matchResult = new MatchResult(true);
					else
						matchResult = MatchResult.Fail;
					
					if (!matchResult.Success)
						return matchResult;
					result = result.Combine(matchResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		}
	}
}
