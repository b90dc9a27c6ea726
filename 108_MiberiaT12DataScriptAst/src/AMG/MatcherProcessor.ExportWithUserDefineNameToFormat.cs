/*
 * Matches syntax tree nodes against patterns built from one sub-matcher per node property. Three
 * routes share the same property order: Match checks the properties once and stops at the first
 * failure. MultiMatchCompound lazily lists every combination of alternative results by feeding
 * each property's result into the next property's matcher. GenerateMatchinePattern writes the
 * pattern as text. Optional properties go through OptionMatcher and pass only when the node's
 * value being present agrees with whether a sub-matcher was specified; a choice property must also
 * agree on its kind.
 */
namespace Miberia.T12Data.Script.Ast.AMG{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools.Matching;

  
  public abstract partial class MatcherProcessor : BaseMatcherProcessor{
    
    #region TdsExportWithUserDefineName
    public partial class TdsExportWithUserDefineNameMatcher : BaseTypeMatcher{
      
      #region IMatcher Members

      /// <summary>
      /// Matches Point, Name, Equals and Filename in that order, each matcher starting from the
      /// result yielded before it, so the output is the cross product of alternatives: two Point
      /// results with three Name results each give six Equals inputs. Nothing is yielded if the
      /// compound is another type or any property yields nothing, and no matching runs until the
      /// caller iterates.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
        IMatchResult tempBest=currBs; {
        	if(compound is TdsExportWithUserDefineName TdsExportWithUserDefineNamePropertyMatcherArg) {
        		// Optional property rule: a present Point with a specified sub-matcher is matched;
        		// an absent Point with no sub-matcher passes tempBest through as one result; any
        		// other combination gives the empty sequence, which prunes the branch.
        		foreach (IMatchResult output_01 in (TdsExportWithUserDefineNamePropertyMatcherArg.Point.HasValue && PointPropMatcher.Specified? PointPropMatcher.Matcher.MultiMatchAtom(TdsExportWithUserDefineNamePropertyMatcherArg.Point.Value,tempBest,ctxt) : ((!TdsExportWithUserDefineNamePropertyMatcherArg.Point.HasValue && !PointPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest):System.Linq.Enumerable.Empty<IMatchResult>()))){
        			var tempBest_01=output_01;
        			// Name is not optional, so its matcher always runs on the value.
        			foreach (IMatchResult output_02 in NamePropMatcher.MultiMatchAtom(TdsExportWithUserDefineNamePropertyMatcherArg.Name,tempBest_01,ctxt)){
        				var tempBest_02=output_02;
        				foreach (IMatchResult output_03 in (TdsExportWithUserDefineNamePropertyMatcherArg.Equals.HasValue && EqualsPropMatcher.Specified? EqualsPropMatcher.Matcher.MultiMatchAtom(TdsExportWithUserDefineNamePropertyMatcherArg.Equals.Value,tempBest_02,ctxt) : ((!TdsExportWithUserDefineNamePropertyMatcherArg.Equals.HasValue && !EqualsPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest_02):System.Linq.Enumerable.Empty<IMatchResult>()))){
        					var tempBest_03=output_03;
        					// Filename is a nested node, so it goes through MultiMatchCompound and
        					// recurses into that node's own matcher.
        					foreach (IMatchResult output_04 in FilenamePropMatcher.MultiMatchCompound(TdsExportWithUserDefineNamePropertyMatcherArg.Filename,tempBest_03,ctxt)){
        						var tempBest_04=output_04;
        						// Only the innermost result is yielded; it carries what each
        						// property matcher added on the way from currBs.
        						yield return tempBest_04; 
        					}
        				}
        			}
        		}
        	}
        }
      }
      
      /// <summary>
      /// Writes the pattern in the same property order as matching, with &amp; between clauses:
      /// (TdsExportWithUserDefineName _: ((@`_.Point` :P)&amp;(@`_.Name` :N)&amp;(@`_.Equals`
      /// :E)&amp;(@`_.Filename` :F))), where each letter is the sub-matcher's own text.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("TdsExportWithUserDefineName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Point` :");
        PointPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Equals` :");
        EqualsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Filename` :");
        FilenamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // These two closers balance the "(" appended first and the "(" inside ": (", so the nested
        // pattern stays well formed.
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
    
