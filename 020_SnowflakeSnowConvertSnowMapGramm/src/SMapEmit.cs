/*
 * Builds syntax-tree nodes for a mapping-rule grammar through the single shared Instance. Public
 * factory methods fill in defaults: null sequences become empty ones, a missing name list becomes
 * an empty FullNameSeq, and punctuation tokens are created with the given comments. They then pass
 * everything to internal Create methods that call the node constructors. Leaf tokens such as
 * keywords, punctuators, commas, dots, names and rule kinds get emit metadata from
 * CreateEmitMetadata using SMapLanguageServices.Instance. The private constructor sets the
 * SMapComma separator factory.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
namespace Snowflake.SnowConvert.SnowMapGrammar.AST;

public class SMapEmit : Emit
{
  /// <summary>
  /// The static initializer runs the private constructor, so the comma separator delegate is set as
  /// soon as the type is initialized.
  /// </summary>
  public static readonly SMapEmit Instance = new SMapEmit();
  [ExcludeFromCodeCoverage]
  public SMapFullName FullName(
    SMapName name,
    Sequence<SMapNameSuffix> suffixes = null)
  {
    // A null suffix list becomes an empty sequence, so SMapFullName always receives a sequence.
    return CreateFullName(
      name,
      suffixes is null ? Sequence<SMapNameSuffix>.Empty : suffixes);
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapFullName CreateFullName(SMapName name, Sequence<SMapNameSuffix> suffixes)
  {
    return new SMapFullName(name, suffixes);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapFullNameSeq FullNameSeq(Sequence<SMapFullName, SMapComma> fullNames = null)
  {
    return CreateFullNameSeq(
      fullNames is null ? Sequence<SMapFullName, SMapComma>.Empty : fullNames);
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapFullNameSeq CreateFullNameSeq(Sequence<SMapFullName, SMapComma> fullNames)
  {
    // An empty list has no child tokens, so the node is built with a fresh default LocationInfo
    // passed by reference. Non-empty lists use the constructor without it.
    if (fullNames.IsEmpty && 
        fullNames.IsEmpty)
    {
      var locationInfo = new LocationInfo();
      return new SMapFullNameSeq(fullNames, ref locationInfo);
    }
    
    return new SMapFullNameSeq(fullNames);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapOriginName OriginName(SMapFullName name)
  {
    return CreateOriginName(name);
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapOriginName CreateOriginName(SMapFullName name)
  {
    return new SMapOriginName(name);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapRule Rule(
    SMapRuleKind ruleKind,
    SMapOriginName originName,
    SMapTargetName targetName,
    Comments comments = default)
  {
    // The same comments value is attached to both the arrow and the semicolon, so any non-default
    // Comments appears twice. Children are passed in source order: kind, origin, arrow, target,
    // semicolon.
    return CreateRule(
      ruleKind,
      originName,
      Instance.Punctuator(SnowMapGrammar.AST.Punctuator.Arrow, comments),
      targetName,
      Instance.Punctuator(SnowMapGrammar.AST.Punctuator.SemiColon, comments));
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapRule CreateRule(
    SMapRuleKind ruleKind,
    SMapOriginName originName,
    SMapPunctuator arrow,
    SMapTargetName targetName,
    SMapPunctuator semiColon)
  {
    return new SMapRule(ruleKind, originName, arrow, targetName, semiColon);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapTargetName TargetName(SMapFullName name)
  {
    return CreateTargetName(name);
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapTargetName CreateTargetName(SMapFullName name)
  {
    return new SMapTargetName(name);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapUnit Unit(Sequence<SMapRule> rules = null)
  {
    return CreateUnit(rules is null ? Sequence<SMapRule>.Empty : rules);
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapUnit CreateUnit(Sequence<SMapRule> rules)
  {
    // An empty rule list takes the same path as an empty name sequence: a default LocationInfo
    // passed by reference instead of one derived from children.
    if (rules.IsEmpty)
    {
      var locationInfo = new LocationInfo();
      return new SMapUnit(rules, ref locationInfo);
    }
    
    return new SMapUnit(rules);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapDotNameSuffix DotNameSuffix(SMapName name, Comments comments = default)
  {
    // The dot punctuator is placed before the name, so the suffix reads as ".name".
    return CreateDotNameSuffix(
      Instance.Punctuator(SnowMapGrammar.AST.Punctuator.Dot, comments),
      name);
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapDotNameSuffix CreateDotNameSuffix(SMapPunctuator dot, SMapName name)
  {
    return new SMapDotNameSuffix(dot, name);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapGenericSuffix GenericSuffix(
    SMapFullNameSeq names = null,
    Comments comments = default)
  {
    // Null names become FullNameSeq(null), which goes through the empty branch of
    // CreateFullNameSeq. For example, GenericSuffix() yields a left bracket, an empty list and a
    // right bracket, and both brackets carry the same comments.
    return CreateGenericSuffix(
      Instance.Punctuator(SnowMapGrammar.AST.Punctuator.LBracket, comments),
      names ?? Instance.FullNameSeq(null),
      Instance.Punctuator(SnowMapGrammar.AST.Punctuator.RBracket, comments));
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapGenericSuffix CreateGenericSuffix(
    SMapPunctuator lBracket,
    SMapFullNameSeq names,
    SMapPunctuator rBracket)
  {
    return new SMapGenericSuffix(lBracket, names, rBracket);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapParamSuffix ParamSuffix(
    SMapFullNameSeq @params = null,
    Comments comments = default)
  {
    // This works like GenericSuffix but with parentheses. ParamSuffix() gives an empty parameter
    // list between LPar and RPar.
    return CreateParamSuffix(
      Instance.Punctuator(SnowMapGrammar.AST.Punctuator.LPar, comments),
      @params ?? Instance.FullNameSeq(null),
      Instance.Punctuator(SnowMapGrammar.AST.Punctuator.RPar, comments));
  }
  
  [ExcludeFromCodeCoverage]
  internal SMapParamSuffix CreateParamSuffix(
    SMapPunctuator lPar,
    SMapFullNameSeq @params,
    SMapPunctuator rPar)
  {
    return new SMapParamSuffix(lPar, @params, rPar);
  }
  
  [ExcludeFromCodeCoverage]
  public Comments Comments(
    Sequence<IComment> above = null,
    Sequence<IComment> left = null,
    Sequence<IComment> right = null,
    Sequence<IComment> below = null)
  {
    // Each call starts from a new Comments value and adds the four placement groups, so the
    // results of separate calls never share state.
    return new Comments().Add(above, left, right, below);
  }
  
  [ExcludeFromCodeCoverage]
  public Comments Comments(
    string atomText,
    Sequence<IComment> above = null,
    Sequence<IComment> left = null,
    Sequence<IComment> right = null,
    Sequence<IComment> below = null)
  {
    return new Comments().Add(atomText, above, left, right, below);
  }
  
  [ExcludeFromCodeCoverage]
  public SMapKeyword Keyword(SnowMapGrammar.AST.Keyword kind, Comments comments = default)
  {
    // CreateEmitMetadata builds emitMetadata from the language services and the comments. The
    // reference it returns is passed straight to the token constructor.
    return new SMapKeyword(kind, ref CreateEmitMetadata(
      SMapLanguageServices.Instance,
      comments,
      out var emitMetadata));
  }
  
  [ExcludeFromCodeCoverage]
  public SMapPunctuator Punctuator(SnowMapGrammar.AST.Punctuator kind, Comments comments = default)
  {
    return new SMapPunctuator(kind, ref CreateEmitMetadata(
      SMapLanguageServices.Instance,
      comments,
      out var emitMetadata));
  }
  
  [ExcludeFromCodeCoverage]
  public SMapComma Comma(Comments comments = default)
  {
    return new SMapComma(ref CreateEmitMetadata(
      SMapLanguageServices.Instance,
      comments,
      out var emitMetadata));
  }
  
  [ExcludeFromCodeCoverage]
  public SMapDot Dot(Comments comments = default)
  {
    return new SMapDot(ref CreateEmitMetadata(
      SMapLanguageServices.Instance,
      comments,
      out var emitMetadata));
  }
  
  [ExcludeFromCodeCoverage]
  public SMapName Name(string value, Comments comments = default)
  {
    return new SMapName(value, ref CreateEmitMetadata(
      SMapLanguageServices.Instance,
      comments,
      out var emitMetadata));
  }
  
  [ExcludeFromCodeCoverage]
  public SMapRuleKind RuleKind(SnowMapGrammar.AST.RuleKindEnum kind, Comments comments = default)
  {
    return new SMapRuleKind(kind, ref CreateEmitMetadata(
      SMapLanguageServices.Instance,
      comments,
      out var emitMetadata));
  }
  
  [ExcludeFromCodeCoverage]
  private SMapEmit()
  {
    // The lambda reads Instance only when it is invoked, not during construction, so it always
    // uses the finished singleton. Each call produces a new SMapComma with default comments.
    SeparatorFactory<SMapComma>.NewSeparator = () => Instance.Comma();
  }}
