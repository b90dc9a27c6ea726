#pragma warning disable 109
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
    [ExcludeFromCodeCoverage]
    [DelegateProviderBase.DelegateProviderRoot(0, 306)]
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Overrides the base factory. languageExtent is checked first, and astType is switched on
        /// only when the extent is 0. Each successful call builds a fresh object, so two calls with
        /// the same arguments return two distinct instances, and nothing in this method caches
        /// them. The declared return type is the interface IAstDelegate&lt;TContext&gt;, so callers
        /// see only that contract while the concrete class fixes the node type. Example:
        /// CreateDelegate(0, 5, r) returns a new ArgumentsDelegate built with this provider and r.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // A nonzero extent, negative or positive, skips the switch and reaches the throw at
            // the end. For example, CreateDelegate(1, 0, r) throws even though astType 0 has a
            // mapping, because the mappings exist only under extent 0.
            if (languageExtent == 0)
            {
                // The case labels are not in numeric order, and in a C# switch that does not
                // matter: a label is matched by its value, not its position. Together the labels
                // cover every integer from 0 through 305 with no gap, which is 306 values, the
                // same number as the second argument of the DelegateProviderRoot attribute on the
                // class. The compiler rejects duplicate labels, so each value maps to exactly one
                // class. There is no default, so a value outside 0 to 305 leaves the switch
                // without a match.
                switch (astType)
                {
                    // The lowest value, 0, selects SimpleArgumentDelegate, the one delegate class
                    // whose definition follows this method.
                    case 0:
                        // Every case has the same shape. The constructor takes this provider,
                        // which the delegate stores to route its hooks back here, and the request,
                        // which goes on to the AstDelegate base constructor. Each case returns at
                        // once, so no case falls through to the next.
                        return new SimpleArgumentDelegate(this, request);

                    case 1:
                        return new ArgNamedExprDelegate(this, request);

                    case 2:
                        return new ArgsExprsDelegate(this, request);

                    case 3:
                        return new ArgsKwargsDelegate(this, request);

                    case 4:
                        return new ArgStarExprDelegate(this, request);

                    case 5:
                        return new ArgumentsDelegate(this, request);

                    case 6:
                        return new CommaKwargsDelegate(this, request);

                    case 7:
                        return new DoubleStarExprDelegate(this, request);

                    case 8:
                        return new KwargDelegate(this, request);

                    case 9:
                        return new KwargOrDoubleStarDoubleStarDelegate(this, request);

                    case 10:
                        return new KwargOrDoubleStarKwargDelegate(this, request);

                    case 11:
                        return new KwargOrStarKwargDelegate(this, request);

                    case 12:
                        return new KwargOrStarStarDelegate(this, request);

                    case 13:
                        return new KwargsDoubleStarDelegate(this, request);

                    case 14:
                        return new KwargsDoubleStarSeqDelegate(this, request);

                    case 15:
                        return new KwargsStarDelegate(this, request);

                    case 16:
                        return new KwargsStarDoubleStarDelegate(this, request);

                    case 17:
                        return new KwargsStarSeqDelegate(this, request);

                    case 18:
                        return new StarredExprDelegate(this, request);

                    case 19:
                        return new DelTPrimaryBracedSlicesDelegate(this, request);

                    case 20:
                        return new DelTPrimaryDotNameDelegate(this, request);

                    case 21:
                        return new DelTAtomTargetDelegate(this, request);

                    case 22:
                        return new DelTAtomTargetsBDelegate(this, request);

                    case 23:
                        return new DelTAtomTargetsPDelegate(this, request);

                    case 24:
                        return new DelTNameDelegate(this, request);

                    case 25:
                        return new BracedSlicesDelegate(this, request);

                    case 26:
                        return new DelTargetsDelegate(this, request);

                    case 27:
                        return new DotNameDelegate(this, request);

                    case 28:
                        return new StarTargetsListSeqDelegate(this, request);

                    case 29:
                        return new TPrimaryBracedSlicesDelegate(this, request);

                    case 30:
                        return new TPrimaryDotNameDelegate(this, request);

                    case 31:
                        return new SingleSubsAttribTargetBraceDelegate(this, request);

                    case 32:
                        return new SingleSubsAttribTargetDotDelegate(this, request);

                    case 33:
                        return new SingleTargetNameDelegate(this, request);

                    case 34:
                        return new SingleTargetPSingleDelegate(this, request);

                    case 35:
                        return new SingleTargetSingleSubscriptDelegate(this, request);

                    case 36:
                        return new StarAtomBStarDelegate(this, request);

                    case 37:
                        return new StarAtomNameDelegate(this, request);

                    case 38:
                        return new StarAtomPStarDelegate(this, request);

                    case 39:
                        return new StarAtomPTargetDelegate(this, request);

                    case 40:
                        return new StarTargetStarDelegate(this, request);

                    case 41:
                        return new StarTargetWithStarAtomDelegate(this, request);

                    case 42:
                        return new StarTargetsSeqDelegate(this, request);

                    case 43:
                        return new StarTargetsSingleDelegate(this, request);

                    case 44:
                        return new StarTargetsTupleSequenceDelegate(this, request);

                    case 45:
                        return new StarTargetsTupleSingleDelegate(this, request);

                    case 46:
                        return new TWSABraceDelegate(this, request);

                    case 47:
                        return new TWSADotDelegate(this, request);

                    case 48:
                        return new TWSAStarDelegate(this, request);

                    case 49:
                        return new TPrimaryDelegate(this, request);

                    case 50:
                        return new TPSBracedSlicesDelegate(this, request);

                    case 51:
                        return new TPSDotNameDelegate(this, request);

                    case 52:
                        return new TPSGenExpDelegate(this, request);

                    case 53:
                        return new TPSParDelegate(this, request);

                    case 54:
                        return new GroupNamedExprDelegate(this, request);

                    case 55:
                        return new GroupYieldExprDelegate(this, request);

                    case 56:
                        return new AtomEllipsisDelegate(this, request);

                    case 57:
                        return new AtomGenExpDelegate(this, request);

                    case 58:
                        return new AtomGroupDelegate(this, request);

                    case 59:
                        return new AtomLiteralDelegate(this, request);

                    case 60:
                        return new AtomNameDelegate(this, request);

                    case 61:
                        return new AtomStringsDelegate(this, request);

                    // Values 282 to 290 sit here between 61 and 62. Their position has no effect
                    // on lookup, so 283 still reaches CompareOperatorDelegate wherever its label
                    // is written.
                    case 282:
                        return new AssignOperatorDelegate(this, request);

                    case 283:
                        return new CompareOperatorDelegate(this, request);

                    case 284:
                        return new DotOrEllipsisPunctuatorDelegate(this, request);

                    case 285:
                        return new FactorOperatorDelegate(this, request);

                    case 286:
                        return new LiteralDelegate(this, request);

                    case 287:
                        return new LiteralStringDelegate(this, request);

                    case 288:
                        return new ShiftOperatorDelegate(this, request);

                    case 289:
                        return new SumOperatorDelegate(this, request);

                    // 290 ends the out-of-sequence block; the next label goes back to 62.
                    case 290:
                        return new TermOperatorDelegate(this, request);

                    // Numbering resumes at 62 and runs upward in order to 161, so apart from the
                    // block just before it, the values from 0 to 161 can be read in sequence.
                    case 62:
                        return new DictDelegate(this, request);

                    case 63:
                        return new DoubleStarKvpairDoubleDelegate(this, request);

                    case 64:
                        return new DoubleStarKvpairPairDelegate(this, request);

                    case 65:
                        return new DoubleStarKvpairsDelegate(this, request);

                    case 66:
                        return new KvpairDelegate(this, request);

                    case 67:
                        return new AddDelegate(this, request);

                    case 68:
                        return new BinAndDelegate(this, request);

                    case 69:
                        return new BinOrDelegate(this, request);

                    case 70:
                        return new DistinctDelegate(this, request);

                    case 71:
                        return new DivisionDelegate(this, request);

                    case 72:
                        return new EqDelegate(this, request);

                    case 73:
                        return new FloorDivisionDelegate(this, request);

                    case 74:
                        return new GreaterThanDelegate(this, request);

                    case 75:
                        return new GreaterThanOrEqualDelegate(this, request);

                    case 76:
                        return new InDelegate(this, request);

                    case 77:
                        return new IsDelegate(this, request);

                    case 78:
                        return new LessThanDelegate(this, request);

                    case 79:
                        return new LessThanOrEqualDelegate(this, request);

                    case 80:
                        return new ModuloDelegate(this, request);

                    case 81:
                        return new SubstractionDelegate(this, request);

                    case 82:
                        return new DictExprDelegate(this, request);

                    case 83:
                        return new ExprAtomExprDelegate(this, request);

                    case 84:
                        return new ListExprDelegate(this, request);

                    case 85:
                        return new SimpleLiteralExprDelegate(this, request);

                    case 86:
                        return new SingleAccessDelegate(this, request);

                    case 87:
                        return new TupleExprDelegate(this, request);

                    case 88:
                        return new DoubleStarFactorDelegate(this, request);

                    case 89:
                        return new FactorOpDelegate(this, request);

                    case 90:
                        return new FactorPowerDelegate(this, request);

                    case 91:
                        return new PowerDelegate(this, request);

                    case 92:
                        return new SumOpTermDelegate(this, request);

                    case 93:
                        return new SumTermDelegate(this, request);

                    case 94:
                        return new TermFactorDelegate(this, request);

                    case 95:
                        return new TermOpFactorDelegate(this, request);

                    case 96:
                        return new BitwiseAndOpShiftDelegate(this, request);

                    case 97:
                        return new BitwiseAndShiftDelegate(this, request);

                    case 98:
                        return new BitwiseOrOpXorDelegate(this, request);

                    case 99:
                        return new BitwiseOrXorDelegate(this, request);

                    case 100:
                        return new BitwiseXorAndDelegate(this, request);

                    case 101:
                        return new BitwiseXorOpAndDelegate(this, request);

                    case 102:
                        return new ShiftExprOpSumDelegate(this, request);

                    case 103:
                        return new ShiftExprSumDelegate(this, request);

                    case 104:
                        return new CompareOpDelegate(this, request);

                    case 105:
                        return new CompareOpBitwiseOrPairDelegate(this, request);

                    case 106:
                        return new ComparisonDelegate(this, request);

                    case 107:
                        return new ConjunctionDelegate(this, request);

                    case 108:
                        return new DisjunctionDelegate(this, request);

                    case 109:
                        return new ExprDisjunctionDelegate(this, request);

                    case 110:
                        return new IfDisjunctionDelegate(this, request);

                    case 111:
                        return new InversionComparisonDelegate(this, request);

                    case 112:
                        return new InversionNotDelegate(this, request);

                    case 113:
                        return new PrimaryDelegate(this, request);

                    case 114:
                        return new LambdaKwdsDelegate(this, request);

                    case 115:
                        return new LambdaParamDelegate(this, request);

                    case 116:
                        return new LambdaParamMaybeDefaultDelegate(this, request);

                    case 117:
                        return new LambdaParamNoDefaultDelegate(this, request);

                    case 118:
                        return new LambdaParamsStarEtcDelegate(this, request);

                    case 119:
                        return new LambdaParamWithDefaultDelegate(this, request);

                    case 120:
                        return new LambdaSlashNoDefaultDelegate(this, request);

                    case 121:
                        return new LambdaSlashWithDefaultDelegate(this, request);

                    case 122:
                        return new LambdaStarEtcKwdsDelegate(this, request);

                    case 123:
                        return new LambdaStarEtcStarDelegate(this, request);

                    case 124:
                        return new LambdaStarEtcStarCommaDelegate(this, request);

                    case 125:
                        return new ForIfClauseDelegate(this, request);

                    case 126:
                        return new ForIfClausesDelegate(this, request);

                    case 127:
                        return new GenExpDelegate(this, request);

                    case 128:
                        return new NamedExprExprDelegate(this, request);

                    case 129:
                        return new NamedExprNameDelegate(this, request);

                    case 130:
                        return new AtomDictDelegate(this, request);

                    case 131:
                        return new AtomDictCompDelegate(this, request);

                    case 132:
                        return new AtomListDelegate(this, request);

                    case 133:
                        return new AtomListCompDelegate(this, request);

                    case 134:
                        return new AtomSetDelegate(this, request);

                    case 135:
                        return new AtomSetCompDelegate(this, request);

                    case 136:
                        return new AtomTupleDelegate(this, request);

                    case 137:
                        return new EmbededExprDelegate(this, request);

                    case 138:
                        return new ExprsDelegate(this, request);

                    case 139:
                        return new StarBitwiseOrDelegate(this, request);

                    // Example: CreateDelegate(0, 140, r) lands here and returns a new
                    // UnsupportedExprDelegate. Its construction is identical to its neighbours',
                    // so only the class chosen differs.
                    case 140:
                        return new UnsupportedExprDelegate(this, request);

                    case 141:
                        return new StarExprExprDelegate(this, request);

                    case 142:
                        return new StarExprStarDelegate(this, request);

                    case 143:
                        return new StarNamedExprsDelegate(this, request);

                    case 144:
                        return new StarNameExprNamedDelegate(this, request);

                    case 145:
                        return new StarNameExprStarDelegate(this, request);

                    case 146:
                        return new ArgumentListDelegate(this, request);

                    case 147:
                        return new MemberAccessExprDelegate(this, request);

                    case 148:
                        return new SubscriptExprDelegate(this, request);

                    case 149:
                        return new TrailerExprSeqDelegate(this, request);

                    case 150:
                        return new YieldExprFromDelegate(this, request);

                    case 151:
                        return new YieldExprStarDelegate(this, request);

                    case 152:
                        return new DictCompDelegate(this, request);

                    case 153:
                        return new ListCompDelegate(this, request);

                    case 154:
                        return new SetCompDelegate(this, request);

                    case 155:
                        return new ListDelegate(this, request);

                    case 156:
                        return new SetDelegate(this, request);

                    case 157:
                        return new TupleDelegate(this, request);

                    case 158:
                        return new TupleExprSeqDelegate(this, request);

                    case 159:
                        return new DefParameterDelegate(this, request);

                    case 160:
                        return new ParameterDelegate(this, request);

                    case 161:
                        return new ParameterListDelegate(this, request);

                    // From here to 175 the two ranges are interleaved: values from 291 to 305
                    // appear among 162 to 175, for example 291 just before 162 and 292 and 293
                    // right after it. A label's position therefore says nothing about its value,
                    // so find a mapping by searching for the exact number.
                    case 291:
                        return new AndDelegate(this, request);

                    case 162:
                        return new AssignExprDelegate(this, request);

                    case 292:
                        return new AsyncDelegate(this, request);

                    case 293:
                        return new AwaitDelegate(this, request);

                    case 163:
                        return new BlockDelegate(this, request);

                    case 164:
                        return new ColonExprDelegate(this, request);

                    case 294:
                        return new CommaDelegate(this, request);

                    case 165:
                        return new DecoratorDelegate(this, request);

                    case 166:
                        return new DecoratorsDelegate(this, request);

                    case 295:
                        return new DotDelegate(this, request);

                    case 167:
                        return new ExprSequenceDelegate(this, request);

                    // Values 296 to 300 form the longest consecutive run inside the interleaved
                    // stretch, each keyed to its own class.
                    case 296:
                        return new IfKeywordDelegate(this, request);

                    case 297:
                        return new KeywordDelegate(this, request);

                    case 298:
                        return new LSStringDelegate(this, request);

                    case 299:
                        return new LStringDelegate(this, request);

                    case 300:
                        return new NameDelegate(this, request);

                    case 168:
                        return new NegateDelegate(this, request);

                    case 169:
                        return new NotDelegate(this, request);

                    case 301:
                        return new OperatorDelegate(this, request);

                    case 302:
                        return new OrDelegate(this, request);

                    // 170 falls between 302 and 303 here, another case where the written order
                    // differs from the numeric order.
                    case 170:
                        return new ProgramDelegate(this, request);

                    case 303:
                        return new PunctuatorDelegate(this, request);

                    case 304:
                        return new SemiColonDelegate(this, request);

                    case 171:
                        return new SliceColonDelegate(this, request);

                    case 172:
                        return new SliceExprDelegate(this, request);

                    case 173:
                        return new SliceMultipleDelegate(this, request);

                    case 174:
                        return new SliceSingleDelegate(this, request);

                    // 305 is the largest value handled anywhere in the switch, so
                    // CreateDelegate(0, 306, r) matches no label and throws.
                    case 305:
                        return new StarDelegate(this, request);

                    // From 175 onward the labels rise one by one to 281 without interruption, so
                    // this final stretch can be read in numeric order.
                    case 175:
                        return new AnnotatedStarsDelegate(this, request);

                    case 176:
                        return new AnnotatedYieldDelegate(this, request);

                    case 177:
                        return new ClassDelegate(this, request);

                    case 178:
                        return new ClassBodyDelegate(this, request);

                    case 179:
                        return new InheritanceDelegate(this, request);

                    case 180:
                        return new ArrowExprDelegate(this, request);

                    case 181:
                        return new FuncDefDelegate(this, request);

                    case 182:
                        return new ElifStatElifDelegate(this, request);

                    case 183:
                        return new ElifStatElseDelegate(this, request);

                    case 184:
                        return new ElseDelegate(this, request);

                    case 185:
                        return new IfElifDelegate(this, request);

                    case 186:
                        return new IfElseDelegate(this, request);

                    case 187:
                        return new ClassDefDelegate(this, request);

                    case 188:
                        return new ForDelegate(this, request);

                    case 189:
                        return new WhileDelegate(this, request);

                    case 190:
                        return new FinallyDelegate(this, request);

                    case 191:
                        return new TryExceptsDelegate(this, request);

                    case 192:
                        return new TryFinallyDelegate(this, request);

                    case 193:
                        return new AsStarTargetDelegate(this, request);

                    case 194:
                        return new WithCommaDelegate(this, request);

                    case 195:
                        return new WithItemDelegate(this, request);

                    case 196:
                        return new WithParDelegate(this, request);

                    case 197:
                        return new FuncDef2Delegate(this, request);

                    case 198:
                        return new AnnotationDelegate(this, request);

                    case 199:
                        return new DefaultDelegate(this, request);

                    case 200:
                        return new KwdsDelegate(this, request);

                    case 201:
                        return new ParamDelegate(this, request);

                    case 202:
                        return new ParamMaybeDefaultDelegate(this, request);

                    case 203:
                        return new ParamMaybeDefaultCommaDelegate(this, request);

                    case 204:
                        return new ParamNoDefaultDelegate(this, request);

                    case 205:
                        return new ParamNoDefaultCommaDelegate(this, request);

                    case 206:
                        return new ParamsNoDefaultDelegate(this, request);

                    case 207:
                        return new ParamsSlashNoDefaultDelegate(this, request);

                    case 208:
                        return new ParamsSlashWithDefaultDelegate(this, request);

                    case 209:
                        return new ParamsStarEtcDelegate(this, request);

                    case 210:
                        return new ParamsWithDefaultDelegate(this, request);

                    case 211:
                        return new ParamWithDefaultDelegate(this, request);

                    case 212:
                        return new ParamWithDefaultCommaDelegate(this, request);

                    case 213:
                        return new SlashCommaDelegate(this, request);

                    case 214:
                        return new SlashLARParDelegate(this, request);

                    case 215:
                        return new SlashNoDefaultDelegate(this, request);

                    case 216:
                        return new SlashWithDefaultDelegate(this, request);

                    case 217:
                        return new StarEtcKwdsDelegate(this, request);

                    case 218:
                        return new StarEtcMaybeDefaultDelegate(this, request);

                    case 219:
                        return new StarEtcNoDefaultDelegate(this, request);

                    case 220:
                        return new TypeCommentSuffixCommaDelegate(this, request);

                    case 221:
                        return new TypeCommentSuffixSingleDelegate(this, request);

                    case 222:
                        return new If2Delegate(this, request);

                    case 223:
                        return new Assignment2Delegate(this, request);

                    case 224:
                        return new AugAssignDelegate(this, request);

                    case 225:
                        return new CommaExprDelegate(this, request);

                    case 226:
                        return new ExprStatDelegate(this, request);

                    case 227:
                        return new For2Delegate(this, request);

                    case 228:
                        return new While2Delegate(this, request);

                    case 229:
                        return new AssignAnnotatedRhsDelegate(this, request);

                    case 230:
                        return new AssignAugAssignDelegate(this, request);

                    case 231:
                        return new AssignNameDelegate(this, request);

                    case 232:
                        return new AssignSingleDelegate(this, request);

                    case 233:
                        return new AssignSingleSubsDelegate(this, request);

                    case 234:
                        return new AssignStarDelegate(this, request);

                    case 235:
                        return new StarTargetsAssignDelegate(this, request);

                    case 236:
                        return new AsNameDelegate(this, request);

                    case 237:
                        return new ExceptDelegate(this, request);

                    case 238:
                        return new ExceptsDelegate(this, request);

                    case 239:
                        return new ExprAsNameDelegate(this, request);

                    case 240:
                        return new DotOrEllipsisDelegate(this, request);

                    case 241:
                        return new DottedAsNameDelegate(this, request);

                    case 242:
                        return new DottedNameDelegate(this, request);

                    case 243:
                        return new ImportFromAsNameDelegate(this, request);

                    case 244:
                        return new ImportFromAsNamesDelegate(this, request);

                    case 245:
                        return new ImportFromAsNameSeqDelegate(this, request);

                    case 246:
                        return new ImportFromAsNamesPSeqDelegate(this, request);

                    case 247:
                        return new ImportFromAsStarDelegate(this, request);

                    case 248:
                        return new ImportFromDotDelegate(this, request);

                    case 249:
                        return new ImportFromDotNameDelegate(this, request);

                    case 250:
                        return new ImportNameDelegate(this, request);

                    case 251:
                        return new AssertStatDelegate(this, request);

                    case 252:
                        return new BreakDelegate(this, request);

                    case 253:
                        return new ContinueDelegate(this, request);

                    case 254:
                        return new DelStatDelegate(this, request);

                    // Example: CreateDelegate(0, 255, r) returns a new EmptyStatDelegate wrapping
                    // this provider and r, built in the same way as every other case.
                    case 255:
                        return new EmptyStatDelegate(this, request);

                    case 256:
                        return new GlobalStatDelegate(this, request);

                    case 257:
                        return new MigrationNoteDelegate(this, request);

                    case 258:
                        return new NonLocalStatDelegate(this, request);

                    case 259:
                        return new PassDelegate(this, request);

                    case 260:
                        return new ReturnDelegate(this, request);

                    case 261:
                        return new SimpleStatDelegate(this, request);

                    case 262:
                        return new StarExprsDelegate(this, request);

                    case 263:
                        return new UnsupportedStatDelegate(this, request);

                    case 264:
                        return new YieldStatDelegate(this, request);

                    case 265:
                        return new FromExprDelegate(this, request);

                    case 266:
                        return new RaiseDelegate(this, request);

                    case 267:
                        return new RaiseExprDelegate(this, request);

                    case 268:
                        return new FStringDelegate(this, request);

                    case 269:
                        return new RStringDelegate(this, request);

                    case 270:
                        return new UStringDelegate(this, request);

                    case 271:
                        return new TailArgumentsDelegate(this, request);

                    case 272:
                        return new TailBSlicesDelegate(this, request);

                    case 273:
                        return new TailDotNameDelegate(this, request);

                    case 274:
                        return new TailGenExpDelegate(this, request);

                    case 275:
                        return new TestArgumentsDelegate(this, request);

                    case 276:
                        return new TestDelStatNewLineDelegate(this, request);

                    case 277:
                        return new TestDelStatSemiColonDelegate(this, request);

                    case 278:
                        return new TestTPrimaryDotDelegate(this, request);

                    case 279:
                        return new TestTPrimaryDotNameCommaDelegate(this, request);

                    case 280:
                        return new TestTPrimarySuffixDotDelegate(this, request);

                    // This is the last label written, 281. Every case above returns, so control
                    // moves past the switch only when no label matched.
                    case 281:
                        return new TestTPSDotNameLparDelegate(this, request);
                }
            }

            // Reached for any extent other than 0, and for any astType outside 0 to 305 under
            // extent 0. The exception is built without a message or the rejected values, so the
            // two codes can only be recovered at the call site that passed them.
            throw new System.InvalidOperationException();
        }

        /// <summary>
        /// Adapts the provider to the generic AstDelegate contract for PySimpleArgument nodes.
        /// Because the base class is closed over PySimpleArgument, each hook override receives a
        /// node already typed as PySimpleArgument. As a private nested class it can be constructed
        /// only from inside PyDelegateProvider, and CreateDelegate builds it for astType 0 under
        /// extent 0. It holds no state other than the owner reference, and every hook is a one-line
        /// forward, so all per-node behaviour lives in the owner's methods.
        /// </summary>
        private class SimpleArgumentDelegate : AstDelegate<PySimpleArgument, TContext>
        {
            /// <summary>
            /// The provider that built this delegate. It is set once in the constructor and never
            /// reassigned, so every hook of this instance calls into the same provider. The class
            /// is nested in the generic PyDelegateProvider&lt;TContext&gt;, so this field's
            /// TContext is the same type argument the delegate uses for its hooks.
            /// </summary>
            readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Accepts the owner and the request without checks and hands the request to the base
            /// constructor. A null owner is not caught here; it shows up only later, as a
            /// NullReferenceException on the first hook call.
            /// </summary>
            public SimpleArgumentDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // Storing the owner is what links the hooks to the provider; each forward
                // dereferences this field.
                this.owner = owner;
            }

            /// <summary>
            /// Main visit hook for a simple argument. When the base invokes it is decided by
            /// AstDelegate, not by this class.
            /// </summary>
            protected override void Visit(PySimpleArgument node, TContext ctx)
            {
                // Passes the node and context unchanged to the owner's VisitSimpleArgument and
                // does nothing else, so whatever that method does with ctx is the whole effect of
                // this hook.
                owner.VisitSimpleArgument(node, ctx);
            }

            /// <summary>
            /// First of a pair of hooks named for the node's children. The names state an intended
            /// timing, but this override only routes the call and takes no part in walking any
            /// children.
            /// </summary>
            protected override void BeforeChildren(PySimpleArgument node, TContext ctx)
            {
                // Forwards the same node and context to BeforeChildrenSimpleArgument, with no
                // return value to pass back.
                owner.BeforeChildrenSimpleArgument(node, ctx);
            }

            /// <summary>
            /// Mirrors BeforeChildren. Each of the five hooks maps to its own provider method, so
            /// the provider can handle the before and after points for this node type separately.
            /// </summary>
            protected override void AfterChildren(PySimpleArgument node, TContext ctx)
            {
                // Same pass-through: the node and ctx go to AfterChildrenSimpleArgument as
                // received.
                owner.AfterChildrenSimpleArgument(node, ctx);
            }

            /// <summary>
            /// Enter and exit form a second pair, again forwarded one to one, and the node is
            /// passed on with no copy or cast.
            /// </summary>
            protected override void EnterNode(PySimpleArgument node, TContext ctx)
            {
                // Routes to EnterNodeSimpleArgument on the provider that created this delegate.
                owner.EnterNodeSimpleArgument(node, ctx);
            }

            /// <summary>
            /// Last of the five hooks. Like the others it returns nothing and catches nothing, so
            /// an exception thrown by ExitNodeSimpleArgument propagates to whatever in AstDelegate
            /// invoked the hook.
            /// </summary>
            protected override void ExitNode(PySimpleArgument node, TContext ctx)
            {
                // Forwards to ExitNodeSimpleArgument, which completes the mapping of all five
                // AstDelegate hooks onto provider methods for this node type.
                owner.ExitNodeSimpleArgument(node, ctx);
            }
        }

    }
}
