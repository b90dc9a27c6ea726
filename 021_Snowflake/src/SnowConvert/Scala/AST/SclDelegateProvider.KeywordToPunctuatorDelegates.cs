/*
 * Turns a pair of numbers, a language extent and an AST type id, into a newly built delegate
 * object, and defines the delegate classes for five Scala node types. CreateDelegate is the
 * factory: extent 0 with an id from 0 to 257 yields a new nested delegate, and any other pair
 * throws. Each delegate defined here keeps a reference to the provider that built it. From each
 * hook it overrides, it calls the provider method named for its node type, passing the typed node
 * and the context straight through. Per-node behaviour therefore lives on the provider, and these
 * delegates hold no state beyond that one reference.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    

    abstract public partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Builds and returns a new delegate bound to this provider and to the given request,
        /// picked by the pair of numbers. Nothing is cached, so two calls with the same pair give
        /// two distinct objects that share one provider. Worked example: (0, 247) reaches the
        /// DotDelegate arm, whose hooks call VisitDot and its siblings on this instance. (0, 258)
        /// matches no arm, and (1, 0) never enters the inner switch; both end in
        /// InvalidOperationException.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // The outer switch has a single arm, extent 0. Any other extent, including negative
            // values, skips the inner table entirely and goes straight to the throw at the end of
            // the method.
            switch (languageExtent)
            {
                case 0:
                    // Under extent 0 the ids cover 0 through 257 with no gaps, 258 arms in all.
                    // Every arm returns directly, so none falls through to the next. C# matches
                    // case labels by value, not by the order they are written, so listing ids 244
                    // to 257 first behaves exactly as if they came after 243.
                    switch (astType)
                    {
                        // Id 244 is the first arm written but not the lowest id. It maps to
                        // KeywordDelegate, whose body appears further down.
                        case 244:
                            // Every arm passes this provider as owner, so the delegate can route
                            // its hooks back here. The request argument is handed on without
                            // change to the delegate's base constructor.
                            return new KeywordDelegate(this, request);
                        case 245:
                            return new WithDelegate(this, request);
                        case 246:
                            return new CommaDelegate(this, request);
                        case 247:
                            // Id 247 yields a DotDelegate; this is the arm taken in the worked
                            // example on CreateDelegate.
                            return new DotDelegate(this, request);
                        case 248:
                            // PunctuatorDelegate is built the same way as its neighbours, even
                            // though its declaration below overrides fewer hooks than the other
                            // four delegates defined here.
                            return new PunctuatorDelegate(this, request);
                        case 249:
                            return new SemiDelegate(this, request);
                        case 250:
                            return new VerticalDelegate(this, request);
                        case 251:
                            return new IdentDelegate(this, request);
                        case 252:
                            return new ImplicitOrLazyDelegate(this, request);
                        case 253:
                            return new LiteralValueDelegate(this, request);
                        case 254:
                            return new LocalModifierKeywordDelegate(this, request);
                        case 255:
                            return new OperatorDelegate(this, request);
                        case 256:
                            return new PlusOrMinusOperatorDelegate(this, request);
                        case 257:
                            return new ValOrVarDelegate(this, request);
                        // The numbering restarts at 0 here and climbs without gaps to 243. A new
                        // node type needs an id that no arm already uses: C# rejects a duplicate
                        // case label at compile time, so a clash cannot go unnoticed.
                        case 0:
                            // Id 0 is the lowest accepted value. A negative astType under extent 0
                            // matches nothing and reaches the break after the inner switch.
                            return new AccessModifierPrivateDelegate(this, request);
                        case 1:
                            return new AccessModifierProtectedDelegate(this, request);
                        case 2:
                            return new AccessQualifierIdDelegate(this, request);
                        case 3:
                            return new AccessQualifierThisDelegate(this, request);
                        case 4:
                            return new BindingIdDelegate(this, request);
                        case 5:
                            return new BindingUnderscoreDelegate(this, request);
                        case 6:
                            return new ImportSelectorIdDelegate(this, request);
                        case 7:
                            return new ImportSelectorLambdaIdDelegate(this, request);
                        case 8:
                            return new ImportSelectorLambdaUnderscoreDelegate(this, request);
                        case 9:
                            return new ImportSelectorUnderscoreDelegate(this, request);
                        case 10:
                            return new ImportExprIdDelegate(this, request);
                        case 11:
                            return new ImportExprImportSelectorDelegate(this, request);
                        case 12:
                            return new ImportExprUnderscoreDelegate(this, request);
                        case 13:
                            return new ImportSelectorsDelegate(this, request);
                        case 14:
                            return new ModifierAccessDelegate(this, request);
                        case 15:
                            return new ModifierLocalDelegate(this, request);
                        case 16:
                            return new ModifierOverrideDelegate(this, request);
                        case 17:
                            return new AnnotationDelegate(this, request);
                        case 18:
                            return new BindingsDelegate(this, request);
                        case 19:
                            return new ConstrAnnotationDelegate(this, request);
                        case 20:
                            return new ImportDelegate(this, request);
                        case 21:
                            return new TemplateBodyDelegate(this, request);
                        case 22:
                            return new TemplateStatDclDelegate(this, request);
                        case 23:
                            return new TemplateStatDefDelegate(this, request);
                        case 24:
                            return new TemplateStatExprDelegate(this, request);
                        case 25:
                            return new TemplateStatImportDelegate(this, request);
                        case 26:
                            return new ClassTemplateOptClassTemplateDelegate(this, request);
                        case 27:
                            return new ClassTemplateOptTemplateBodyDelegate(this, request);
                        case 28:
                            return new ConstrExprConstrBlockDelegate(this, request);
                        case 29:
                            return new ConstrExprSelfInvocationDelegate(this, request);
                        case 30:
                            return new SemiBlockStatDelegate(this, request);
                        case 31:
                            return new DclFunDclDelegate(this, request);
                        case 32:
                            return new DclTypeDclDelegate(this, request);
                        case 33:
                            return new DclValDclDelegate(this, request);
                        case 34:
                            return new DclVarDclDelegate(this, request);
                        case 35:
                            return new DefFunDefDelegate(this, request);
                        case 36:
                            return new DefPatVarDefDelegate(this, request);
                        case 37:
                            return new DefTmplDefDelegate(this, request);
                        case 38:
                            return new DefTypeDefDelegate(this, request);
                        case 39:
                            return new FunDefConstrBlockDelegate(this, request);
                        case 40:
                            return new FunDefConstrExprDelegate(this, request);
                        case 41:
                            return new FunDefBlockDelegate(this, request);
                        case 42:
                            return new FunDefConstrDelegate(this, request);
                        case 43:
                            return new FunDefExprDelegate(this, request);
                        case 44:
                            return new PatVarDefValDelegate(this, request);
                        case 45:
                            return new PatVarDefVarDelegate(this, request);
                        case 46:
                            return new ClassDefDelegate(this, request);
                        case 47:
                            return new ClassParentsDelegate(this, request);
                        case 48:
                            return new ClassTemplateDelegate(this, request);
                        case 49:
                            return new ConstrDelegate(this, request);
                        case 50:
                            return new ConstrBlockDelegate(this, request);
                        case 51:
                            return new EarlyDefDelegate(this, request);
                        case 52:
                            return new EarlyDefsDelegate(this, request);
                        case 53:
                            return new FunDclDelegate(this, request);
                        case 54:
                            return new FunSigDelegate(this, request);
                        case 55:
                            // Each arm has the same shape, so changing the table for one node type
                            // touches only its own line. Swapping two class names would compile
                            // but send nodes of one type to the other type's delegate.
                            return new NotebookDelegate(this, request);
                        case 56:
                            return new ObjectDefDelegate(this, request);
                        case 57:
                            return new PackageDelegate(this, request);
                        case 58:
                            return new PackageObjectDelegate(this, request);
                        case 59:
                            return new PackagingDelegate(this, request);
                        case 60:
                            return new PatDefDelegate(this, request);
                        case 61:
                            return new SelfInvocationDelegate(this, request);
                        case 62:
                            return new TopStatSeqDelegate(this, request);
                        case 63:
                            return new TraitDefDelegate(this, request);
                        case 64:
                            return new TraitParentsDelegate(this, request);
                        case 65:
                            return new TraitTemplateDelegate(this, request);
                        case 66:
                            return new TypeDclDelegate(this, request);
                        case 67:
                            return new TypeDefDelegate(this, request);
                        case 68:
                            return new UnitDelegate(this, request);
                        case 69:
                            return new ValDclDelegate(this, request);
                        case 70:
                            return new VarDclDelegate(this, request);
                        case 71:
                            return new WithAnnotTypeDelegate(this, request);
                        case 72:
                            return new TmplDefClassDefDelegate(this, request);
                        case 73:
                            return new TmplDefObjectDefDelegate(this, request);
                        case 74:
                            return new TmplDefTraitDefDelegate(this, request);
                        case 75:
                            return new TopStatCommentDelegate(this, request);
                        case 76:
                            return new TopStatImportDelegate(this, request);
                        case 77:
                            return new TopStatPackageObjectDelegate(this, request);
                        case 78:
                            return new TopStatPackagingDelegate(this, request);
                        case 79:
                            return new TopStatScriptDelegate(this, request);
                        case 80:
                            return new TopStatTmplDefDelegate(this, request);
                        case 81:
                            return new TraitTemplateOptTemplateBodyDelegate(this, request);
                        case 82:
                            return new TraitTemplateOptTraitTemplateDelegate(this, request);
                        case 83:
                            return new VarDefIdsTypeDelegate(this, request);
                        case 84:
                            return new VarDefPatDefDelegate(this, request);
                        case 85:
                            return new ArgumentExprsBlockExprDelegate(this, request);
                        case 86:
                            return new ArgumentExprsPostfixExprDelegate(this, request);
                        case 87:
                            return new BraceArgumentExprsDelegate(this, request);
                        case 88:
                            return new ExprsCommaDelegate(this, request);
                        case 89:
                            return new ParArgumentExprsDelegate(this, request);
                        case 90:
                            return new AscriptionAnnotationDelegate(this, request);
                        case 91:
                            return new AscriptionInfixTypeDelegate(this, request);
                        case 92:
                            return new AscriptionUnderscoreAsteriskDelegate(this, request);
                        case 93:
                            return new BinaryIdentExprDelegate(this, request);
                        case 94:
                            return new BlockExprBlockDelegate(this, request);
                        case 95:
                            return new BlockExprBlockForLambdaDelegate(this, request);
                        case 96:
                            return new BlockExprCaseClauseDelegate(this, request);
                        case 97:
                            return new BlockStatDefDelegate(this, request);
                        case 98:
                            return new BlockStatExpr1Delegate(this, request);
                        case 99:
                            return new BlockStatImportDelegate(this, request);
                        case 100:
                            return new BlockStatTmplDefDelegate(this, request);
                        case 101:
                            return new DotIdTailDelegate(this, request);
                        case 102:
                            return new DotIdTailExprArgumentExprDelegate(this, request);
                        case 103:
                            return new DotIdTailExprDotIdDelegate(this, request);
                        case 104:
                            return new EnumeratorClauseBraceDelegate(this, request);
                        case 105:
                            return new EnumeratorClauseParDelegate(this, request);
                        case 106:
                            return new ForExpr1Delegate(this, request);
                        case 107:
                            return new ElseClauseDelegate(this, request);
                        case 108:
                            return new IfExpr1Delegate(this, request);
                        case 109:
                            return new Expr1PostfixAscriptionDelegate(this, request);
                        case 110:
                            return new Expr1PostfixExprDelegate(this, request);
                        case 111:
                            return new Expr1PostfixMatchDelegate(this, request);
                        case 112:
                            return new ArgAssignExpr1Delegate(this, request);
                        case 113:
                            return new DoExpr1Delegate(this, request);
                        case 114:
                            return new IdAssignExpr1Delegate(this, request);
                        case 115:
                            return new ReturnExpr1Delegate(this, request);
                        case 116:
                            return new ThrowExpr1Delegate(this, request);
                        case 117:
                            return new WhileExpr1Delegate(this, request);
                        case 118:
                            return new CatchClauseDelegate(this, request);
                        case 119:
                            return new FinallyClauseDelegate(this, request);
                        case 120:
                            return new TryExpr1Delegate(this, request);
                        case 121:
                            return new TryClauseBlockDelegate(this, request);
                        case 122:
                            return new TryClauseExprDelegate(this, request);
                        case 123:
                            return new ExprLambdaBindingsDelegate(this, request);
                        case 124:
                            return new ExprLambdaIdDelegate(this, request);
                        case 125:
                            return new ExprLambdaUnderscoreDelegate(this, request);
                        case 126:
                            return new ExprExpr1Delegate(this, request);
                        case 127:
                            return new GeneratorGuardDelegate(this, request);
                        case 128:
                            return new GeneratorPattern1Delegate(this, request);
                        case 129:
                            return new BitNotDelegate(this, request);
                        case 130:
                            return new NegativeDelegate(this, request);
                        case 131:
                            return new NotDelegate(this, request);
                        case 132:
                            return new PositiveDelegate(this, request);
                        case 133:
                            return new PrefixSimpleExprDelegate(this, request);
                        case 134:
                            return new Pattern1IdDelegate(this, request);
                        case 135:
                            return new Pattern1Pattern2Delegate(this, request);
                        case 136:
                            return new Pattern1UnderscoreDelegate(this, request);
                        case 137:
                            return new Pattern2IdDelegate(this, request);
                        case 138:
                            return new Pattern2Pattern3Delegate(this, request);
                        case 139:
                            return new IdSimplePatternDelegate(this, request);
                        case 140:
                            return new Pattern3Delegate(this, request);
                        case 141:
                            return new PatternsPatternDelegate(this, request);
                        case 142:
                            return new PatternsWildcardDelegate(this, request);
                        case 143:
                            return new CommaPatternsDelegate(this, request);
                        case 144:
                            return new IdAtDelegate(this, request);
                        case 145:
                            return new PatternDelegate(this, request);
                        case 146:
                            return new PatternsCommaDelegate(this, request);
                        case 147:
                            return new SimplePatternLiteralDelegate(this, request);
                        case 148:
                            return new SimplePatternPatternsDelegate(this, request);
                        case 149:
                            return new SimplePatternStableIdDelegate(this, request);
                        case 150:
                            return new SimplePatternStableIdPatternsDelegate(this, request);
                        case 151:
                            return new SimplePatternStableIdPatternsWildcardDelegate(this, request);
                        case 152:
                            return new SimplePatternUnderscoreDelegate(this, request);
                        case 153:
                            return new ResultExprBlockBindingsDelegate(this, request);
                        case 154:
                            return new ResultExprBlockCompoundTypeIdDelegate(this, request);
                        case 155:
                            return new ResultExprBlockCompoundTypeUnderscoreDelegate(this, request);
                        case 156:
                            return new ResultExprExpr1Delegate(this, request);
                        case 157:
                            return new BlockDelegate(this, request);
                        case 158:
                            return new CaseClauseDelegate(this, request);
                        case 159:
                            return new CaseClausesDelegate(this, request);
                        case 160:
                            return new EnumeratorsDelegate(this, request);
                        case 161:
                            return new ExprsDelegate(this, request);
                        case 162:
                            return new GeneratorDelegate(this, request);
                        case 163:
                            return new GuardDelegate(this, request);
                        case 164:
                            return new PostfixExprDelegate(this, request);
                        case 165:
                            return new SimpleExprDotDelegate(this, request);
                        case 166:
                            return new CallFunctionExprDelegate(this, request);
                        case 167:
                            return new SimpleExprDelegate(this, request);
                        case 168:
                            return new SingleExprBlockExprDelegate(this, request);
                        case 169:
                            return new SingleExprBraceExprLambdaDelegate(this, request);
                        case 170:
                            return new SingleExprLiteralDelegate(this, request);
                        case 171:
                            return new SingleExprParExprsDelegate(this, request);
                        case 172:
                            return new SingleExprPathDelegate(this, request);
                        case 173:
                            return new SingleExprUnderscoreDelegate(this, request);
                        case 174:
                            return new SingleSqlExprDelegate(this, request);
                        case 175:
                            return new SingleExprNewDelegate(this, request);
                        case 176:
                            return new SingleExprNewClassTemplateDelegate(this, request);
                        case 177:
                            return new SingleExprNewTemplateBodyDelegate(this, request);
                        case 178:
                            return new TailCallFunctionDelegate(this, request);
                        case 179:
                            return new TailExprArgumentExprsDelegate(this, request);
                        case 180:
                            return new TailExprDotIdDelegate(this, request);
                        case 181:
                            return new TailExprTypeArgsDelegate(this, request);
                        case 182:
                            return new TailExprUnderscoreDelegate(this, request);
                        case 183:
                            return new InterpolatedBlockDelegate(this, request);
                        case 184:
                            return new InterpolatedIdDelegate(this, request);
                        case 185:
                            return new InterpolatedStringDelegate(this, request);
                        case 186:
                            return new InterpolationDelegate(this, request);
                        case 187:
                            return new Path1IdDelegate(this, request);
                        case 188:
                            return new Path1SuperIdDelegate(this, request);
                        case 189:
                            return new Path1ThisDelegate(this, request);
                        case 190:
                            return new PathDelegate(this, request);
                        case 191:
                            return new ClassQualifierDelegate(this, request);
                        case 192:
                            return new IdsDelegate(this, request);
                        case 193:
                            return new QualIdDelegate(this, request);
                        case 194:
                            return new StableIdDelegate(this, request);
                        case 195:
                            return new ClassParamDelegate(this, request);
                        case 196:
                            return new ClassParamClauseDelegate(this, request);
                        case 197:
                            return new ClassParamClausesDelegate(this, request);
                        case 198:
                            return new ClassParamsDelegate(this, request);
                        case 199:
                            return new ImplicitClassParamsDelegate(this, request);
                        case 200:
                            return new CompoundTypeAnnotTypeDelegate(this, request);
                        case 201:
                            return new CompoundTypeRefinementDelegate(this, request);
                        case 202:
                            return new ExistentialDclTypeDelegate(this, request);
                        case 203:
                            return new ExistentialDclValDelegate(this, request);
                        case 204:
                            return new FunctionArgTypesInfixTypeDelegate(this, request);
                        case 205:
                            return new FunctionArgTypesParamTypesDelegate(this, request);
                        case 206:
                            return new RefineStatDclDelegate(this, request);
                        case 207:
                            return new RefineStatTypeDelegate(this, request);
                        case 208:
                            return new AnnotTypeDelegate(this, request);
                        case 209:
                            return new ColonTypeDelegate(this, request);
                        case 210:
                            return new ExistentialClauseDelegate(this, request);
                        case 211:
                            return new IdCompoundTypeDelegate(this, request);
                        case 212:
                            return new InfixTypeDelegate(this, request);
                        case 213:
                            return new LowerTypeDelegate(this, request);
                        case 214:
                            return new RefinementDelegate(this, request);
                        case 215:
                            return new TypeArgsDelegate(this, request);
                        case 216:
                            return new TypeParamClauseDelegate(this, request);
                        case 217:
                            return new TypesDelegate(this, request);
                        case 218:
                            return new UpperTypeDelegate(this, request);
                        case 219:
                            return new VariantTypeParamDelegate(this, request);
                        case 220:
                            return new ViewTypeDelegate(this, request);
                        case 221:
                            return new SelfTypeIdDelegate(this, request);
                        case 222:
                            return new SelfTypeThisDelegate(this, request);
                        case 223:
                            return new SimpleTypeIdDelegate(this, request);
                        case 224:
                            return new SimpleTypePathTypeDelegate(this, request);
                        case 225:
                            return new SimpleTypeStableIdDelegate(this, request);
                        case 226:
                            return new SimpleTypeTypeArgsDelegate(this, request);
                        case 227:
                            return new SimpleTypeTypeBoundDelegate(this, request);
                        case 228:
                            return new SimpleTypeTypesDelegate(this, request);
                        case 229:
                            return new TypeParamIdDelegate(this, request);
                        case 230:
                            return new TypeParamUnderscoreDelegate(this, request);
                        case 231:
                            return new TypeFunctionArgTypesDelegate(this, request);
                        case 232:
                            return new TypeInfixTypeDelegate(this, request);
                        case 233:
                            return new ParamTypeLambdaDelegate(this, request);
                        case 234:
                            return new ParamTypeTypeDelegate(this, request);
                        case 235:
                            return new ParamTypeTypeAsterixDelegate(this, request);
                        case 236:
                            return new AssignExprDelegate(this, request);
                        case 237:
                            return new ColonParamTypeDelegate(this, request);
                        case 238:
                            return new FunTypeParamClauseDelegate(this, request);
                        case 239:
                            return new ImplicitParamsDelegate(this, request);
                        case 240:
                            return new ParamDelegate(this, request);
                        case 241:
                            return new ParamClauseDelegate(this, request);
                        case 242:
                            return new ParamClausesDelegate(this, request);
                        case 243:
                            // Id 243 closes the 0-based run; the next id, 244, is the first arm
                            // written at the top of this switch. Together the two runs leave no
                            // unassigned value between 0 and 257.
                            return new ParamsDelegate(this, request);

                    }
                    // Reached only when the extent is 0 but astType matches no arm, for example
                    // 258 or -1. Break leaves the outer switch, so control falls to the shared
                    // throw instead of returning a null delegate.
                    break;

            }

            // A single exit serves both failure paths: an unknown extent, and an unknown id under
            // extent 0. The exception is created without a message, so the caller learns neither
            // the extent nor the id that failed. Callers should only ask for pairs that appear in
            // the table above.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Adapter for SclKeyword nodes. The generic AstDelegate base supplies hook points already
        /// typed to SclKeyword, and this class overrides all five of them. Each override calls the
        /// provider method whose name ends in Keyword. CreateDelegate builds it for extent 0, id
        /// 244.
        /// </summary>
        private class KeywordDelegate : AstDelegate<SclKeyword, TContext>
        {
            /// <summary>
            /// The provider that created this delegate. It is set once in the constructor, is never
            /// reassigned because it is readonly, and is read by every hook below.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base constructor untouched, and the owner is kept for
            /// dispatch. Owner is not checked for null here; a null owner would only surface as a
            /// NullReferenceException the first time a hook runs.
            /// </summary>
            public KeywordDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitKeyword with the same node and context. When this hook runs is
            /// decided by the AstDelegate base, not by this class.
            /// </summary>
            protected override void Visit(SclKeyword node, TContext ctx)
            {
                this.owner.VisitKeyword(node, ctx);
            }
            /// <summary>
            /// Relays to BeforeChildrenKeyword. The ctx argument is passed as received, so if
            /// TContext is a reference type, anything the provider writes into it here is visible
            /// to the later hooks for the same visit.
            /// </summary>
            protected override void BeforeChildren(SclKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenKeyword(node, ctx);
            }
            /// <summary>
            /// Relays to AfterChildrenKeyword, the counterpart of the BeforeChildren forward above.
            /// Any pairing of work between the two belongs in the provider methods, since this
            /// class keeps nothing between calls.
            /// </summary>
            protected override void AfterChildren(SclKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenKeyword(node, ctx);
            }
            /// <summary>
            /// Relays to EnterNodeKeyword. The node is already typed as SclKeyword by the generic
            /// base, so the provider method receives it without any cast.
            /// </summary>
            protected override void EnterNode(SclKeyword node, TContext ctx)
            {
                this.owner.EnterNodeKeyword(node, ctx);
            }
            /// <summary>
            /// Relays to ExitNodeKeyword. An exception thrown by the provider method passes
            /// straight through, because nothing here catches it.
            /// </summary>
            protected override void ExitNode(SclKeyword node, TContext ctx)
            {
                this.owner.ExitNodeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SclWith nodes, produced by CreateDelegate for id 245. Its shape matches
        /// KeywordDelegate: five overrides, each a single call to a With-suffixed provider method.
        /// </summary>
        private class WithDelegate : AstDelegate<SclWith, TContext>
        {
            /// <summary>
            /// Back-reference to the creating provider. It is the only state the delegate holds, so
            /// one provider can safely have many WithDelegate instances at once.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner after the base constructor has consumed the request. The owner
            /// arrives as CreateDelegate's this, so every arm in that factory passes the provider
            /// itself.
            /// </summary>
            public WithDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitWith on the owner. A provider wanting custom handling for SclWith nodes
            /// changes that method, not this override.
            /// </summary>
            protected override void Visit(SclWith node, TContext ctx)
            {
                this.owner.VisitWith(node, ctx);
            }
            /// <summary>
            /// Calls BeforeChildrenWith on the owner, with the node and context passed through
            /// unchanged.
            /// </summary>
            protected override void BeforeChildren(SclWith node, TContext ctx)
            {
                this.owner.BeforeChildrenWith(node, ctx);
            }
            /// <summary>
            /// Calls AfterChildrenWith on the owner. The result is void, so nothing flows back to
            /// the base from this hook.
            /// </summary>
            protected override void AfterChildren(SclWith node, TContext ctx)
            {
                this.owner.AfterChildrenWith(node, ctx);
            }
            /// <summary>
            /// Calls EnterNodeWith on the owner; this is a pure relay with no added logic.
            /// </summary>
            protected override void EnterNode(SclWith node, TContext ctx)
            {
                this.owner.EnterNodeWith(node, ctx);
            }
            /// <summary>
            /// Calls ExitNodeWith on the owner, finishing the set of five With forwards.
            /// </summary>
            protected override void ExitNode(SclWith node, TContext ctx)
            {
                this.owner.ExitNodeWith(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SclComma nodes, built by CreateDelegate for id 246. Every hook is forwarded
        /// to the provider's Comma-suffixed method with the node and context unchanged.
        /// </summary>
        private class CommaDelegate : AstDelegate<SclComma, TContext>
        {
            /// <summary>
            /// The provider this delegate reports to, fixed at construction and read in each hook
            /// below.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands the request to the AstDelegate base constructor and keeps the owner. No other
            /// setup happens, so a CommaDelegate is ready to use as soon as it is constructed.
            /// </summary>
            public CommaDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Dispatches to VisitComma. The node parameter is typed SclComma, so the base delivers
            /// only comma nodes to this override.
            /// </summary>
            protected override void Visit(SclComma node, TContext ctx)
            {
                this.owner.VisitComma(node, ctx);
            }
            /// <summary>
            /// Dispatches to BeforeChildrenComma on the owner.
            /// </summary>
            protected override void BeforeChildren(SclComma node, TContext ctx)
            {
                this.owner.BeforeChildrenComma(node, ctx);
            }
            /// <summary>
            /// Dispatches to AfterChildrenComma on the owner, the match for the BeforeChildren
            /// forward above.
            /// </summary>
            protected override void AfterChildren(SclComma node, TContext ctx)
            {
                this.owner.AfterChildrenComma(node, ctx);
            }
            /// <summary>
            /// Dispatches to EnterNodeComma on the owner, with ctx passed exactly as received.
            /// </summary>
            protected override void EnterNode(SclComma node, TContext ctx)
            {
                this.owner.EnterNodeComma(node, ctx);
            }
            /// <summary>
            /// Dispatches to ExitNodeComma on the owner; as in the other hooks, any exception from
            /// the provider goes straight to the caller.
            /// </summary>
            protected override void ExitNode(SclComma node, TContext ctx)
            {
                this.owner.ExitNodeComma(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SclDot nodes, created for id 247 (the case traced in the CreateDelegate
        /// example). It overrides all five hooks, each calling the matching Dot-suffixed method on
        /// the provider.
        /// </summary>
        private class DotDelegate : AstDelegate<SclDot, TContext>
        {
            /// <summary>
            /// The creating provider, kept so the hooks can call back into it. Because it is
            /// readonly, a delegate cannot be moved to another provider after construction.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request to the base and records the owner. This is the same two-step
            /// setup used by every delegate defined here.
            /// </summary>
            public DotDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Routes to VisitDot with the node and context unchanged.
            /// </summary>
            protected override void Visit(SclDot node, TContext ctx)
            {
                this.owner.VisitDot(node, ctx);
            }
            /// <summary>
            /// Routes to BeforeChildrenDot; the delegate adds no checks of its own before the call.
            /// </summary>
            protected override void BeforeChildren(SclDot node, TContext ctx)
            {
                this.owner.BeforeChildrenDot(node, ctx);
            }
            /// <summary>
            /// Routes to AfterChildrenDot. Any state carried from the BeforeChildren call is up to
            /// the provider, because this class keeps none.
            /// </summary>
            protected override void AfterChildren(SclDot node, TContext ctx)
            {
                this.owner.AfterChildrenDot(node, ctx);
            }
            /// <summary>
            /// Routes to EnterNodeDot, passing the SclDot node that the typed base delivered.
            /// </summary>
            protected override void EnterNode(SclDot node, TContext ctx)
            {
                this.owner.EnterNodeDot(node, ctx);
            }
            /// <summary>
            /// Routes to ExitNodeDot, the last of the five Dot forwards.
            /// </summary>
            protected override void ExitNode(SclDot node, TContext ctx)
            {
                this.owner.ExitNodeDot(node, ctx);
            }
        }

        private partial class PunctuatorDelegate : AstDelegate<SclPunctuator, TContext>
        {
            /// <summary>
            /// Back-reference for PunctuatorDelegate, the adapter built for id 248. This
            /// declaration overrides three hooks: Visit, BeforeChildren and AfterChildren. How
            /// EnterNode and ExitNode behave for SclPunctuator nodes is therefore not set by the
            /// members written here.
            /// </summary>
            private readonly SclDelegateProvider<TContext> owner;

            /// <summary>
            /// Same setup as the other delegates: the request goes to the base constructor, and the
            /// owner is stored for the three forwards below.
            /// </summary>
            public PunctuatorDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPunctuator with the typed node and the untouched context.
            /// </summary>
            protected override void Visit(SclPunctuator node, TContext ctx)
            {
                this.owner.VisitPunctuator(node, ctx);
            }
            /// <summary>
            /// Forwards to BeforeChildrenPunctuator on the owning provider.
            /// </summary>
            protected override void BeforeChildren(SclPunctuator node, TContext ctx)
            {
                this.owner.BeforeChildrenPunctuator(node, ctx);
            }
            /// <summary>
            /// Forwards to AfterChildrenPunctuator on the owning provider. This is the last hook
            /// this declaration of PunctuatorDelegate provides.
            /// </summary>
            protected override void AfterChildren(SclPunctuator node, TContext ctx)
            {
                this.owner.AfterChildrenPunctuator(node, ctx);
            }
        }
    }
}