    #region TdsFileOrDdName
    /// <summary>
    /// Matches a TdsFileOrDdName node. FileOrDDname and Filename are required, while Equals, Skip
    /// and Limit are optional. Skip, Limit and Filename are nested nodes matched as compounds.
    /// </summary>
    public class TdsFileOrDdNameMatcher : BaseTypeMatcher{
      
      #region constructor
      /// <summary>
      /// Stores the sub-matchers as given, without checks; the plain IMatcher arguments are applied
      /// to every node, and the OptionMatcher ones decide whether a value must be present or
      /// absent.
      /// </summary>
      public TdsFileOrDdNameMatcher(IMatcher FileOrDDnamePropMatcher,OptionMatcher EqualsPropMatcher,IMatcher FilenamePropMatcher,OptionMatcher SkipPropMatcher,OptionMatcher LimitPropMatcher)      {
        this.FileOrDDnamePropMatcher = FileOrDDnamePropMatcher;
        this.EqualsPropMatcher = EqualsPropMatcher;
        this.FilenamePropMatcher = FilenamePropMatcher;
        this.SkipPropMatcher = SkipPropMatcher;
        this.LimitPropMatcher = LimitPropMatcher;
      }
      #endregion

      #region properties
      private IMatcher FileOrDDnamePropMatcher;
      private OptionMatcher EqualsPropMatcher;
      private IMatcher FilenamePropMatcher;
      private OptionMatcher SkipPropMatcher;
      private OptionMatcher LimitPropMatcher;
      #endregion

