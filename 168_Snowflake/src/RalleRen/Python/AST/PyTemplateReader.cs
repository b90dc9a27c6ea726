/*
 * Supplies the Python category table that the TemplateReader base class asks for through Setup.
 * Each entry maps a category name to an array of PyConstants ids, and one id may appear under
 * several names: DelTAtomTarget, for instance, sits in DelTarget, DelTAtom and Compound. Several
 * categories nest inside others, such as DelTAtomTargets within DelTAtom within DelTarget, and Try
 * and With within CompoundStat. Each nested list is spelled out in full rather than built from the
 * smaller one, so editing one list leaves the others unchanged.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;


namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Holds no state of its own; the only thing it adds to TemplateReader is the table returned by
    /// Setup.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyTemplateReader : TemplateReader
    {
        /// <summary>
        /// Builds a new dictionary on every call and returns it without caching. Keys must be
        /// unique, because Dictionary.Add throws ArgumentException on a repeated name and the whole
        /// of Setup would then fail. Ids repeated inside one array or across arrays raise no error.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            var categories = new Dictionary<string, int[]>();

            // ArgExpr, Args, KwargOrDoubleStar, KwargOrStar and Kwargs list only the alternative
            // ids for each argument form. Each of these ids also appears in the Compound list
            // further down, so a new argument id added here is absent from Compound unless it is
            // added there as well.
            categories.Add("ArgExpr", new int[] {PyConstants.ArgAssigExpr, PyConstants.ArgExprExpr, PyConstants.ArgStarExpr});
            categories.Add("Args", new int[] {PyConstants.ArgsExprs, PyConstants.ArgsKwargs});
            categories.Add("KwargOrDoubleStar", new int[] {PyConstants.KwargOrDoubleStarDoubleStar, PyConstants.KwargOrDoubleStarKwarg});
            categories.Add("KwargOrStar", new int[] {PyConstants.KwargOrStarKwarg, PyConstants.KwargOrStarStar});
            categories.Add("Kwargs", new int[] {PyConstants.KwargsDoubleStar, PyConstants.KwargsStar, PyConstants.KwargsStarDoubleStar});
            // DelTarget holds six ids. The next two lines repeat subsets of it: DelTAtom takes the
            // last four, and DelTAtomTargets takes the B and P pair.
            categories.Add("DelTarget", new int[] {PyConstants.DelTPrimaryBracedSlices, PyConstants.DelTPrimaryDotName, PyConstants.DelTAtomTarget, PyConstants.DelTAtomTargetsB, PyConstants.DelTAtomTargetsP, PyConstants.DelTName});
            categories.Add("DelTAtom", new int[] {PyConstants.DelTAtomTarget, PyConstants.DelTAtomTargetsB, PyConstants.DelTAtomTargetsP, PyConstants.DelTName});
            categories.Add("DelTAtomTargets", new int[] {PyConstants.DelTAtomTargetsB, PyConstants.DelTAtomTargetsP});
            categories.Add("SingleSubscriptAttributeTarget", new int[] {PyConstants.SingleSubsAttribTargetBrace, PyConstants.SingleSubsAttribTargetDot});
            // SingleTarget does not reuse the two SingleSubscriptAttributeTarget ids; it lists
            // SingleTargetSingleSubscript instead, so the two categories share no id.
            categories.Add("SingleTarget", new int[] {PyConstants.SingleTargetName, PyConstants.SingleTargetPSingle, PyConstants.SingleTargetSingleSubscript});
            categories.Add("StarAtom", new int[] {PyConstants.StarAtomBStar, PyConstants.StarAtomName, PyConstants.StarAtomPStar, PyConstants.StarAtomPTarget});
            // StarTargetsTupleSeq, StarTargets and StarTarget are three separate two-id lists with
            // no id in common, even though their names overlap.
            categories.Add("StarTargetsTupleSeq", new int[] {PyConstants.StarTargetsTupleSequence, PyConstants.StarTargetsTupleSingle});
            categories.Add("StarTargets", new int[] {PyConstants.StarTargetsSeq, PyConstants.StarTargetsSingle});
            categories.Add("StarTarget", new int[] {PyConstants.StarTargetStar, PyConstants.StarTargetWithStarAtom});
            categories.Add("TargetWithStarAtom", new int[] {PyConstants.TWSABrace, PyConstants.TWSADot, PyConstants.TWSAStar});
            // Only these four TPS ids form TPrimarySuffix; TPrimaryBracedSlices and
            // TPrimaryDotName are listed under Compound alone.
            categories.Add("TPrimarySuffix", new int[] {PyConstants.TPSBracedSlices, PyConstants.TPSDotName, PyConstants.TPSGenExp, PyConstants.TPSPar});
            // The key "Literal" is a category name and is not the PyConstants.Literal id, which is
            // absent from this array; all four ids here are also members of Atom.
            categories.Add("Literal", new int[] {PyConstants.LiteralLit, PyConstants.LiteralPattern, PyConstants.LSString, PyConstants.LString});
            categories.Add("DoubleStarKvpair", new int[] {PyConstants.DoubleStarKvpairDoubleFExpr, PyConstants.DoubleStarKvpairPair});
            // FExpr below repeats both of these ids and adds BinaryExpr and UnaryExpr, so a change
            // to Primary does not carry over to FExpr.
            categories.Add("Primary", new int[] {PyConstants.PrimaryAtomElem, PyConstants.PrimaryFuncCall});
            // LambdaParams and LambdaStarEtc use their own Lambda ids, so they share no member
            // with the Params and StarEtc categories further down, even where the names differ
            // only by the Lambda prefix.
            categories.Add("LambdaParams", new int[] {PyConstants.LambdaParamsNoDefault, PyConstants.LambdaParamsSlashNoDefault, PyConstants.LambdaParamsSlashWithDefault, PyConstants.LambdaParamsStarEtc, PyConstants.LambdaParamsWithDefault});
            categories.Add("LambdaStarEtc", new int[] {PyConstants.LambdaStarEtcKwds, PyConstants.LambdaStarEtcStar, PyConstants.LambdaStarEtcStarComma});
            categories.Add("GenExp", new int[] {PyConstants.GenExpAssign, PyConstants.GenExpExp});
            // Both NamedExpr ids reappear in SubjectExpr, which adds SubjectStarNamedExpr as a
            // third choice.
            categories.Add("NamedExpr", new int[] {PyConstants.NamedExprExpr, PyConstants.NamedExprName});
            categories.Add("Group", new int[] {PyConstants.GroupNamedExpr, PyConstants.GroupYieldExpr});
            // AtomElem lists thirteen Atom-prefixed ids. Every one of them is also in Compound,
            // and none is in the Atom category, despite the shared prefix.
            categories.Add("AtomElem", new int[] {PyConstants.AtomDict, PyConstants.AtomDictComp, PyConstants.AtomEllipsis, PyConstants.AtomGenExp, PyConstants.AtomGroup, PyConstants.AtomList, PyConstants.AtomListComp, PyConstants.AtomLiteral, PyConstants.AtomName, PyConstants.AtomSet, PyConstants.AtomSetComp, PyConstants.AtomStrings, PyConstants.AtomTuple});
            // Expr and FExpr share no id: Expr holds ExprLambDef, MagicExpr, EmbededExpr, FExprIf
            // and UnsupportedExpr, so FExprIf is filed here rather than under FExpr.
            categories.Add("Expr", new int[] {PyConstants.ExprLambDef, PyConstants.MagicExpr, PyConstants.EmbededExpr, PyConstants.FExprIf, PyConstants.UnsupportedExpr});
            categories.Add("FExpr", new int[] {PyConstants.PrimaryAtomElem, PyConstants.PrimaryFuncCall, PyConstants.BinaryExpr, PyConstants.UnaryExpr });
            categories.Add("StarExpr", new int[] {PyConstants.StarExprExpr, PyConstants.StarExprStar});
            categories.Add("StarNamedExpr", new int[] {PyConstants.StarNameExprNamed, PyConstants.StarNameExprStar});
            categories.Add("YieldExpr", new int[] {PyConstants.YieldExprFrom, PyConstants.YieldExprStar});
            // LitStringOptBackSlash is not in this category; it is listed in Compound only.
            categories.Add("LitString", new int[] {PyConstants.LiteralSql, PyConstants.LitStringLiteral});
            categories.Add("MaybeStarPattern", new int[] {PyConstants.MaybePattern, PyConstants.MaybeSPattern});
            // ClosedPattern has nine ids. Its last two, BMaybeSeqPattern and POpenSeqPattern, make
            // up exactly the SequencePattern category below, whereas MaybeSequencePattern and
            // OpenSequencePattern are different ids.
            categories.Add("ClosedPattern", new int[] {PyConstants.CapturePattern, PyConstants.ClassPattern, PyConstants.CPLiteralPatternOrStr, PyConstants.CPUnderscore, PyConstants.GroupPattern, PyConstants.MappingPattern, PyConstants.ValuePattern, PyConstants.BMaybeSeqPattern, PyConstants.POpenSeqPattern});
            categories.Add("KeyPattern", new int[] {PyConstants.KeyAttrPattern, PyConstants.KPLiteralPatternOrStr});
            categories.Add("Patterns", new int[] {PyConstants.OpenSequencePattern, PyConstants.Pattern});
            categories.Add("SubjectExpr", new int[] {PyConstants.NamedExprExpr, PyConstants.NamedExprName, PyConstants.SubjectStarNamedExpr});
            categories.Add("SequencePattern", new int[] {PyConstants.BMaybeSeqPattern, PyConstants.POpenSeqPattern});
            categories.Add("StarPattern", new int[] {PyConstants.StarCapturePattern, PyConstants.StarWildcard});
            // Atom gathers the base Operator, Punctuator, Keyword, Literal and Name ids together
            // with every member of the Literal category above and the Keyword, Operator and
            // Punctuator categories below, thirty ids in all. A new leaf id added to one of those
            // smaller categories is absent from Atom unless it is listed here too.
            categories.Add("Atom", new int[] {PyConstants.Operator, PyConstants.AssignOperator, PyConstants.BinaryOperator, PyConstants.CompareOperator, PyConstants.Punctuator, PyConstants.DotOrEllipsisPunctuator, PyConstants.FactorOperator, PyConstants.Literal, PyConstants.LiteralString, PyConstants.SumOperator, PyConstants.TermOperator, PyConstants.UnaryOperator, PyConstants.MagicArgs, PyConstants.MagicName, PyConstants.LiteralLit, PyConstants.LiteralPattern, PyConstants.And, PyConstants.Keyword, PyConstants.Async, PyConstants.Await, PyConstants.Comma, PyConstants.Dot, PyConstants.IfKeyword, PyConstants.LSString, PyConstants.LString, PyConstants.Name, PyConstants.Or, PyConstants.Pipe, PyConstants.SemiColon, PyConstants.Star});
            // Compound is the largest list. It repeats the members of many composite categories,
            // for example all ids of ArgExpr, DelTarget, AtomElem, Params and Tail. It also holds
            // ids such as Block, Program and FuncCall that belong to no other category here. A new
            // id added to one category is not in Compound until it is listed here as well.
            categories.Add("Compound", new int[] {PyConstants.ArgAssigExpr, PyConstants.ArgExprExpr, PyConstants.ArgsExprs, PyConstants.ArgsKwargs, PyConstants.ArgStarExpr, PyConstants.Arguments, PyConstants.CommaKwargOrStar, PyConstants.CommaKwargs, PyConstants.DoubleStarExpr, PyConstants.Kwarg, PyConstants.KwargOrDoubleStarDoubleStar, PyConstants.KwargOrDoubleStarKwarg, PyConstants.KwargOrStarKwarg, PyConstants.KwargOrStarStar, PyConstants.KwargsDoubleStar, PyConstants.KwargsDoubleStarSeq, PyConstants.KwargsStar, PyConstants.KwargsStarDoubleStar, PyConstants.KwargsStarSeq, PyConstants.StarredExpr, PyConstants.DelTPrimaryBracedSlices, PyConstants.DelTPrimaryDotName, PyConstants.DelTAtomTarget, PyConstants.DelTAtomTargetsB, PyConstants.DelTAtomTargetsP, PyConstants.DelTName, PyConstants.BracedSlices, PyConstants.DelTargets, PyConstants.DotName, PyConstants.StarTargetsListSeq, PyConstants.TPrimaryBracedSlices, PyConstants.TPrimaryDotName, PyConstants.SingleSubsAttribTargetBrace, PyConstants.SingleSubsAttribTargetDot, PyConstants.SingleTargetName, PyConstants.SingleTargetPSingle, PyConstants.SingleTargetSingleSubscript, PyConstants.StarAtomBStar, PyConstants.StarAtomName, PyConstants.StarAtomPStar, PyConstants.StarAtomPTarget, PyConstants.StarTargetsTupleSequence, PyConstants.StarTargetsTupleSingle, PyConstants.StarTargetsSeq, PyConstants.StarTargetsSingle, PyConstants.StarTargetStar, PyConstants.StarTargetWithStarAtom, PyConstants.TWSABrace, PyConstants.TWSADot, PyConstants.TWSAStar, PyConstants.TPrimary, PyConstants.TPSBracedSlices, PyConstants.TPSDotName, PyConstants.TPSGenExp, PyConstants.TPSPar, PyConstants.Dict, PyConstants.DoubleStarKvpairDoubleFExpr, PyConstants.DoubleStarKvpairPair, PyConstants.DoubleStarKvpairs, PyConstants.Kvpair, PyConstants.PrimaryAtomElem, PyConstants.PrimaryFuncCall, PyConstants.ExprLambDef, PyConstants.LambdaKwds, PyConstants.LambdaParam, PyConstants.LambdaParamMaybeDefault, PyConstants.LambdaParamNoDefault, PyConstants.LambdaParamsNoDefault, PyConstants.LambdaParamsSlashNoDefault, PyConstants.LambdaParamsSlashWithDefault, PyConstants.LambdaParamsStarEtc, PyConstants.LambdaParamsWithDefault, PyConstants.LambdaParamWithDefault, PyConstants.LambdaSlashNoDefault, PyConstants.LambdaSlashWithDefault, PyConstants.LambdaStarEtcKwds, PyConstants.LambdaStarEtcStar, PyConstants.LambdaStarEtcStarComma, PyConstants.LambDef, PyConstants.ForIfClause, PyConstants.ForIfClauses, PyConstants.GenExpAssign, PyConstants.GenExpExp, PyConstants.IfFExpr, PyConstants.MagicExpr, PyConstants.AssignmentExpr, PyConstants.NamedExprExpr, PyConstants.NamedExprName, PyConstants.GroupNamedExpr, PyConstants.GroupYieldExpr, PyConstants.AtomDict, PyConstants.AtomDictComp, PyConstants.AtomEllipsis, PyConstants.AtomGenExp, PyConstants.AtomGroup, PyConstants.AtomList, PyConstants.AtomListComp, PyConstants.AtomLiteral, PyConstants.AtomName, PyConstants.AtomSet, PyConstants.AtomSetComp, PyConstants.AtomStrings, PyConstants.AtomTuple, PyConstants.BinaryExpr, PyConstants.EmbededExpr, PyConstants.Exprs, PyConstants.FExprIf, PyConstants.IfFExprElse, PyConstants.StarBitwiseOr, PyConstants.TypeHint, PyConstants.UnaryExpr, PyConstants.UnsupportedExpr, PyConstants.StarExprExpr, PyConstants.StarExprStar, PyConstants.StarNamedExprs, PyConstants.StarNameExprNamed, PyConstants.StarNameExprStar, PyConstants.YieldExprFrom, PyConstants.YieldExprStar, PyConstants.DictComp, PyConstants.ListComp, PyConstants.SetComp, PyConstants.List, PyConstants.LiteralSql, PyConstants.LitStringLiteral, PyConstants.LitStringOptBackSlash, PyConstants.Set, PyConstants.Tuple, PyConstants.TupleExprSeq, PyConstants.MaybePattern, PyConstants.MaybeSPattern, PyConstants.AsPatternCaptureTarget, PyConstants.Attr, PyConstants.CapturePattern, PyConstants.CaseBlock, PyConstants.ClassPattern, PyConstants.CPLiteralPatternOrStr, PyConstants.CPUnderscore, PyConstants.DoubleStarPattern, PyConstants.GroupPattern, PyConstants.Guard, PyConstants.ItemsPattern, PyConstants.KeyAttrPattern, PyConstants.KeyValuePattern, PyConstants.KeywordPattern, PyConstants.KeywordPatterns, PyConstants.KPLiteralPatternOrStr, PyConstants.LiteralPatternOrStr, PyConstants.MappingPattern, PyConstants.Match, PyConstants.MaybeSequencePattern, PyConstants.OpenSequencePattern, PyConstants.OrPattern, PyConstants.Pattern, PyConstants.PositionalPatterns, PyConstants.SubjectStarNamedExpr, PyConstants.ValuePattern, PyConstants.BMaybeSeqPattern, PyConstants.POpenSeqPattern, PyConstants.StarCapturePattern, PyConstants.StarWildcard, PyConstants.Block, PyConstants.ColonExpr, PyConstants.Decorator, PyConstants.Decorators, PyConstants.Program, PyConstants.SliceColon, PyConstants.SliceExpr, PyConstants.SliceExprSlice, PyConstants.SliceMultiple, PyConstants.SliceSingle, PyConstants.SliceStarred, PyConstants.AnnotatedStars, PyConstants.AnnotatedYield, PyConstants.ArrowExpr, PyConstants.FuncDef, PyConstants.ElifStatElif, PyConstants.ElifStatElse, PyConstants.Else, PyConstants.IfElif, PyConstants.IfElse, PyConstants.ClassDef, PyConstants.For, PyConstants.While, PyConstants.Finally, PyConstants.TryExcepts, PyConstants.TryExceptStar, PyConstants.TryFinally, PyConstants.AsStarTarget, PyConstants.WithComma, PyConstants.WithItem, PyConstants.WithPar, PyConstants.Annotation, PyConstants.Default, PyConstants.Kwds, PyConstants.Param, PyConstants.ParamMaybeDefault, PyConstants.ParamMaybeDefaultComma, PyConstants.ParamNoDefault, PyConstants.ParamNoDefaultComma, PyConstants.ParamNoDefStarAnnotation, PyConstants.ParamNoDefStarAnnotationComma, PyConstants.ParamsNoDefault, PyConstants.ParamsSlashNoDefault, PyConstants.ParamsSlashWithDefault, PyConstants.ParamsStarEtc, PyConstants.ParamStarAnnotation, PyConstants.ParamsWithDefault, PyConstants.ParamWithDefault, PyConstants.ParamWithDefaultComma, PyConstants.SlashComma, PyConstants.SlashLARPar, PyConstants.SlashNoDefault, PyConstants.SlashWithDefault, PyConstants.StarAnnotation, PyConstants.StarEtcKwds, PyConstants.StarEtcMaybeDefault, PyConstants.StarEtcNoDefault, PyConstants.StarEtcNoDefaultStar, PyConstants.TypeCommentSuffixComma, PyConstants.TypeCommentSuffixSingle, PyConstants.AugAssign, PyConstants.CommaExpr, PyConstants.AssignAnnotatedRhs, PyConstants.AssignAugAssign, PyConstants.AssignName, PyConstants.AssignSingle, PyConstants.AssignSingleSubs, PyConstants.AssignStar, PyConstants.StarTargetsAssign, PyConstants.AsName, PyConstants.Except, PyConstants.Excepts, PyConstants.ExceptStarBlock, PyConstants.ExprAsName, PyConstants.DotOrEllipsis, PyConstants.DottedAsName, PyConstants.DottedName, PyConstants.ImportFromAsName, PyConstants.ImportFromAsNames, PyConstants.ImportFromAsNameSeq, PyConstants.ImportFromAsNamesPSeq, PyConstants.ImportFromAsStar, PyConstants.ImportFromDot, PyConstants.ImportFromDotName, PyConstants.ImportName, PyConstants.AssertStat, PyConstants.Break, PyConstants.CommentStat, PyConstants.Continue, PyConstants.DelStat, PyConstants.EmptyStat, PyConstants.GlobalStat, PyConstants.GlobalStatName, PyConstants.MigrationNote, PyConstants.NonLocalStat, PyConstants.Pass, PyConstants.Return, PyConstants.SimpleStat, PyConstants.StarExprs, PyConstants.UnsupportedStat, PyConstants.YieldStat, PyConstants.FromExpr, PyConstants.Raise, PyConstants.RaiseExpr, PyConstants.FuncCall, PyConstants.TailArguments, PyConstants.TailBSlices, PyConstants.TailDotName, PyConstants.TailFuncCall, PyConstants.TailGenExp, PyConstants.TestArguments, PyConstants.TestDelStatNewLine, PyConstants.TestDelStatSemiColon, PyConstants.TestTPrimaryDot, PyConstants.TestTPrimaryDotNameComma, PyConstants.TestTPrimarySuffixDot, PyConstants.TestTPSDotNameLpar});
            // Keyword, Operator and Punctuator are all subsets of Atom. And, Or and Star are filed
            // under Operator, while Comma, Dot, Pipe and SemiColon fall under Punctuator.
            categories.Add("Keyword", new int[] {PyConstants.Async, PyConstants.Await, PyConstants.IfKeyword});
            categories.Add("Operator", new int[] {PyConstants.AssignOperator, PyConstants.BinaryOperator, PyConstants.CompareOperator, PyConstants.FactorOperator, PyConstants.SumOperator, PyConstants.TermOperator, PyConstants.UnaryOperator, PyConstants.And, PyConstants.Or, PyConstants.Star});
            categories.Add("Punctuator", new int[] {PyConstants.DotOrEllipsisPunctuator, PyConstants.Comma, PyConstants.Dot, PyConstants.Pipe, PyConstants.SemiColon});
            // Slice, Slices and SliceStarredExpr split the six Slice ids into three pairs with no
            // overlap.
            categories.Add("Slice", new int[] {PyConstants.SliceColon, PyConstants.SliceExpr});
            categories.Add("Slices", new int[] {PyConstants.SliceMultiple, PyConstants.SliceSingle});
            categories.Add("SliceStarredExpr", new int[] {PyConstants.SliceExprSlice, PyConstants.SliceStarred});
            categories.Add("AnnotatedRhs", new int[] {PyConstants.AnnotatedStars, PyConstants.AnnotatedYield});
            // ElifStat and If each have two ids. Both If ids also appear in CompoundStat and Stat,
            // while the ElifStat ids and Else appear only in Compound.
            categories.Add("ElifStat", new int[] {PyConstants.ElifStatElif, PyConstants.ElifStatElse});
            categories.Add("If", new int[] {PyConstants.IfElif, PyConstants.IfElse});
            // CompoundStat holds thirteen ids: Match, FuncDef, ClassDef, For, While and the full
            // If, Try and With categories. Stat on a later line repeats these thirteen and adds
            // SimpleStat, and a change here is not mirrored there automatically.
            categories.Add("CompoundStat", new int[] {PyConstants.Match, PyConstants.FuncDef, PyConstants.IfElif, PyConstants.IfElse, PyConstants.ClassDef, PyConstants.For, PyConstants.While, PyConstants.TryExcepts, PyConstants.TryExceptStar, PyConstants.TryFinally, PyConstants.WithComma, PyConstants.WithItem, PyConstants.WithPar});
            categories.Add("Try", new int[] {PyConstants.TryExcepts, PyConstants.TryExceptStar, PyConstants.TryFinally});
            categories.Add("With", new int[] {PyConstants.WithComma, PyConstants.WithItem, PyConstants.WithPar});
            // ParamMaybeDefault, ParamNoDefault and ParamWithDefault each hold a single id, the
            // Comma variant; the plain ParamMaybeDefault, ParamNoDefault and ParamWithDefault ids
            // are listed only in Compound.
            categories.Add("ParamMaybeDefault", new int[] {PyConstants.ParamMaybeDefaultComma});
            categories.Add("ParamNoDefault", new int[] {PyConstants.ParamNoDefaultComma});
            categories.Add("ParamNoDefaultStarAnnotation", new int[] {PyConstants.ParamNoDefStarAnnotation, PyConstants.ParamNoDefStarAnnotationComma});
            categories.Add("Params", new int[] {PyConstants.ParamsNoDefault, PyConstants.ParamsSlashNoDefault, PyConstants.ParamsSlashWithDefault, PyConstants.ParamsStarEtc, PyConstants.ParamsWithDefault});
            categories.Add("ParamWithDefault", new int[] {PyConstants.ParamWithDefaultComma});
            // SlashCommaOrSlash pairs SlashComma with SlashLARPar; SlashNoDefault and
            // SlashWithDefault are in Compound only.
            categories.Add("SlashCommaOrSlash", new int[] {PyConstants.SlashComma, PyConstants.SlashLARPar});
            categories.Add("StarEtc", new int[] {PyConstants.StarEtcKwds, PyConstants.StarEtcMaybeDefault, PyConstants.StarEtcNoDefault, PyConstants.StarEtcNoDefaultStar});
            categories.Add("TypeCommentSuffix", new int[] {PyConstants.TypeCommentSuffixComma, PyConstants.TypeCommentSuffixSingle});
            // Stat is CompoundStat plus SimpleStat. SmallStat ids such as Pass or Return are not
            // members of this array.
            categories.Add("Stat", new int[] {PyConstants.Match, PyConstants.FuncDef, PyConstants.IfElif, PyConstants.IfElse, PyConstants.ClassDef, PyConstants.For, PyConstants.While, PyConstants.TryExcepts, PyConstants.TryExceptStar, PyConstants.TryFinally, PyConstants.WithComma, PyConstants.WithItem, PyConstants.WithPar, PyConstants.SimpleStat});
            // The five Assignment ids and the three Import ids are all copied into SmallStat
            // below. ImportFrom is the two-id subset of Import that leaves out ImportName.
            categories.Add("Assignment", new int[] {PyConstants.AssignAugAssign, PyConstants.AssignName, PyConstants.AssignSingle, PyConstants.AssignSingleSubs, PyConstants.AssignStar});
            categories.Add("Import", new int[] {PyConstants.ImportFromDot, PyConstants.ImportFromDotName, PyConstants.ImportName});
            categories.Add("ImportFrom", new int[] {PyConstants.ImportFromDot, PyConstants.ImportFromDotName});
            // ImportFromAsName and ImportFromAsNames are not among these three targets; they
            // appear only in Compound.
            categories.Add("ImportFromTargets", new int[] {PyConstants.ImportFromAsNameSeq, PyConstants.ImportFromAsNamesPSeq, PyConstants.ImportFromAsStar});
            // SmallStat holds twenty-four ids: the five Assignment ids, Except, the three Import
            // ids and fifteen statement ids from AssertStat to Raise. SimpleStat itself is not
            // among them.
            categories.Add("SmallStat", new int[] {PyConstants.AssignAugAssign, PyConstants.AssignName, PyConstants.AssignSingle, PyConstants.AssignSingleSubs, PyConstants.AssignStar, PyConstants.Except, PyConstants.ImportFromDot, PyConstants.ImportFromDotName, PyConstants.ImportName, PyConstants.AssertStat, PyConstants.Break, PyConstants.CommentStat, PyConstants.Continue, PyConstants.DelStat, PyConstants.EmptyStat, PyConstants.GlobalStat, PyConstants.MigrationNote, PyConstants.NonLocalStat, PyConstants.Pass, PyConstants.Return, PyConstants.StarExprs, PyConstants.UnsupportedStat, PyConstants.YieldStat, PyConstants.Raise});
            // Tail lists the five Tail ids, and all of them are also in Compound.
            categories.Add("Tail", new int[] {PyConstants.TailArguments, PyConstants.TailBSlices, PyConstants.TailDotName, PyConstants.TailFuncCall, PyConstants.TailGenExp});

            // The caller receives this instance directly, and Setup keeps no reference to it.
            return categories;
        }
    }
}
