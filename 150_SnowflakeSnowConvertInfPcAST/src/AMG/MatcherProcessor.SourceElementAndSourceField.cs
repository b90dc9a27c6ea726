/*
 * Decides whether an AST node is an InfPcSourceElement whose properties each satisfy a sub-matcher
 * supplied when the matcher is built, and writes that pattern back out as text. Match makes one
 * pass over the properties in a fixed order and returns the first failing sub-result, or else all
 * sub-results folded together. MultiMatchCompound walks the same properties in the same order. It
 * hands the running match state from each property to the next and lazily yields every complete
 * combination of alternatives. Optional properties match only when the node's HasValue agrees with
 * the OptionMatcher's Specified flag. InfPcSourceFieldMatcher holds the matching set of property
 * matchers for InfPcSourceField.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common.ASG;
using Zenletia.Common.Builder.XmlIO;
using Zenletia.Common.ASG.MetaData;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.InfPc.AST.AMG {
public abstract partial class MatcherProcessor: BaseMatcherProcessor {
  public partial class InfPcSourceElementMatcher: BaseTypeMatcher {
    /// <summary>
    /// Stores one matcher per property. Name and DatabaseType take a plain IMatcher because they
    /// are always matched. The other scalar properties take an OptionMatcher, which also says
    /// whether a value is expected. The four collections take an ISeqMatcher typed to their element
    /// type. No argument is checked, so a null matcher only throws when a match call reaches its
    /// property.
    /// </summary>
    public InfPcSourceElementMatcher(IMatcher NamePropMatcher, OptionMatcher DbdNamePropMatcher, OptionMatcher BusinessNamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ObjectVersionPropMatcher, OptionMatcher OwnerNamePropMatcher, OptionMatcher IbmCompPropMatcher, IMatcher DatabaseTypePropMatcher, OptionMatcher DatabaseSubTypePropMatcher, OptionMatcher VersionNumberPropMatcher, OptionMatcher ComponentVersionPropMatcher, OptionMatcher CrcValuePropMatcher, OptionMatcher FlatFilePropMatcher, OptionMatcher XmlInfoPropMatcher, ISeqMatcher<InfPcGroup> GroupsPropMatcher, ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher, ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher, ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher) {
      this.NamePropMatcher = NamePropMatcher;
      this.DbdNamePropMatcher = DbdNamePropMatcher;
      this.BusinessNamePropMatcher = BusinessNamePropMatcher;
      this.DescriptionPropMatcher = DescriptionPropMatcher;
      this.ObjectVersionPropMatcher = ObjectVersionPropMatcher;
      this.OwnerNamePropMatcher = OwnerNamePropMatcher;
      this.IbmCompPropMatcher = IbmCompPropMatcher;
      this.DatabaseTypePropMatcher = DatabaseTypePropMatcher;
      this.DatabaseSubTypePropMatcher = DatabaseSubTypePropMatcher;
      this.VersionNumberPropMatcher = VersionNumberPropMatcher;
      this.ComponentVersionPropMatcher = ComponentVersionPropMatcher;
      this.CrcValuePropMatcher = CrcValuePropMatcher;
      this.FlatFilePropMatcher = FlatFilePropMatcher;
      this.XmlInfoPropMatcher = XmlInfoPropMatcher;
      this.GroupsPropMatcher = GroupsPropMatcher;
      this.TableAttributesPropMatcher = TableAttributesPropMatcher;
      this.SourceFieldsPropMatcher = SourceFieldsPropMatcher;
      this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
    }

    /// <summary>
    /// Anything that is not an InfPcSourceElement fails at once. For an element, the 18 properties
    /// are tested from Name through MetadataExtensions. The first failure is returned as the
    /// sub-matcher produced it rather than as a combined result, so later properties are never
    /// evaluated.
    /// </summary>
    public override IMatchResult Match(ICompound compound) {
      if(compound is InfPcSourceElement) {
        // The running result starts as a plain success so the first Combine has something to fold
        // into.
        IMatchResult ___resultado;
        var ___source = ((InfPcSourceElement)(compound));
        ___resultado = new MatchResult(true);
        IMatchResult ___r;
        // Name is required on the node, so its matcher is applied directly with no presence check.
        ___r = NamePropMatcher.MatchCompound(___source.Name);
        if (!___r.Success)
          return ___r;
        // Combine merges each successful sub-result into the running one, so the final result
        // carries what every property contributed.
        ___resultado = ___resultado.Combine(___r);
        // Optional-property rule, repeated below for each OptionMatcher. If the value is present
        // and the matcher is specified, the inner Matcher decides. If both are absent, the
        // property matches trivially. Any mismatch fails. For example, a node with no DbdName
        // against a pattern that specifies one gives Fail, and so does a node that has a DbdName
        // when the pattern leaves it unspecified.
        if((___source.DbdName.HasValue && DbdNamePropMatcher.Specified))
          ___r = DbdNamePropMatcher.Matcher.MatchCompound(___source.DbdName.Value);
        else if((!___source.DbdName.HasValue && !DbdNamePropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        // A failure here is returned directly, without merging the results gathered so far.
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.BusinessName.HasValue && BusinessNamePropMatcher.Specified))
          ___r = BusinessNamePropMatcher.Matcher.MatchCompound(___source.BusinessName.Value);
        else if((!___source.BusinessName.HasValue && !BusinessNamePropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.Description.HasValue && DescriptionPropMatcher.Specified))
          ___r = DescriptionPropMatcher.Matcher.MatchCompound(___source.Description.Value);
        else if((!___source.Description.HasValue && !DescriptionPropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified))
          ___r = ObjectVersionPropMatcher.Matcher.MatchCompound(___source.ObjectVersion.Value);
        else if((!___source.ObjectVersion.HasValue && !ObjectVersionPropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.OwnerName.HasValue && OwnerNamePropMatcher.Specified))
          ___r = OwnerNamePropMatcher.Matcher.MatchCompound(___source.OwnerName.Value);
        else if((!___source.OwnerName.HasValue && !OwnerNamePropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.IbmComp.HasValue && IbmCompPropMatcher.Specified))
          ___r = IbmCompPropMatcher.Matcher.MatchCompound(___source.IbmComp.Value);
        else if((!___source.IbmComp.HasValue && !IbmCompPropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        // DatabaseType is required like Name, so it skips the HasValue/Specified comparison.
        ___r = DatabaseTypePropMatcher.MatchCompound(___source.DatabaseType);
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        // DatabaseSubType follows the same four-case optional rule as DbdName.
        if((___source.DatabaseSubType.HasValue && DatabaseSubTypePropMatcher.Specified))
          ___r = DatabaseSubTypePropMatcher.Matcher.MatchCompound(___source.DatabaseSubType.Value);
        else if((!___source.DatabaseSubType.HasValue && !DatabaseSubTypePropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.VersionNumber.HasValue && VersionNumberPropMatcher.Specified))
          ___r = VersionNumberPropMatcher.Matcher.MatchCompound(___source.VersionNumber.Value);
        else if((!___source.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.ComponentVersion.HasValue && ComponentVersionPropMatcher.Specified))
          ___r = ComponentVersionPropMatcher.Matcher.MatchCompound(___source.ComponentVersion.Value);
        else if((!___source.ComponentVersion.HasValue && !ComponentVersionPropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.CrcValue.HasValue && CrcValuePropMatcher.Specified))
          ___r = CrcValuePropMatcher.Matcher.MatchCompound(___source.CrcValue.Value);
        else if((!___source.CrcValue.HasValue && !CrcValuePropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.FlatFile.HasValue && FlatFilePropMatcher.Specified))
          ___r = FlatFilePropMatcher.Matcher.MatchCompound(___source.FlatFile.Value);
        else if((!___source.FlatFile.HasValue && !FlatFilePropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        if((___source.XmlInfo.HasValue && XmlInfoPropMatcher.Specified))
          ___r = XmlInfoPropMatcher.Matcher.MatchCompound(___source.XmlInfo.Value);
        else if((!___source.XmlInfo.HasValue && !XmlInfoPropMatcher.Specified))
          ___r = new MatchResult(true);
        else
          ___r = MatchResult.Fail;
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        // Each collection is matched as a sequence starting at position 0. The ISeqMatcher
        // receives the whole collection and decides how its elements line up with the pattern.
        ___r = GroupsPropMatcher.Match(0,___source.Groups);
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        ___r = TableAttributesPropMatcher.Match(0,___source.TableAttributes);
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        // SourceFields is matched by a sequence matcher typed to InfPcSourceField, so the
        // per-field patterns are applied to each child field.
        ___r = SourceFieldsPropMatcher.Match(0,___source.SourceFields);
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        ___r = MetadataExtensionsPropMatcher.Match(0,___source.MetadataExtensions);
        if (!___r.Success)
          return ___r;
        ___resultado = ___resultado.Combine(___r);
        // Reached only when all 18 checks succeeded, so the result reflects every property.
        return ___resultado;
      } else {
        // Wrong node type gives the shared Fail result rather than a fresh MatchResult.
        return MatchResult.Fail;
      }
    }

    /// <summary>
    /// Enumerates every way the node can match, rather than stopping at the first. Each property's
    /// matcher receives the state produced by the previous property and may yield several
    /// alternatives. The next property is then tried once per alternative, so results multiply. For
    /// example, if Name yields 2 alternatives and Groups yields 3 for each while the rest yield 1,
    /// up to 6 results come out. A node of another type yields an empty sequence instead of Fail.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      // mt carries the match state forward; it begins as the caller's state and is overwritten at
      // every nesting level.
      var mt = currBs;
      if(compound is InfPcSourceElement) {
        var c = ((InfPcSourceElement)(compound));
        foreach(var r1 in NamePropMatcher.MultiMatchCompound(c.Name,mt,ctxt)) {
      // Reassigning mt at the top of each iteration resets it to the current alternative, so a
      // sibling branch never sees state left over from a deeper, abandoned branch.
      mt = r1;
      IEnumerable<IMatchResult> ___resultados0;
      // A presence/Specified mismatch ends the whole enumeration, not just this branch. Presence
      // and Specified do not depend on mt, so the same mismatch would recur on every other branch
      // and stopping early loses no results.
      if((c.DbdName.HasValue && DbdNamePropMatcher.Specified))
        ___resultados0 = DbdNamePropMatcher.Matcher.MultiMatchCompound(c.DbdName.Value,mt,ctxt);
      else if((!c.DbdName.HasValue && !DbdNamePropMatcher.Specified))
        ___resultados0 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r2 in ___resultados0) {
      mt = r2;
      IEnumerable<IMatchResult> ___resultados1;
      if((c.BusinessName.HasValue && BusinessNamePropMatcher.Specified))
        ___resultados1 = BusinessNamePropMatcher.Matcher.MultiMatchCompound(c.BusinessName.Value,mt,ctxt);
      else if((!c.BusinessName.HasValue && !BusinessNamePropMatcher.Specified))
        ___resultados1 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r3 in ___resultados1) {
      mt = r3;
      IEnumerable<IMatchResult> ___resultados2;
      if((c.Description.HasValue && DescriptionPropMatcher.Specified))
        ___resultados2 = DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value,mt,ctxt);
      else if((!c.Description.HasValue && !DescriptionPropMatcher.Specified))
        ___resultados2 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r4 in ___resultados2) {
      mt = r4;
      IEnumerable<IMatchResult> ___resultados3;
      if((c.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified))
        ___resultados3 = ObjectVersionPropMatcher.Matcher.MultiMatchCompound(c.ObjectVersion.Value,mt,ctxt);
      else if((!c.ObjectVersion.HasValue && !ObjectVersionPropMatcher.Specified))
        ___resultados3 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r5 in ___resultados3) {
      mt = r5;
      IEnumerable<IMatchResult> ___resultados4;
      if((c.OwnerName.HasValue && OwnerNamePropMatcher.Specified))
        ___resultados4 = OwnerNamePropMatcher.Matcher.MultiMatchCompound(c.OwnerName.Value,mt,ctxt);
      else if((!c.OwnerName.HasValue && !OwnerNamePropMatcher.Specified))
        ___resultados4 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r6 in ___resultados4) {
      mt = r6;
      IEnumerable<IMatchResult> ___resultados5;
      if((c.IbmComp.HasValue && IbmCompPropMatcher.Specified))
        ___resultados5 = IbmCompPropMatcher.Matcher.MultiMatchCompound(c.IbmComp.Value,mt,ctxt);
      else if((!c.IbmComp.HasValue && !IbmCompPropMatcher.Specified))
        ___resultados5 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r7 in ___resultados5) {
      mt = r7;
      // DatabaseType is required, so its alternatives are enumerated directly without the
      // optional-property branches.
      foreach(var r8 in DatabaseTypePropMatcher.MultiMatchCompound(c.DatabaseType,mt,ctxt)) {
        mt = r8;
        IEnumerable<IMatchResult> ___resultados6;
        // DatabaseSubType uses the same optional rule; a mismatch again ends all enumeration.
        if((c.DatabaseSubType.HasValue && DatabaseSubTypePropMatcher.Specified))
          ___resultados6 = DatabaseSubTypePropMatcher.Matcher.MultiMatchCompound(c.DatabaseSubType.Value,mt,ctxt);
        else if((!c.DatabaseSubType.HasValue && !DatabaseSubTypePropMatcher.Specified))
          ___resultados6 = MatchResult.SingleElementSequence(mt);
        else
          yield break;
        foreach(var r9 in ___resultados6) {
      mt = r9;
      IEnumerable<IMatchResult> ___resultados7;
      if((c.VersionNumber.HasValue && VersionNumberPropMatcher.Specified))
        ___resultados7 = VersionNumberPropMatcher.Matcher.MultiMatchCompound(c.VersionNumber.Value,mt,ctxt);
      else if((!c.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified))
        ___resultados7 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r10 in ___resultados7) {
      mt = r10;
      IEnumerable<IMatchResult> ___resultados8;
      if((c.ComponentVersion.HasValue && ComponentVersionPropMatcher.Specified))
        ___resultados8 = ComponentVersionPropMatcher.Matcher.MultiMatchCompound(c.ComponentVersion.Value,mt,ctxt);
      else if((!c.ComponentVersion.HasValue && !ComponentVersionPropMatcher.Specified))
        ___resultados8 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r11 in ___resultados8) {
      mt = r11;
      IEnumerable<IMatchResult> ___resultados9;
      if((c.CrcValue.HasValue && CrcValuePropMatcher.Specified))
        ___resultados9 = CrcValuePropMatcher.Matcher.MultiMatchCompound(c.CrcValue.Value,mt,ctxt);
      else if((!c.CrcValue.HasValue && !CrcValuePropMatcher.Specified))
        ___resultados9 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r12 in ___resultados9) {
      mt = r12;
      IEnumerable<IMatchResult> ___resultados10;
      if((c.FlatFile.HasValue && FlatFilePropMatcher.Specified))
        ___resultados10 = FlatFilePropMatcher.Matcher.MultiMatchCompound(c.FlatFile.Value,mt,ctxt);
      else if((!c.FlatFile.HasValue && !FlatFilePropMatcher.Specified))
        ___resultados10 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r13 in ___resultados10) {
      mt = r13;
      IEnumerable<IMatchResult> ___resultados11;
      if((c.XmlInfo.HasValue && XmlInfoPropMatcher.Specified))
        ___resultados11 = XmlInfoPropMatcher.Matcher.MultiMatchCompound(c.XmlInfo.Value,mt,ctxt);
      else if((!c.XmlInfo.HasValue && !XmlInfoPropMatcher.Specified))
        ___resultados11 = MatchResult.SingleElementSequence(mt);
      else
        yield break;
      foreach(var r14 in ___resultados11) {
      mt = r14;
      // The four collections are chained innermost, each starting at position 0. An alternative
      // from Groups is tried against every alternative of TableAttributes, then SourceFields, then
      // MetadataExtensions.
      foreach(var r15 in GroupsPropMatcher.MultiMatch(0,c.Groups,mt,ctxt)) {
        mt = r15;
        foreach(var r16 in TableAttributesPropMatcher.MultiMatch(0,c.TableAttributes,mt,ctxt)) {
          mt = r16;
          foreach(var r17 in SourceFieldsPropMatcher.MultiMatch(0,c.SourceFields,mt,ctxt)) {
            mt = r17;
            foreach(var r18 in MetadataExtensionsPropMatcher.MultiMatch(0,c.MetadataExtensions,mt,ctxt)) {
              mt = r18;
              // A result is yielded only after all 18 properties have matched along this path.
              // Because this is an iterator, sub-matchers run only as far as the caller
              // enumerates.
              yield return mt;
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
    /// Writes a textual pattern: the type name with the binder `_`, then one parenthesised
    /// `@`_.Property` :` clause per property joined by `&amp;`, in the same order Match uses. The
    /// output begins "(InfPcSourceElement _: ((@`_.Name` :" followed by whatever the Name matcher
    /// appends. Each sub-matcher writes its own text into the same builder.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
      builder.Append("(");
      // The ": (" opens the group that holds all property clauses; it is closed near the end of
      // the method.
      builder.Append("InfPcSourceElement _"); builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      // `&` joins consecutive property clauses; the last clause, MetadataExtensions, is not
      // followed by one.
      builder.Append("&");
      builder.Append("(");
      // Optional properties are written through their OptionMatcher, which produces its own text
      // for both specified and unspecified cases.
      builder.Append("@`_.DbdName` :"); DbdNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.BusinessName` :"); BusinessNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Description` :"); DescriptionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ObjectVersion` :"); ObjectVersionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.OwnerName` :"); OwnerNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.IbmComp` :"); IbmCompPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DatabaseType` :"); DatabaseTypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DatabaseSubType` :"); DatabaseSubTypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.VersionNumber` :"); VersionNumberPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ComponentVersion` :"); ComponentVersionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.CrcValue` :"); CrcValuePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.FlatFile` :"); FlatFilePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.XmlInfo` :"); XmlInfoPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      // Collection clauses delegate to the sequence matchers, which write their own element
      // patterns.
      builder.Append("@`_.Groups` :"); GroupsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.TableAttributes` :"); TableAttributesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.SourceFields` :"); SourceFieldsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.MetadataExtensions` :"); MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      // These two closing parentheses close the property group opened after the colon and the
      // outermost group opened first, keeping the parentheses balanced.
      builder.Append(")");
      builder.Append(")");
    }

  }

  public partial class InfPcSourceFieldMatcher: BaseTypeMatcher {
    /// <summary>
    /// Holds one matcher per InfPcSourceField property. It uses the same scheme as the element
    /// matcher: a plain IMatcher for the required Name, OptionMatchers for properties that may be
    /// absent, and sequence matchers for collections.
    /// </summary>
    private IMatcher NamePropMatcher;
    private OptionMatcher BusinessNamePropMatcher;
    private OptionMatcher DescriptionPropMatcher;
    private OptionMatcher DataTypePropMatcher;
    private OptionMatcher KeyTypePropMatcher;
    /// <summary>
    /// Precision, Scale and the offset and length properties are each optional, with their own
    /// presence-versus-Specified check, so a pattern can constrain one without the others.
    /// </summary>
    private OptionMatcher PrecisionPropMatcher;
    private OptionMatcher ScalePropMatcher;
    private OptionMatcher NullablePropMatcher;
    private OptionMatcher UsagePropMatcher;
    private OptionMatcher UsageFlagsPropMatcher;
    private OptionMatcher LevelPropMatcher;
    private OptionMatcher FieldTypePropMatcher;
    private OptionMatcher PictureTextPropMatcher;
    private OptionMatcher OccursPropMatcher;
    private OptionMatcher RedefinesPropMatcher;
    private OptionMatcher ReferencedTablePropMatcher;
    private OptionMatcher ReferencedFieldPropMatcher;
    private OptionMatcher ReferencedDbdPropMatcher;
    private OptionMatcher OffsetPropMatcher;
    private OptionMatcher LengthPropMatcher;
    private OptionMatcher PhysicalOffsetPropMatcher;
    private OptionMatcher PhysicalLengthPropMatcher;
    private OptionMatcher FieldNumberPropMatcher;
    private OptionMatcher FieldPropertyPropMatcher;
    private OptionMatcher HiddenPropMatcher;
    private OptionMatcher GroupPropMatcher;
    private OptionMatcher ShiftStatePropMatcher;
    /// <summary>
    /// Typed to InfPcSourceField itself, so a field pattern can describe child fields nested inside
    /// a field.
    /// </summary>
    private ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher;
    /// <summary>
    /// FieldAttributes is matched as a sequence of InfPcNameValuePair, the same element type the
    /// source element uses for TableAttributes.
    /// </summary>
    private ISeqMatcher<InfPcNameValuePair> FieldAttributesPropMatcher;
  }

}
}
