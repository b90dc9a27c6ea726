/*
 * Maps a pair of integer codes to a freshly built AST delegate for the visitor framework.
 * CreateDelegate overrides the factory hook of DelegateProviderBase<TContext>, and its choice
 * depends only on languageExtent and astType. The outer switch accepts languageExtent 0 alone, and
 * the inner switch turns each astType from 0 through 307 into one concrete delegate, built with
 * this provider and the incoming VisitorRequest. Every other pair ends in an
 * InvalidOperationException. CreateDelegate reads no state beyond its arguments, so the mapping is
 * a fixed table from numbers to types, and keeping those numbers stable is what lets whoever
 * supplies astType get the intended delegate.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Overrides the base factory method: the base class decides when this is called, and the
        /// override only decides which object to build. Only the two integers drive the choice. The
        /// request is never inspected here, only forwarded unchanged to the constructor. Passing
        /// this as the first argument gives every delegate the provider instance that created it,
        /// which at run time is an object of some class derived from this abstract one. No cache is
        /// kept in the method, so two calls with the same arguments return two distinct objects.
        /// The method never returns null: it either returns a new delegate or throws.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // The outer switch has a single section, so languageExtent acts as a gate. A value of
            // 0 leads into the table, and every other value, negative ones included, skips
            // straight to the throw at the end. To support another extent you would add another
            // case section here with its own inner switch, because the table below is consulted
            // only when languageExtent is 0.
            switch (languageExtent)
            {
                // Example: CreateDelegate(0, 1, r) enters this section and returns a new
                // ArgExprExprDelegate(this, r), while CreateDelegate(1, 1, r) never reaches the
                // inner switch and throws.
                case 0:
                    // Inner table keyed by astType. Every value from 0 through 307 appears as a
                    // label exactly once. The compiler rejects duplicate case labels, so one
                    // number can never map to two delegate types, and a new entry must use a
                    // number not yet present. The labels are not in ascending order, but a switch
                    // on an int matches by value, so moving a case within the block changes
                    // nothing. Changing a case's number, however, changes which delegate that code
                    // produces for every caller.
                    switch (astType)
                    {
                        // Each section constructs and returns in one statement, so control leaves
                        // the method as soon as a label matches and no later case is examined. For
                        // a section to compile, the constructed type must be convertible to
                        // IAstDelegate<TContext> and must have a constructor that accepts this
                        // provider and a VisitorRequest, in that order. The same constraint
                        // applies to any entry added later.
                        case 0:
                            return new ArgAssigExprDelegate(this, request);
                        case 1:
                            return new ArgExprExprDelegate(this, request);
                        case 2:
                            return new ArgsExprsDelegate(this, request);
                        case 3:
                            return new ArgsKwargsDelegate(this, request);
                        case 4:
                            return new ArgStarExprDelegate(this, request);
                        case 5:
                            return new ArgumentsDelegate(this, request);
                        case 6:
                            return new CommaKwargOrStarDelegate(this, request);
                        case 7:
                            return new CommaKwargsDelegate(this, request);
                        case 8:
                            return new DoubleStarExprDelegate(this, request);
                        case 9:
                            return new KwargDelegate(this, request);
                        case 10:
                            return new KwargOrDoubleStarDoubleStarDelegate(this, request);
                        case 11:
                            return new KwargOrDoubleStarKwargDelegate(this, request);
                        case 12:
                            return new KwargOrStarKwargDelegate(this, request);
                        case 13:
                            return new KwargOrStarStarDelegate(this, request);
                        case 14:
                            return new KwargsDoubleStarDelegate(this, request);
                        case 15:
                            return new KwargsDoubleStarSeqDelegate(this, request);
                        case 16:
                            return new KwargsStarDelegate(this, request);
                        case 17:
                            return new KwargsStarDoubleStarDelegate(this, request);
                        case 18:
                            return new KwargsStarSeqDelegate(this, request);
                        case 19:
                            return new StarredExprDelegate(this, request);
                        // Cases 20 through 25 build delegates whose names begin with DelT, and the
                        // labels then continue without gaps up to 54. As everywhere in this table,
                        // the number alone picks the type: for example, astType 25 yields
                        // DelTNameDelegate and 26 yields BracedSlicesDelegate.
                        case 20:
                            return new DelTPrimaryBracedSlicesDelegate(this, request);
                        case 21:
                            return new DelTPrimaryDotNameDelegate(this, request);
                        case 22:
                            return new DelTAtomTargetDelegate(this, request);
                        case 23:
                            return new DelTAtomTargetsBDelegate(this, request);
                        case 24:
                            return new DelTAtomTargetsPDelegate(this, request);
                        case 25:
                            return new DelTNameDelegate(this, request);
                        case 26:
                            return new BracedSlicesDelegate(this, request);
                        case 27:
                            return new DelTargetsDelegate(this, request);
                        case 28:
                            return new DotNameDelegate(this, request);
                        case 29:
                            return new StarTargetsListSeqDelegate(this, request);
                        case 30:
                            return new TPrimaryBracedSlicesDelegate(this, request);
                        case 31:
                            return new TPrimaryDotNameDelegate(this, request);
                        case 32:
                            return new SingleSubsAttribTargetBraceDelegate(this, request);
                        case 33:
                            return new SingleSubsAttribTargetDotDelegate(this, request);
                        case 34:
                            return new SingleTargetNameDelegate(this, request);
                        case 35:
                            return new SingleTargetPSingleDelegate(this, request);
                        case 36:
                            return new SingleTargetSingleSubscriptDelegate(this, request);
                        case 37:
                            return new StarAtomBStarDelegate(this, request);
                        case 38:
                            return new StarAtomNameDelegate(this, request);
                        case 39:
                            return new StarAtomPStarDelegate(this, request);
                        case 40:
                            return new StarAtomPTargetDelegate(this, request);
                        case 41:
                            return new StarTargetsTupleSequenceDelegate(this, request);
                        case 42:
                            return new StarTargetsTupleSingleDelegate(this, request);
                        case 43:
                            return new StarTargetsSeqDelegate(this, request);
                        case 44:
                            return new StarTargetsSingleDelegate(this, request);
                        case 45:
                            return new StarTargetStarDelegate(this, request);
                        case 46:
                            return new StarTargetWithStarAtomDelegate(this, request);
                        case 47:
                            return new TWSABraceDelegate(this, request);
                        case 48:
                            return new TWSADotDelegate(this, request);
                        case 49:
                            return new TWSAStarDelegate(this, request);
                        case 50:
                            return new TPrimaryDelegate(this, request);
                        case 51:
                            return new TPSBracedSlicesDelegate(this, request);
                        case 52:
                            return new TPSDotNameDelegate(this, request);
                        case 53:
                            return new TPSGenExpDelegate(this, request);
                        case 54:
                            return new TPSParDelegate(this, request);
                        // Numbering jumps here: labels 278 through 287 sit between 54 and 55 in
                        // the source. They are still part of the same switch, so astType 283
                        // returns a LiteralDelegate and 285 a SumOperatorDelegate, exactly as if
                        // these labels followed 277. To find the highest code in use, scan the
                        // whole switch rather than reading the last label.
                        case 278:
                            return new AssignOperatorDelegate(this, request);
                        case 279:
                            return new BinaryOperatorDelegate(this, request);
                        case 280:
                            return new CompareOperatorDelegate(this, request);
                        case 281:
                            return new DotOrEllipsisPunctuatorDelegate(this, request);
                        case 282:
                            return new FactorOperatorDelegate(this, request);
                        case 283:
                            return new LiteralDelegate(this, request);
                        case 284:
                            return new LiteralStringDelegate(this, request);
                        case 285:
                            return new SumOperatorDelegate(this, request);
                        case 286:
                            return new TermOperatorDelegate(this, request);
                        case 287:
                            return new UnaryOperatorDelegate(this, request);
                        // Ascending numbering resumes at 55 after the 278 to 287 block. From here
                        // the low-numbered labels continue without gaps up to 277, interrupted
                        // only by further high-numbered labels such as 288 and 289 just below.
                        case 55:
                            return new DictDelegate(this, request);
                        case 56:
                            return new DoubleStarKvpairDoubleFExprDelegate(this, request);
                        case 57:
                            return new DoubleStarKvpairPairDelegate(this, request);
                        case 58:
                            return new DoubleStarKvpairsDelegate(this, request);
                        case 59:
                            return new KvpairDelegate(this, request);
                        case 60:
                            return new PrimaryAtomElemDelegate(this, request);
                        case 61:
                            return new PrimaryFuncCallDelegate(this, request);
                        // Cases 62 through 78 form an unbroken run of delegates whose names
                        // contain Lamb or Lambda: for instance, 65 builds
                        // LambdaParamMaybeDefaultDelegate and 78 builds LambDefDelegate. Because
                        // the run has no gaps, a new related entry needs an unused number from
                        // elsewhere; renumbering the neighbours would change what existing codes
                        // produce.
                        case 62:
                            return new ExprLambDefDelegate(this, request);
                        case 63:
                            return new LambdaKwdsDelegate(this, request);
                        case 64:
                            return new LambdaParamDelegate(this, request);
                        case 65:
                            return new LambdaParamMaybeDefaultDelegate(this, request);
                        case 66:
                            return new LambdaParamNoDefaultDelegate(this, request);
                        case 67:
                            return new LambdaParamsNoDefaultDelegate(this, request);
                        case 68:
                            return new LambdaParamsSlashNoDefaultDelegate(this, request);
                        case 69:
                            return new LambdaParamsSlashWithDefaultDelegate(this, request);
                        case 70:
                            return new LambdaParamsStarEtcDelegate(this, request);
                        case 71:
                            return new LambdaParamsWithDefaultDelegate(this, request);
                        case 72:
                            return new LambdaParamWithDefaultDelegate(this, request);
                        case 73:
                            return new LambdaSlashNoDefaultDelegate(this, request);
                        case 74:
                            return new LambdaSlashWithDefaultDelegate(this, request);
                        case 75:
                            return new LambdaStarEtcKwdsDelegate(this, request);
                        case 76:
                            return new LambdaStarEtcStarDelegate(this, request);
                        case 77:
                            return new LambdaStarEtcStarCommaDelegate(this, request);
                        case 78:
                            return new LambDefDelegate(this, request);
                        case 79:
                            return new ForIfClauseDelegate(this, request);
                        case 80:
                            return new ForIfClausesDelegate(this, request);
                        case 81:
                            return new GenExpAssignDelegate(this, request);
                        case 82:
                            return new GenExpExpDelegate(this, request);
                        case 83:
                            return new IfFExprDelegate(this, request);
                        // Label 288 sits between 83 and 84, and 289 between 84 and 85. Lookup is
                        // unaffected: astType 288 gives MagicArgsDelegate, 289 gives
                        // MagicNameDelegate, and 84 still maps to MagicExprDelegate.
                        case 288:
                            return new MagicArgsDelegate(this, request);
                        case 84:
                            return new MagicExprDelegate(this, request);
                        case 289:
                            return new MagicNameDelegate(this, request);
                        case 85:
                            return new AssignmentExprDelegate(this, request);
                        case 86:
                            return new NamedExprExprDelegate(this, request);
                        case 87:
                            return new NamedExprNameDelegate(this, request);
                        case 88:
                            return new GroupNamedExprDelegate(this, request);
                        case 89:
                            return new GroupYieldExprDelegate(this, request);
                        case 90:
                            return new AtomDictDelegate(this, request);
                        case 91:
                            return new AtomDictCompDelegate(this, request);
                        case 92:
                            return new AtomEllipsisDelegate(this, request);
                        case 93:
                            return new AtomGenExpDelegate(this, request);
                        case 94:
                            return new AtomGroupDelegate(this, request);
                        case 95:
                            return new AtomListDelegate(this, request);
                        case 96:
                            return new AtomListCompDelegate(this, request);
                        case 97:
                            return new AtomLiteralDelegate(this, request);
                        case 98:
                            return new AtomNameDelegate(this, request);
                        case 99:
                            return new AtomSetDelegate(this, request);
                        case 100:
                            return new AtomSetCompDelegate(this, request);
                        case 101:
                            return new AtomStringsDelegate(this, request);
                        case 102:
                            return new AtomTupleDelegate(this, request);
                        case 103:
                            return new BinaryExprDelegate(this, request);
                        case 104:
                            return new EmbededExprDelegate(this, request);
                        case 105:
                            return new ExprsDelegate(this, request);
                        case 106:
                            return new FExprIfDelegate(this, request);
                        case 107:
                            return new IfFExprElseDelegate(this, request);
                        case 108:
                            return new StarBitwiseOrDelegate(this, request);
                        case 109:
                            return new TypeHintDelegate(this, request);
                        case 110:
                            return new UnaryExprDelegate(this, request);
                        // An astType of 111 receives an UnsupportedExprDelegate through the same
                        // path as every other case, and nothing in this method treats it
                        // differently. It is separate from the exception at the end, which covers
                        // codes that have no entry at all.
                        case 111:
                            return new UnsupportedExprDelegate(this, request);
                        case 112:
                            return new StarExprExprDelegate(this, request);
                        case 113:
                            return new StarExprStarDelegate(this, request);
                        case 114:
                            return new StarNamedExprsDelegate(this, request);
                        case 115:
                            return new StarNameExprNamedDelegate(this, request);
                        case 116:
                            return new StarNameExprStarDelegate(this, request);
                        case 117:
                            return new YieldExprFromDelegate(this, request);
                        case 118:
                            return new YieldExprStarDelegate(this, request);
                        case 119:
                            return new DictCompDelegate(this, request);
                        case 120:
                            return new ListCompDelegate(this, request);
                        case 121:
                            return new SetCompDelegate(this, request);
                        case 122:
                            return new ListDelegate(this, request);
                        case 123:
                            return new LiteralSqlDelegate(this, request);
                        case 124:
                            return new LitStringLiteralDelegate(this, request);
                        case 125:
                            return new LitStringOptBackSlashDelegate(this, request);
                        case 126:
                            return new SetDelegate(this, request);
                        case 127:
                            return new TupleDelegate(this, request);
                        case 128:
                            return new TupleExprSeqDelegate(this, request);
                        case 129:
                            return new MaybePatternDelegate(this, request);
                        case 130:
                            return new MaybeSPatternDelegate(this, request);
                        case 131:
                            return new AsPatternCaptureTargetDelegate(this, request);
                        case 132:
                            return new AttrDelegate(this, request);
                        case 133:
                            return new CapturePatternDelegate(this, request);
                        case 134:
                            return new CaseBlockDelegate(this, request);
                        case 135:
                            return new ClassPatternDelegate(this, request);
                        case 136:
                            return new CPLiteralPatternOrStrDelegate(this, request);
                        case 137:
                            return new CPUnderscoreDelegate(this, request);
                        case 138:
                            return new DoubleStarPatternDelegate(this, request);
                        case 139:
                            return new GroupPatternDelegate(this, request);
                        case 140:
                            return new GuardDelegate(this, request);
                        case 141:
                            return new ItemsPatternDelegate(this, request);
                        case 142:
                            return new KeyAttrPatternDelegate(this, request);
                        case 143:
                            return new KeyValuePatternDelegate(this, request);
                        case 144:
                            return new KeywordPatternDelegate(this, request);
                        case 145:
                            return new KeywordPatternsDelegate(this, request);
                        case 146:
                            return new KPLiteralPatternOrStrDelegate(this, request);
                        // Labels 290 and 291 are inserted between 146 and 147. astType 291 yields
                        // LiteralPatternDelegate and 147 yields LiteralPatternOrStrDelegate: two
                        // different types despite their similar names, so check a code against its
                        // exact label.
                        case 290:
                            return new LiteralLitDelegate(this, request);
                        case 291:
                            return new LiteralPatternDelegate(this, request);
                        case 147:
                            return new LiteralPatternOrStrDelegate(this, request);
                        case 148:
                            return new MappingPatternDelegate(this, request);
                        case 149:
                            return new MatchDelegate(this, request);
                        case 150:
                            return new MaybeSequencePatternDelegate(this, request);
                        case 151:
                            return new OpenSequencePatternDelegate(this, request);
                        case 152:
                            return new OrPatternDelegate(this, request);
                        case 153:
                            return new PatternDelegate(this, request);
                        case 154:
                            return new PositionalPatternsDelegate(this, request);
                        case 155:
                            return new SubjectStarNamedExprDelegate(this, request);
                        case 156:
                            return new ValuePatternDelegate(this, request);
                        case 157:
                            return new BMaybeSeqPatternDelegate(this, request);
                        case 158:
                            return new POpenSeqPatternDelegate(this, request);
                        case 159:
                            return new StarCapturePatternDelegate(this, request);
                        case 160:
                            return new StarWildcardDelegate(this, request);
                        // Labels 292 to 307 are spread through the following sections, interleaved
                        // with 161 to 171. For instance, 292 gives AndDelegate, 295 CommaDelegate,
                        // 301 NameDelegate and 306 SemiColonDelegate. Each is matched by value
                        // like the rest.
                        case 292:
                            return new AndDelegate(this, request);
                        case 293:
                            return new AsyncDelegate(this, request);
                        case 294:
                            return new AwaitDelegate(this, request);
                        case 161:
                            return new BlockDelegate(this, request);
                        case 162:
                            return new ColonExprDelegate(this, request);
                        case 295:
                            return new CommaDelegate(this, request);
                        case 163:
                            return new DecoratorDelegate(this, request);
                        case 164:
                            return new DecoratorsDelegate(this, request);
                        case 296:
                            return new DotDelegate(this, request);
                        case 297:
                            return new IfKeywordDelegate(this, request);
                        case 298:
                            return new KeywordDelegate(this, request);
                        case 299:
                            return new LSStringDelegate(this, request);
                        case 300:
                            return new LStringDelegate(this, request);
                        case 301:
                            return new NameDelegate(this, request);
                        case 302:
                            return new OperatorDelegate(this, request);
                        case 303:
                            return new OrDelegate(this, request);
                        case 304:
                            return new PipeDelegate(this, request);
                        // astType 165 yields ProgramDelegate. The factory gives it no special role
                        // and builds it with the same two constructor arguments as any other
                        // entry.
                        case 165:
                            return new ProgramDelegate(this, request);
                        case 305:
                            return new PunctuatorDelegate(this, request);
                        case 306:
                            return new SemiColonDelegate(this, request);
                        case 166:
                            return new SliceColonDelegate(this, request);
                        case 167:
                            return new SliceExprDelegate(this, request);
                        case 168:
                            return new SliceExprSliceDelegate(this, request);
                        case 169:
                            return new SliceMultipleDelegate(this, request);
                        case 170:
                            return new SliceSingleDelegate(this, request);
                        case 171:
                            return new SliceStarredDelegate(this, request);
                        // 307 is the largest label in the table. Any astType above it, such as
                        // 308, matches no case and reaches the throw after the inner switch.
                        case 307:
                            return new StarDelegate(this, request);
                        // From 172 onward the labels run strictly ascending to 277 with no more
                        // high-numbered insertions, so within this stretch source position and
                        // number agree. For example, 221 gives AugAssignDelegate and 224 gives
                        // AssignAugAssignDelegate, two separate types despite the shared word in
                        // their names.
                        case 172:
                            return new AnnotatedStarsDelegate(this, request);
                        case 173:
                            return new AnnotatedYieldDelegate(this, request);
                        case 174:
                            return new ArrowExprDelegate(this, request);
                        case 175:
                            return new FuncDefDelegate(this, request);
                        case 176:
                            return new ElifStatElifDelegate(this, request);
                        case 177:
                            return new ElifStatElseDelegate(this, request);
                        case 178:
                            return new ElseDelegate(this, request);
                        case 179:
                            return new IfElifDelegate(this, request);
                        case 180:
                            return new IfElseDelegate(this, request);
                        case 181:
                            return new ClassDefDelegate(this, request);
                        case 182:
                            return new ForDelegate(this, request);
                        case 183:
                            return new WhileDelegate(this, request);
                        case 184:
                            return new FinallyDelegate(this, request);
                        case 185:
                            return new TryExceptsDelegate(this, request);
                        case 186:
                            return new TryExceptStarDelegate(this, request);
                        case 187:
                            return new TryFinallyDelegate(this, request);
                        case 188:
                            return new AsStarTargetDelegate(this, request);
                        case 189:
                            return new WithCommaDelegate(this, request);
                        case 190:
                            return new WithItemDelegate(this, request);
                        case 191:
                            return new WithParDelegate(this, request);
                        case 192:
                            return new AnnotationDelegate(this, request);
                        case 193:
                            return new DefaultDelegate(this, request);
                        case 194:
                            return new KwdsDelegate(this, request);
                        case 195:
                            return new ParamDelegate(this, request);
                        case 196:
                            return new ParamMaybeDefaultDelegate(this, request);
                        case 197:
                            return new ParamMaybeDefaultCommaDelegate(this, request);
                        case 198:
                            return new ParamNoDefaultDelegate(this, request);
                        case 199:
                            return new ParamNoDefaultCommaDelegate(this, request);
                        case 200:
                            return new ParamNoDefStarAnnotationDelegate(this, request);
                        case 201:
                            return new ParamNoDefStarAnnotationCommaDelegate(this, request);
                        case 202:
                            return new ParamsNoDefaultDelegate(this, request);
                        case 203:
                            return new ParamsSlashNoDefaultDelegate(this, request);
                        case 204:
                            return new ParamsSlashWithDefaultDelegate(this, request);
                        case 205:
                            return new ParamsStarEtcDelegate(this, request);
                        case 206:
                            return new ParamStarAnnotationDelegate(this, request);
                        case 207:
                            return new ParamsWithDefaultDelegate(this, request);
                        case 208:
                            return new ParamWithDefaultDelegate(this, request);
                        case 209:
                            return new ParamWithDefaultCommaDelegate(this, request);
                        case 210:
                            return new SlashCommaDelegate(this, request);
                        case 211:
                            return new SlashLARParDelegate(this, request);
                        case 212:
                            return new SlashNoDefaultDelegate(this, request);
                        case 213:
                            return new SlashWithDefaultDelegate(this, request);
                        case 214:
                            return new StarAnnotationDelegate(this, request);
                        case 215:
                            return new StarEtcKwdsDelegate(this, request);
                        case 216:
                            return new StarEtcMaybeDefaultDelegate(this, request);
                        case 217:
                            return new StarEtcNoDefaultDelegate(this, request);
                        case 218:
                            return new StarEtcNoDefaultStarDelegate(this, request);
                        case 219:
                            return new TypeCommentSuffixCommaDelegate(this, request);
                        case 220:
                            return new TypeCommentSuffixSingleDelegate(this, request);
                        case 221:
                            return new AugAssignDelegate(this, request);
                        case 222:
                            return new CommaExprDelegate(this, request);
                        case 223:
                            return new AssignAnnotatedRhsDelegate(this, request);
                        case 224:
                            return new AssignAugAssignDelegate(this, request);
                        case 225:
                            return new AssignNameDelegate(this, request);
                        case 226:
                            return new AssignSingleDelegate(this, request);
                        case 227:
                            return new AssignSingleSubsDelegate(this, request);
                        case 228:
                            return new AssignStarDelegate(this, request);
                        case 229:
                            return new StarTargetsAssignDelegate(this, request);
                        case 230:
                            return new AsNameDelegate(this, request);
                        case 231:
                            return new ExceptDelegate(this, request);
                        case 232:
                            return new ExceptsDelegate(this, request);
                        case 233:
                            return new ExceptStarBlockDelegate(this, request);
                        case 234:
                            return new ExprAsNameDelegate(this, request);
                        case 235:
                            return new DotOrEllipsisDelegate(this, request);
                        case 236:
                            return new DottedAsNameDelegate(this, request);
                        case 237:
                            return new DottedNameDelegate(this, request);
                        // Cases 238 through 245 build delegates whose names start with Import. For
                        // example, 242 yields ImportFromAsStarDelegate and 245 yields
                        // ImportNameDelegate, while 236 and 237 just above give
                        // DottedAsNameDelegate and DottedNameDelegate.
                        case 238:
                            return new ImportFromAsNameDelegate(this, request);
                        case 239:
                            return new ImportFromAsNamesDelegate(this, request);
                        case 240:
                            return new ImportFromAsNameSeqDelegate(this, request);
                        case 241:
                            return new ImportFromAsNamesPSeqDelegate(this, request);
                        case 242:
                            return new ImportFromAsStarDelegate(this, request);
                        case 243:
                            return new ImportFromDotDelegate(this, request);
                        case 244:
                            return new ImportFromDotNameDelegate(this, request);
                        case 245:
                            return new ImportNameDelegate(this, request);
                        case 246:
                            return new AssertStatDelegate(this, request);
                        case 247:
                            return new BreakDelegate(this, request);
                        case 248:
                            return new CommentStatDelegate(this, request);
                        case 249:
                            return new ContinueDelegate(this, request);
                        case 250:
                            return new DelStatDelegate(this, request);
                        case 251:
                            return new EmptyStatDelegate(this, request);
                        case 252:
                            return new GlobalStatDelegate(this, request);
                        case 253:
                            return new GlobalStatNameDelegate(this, request);
                        // MigrationNoteDelegate, at 254, is created like any other entry. This
                        // method attaches nothing to it beyond the provider and the request.
                        case 254:
                            return new MigrationNoteDelegate(this, request);
                        case 255:
                            return new NonLocalStatDelegate(this, request);
                        case 256:
                            return new PassDelegate(this, request);
                        case 257:
                            return new ReturnDelegate(this, request);
                        case 258:
                            return new SimpleStatDelegate(this, request);
                        case 259:
                            return new StarExprsDelegate(this, request);
                        case 260:
                            return new UnsupportedStatDelegate(this, request);
                        case 261:
                            return new YieldStatDelegate(this, request);
                        case 262:
                            return new FromExprDelegate(this, request);
                        case 263:
                            return new RaiseDelegate(this, request);
                        case 264:
                            return new RaiseExprDelegate(this, request);
                        case 265:
                            return new FuncCallDelegate(this, request);
                        case 266:
                            return new TailArgumentsDelegate(this, request);
                        case 267:
                            return new TailBSlicesDelegate(this, request);
                        case 268:
                            return new TailDotNameDelegate(this, request);
                        case 269:
                            return new TailFuncCallDelegate(this, request);
                        case 270:
                            return new TailGenExpDelegate(this, request);
                        // Codes 271 through 277 produce delegates whose names start with Test. The
                        // factory dispatches them exactly like the other entries, so any caller
                        // passing one of these numbers with languageExtent 0 receives one.
                        case 271:
                            return new TestArgumentsDelegate(this, request);
                        case 272:
                            return new TestDelStatNewLineDelegate(this, request);
                        case 273:
                            return new TestDelStatSemiColonDelegate(this, request);
                        case 274:
                            return new TestTPrimaryDotDelegate(this, request);
                        case 275:
                            return new TestTPrimaryDotNameCommaDelegate(this, request);
                        case 276:
                            return new TestTPrimarySuffixDotDelegate(this, request);
                        // Last label in source order, but not the highest value. The ascending
                        // runs cover 0 to 277 and the inserted blocks cover 278 to 307, giving 308
                        // distinct codes in all, so the next unused code is 308.
                        case 277:
                            return new TestTPSDotNameLparDelegate(this, request);
                    }
                    // Reached only when no inner label matched, because every matching section
                    // returns first. The break ends the outer case section; C# does not allow
                    // control to run off the end of a switch section, so without it the outer
                    // switch would not compile. After the break, control falls to the throw below.
                    break;
            }
            // Single exit for every unmatched pair: a languageExtent other than 0, or an astType
            // outside 0 to 307 under extent 0. For example, (0, 308), (0, -1) and (2, 5) all land
            // here. The exception is created without a message, so it does not report the failing
            // codes; a caller that needs them must record its own arguments. Since this is the
            // only path that does not return a delegate, callers either get a usable object or
            // this exception, never null.
            throw new System.InvalidOperationException();
        }
    }
}
