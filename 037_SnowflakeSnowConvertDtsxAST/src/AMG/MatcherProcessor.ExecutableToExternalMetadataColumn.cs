/*
 * Matches nodes of a DTSX package syntax tree against structural patterns and writes those
 * patterns back out as text. Each matcher checks a node's runtime type, then tests its properties
 * in a fixed order against sub-matchers that hold one property each. Match returns a single
 * combined pass/fail result and stops at the first property that fails. MultiMatchCompound lazily
 * lists every way the properties can match, nesting one loop per property and passing the running
 * binding state from each property to the next. GenerateMatchinePattern writes the same property
 * order as a parenthesised pattern text.
 */
namespace Snowflake.SnowConvert.Dtsx.AST.AMG;

using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

  public partial class DtsxExecutableMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Produces text of the form "(DtsxExecutable _: ((@`_.RefId` :P1)&amp;(@`_.ExecutableType`
    /// :P2)&amp;...&amp;(@`_.DesignTimeProperties` :Pn)))", where each P is whatever that
    /// property's sub-matcher appends; the order of the Append calls fixes the order of properties
    /// in the text.
    /// </summary>
    public override void GenerateMatchinePattern ( System.Text.StringBuilder builder )
    {
      // The opening "(" here and the ": (" two lines down are each closed by one of the two final
      // Append(")") calls, so the outer brackets stay balanced.
      builder.Append("(");
      builder.Append("DtsxExecutable _");
      builder.Append(": (");
      builder.Append("(");
      // Each property gets its own bracketed segment: a backquoted member path on the placeholder
      // "_", a colon, then the sub-matcher's pattern written straight into the same builder.
      builder.Append("@`_.RefId` :");
      RefIdPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      // "&" is written only between segments, so the last segment (DesignTimeProperties) is
      // followed by the closing brackets instead.
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ExecutableType` :");
      ExecutableTypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DisableEventHandlers` :");
      DisableEventHandlersPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ForceExecValue` :");
      ForceExecValuePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ExecValue` :");
      ExecValuePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ForceExecutionResult` :");
      ForceExecutionResultPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Disabled` :");
      DisabledPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.FailPackageOnFailure` :");
      FailPackageOnFailurePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.FailParentOnFailure` :");
      FailParentOnFailurePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.MaxErrorCount` :");
      MaxErrorCountPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ISOLevel` :");
      ISOLevelPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.LocaleID` :");
      LocaleIDPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.TransactionOption` :");
      TransactionOptionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DelayValidation` :");
      DelayValidationPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ExecValueType` :");
      ExecValueTypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Description` :");
      DescriptionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DTSID` :");
      DTSIDPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.CreationName` :");
      CreationNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ObjectName` :");
      ObjectNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.VersionComments` :");
      VersionCommentsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.CreatorName` :");
      CreatorNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.CreatorComputerName` :");
      CreatorComputerNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.CreationDate` :");
      CreationDatePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PackageType` :");
      PackageTypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ProtectionLevel` :");
      ProtectionLevelPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.MaxConcurrentExecutables` :");
      MaxConcurrentExecutablesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PackagePriorityClass` :");
      PackagePriorityClassPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.VersionMajor` :");
      VersionMajorPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.VersionMinor` :");
      VersionMinorPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.VersionBuild` :");
      VersionBuildPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.VersionGUID` :");
      VersionGUIDPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.EnableConfig` :");
      EnableConfigPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.CheckpointFileName` :");
      CheckpointFileNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.SaveCheckpoints` :");
      SaveCheckpointsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.CheckpointUsage` :");
      CheckpointUsagePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.SuppressConfigurationWarnings` :");
      SuppressConfigurationWarningsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.LastModifiedProductVersion` :");
      LastModifiedProductVersionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Properties` :");
      PropertiesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ConnectionManagers` :");
      ConnectionManagersPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Variables` :");
      VariablesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.LoggingOptions` :");
      LoggingOptionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PropertyExpressions` :");
      PropertyExpressionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Executables` :");
      ExecutablesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PrecedenceConstraints` :");
      PrecedenceConstraintsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.EventHandlers` :");
      EventHandlersPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PackageParameters` :");
      PackageParametersPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PackageVariables` :");
      PackageVariablesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DesignTimeProperties` :");
      DesignTimePropertiesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      // These two calls close the ": (" group and the outermost "(" opened before the type name;
      // dropping either leaves the pattern text unbalanced.
      builder.Append(")");
      builder.Append(")");
    }
  }

  /// <summary>
  /// Matches DtsxExecutableConnectionManager nodes using eight property sub-matchers: four optional
  /// ones wrapped in OptionMatcher, three plain IMatcher ones applied to the value directly, and
  /// one sequence matcher for the property expressions.
  /// </summary>
  public class DtsxExecutableConnectionManagerMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// OptionMatcher fields pair a Specified flag with an inner Matcher; the flag has to agree with
    /// whether the node actually carries a value for that property.
    /// </summary>
    OptionMatcher DescriptionPropMatcher;
    IMatcher DTSIDPropMatcher;
    IMatcher CreationNamePropMatcher;
    OptionMatcher ObjectNamePropMatcher;
    OptionMatcher DelayValidationPropMatcher;
    OptionMatcher RefIdPropMatcher;
    /// <summary>
    /// Matched against the node's PropertyExpressions sequence, always starting at index 0.
    /// </summary>
    ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher;
    IMatcher ObjectDataPropMatcher;
    /// <summary>
    /// Stores the given sub-matchers as they are, without checks; they are only used later, when
    /// Match, MultiMatchCompound or GenerateMatchinePattern reads them.
    /// </summary>
    public DtsxExecutableConnectionManagerMatcher ( OptionMatcher DescriptionPropMatcher, IMatcher DTSIDPropMatcher, IMatcher CreationNamePropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher DelayValidationPropMatcher, OptionMatcher RefIdPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher, IMatcher ObjectDataPropMatcher )
    {
      this.DescriptionPropMatcher = DescriptionPropMatcher;
      this.DTSIDPropMatcher = DTSIDPropMatcher;
      this.CreationNamePropMatcher = CreationNamePropMatcher;
      this.ObjectNamePropMatcher = ObjectNamePropMatcher;
      this.DelayValidationPropMatcher = DelayValidationPropMatcher;
      this.RefIdPropMatcher = RefIdPropMatcher;
      this.PropertyExpressionsPropMatcher = PropertyExpressionsPropMatcher;
      this.ObjectDataPropMatcher = ObjectDataPropMatcher;
    }
    /// <summary>
    /// Walks the properties in declaration order and returns as soon as one fails. A full success
    /// returns every property result folded together with Combine.
    /// </summary>
    public override IMatchResult Match ( ICompound compound )
    {
      IMatchResult result;
      // Any node that is not a DtsxExecutableConnectionManager skips the property checks and
      // fails.
      if(compound is DtsxExecutableConnectionManager typed)
      {
        // Starts from a successful result that has no bindings, so the first Combine only adds
        // what the first property produced.
        result = new MatchResult(true);
        IMatchResult propResult;
        // Optional-property rule: if the value is present and the matcher is Specified, the inner
        // matcher decides; if both are absent, the property succeeds; any other mix fails. For
        // example, a node with a Description checked against an unspecified matcher fails here.
        if(typed.Description.HasValue && DescriptionPropMatcher.Specified)
          propResult = DescriptionPropMatcher.Matcher.MatchCompound(typed.Description.Value);
        else if(!typed.Description.HasValue && !DescriptionPropMatcher.Specified)
          propResult = new MatchResult(true);
        else
          propResult = MatchResult.Fail;
        // Returns the failing property's own result, not the combined one, so anything gathered
        // from earlier properties is dropped.
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
        // DTSID is not optional, so its matcher is applied to the value directly, with no presence
        // check.
        propResult = DTSIDPropMatcher.MatchCompound(typed.DTSID);
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
        propResult = CreationNamePropMatcher.MatchCompound(typed.CreationName);
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
        // Same presence rule as Description: ObjectName present with an unspecified matcher, or
        // absent with a specified one, fails.
        if(typed.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
          propResult = ObjectNamePropMatcher.Matcher.MatchCompound(typed.ObjectName.Value);
        else if(!typed.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
          propResult = new MatchResult(true);
        else
          propResult = MatchResult.Fail;
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
        if(typed.DelayValidation.HasValue && DelayValidationPropMatcher.Specified)
          propResult = DelayValidationPropMatcher.Matcher.MatchCompound(typed.DelayValidation.Value);
        else if(!typed.DelayValidation.HasValue && !DelayValidationPropMatcher.Specified)
          propResult = new MatchResult(true);
        else
          propResult = MatchResult.Fail;
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
        if(typed.RefId.HasValue && RefIdPropMatcher.Specified)
          propResult = RefIdPropMatcher.Matcher.MatchCompound(typed.RefId.Value);
        else if(!typed.RefId.HasValue && !RefIdPropMatcher.Specified)
          propResult = new MatchResult(true);
        else
          propResult = MatchResult.Fail;
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
        // The sequence matcher gets the whole list plus a start index of 0, so it is responsible
        // for the whole list, empty lists included.
        propResult = PropertyExpressionsPropMatcher.Match(0, typed.PropertyExpressions);
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
        // ObjectData is the last property. Its result is combined last, so the final result holds
        // every property's contribution in order.
        propResult = ObjectDataPropMatcher.MatchCompound(typed.ObjectData);
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
      }
      else
        result = MatchResult.Fail;
      return result;
    }
    /// <summary>
    /// Lazy backtracking version of Match. Each property's alternatives are nested inside the
    /// previous property's loop, so the output is one result per consistent combination. For
    /// example, if the DTSID matcher yields 2 results and every other matcher yields 1, two results
    /// come out, each carrying the bindings of its own DTSID branch.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt )
    {
      // Running binding state: each loop overwrites it with the current branch's result before
      // handing it to the next property's matcher, so later properties see earlier bindings.
      IMatchResult currBs1 = currBs;
      // A node of another type yields an empty sequence here, which is the enumerating counterpart
      // of the Fail that Match returns.
      if(compound is DtsxExecutableConnectionManager typed)
      {
        IEnumerable<IMatchResult> propResults;
        // Same presence rule as Match. When it fails, yield break ends the whole sequence, and
        // because the check depends only on the node and the matcher, not on the binding state,
        // nothing has been yielded yet when it is first reached.
        if(typed.Description.HasValue && DescriptionPropMatcher.Specified)
          propResults = DescriptionPropMatcher.Matcher.MultiMatchCompound(typed.Description.Value, currBs1, ctxt);
        else if(!typed.Description.HasValue && !DescriptionPropMatcher.Specified)
          propResults = MatchResult.SingleElementSequence(currBs1);
        else
          yield break;
        // The foreach reads propResults once when it starts, so reassigning propResults in the
        // inner levels does not change the sequence this loop is walking.
        foreach (var res1 in propResults)
        {
          currBs1 = res1;
          foreach(var res2 in DTSIDPropMatcher.MultiMatchCompound(typed.DTSID, currBs1, ctxt))
          {
            currBs1 = res2;
            foreach(var res3 in CreationNamePropMatcher.MultiMatchCompound(typed.CreationName, currBs1, ctxt))
            {
              currBs1 = res3;
              // Reuses propResults for ObjectName. The reached branch goes only to the next loop
              // level; the enclosing loops keep their own enumerators.
              if(typed.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
                propResults = ObjectNamePropMatcher.Matcher.MultiMatchCompound(typed.ObjectName.Value, currBs1, ctxt);
              else if(!typed.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
                propResults = MatchResult.SingleElementSequence(currBs1);
              else
                yield break;
              foreach (var res5 in propResults)
              {
                currBs1 = res5;
                if(typed.DelayValidation.HasValue && DelayValidationPropMatcher.Specified)
                  propResults = DelayValidationPropMatcher.Matcher.MultiMatchCompound(typed.DelayValidation.Value, currBs1, ctxt);
                else if(!typed.DelayValidation.HasValue && !DelayValidationPropMatcher.Specified)
                  propResults = MatchResult.SingleElementSequence(currBs1);
                else
                  yield break;
                foreach (var res6 in propResults)
                {
                  currBs1 = res6;
                  if(typed.RefId.HasValue && RefIdPropMatcher.Specified)
                    propResults = RefIdPropMatcher.Matcher.MultiMatchCompound(typed.RefId.Value, currBs1, ctxt);
                  else if(!typed.RefId.HasValue && !RefIdPropMatcher.Specified)
                    propResults = MatchResult.SingleElementSequence(currBs1);
                  else
                    yield break;
                  foreach (var res8 in propResults)
                  {
                    currBs1 = res8;
                    // Starts the property-expression sequence match at index 0 and carries the
                    // current binding state in, so each way the list can match opens a separate
                    // branch.
                    foreach(var res9 in PropertyExpressionsPropMatcher.MultiMatch(0, typed.PropertyExpressions, currBs1, ctxt))
                    {
                      currBs1 = res9;
                      foreach(var res10 in ObjectDataPropMatcher.MultiMatchCompound(typed.ObjectData, currBs1, ctxt))
                      {
                        currBs1 = res10;
                        // A result is yielded only after all eight properties have matched along
                        // this branch; it holds the bindings added by each of them.
                        yield return currBs1;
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
    /// Writes "(DtsxExecutableConnectionManager _: (...))" with the eight property segments joined
    /// by "&amp;" in the same order that Match checks them.
    /// </summary>
    public override void GenerateMatchinePattern ( System.Text.StringBuilder builder )
    {
      builder.Append("(");
      builder.Append("DtsxExecutableConnectionManager _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Description` :");
      DescriptionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DTSID` :");
      DTSIDPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.CreationName` :");
      CreationNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ObjectName` :");
      ObjectNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DelayValidation` :");
      DelayValidationPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.RefId` :");
      RefIdPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PropertyExpressions` :");
      PropertyExpressionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ObjectData` :");
      ObjectDataPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }

  /// <summary>
  /// Matches DtsxConnectionManagerObjectData nodes, whose only property, ConnectionManager, is
  /// optional.
  /// </summary>
  public class DtsxConnectionManagerObjectDataMatcher : BaseTypeMatcher
  {
    OptionMatcher ConnectionManagerPropMatcher;
    public DtsxConnectionManagerObjectDataMatcher ( OptionMatcher ConnectionManagerPropMatcher )
    {
      this.ConnectionManagerPropMatcher = ConnectionManagerPropMatcher;
    }
    /// <summary>
    /// With one property, the result is that property's outcome combined onto an empty success, or
    /// Fail when the node type differs.
    /// </summary>
    public override IMatchResult Match ( ICompound compound )
    {
      IMatchResult result;
      if(compound is DtsxConnectionManagerObjectData typed)
      {
        result = new MatchResult(true);
        IMatchResult propResult;
        // Same presence rule as in the other matchers: both present and specified means the inner
        // matcher decides; both absent succeeds; a mismatch fails.
        if(typed.ConnectionManager.HasValue && ConnectionManagerPropMatcher.Specified)
          propResult = ConnectionManagerPropMatcher.Matcher.MatchCompound(typed.ConnectionManager.Value);
        else if(!typed.ConnectionManager.HasValue && !ConnectionManagerPropMatcher.Specified)
          propResult = new MatchResult(true);
        else
          propResult = MatchResult.Fail;
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
      }
      else
        result = MatchResult.Fail;
      return result;
    }
    /// <summary>
    /// Yields every result of the ConnectionManager matcher, each carried on the caller's binding
    /// state. It yields nothing for another node type or a presence mismatch.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt )
    {
      IMatchResult currBs1 = currBs;
      if(compound is DtsxConnectionManagerObjectData typed)
      {
        IEnumerable<IMatchResult> propResults;
        if(typed.ConnectionManager.HasValue && ConnectionManagerPropMatcher.Specified)
          propResults = ConnectionManagerPropMatcher.Matcher.MultiMatchCompound(typed.ConnectionManager.Value, currBs1, ctxt);
        else if(!typed.ConnectionManager.HasValue && !ConnectionManagerPropMatcher.Specified)
          propResults = MatchResult.SingleElementSequence(currBs1);
        else
          yield break;
        // Each inner result is passed through unchanged; no further properties follow.
        foreach (var res1 in propResults)
        {
          currBs1 = res1;
          yield return currBs1;
        }
      }
    }
    /// <summary>
    /// Produces "(DtsxConnectionManagerObjectData _: ((@`_.ConnectionManager` :X)))", where X is
    /// the ConnectionManager matcher's own pattern.
    /// </summary>
    public override void GenerateMatchinePattern ( System.Text.StringBuilder builder )
    {
      builder.Append("(");
      builder.Append("DtsxConnectionManagerObjectData _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.ConnectionManager` :");
      ConnectionManagerPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }

  /// <summary>
  /// Matches DtsxExecutables nodes by their single Executables list, using a sequence matcher over
  /// DtsxControlFlowExecutable items.
  /// </summary>
  public class DtsxExecutablesMatcher : BaseTypeMatcher
  {
    ISeqMatcher<DtsxControlFlowExecutable> ExecutablesPropMatcher;
    public DtsxExecutablesMatcher ( ISeqMatcher<DtsxControlFlowExecutable> ExecutablesPropMatcher )
    {
      this.ExecutablesPropMatcher = ExecutablesPropMatcher;
    }
    public override IMatchResult Match ( ICompound compound )
    {
      IMatchResult result;
      if(compound is DtsxExecutables typed)
      {
        result = new MatchResult(true);
        IMatchResult propResult;
        // The sequence matcher gets the whole list from index 0, so the node matches only if the
        // sequence matcher accepts the list from its first element.
        propResult = ExecutablesPropMatcher.Match(0, typed.Executables);
        if(!propResult.Success)
          return propResult;
        result = result.Combine(propResult);
      }
      else
        result = MatchResult.Fail;
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound ( ICompound compound, IMatchResult currBs, IMatchContext ctxt )
    {
      IMatchResult currBs1 = currBs;
      if(compound is DtsxExecutables typed)
      {
        // Every way the sequence matcher can match the list becomes one output result, starting
        // from the caller's binding state.
        foreach(var res1 in ExecutablesPropMatcher.MultiMatch(0, typed.Executables, currBs1, ctxt))
        {
          currBs1 = res1;
          yield return currBs1;
        }
      }
    }
    /// <summary>
    /// Produces "(DtsxExecutables _: ((@`_.Executables` :S)))", where S is the sequence matcher's
    /// pattern.
    /// </summary>
    public override void GenerateMatchinePattern ( System.Text.StringBuilder builder )
    {
      builder.Append("(");
      builder.Append("DtsxExecutables _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Executables` :");
      ExecutablesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }

  public partial class DtsxExternalMetadataColumnMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// RefId and DataType use plain IMatcher and are matched directly, like a required property;
    /// the other scalar properties use OptionMatcher with its presence flag.
    /// </summary>
    IMatcher RefIdPropMatcher;
    OptionMatcher NamePropMatcher;
    OptionMatcher DescriptionPropMatcher;
    OptionMatcher MappedColumnIdPropMatcher;
    OptionMatcher PrecisionPropMatcher;
    OptionMatcher ScalePropMatcher;
    OptionMatcher LengthPropMatcher;
    IMatcher DataTypePropMatcher;
    OptionMatcher CodePagePropMatcher;
    /// <summary>
    /// Sequence matcher over the column's DtsxProperty list.
    /// </summary>
    ISeqMatcher<DtsxProperty> PropertiesPropMatcher;
    /// <summary>
    /// Stores the ten sub-matchers exactly as given, in the same order as the fields.
    /// </summary>
    public DtsxExternalMetadataColumnMatcher ( IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher MappedColumnIdPropMatcher, OptionMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher LengthPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher CodePagePropMatcher, ISeqMatcher<DtsxProperty> PropertiesPropMatcher )
    {
      this.RefIdPropMatcher = RefIdPropMatcher;
      this.NamePropMatcher = NamePropMatcher;
      this.DescriptionPropMatcher = DescriptionPropMatcher;
      this.MappedColumnIdPropMatcher = MappedColumnIdPropMatcher;
      this.PrecisionPropMatcher = PrecisionPropMatcher;
      this.ScalePropMatcher = ScalePropMatcher;
      this.LengthPropMatcher = LengthPropMatcher;
      this.DataTypePropMatcher = DataTypePropMatcher;
      this.CodePagePropMatcher = CodePagePropMatcher;
      this.PropertiesPropMatcher = PropertiesPropMatcher;
    }
  }

}
