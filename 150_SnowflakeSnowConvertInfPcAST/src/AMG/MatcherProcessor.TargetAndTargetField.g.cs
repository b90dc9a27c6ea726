using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.Etl.AST;
using Snowflake.Etl.Exceptions;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.Util;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Text;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
  // Base Class Matchers
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    /// <summary>
    /// Matches an InfPcTarget node against one sub-pattern per property. The Match method stops at
    /// the first property that fails. MultiMatchCompound enumerates every consistent set of
    /// bindings across all properties. Option-typed fields cover properties that may be absent on
    /// the node.
    /// </summary>
    public class InfPcTargetMatcher : BaseTypeMatcher
    {
      IMatcher NamePropMatcher;
      /// <summary>
      /// An option matcher reports whether a sub-pattern was given (Specified) and holds it in
      /// Matcher. Matcher is read only when Specified is true.
      /// </summary>
      OptionMatcher BusinessNamePropMatcher;
      OptionMatcher DescriptionPropMatcher;
      OptionMatcher ObjectVersionPropMatcher;
      OptionMatcher ConstraintPropMatcher;
      OptionMatcher TableOptionsPropMatcher;
      OptionMatcher TableTypePropMatcher;
      IMatcher DatabaseTypePropMatcher;
      OptionMatcher VersionNumberPropMatcher;
      OptionMatcher ComponentVersionPropMatcher;
      OptionMatcher CrcValuePropMatcher;
      /// <summary>
      /// Sequence matchers receive the whole list plus a start index, so they can match runs of
      /// elements rather than a single child.
      /// </summary>
      ISeqMatcher<InfPcNamedElement> KeywordsPropMatcher;
      OptionMatcher FlatFilePropMatcher;
      OptionMatcher XmlInfoPropMatcher;
      ISeqMatcher<InfPcGroup> GroupsPropMatcher;
      ISeqMatcher<InfPcTargetField> TargetFieldsPropMatcher;
      ISeqMatcher<InfPcTargetIndex> TargetIndexesPropMatcher;
      ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher;
      ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher;
      /// <summary>
      /// Takes one sub-matcher per property, in the same order as the InfPcTarget properties they
      /// check. The Match, MultiMatchCompound and GenerateMatchinePattern methods all rely on this
      /// order.
      /// </summary>
      public InfPcTargetMatcher(IMatcher NamePropMatcher, OptionMatcher BusinessNamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ObjectVersionPropMatcher, OptionMatcher ConstraintPropMatcher, OptionMatcher TableOptionsPropMatcher, OptionMatcher TableTypePropMatcher, IMatcher DatabaseTypePropMatcher, OptionMatcher VersionNumberPropMatcher, OptionMatcher ComponentVersionPropMatcher, OptionMatcher CrcValuePropMatcher, ISeqMatcher<InfPcNamedElement> KeywordsPropMatcher, OptionMatcher FlatFilePropMatcher, OptionMatcher XmlInfoPropMatcher, ISeqMatcher<InfPcGroup> GroupsPropMatcher, ISeqMatcher<InfPcTargetField> TargetFieldsPropMatcher, ISeqMatcher<InfPcTargetIndex> TargetIndexesPropMatcher, ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher, ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
        this.BusinessNamePropMatcher = BusinessNamePropMatcher;
        this.DescriptionPropMatcher = DescriptionPropMatcher;
        this.ObjectVersionPropMatcher = ObjectVersionPropMatcher;
        this.ConstraintPropMatcher = ConstraintPropMatcher;
        this.TableOptionsPropMatcher = TableOptionsPropMatcher;
        this.TableTypePropMatcher = TableTypePropMatcher;
        this.DatabaseTypePropMatcher = DatabaseTypePropMatcher;
        this.VersionNumberPropMatcher = VersionNumberPropMatcher;
        this.ComponentVersionPropMatcher = ComponentVersionPropMatcher;
        this.CrcValuePropMatcher = CrcValuePropMatcher;
        this.KeywordsPropMatcher = KeywordsPropMatcher;
        this.FlatFilePropMatcher = FlatFilePropMatcher;
        this.XmlInfoPropMatcher = XmlInfoPropMatcher;
        this.GroupsPropMatcher = GroupsPropMatcher;
        this.TargetFieldsPropMatcher = TargetFieldsPropMatcher;
        this.TargetIndexesPropMatcher = TargetIndexesPropMatcher;
        this.TableAttributesPropMatcher = TableAttributesPropMatcher;
        this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
      }
      /// <summary>
      /// Single-pass match: checks each property in declaration order, stops at the first failure
      /// and returns that failing result as-is. Earlier successes are not returned. On success, the
      /// results of all nineteen properties are merged with Combine.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        // Any compound that is not an InfPcTarget fails outright without consulting any
        // sub-matcher.
        if(compound is InfPcTarget InfPcTargetT)
        {
          var ret=new MatchResult(true);
          var currentMatch=NamePropMatcher.MatchCompound(InfPcTargetT.Name);
          if (!currentMatch.Success)
             return currentMatch;
          // Combine starts from an empty successful result, so a target whose properties all
          // succeed with no bindings still returns success.
          ret=ret.Combine(currentMatch);
          // Optional properties follow a presence rule. A present value must be matched by a
          // specified pattern. An absent value succeeds only when the pattern is also unspecified.
          // A present value against an unspecified pattern, or the reverse, fails.
          if (InfPcTargetT.BusinessName.HasValue && BusinessNamePropMatcher.Specified)
            currentMatch=BusinessNamePropMatcher.Matcher.MatchCompound(InfPcTargetT.BusinessName.Value);
          else if (!InfPcTargetT.BusinessName.HasValue && !BusinessNamePropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.Description.HasValue && DescriptionPropMatcher.Specified)
            currentMatch=DescriptionPropMatcher.Matcher.MatchCompound(InfPcTargetT.Description.Value);
          else if (!InfPcTargetT.Description.HasValue && !DescriptionPropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified)
            currentMatch=ObjectVersionPropMatcher.Matcher.MatchCompound(InfPcTargetT.ObjectVersion.Value);
          else if (!InfPcTargetT.ObjectVersion.HasValue && !ObjectVersionPropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.Constraint.HasValue && ConstraintPropMatcher.Specified)
            currentMatch=ConstraintPropMatcher.Matcher.MatchCompound(InfPcTargetT.Constraint.Value);
          else if (!InfPcTargetT.Constraint.HasValue && !ConstraintPropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.TableOptions.HasValue && TableOptionsPropMatcher.Specified)
            currentMatch=TableOptionsPropMatcher.Matcher.MatchCompound(InfPcTargetT.TableOptions.Value);
          else if (!InfPcTargetT.TableOptions.HasValue && !TableOptionsPropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.TableType.HasValue && TableTypePropMatcher.Specified)
            currentMatch=TableTypePropMatcher.Matcher.MatchCompound(InfPcTargetT.TableType.Value);
          else if (!InfPcTargetT.TableType.HasValue && !TableTypePropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          // DatabaseType, like Name, is matched directly with no presence check. The value is
          // always handed to its matcher even when it is null or empty.
          currentMatch=DatabaseTypePropMatcher.MatchCompound(InfPcTargetT.DatabaseType);
          if (!currentMatch.Success)
             return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
            currentMatch=VersionNumberPropMatcher.Matcher.MatchCompound(InfPcTargetT.VersionNumber.Value);
          else if (!InfPcTargetT.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.ComponentVersion.HasValue && ComponentVersionPropMatcher.Specified)
            currentMatch=ComponentVersionPropMatcher.Matcher.MatchCompound(InfPcTargetT.ComponentVersion.Value);
          else if (!InfPcTargetT.ComponentVersion.HasValue && !ComponentVersionPropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.CrcValue.HasValue && CrcValuePropMatcher.Specified)
            currentMatch=CrcValuePropMatcher.Matcher.MatchCompound(InfPcTargetT.CrcValue.Value);
          else if (!InfPcTargetT.CrcValue.HasValue && !CrcValuePropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          // Sequence properties are matched from index 0 of the list. How many elements must be
          // consumed is decided by the sequence matcher itself.
          currentMatch=KeywordsPropMatcher.Match(0,InfPcTargetT.Keywords);
          if (!currentMatch.Success)
             return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.FlatFile.HasValue && FlatFilePropMatcher.Specified)
            currentMatch=FlatFilePropMatcher.Matcher.MatchCompound(InfPcTargetT.FlatFile.Value);
          else if (!InfPcTargetT.FlatFile.HasValue && !FlatFilePropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          if (InfPcTargetT.XmlInfo.HasValue && XmlInfoPropMatcher.Specified)
            currentMatch=XmlInfoPropMatcher.Matcher.MatchCompound(InfPcTargetT.XmlInfo.Value);
          else if (!InfPcTargetT.XmlInfo.HasValue && !XmlInfoPropMatcher.Specified)
            currentMatch=new MatchResult(true);
          else
            currentMatch=MatchResult.Fail;
          if (!currentMatch.Success)
            return currentMatch;
          ret=ret.Combine(currentMatch);
          currentMatch=GroupsPropMatcher.Match(0,InfPcTargetT.Groups);
          if (!currentMatch.Success)
             return currentMatch;
          ret=ret.Combine(currentMatch);
          currentMatch=TargetFieldsPropMatcher.Match(0,InfPcTargetT.TargetFields);
          if (!currentMatch.Success)
             return currentMatch;
          ret=ret.Combine(currentMatch);
          currentMatch=TargetIndexesPropMatcher.Match(0,InfPcTargetT.TargetIndexes);
          if (!currentMatch.Success)
             return currentMatch;
          ret=ret.Combine(currentMatch);
          currentMatch=TableAttributesPropMatcher.Match(0,InfPcTargetT.TableAttributes);
          if (!currentMatch.Success)
             return currentMatch;
          ret=ret.Combine(currentMatch);
          currentMatch=MetadataExtensionsPropMatcher.Match(0,InfPcTargetT.MetadataExtensions);
          if (!currentMatch.Success)
             return currentMatch;
          ret=ret.Combine(currentMatch);
          return ret;
        }
        return MatchResult.Fail;
      }
      /// <summary>
      /// Backtracking form of Match: nests one loop per property in declaration order and yields
      /// one combined result for every way all properties can match together. Each level gets the
      /// result of the level above as its starting state, so bindings made by earlier properties
      /// constrain later ones.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
      {
        // Only one running result is carried. Every loop assigns it before going deeper, so after
        // an inner loop finishes, the next outer candidate overwrites it and no stale bindings
        // from an abandoned branch survive.
        var retBs=currBs;
        if(compound is InfPcTarget InfPcTargetT)
        {
          foreach(var nameVal in NamePropMatcher.MultiMatchCompound(InfPcTargetT.Name, retBs, ctxt))
          {
            retBs=nameVal;
            IEnumerable<IMatchResult> businessNameMatcher;
            if (InfPcTargetT.BusinessName.HasValue && BusinessNamePropMatcher.Specified)
              businessNameMatcher=BusinessNamePropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.BusinessName.Value, retBs,ctxt);
            else if (!InfPcTargetT.BusinessName.HasValue && !BusinessNamePropMatcher.Specified)
              businessNameMatcher=MatchResult.SingleElementSequence(retBs);
            else
              break;
            foreach(var businessNameVal in businessNameMatcher)
            {
              retBs=businessNameVal;
              IEnumerable<IMatchResult> descriptionMatcher;
              if (InfPcTargetT.Description.HasValue && DescriptionPropMatcher.Specified)
                descriptionMatcher=DescriptionPropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.Description.Value, retBs,ctxt);
              else if (!InfPcTargetT.Description.HasValue && !DescriptionPropMatcher.Specified)
                descriptionMatcher=MatchResult.SingleElementSequence(retBs);
              else
                yield break;
              foreach(var descriptionVal in descriptionMatcher)
              {
                retBs=descriptionVal;
                IEnumerable<IMatchResult> objectVersionMatcher;
                if (InfPcTargetT.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified)
                  objectVersionMatcher=ObjectVersionPropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.ObjectVersion.Value, retBs,ctxt);
                else if (!InfPcTargetT.ObjectVersion.HasValue && !ObjectVersionPropMatcher.Specified)
                  objectVersionMatcher=MatchResult.SingleElementSequence(retBs);
                else
                  yield break;
                foreach(var objectVersionVal in objectVersionMatcher)
                {
                  retBs=objectVersionVal;
                  IEnumerable<IMatchResult> constraintMatcher;
                  if (InfPcTargetT.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    constraintMatcher=ConstraintPropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.Constraint.Value, retBs,ctxt);
                  else if (!InfPcTargetT.Constraint.HasValue && !ConstraintPropMatcher.Specified)
                    constraintMatcher=MatchResult.SingleElementSequence(retBs);
                  else
                    yield break;
                  foreach(var constraintVal in constraintMatcher)
                  {
                    retBs=constraintVal;
                    IEnumerable<IMatchResult> tableOptionsMatcher;
                    if (InfPcTargetT.TableOptions.HasValue && TableOptionsPropMatcher.Specified)
                      tableOptionsMatcher=TableOptionsPropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.TableOptions.Value, retBs,ctxt);
                    else if (!InfPcTargetT.TableOptions.HasValue && !TableOptionsPropMatcher.Specified)
                      tableOptionsMatcher=MatchResult.SingleElementSequence(retBs);
                    else
                      yield break;
                    foreach(var tableOptionsVal in tableOptionsMatcher)
                    {
                      retBs=tableOptionsVal;
                      IEnumerable<IMatchResult> tableTypeMatcher;
                      if (InfPcTargetT.TableType.HasValue && TableTypePropMatcher.Specified)
                        tableTypeMatcher=TableTypePropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.TableType.Value, retBs,ctxt);
                      else if (!InfPcTargetT.TableType.HasValue && !TableTypePropMatcher.Specified)
                        tableTypeMatcher=MatchResult.SingleElementSequence(retBs);
                      else
                        yield break;
                      foreach(var tableTypeVal in tableTypeMatcher)
                      {
                        retBs=tableTypeVal;
                        foreach(var databaseTypeVal in DatabaseTypePropMatcher.MultiMatchCompound(InfPcTargetT.DatabaseType, retBs,ctxt))
                        {
                          retBs=databaseTypeVal;
                          IEnumerable<IMatchResult> versionNumberMatcher;
                          if (InfPcTargetT.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
                            versionNumberMatcher=VersionNumberPropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.VersionNumber.Value, retBs,ctxt);
                          else if (!InfPcTargetT.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified)
                            versionNumberMatcher=MatchResult.SingleElementSequence(retBs);
                          else
                            yield break;
                          foreach(var versionNumberVal in versionNumberMatcher)
                          {
                            retBs=versionNumberVal;
                            IEnumerable<IMatchResult> componentVersionMatcher;
                            if (InfPcTargetT.ComponentVersion.HasValue && ComponentVersionPropMatcher.Specified)
                              componentVersionMatcher=ComponentVersionPropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.ComponentVersion.Value, retBs,ctxt);
                            else if (!InfPcTargetT.ComponentVersion.HasValue && !ComponentVersionPropMatcher.Specified)
                              componentVersionMatcher=MatchResult.SingleElementSequence(retBs);
                            else
                              yield break;
                            foreach(var componentVersionVal in componentVersionMatcher)
                            {
                              retBs=componentVersionVal;
                              IEnumerable<IMatchResult> crcValueMatcher;
                              if (InfPcTargetT.CrcValue.HasValue && CrcValuePropMatcher.Specified)
                                crcValueMatcher=CrcValuePropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.CrcValue.Value, retBs,ctxt);
                              else if (!InfPcTargetT.CrcValue.HasValue && !CrcValuePropMatcher.Specified)
                                crcValueMatcher=MatchResult.SingleElementSequence(retBs);
                              else
                                yield break;
                              foreach(var crcValueVal in crcValueMatcher)
                              {
                                retBs=crcValueVal;
                                foreach(var keywordsVal in KeywordsPropMatcher.MultiMatch(0, InfPcTargetT.Keywords, retBs,ctxt))
                                {
                                  retBs=keywordsVal;
                                  IEnumerable<IMatchResult> flatFileMatcher;
                                  if (InfPcTargetT.FlatFile.HasValue && FlatFilePropMatcher.Specified)
                                    flatFileMatcher=FlatFilePropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.FlatFile.Value, retBs,ctxt);
                                  else if (!InfPcTargetT.FlatFile.HasValue && !FlatFilePropMatcher.Specified)
                                    flatFileMatcher=MatchResult.SingleElementSequence(retBs);
                                  else
                                    yield break;
                                  foreach(var flatFileVal in flatFileMatcher)
                                  {
                                    retBs=flatFileVal;
                                    IEnumerable<IMatchResult> xmlInfoMatcher;
                                    if (InfPcTargetT.XmlInfo.HasValue && XmlInfoPropMatcher.Specified)
                                      xmlInfoMatcher=XmlInfoPropMatcher.Matcher.MultiMatchCompound(InfPcTargetT.XmlInfo.Value, retBs,ctxt);
                                    else if (!InfPcTargetT.XmlInfo.HasValue && !XmlInfoPropMatcher.Specified)
                                      xmlInfoMatcher=MatchResult.SingleElementSequence(retBs);
                                    else
                                      yield break;
                                    foreach(var xmlInfoVal in xmlInfoMatcher)
                                    {
                                      retBs=xmlInfoVal;
                                      foreach(var groupsVal in GroupsPropMatcher.MultiMatch(0,InfPcTargetT.Groups,retBs,ctxt))
                                      {
                                        retBs=groupsVal;
                                        foreach(var targetFieldsVal in TargetFieldsPropMatcher.MultiMatch(0,InfPcTargetT.TargetFields,retBs,ctxt))
                                        {
                                          retBs=targetFieldsVal;
                                          foreach(var targetIndexesVal in TargetIndexesPropMatcher.MultiMatch(0,InfPcTargetT.TargetIndexes,retBs,ctxt))
                                          {
                                            retBs=targetIndexesVal;
                                            foreach(var tableAttributesVal in TableAttributesPropMatcher.MultiMatch(0,InfPcTargetT.TableAttributes,retBs,ctxt))
                                            {
                                              retBs=tableAttributesVal;
                                              foreach(var metadataExtensionsVal in MetadataExtensionsPropMatcher.MultiMatch(0,InfPcTargetT.MetadataExtensions,retBs,ctxt))
                                              {
                                                retBs=metadataExtensionsVal;
                                                // A result is yielded only when every property has
                                                // matched under the same chain of bindings. If any
                                                // inner sequence is empty, the candidate above it
                                                // yields nothing and the search moves to the next
                                                // outer candidate.
                                                yield return retBs;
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
      }
      /// <summary>
      /// Writes this matcher back out as pattern text: a typed wildcard binding "_" followed by one
      /// "(@`_.Prop` : subpattern)" clause per property, joined with "&amp;". The clause order
      /// matches the field order, so for two properties the text reads "(InfPcTarget _: ((@`_.Name`
      /// :N)&amp;(@`_.BusinessName` :B)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("InfPcTarget _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.BusinessName` :");
        // Option matchers render their own text, covering both the specified and unspecified
        // cases, so no presence check is needed here.
        BusinessNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Description` :");
        DescriptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ObjectVersion` :");
        ObjectVersionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Constraint` :");
        ConstraintPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TableOptions` :");
        TableOptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TableType` :");
        TableTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DatabaseType` :");
        DatabaseTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.VersionNumber` :");
        VersionNumberPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ComponentVersion` :");
        ComponentVersionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.CrcValue` :");
        CrcValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Keywords` :");
        KeywordsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.FlatFile` :");
        FlatFilePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.XmlInfo` :");
        XmlInfoPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Groups` :");
        GroupsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TargetFields` :");
        TargetFieldsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TargetIndexes` :");
        TargetIndexesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TableAttributes` :");
        TableAttributesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.MetadataExtensions` :");
        MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // Closes the property list opened with ": (" and then the outer parenthesis opened at the
        // start. Together with the per-clause pairs, this keeps the parentheses balanced.
        builder.Append(")");
        builder.Append(")");
      }
    }
    public partial class InfPcTargetFieldMatcher : BaseTypeMatcher
    {
      IMatcher NamePropMatcher;
      OptionMatcher BusinessNamePropMatcher;
      OptionMatcher DescriptionPropMatcher;
      IMatcher DataTypePropMatcher;
      OptionMatcher KeyTypePropMatcher;
      /// <summary>
      /// Precision is required here, while Scale is optional.
      /// </summary>
      IMatcher PrecisionPropMatcher;
      OptionMatcher ScalePropMatcher;
      OptionMatcher FieldNumberPropMatcher;
      OptionMatcher NullablePropMatcher;
      OptionMatcher PictureTextPropMatcher;
      OptionMatcher ReferencedTablePropMatcher;
      OptionMatcher ReferencedFieldPropMatcher;
      OptionMatcher GroupPropMatcher;
      OptionMatcher IsFilenameFieldPropMatcher;
      ISeqMatcher<InfPcNameValuePair> FieldAttributesPropMatcher;
    }
  }
}
