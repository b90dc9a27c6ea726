/*
 * Builds a matcher for each SMap AST node kind by passing the given property matchers to the
 * matching nested matcher class of MatcherProcessor, one factory method per node kind. All nine
 * methods are virtual, so a subclass can return its own matcher for any single node kind while
 * inheriting the rest.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST.AMG {
  [ExcludeFromCodeCoverage]
  public class ASTMatcherFactory {
    /// <summary>
    /// A full name is matched on two parts: its name, with a plain matcher, and its suffix list,
    /// with a sequence matcher over SMapNameSuffix items.
    /// </summary>
    public virtual IMatcher CreateSMapFullNameMatcher(IMatcher NamePropMatcher, ISeqMatcher<SMapNameSuffix> SuffixesPropMatcher) {
      return new MatcherProcessor.SMapFullNameMatcher(NamePropMatcher, SuffixesPropMatcher);
    }

    /// <summary>
    /// Only the list of full names is checked, with a sequence matcher over SMapFullName items.
    /// </summary>
    public virtual IMatcher CreateSMapFullNameSeqMatcher(ISeqMatcher<SMapFullName> FullNamesPropMatcher) {
      return new MatcherProcessor.SMapFullNameSeqMatcher(FullNamesPropMatcher);
    }

    public virtual IMatcher CreateSMapOriginNameMatcher(IMatcher NamePropMatcher) {
      return new MatcherProcessor.SMapOriginNameMatcher(NamePropMatcher);
    }

    /// <summary>
    /// The three property matchers must be given in the order rule kind, origin name, target name,
    /// because they are passed on positionally in that order.
    /// </summary>
    public virtual IMatcher CreateSMapRuleMatcher(IMatcher RuleKindPropMatcher, IMatcher OriginNamePropMatcher, IMatcher TargetNamePropMatcher) {
      return new MatcherProcessor.SMapRuleMatcher(RuleKindPropMatcher, OriginNamePropMatcher, TargetNamePropMatcher);
    }

    public virtual IMatcher CreateSMapTargetNameMatcher(IMatcher NamePropMatcher) {
      return new MatcherProcessor.SMapTargetNameMatcher(NamePropMatcher);
    }

    /// <summary>
    /// A unit is matched only through its rules, checked as a sequence of SMapRule items.
    /// </summary>
    public virtual IMatcher CreateSMapUnitMatcher(ISeqMatcher<SMapRule> RulesPropMatcher) {
      return new MatcherProcessor.SMapUnitMatcher(RulesPropMatcher);
    }

    public virtual IMatcher CreateSMapDotNameSuffixMatcher(IMatcher NamePropMatcher) {
      return new MatcherProcessor.SMapDotNameSuffixMatcher(NamePropMatcher);
    }

    /// <summary>
    /// The generic suffix takes a single plain matcher for its names property, not a sequence
    /// matcher.
    /// </summary>
    public virtual IMatcher CreateSMapGenericSuffixMatcher(IMatcher NamesPropMatcher) {
      return new MatcherProcessor.SMapGenericSuffixMatcher(NamesPropMatcher);
    }

    public virtual IMatcher CreateSMapParamSuffixMatcher(IMatcher ParamsPropMatcher) {
      return new MatcherProcessor.SMapParamSuffixMatcher(ParamsPropMatcher);
    }
  }
}
