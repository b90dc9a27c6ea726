namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    /// <summary>
    /// The numbers of the SnowMap grammar as the generated delegate provider names them: the language
    /// extent (SMapAstType, the Extent of SMapLanguageServices' setup) and each node kind, as numbered by
    /// SMapConstants.
    /// </summary>
    public enum SMapAstTypes
    {
        SMapAstType = 0,
        FullNameAstType = SMapConstants._FullName,
        FullNameSeqAstType = SMapConstants._FullNameSeq,
        OriginNameAstType = SMapConstants._OriginName,
        RuleAstType = SMapConstants._Rule,
        TargetNameAstType = SMapConstants._TargetName,
        UnitAstType = SMapConstants._Unit,
        DotNameSuffixAstType = SMapConstants._DotNameSuffix,
        GenericSuffixAstType = SMapConstants._GenericSuffix,
        ParamSuffixAstType = SMapConstants._ParamSuffix,
        KeywordAstType = SMapConstants._Keyword,
        PunctuatorAstType = SMapConstants._Punctuator,
        CommaAstType = SMapConstants._Comma,
        DotAstType = SMapConstants._Dot,
        NameAstType = SMapConstants._Name,
        RuleKindAstType = SMapConstants._RuleKind,
        AtomAstType = SMapConstants._Atom,
        CompoundAstType = SMapConstants._Compound,
        NameSuffixAstType = SMapConstants._NameSuffix,
    }
}