      #region IMatcher Members
      /// <summary>
      /// Checks FileOrDDname, Equals, Filename, Skip and Limit in that order. The first failing
      /// sub-result is returned as is, so later sub-matchers never run. On success, all sub-results
      /// are combined onto the starting success, and a compound of another type gives
      /// MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound){
        IMatchResult result;
        if(compound is TdsFileOrDdName TdsFileOrDdNameMatcherArg) {
        	// Seed with a success so each property result can be folded in through Combine.
        	result = new MatchResult(true);
        	{
        		var FileOrDDnamePropMatchResult=	FileOrDDnamePropMatcher.MatchAtom(TdsFileOrDdNameMatcherArg.FileOrDDname);
        		// Returning the sub-result rather than MatchResult.Fail keeps whatever that
        		// failure carries.
        		if(!FileOrDDnamePropMatchResult.Success) return FileOrDDnamePropMatchResult;
        		result = result.Combine(FileOrDDnamePropMatchResult);
        		
        		// Example: Equals absent and EqualsPropMatcher not specified gives a fresh
        		// success; Equals present with no sub-matcher, or absent with one, gives Fail
        		// before Filename is looked at.
        		var EqualsPropMatchResult=	TdsFileOrDdNameMatcherArg.Equals.HasValue && EqualsPropMatcher.Specified? EqualsPropMatcher.Matcher.MatchAtom(TdsFileOrDdNameMatcherArg.Equals.Value) : (	!TdsFileOrDdNameMatcherArg.Equals.HasValue && !EqualsPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!EqualsPropMatchResult.Success) return EqualsPropMatchResult;
        		result = result.Combine(EqualsPropMatchResult);
        		
        		// Filename is required and is a node, so it is matched with MatchCompound.
        		var FilenamePropMatchResult=	FilenamePropMatcher.MatchCompound(TdsFileOrDdNameMatcherArg.Filename);
        		if(!FilenamePropMatchResult.Success) return FilenamePropMatchResult;
        		result = result.Combine(FilenamePropMatchResult);
        		
        		// Skip and Limit follow the same presence rule as Equals, but their values are
        		// nodes matched with MatchCompound.
        		var SkipPropMatchResult=	TdsFileOrDdNameMatcherArg.Skip.HasValue && SkipPropMatcher.Specified? SkipPropMatcher.Matcher.MatchCompound(TdsFileOrDdNameMatcherArg.Skip.Value) : (	!TdsFileOrDdNameMatcherArg.Skip.HasValue && !SkipPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!SkipPropMatchResult.Success) return SkipPropMatchResult;
        		result = result.Combine(SkipPropMatchResult);
        		
        		var LimitPropMatchResult=	TdsFileOrDdNameMatcherArg.Limit.HasValue && LimitPropMatcher.Specified? LimitPropMatcher.Matcher.MatchCompound(TdsFileOrDdNameMatcherArg.Limit.Value) : (	!TdsFileOrDdNameMatcherArg.Limit.HasValue && !LimitPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!LimitPropMatchResult.Success) return LimitPropMatchResult;
        		result = result.Combine(LimitPropMatchResult);
        		
        	}
        }
        else {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      /// <summary>
      /// Same property order as Match, nested five deep; each level's alternatives multiply with
      /// those of the levels above, and any empty level stops that branch without yielding.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
        IMatchResult tempBest=currBs; {
        	if(compound is TdsFileOrDdName TdsFileOrDdNamePropertyMatcherArg) {
        		foreach (IMatchResult output_01 in FileOrDDnamePropMatcher.MultiMatchAtom(TdsFileOrDdNamePropertyMatcherArg.FileOrDDname,tempBest,ctxt)){
        			var tempBest_01=output_01;
        			// Equals passes tempBest_01 on unchanged only when it is absent and no
        			// sub-matcher is specified; a presence mismatch yields nothing here.
        			foreach (IMatchResult output_02 in (TdsFileOrDdNamePropertyMatcherArg.Equals.HasValue && EqualsPropMatcher.Specified? EqualsPropMatcher.Matcher.MultiMatchAtom(TdsFileOrDdNamePropertyMatcherArg.Equals.Value,tempBest_01,ctxt) : ((!TdsFileOrDdNamePropertyMatcherArg.Equals.HasValue && !EqualsPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest_01):System.Linq.Enumerable.Empty<IMatchResult>()))){
        				var tempBest_02=output_02;
        				foreach (IMatchResult output_03 in FilenamePropMatcher.MultiMatchCompound(TdsFileOrDdNamePropertyMatcherArg.Filename,tempBest_02,ctxt)){
        					var tempBest_03=output_03;
        					// Skip is matched as a compound when present and specified, under the
        					// same pass-through or prune rule.
        					foreach (IMatchResult output_04 in (TdsFileOrDdNamePropertyMatcherArg.Skip.HasValue && SkipPropMatcher.Specified? SkipPropMatcher.Matcher.MultiMatchCompound(TdsFileOrDdNamePropertyMatcherArg.Skip.Value,tempBest_03,ctxt) : ((!TdsFileOrDdNamePropertyMatcherArg.Skip.HasValue && !SkipPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest_03):System.Linq.Enumerable.Empty<IMatchResult>()))){
        						var tempBest_04=output_04;
        						foreach (IMatchResult output_05 in (TdsFileOrDdNamePropertyMatcherArg.Limit.HasValue && LimitPropMatcher.Specified? LimitPropMatcher.Matcher.MultiMatchCompound(TdsFileOrDdNamePropertyMatcherArg.Limit.Value,tempBest_04,ctxt) : ((!TdsFileOrDdNamePropertyMatcherArg.Limit.HasValue && !LimitPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest_04):System.Linq.Enumerable.Empty<IMatchResult>()))){
        							var tempBest_05=output_05;
        							yield return tempBest_05; 
        						}
        					}
        				}
        			}
        		}
        	}
        }
      }
      
      /// <summary>
      /// Gives (TdsFileOrDdName _: ((@`_.FileOrDDname` :..)&amp;(@`_.Equals`
      /// :..)&amp;(@`_.Filename` :..)&amp;(@`_.Skip` :..)&amp;(@`_.Limit` :..))), in the same order
      /// that Match checks.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("TdsFileOrDdName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.FileOrDDname` :");
        FileOrDDnamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Equals` :");
        EqualsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Filename` :");
        FilenamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Skip` :");
        SkipPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Limit` :");
        LimitPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
    
