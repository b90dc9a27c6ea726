/*
 * Assigns each Scala syntax-tree node kind a distinct integer from 0 to 313 and exposes every
 * number twice: as an internal compile-time constant and as a public static readonly field holding
 * the same value. The numbers run without gaps through four bands: declaration compounds (0–84),
 * expression, pattern and type compounds (85–243), leaf kinds (244–257) and rule kinds (258–313).
 * Marker constants name the top of the compound, leaf and full ranges, so a kind's band follows
 * from comparing it with those markers. The public fields are initialised from the internal
 * constants, so each number is written in one place only. CS1591, the missing-XML-documentation
 * warning for visible members, is switched off from here to the restore directive before the
 * public fields.
 */
#pragma warning disable CS1591
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST 
{ 
  /// <summary>
  /// Every member is static (a const is implicitly static), so nothing is read through an instance.
  /// ExcludeFromCodeCoverage keeps the class out of coverage measurement, since it holds values and
  /// no logic.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class SclConstants 
  {
    #region DECLARATION STATEMENTS 
    /// <summary>
    /// First band, values 0 through 84. Most names join a production name to the alternative it
    /// takes: _AccessModifierPrivate (0) and _AccessModifierProtected (1) are the two alternatives
    /// of the bare rule kind _AccessModifier, which has its own number, 258, in the RULES band.
    /// Values must stay unique and consecutive. Inserting a kind here shifts every later number by
    /// one, and the three band markers, which refer to names rather than literals, move with it.
    /// </summary>
    internal const int _AccessModifierPrivate = 0;
    internal const int _AccessModifierProtected = 1;
    /// <summary>
    /// The same alternative-versus-rule split repeats in the next lines: _AccessQualifierId and
    /// _AccessQualifierThis (2, 3) sit under _AccessQualifier (259), the two Binding kinds (4, 5)
    /// under _Binding (260), the four ImportSelector kinds (6–9) under _ImportSelector (261) and
    /// the three ImportExpr kinds (10–12) under _ImportExpr (262).
    /// </summary>
    internal const int _AccessQualifierId = 2;
    internal const int _AccessQualifierThis = 3;
    internal const int _BindingId = 4;
    internal const int _BindingUnderscore = 5;
    internal const int _ImportSelectorId = 6;
    internal const int _ImportSelectorLambdaId = 7;
    internal const int _ImportSelectorLambdaUnderscore = 8;
    internal const int _ImportSelectorUnderscore = 9;
    internal const int _ImportExprId = 10;
    internal const int _ImportExprImportSelector = 11;
    internal const int _ImportExprUnderscore = 12;
    /// <summary>
    /// The plural _ImportSelectors (13) is a kind of its own, not the rule _ImportSelector (261).
    /// Testing a node against the wrong one compares against an unrelated number.
    /// </summary>
    internal const int _ImportSelectors = 13;
    /// <summary>
    /// Three Modifier alternatives (14–16) pair with the rule kind _Modifier at 263.
    /// </summary>
    internal const int _ModifierAccess = 14;
    internal const int _ModifierLocal = 15;
    internal const int _ModifierOverride = 16;
    internal const int _Annotation = 17;
    internal const int _Bindings = 18;
    internal const int _ConstrAnnotation = 19;
    internal const int _Import = 20;
    internal const int _TemplateBody = 21;
    /// <summary>
    /// _TemplateStatDcl through _TemplateStatImport (22–25) are the four alternatives matching the
    /// rule kind _TemplateStat (264). The same holds for the ClassTemplateOpt pair (26, 27) under
    /// 265 and the ConstrExpr pair (28, 29) under 266.
    /// </summary>
    internal const int _TemplateStatDcl = 22;
    internal const int _TemplateStatDef = 23;
    internal const int _TemplateStatExpr = 24;
    internal const int _TemplateStatImport = 25;
    internal const int _ClassTemplateOptClassTemplate = 26;
    internal const int _ClassTemplateOptTemplateBody = 27;
    internal const int _ConstrExprConstrBlock = 28;
    internal const int _ConstrExprSelfInvocation = 29;
    internal const int _SemiBlockStat = 30;
    /// <summary>
    /// Dcl alternatives take 31–34 and Def alternatives 35–38; their bare rule kinds are _Dcl (267)
    /// and _Def (268), so a check for any declaration has to name each of 31–34 or the rule kind,
    /// not a range that guesses at neighbours.
    /// </summary>
    internal const int _DclFunDcl = 31;
    internal const int _DclTypeDcl = 32;
    internal const int _DclValDcl = 33;
    internal const int _DclVarDcl = 34;
    internal const int _DefFunDef = 35;
    internal const int _DefPatVarDef = 36;
    internal const int _DefTmplDef = 37;
    internal const int _DefTypeDef = 38;
    /// <summary>
    /// The five FunDef-prefixed kinds (39–43) sit beside two rule kinds, _FunDefConstrClause (269)
    /// and _FunDef (270). The two PatVarDef alternatives (44, 45) pair with _PatVarDef (271).
    /// </summary>
    internal const int _FunDefConstrBlock = 39;
    internal const int _FunDefConstrExpr = 40;
    internal const int _FunDefBlock = 41;
    internal const int _FunDefConstr = 42;
    internal const int _FunDefExpr = 43;
    internal const int _PatVarDefVal = 44;
    internal const int _PatVarDefVar = 45;
    /// <summary>
    /// From 46 to 71 the kinds are single productions listed in alphabetical order of name. That
    /// order is layout only, because code depends on the numeric value. Moving a line while keeping
    /// its value changes nothing, but renumbering changes the value every consumer compares
    /// against. Note that _ClassTemplate (48) differs from _ClassTemplateOpt (265).
    /// </summary>
    internal const int _ClassDef = 46;
    internal const int _ClassParents = 47;
    internal const int _ClassTemplate = 48;
    internal const int _Constr = 49;
    internal const int _ConstrBlock = 50;
    internal const int _EarlyDef = 51;
    internal const int _EarlyDefs = 52;
    internal const int _FunDcl = 53;
    internal const int _FunSig = 54;
    internal const int _Notebook = 55;
    internal const int _ObjectDef = 56;
    internal const int _Package = 57;
    internal const int _PackageObject = 58;
    internal const int _Packaging = 59;
    internal const int _PatDef = 60;
    internal const int _SelfInvocation = 61;
    internal const int _TopStatSeq = 62;
    internal const int _TraitDef = 63;
    internal const int _TraitParents = 64;
    internal const int _TraitTemplate = 65;
    internal const int _TypeDcl = 66;
    internal const int _TypeDef = 67;
    internal const int _Unit = 68;
    internal const int _ValDcl = 69;
    internal const int _VarDcl = 70;
    internal const int _WithAnnotType = 71;
    /// <summary>
    /// The TmplDef alternatives (72–74) pair with _TmplDef (272). The six TopStat alternatives
    /// (75–80) pair with _TopStat (273), a different kind from _TopStatSeq (62).
    /// </summary>
    internal const int _TmplDefClassDef = 72;
    internal const int _TmplDefObjectDef = 73;
    internal const int _TmplDefTraitDef = 74;
    internal const int _TopStatComment = 75;
    internal const int _TopStatImport = 76;
    internal const int _TopStatPackageObject = 77;
    internal const int _TopStatPackaging = 78;
    internal const int _TopStatScript = 79;
    internal const int _TopStatTmplDef = 80;
    /// <summary>
    /// The TraitTemplateOpt pair (81, 82) matches rule 274, and the VarDef pair (83, 84) matches
    /// rule 275. _VarDefPatDef at 84 closes the first band, so the next band starts at 85.
    /// </summary>
    internal const int _TraitTemplateOptTemplateBody = 81;
    internal const int _TraitTemplateOptTraitTemplate = 82;
    internal const int _VarDefIdsType = 83;
    internal const int _VarDefPatDef = 84;
    #endregion
    #region SINGLE EXPRESSION STATEMENTS
    /// <summary>
    /// Second band, values 85 through 243 (159 kinds), covering expressions, patterns, paths,
    /// parameters and types. It ends at _Params, which LastCompoundValue names. The two
    /// ArgumentExprs alternatives (85, 86) pair with _ArgumentExprs (276), while
    /// _BraceArgumentExprs (87) and _ParArgumentExprs (89) are separate kinds with their own
    /// numbers.
    /// </summary>
    internal const int _ArgumentExprsBlockExpr = 85;
    internal const int _ArgumentExprsPostfixExpr = 86;
    internal const int _BraceArgumentExprs = 87;
    internal const int _ExprsComma = 88;
    internal const int _ParArgumentExprs = 89;
    /// <summary>
    /// The three Ascription alternatives (90–92) pair with _Ascription (277). _BinaryIdentExpr (93)
    /// follows with no bare rule counterpart in this class.
    /// </summary>
    internal const int _AscriptionAnnotation = 90;
    internal const int _AscriptionInfixType = 91;
    internal const int _AscriptionUnderscoreAsterisk = 92;
    internal const int _BinaryIdentExpr = 93;
    /// <summary>
    /// The BlockExpr alternatives (94–96) pair with _BlockExpr (278), and the four BlockStat
    /// alternatives (97–100) with _BlockStat (279).
    /// </summary>
    internal const int _BlockExprBlock = 94;
    internal const int _BlockExprBlockForLambda = 95;
    internal const int _BlockExprCaseClause = 96;
    internal const int _BlockStatDef = 97;
    internal const int _BlockStatExpr1 = 98;
    internal const int _BlockStatImport = 99;
    internal const int _BlockStatTmplDef = 100;
    /// <summary>
    /// _DotIdTail (101) is its own kind. The two _DotIdTailExpr alternatives (102, 103) belong to
    /// rule kind 280, so matching on the prefix "DotIdTail" alone would lump three different
    /// meanings together.
    /// </summary>
    internal const int _DotIdTail = 101;
    internal const int _DotIdTailExprArgumentExpr = 102;
    internal const int _DotIdTailExprDotId = 103;
    internal const int _EnumeratorClauseBrace = 104;
    internal const int _EnumeratorClausePar = 105;
    /// <summary>
    /// Names carrying Expr1 are spread out rather than contiguous: ForExpr1 106, IfExpr1 108, the
    /// Expr1Postfix kinds 109–111, ArgAssignExpr1 to WhileExpr1 112–117 and TryExpr1 120.
    /// _ElseClause, _CatchClause and _FinallyClause sit between them, and the bare rule _Expr1 is
    /// 282, so no numeric range selects exactly the Expr1 family.
    /// </summary>
    internal const int _ForExpr1 = 106;
    internal const int _ElseClause = 107;
    internal const int _IfExpr1 = 108;
    internal const int _Expr1PostfixAscription = 109;
    internal const int _Expr1PostfixExpr = 110;
    internal const int _Expr1PostfixMatch = 111;
    internal const int _ArgAssignExpr1 = 112;
    internal const int _DoExpr1 = 113;
    internal const int _IdAssignExpr1 = 114;
    internal const int _ReturnExpr1 = 115;
    internal const int _ThrowExpr1 = 116;
    internal const int _WhileExpr1 = 117;
    internal const int _CatchClause = 118;
    internal const int _FinallyClause = 119;
    internal const int _TryExpr1 = 120;
    /// <summary>
    /// The TryClause pair (121, 122) pairs with _TryClause (283), and the three ExprLambda
    /// alternatives (123–125) with _ExprLambda (284). _ExprExpr1 (126) is distinct from the rule
    /// kind _Expr (285).
    /// </summary>
    internal const int _TryClauseBlock = 121;
    internal const int _TryClauseExpr = 122;
    internal const int _ExprLambdaBindings = 123;
    internal const int _ExprLambdaId = 124;
    internal const int _ExprLambdaUnderscore = 125;
    internal const int _ExprExpr1 = 126;
    /// <summary>
    /// _GeneratorGuard and _GeneratorPattern1 (127, 128) are distinct from the plain _Generator
    /// kind (162) and from the rule kind _GeneratorClause (286).
    /// </summary>
    internal const int _GeneratorGuard = 127;
    internal const int _GeneratorPattern1 = 128;
    /// <summary>
    /// The four single-operator kinds (129–132) stand beside _PrefixSimpleExpr (133). The rule
    /// kinds nearest in name are _PrefixOperatorExpr (287) and _PrefixExpr (289), both in the RULES
    /// band.
    /// </summary>
    internal const int _BitNot = 129;
    internal const int _Negative = 130;
    internal const int _Not = 131;
    internal const int _Positive = 132;
    internal const int _PrefixSimpleExpr = 133;
    /// <summary>
    /// Pattern1 alternatives take 134–136 under rule 290, and Pattern2 alternatives take 137–138
    /// under rule 291. _Pattern3 (140) and the bare _Pattern (145) are single kinds with no
    /// rule-band twin.
    /// </summary>
    internal const int _Pattern1Id = 134;
    internal const int _Pattern1Pattern2 = 135;
    internal const int _Pattern1Underscore = 136;
    internal const int _Pattern2Id = 137;
    internal const int _Pattern2Pattern3 = 138;
    internal const int _IdSimplePattern = 139;
    internal const int _Pattern3 = 140;
    /// <summary>
    /// The Patterns alternatives (141, 142) pair with _Patterns (292). _CommaPatterns (143) and
    /// _PatternsComma (146) have mirrored names but are different numbers, so they must not be
    /// swapped.
    /// </summary>
    internal const int _PatternsPattern = 141;
    internal const int _PatternsWildcard = 142;
    internal const int _CommaPatterns = 143;
    internal const int _IdAt = 144;
    internal const int _Pattern = 145;
    internal const int _PatternsComma = 146;
    /// <summary>
    /// The six SimplePattern alternatives (147–152) pair with _SimplePattern (293).
    /// </summary>
    internal const int _SimplePatternLiteral = 147;
    internal const int _SimplePatternPatterns = 148;
    internal const int _SimplePatternStableId = 149;
    internal const int _SimplePatternStableIdPatterns = 150;
    internal const int _SimplePatternStableIdPatternsWildcard = 151;
    internal const int _SimplePatternUnderscore = 152;
    /// <summary>
    /// _ResultExprBlockBindings (153) falls under _ResultExprBlock (295). The two
    /// ResultExprBlockCompoundType alternatives (154, 155) fall under 296, and _ResultExprExpr1
    /// (156) under _ResultExpr (294): three rule kinds for four alternatives.
    /// </summary>
    internal const int _ResultExprBlockBindings = 153;
    internal const int _ResultExprBlockCompoundTypeId = 154;
    internal const int _ResultExprBlockCompoundTypeUnderscore = 155;
    internal const int _ResultExprExpr1 = 156;
    /// <summary>
    /// From 157 to 164 the kinds are single productions in alphabetical order. _SimpleExprDot,
    /// _CallFunctionExpr and _SimpleExpr (165–167) follow outside that order, and _SimpleExpr is a
    /// separate number from the rule kind _SimpleExprBase (297).
    /// </summary>
    internal const int _Block = 157;
    internal const int _CaseClause = 158;
    internal const int _CaseClauses = 159;
    internal const int _Enumerators = 160;
    internal const int _Exprs = 161;
    internal const int _Generator = 162;
    internal const int _Guard = 163;
    internal const int _PostfixExpr = 164;
    internal const int _SimpleExprDot = 165;
    internal const int _CallFunctionExpr = 166;
    internal const int _SimpleExpr = 167;
    /// <summary>
    /// The SingleExpr alternatives run 168–177, including _SingleSqlExpr (174) despite its
    /// different naming. Their rule kind is _SingleExpr (298). _SingleExprXmlExpr is numbered in
    /// the RULES band at 299, so a range test over 168–177 does not include it.
    /// </summary>
    internal const int _SingleExprBlockExpr = 168;
    internal const int _SingleExprBraceExprLambda = 169;
    internal const int _SingleExprLiteral = 170;
    internal const int _SingleExprParExprs = 171;
    internal const int _SingleExprPath = 172;
    internal const int _SingleExprUnderscore = 173;
    internal const int _SingleSqlExpr = 174;
    internal const int _SingleExprNew = 175;
    internal const int _SingleExprNewClassTemplate = 176;
    internal const int _SingleExprNewTemplateBody = 177;
    /// <summary>
    /// _TailCallFunction (178) sits just before the four TailExpr alternatives (179–182), whose
    /// rule kind is _TailExpr (300).
    /// </summary>
    internal const int _TailCallFunction = 178;
    internal const int _TailExprArgumentExprs = 179;
    internal const int _TailExprDotId = 180;
    internal const int _TailExprTypeArgs = 181;
    internal const int _TailExprUnderscore = 182;
    /// <summary>
    /// The four interpolation kinds (183–186) have the separate rule kind _InterpolationItem at
    /// 301.
    /// </summary>
    internal const int _InterpolatedBlock = 183;
    internal const int _InterpolatedId = 184;
    internal const int _InterpolatedString = 185;
    internal const int _Interpolation = 186;
    /// <summary>
    /// The three Path1 alternatives (187–189) pair with _Path1 (304). _Path (190), _ClassQualifier,
    /// _Ids, _QualId and _StableId (191–194) are single kinds.
    /// </summary>
    internal const int _Path1Id = 187;
    internal const int _Path1SuperId = 188;
    internal const int _Path1This = 189;
    internal const int _Path = 190;
    internal const int _ClassQualifier = 191;
    internal const int _Ids = 192;
    internal const int _QualId = 193;
    internal const int _StableId = 194;
    /// <summary>
    /// The class-parameter kinds (195–199) are single productions without rule-band counterparts.
    /// </summary>
    internal const int _ClassParam = 195;
    internal const int _ClassParamClause = 196;
    internal const int _ClassParamClauses = 197;
    internal const int _ClassParams = 198;
    internal const int _ImplicitClassParams = 199;
    /// <summary>
    /// Four type-related pairs follow, each with a rule kind: CompoundType 200–201 under 305,
    /// ExistentialDcl 202–203 under 306, FunctionArgTypes 204–205 under 307 and RefineStat 206–207
    /// under 308.
    /// </summary>
    internal const int _CompoundTypeAnnotType = 200;
    internal const int _CompoundTypeRefinement = 201;
    internal const int _ExistentialDclType = 202;
    internal const int _ExistentialDclVal = 203;
    internal const int _FunctionArgTypesInfixType = 204;
    internal const int _FunctionArgTypesParamTypes = 205;
    internal const int _RefineStatDcl = 206;
    internal const int _RefineStatType = 207;
    /// <summary>
    /// From 208 to 220 the type kinds are single productions in alphabetical order.
    /// </summary>
    internal const int _AnnotType = 208;
    internal const int _ColonType = 209;
    internal const int _ExistentialClause = 210;
    internal const int _IdCompoundType = 211;
    internal const int _InfixType = 212;
    internal const int _LowerType = 213;
    internal const int _Refinement = 214;
    internal const int _TypeArgs = 215;
    internal const int _TypeParamClause = 216;
    internal const int _Types = 217;
    internal const int _UpperType = 218;
    internal const int _VariantTypeParam = 219;
    internal const int _ViewType = 220;
    /// <summary>
    /// More alternatives with rule counterparts: SelfType 221–222 under 309, SimpleType 223–228
    /// under 310, TypeParam 229–230 under 311, Type 231–232 under 312 and ParamType 233–235 under
    /// 313.
    /// </summary>
    internal const int _SelfTypeId = 221;
    internal const int _SelfTypeThis = 222;
    internal const int _SimpleTypeId = 223;
    internal const int _SimpleTypePathType = 224;
    internal const int _SimpleTypeStableId = 225;
    internal const int _SimpleTypeTypeArgs = 226;
    internal const int _SimpleTypeTypeBound = 227;
    internal const int _SimpleTypeTypes = 228;
    internal const int _TypeParamId = 229;
    internal const int _TypeParamUnderscore = 230;
    internal const int _TypeFunctionArgTypes = 231;
    internal const int _TypeInfixType = 232;
    internal const int _ParamTypeLambda = 233;
    internal const int _ParamTypeType = 234;
    internal const int _ParamTypeTypeAsterix = 235;
    /// <summary>
    /// The parameter-related kinds 236–243 close the compound bands, and _Params at 243 is the
    /// highest compound value.
    /// </summary>
    internal const int _AssignExpr = 236;
    internal const int _ColonParamType = 237;
    internal const int _FunTypeParamClause = 238;
    internal const int _ImplicitParams = 239;
    internal const int _Param = 240;
    internal const int _ParamClause = 241;
    internal const int _ParamClauses = 242;
    internal const int _Params = 243;
    /// <summary>
    /// Top of the compound kinds: a value v is a compound kind exactly when 0 ≤ v ≤ 243. A new
    /// compound kind appended after _Params would need 244, which forces renumbering every leaf and
    /// rule kind and pointing this marker at the new last name.
    /// </summary>
    internal const int LastCompoundValue = _Params;
    #endregion
    #region LEAFS
    /// <summary>
    /// Third band, leaf kinds 244 through 257 (14 values). Here the constants need no rule-band
    /// pairing because each name is already a single kind.
    /// </summary>
    internal const int _Keyword = 244;
    internal const int _With = 245;
    internal const int _Comma = 246;
    internal const int _Dot = 247;
    internal const int _Punctuator = 248;
    internal const int _Semi = 249;
    internal const int _Vertical = 250;
    internal const int _Ident = 251;
    internal const int _ImplicitOrLazy = 252;
    internal const int _LiteralValue = 253;
    internal const int _LocalModifierKeyword = 254;
    internal const int _Operator = 255;
    internal const int _PlusOrMinusOperator = 256;
    internal const int _ValOrVar = 257;
    /// <summary>
    /// Top of the leaf band. A value is a leaf kind exactly when LastCompoundValue &lt; v ≤
    /// _LastLeafValue. For example, _Ident is 251, and 243 &lt; 251 ≤ 257 holds.
    /// </summary>
    internal const int _LastLeafValue = _ValOrVar;
    #endregion
    #region RULES
    /// <summary>
    /// Fourth band, rule kinds 258 through 313 (56 values). Many of them name a production whose
    /// specific alternatives were numbered earlier. For example, _Dcl (267) stands for the same
    /// production as _DclFunDcl to _DclVarDcl (31–34), so a node tagged with the rule number and
    /// one tagged with an alternative number do not compare equal.
    /// </summary>
    internal const int _AccessModifier = 258;
    internal const int _AccessQualifier = 259;
    internal const int _Binding = 260;
    internal const int _ImportSelector = 261;
    internal const int _ImportExpr = 262;
    internal const int _Modifier = 263;
    internal const int _TemplateStat = 264;
    internal const int _ClassTemplateOpt = 265;
    internal const int _ConstrExpr = 266;
    internal const int _Dcl = 267;
    internal const int _Def = 268;
    internal const int _FunDefConstrClause = 269;
    internal const int _FunDef = 270;
    internal const int _PatVarDef = 271;
    internal const int _TmplDef = 272;
    internal const int _TopStat = 273;
    internal const int _TraitTemplateOpt = 274;
    internal const int _VarDef = 275;
    internal const int _ArgumentExprs = 276;
    internal const int _Ascription = 277;
    internal const int _BlockExpr = 278;
    internal const int _BlockStat = 279;
    internal const int _DotIdTailExpr = 280;
    internal const int _EnumeratorClause = 281;
    internal const int _Expr1 = 282;
    internal const int _TryClause = 283;
    internal const int _ExprLambda = 284;
    internal const int _Expr = 285;
    internal const int _GeneratorClause = 286;
    internal const int _PrefixOperatorExpr = 287;
    internal const int _InfixExpr = 288;
    internal const int _PrefixExpr = 289;
    internal const int _Pattern1 = 290;
    internal const int _Pattern2 = 291;
    internal const int _Patterns = 292;
    internal const int _SimplePattern = 293;
    internal const int _ResultExpr = 294;
    internal const int _ResultExprBlock = 295;
    internal const int _ResultExprBlockCompoundType = 296;
    internal const int _SimpleExprBase = 297;
    internal const int _SingleExpr = 298;
    internal const int _SingleExprXmlExpr = 299;
    internal const int _TailExpr = 300;
    internal const int _InterpolationItem = 301;
    /// <summary>
    /// _Compound (302) and _Atom (303) have no alternative-specific kinds elsewhere in this class.
    /// </summary>
    internal const int _Compound = 302;
    internal const int _Atom = 303;
    internal const int _Path1 = 304;
    internal const int _CompoundType = 305;
    internal const int _ExistentialDcl = 306;
    internal const int _FunctionArgTypes = 307;
    internal const int _RefineStat = 308;
    internal const int _SelfType = 309;
    internal const int _SimpleType = 310;
    internal const int _TypeParam = 311;
    internal const int _Type = 312;
    internal const int _ParamType = 313;
    /// <summary>
    /// Top of all kinds. Values run 0 to 313 with no gaps, so a table indexed by kind needs
    /// _LastValue + 1 = 314 entries, and any value above 313 is not a kind defined here.
    /// </summary>
    internal const int _LastValue = _ParamType;
    #endregion
    #pragma warning restore CS1591  
    #region REFERENCES
    /// <summary>
    /// Public mirrors of every constant, in the same order. A const is copied into each compiled
    /// caller, whereas a static readonly field is read at run time, so code in other assemblies
    /// sees the values of the build it runs against. Unlike the constants, these fields cannot
    /// appear as switch case labels or attribute arguments. Each initialiser only reads a constant,
    /// so their textual run order does not matter. The three band markers have no public mirror.
    /// </summary>
    public static readonly int AccessModifierPrivate = _AccessModifierPrivate;
    public static readonly int AccessModifierProtected = _AccessModifierProtected;
    public static readonly int AccessQualifierId = _AccessQualifierId;
    public static readonly int AccessQualifierThis = _AccessQualifierThis;
    public static readonly int BindingId = _BindingId;
    public static readonly int BindingUnderscore = _BindingUnderscore;
    public static readonly int ImportSelectorId = _ImportSelectorId;
    public static readonly int ImportSelectorLambdaId = _ImportSelectorLambdaId;
    public static readonly int ImportSelectorLambdaUnderscore = _ImportSelectorLambdaUnderscore;
    public static readonly int ImportSelectorUnderscore = _ImportSelectorUnderscore;
    public static readonly int ImportExprId = _ImportExprId;
    public static readonly int ImportExprImportSelector = _ImportExprImportSelector;
    public static readonly int ImportExprUnderscore = _ImportExprUnderscore;
    public static readonly int ImportSelectors = _ImportSelectors;
    public static readonly int ModifierAccess = _ModifierAccess;
    public static readonly int ModifierLocal = _ModifierLocal;
    public static readonly int ModifierOverride = _ModifierOverride;
    public static readonly int Annotation = _Annotation;
    public static readonly int Bindings = _Bindings;
    public static readonly int ConstrAnnotation = _ConstrAnnotation;
    public static readonly int Import = _Import;
    public static readonly int TemplateBody = _TemplateBody;
    public static readonly int TemplateStatDcl = _TemplateStatDcl;
    public static readonly int TemplateStatDef = _TemplateStatDef;
    public static readonly int TemplateStatExpr = _TemplateStatExpr;
    public static readonly int TemplateStatImport = _TemplateStatImport;
    public static readonly int ClassTemplateOptClassTemplate = _ClassTemplateOptClassTemplate;
    public static readonly int ClassTemplateOptTemplateBody = _ClassTemplateOptTemplateBody;
    public static readonly int ConstrExprConstrBlock = _ConstrExprConstrBlock;
    public static readonly int ConstrExprSelfInvocation = _ConstrExprSelfInvocation;
    public static readonly int SemiBlockStat = _SemiBlockStat;
    public static readonly int DclFunDcl = _DclFunDcl;
    public static readonly int DclTypeDcl = _DclTypeDcl;
    public static readonly int DclValDcl = _DclValDcl;
    public static readonly int DclVarDcl = _DclVarDcl;
    public static readonly int DefFunDef = _DefFunDef;
    public static readonly int DefPatVarDef = _DefPatVarDef;
    public static readonly int DefTmplDef = _DefTmplDef;
    public static readonly int DefTypeDef = _DefTypeDef;
    public static readonly int FunDefConstrBlock = _FunDefConstrBlock;
    public static readonly int FunDefConstrExpr = _FunDefConstrExpr;
    public static readonly int FunDefBlock = _FunDefBlock;
    public static readonly int FunDefConstr = _FunDefConstr;
    public static readonly int FunDefExpr = _FunDefExpr;
    public static readonly int PatVarDefVal = _PatVarDefVal;
    public static readonly int PatVarDefVar = _PatVarDefVar;
    public static readonly int ClassDef = _ClassDef;
    public static readonly int ClassParents = _ClassParents;
    public static readonly int ClassTemplate = _ClassTemplate;
    public static readonly int Constr = _Constr;
    public static readonly int ConstrBlock = _ConstrBlock;
    public static readonly int EarlyDef = _EarlyDef;
    public static readonly int EarlyDefs = _EarlyDefs;
    public static readonly int FunDcl = _FunDcl;
    public static readonly int FunSig = _FunSig;
    public static readonly int Notebook = _Notebook;
    public static readonly int ObjectDef = _ObjectDef;
    public static readonly int Package = _Package;
    public static readonly int PackageObject = _PackageObject;
    public static readonly int Packaging = _Packaging;
    public static readonly int PatDef = _PatDef;
    public static readonly int SelfInvocation = _SelfInvocation;
    public static readonly int TopStatSeq = _TopStatSeq;
    public static readonly int TraitDef = _TraitDef;
    public static readonly int TraitParents = _TraitParents;
    public static readonly int TraitTemplate = _TraitTemplate;
    public static readonly int TypeDcl = _TypeDcl;
    public static readonly int TypeDef = _TypeDef;
    public static readonly int Unit = _Unit;
    public static readonly int ValDcl = _ValDcl;
    public static readonly int VarDcl = _VarDcl;
    public static readonly int WithAnnotType = _WithAnnotType;
    public static readonly int TmplDefClassDef = _TmplDefClassDef;
    public static readonly int TmplDefObjectDef = _TmplDefObjectDef;
    public static readonly int TmplDefTraitDef = _TmplDefTraitDef;
    public static readonly int TopStatComment = _TopStatComment;
    public static readonly int TopStatImport = _TopStatImport;
    public static readonly int TopStatPackageObject = _TopStatPackageObject;
    public static readonly int TopStatPackaging = _TopStatPackaging;
    public static readonly int TopStatScript = _TopStatScript;
    public static readonly int TopStatTmplDef = _TopStatTmplDef;
    public static readonly int TraitTemplateOptTemplateBody = _TraitTemplateOptTemplateBody;
    public static readonly int TraitTemplateOptTraitTemplate = _TraitTemplateOptTraitTemplate;
    public static readonly int VarDefIdsType = _VarDefIdsType;
    public static readonly int VarDefPatDef = _VarDefPatDef;
    /// <summary>
    /// Mirrors for the second band begin here with ArgumentExprsBlockExpr (85).
    /// </summary>
    public static readonly int ArgumentExprsBlockExpr = _ArgumentExprsBlockExpr;
    public static readonly int ArgumentExprsPostfixExpr = _ArgumentExprsPostfixExpr;
    public static readonly int BraceArgumentExprs = _BraceArgumentExprs;
    public static readonly int ExprsComma = _ExprsComma;
    public static readonly int ParArgumentExprs = _ParArgumentExprs;
    public static readonly int AscriptionAnnotation = _AscriptionAnnotation;
    public static readonly int AscriptionInfixType = _AscriptionInfixType;
    public static readonly int AscriptionUnderscoreAsterisk = _AscriptionUnderscoreAsterisk;
    public static readonly int BinaryIdentExpr = _BinaryIdentExpr;
    public static readonly int BlockExprBlock = _BlockExprBlock;
    public static readonly int BlockExprBlockForLambda = _BlockExprBlockForLambda;
    public static readonly int BlockExprCaseClause = _BlockExprCaseClause;
    public static readonly int BlockStatDef = _BlockStatDef;
    public static readonly int BlockStatExpr1 = _BlockStatExpr1;
    public static readonly int BlockStatImport = _BlockStatImport;
    public static readonly int BlockStatTmplDef = _BlockStatTmplDef;
    public static readonly int DotIdTail = _DotIdTail;
    public static readonly int DotIdTailExprArgumentExpr = _DotIdTailExprArgumentExpr;
    public static readonly int DotIdTailExprDotId = _DotIdTailExprDotId;
    public static readonly int EnumeratorClauseBrace = _EnumeratorClauseBrace;
    public static readonly int EnumeratorClausePar = _EnumeratorClausePar;
    public static readonly int ForExpr1 = _ForExpr1;
    public static readonly int ElseClause = _ElseClause;
    public static readonly int IfExpr1 = _IfExpr1;
    public static readonly int Expr1PostfixAscription = _Expr1PostfixAscription;
    public static readonly int Expr1PostfixExpr = _Expr1PostfixExpr;
    public static readonly int Expr1PostfixMatch = _Expr1PostfixMatch;
    public static readonly int ArgAssignExpr1 = _ArgAssignExpr1;
    public static readonly int DoExpr1 = _DoExpr1;
    public static readonly int IdAssignExpr1 = _IdAssignExpr1;
    public static readonly int ReturnExpr1 = _ReturnExpr1;
    public static readonly int ThrowExpr1 = _ThrowExpr1;
    public static readonly int WhileExpr1 = _WhileExpr1;
    public static readonly int CatchClause = _CatchClause;
    public static readonly int FinallyClause = _FinallyClause;
    public static readonly int TryExpr1 = _TryExpr1;
    public static readonly int TryClauseBlock = _TryClauseBlock;
    public static readonly int TryClauseExpr = _TryClauseExpr;
    public static readonly int ExprLambdaBindings = _ExprLambdaBindings;
    public static readonly int ExprLambdaId = _ExprLambdaId;
    public static readonly int ExprLambdaUnderscore = _ExprLambdaUnderscore;
    public static readonly int ExprExpr1 = _ExprExpr1;
    public static readonly int GeneratorGuard = _GeneratorGuard;
    public static readonly int GeneratorPattern1 = _GeneratorPattern1;
    public static readonly int BitNot = _BitNot;
    public static readonly int Negative = _Negative;
    public static readonly int Not = _Not;
    public static readonly int Positive = _Positive;
    public static readonly int PrefixSimpleExpr = _PrefixSimpleExpr;
    public static readonly int Pattern1Id = _Pattern1Id;
    public static readonly int Pattern1Pattern2 = _Pattern1Pattern2;
    public static readonly int Pattern1Underscore = _Pattern1Underscore;
    public static readonly int Pattern2Id = _Pattern2Id;
    public static readonly int Pattern2Pattern3 = _Pattern2Pattern3;
    public static readonly int IdSimplePattern = _IdSimplePattern;
    public static readonly int Pattern3 = _Pattern3;
    public static readonly int PatternsPattern = _PatternsPattern;
    public static readonly int PatternsWildcard = _PatternsWildcard;
    public static readonly int CommaPatterns = _CommaPatterns;
    public static readonly int IdAt = _IdAt;
    public static readonly int Pattern = _Pattern;
    public static readonly int PatternsComma = _PatternsComma;
    public static readonly int SimplePatternLiteral = _SimplePatternLiteral;
    public static readonly int SimplePatternPatterns = _SimplePatternPatterns;
    public static readonly int SimplePatternStableId = _SimplePatternStableId;
    public static readonly int SimplePatternStableIdPatterns = _SimplePatternStableIdPatterns;
    public static readonly int SimplePatternStableIdPatternsWildcard = _SimplePatternStableIdPatternsWildcard;
    public static readonly int SimplePatternUnderscore = _SimplePatternUnderscore;
    public static readonly int ResultExprBlockBindings = _ResultExprBlockBindings;
    public static readonly int ResultExprBlockCompoundTypeId = _ResultExprBlockCompoundTypeId;
    public static readonly int ResultExprBlockCompoundTypeUnderscore = _ResultExprBlockCompoundTypeUnderscore;
    public static readonly int ResultExprExpr1 = _ResultExprExpr1;
    public static readonly int Block = _Block;
    public static readonly int CaseClause = _CaseClause;
    public static readonly int CaseClauses = _CaseClauses;
    public static readonly int Enumerators = _Enumerators;
    public static readonly int Exprs = _Exprs;
    public static readonly int Generator = _Generator;
    public static readonly int Guard = _Guard;
    public static readonly int PostfixExpr = _PostfixExpr;
    public static readonly int SimpleExprDot = _SimpleExprDot;
    public static readonly int CallFunctionExpr = _CallFunctionExpr;
    public static readonly int SimpleExpr = _SimpleExpr;
    public static readonly int SingleExprBlockExpr = _SingleExprBlockExpr;
    public static readonly int SingleExprBraceExprLambda = _SingleExprBraceExprLambda;
    public static readonly int SingleExprLiteral = _SingleExprLiteral;
    public static readonly int SingleExprParExprs = _SingleExprParExprs;
    public static readonly int SingleExprPath = _SingleExprPath;
    public static readonly int SingleExprUnderscore = _SingleExprUnderscore;
    public static readonly int SingleSqlExpr = _SingleSqlExpr;
    public static readonly int SingleExprNew = _SingleExprNew;
    public static readonly int SingleExprNewClassTemplate = _SingleExprNewClassTemplate;
    public static readonly int SingleExprNewTemplateBody = _SingleExprNewTemplateBody;
    public static readonly int TailCallFunction = _TailCallFunction;
    public static readonly int TailExprArgumentExprs = _TailExprArgumentExprs;
    public static readonly int TailExprDotId = _TailExprDotId;
    public static readonly int TailExprTypeArgs = _TailExprTypeArgs;
    public static readonly int TailExprUnderscore = _TailExprUnderscore;
    public static readonly int InterpolatedBlock = _InterpolatedBlock;
    public static readonly int InterpolatedId = _InterpolatedId;
    public static readonly int InterpolatedString = _InterpolatedString;
    public static readonly int Interpolation = _Interpolation;
    public static readonly int Path1Id = _Path1Id;
    public static readonly int Path1SuperId = _Path1SuperId;
    public static readonly int Path1This = _Path1This;
    public static readonly int Path = _Path;
    public static readonly int ClassQualifier = _ClassQualifier;
    public static readonly int Ids = _Ids;
    public static readonly int QualId = _QualId;
    public static readonly int StableId = _StableId;
    public static readonly int ClassParam = _ClassParam;
    public static readonly int ClassParamClause = _ClassParamClause;
    public static readonly int ClassParamClauses = _ClassParamClauses;
    public static readonly int ClassParams = _ClassParams;
    public static readonly int ImplicitClassParams = _ImplicitClassParams;
    public static readonly int CompoundTypeAnnotType = _CompoundTypeAnnotType;
    public static readonly int CompoundTypeRefinement = _CompoundTypeRefinement;
    public static readonly int ExistentialDclType = _ExistentialDclType;
    public static readonly int ExistentialDclVal = _ExistentialDclVal;
    public static readonly int FunctionArgTypesInfixType = _FunctionArgTypesInfixType;
    public static readonly int FunctionArgTypesParamTypes = _FunctionArgTypesParamTypes;
    public static readonly int RefineStatDcl = _RefineStatDcl;
    public static readonly int RefineStatType = _RefineStatType;
    public static readonly int AnnotType = _AnnotType;
    public static readonly int ColonType = _ColonType;
    public static readonly int ExistentialClause = _ExistentialClause;
    public static readonly int IdCompoundType = _IdCompoundType;
    public static readonly int InfixType = _InfixType;
    public static readonly int LowerType = _LowerType;
    public static readonly int Refinement = _Refinement;
    public static readonly int TypeArgs = _TypeArgs;
    public static readonly int TypeParamClause = _TypeParamClause;
    public static readonly int Types = _Types;
    public static readonly int UpperType = _UpperType;
    public static readonly int VariantTypeParam = _VariantTypeParam;
    public static readonly int ViewType = _ViewType;
    public static readonly int SelfTypeId = _SelfTypeId;
    public static readonly int SelfTypeThis = _SelfTypeThis;
    public static readonly int SimpleTypeId = _SimpleTypeId;
    public static readonly int SimpleTypePathType = _SimpleTypePathType;
    public static readonly int SimpleTypeStableId = _SimpleTypeStableId;
    public static readonly int SimpleTypeTypeArgs = _SimpleTypeTypeArgs;
    public static readonly int SimpleTypeTypeBound = _SimpleTypeTypeBound;
    public static readonly int SimpleTypeTypes = _SimpleTypeTypes;
    public static readonly int TypeParamId = _TypeParamId;
    public static readonly int TypeParamUnderscore = _TypeParamUnderscore;
    public static readonly int TypeFunctionArgTypes = _TypeFunctionArgTypes;
    public static readonly int TypeInfixType = _TypeInfixType;
    public static readonly int ParamTypeLambda = _ParamTypeLambda;
    public static readonly int ParamTypeType = _ParamTypeType;
    public static readonly int ParamTypeTypeAsterix = _ParamTypeTypeAsterix;
    public static readonly int AssignExpr = _AssignExpr;
    public static readonly int ColonParamType = _ColonParamType;
    public static readonly int FunTypeParamClause = _FunTypeParamClause;
    public static readonly int ImplicitParams = _ImplicitParams;
    public static readonly int Param = _Param;
    public static readonly int ParamClause = _ParamClause;
    public static readonly int ParamClauses = _ParamClauses;
    /// <summary>
    /// Params (243) is the last compound mirror. Keyword on the next line starts the leaf mirrors
    /// at 244.
    /// </summary>
    public static readonly int Params = _Params;
    public static readonly int Keyword = _Keyword;
    public static readonly int With = _With;
    public static readonly int Comma = _Comma;
    public static readonly int Dot = _Dot;
    public static readonly int Punctuator = _Punctuator;
    public static readonly int Semi = _Semi;
    public static readonly int Vertical = _Vertical;
    public static readonly int Ident = _Ident;
    public static readonly int ImplicitOrLazy = _ImplicitOrLazy;
    public static readonly int LiteralValue = _LiteralValue;
    public static readonly int LocalModifierKeyword = _LocalModifierKeyword;
    public static readonly int Operator = _Operator;
    public static readonly int PlusOrMinusOperator = _PlusOrMinusOperator;
    public static readonly int ValOrVar = _ValOrVar;
    /// <summary>
    /// Rule-kind mirrors start at AccessModifier (258).
    /// </summary>
    public static readonly int AccessModifier = _AccessModifier;
    public static readonly int AccessQualifier = _AccessQualifier;
    public static readonly int Binding = _Binding;
    public static readonly int ImportSelector = _ImportSelector;
    public static readonly int ImportExpr = _ImportExpr;
    public static readonly int Modifier = _Modifier;
    public static readonly int TemplateStat = _TemplateStat;
    public static readonly int ClassTemplateOpt = _ClassTemplateOpt;
    public static readonly int ConstrExpr = _ConstrExpr;
    public static readonly int Dcl = _Dcl;
    public static readonly int Def = _Def;
    public static readonly int FunDefConstrClause = _FunDefConstrClause;
    public static readonly int FunDef = _FunDef;
    public static readonly int PatVarDef = _PatVarDef;
    public static readonly int TmplDef = _TmplDef;
    public static readonly int TopStat = _TopStat;
    public static readonly int TraitTemplateOpt = _TraitTemplateOpt;
    public static readonly int VarDef = _VarDef;
    public static readonly int ArgumentExprs = _ArgumentExprs;
    public static readonly int Ascription = _Ascription;
    public static readonly int BlockExpr = _BlockExpr;
    public static readonly int BlockStat = _BlockStat;
    public static readonly int DotIdTailExpr = _DotIdTailExpr;
    public static readonly int EnumeratorClause = _EnumeratorClause;
    public static readonly int Expr1 = _Expr1;
    public static readonly int TryClause = _TryClause;
    public static readonly int ExprLambda = _ExprLambda;
    public static readonly int Expr = _Expr;
    public static readonly int GeneratorClause = _GeneratorClause;
    public static readonly int PrefixOperatorExpr = _PrefixOperatorExpr;
    public static readonly int InfixExpr = _InfixExpr;
    public static readonly int PrefixExpr = _PrefixExpr;
    public static readonly int Pattern1 = _Pattern1;
    public static readonly int Pattern2 = _Pattern2;
    public static readonly int Patterns = _Patterns;
    public static readonly int SimplePattern = _SimplePattern;
    public static readonly int ResultExpr = _ResultExpr;
    public static readonly int ResultExprBlock = _ResultExprBlock;
    public static readonly int ResultExprBlockCompoundType = _ResultExprBlockCompoundType;
    public static readonly int SimpleExprBase = _SimpleExprBase;
    public static readonly int SingleExpr = _SingleExpr;
    public static readonly int SingleExprXmlExpr = _SingleExprXmlExpr;
    public static readonly int TailExpr = _TailExpr;
    public static readonly int InterpolationItem = _InterpolationItem;
    public static readonly int Compound = _Compound;
    public static readonly int Atom = _Atom;
    public static readonly int Path1 = _Path1;
    public static readonly int CompoundType = _CompoundType;
    public static readonly int ExistentialDcl = _ExistentialDcl;
    public static readonly int FunctionArgTypes = _FunctionArgTypes;
    public static readonly int RefineStat = _RefineStat;
    public static readonly int SelfType = _SelfType;
    public static readonly int SimpleType = _SimpleType;
    public static readonly int TypeParam = _TypeParam;
    public static readonly int Type = _Type;
    /// <summary>
    /// Last mirror, ParamType (313). A new kind needs both an internal constant above and a field
    /// here. Without the field, code outside the assembly cannot reach the number by name.
    /// </summary>
    public static readonly int ParamType = _ParamType;
    #endregion  
  }


}
#pragma warning disable CS1591
