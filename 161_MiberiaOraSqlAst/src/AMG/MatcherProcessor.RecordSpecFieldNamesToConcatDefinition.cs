using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Miberia.AnsiSql.AST.AMG;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
	public partial class OraRecordSpecFieldNamesMatcher: BaseTypeMatcher
	{
		/// <summary>
		/// Weak Match and an OraRecordSpecFieldNames produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// The binding set passed in is the starting point. Each result yielded below replaces
			// it, so a result carries these bindings plus whatever the child matcher added.
			IMatchResult matchResult = currBs;
			// A node of any other type yields an empty sequence. Callers see that as no match, not
			// as an error.
			if(compound is OraRecordSpecFieldNames _)
			{

				var OraRecordSpecFieldNamesinst1 = (OraRecordSpecFieldNames)(compound);
				  // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				if(OraRecordSpecFieldNamesinst1.Value.Kind == ValuePropMatcher.Kind)
				{
					// Kind 1 carries its payload in Value1 and is matched as an atom. Kind 2
					// carries it in Value2 and is matched as a compound. Any other kind yields no
					// results, even though it passed the equality check above.
					switch (OraRecordSpecFieldNamesinst1.Value.Kind)
					{
						case 1:
						// The argument matchResult is read once, when this call is made.
						// Reassigning it inside the loop does not change what this enumeration
						// runs on.
						foreach(var item2  in  ValuePropMatcher.Matcher.MultiMatchAtom(OraRecordSpecFieldNamesinst1.Value.Value1, matchResult, ctxt))
						{
							{
								matchResult = item2;
								yield return matchResult;
							}
						}
						break;
						case 2:
						foreach(var item4  in  ValuePropMatcher.Matcher.MultiMatchCompound(OraRecordSpecFieldNamesinst1.Value.Value2, matchResult, ctxt))
						{
							{
								matchResult = item4;
								yield return matchResult;
							}
						}
						break;
						default:
						yield break;
					}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// The pattern text has the form "(OraRecordSpecFieldNames _: ((@`_.Value`
			// :<sub-pattern>)))". The three closing parentheses below must stay balanced with the
			// three opening ones here.
			builder.Append("(");
			builder.Append("OraRecordSpecFieldNames _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraRecordSpecFirstFile node whose optional Ignore property is checked against an
	/// OptionMatcher.
	/// </summary>
	public class OraRecordSpecFirstFileMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property Ignore
		/// </summary>
		private OptionMatcher IgnorePropMatcher;

		/// <summary>
		/// Ignore is optional on the node, so it is matched through an OptionMatcher. Specified
		/// tells whether the pattern requires the property to be present.
		/// </summary>
		public OraRecordSpecFirstFileMatcher(OptionMatcher IgnorePropMatcher)
		{
			this.IgnorePropMatcher = IgnorePropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			// Any other node type gives MatchResult.Fail. Match never returns null.
			if(compound is OraRecordSpecFirstFile _)
			{

				var OraRecordSpecFirstFileinst1 = (OraRecordSpecFirstFile)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "Ignore".
				if(OraRecordSpecFirstFileinst1.Ignore.HasValue && IgnorePropMatcher.Specified)
				{
					subResult = IgnorePropMatcher.Matcher.MatchAtom(OraRecordSpecFirstFileinst1.Ignore.Value);
				}
				else if(!OraRecordSpecFirstFileinst1.Ignore.HasValue && !IgnorePropMatcher.Specified)
				{
					subResult = new MatchResult(true);
				}
				else
				{
					subResult = MatchResult.Fail;
				}
				// Returns the failing sub-result itself and does not combine it, so no partial
				// bindings leak into a failed match.
				if(!subResult.Success)
				{
                                    return subResult;
				}
				// Combine merges the property's bindings into the result that started as a plain
				// success.
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraRecordSpecFirstFile produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			// Other node types, and the optional-property mismatch below, yield an empty sequence.
			if(compound is OraRecordSpecFirstFile _)
			{

				var OraRecordSpecFirstFileinst1 = (OraRecordSpecFirstFile)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				if(OraRecordSpecFirstFileinst1.Ignore.HasValue && IgnorePropMatcher.Specified)
				{
					// Each binding set the inner matcher produces becomes one alternative result
					// of this node.
					foreach(IMatchResult subResult in IgnorePropMatcher.Matcher.MultiMatchAtom(OraRecordSpecFirstFileinst1.Ignore.Value, matchResult, ctxt))
					{
        { 
						matchResult = subResult;
						yield return matchResult;}
					}
				}
				else if(!OraRecordSpecFirstFileinst1.Ignore.HasValue && !IgnorePropMatcher.Specified)
				{
					// An absent and unspecified Ignore succeeds exactly once, passing the incoming
					// bindings through unchanged.
					foreach(IMatchResult subResult in MatchResult.SingleElementSequence(matchResult))
					{
        { 
						matchResult = subResult;
						yield return matchResult;}
					}
				}
				else
				{
					yield break;
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Produces "(OraRecordSpecFirstFile _: ((@`_.Ignore` :<option pattern>)))". The
			// OptionMatcher writes its own text for the specified or unspecified case.
			builder.Append("(");
			builder.Append("OraRecordSpecFirstFile _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Ignore` :");
			IgnorePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraRecordSpecIoOptions node by its atomic Value property.
	/// </summary>
	public class OraRecordSpecIoOptionsMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property Value
		/// </summary>
		private IMatcher ValuePropMatcher;

		public OraRecordSpecIoOptionsMatcher(IMatcher ValuePropMatcher)
		{
			this.ValuePropMatcher = ValuePropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraRecordSpecIoOptions _)
			{

				var OraRecordSpecIoOptionsinst1 = (OraRecordSpecIoOptions)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "Value".
				subResult = ValuePropMatcher.MatchAtom(OraRecordSpecIoOptionsinst1.Value);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraRecordSpecIoOptions produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraRecordSpecIoOptions _)
			{

				var OraRecordSpecIoOptionsinst1 = (OraRecordSpecIoOptions)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in ValuePropMatcher.MultiMatchAtom(OraRecordSpecIoOptionsinst1.Value, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraRecordSpecIoOptions _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraRecordSpecLoadWhen node by its compound Condition property.
	/// </summary>
	public class OraRecordSpecLoadWhenMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property Condition
		/// </summary>
		private IMatcher ConditionPropMatcher;

		public OraRecordSpecLoadWhenMatcher(IMatcher ConditionPropMatcher)
		{
			this.ConditionPropMatcher = ConditionPropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraRecordSpecLoadWhen _)
			{

				var OraRecordSpecLoadWheninst1 = (OraRecordSpecLoadWhen)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "Condition".
				subResult = ConditionPropMatcher.MatchCompound(OraRecordSpecLoadWheninst1.Condition);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraRecordSpecLoadWhen produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraRecordSpecLoadWhen _)
			{

				var OraRecordSpecLoadWheninst1 = (OraRecordSpecLoadWhen)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in ConditionPropMatcher.MultiMatchCompound(OraRecordSpecLoadWheninst1.Condition, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraRecordSpecLoadWhen _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Condition` :");
			ConditionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraRecordSpecOption node by its sequence of OraRecordSpecItem entries.
	/// </summary>
	public class OraRecordSpecOptionMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property Items
		/// </summary>
		private ISeqMatcher<OraRecordSpecItem> ItemsPropMatcher;

		public OraRecordSpecOptionMatcher(ISeqMatcher<OraRecordSpecItem> ItemsPropMatcher)
		{
			this.ItemsPropMatcher = ItemsPropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraRecordSpecOption _)
			{

				var OraRecordSpecOptioninst1 = (OraRecordSpecOption)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "Items".
				subResult = ItemsPropMatcher.Match(0, OraRecordSpecOptioninst1.Items);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraRecordSpecOption produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraRecordSpecOption _)
			{

				var OraRecordSpecOptioninst1 = (OraRecordSpecOption)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in ItemsPropMatcher.MultiMatch(0, OraRecordSpecOptioninst1.Items, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraRecordSpecOption _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Items` :");
			ItemsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraRecordSpecPreprocessor node by its optional Directory and its required Name.
	/// </summary>
	public class OraRecordSpecPreprocessorMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property Directory
		/// </summary>
		private OptionMatcher DirectoryPropMatcher;
		/// <summary> 
		/// Matcher for property Name
		/// </summary>
		private IMatcher NamePropMatcher;

		public OraRecordSpecPreprocessorMatcher(OptionMatcher DirectoryPropMatcher, IMatcher NamePropMatcher)
		{
			this.DirectoryPropMatcher = DirectoryPropMatcher;
			this.NamePropMatcher = NamePropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraRecordSpecPreprocessor _)
			{

				var OraRecordSpecPreprocessorinst1 = (OraRecordSpecPreprocessor)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "Directory".
				if(OraRecordSpecPreprocessorinst1.Directory.HasValue && DirectoryPropMatcher.Specified)
				{
					subResult = DirectoryPropMatcher.Matcher.MatchCompound(OraRecordSpecPreprocessorinst1.Directory.Value);
				}
				else if(!OraRecordSpecPreprocessorinst1.Directory.HasValue && !DirectoryPropMatcher.Specified)
				{
					subResult = new MatchResult(true);
				}
				else
				{
					subResult = MatchResult.Fail;
				}
				// A failed Directory returns at once, so Name is not examined at all.
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);
				// Property "Name".
				subResult = NamePropMatcher.MatchAtom(OraRecordSpecPreprocessorinst1.Name);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraRecordSpecPreprocessor produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraRecordSpecPreprocessor _)
			{

				var OraRecordSpecPreprocessorinst1 = (OraRecordSpecPreprocessor)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				if(OraRecordSpecPreprocessorinst1.Directory.HasValue && DirectoryPropMatcher.Specified)
				{
					// Matching is nested. For each Directory binding set, every Name binding set
					// built on it is yielded. For example, 2 Directory results times 3 Name
					// results give 6 results.
					foreach(IMatchResult subResult in DirectoryPropMatcher.Matcher.MultiMatchCompound(OraRecordSpecPreprocessorinst1.Directory.Value, matchResult, ctxt))
					{
						// matchResult is reset from the outer result on every outer pass. This
						// way, Name bindings from an earlier pass never carry into the next
						// Directory alternative.
						matchResult = subResult;
						foreach(IMatchResult subResult2 in NamePropMatcher.MultiMatchAtom(OraRecordSpecPreprocessorinst1.Name, matchResult, ctxt))
						{
        { 
							matchResult = subResult2;
							yield return matchResult;}
						}
					}
				}
				else if(!OraRecordSpecPreprocessorinst1.Directory.HasValue && !DirectoryPropMatcher.Specified)
				{
					// With Directory absent and unspecified, the incoming bindings pass through
					// once and only Name produces alternatives.
					foreach(IMatchResult subResult in MatchResult.SingleElementSequence(matchResult))
					{
						matchResult = subResult;
						foreach(IMatchResult subResult2 in NamePropMatcher.MultiMatchAtom(OraRecordSpecPreprocessorinst1.Name, matchResult, ctxt))
						{
        { 
							matchResult = subResult2;
							yield return matchResult;}
						}
					}
				}
				else
				{
					// A Directory mismatch yields nothing, and Name is not tried.
					yield break;
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Produces "(OraRecordSpecPreprocessor _: ((@`_.Directory` :<d>)&(@`_.Name` :<n>)))".
			// The "&" joins the two property patterns, and the property order matches the order
			// they are matched in.
			builder.Append("(");
			builder.Append("OraRecordSpecPreprocessor _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Directory` :");
			DirectoryPropMatcher.GenerateMatchinePattern(builder);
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
	/// <summary>
	/// Matches an OraRecordSpecStringSize node by its atomic Value property.
	/// </summary>
	public class OraRecordSpecStringSizeMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property Value
		/// </summary>
		private IMatcher ValuePropMatcher;

		public OraRecordSpecStringSizeMatcher(IMatcher ValuePropMatcher)
		{
			this.ValuePropMatcher = ValuePropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraRecordSpecStringSize _)
			{

				var OraRecordSpecStringSizeinst1 = (OraRecordSpecStringSize)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "Value".
				subResult = ValuePropMatcher.MatchAtom(OraRecordSpecStringSizeinst1.Value);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraRecordSpecStringSize produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraRecordSpecStringSize _)
			{

				var OraRecordSpecStringSizeinst1 = (OraRecordSpecStringSize)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in ValuePropMatcher.MultiMatchAtom(OraRecordSpecStringSizeinst1.Value, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraRecordSpecStringSize _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraRecoredSpecByteorder node by its atomic Keyword property. The type name is
	/// used as spelled.
	/// </summary>
	public class OraRecoredSpecByteorderMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property Keyword
		/// </summary>
		private IMatcher KeywordPropMatcher;

		public OraRecoredSpecByteorderMatcher(IMatcher KeywordPropMatcher)
		{
			this.KeywordPropMatcher = KeywordPropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraRecoredSpecByteorder _)
			{

				var OraRecoredSpecByteorderinst1 = (OraRecoredSpecByteorder)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "Keyword".
				subResult = KeywordPropMatcher.MatchAtom(OraRecoredSpecByteorderinst1.Keyword);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraRecoredSpecByteorder produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraRecoredSpecByteorder _)
			{

				var OraRecoredSpecByteorderinst1 = (OraRecoredSpecByteorder)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in KeywordPropMatcher.MultiMatchAtom(OraRecoredSpecByteorderinst1.Keyword, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraRecoredSpecByteorder _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :");
			KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraBlobClobClause node by its atomic BlobOrClob property.
	/// </summary>
	public class OraBlobClobClauseMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property BlobOrClob
		/// </summary>
		private IMatcher BlobOrClobPropMatcher;

		public OraBlobClobClauseMatcher(IMatcher BlobOrClobPropMatcher)
		{
			this.BlobOrClobPropMatcher = BlobOrClobPropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraBlobClobClause _)
			{

				var OraBlobClobClauseinst1 = (OraBlobClobClause)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "BlobOrClob".
				subResult = BlobOrClobPropMatcher.MatchAtom(OraBlobClobClauseinst1.BlobOrClob);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraBlobClobClause produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraBlobClobClause _)
			{

				var OraBlobClobClauseinst1 = (OraBlobClobClause)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in BlobOrClobPropMatcher.MultiMatchAtom(OraBlobClobClauseinst1.BlobOrClob, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraBlobClobClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.BlobOrClob` :");
			BlobOrClobPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraCharacterSetClause node by its compound CharacterSetClause property.
	/// </summary>
	public class OraCharacterSetClauseMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property CharacterSetClause
		/// </summary>
		private IMatcher CharacterSetClausePropMatcher;

		public OraCharacterSetClauseMatcher(IMatcher CharacterSetClausePropMatcher)
		{
			this.CharacterSetClausePropMatcher = CharacterSetClausePropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraCharacterSetClause _)
			{

				var OraCharacterSetClauseinst1 = (OraCharacterSetClause)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "CharacterSetClause".
				subResult = CharacterSetClausePropMatcher.MatchCompound(OraCharacterSetClauseinst1.CharacterSetClause);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraCharacterSetClause produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraCharacterSetClause _)
			{

				var OraCharacterSetClauseinst1 = (OraCharacterSetClause)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in CharacterSetClausePropMatcher.MultiMatchCompound(OraCharacterSetClauseinst1.CharacterSetClause, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraCharacterSetClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.CharacterSetClause` :");
			CharacterSetClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	/// <summary>
	/// Matches an OraColumnTransformsClause node by its sequence of OraLoaderTransform entries.
	/// </summary>
	public class OraColumnTransformsClauseMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property TransformDescription
		/// </summary>
		private ISeqMatcher<OraLoaderTransform> TransformDescriptionPropMatcher;

		public OraColumnTransformsClauseMatcher(ISeqMatcher<OraLoaderTransform> TransformDescriptionPropMatcher)
		{
			this.TransformDescriptionPropMatcher = TransformDescriptionPropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraColumnTransformsClause _)
			{

				var OraColumnTransformsClauseinst1 = (OraColumnTransformsClause)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "TransformDescription".
				subResult = TransformDescriptionPropMatcher.Match(0, OraColumnTransformsClauseinst1.TransformDescription);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraColumnTransformsClause produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraColumnTransformsClause _)
			{

				var OraColumnTransformsClauseinst1 = (OraColumnTransformsClause)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in TransformDescriptionPropMatcher.MultiMatch(0, OraColumnTransformsClauseinst1.TransformDescription, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

		/// <summary>
		/// Gets the corresponding pattern for this type definition
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraColumnTransformsClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TransformDescription` :");
			TransformDescriptionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	
	}
	public partial class OraConcatDefinitionMatcher: BaseTypeMatcher
	{
		/// <summary> 
		/// Matcher for property FieldOrConstantSequence
		/// </summary>
		private ISeqMatcher<OraFieldOrConstantDefinition> FieldOrConstantSequencePropMatcher;

		/// <summary>
		/// Matches an OraConcatDefinition node by its sequence of field or constant definitions.
		/// </summary>
		public OraConcatDefinitionMatcher(ISeqMatcher<OraFieldOrConstantDefinition> FieldOrConstantSequencePropMatcher)
		{
			this.FieldOrConstantSequencePropMatcher = FieldOrConstantSequencePropMatcher;

		}

		/// <summary>
		/// Matches AST object with Matcher. Yields a match result to signal a match.
		/// </summary>
		/// <param name="compound">A AST object.</param>
		/// <returns>A MatchResult instance.</returns>
		/// <remarks>If you want test for multiple match use multimatch</remarks>
		public override IMatchResult Match(ICompound compound)
		{

			IMatchResult result;
			if(compound is OraConcatDefinition _)
			{

				var OraConcatDefinitioninst1 = (OraConcatDefinition)(compound);
			   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				result = new MatchResult(true);
				IMatchResult subResult;
				// Property "FieldOrConstantSequence".
				subResult = FieldOrConstantSequencePropMatcher.Match(0, OraConcatDefinitioninst1.FieldOrConstantSequence);
				if(!subResult.Success)
				{
                                    return subResult;
				}
				result = result.Combine(subResult);

			}
			else
			{
				result = MatchResult.Fail;
			}
			return result;
		}


		/// <summary>
		/// Weak Match and an OraConcatDefinition produce a MatchResult
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult matchResult = currBs;
			if(compound is OraConcatDefinition _)
			{

				var OraConcatDefinitioninst1 = (OraConcatDefinition)(compound);
   // Setting current bindings as local variable in order to update with bindings of the child properties of the object
				foreach(IMatchResult subResult in FieldOrConstantSequencePropMatcher.MultiMatch(0, OraConcatDefinitioninst1.FieldOrConstantSequence, matchResult, ctxt))
				{
     { 
					matchResult = subResult;
					yield return matchResult;}
				}
			}
		}

	
	}
    }
}