    #region TdsFoldLine
    /// <summary>
    /// Matches a TdsFoldLine node whose four properties are all optional. A node with none of them
    /// set matches a pattern with none specified: Match returns the seed success and
    /// MultiMatchCompound yields currBs once.
    /// </summary>
    public class TdsFoldLineMatcher : BaseTypeMatcher{
      
      #region constructor
      /// <summary>
      /// Each argument is an OptionMatcher, so leaving one unspecified requires the matching node
      /// property to be absent.
      /// </summary>
      public TdsFoldLineMatcher(OptionMatcher PointPropMatcher,OptionMatcher SetPropMatcher,OptionMatcher OnOrOffPropMatcher,OptionMatcher ParametersPropMatcher)      {
        this.PointPropMatcher = PointPropMatcher;
        this.SetPropMatcher = SetPropMatcher;
        this.OnOrOffPropMatcher = OnOrOffPropMatcher;
        this.ParametersPropMatcher = ParametersPropMatcher;
      }
      #endregion

      #region properties
      private OptionMatcher PointPropMatcher;
      private OptionMatcher SetPropMatcher;
      private OptionMatcher OnOrOffPropMatcher;
      private OptionMatcher ParametersPropMatcher;
      #endregion

      #region IMatcher Members
      /// <summary>
      /// Checks Point, Set, OnOrOff and Parameters in that order, returning the first failing
      /// sub-result and otherwise the combined successes; other node types give Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound){
        IMatchResult result;
        if(compound is TdsFoldLine TdsFoldLineMatcherArg) {
        	result = new MatchResult(true);
        	{
        		// Present and specified runs the sub-matcher, absent and unspecified is a success,
        		// and either mismatch is Fail.
        		var PointPropMatchResult=	TdsFoldLineMatcherArg.Point.HasValue && PointPropMatcher.Specified? PointPropMatcher.Matcher.MatchAtom(TdsFoldLineMatcherArg.Point.Value) : (	!TdsFoldLineMatcherArg.Point.HasValue && !PointPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!PointPropMatchResult.Success) return PointPropMatchResult;
        		result = result.Combine(PointPropMatchResult);
        		
        		var SetPropMatchResult=	TdsFoldLineMatcherArg.Set.HasValue && SetPropMatcher.Specified? SetPropMatcher.Matcher.MatchAtom(TdsFoldLineMatcherArg.Set.Value) : (	!TdsFoldLineMatcherArg.Set.HasValue && !SetPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!SetPropMatchResult.Success) return SetPropMatchResult;
        		result = result.Combine(SetPropMatchResult);
        		
        		var OnOrOffPropMatchResult=	TdsFoldLineMatcherArg.OnOrOff.HasValue && OnOrOffPropMatcher.Specified? OnOrOffPropMatcher.Matcher.MatchAtom(TdsFoldLineMatcherArg.OnOrOff.Value) : (	!TdsFoldLineMatcherArg.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!OnOrOffPropMatchResult.Success) return OnOrOffPropMatchResult;
        		result = result.Combine(OnOrOffPropMatchResult);
        		
        		// Parameters holds a nested node, so unlike the three atoms above it goes through
        		// MatchCompound.
        		var ParametersPropMatchResult=	TdsFoldLineMatcherArg.Parameters.HasValue && ParametersPropMatcher.Specified? ParametersPropMatcher.Matcher.MatchCompound(TdsFoldLineMatcherArg.Parameters.Value) : (	!TdsFoldLineMatcherArg.Parameters.HasValue && !ParametersPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!ParametersPropMatchResult.Success) return ParametersPropMatchResult;
        		result = result.Combine(ParametersPropMatchResult);
        		
        	}
        }
        else {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      /// <summary>
      /// Chains the four optional properties as nested loops, each starting from the result yielded
      /// by the level above; a mismatch in presence at any level yields nothing for that branch.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
        IMatchResult tempBest=currBs; {
        	if(compound is TdsFoldLine TdsFoldLinePropertyMatcherArg) {
        		foreach (IMatchResult output_01 in (TdsFoldLinePropertyMatcherArg.Point.HasValue && PointPropMatcher.Specified? PointPropMatcher.Matcher.MultiMatchAtom(TdsFoldLinePropertyMatcherArg.Point.Value,tempBest,ctxt) : ((!TdsFoldLinePropertyMatcherArg.Point.HasValue && !PointPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest):System.Linq.Enumerable.Empty<IMatchResult>()))){
        			var tempBest_01=output_01;
        			foreach (IMatchResult output_02 in (TdsFoldLinePropertyMatcherArg.Set.HasValue && SetPropMatcher.Specified? SetPropMatcher.Matcher.MultiMatchAtom(TdsFoldLinePropertyMatcherArg.Set.Value,tempBest_01,ctxt) : ((!TdsFoldLinePropertyMatcherArg.Set.HasValue && !SetPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest_01):System.Linq.Enumerable.Empty<IMatchResult>()))){
        				var tempBest_02=output_02;
        				foreach (IMatchResult output_03 in (TdsFoldLinePropertyMatcherArg.OnOrOff.HasValue && OnOrOffPropMatcher.Specified? OnOrOffPropMatcher.Matcher.MultiMatchAtom(TdsFoldLinePropertyMatcherArg.OnOrOff.Value,tempBest_02,ctxt) : ((!TdsFoldLinePropertyMatcherArg.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest_02):System.Linq.Enumerable.Empty<IMatchResult>()))){
        					var tempBest_03=output_03;
        					// The innermost level recurses into the nested Parameters node with
        					// MultiMatchCompound.
        					foreach (IMatchResult output_04 in (TdsFoldLinePropertyMatcherArg.Parameters.HasValue && ParametersPropMatcher.Specified? ParametersPropMatcher.Matcher.MultiMatchCompound(TdsFoldLinePropertyMatcherArg.Parameters.Value,tempBest_03,ctxt) : ((!TdsFoldLinePropertyMatcherArg.Parameters.HasValue && !ParametersPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest_03):System.Linq.Enumerable.Empty<IMatchResult>()))){
        						var tempBest_04=output_04;
        						yield return tempBest_04; 
        					}
        				}
        			}
        		}
        	}
        }
      }
      
