using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using static Zenletia.Common.Tools.Matching.MatchResult;
namespace Miberia.AnsiSql.AST.AMG;

#pragma warning disable 0162 // warning disabler
#pragma warning disable 1998 // warning disabler

/// <summary>
/// A match processor that can interpret patterns.
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlReadOnly"/> type.
	 /// </summary>
	 public partial class SqlReadOnlyMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReadOnly"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       // No properties are checked, so on a type match the incoming result is yielded once,
	       // unchanged.
	       var result = currBs;
	       // The type test alone decides the match; a null compound fails the is test and falls to
	       // the empty branch.
	       if (compound is SqlReadOnly)
	       {
	          var item = (SqlReadOnly) compound;
	          yield return result;
	       }
	       else
	       {
	          // A node of any other type yields an empty sequence and adds no failure result.
	          yield break;
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlReadOnly"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       // A type with no properties writes only its name and the placeholder, for example
	       // "(SqlReadOnly _)".
	       builder.Append("(");
	       builder.Append(@"SqlReadOnly _");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlRecursive"/> type.
	 /// </summary>
	 public class SqlRecursiveMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlRecursive"/> type.
	    /// </summary>
	    public SqlRecursiveMatcher()
	    {

	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRecursive"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       // Only the node's type is tested, so a successful result carries no bindings.
	       if (compound is SqlRecursive)
	       {
	          var item = (SqlRecursive) compound;
	          result = new MatchResult(true);
	       }
	       else
	       {
	          // A null compound also fails the type test and ends up here.
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRecursive"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlRecursive)
	       {
	          var item = (SqlRecursive) compound;
	          yield return result;
	       }
	       else
	       {
	          yield break;
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlRecursive"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       builder.Append("(");
	       builder.Append(@"SqlRecursive _");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlRecursiveSearchOrder"/> type.
	 /// </summary>
	 public class SqlRecursiveSearchOrderMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// The matcher used for the <see cref="SqlRecursiveSearchOrder.Keyword"/> property.
	    /// </summary>
	    private IMatcher KeywordPropMatcher;
	    /// <summary>
	    /// The matcher used for the <see cref="SqlRecursiveSearchOrder.ColumnNames"/> property.
	    /// </summary>
	    private ISeqMatcher<SqlSearchOderName> ColumnNamesPropMatcher;

	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlRecursiveSearchOrder"/> type.
	    /// </summary>
	    public SqlRecursiveSearchOrderMatcher(IMatcher KeywordPropMatcher, 
	                                          ISeqMatcher<SqlSearchOderName> ColumnNamesPropMatcher)
	    {
	        this.KeywordPropMatcher = KeywordPropMatcher;
	        this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRecursiveSearchOrder"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlRecursiveSearchOrder)
	       {
	          var item = (SqlRecursiveSearchOrder) compound;
	          // A successful start value that each property result is combined into; the first
	          // property that fails is returned in its place.
	          result = new MatchResult(true);
	          var keywordpropmatchResult = KeywordPropMatcher.MatchAtom(item.Keyword);
	          if (!keywordpropmatchResult.Success)
	          {
	             // The keyword's own failure result is returned, not the generic Fail value, so
	             // callers see the result from the matcher that failed.
	             return keywordpropmatchResult;
	          }
	          result = result.Combine(keywordpropmatchResult);
	          // The column names are matched as a sequence from index 0 and only after the keyword
	          // has matched, so a keyword failure returns before the sequence is examined.
	          var columnnamespropmatchResult = ColumnNamesPropMatcher.Match(0, item.ColumnNames);
	          if (!columnnamespropmatchResult.Success)
	          {
	             return  columnnamespropmatchResult;
	          }
	          result = result.Combine(columnnamespropmatchResult);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRecursiveSearchOrder"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlRecursiveSearchOrder)
	       {
	          var item = (SqlRecursiveSearchOrder) compound;
	          // Every keyword alternative is tried against every column-name alternative, so the
	          // number of results yielded is the product of both counts; if either yields nothing,
	          // nothing is yielded.
	          foreach(var keywordpropmatchResult in KeywordPropMatcher
	                .MultiMatchAtom(item.Keyword, result, ctxt))
	          {
	             // Each nested result is built from the one above it, so bindings made while
	             // matching the keyword are carried into the column-name match.
	             result = keywordpropmatchResult;
	             foreach(var columnnamespropmatchResult in ColumnNamesPropMatcher
	                   .MultiMatch(0, item.ColumnNames, result, ctxt))
	             {
	                // Writing back into result means that the next keyword alternative starts from
	                // the last result yielded, not from currBs.
	                result = columnnamespropmatchResult;
	                yield return result;
	             }
	          }
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlRecursiveSearchOrder"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       // Writes "(SqlRecursiveSearchOrder _: ((@`_.Keyword` :K)&(@`_.ColumnNames` :C)))",
	       // where K and C are the texts of the child patterns; the "&" joins the property
	       // constraints that must all hold.
	       builder.Append("(");
	       builder.Append(@"SqlRecursiveSearchOrder _");
	       builder.Append(@": ");
	       builder.Append("(");
	       builder.Append(@"(");
	       // The property path is written before the child matcher's pattern, so the child text is
	       // placed right after the colon.
	       builder.Append(@"@`_.Keyword` :"); 
	       KeywordPropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(@"&");
	       builder.Append(@"(");
	       builder.Append(@"@`_.ColumnNames` :"); 
	       ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(")");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlSearchOderName"/> type.
	 /// </summary>
	 public class SqlSearchOderNameMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// The matcher used for the <see cref="SqlSearchOderName.ColumnName"/> property.
	    /// </summary>
	    private IMatcher ColumnNamePropMatcher;

	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlSearchOderName"/> type.
	    /// </summary>
	    public SqlSearchOderNameMatcher(IMatcher ColumnNamePropMatcher)
	    {
	        this.ColumnNamePropMatcher = ColumnNamePropMatcher;
	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlSearchOderName"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlSearchOderName)
	       {
	          var item = (SqlSearchOderName) compound;
	          result = new MatchResult(true);
	          // The column name is a compound, so it goes through MatchCompound rather than
	          // MatchAtom.
	          var columnnamepropmatchResult = ColumnNamePropMatcher.MatchCompound(item.ColumnName);
	          if (!columnnamepropmatchResult.Success)
	          {
	             return columnnamepropmatchResult;
	          }
	          result = result.Combine(columnnamepropmatchResult);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlSearchOderName"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlSearchOderName)
	       {
	          var item = (SqlSearchOderName) compound;
	          // One result is yielded for each way the column name matches; no match means no
	          // result.
	          foreach(var columnnamepropmatchResult in ColumnNamePropMatcher
	                .MultiMatchCompound(item.ColumnName, result, ctxt))
	          {
	             result = columnnamepropmatchResult;
	             yield return result;
	          }
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlSearchOderName"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       // Writes "(SqlSearchOderName _: ((@`_.ColumnName` :P)))"; even a single property keeps
	       // the inner grouping parentheses.
	       builder.Append("(");
	       builder.Append(@"SqlSearchOderName _");
	       builder.Append(@": ");
	       builder.Append("(");
	       builder.Append(@"(");
	       builder.Append(@"@`_.ColumnName` :"); 
	       ColumnNamePropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(")");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlRepeatableClause"/> type.
	 /// </summary>
	 public class SqlRepeatableClauseMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// The matcher used for the <see cref="SqlRepeatableClause.Argument"/> property.
	    /// </summary>
	    private IMatcher ArgumentPropMatcher;

	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlRepeatableClause"/> type.
	    /// </summary>
	    public SqlRepeatableClauseMatcher(IMatcher ArgumentPropMatcher)
	    {
	        this.ArgumentPropMatcher = ArgumentPropMatcher;
	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRepeatableClause"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlRepeatableClause)
	       {
	          var item = (SqlRepeatableClause) compound;
	          result = new MatchResult(true);
	          // The argument is matched as a compound; on success its result is merged into the
	          // initial success.
	          var argumentpropmatchResult = ArgumentPropMatcher.MatchCompound(item.Argument);
	          if (!argumentpropmatchResult.Success)
	          {
	             return argumentpropmatchResult;
	          }
	          result = result.Combine(argumentpropmatchResult);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRepeatableClause"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlRepeatableClause)
	       {
	          var item = (SqlRepeatableClause) compound;
	          // The argument matcher's results pass straight through, each one built on the
	          // caller's current result.
	          foreach(var argumentpropmatchResult in ArgumentPropMatcher
	                .MultiMatchCompound(item.Argument, result, ctxt))
	          {
	             result = argumentpropmatchResult;
	             yield return result;
	          }
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlRepeatableClause"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       // The output is "(SqlRepeatableClause _: ((@`_.Argument` :P)))", with P the argument
	       // matcher's own pattern.
	       builder.Append("(");
	       builder.Append(@"SqlRepeatableClause _");
	       builder.Append(@": ");
	       builder.Append("(");
	       builder.Append(@"(");
	       builder.Append(@"@`_.Argument` :"); 
	       ArgumentPropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(")");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlRestrictOption"/> type.
	 /// </summary>
	 public class SqlRestrictOptionMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlRestrictOption"/> type.
	    /// </summary>
	    public SqlRestrictOptionMatcher()
	    {

	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRestrictOption"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlRestrictOption)
	       {
	          var item = (SqlRestrictOption) compound;
	          result = new MatchResult(true);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRestrictOption"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlRestrictOption)
	       {
	          var item = (SqlRestrictOption) compound;
	          yield return result;
	       }
	       else
	       {
	          yield break;
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlRestrictOption"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       builder.Append("(");
	       builder.Append(@"SqlRestrictOption _");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlResultOffsetClause"/> type.
	 /// </summary>
	 public class SqlResultOffsetClauseMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// The matcher used for the <see cref="SqlResultOffsetClause.OffsetRowCount"/> property.
	    /// </summary>
	    private IMatcher OffsetRowCountPropMatcher;
	    /// <summary>
	    /// The matcher used for the <see cref="SqlResultOffsetClause.Keyword"/> property.
	    /// </summary>
	    private OptionMatcher KeywordPropMatcher;

	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlResultOffsetClause"/> type.
	    /// </summary>
	    public SqlResultOffsetClauseMatcher(IMatcher OffsetRowCountPropMatcher, 
	                                        OptionMatcher KeywordPropMatcher)
	    {
	        this.OffsetRowCountPropMatcher = OffsetRowCountPropMatcher;
	        this.KeywordPropMatcher = KeywordPropMatcher;
	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlResultOffsetClause"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlResultOffsetClause)
	       {
	          var item = (SqlResultOffsetClause) compound;
	          // OffsetRowCount must match before the optional keyword is considered, and its
	          // failure is returned as it is.
	          result = new MatchResult(true);
	          var offsetrowcountpropmatchResult = OffsetRowCountPropMatcher.MatchCompound(item.OffsetRowCount);
	          if (!offsetrowcountpropmatchResult.Success)
	          {
	             return  offsetrowcountpropmatchResult;
	          }
	          result = result.Combine(offsetrowcountpropmatchResult);
	          IMatchResult keywordpropmatchResult;
	          // The optional Keyword matches only when presence agrees with the option: both
	          // present means the inner matcher decides, both absent is a plain success, and a
	          // mismatch in either direction fails.
	          if (item.Keyword.HasValue && KeywordPropMatcher.Specified)
	          {
	             // The nullable keyword is unwrapped only in this branch, where HasValue has
	             // already been checked.
	             keywordpropmatchResult = KeywordPropMatcher.Matcher.MatchAtom(item.Keyword.Value);
	          }
	          else if (!item.Keyword.HasValue && !KeywordPropMatcher.Specified)
	          {
	             // Both absent counts as a match that adds no bindings.
	             keywordpropmatchResult = new MatchResult(true);
	          }
	          else
	          {
	             keywordpropmatchResult = MatchResult.Fail;
	          }
	          if (!keywordpropmatchResult.Success)
	          {
	             return keywordpropmatchResult;
	          }
	          result = result.Combine(keywordpropmatchResult);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlResultOffsetClause"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlResultOffsetClause)
	       {
	          var item = (SqlResultOffsetClause) compound;
	          // The offset row count is matched first and each of its results feeds the keyword
	          // step, so the yielded results are ordered by the offset alternatives first.
	          foreach(var offsetrowcountpropmatchResult in OffsetRowCountPropMatcher
	                .MultiMatchCompound(item.OffsetRowCount, result, ctxt))
	          {
	             // The keyword step has to start from this offset result so that both properties
	             // add to the same set of bindings.
	             result = offsetrowcountpropmatchResult;
	             IEnumerable<IMatchResult> keywordpropMultiResult;
	             // Same presence rule as in Match: a value is matched only when the option is
	             // specified, and an absent value succeeds only when the option is also left
	             // unspecified.
	             if (item.Keyword.HasValue && KeywordPropMatcher.Specified)
	             {
	                keywordpropMultiResult = KeywordPropMatcher.Matcher.MultiMatchAtom(item.Keyword.Value, result, ctxt);
	             }
	             else if (!item.Keyword.HasValue && !KeywordPropMatcher.Specified)
	             {
	                // An absent keyword under an unspecified option contributes nothing, so the
	                // accumulated result passes through unchanged as the single outcome.
	                keywordpropMultiResult = SingleElementSequence(result);
	             }
	             else
	             {
	                // A present Keyword against an unspecified option, or an absent one against a
	                // specified option, can never match, so the loop ends with nothing more
	                // yielded for this offset result and every later one.
	                break;
	             }
	             foreach(var keywordpropmatchResult in keywordpropMultiResult)
	             {
	                result = keywordpropmatchResult;
	                yield return result;
	             }
	          }
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlResultOffsetClause"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       // Properties appear in the same order as they are checked in Match, with OffsetRowCount
	       // first, then "&", then Keyword.
	       builder.Append("(");
	       builder.Append(@"SqlResultOffsetClause _");
	       builder.Append(@": ");
	       builder.Append("(");
	       builder.Append(@"(");
	       builder.Append(@"@`_.OffsetRowCount` :"); 
	       OffsetRowCountPropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(@"&");
	       builder.Append(@"(");
	       builder.Append(@"@`_.Keyword` :"); 
	       // The option matcher writes its own pattern text, including however it shows an
	       // unspecified option.
	       KeywordPropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(")");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlReturnBehaviorClause"/> type.
	 /// </summary>
	 public class SqlReturnBehaviorClauseMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// The matcher used for the <see cref="SqlReturnBehaviorClause.ReturnBehaviorKeyword"/> property.
	    /// </summary>
	    private IMatcher ReturnBehaviorKeywordPropMatcher;

	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlReturnBehaviorClause"/> type.
	    /// </summary>
	    public SqlReturnBehaviorClauseMatcher(IMatcher ReturnBehaviorKeywordPropMatcher)
	    {
	        this.ReturnBehaviorKeywordPropMatcher = ReturnBehaviorKeywordPropMatcher;
	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturnBehaviorClause"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlReturnBehaviorClause)
	       {
	          var item = (SqlReturnBehaviorClause) compound;
	          result = new MatchResult(true);
	          // The return behavior keyword is matched as an atom value, not as a compound node.
	          var returnbehaviorkeywordpropmatchResult = ReturnBehaviorKeywordPropMatcher.MatchAtom(item.ReturnBehaviorKeyword);
	          if (!returnbehaviorkeywordpropmatchResult.Success)
	          {
	             return returnbehaviorkeywordpropmatchResult;
	          }
	          result = result.Combine(returnbehaviorkeywordpropmatchResult);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturnBehaviorClause"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlReturnBehaviorClause)
	       {
	          var item = (SqlReturnBehaviorClause) compound;
	          // Each keyword alternative yields one result built from currBs.
	          foreach(var returnbehaviorkeywordpropmatchResult in ReturnBehaviorKeywordPropMatcher
	                .MultiMatchAtom(item.ReturnBehaviorKeyword, result, ctxt))
	          {
	             result = returnbehaviorkeywordpropmatchResult;
	             yield return result;
	          }
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlReturnBehaviorClause"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       // Produces "(SqlReturnBehaviorClause _: ((@`_.ReturnBehaviorKeyword` :P)))".
	       builder.Append("(");
	       builder.Append(@"SqlReturnBehaviorClause _");
	       builder.Append(@": ");
	       builder.Append("(");
	       builder.Append(@"(");
	       builder.Append(@"@`_.ReturnBehaviorKeyword` :"); 
	       ReturnBehaviorKeywordPropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(")");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlReturningContent"/> type.
	 /// </summary>
	 public class SqlReturningContentMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlReturningContent"/> type.
	    /// </summary>
	    public SqlReturningContentMatcher()
	    {

	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturningContent"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlReturningContent)
	       {
	          var item = (SqlReturningContent) compound;
	          result = new MatchResult(true);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturningContent"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlReturningContent)
	       {
	          var item = (SqlReturningContent) compound;
	          yield return result;
	       }
	       else
	       {
	          yield break;
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlReturningContent"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       builder.Append("(");
	       builder.Append(@"SqlReturningContent _");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlReturnsClause"/> type.
	 /// </summary>
	 public class SqlReturnsClauseMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// The matcher used for the <see cref="SqlReturnsClause.ReturnsType"/> property.
	    /// </summary>
	    private IMatcher ReturnsTypePropMatcher;

	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlReturnsClause"/> type.
	    /// </summary>
	    public SqlReturnsClauseMatcher(IMatcher ReturnsTypePropMatcher)
	    {
	        this.ReturnsTypePropMatcher = ReturnsTypePropMatcher;
	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturnsClause"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlReturnsClause)
	       {
	          var item = (SqlReturnsClause) compound;
	          result = new MatchResult(true);
	          // ReturnsType is matched as a compound, and its failure result is passed up
	          // unchanged.
	          var returnstypepropmatchResult = ReturnsTypePropMatcher.MatchCompound(item.ReturnsType);
	          if (!returnstypepropmatchResult.Success)
	          {
	             return returnstypepropmatchResult;
	          }
	          result = result.Combine(returnstypepropmatchResult);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturnsClause"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlReturnsClause)
	       {
	          var item = (SqlReturnsClause) compound;
	          // The results yielded are exactly those of the ReturnsType matcher.
	          foreach(var returnstypepropmatchResult in ReturnsTypePropMatcher
	                .MultiMatchCompound(item.ReturnsType, result, ctxt))
	          {
	             result = returnstypepropmatchResult;
	             yield return result;
	          }
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlReturnsClause"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       // Produces "(SqlReturnsClause _: ((@`_.ReturnsType` :P)))".
	       builder.Append("(");
	       builder.Append(@"SqlReturnsClause _");
	       builder.Append(@": ");
	       builder.Append("(");
	       builder.Append(@"(");
	       builder.Append(@"@`_.ReturnsType` :"); 
	       ReturnsTypePropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(")");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlReturnsDataType"/> type.
	 /// </summary>
	 public class SqlReturnsDataTypeMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// The matcher used for the <see cref="SqlReturnsDataType.DataType"/> property.
	    /// </summary>
	    private IMatcher DataTypePropMatcher;
	    /// <summary>
	    /// The matcher used for the <see cref="SqlReturnsDataType.LocatorIndication"/> property.
	    /// </summary>
	    private OptionMatcher LocatorIndicationPropMatcher;

	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlReturnsDataType"/> type.
	    /// </summary>
	    public SqlReturnsDataTypeMatcher(IMatcher DataTypePropMatcher, 
	                                     OptionMatcher LocatorIndicationPropMatcher)
	    {
	        this.DataTypePropMatcher = DataTypePropMatcher;
	        this.LocatorIndicationPropMatcher = LocatorIndicationPropMatcher;
	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturnsDataType"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlReturnsDataType)
	       {
	          var item = (SqlReturnsDataType) compound;
	          result = new MatchResult(true);
	          // DataType is checked first, so a failure here returns before LocatorIndication is
	          // looked at.
	          var datatypepropmatchResult = DataTypePropMatcher.MatchCompound(item.DataType);
	          if (!datatypepropmatchResult.Success)
	          {
	             return  datatypepropmatchResult;
	          }
	          result = result.Combine(datatypepropmatchResult);
	          IMatchResult locatorindicationpropmatchResult;
	          // The LocatorIndication follows the same presence rule as other optional properties,
	          // but its value is matched as a compound, not as an atom.
	          if (item.LocatorIndication.HasValue && LocatorIndicationPropMatcher.Specified)
	          {
	             // Unwrapped only after HasValue is confirmed, so the Value access cannot throw
	             // here.
	             locatorindicationpropmatchResult = LocatorIndicationPropMatcher.Matcher.MatchCompound(item.LocatorIndication.Value);
	          }
	          else if (!item.LocatorIndication.HasValue && !LocatorIndicationPropMatcher.Specified)
	          {
	             locatorindicationpropmatchResult = new MatchResult(true);
	          }
	          else
	          {
	             locatorindicationpropmatchResult = MatchResult.Fail;
	          }
	          if (!locatorindicationpropmatchResult.Success)
	          {
	             return locatorindicationpropmatchResult;
	          }
	          result = result.Combine(locatorindicationpropmatchResult);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturnsDataType"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlReturnsDataType)
	       {
	          var item = (SqlReturnsDataType) compound;
	          // Every data type alternative is combined with the locator indication outcomes; when
	          // the data type yields nothing, the method yields nothing.
	          foreach(var datatypepropmatchResult in DataTypePropMatcher
	                .MultiMatchCompound(item.DataType, result, ctxt))
	          {
	             result = datatypepropmatchResult;
	             IEnumerable<IMatchResult> locatorindicationpropMultiResult;
	             if (item.LocatorIndication.HasValue && LocatorIndicationPropMatcher.Specified)
	             {
	                locatorindicationpropMultiResult = LocatorIndicationPropMatcher.Matcher.MultiMatchCompound(item.LocatorIndication.Value, result, ctxt);
	             }
	             else if (!item.LocatorIndication.HasValue && !LocatorIndicationPropMatcher.Specified)
	             {
	                // With both the value and the option absent, the result from the DataType step
	                // is yielded as it is.
	                locatorindicationpropMultiResult = SingleElementSequence(result);
	             }
	             else
	             {
	                // A mismatch between the LocatorIndication value being present and the option
	                // being specified ends the enumeration, so no result is produced for this data
	                // type result or any later one.
	                break;
	             }
	             foreach(var locatorindicationpropmatchResult in locatorindicationpropMultiResult)
	             {
	                result = locatorindicationpropmatchResult;
	                yield return result;
	             }
	          }
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlReturnsDataType"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       // DataType and LocatorIndication are joined by "&", in the same order as they are
	       // matched.
	       builder.Append("(");
	       builder.Append(@"SqlReturnsDataType _");
	       builder.Append(@": ");
	       builder.Append("(");
	       builder.Append(@"(");
	       builder.Append(@"@`_.DataType` :"); 
	       DataTypePropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(@"&");
	       builder.Append(@"(");
	       builder.Append(@"@`_.LocatorIndication` :"); 
	       LocatorIndicationPropMatcher.GenerateMatchinePattern(builder);
	       builder.Append(")");
	       builder.Append(")");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlReturnsNull"/> type.
	 /// </summary>
	 public class SqlReturnsNullMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlReturnsNull"/> type.
	    /// </summary>
	    public SqlReturnsNullMatcher()
	    {

	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturnsNull"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlReturnsNull)
	       {
	          var item = (SqlReturnsNull) compound;
	          result = new MatchResult(true);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	    
	    /// <summary>
	    /// Matches an instance of the <see cref="SqlReturnsNull"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	    {
	       var result = currBs;
	       if (compound is SqlReturnsNull)
	       {
	          var item = (SqlReturnsNull) compound;
	          yield return result;
	       }
	       else
	       {
	          yield break;
	       }
	    }

	    /// <summary>
	    /// A pattern matching implementation of a <see cref="SqlReturnsNull"/> type node.
	    /// </summary>
	    public override void GenerateMatchinePattern(StringBuilder builder)
	    {
	       builder.Append("(");
	       builder.Append(@"SqlReturnsNull _");
	       builder.Append(")");
	    }
	 }
	 
	 /// <summary>
	 /// A matcher for an instance of the <see cref="SqlRollback"/> type.
	 /// </summary>
	 public partial class SqlRollbackMatcher : BaseTypeMatcher
	 {
	    /// <summary>
	    /// The matcher used for the <see cref="SqlRollback.WorkOrTransaction"/> property.
	    /// </summary>
	    private OptionMatcher WorkOrTransactionPropMatcher;
	    /// <summary>
	    /// The matcher used for the <see cref="SqlRollback.Options"/> property.
	    /// </summary>
	    private ISeqMatcher<ISqlRollbackOption> OptionsPropMatcher;

	    /// <summary>
	    /// Constructs a new matcher for the <see cref="SqlRollback"/> type.
	    /// </summary>
	    public SqlRollbackMatcher(OptionMatcher WorkOrTransactionPropMatcher, 
	                              ISeqMatcher<ISqlRollbackOption> OptionsPropMatcher)
	    {
	        this.WorkOrTransactionPropMatcher = WorkOrTransactionPropMatcher;
	        this.OptionsPropMatcher = OptionsPropMatcher;
	    }

	    /// <summary>
	    /// Matches an instance of the <see cref="SqlRollback"/> type.
	    /// It doesn't match its children if It's a composite.
	    /// </summary>
	    public override IMatchResult Match(ICompound compound)
	    {
	       IMatchResult result;
	       if (compound is SqlRollback)
	       {
	          var item = (SqlRollback) compound;
	          result = new MatchResult(true);
	          IMatchResult workortransactionpropmatchResult;
	          // WorkOrTransaction must agree in presence with its option before the Options
	          // sequence is checked; the first failure is returned at once, so the sequence
	          // matcher never runs after it.
	          if (item.WorkOrTransaction.HasValue && WorkOrTransactionPropMatcher.Specified)
	          {
	             // WorkOrTransaction is matched as an atom, and only when both the value and the
	             // option are present.
	             workortransactionpropmatchResult = WorkOrTransactionPropMatcher.Matcher.MatchAtom(item.WorkOrTransaction.Value);
	          }
	          else if (!item.WorkOrTransaction.HasValue && !WorkOrTransactionPropMatcher.Specified)
	          {
	             // Omitting the value with an unspecified option succeeds without binding
	             // anything.
	             workortransactionpropmatchResult = new MatchResult(true);
	          }
	          else
	          {
	             workortransactionpropmatchResult = MatchResult.Fail;
	          }
	          if (!workortransactionpropmatchResult.Success)
	          {
	             return workortransactionpropmatchResult;
	          }
	          result = result.Combine(workortransactionpropmatchResult);
	          // The sequence matcher starts at index 0, so the pattern is laid over the whole
	          // Options list from its first element.
	          var optionspropmatchResult = OptionsPropMatcher.Match(0, item.Options);
	          if (!optionspropmatchResult.Success)
	          {
	             return optionspropmatchResult;
	          }
	          result = result.Combine(optionspropmatchResult);
	       }
	       else
	       {
	          result = MatchResult.Fail;
	       }
	       return result;
	    }
	 }
}
#pragma warning restore 0162 // warning restorer
#pragma warning restore 1998 // warning restorer
