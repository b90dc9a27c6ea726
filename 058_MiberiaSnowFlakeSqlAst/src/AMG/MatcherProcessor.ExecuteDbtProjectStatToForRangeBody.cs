/*
 * Matchers for several Snowflake SQL syntax-tree node types. Each one checks that a compound is
 * its expected node type, then hands each property of that node to a property matcher given to its
 * constructor. Match returns one combined result and stops at the first property that fails.
 * MultiMatchCompound lazily yields every combination of property bindings: each property's results
 * become the starting result for the next property. GenerateMatchinePattern writes a textual
 * pattern for the node, with the property patterns joined by "&"; optional properties go through
 * an OptionMatcher whose Specified flag must agree with whether the node has a value.
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Text;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools.Matching;
  using Miberia.AnsiSql.AST;
  
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
  	public partial class SfExecuteDbtProjectStatMatcher : BaseTypeMatcher
  	{
  		/// <summary>
  		/// Yields nothing when the compound is not an SfExecuteDbtProjectStat. Otherwise, each Name
  		/// binding becomes the starting result for ArgumentsClause, so one result is yielded per
  		/// pair of Name and ArgumentsClause bindings.
  		/// </summary>
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			// x carries the accumulated result. Each outer iteration overwrites it with the
  			// current Name binding, so ArgumentsClause always starts from that binding and never
  			// from the previous inner result.
  			IMatchResult x = currBs;
  			if (compound is SfExecuteDbtProjectStat)
  			{
  				SfExecuteDbtProjectStat _SfExecuteDbtProjectStat = (SfExecuteDbtProjectStat) compound;
  				// The enumeration is nested and lazy. The arguments matcher runs again for every
  				// Name alternative, and nothing runs until the caller enumerates.
  				foreach (IMatchResult by in NamePropMatcher.MultiMatchCompound(_SfExecuteDbtProjectStat.Name, x, ctxt)) 
  				{
  					x = by;
  					foreach (IMatchResult by0 in ArgumentsClausePropMatcher.MultiMatchCompound(_SfExecuteDbtProjectStat.ArgumentsClause, x, ctxt)) 
  					{
  						x = by0;
  						yield return x;
  					}
  				}
  			}
  		}
  		/// <summary>
  		/// Writes "(SfExecuteDbtProjectStat _: ((@`_.Name` :N)&amp;(@`_.ArgumentsClause` :A)))",
  		/// where N and A are the text that the two property matchers append in place.
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			// "_" names the matched node, and the "@`_.Prop`" prefixes below refer to its
  			// properties.
  			builder.Append("SfExecuteDbtProjectStat _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.Name` :" );
  			NamePropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append("&");
  			builder.Append("(");
  			builder.Append("@`_.ArgumentsClause` :" );
  			ArgumentsClausePropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	/// <summary>
  	/// Matches an SfExecuteDollarSignBody node by its DollarSignBody compound and its
  	/// ExecuteOptions list.
  	/// </summary>
  	public class SfExecuteDollarSignBodyMatcher : BaseTypeMatcher
  	{
  		private IMatcher DollarSignBodyPropMatcher;
  		/// <summary>
  		/// Matches the ExecuteOptions list as a sequence of SqlExecuteBodyOption items rather than
  		/// as one compound.
  		/// </summary>
  		private ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
  		public SfExecuteDollarSignBodyMatcher(IMatcher DollarSignBodyPropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
  		{
  			this.DollarSignBodyPropMatcher = DollarSignBodyPropMatcher;
  			this.ExecuteOptionsPropMatcher = ExecuteOptionsPropMatcher;
  		}
  		/// <summary>
  		/// Begins from a successful result and combines the results of DollarSignBody and then
  		/// ExecuteOptions. On the first failure it returns that property's own failed result, not
  		/// MatchResult.Fail, and ExecuteOptions is then never examined.
  		/// </summary>
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfExecuteDollarSignBody)
  			{
  				IMatchResult innerResult;
  				SfExecuteDollarSignBody _SfExecuteDollarSignBody = (SfExecuteDollarSignBody) compound;
  				result = new MatchResult(true);
  				innerResult = DollarSignBodyPropMatcher.MatchCompound(_SfExecuteDollarSignBody.DollarSignBody);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  				// Index 0 tells the sequence matcher to start at the first element of the
  				// ExecuteOptions list.
  				innerResult = ExecuteOptionsPropMatcher.Match(0, _SfExecuteDollarSignBody.ExecuteOptions);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				// A compound of any other node type fails at once, and no property matcher is
  				// called.
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  		/// <summary>
  		/// Same nesting as the matcher above: each DollarSignBody binding seeds a sequence match of
  		/// ExecuteOptions from position 0, and every combined binding is yielded.
  		/// </summary>
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			IMatchResult x = currBs;
  			if (compound is SfExecuteDollarSignBody)
  			{
  				SfExecuteDollarSignBody _SfExecuteDollarSignBody = (SfExecuteDollarSignBody) compound;
  				foreach (IMatchResult by in DollarSignBodyPropMatcher.MultiMatchCompound(_SfExecuteDollarSignBody.DollarSignBody, x, ctxt)) 
  				{
  					x = by;
  					foreach (IMatchResult by0 in ExecuteOptionsPropMatcher.MultiMatch(0, _SfExecuteDollarSignBody.ExecuteOptions, x, ctxt)) 
  					{
  						x = by0;
  						yield return x;
  					}
  				}
  			}
  		}
  		/// <summary>
  		/// Produces "(SfExecuteDollarSignBody _: ((@`_.DollarSignBody` :D)&amp;(@`_.ExecuteOptions`
  		/// :E)))", where D and E come from the property matchers.
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			builder.Append("SfExecuteDollarSignBody _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.DollarSignBody` :" );
  			DollarSignBodyPropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append("&");
  			builder.Append("(");
  			builder.Append("@`_.ExecuteOptions` :" );
  			ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	/// <summary>
  	/// Matches an SfExecuteImmediateFromBody node by its StagePath compound and its ExecuteOptions
  	/// sequence, using the same structure as the dollar-sign body matcher.
  	/// </summary>
  	public class SfExecuteImmediateFromBodyMatcher : BaseTypeMatcher
  	{
  		private IMatcher StagePathPropMatcher;
  		private ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
  		public SfExecuteImmediateFromBodyMatcher(IMatcher StagePathPropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
  		{
  			this.StagePathPropMatcher = StagePathPropMatcher;
  			this.ExecuteOptionsPropMatcher = ExecuteOptionsPropMatcher;
  		}
  		/// <summary>
  		/// StagePath is checked first. If it fails, its result is returned and the options are not
  		/// matched.
  		/// </summary>
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfExecuteImmediateFromBody)
  			{
  				IMatchResult innerResult;
  				SfExecuteImmediateFromBody _SfExecuteImmediateFromBody = (SfExecuteImmediateFromBody) compound;
  				result = new MatchResult(true);
  				innerResult = StagePathPropMatcher.MatchCompound(_SfExecuteImmediateFromBody.StagePath);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  				// The option list is matched as a sequence starting at element 0.
  				innerResult = ExecuteOptionsPropMatcher.Match(0, _SfExecuteImmediateFromBody.ExecuteOptions);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  		/// <summary>
  		/// Yields one result for each StagePath binding combined with each ExecuteOptions sequence
  		/// binding; a node of another type yields nothing.
  		/// </summary>
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			IMatchResult x = currBs;
  			if (compound is SfExecuteImmediateFromBody)
  			{
  				SfExecuteImmediateFromBody _SfExecuteImmediateFromBody = (SfExecuteImmediateFromBody) compound;
  				foreach (IMatchResult by in StagePathPropMatcher.MultiMatchCompound(_SfExecuteImmediateFromBody.StagePath, x, ctxt)) 
  				{
  					x = by;
  					foreach (IMatchResult by0 in ExecuteOptionsPropMatcher.MultiMatch(0, _SfExecuteImmediateFromBody.ExecuteOptions, x, ctxt)) 
  					{
  						x = by0;
  						yield return x;
  					}
  				}
  			}
  		}
  		/// <summary>
  		/// Appends the StagePath and ExecuteOptions sub-patterns joined by "&amp;" inside the
  		/// node-type wrapper.
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			builder.Append("SfExecuteImmediateFromBody _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.StagePath` :" );
  			StagePathPropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append("&");
  			builder.Append("(");
  			builder.Append("@`_.ExecuteOptions` :" );
  			ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	/// <summary>
  	/// Matches an SfExecuteTaskStatement by its Name and its optional RetryLastClause.
  	/// </summary>
  	public class SfExecuteTaskStatementMatcher : BaseTypeMatcher
  	{
  		private IMatcher NamePropMatcher;
  		/// <summary>
  		/// Wraps the clause matcher. Specified says whether the pattern expects a RetryLastClause,
  		/// and Matcher is the matcher used when it does.
  		/// </summary>
  		private OptionMatcher RetryLastClausePropMatcher;
  		public SfExecuteTaskStatementMatcher(IMatcher NamePropMatcher, OptionMatcher RetryLastClausePropMatcher)
  		{
  			this.NamePropMatcher = NamePropMatcher;
  			this.RetryLastClausePropMatcher = RetryLastClausePropMatcher;
  		}
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfExecuteTaskStatement)
  			{
  				IMatchResult innerResult;
  				SfExecuteTaskStatement _SfExecuteTaskStatement = (SfExecuteTaskStatement) compound;
  				result = new MatchResult(true);
  				innerResult = NamePropMatcher.MatchCompound(_SfExecuteTaskStatement.Name);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  				// The optional clause is three-way. If the node has a value and the pattern
  				// specifies one, the inner matcher decides. If both are absent, the clause
  				// succeeds. Any mismatch fails. Example: a node with no RetryLastClause against a
  				// pattern that specifies one returns MatchResult.Fail.
  				if (_SfExecuteTaskStatement.RetryLastClause.HasValue && RetryLastClausePropMatcher.Specified)
  				{
  				  innerResult = RetryLastClausePropMatcher.Matcher.MatchCompound(_SfExecuteTaskStatement.RetryLastClause.Value);
  				}
  				else if (!_SfExecuteTaskStatement.RetryLastClause.HasValue && !RetryLastClausePropMatcher.Specified)
  				{
  				  innerResult = new MatchResult(true);
  				}
  				else
  				{
  					innerResult = MatchResult.Fail;
  				}
  				// A failed Name has already returned, so reaching this line means only the retry
  				// clause can still reject the node.
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  		/// <summary>
  		/// For each Name binding, it picks an enumeration for RetryLastClause with the same
  		/// three-way rule as Match and yields every binding from it.
  		/// </summary>
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			IMatchResult x = currBs;
  			if (compound is SfExecuteTaskStatement)
  			{
  				SfExecuteTaskStatement _SfExecuteTaskStatement = (SfExecuteTaskStatement) compound;
  				foreach (IMatchResult by in NamePropMatcher.MultiMatchCompound(_SfExecuteTaskStatement.Name, x, ctxt)) 
  				{
  					x = by;
  					// Holds the retry-clause alternatives for the current Name binding. It is
  					// assigned inside the branches because each case builds its sequence
  					// differently.
  					IEnumerable<IMatchResult> enumerator0000;
  					if (_SfExecuteTaskStatement.RetryLastClause.HasValue && RetryLastClausePropMatcher.Specified)
  					{
  					    enumerator0000 = RetryLastClausePropMatcher.Matcher.MultiMatchCompound(_SfExecuteTaskStatement.RetryLastClause.Value, x, ctxt);
  					}
  					else if (!_SfExecuteTaskStatement.RetryLastClause.HasValue && !RetryLastClausePropMatcher.Specified)
  					{
  					    // When the clause is absent on both sides, the current result passes
  					    // through unchanged as a one-element sequence, so exactly one result is
  					    // yielded for this Name binding.
  					    enumerator0000 = MatchResult.SingleElementSequence(x);
  					}
  					else yield break;
  					foreach (IMatchResult by0 in enumerator0000) 
  					{
  						x = by0;
  						yield return x;
  					}
  				}
  			}
  		}
  		/// <summary>
  		/// An OptionMatcher writes its own pattern text, so the pattern records whether the clause
  		/// is expected.
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			builder.Append("SfExecuteTaskStatement _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.Name` :" );
  			NamePropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append("&");
  			builder.Append("(");
  			builder.Append("@`_.RetryLastClause` :" );
  			RetryLastClausePropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	/// <summary>
  	/// Matches an SfExprOuterJoin node through its single Expression property.
  	/// </summary>
  	public class SfExprOuterJoinMatcher : BaseTypeMatcher
  	{
  		private IMatcher ExpressionPropMatcher;
  		public SfExprOuterJoinMatcher(IMatcher ExpressionPropMatcher)
  		{
  			this.ExpressionPropMatcher = ExpressionPropMatcher;
  		}
  		/// <summary>
  		/// With only one property, the result is a success combined with the Expression result, or
  		/// that property's failure when it fails.
  		/// </summary>
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfExprOuterJoin)
  			{
  				IMatchResult innerResult;
  				SfExprOuterJoin _SfExprOuterJoin = (SfExprOuterJoin) compound;
  				result = new MatchResult(true);
  				innerResult = ExpressionPropMatcher.MatchCompound(_SfExprOuterJoin.Expression);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  		/// <summary>
  		/// Yields each Expression binding unchanged, in the order the expression matcher produces
  		/// them.
  		/// </summary>
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			IMatchResult x = currBs;
  			if (compound is SfExprOuterJoin)
  			{
  				SfExprOuterJoin _SfExprOuterJoin = (SfExprOuterJoin) compound;
  				foreach (IMatchResult by in ExpressionPropMatcher.MultiMatchCompound(_SfExprOuterJoin.Expression, x, ctxt)) 
  				{
  					x = by;
  					yield return x;
  				}
  			}
  		}
  		/// <summary>
  		/// Emits "(SfExprOuterJoin _: ((@`_.Expression` :X)))" without an "&amp;", because there is
  		/// only one property.
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			builder.Append("SfExprOuterJoin _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.Expression` :" );
  			ExpressionPropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	/// <summary>
  	/// Matches an SfFile node by its FilePath, which is treated as an atom rather than a compound.
  	/// </summary>
  	public class SfFileMatcher : BaseTypeMatcher
  	{
  		private IMatcher FilePathPropMatcher;
  		public SfFileMatcher(IMatcher FilePathPropMatcher)
  		{
  			this.FilePathPropMatcher = FilePathPropMatcher;
  		}
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfFile)
  			{
  				IMatchResult innerResult;
  				SfFile _SfFile = (SfFile) compound;
  				result = new MatchResult(true);
  				// MatchAtom is used instead of MatchCompound because FilePath is a leaf value of
  				// the node.
  				innerResult = FilePathPropMatcher.MatchAtom(_SfFile.FilePath);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			IMatchResult x = currBs;
  			if (compound is SfFile)
  			{
  				SfFile _SfFile = (SfFile) compound;
  				// MultiMatchAtom is the multi-result counterpart of MatchAtom, and each of its
  				// bindings is yielded as it is.
  				foreach (IMatchResult by in FilePathPropMatcher.MultiMatchAtom(_SfFile.FilePath, x, ctxt)) 
  				{
  					x = by;
  					yield return x;
  				}
  			}
  		}
  		/// <summary>
  		/// Writes the FilePath sub-pattern inside the SfFile wrapper.
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			builder.Append("SfFile _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.FilePath` :" );
  			FilePathPropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	/// <summary>
  	/// Matches an SfFileLiteral node by its LiteralFilePath atom, in the same way SfFile is
  	/// matched.
  	/// </summary>
  	public class SfFileLiteralMatcher : BaseTypeMatcher
  	{
  		private IMatcher LiteralFilePathPropMatcher;
  		public SfFileLiteralMatcher(IMatcher LiteralFilePathPropMatcher)
  		{
  			this.LiteralFilePathPropMatcher = LiteralFilePathPropMatcher;
  		}
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfFileLiteral)
  			{
  				IMatchResult innerResult;
  				SfFileLiteral _SfFileLiteral = (SfFileLiteral) compound;
  				result = new MatchResult(true);
  				// The literal path is a leaf value, so it goes through MatchAtom.
  				innerResult = LiteralFilePathPropMatcher.MatchAtom(_SfFileLiteral.LiteralFilePath);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  		/// <summary>
  		/// A compound of another type yields no results; otherwise every atom binding of the
  		/// literal path is passed through.
  		/// </summary>
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			IMatchResult x = currBs;
  			if (compound is SfFileLiteral)
  			{
  				SfFileLiteral _SfFileLiteral = (SfFileLiteral) compound;
  				foreach (IMatchResult by in LiteralFilePathPropMatcher.MultiMatchAtom(_SfFileLiteral.LiteralFilePath, x, ctxt)) 
  				{
  					x = by;
  					yield return x;
  				}
  			}
  		}
  		/// <summary>
  		/// Emits the LiteralFilePath sub-pattern inside the SfFileLiteral wrapper.
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			builder.Append("SfFileLiteral _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.LiteralFilePath` :" );
  			LiteralFilePathPropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	/// <summary>
  	/// Matches an SfFileUri node by its Uri, which is handled as an atom.
  	/// </summary>
  	public class SfFileUriMatcher : BaseTypeMatcher
  	{
  		private IMatcher UriPropMatcher;
  		public SfFileUriMatcher(IMatcher UriPropMatcher)
  		{
  			this.UriPropMatcher = UriPropMatcher;
  		}
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfFileUri)
  			{
  				IMatchResult innerResult;
  				SfFileUri _SfFileUri = (SfFileUri) compound;
  				result = new MatchResult(true);
  				// Uri is a leaf value, so it is compared with MatchAtom.
  				innerResult = UriPropMatcher.MatchAtom(_SfFileUri.Uri);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			IMatchResult x = currBs;
  			if (compound is SfFileUri)
  			{
  				SfFileUri _SfFileUri = (SfFileUri) compound;
  				// Each Uri binding produced from the incoming result x is yielded.
  				foreach (IMatchResult by in UriPropMatcher.MultiMatchAtom(_SfFileUri.Uri, x, ctxt)) 
  				{
  					x = by;
  					yield return x;
  				}
  			}
  		}
  		/// <summary>
  		/// Emits "(SfFileUri _: ((@`_.Uri` :U)))".
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			builder.Append("SfFileUri _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.Uri` :" );
  			UriPropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	/// <summary>
  	/// Matches an SfForCursorBody node by its CursorName compound.
  	/// </summary>
  	public class SfForCursorBodyMatcher : BaseTypeMatcher
  	{
  		private IMatcher CursorNamePropMatcher;
  		public SfForCursorBodyMatcher(IMatcher CursorNamePropMatcher)
  		{
  			this.CursorNamePropMatcher = CursorNamePropMatcher;
  		}
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfForCursorBody)
  			{
  				IMatchResult innerResult;
  				SfForCursorBody _SfForCursorBody = (SfForCursorBody) compound;
  				result = new MatchResult(true);
  				// CursorName is matched as a compound, unlike the file paths above, which are
  				// atoms.
  				innerResult = CursorNamePropMatcher.MatchCompound(_SfForCursorBody.CursorName);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  		{
  			IMatchResult x = currBs;
  			if (compound is SfForCursorBody)
  			{
  				SfForCursorBody _SfForCursorBody = (SfForCursorBody) compound;
  				// Every CursorName binding is passed through unchanged.
  				foreach (IMatchResult by in CursorNamePropMatcher.MultiMatchCompound(_SfForCursorBody.CursorName, x, ctxt)) 
  				{
  					x = by;
  					yield return x;
  				}
  			}
  		}
  		/// <summary>
  		/// Writes the CursorName sub-pattern inside the SfForCursorBody wrapper.
  		/// </summary>
  		public override void GenerateMatchinePattern(StringBuilder builder)
  		{
  			builder.Append("(");
  			builder.Append("SfForCursorBody _");
  			builder.Append(": (");
  			builder.Append("(");
  			builder.Append("@`_.CursorName` :" );
  			CursorNamePropMatcher.GenerateMatchinePattern(builder);
  			builder.Append(")");
  			builder.Append(")");
  			builder.Append(")");
  		}
  	}
  	public partial class SfForRangeBodyMatcher : BaseTypeMatcher
  	{
  		/// <summary>
  		/// Reverse is optional, and its inner matcher compares the value as an atom.
  		/// </summary>
  		private OptionMatcher ReversePropMatcher;
  		private IMatcher LeftExprPropMatcher;
  		private IMatcher RightExprPropMatcher;
  		/// <summary>
  		/// ByExpr is optional, and its inner matcher compares the value as a compound.
  		/// </summary>
  		private OptionMatcher ByExprPropMatcher;
  		public SfForRangeBodyMatcher(OptionMatcher ReversePropMatcher, IMatcher LeftExprPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher ByExprPropMatcher)
  		{
  			this.ReversePropMatcher = ReversePropMatcher;
  			this.LeftExprPropMatcher = LeftExprPropMatcher;
  			this.RightExprPropMatcher = RightExprPropMatcher;
  			this.ByExprPropMatcher = ByExprPropMatcher;
  		}
  		/// <summary>
  		/// Checks the properties in the order Reverse, LeftExpr, RightExpr, ByExpr and returns at
  		/// the first failure. Both optional properties use the three-way presence rule. Example: a
  		/// node with Reverse absent, against a pattern with ReversePropMatcher.Specified false,
  		/// treats Reverse as a success and goes on to LeftExpr.
  		/// </summary>
  		public override IMatchResult Match(ICompound compound)
  		{
  			IMatchResult result;
  			if (compound is SfForRangeBody)
  			{
  				IMatchResult innerResult;
  				SfForRangeBody _SfForRangeBody = (SfForRangeBody) compound;
  				result = new MatchResult(true);
  				// Presence on the node and Specified on the matcher must agree. A present Reverse
  				// then goes to the inner matcher as an atom.
  				if (_SfForRangeBody.Reverse.HasValue && ReversePropMatcher.Specified)
  				{
  				  innerResult = ReversePropMatcher.Matcher.MatchAtom(_SfForRangeBody.Reverse.Value);
  				}
  				else if (!_SfForRangeBody.Reverse.HasValue && !ReversePropMatcher.Specified)
  				{
  				  innerResult = new MatchResult(true);
  				}
  				else
  				{
  					innerResult = MatchResult.Fail;
  				}
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  				// The two range bounds are required and are checked one after the other, left
  				// bound first.
  				innerResult = LeftExprPropMatcher.MatchCompound(_SfForRangeBody.LeftExpr);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  				innerResult = RightExprPropMatcher.MatchCompound(_SfForRangeBody.RightExpr);
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  				// The same presence rule as Reverse, except that the ByExpr value is matched as a
  				// compound.
  				if (_SfForRangeBody.ByExpr.HasValue && ByExprPropMatcher.Specified)
  				{
  				  innerResult = ByExprPropMatcher.Matcher.MatchCompound(_SfForRangeBody.ByExpr.Value);
  				}
  				else if (!_SfForRangeBody.ByExpr.HasValue && !ByExprPropMatcher.Specified)
  				{
  				  innerResult = new MatchResult(true);
  				}
  				else
  				{
  					innerResult = MatchResult.Fail;
  				}
  				if (!innerResult.Success) return innerResult;
  				result = result.Combine(innerResult);
  			}
  			else
  			{
  				// A compound of another node type fails without checking any property.
  				result = MatchResult.Fail;
  			}
  			return result;
  		}
  	}
  }
}