      /// <summary>
      /// Gives (TdsFoldLine _: ((@`_.Point` :..)&amp;(@`_.Set` :..)&amp;(@`_.OnOrOff`
      /// :..)&amp;(@`_.Parameters` :..))).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("TdsFoldLine _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Point` :");
        PointPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Set` :");
        SetPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OnOrOff` :");
        OnOrOffPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Parameters` :");
        ParametersPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
    
    #region TdsFoldLineParameters
    /// <summary>
    /// Matches a TdsFoldLineParameters node through its one choice property, whose kind decides
    /// both whether matching can succeed and whether the value is treated as an atom or a compound.
    /// </summary>
    public class TdsFoldLineParametersMatcher : BaseTypeMatcher{
      
      #region constructor
      public TdsFoldLineParametersMatcher(ChoiceMatcher ParametersPropMatcher)      {
        this.ParametersPropMatcher = ParametersPropMatcher;
      }
      #endregion

      #region properties
      /// <summary>
      /// Its Kind must equal the node's Parameters.Kind; Matcher is applied to the matching value.
      /// </summary>
      private ChoiceMatcher ParametersPropMatcher;
      #endregion

      #region IMatcher Members
      public override IMatchResult Match(ICompound compound){
        IMatchResult result;
        if(compound is TdsFoldLineParameters TdsFoldLineParametersMatcherArg) {
        	result = new MatchResult(true);
        	{
        		// Kinds must be equal first. Kind 1 is then matched as an atom from Value1 and
        		// kind 2 as a compound from Value2; any other kind fails even when both sides
        		// agree. Example: node kind 2 with matcher kind 1 gives Fail without calling the
        		// sub-matcher.
        		var ParametersPropMatchResult=	TdsFoldLineParametersMatcherArg.Parameters.Kind==ParametersPropMatcher.Kind ? (TdsFoldLineParametersMatcherArg.Parameters.Kind==1?ParametersPropMatcher.Matcher.MatchAtom(TdsFoldLineParametersMatcherArg.Parameters.Value1) : ((	TdsFoldLineParametersMatcherArg.Parameters.Kind==2?ParametersPropMatcher.Matcher.MatchCompound(TdsFoldLineParametersMatcherArg.Parameters.Value2):MatchResult.Fail))) : MatchResult.Fail;
        		if(!ParametersPropMatchResult.Success) return ParametersPropMatchResult;
        		result = result.Combine(ParametersPropMatchResult);
        		
        	}
        }
        else {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
        IMatchResult tempBest=currBs; {
        	if(compound is TdsFoldLineParameters TdsFoldLineParametersPropertyMatcherArg) {
        		// A kind mismatch, or another node type, leaves the sequence empty.
        		if(TdsFoldLineParametersPropertyMatcherArg.Parameters.Kind==ParametersPropMatcher.Kind ){
        		 System.Collections.Generic.IEnumerable<IMatchResult> ParametersPropMatchResult = (TdsFoldLineParametersPropertyMatcherArg.Parameters.Kind==1?ParametersPropMatcher.Matcher.MultiMatchAtom(TdsFoldLineParametersPropertyMatcherArg.Parameters.Value1,tempBest,ctxt) : ((	TdsFoldLineParametersPropertyMatcherArg.Parameters.Kind==2?ParametersPropMatcher.Matcher.MultiMatchCompound(TdsFoldLineParametersPropertyMatcherArg.Parameters.Value2,tempBest,ctxt):System.Linq.Enumerable.Empty<IMatchResult>())));
        		foreach(var itParametersPropMatchResult in ParametersPropMatchResult) {
        			// The sequence was built from the original currBs before the loop, so
        			// overwriting tempBest here does not change later alternatives; each one is
        			// yielded as is.
        			tempBest = itParametersPropMatchResult;
        			yield return tempBest;
        		}
        		}
        	}
        }
      }
      
      /// <summary>
      /// Gives (TdsFoldLineParameters _: ((@`_.Parameters` :X))), where X is the choice matcher's
      /// own text.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("TdsFoldLineParameters _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Parameters` :");
        ParametersPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
    
