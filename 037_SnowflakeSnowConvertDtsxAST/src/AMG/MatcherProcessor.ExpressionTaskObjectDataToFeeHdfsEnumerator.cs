/*
 * Matchers that check whether an AST node is of one given Dtsx type and whether its properties
 * satisfy a sub-matcher for each property. Match returns a single result: it stops at the first
 * failing property and otherwise merges each property's result into one that starts as a plain
 * success. MultiMatchCompound enumerates every way the properties can match, one nested loop per
 * property. Each loop continues from the binding set produced by the loop outside it.
 * GenerateMatchinePattern writes the matcher as pattern text. For optional properties, an
 * OptionMatcher pairs a flag saying whether the pattern expects the property with the matcher to
 * use when it does.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

#pragma warning disable

namespace Snowflake.SnowConvert.Dtsx.AST.AMG 
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class DtsxExpressionTaskObjectDataMatcher: BaseTypeMatcher
		{
		/// <summary>
		/// Casts after the type test, then runs the Expression property's matcher. A failing
		/// partial result is returned as it is, so the caller sees that failure rather than a
		/// generic one. A success is combined into result_, which started as an empty success.
		/// </summary>
		public override IMatchResult Match(ICompound compound) { 
			// Any other node type, including a different Dtsx task type, fails at once without
			// consulting the property matcher.
			if ((compound is DtsxExpressionTaskObjectData)) { 
				var my_compound_ = (DtsxExpressionTaskObjectData)(compound); 
				var result_ = new MatchResult(true);
				var partialRes_ = this.ExpressionPropMatcher.MatchCompound(my_compound_.Expression);
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
			return result_;} else { 
						return MatchResult.Fail;
					}
				}


			 /// <summary>
			 /// This is an iterator, so nothing runs until the caller enumerates it. Each yielded
			 /// result comes from the Expression matcher extending currBs. When the node has
			 /// another type, the branch is skipped and the sequence is empty rather than a Fail
			 /// value.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var bs_ = currBs;
 				if ((compound is DtsxExpressionTaskObjectData)) { 
					var my_compound_ = (DtsxExpressionTaskObjectData)(compound); 
				// bs_ is passed in as the starting point, so every yielded bs_1 already carries
				// whatever bindings currBs held.
				foreach (var bs_1 in this.ExpressionPropMatcher.MultiMatchCompound(my_compound_.Expression, bs_, ctxt)){
					bs_ = bs_1;
					yield return bs_;

				}
				}

			}

			/// <summary>
			/// Produces "(DtsxExpressionTaskObjectData _: ((@`_.Expression` :X)))", where X is
			/// whatever text the Expression matcher appends; the surrounding parentheses must stay
			/// balanced with the appends after the nested call.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("DtsxExpressionTaskObjectData _");

				builder.Append(": (");
					builder.Append("(");
						builder.Append("@`_.Expression` :"); this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}

	     }

		/// <summary>
		/// Matches a file-system task node on eight optional properties. Each property has its own
		/// OptionMatcher field, and the properties are compared in the order the fields are
		/// declared.
		/// </summary>
		public class DtsxFileSystemTaskObjectDataMatcher: BaseTypeMatcher
		{
		/// <summary>
		/// Specified tells whether the pattern expects this property to be present; Matcher is
		/// consulted only when it is and the node also has a value.
		/// </summary>
		private OptionMatcher TaskOperationTypePropMatcher;
		private OptionMatcher TaskSourcePathPropMatcher;
		private OptionMatcher TaskIsSourceVariablePropMatcher;
		private OptionMatcher TaskDestinationPathPropMatcher;
		private OptionMatcher TaskIsDestinationVariablePropMatcher;
		private OptionMatcher TaskOverwriteDestFilePropMatcher;
		private OptionMatcher OperationNamePropMatcher;
		private OptionMatcher TaskFileAttributesPropMatcher;
		/// <summary>
		/// Parameters are assigned to the same-named fields, so callers passing them positionally
		/// must follow this order.
		/// </summary>
		public DtsxFileSystemTaskObjectDataMatcher(OptionMatcher TaskOperationTypePropMatcher, OptionMatcher TaskSourcePathPropMatcher, OptionMatcher TaskIsSourceVariablePropMatcher, OptionMatcher TaskDestinationPathPropMatcher, OptionMatcher TaskIsDestinationVariablePropMatcher, OptionMatcher TaskOverwriteDestFilePropMatcher, OptionMatcher OperationNamePropMatcher, OptionMatcher TaskFileAttributesPropMatcher) { 
			this.TaskOperationTypePropMatcher = TaskOperationTypePropMatcher;
			this.TaskSourcePathPropMatcher = TaskSourcePathPropMatcher;
			this.TaskIsSourceVariablePropMatcher = TaskIsSourceVariablePropMatcher;
			this.TaskDestinationPathPropMatcher = TaskDestinationPathPropMatcher;
			this.TaskIsDestinationVariablePropMatcher = TaskIsDestinationVariablePropMatcher;
			this.TaskOverwriteDestFilePropMatcher = TaskOverwriteDestFilePropMatcher;
			this.OperationNamePropMatcher = OperationNamePropMatcher;
			this.TaskFileAttributesPropMatcher = TaskFileAttributesPropMatcher;
		}
		/// <summary>
		/// Checks the eight properties in a fixed order and returns on the first failure, so later
		/// properties are not examined once one fails.
		/// </summary>
		public override IMatchResult Match(ICompound compound) { 
			if ((compound is DtsxFileSystemTaskObjectData)) { 
				var my_compound_ = (DtsxFileSystemTaskObjectData)(compound); 
				var result_ = new MatchResult(true);
				IMatchResult partialRes_;
				// Three-way rule per property: value present and pattern specified means delegate
				// to the matcher; both absent means success; any mismatch fails. Example: a node
				// with a TaskOperationType value against a pattern that leaves it unspecified
				// fails here.
				if ((my_compound_.TaskOperationType.HasValue && this.TaskOperationTypePropMatcher.Specified))
				{
					partialRes_ = this.TaskOperationTypePropMatcher.Matcher.MatchCompound(my_compound_.TaskOperationType.Value);
				}
				else if ((!my_compound_.TaskOperationType.HasValue && !this.TaskOperationTypePropMatcher.Specified))
				{
					// Both sides agreeing that the property is absent counts as a match that
					// contributes no bindings.
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				// The failing partial result itself is returned, whether it came from the
				// sub-matcher or from a presence mismatch.
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				// Same presence rule as above, applied to TaskSourcePath.
				if ((my_compound_.TaskSourcePath.HasValue && this.TaskSourcePathPropMatcher.Specified))
				{
					partialRes_ = this.TaskSourcePathPropMatcher.Matcher.MatchCompound(my_compound_.TaskSourcePath.Value);
				}
				else if ((!my_compound_.TaskSourcePath.HasValue && !this.TaskSourcePathPropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				if ((my_compound_.TaskIsSourceVariable.HasValue && this.TaskIsSourceVariablePropMatcher.Specified))
				{
					partialRes_ = this.TaskIsSourceVariablePropMatcher.Matcher.MatchCompound(my_compound_.TaskIsSourceVariable.Value);
				}
				else if ((!my_compound_.TaskIsSourceVariable.HasValue && !this.TaskIsSourceVariablePropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				// Same rule for TaskDestinationPath; properties keep being checked only while
				// every earlier one succeeded.
				if ((my_compound_.TaskDestinationPath.HasValue && this.TaskDestinationPathPropMatcher.Specified))
				{
					partialRes_ = this.TaskDestinationPathPropMatcher.Matcher.MatchCompound(my_compound_.TaskDestinationPath.Value);
				}
				else if ((!my_compound_.TaskDestinationPath.HasValue && !this.TaskDestinationPathPropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				if ((my_compound_.TaskIsDestinationVariable.HasValue && this.TaskIsDestinationVariablePropMatcher.Specified))
				{
					partialRes_ = this.TaskIsDestinationVariablePropMatcher.Matcher.MatchCompound(my_compound_.TaskIsDestinationVariable.Value);
				}
				else if ((!my_compound_.TaskIsDestinationVariable.HasValue && !this.TaskIsDestinationVariablePropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				if ((my_compound_.TaskOverwriteDestFile.HasValue && this.TaskOverwriteDestFilePropMatcher.Specified))
				{
					partialRes_ = this.TaskOverwriteDestFilePropMatcher.Matcher.MatchCompound(my_compound_.TaskOverwriteDestFile.Value);
				}
				else if ((!my_compound_.TaskOverwriteDestFile.HasValue && !this.TaskOverwriteDestFilePropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				if ((my_compound_.OperationName.HasValue && this.OperationNamePropMatcher.Specified))
				{
					partialRes_ = this.OperationNamePropMatcher.Matcher.MatchCompound(my_compound_.OperationName.Value);
				}
				else if ((!my_compound_.OperationName.HasValue && !this.OperationNamePropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				// TaskFileAttributes is the last property; reaching the return below means all
				// eight passed.
				if ((my_compound_.TaskFileAttributes.HasValue && this.TaskFileAttributesPropMatcher.Specified))
				{
					partialRes_ = this.TaskFileAttributesPropMatcher.Matcher.MatchCompound(my_compound_.TaskFileAttributes.Value);
				}
				else if ((!my_compound_.TaskFileAttributes.HasValue && !this.TaskFileAttributesPropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
			return result_;} else { 
						return MatchResult.Fail;
					}
				}


			 /// <summary>
			 /// Backtracking enumeration over the eight properties, nested in the same order Match
			 /// uses. Each level starts from the bs_ set by the level outside it, so a yielded
			 /// result holds bindings from all eight. Example: if TaskOperationType yields 2
			 /// binding sets and TaskSourcePath yields 3 for each, up to 6 combinations reach the
			 /// third level.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var bs_ = currBs;
 				if ((compound is DtsxFileSystemTaskObjectData)) { 
					var my_compound_ = (DtsxFileSystemTaskObjectData)(compound); 
				IEnumerable<IMatchResult> iterator;
				if (my_compound_.TaskOperationType.HasValue && this.TaskOperationTypePropMatcher.Specified)
				{
					iterator = this.TaskOperationTypePropMatcher.Matcher.MultiMatchCompound(my_compound_.TaskOperationType.Value, bs_, ctxt);
				}
				else if (!my_compound_.TaskOperationType.HasValue && !this.TaskOperationTypePropMatcher.Specified)
				{
					// When both sides agree the property is absent, bs_ is wrapped as a one-item
					// sequence, so the loop below runs once and passes the bindings on unchanged.
					iterator = bs_.SingleElementSequence();
				}
				else
				{
					// A presence mismatch ends the whole enumeration, not just this level.
					yield break;
				}
				foreach (var bs_1 in iterator){
					bs_ = bs_1;
				IEnumerable<IMatchResult> iterator1;
				if (my_compound_.TaskSourcePath.HasValue && this.TaskSourcePathPropMatcher.Specified)
				{
					iterator1 = this.TaskSourcePathPropMatcher.Matcher.MultiMatchCompound(my_compound_.TaskSourcePath.Value, bs_, ctxt);
				}
				else if (!my_compound_.TaskSourcePath.HasValue && !this.TaskSourcePathPropMatcher.Specified)
				{
					iterator1 = bs_.SingleElementSequence();
				}
				else
				{
					// Inside the outer loop, yield break still terminates the entire iterator, so
					// any remaining outer alternatives are abandoned as well.
					yield break;
				}
				foreach (var bs_11 in iterator1){
					// bs_ is overwritten on each alternative; the next level reads it, so it must
					// be assigned before iterator2 is built.
					bs_ = bs_11;
				IEnumerable<IMatchResult> iterator2;
				if (my_compound_.TaskIsSourceVariable.HasValue && this.TaskIsSourceVariablePropMatcher.Specified)
				{
					iterator2 = this.TaskIsSourceVariablePropMatcher.Matcher.MultiMatchCompound(my_compound_.TaskIsSourceVariable.Value, bs_, ctxt);
				}
				else if (!my_compound_.TaskIsSourceVariable.HasValue && !this.TaskIsSourceVariablePropMatcher.Specified)
				{
					iterator2 = bs_.SingleElementSequence();
				}
				else
				{
					yield break;
				}
				foreach (var bs_12 in iterator2){
					bs_ = bs_12;
				IEnumerable<IMatchResult> iterator3;
				if (my_compound_.TaskDestinationPath.HasValue && this.TaskDestinationPathPropMatcher.Specified)
				{
					iterator3 = this.TaskDestinationPathPropMatcher.Matcher.MultiMatchCompound(my_compound_.TaskDestinationPath.Value, bs_, ctxt);
				}
				else if (!my_compound_.TaskDestinationPath.HasValue && !this.TaskDestinationPathPropMatcher.Specified)
				{
					iterator3 = bs_.SingleElementSequence();
				}
				else
				{
					yield break;
				}
				foreach (var bs_13 in iterator3){
					bs_ = bs_13;
				IEnumerable<IMatchResult> iterator4;
				if (my_compound_.TaskIsDestinationVariable.HasValue && this.TaskIsDestinationVariablePropMatcher.Specified)
				{
					iterator4 = this.TaskIsDestinationVariablePropMatcher.Matcher.MultiMatchCompound(my_compound_.TaskIsDestinationVariable.Value, bs_, ctxt);
				}
				else if (!my_compound_.TaskIsDestinationVariable.HasValue && !this.TaskIsDestinationVariablePropMatcher.Specified)
				{
					iterator4 = bs_.SingleElementSequence();
				}
				else
				{
					yield break;
				}
				foreach (var bs_14 in iterator4){
					bs_ = bs_14;
				IEnumerable<IMatchResult> iterator5;
				if (my_compound_.TaskOverwriteDestFile.HasValue && this.TaskOverwriteDestFilePropMatcher.Specified)
				{
					iterator5 = this.TaskOverwriteDestFilePropMatcher.Matcher.MultiMatchCompound(my_compound_.TaskOverwriteDestFile.Value, bs_, ctxt);
				}
				else if (!my_compound_.TaskOverwriteDestFile.HasValue && !this.TaskOverwriteDestFilePropMatcher.Specified)
				{
					iterator5 = bs_.SingleElementSequence();
				}
				else
				{
					yield break;
				}
				foreach (var bs_15 in iterator5){
					bs_ = bs_15;
				IEnumerable<IMatchResult> iterator6;
				if (my_compound_.OperationName.HasValue && this.OperationNamePropMatcher.Specified)
				{
					iterator6 = this.OperationNamePropMatcher.Matcher.MultiMatchCompound(my_compound_.OperationName.Value, bs_, ctxt);
				}
				else if (!my_compound_.OperationName.HasValue && !this.OperationNamePropMatcher.Specified)
				{
					iterator6 = bs_.SingleElementSequence();
				}
				else
				{
					yield break;
				}
				foreach (var bs_16 in iterator6){
					bs_ = bs_16;
				IEnumerable<IMatchResult> iterator7;
				if (my_compound_.TaskFileAttributes.HasValue && this.TaskFileAttributesPropMatcher.Specified)
				{
					iterator7 = this.TaskFileAttributesPropMatcher.Matcher.MultiMatchCompound(my_compound_.TaskFileAttributes.Value, bs_, ctxt);
				}
				else if (!my_compound_.TaskFileAttributes.HasValue && !this.TaskFileAttributesPropMatcher.Specified)
				{
					iterator7 = bs_.SingleElementSequence();
				}
				else
				{
					yield break;
				}
				// The innermost level yields once for each binding set that survived all eight
				// properties.
				foreach (var bs_17 in iterator7){
					bs_ = bs_17;
					yield return bs_;

				}
				}
				}
				}
				}
				}
				}
				}
				}

			}

			/// <summary>
			/// Writes "(DtsxFileSystemTaskObjectData _: (...))", with the eight property clauses
			/// joined by "&amp;" in the same order Match checks them. Each clause is "(@`_.Name` :"
			/// followed by the OptionMatcher's own text and ")".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("DtsxFileSystemTaskObjectData _");

				builder.Append(": (");
					builder.Append("(");
						builder.Append("@`_.TaskOperationType` :"); this.TaskOperationTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.TaskSourcePath` :"); this.TaskSourcePathPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.TaskIsSourceVariable` :"); this.TaskIsSourceVariablePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.TaskDestinationPath` :"); this.TaskDestinationPathPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.TaskIsDestinationVariable` :"); this.TaskIsDestinationVariablePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.TaskOverwriteDestFile` :"); this.TaskOverwriteDestFilePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.OperationName` :"); this.OperationNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.TaskFileAttributes` :"); this.TaskFileAttributesPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}

	     }

		/// <summary>
		/// Matches an ADO-type enumerator node on two required properties. It uses plain IMatchers,
		/// so there is no presence check and both properties are always handed to their matchers.
		/// </summary>
		public class DtsxFeeAdoMatcher: BaseTypeMatcher
		{
		private IMatcher EnumTypePropMatcher;
		private IMatcher VarNamePropMatcher;
		public DtsxFeeAdoMatcher(IMatcher EnumTypePropMatcher, IMatcher VarNamePropMatcher) { 
			this.EnumTypePropMatcher = EnumTypePropMatcher;
			this.VarNamePropMatcher = VarNamePropMatcher;
		}
		/// <summary>
		/// EnumType is checked first; if it fails, VarName is never matched and the EnumType
		/// failure is returned.
		/// </summary>
		public override IMatchResult Match(ICompound compound) { 
			if ((compound is DtsxFeeAdo)) { 
				var my_compound_ = (DtsxFeeAdo)(compound); 
				var result_ = new MatchResult(true);
				var partialRes_ = this.EnumTypePropMatcher.MatchCompound(my_compound_.EnumType);
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				partialRes_ = VarNamePropMatcher.MatchCompound(my_compound_.VarName);
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
			return result_;} else { 
						return MatchResult.Fail;
					}
				}


			 /// <summary>
			 /// Two nested loops. Every VarName alternative is tried from each EnumType result, so
			 /// the output is their combinations in EnumType-major order.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var bs_ = currBs;
 				if ((compound is DtsxFeeAdo)) { 
					var my_compound_ = (DtsxFeeAdo)(compound); 
				foreach (var bs_1 in this.EnumTypePropMatcher.MultiMatchCompound(my_compound_.EnumType, bs_, ctxt)){
					bs_ = bs_1;
				foreach (var bs_2 in VarNamePropMatcher.MultiMatchCompound(my_compound_.VarName, bs_, ctxt)){
					bs_ = bs_2;
					yield return bs_;

				}
				}
				}

			}

			/// <summary>
			/// Pattern text is "(DtsxFeeAdo _: ((@`_.EnumType` :A)&amp;(@`_.VarName` :B)))", where
			/// A and B are the property matchers' output.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("DtsxFeeAdo _");

				builder.Append(": (");
					builder.Append("(");
						builder.Append("@`_.EnumType` :"); this.EnumTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
						builder.Append("@`_.VarName` :"); this.VarNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}

	     }

		/// <summary>
		/// Matches a variable-based enumerator node on its single VariableName property, using a
		/// plain required IMatcher.
		/// </summary>
		public class DtsxFeeFveMatcher: BaseTypeMatcher
		{
		private IMatcher VariableNamePropMatcher;
		public DtsxFeeFveMatcher(IMatcher VariableNamePropMatcher) { 
			this.VariableNamePropMatcher = VariableNamePropMatcher;
		}
		/// <summary>
		/// The result is the VariableName matcher's outcome, combined into an initial success or
		/// returned directly on failure.
		/// </summary>
		public override IMatchResult Match(ICompound compound) { 
			if ((compound is DtsxFeeFve)) { 
				var my_compound_ = (DtsxFeeFve)(compound); 
				var result_ = new MatchResult(true);
				var partialRes_ = this.VariableNamePropMatcher.MatchCompound(my_compound_.VariableName);
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
			return result_;} else { 
						return MatchResult.Fail;
					}
				}


			 /// <summary>
			 /// Yields exactly the binding sets the VariableName matcher produces from currBs, and
			 /// nothing for other node types.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var bs_ = currBs;
 				if ((compound is DtsxFeeFve)) { 
					var my_compound_ = (DtsxFeeFve)(compound); 
				foreach (var bs_1 in this.VariableNamePropMatcher.MultiMatchCompound(my_compound_.VariableName, bs_, ctxt)){
					bs_ = bs_1;
					yield return bs_;

				}
				}

			}

			/// <summary>
			/// Produces "(DtsxFeeFve _: ((@`_.VariableName` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("DtsxFeeFve _");

				builder.Append(": (");
					builder.Append("(");
						builder.Append("@`_.VariableName` :"); this.VariableNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}

	     }

		public partial class DtsxFeeHdfsEnumeratorMatcher: BaseTypeMatcher
		{
		/// <summary>
		/// Five optional properties, each paired with an OptionMatcher, checked in declaration
		/// order by Match below.
		/// </summary>
		private OptionMatcher ConnectionPropMatcher;
		private OptionMatcher RetrieveFileNamePropMatcher;
		private OptionMatcher FileNameFilterPropMatcher;
		private OptionMatcher IsRecursivePropMatcher;
		private OptionMatcher DirectoryPathPropMatcher;
		public DtsxFeeHdfsEnumeratorMatcher(OptionMatcher ConnectionPropMatcher, OptionMatcher RetrieveFileNamePropMatcher, OptionMatcher FileNameFilterPropMatcher, OptionMatcher IsRecursivePropMatcher, OptionMatcher DirectoryPathPropMatcher) { 
			this.ConnectionPropMatcher = ConnectionPropMatcher;
			this.RetrieveFileNamePropMatcher = RetrieveFileNamePropMatcher;
			this.FileNameFilterPropMatcher = FileNameFilterPropMatcher;
			this.IsRecursivePropMatcher = IsRecursivePropMatcher;
			this.DirectoryPathPropMatcher = DirectoryPathPropMatcher;
		}
		/// <summary>
		/// Same presence rule as the file-system matcher, applied in the order Connection,
		/// RetrieveFileName, FileNameFilter, IsRecursive, DirectoryPath, and stopping at the first
		/// failure.
		/// </summary>
		public override IMatchResult Match(ICompound compound) { 
			if ((compound is DtsxFeeHdfsEnumerator)) { 
				var my_compound_ = (DtsxFeeHdfsEnumerator)(compound); 
				var result_ = new MatchResult(true);
				IMatchResult partialRes_;
				// Example: a node with no Connection against a pattern that specifies one takes
				// the else branch and fails before any other property is looked at.
				if ((my_compound_.Connection.HasValue && this.ConnectionPropMatcher.Specified))
				{
					partialRes_ = this.ConnectionPropMatcher.Matcher.MatchCompound(my_compound_.Connection.Value);
				}
				else if ((!my_compound_.Connection.HasValue && !this.ConnectionPropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				if ((my_compound_.RetrieveFileName.HasValue && this.RetrieveFileNamePropMatcher.Specified))
				{
					partialRes_ = this.RetrieveFileNamePropMatcher.Matcher.MatchCompound(my_compound_.RetrieveFileName.Value);
				}
				else if ((!my_compound_.RetrieveFileName.HasValue && !this.RetrieveFileNamePropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				// FileNameFilter is only reached once Connection and RetrieveFileName both passed.
				if ((my_compound_.FileNameFilter.HasValue && this.FileNameFilterPropMatcher.Specified))
				{
					partialRes_ = this.FileNameFilterPropMatcher.Matcher.MatchCompound(my_compound_.FileNameFilter.Value);
				}
				else if ((!my_compound_.FileNameFilter.HasValue && !this.FileNameFilterPropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				if ((my_compound_.IsRecursive.HasValue && this.IsRecursivePropMatcher.Specified))
				{
					partialRes_ = this.IsRecursivePropMatcher.Matcher.MatchCompound(my_compound_.IsRecursive.Value);
				}
				else if ((!my_compound_.IsRecursive.HasValue && !this.IsRecursivePropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
				// DirectoryPath is the last check; the combined result below covers all five
				// properties.
				if ((my_compound_.DirectoryPath.HasValue && this.DirectoryPathPropMatcher.Specified))
				{
					partialRes_ = this.DirectoryPathPropMatcher.Matcher.MatchCompound(my_compound_.DirectoryPath.Value);
				}
				else if ((!my_compound_.DirectoryPath.HasValue && !this.DirectoryPathPropMatcher.Specified))
				{
					partialRes_ = new MatchResult(true);
				}
				else
				{
					partialRes_ = MatchResult.Fail;
				}
				if (!partialRes_.Success) return partialRes_;
				result_= result_.Combine(partialRes_);
			return result_;} else { 
						return MatchResult.Fail;
					}
				}
		}
	}
}