    #region TdsFooting
    /// <summary>
    /// Matches a TdsFooting node with optional Point and Set atoms and a required Value atom.
    /// </summary>
    public class TdsFootingMatcher : BaseTypeMatcher{
      
      #region constructor
      /// <summary>
      /// Point and Set are optional through OptionMatcher, while ValuePropMatcher is always
      /// applied.
      /// </summary>
      public TdsFootingMatcher(OptionMatcher PointPropMatcher,OptionMatcher SetPropMatcher,IMatcher ValuePropMatcher)      {
        this.PointPropMatcher = PointPropMatcher;
        this.SetPropMatcher = SetPropMatcher;
        this.ValuePropMatcher = ValuePropMatcher;
      }
      #endregion

      #region properties
      private OptionMatcher PointPropMatcher;
      private OptionMatcher SetPropMatcher;
      private IMatcher ValuePropMatcher;
      #endregion

      #region IMatcher Members
      /// <summary>
      /// Checks Point, Set, then Value, returning the first failing sub-result and otherwise all
      /// successes combined; other node types give Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound){
        IMatchResult result;
        if(compound is TdsFooting TdsFootingMatcherArg) {
        	result = new MatchResult(true);
        	{
        		var PointPropMatchResult=	TdsFootingMatcherArg.Point.HasValue && PointPropMatcher.Specified? PointPropMatcher.Matcher.MatchAtom(TdsFootingMatcherArg.Point.Value) : (	!TdsFootingMatcherArg.Point.HasValue && !PointPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!PointPropMatchResult.Success) return PointPropMatchResult;
        		result = result.Combine(PointPropMatchResult);
        		
        		var SetPropMatchResult=	TdsFootingMatcherArg.Set.HasValue && SetPropMatcher.Specified? SetPropMatcher.Matcher.MatchAtom(TdsFootingMatcherArg.Set.Value) : (	!TdsFootingMatcherArg.Set.HasValue && !SetPropMatcher.Specified? new MatchResult(true):MatchResult.Fail);
        		if(!SetPropMatchResult.Success) return SetPropMatchResult;
        		result = result.Combine(SetPropMatchResult);
        		
        		// Value has no presence check and is matched directly as an atom.
        		var ValuePropMatchResult=	ValuePropMatcher.MatchAtom(TdsFootingMatcherArg.Value);
        		if(!ValuePropMatchResult.Success) return ValuePropMatchResult;
        		result = result.Combine(ValuePropMatchResult);
        		
        	}
        }
        else {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      /// <summary>
      /// Point and Set either pass the current result through or prune the branch, as described for
      /// TdsFoldLine; the Value alternatives then multiply with theirs.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt) {
        IMatchResult tempBest=currBs; {
        	if(compound is TdsFooting TdsFootingPropertyMatcherArg) {
        		foreach (IMatchResult output_01 in (TdsFootingPropertyMatcherArg.Point.HasValue && PointPropMatcher.Specified? PointPropMatcher.Matcher.MultiMatchAtom(TdsFootingPropertyMatcherArg.Point.Value,tempBest,ctxt) : ((!TdsFootingPropertyMatcherArg.Point.HasValue && !PointPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest):System.Linq.Enumerable.Empty<IMatchResult>()))){
        			var tempBest_01=output_01;
        			foreach (IMatchResult output_02 in (TdsFootingPropertyMatcherArg.Set.HasValue && SetPropMatcher.Specified? SetPropMatcher.Matcher.MultiMatchAtom(TdsFootingPropertyMatcherArg.Set.Value,tempBest_01,ctxt) : ((!TdsFootingPropertyMatcherArg.Set.HasValue && !SetPropMatcher.Specified)?MatchResult.SingleElementSequence(tempBest_01):System.Linq.Enumerable.Empty<IMatchResult>()))){
        				var tempBest_02=output_02;
        				// Every alternative Value result produced from each Set result is yielded.
        				foreach (IMatchResult output_03 in ValuePropMatcher.MultiMatchAtom(TdsFootingPropertyMatcherArg.Value,tempBest_02,ctxt)){
        					var tempBest_03=output_03;
        					yield return tempBest_03; 
        				}
        			}
        		}
        	}
        }
      }
      
      /// <summary>
      /// Gives (TdsFooting _: ((@`_.Point` :..)&amp;(@`_.Set` :..)&amp;(@`_.Value` :..))).
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("TdsFooting _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Point` :");
        PointPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Set` :");
        SetPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Value` :");
        ValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
      #endregion
    }
    #endregion
    
    #region TdsFormat
    public partial class TdsFormatMatcher : BaseTypeMatcher{
      
      #region constructor
      /// <summary>
      /// All three properties are optional, so each OptionMatcher decides whether its node value
      /// must be present and, if so, what it must match.
      /// </summary>
      public TdsFormatMatcher(OptionMatcher PointPropMatcher,OptionMatcher SetPropMatcher,OptionMatcher OnOrOffPropMatcher)      {
        this.PointPropMatcher = PointPropMatcher;
        this.SetPropMatcher = SetPropMatcher;
        this.OnOrOffPropMatcher = OnOrOffPropMatcher;
      }
      #endregion

      #region properties
      /// <summary>
      /// Held for the matching routines in the rest of the partial class, in the order Point, Set,
      /// OnOrOff.
      /// </summary>
      private OptionMatcher PointPropMatcher;
      private OptionMatcher SetPropMatcher;
      private OptionMatcher OnOrOffPropMatcher;
      #endregion

    }
    #endregion
  }
}
