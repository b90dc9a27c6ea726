using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclEmit : Emit
    {
        /// <summary>
        /// Create an instance of <see cref="SclSimplePatternStableIdPatterns"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimplePatternStableIdPatterns SimplePatternStableIdPatterns(
            SclStableId? stableId = default, // SclStableId
            SclPatterns? patterns = default, // SclPatterns
            Comments comments = default)
        {
            return CreateSimplePatternStableIdPatterns(
                stableId: stableId ?? Instance.StableId(),
                lpar: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments),
                patterns: (Option<SclPatterns>)(patterns ?? Option<SclPatterns>.Empty),
                rpar: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimplePatternStableIdPatterns"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternStableIdPatterns CreateSimplePatternStableIdPatterns(
            SclStableId stableId,
            SclPunctuator lpar,
            Option<SclPatterns> patterns,
            SclPunctuator rpar)
        {
            return new SclSimplePatternStableIdPatterns(
                stableId: stableId,
                lpar: lpar,
                patterns: patterns,
                rpar: rpar);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimplePatternStableIdPatternsWildcard"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimplePatternStableIdPatternsWildcard SimplePatternStableIdPatternsWildcard(
            SclStableId? stableId = default, // SclStableId
            SclPatternsComma? patternsComma = default, // SclPatternsComma
            SclIdAt? idAt = default, // SclIdAt
            Comments comments = default)
        {
            return CreateSimplePatternStableIdPatternsWildcard(
                stableId: stableId ?? Instance.StableId(),
                lpar: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments),
                patternsComma: (Option<SclPatternsComma>)(patternsComma ?? Option<SclPatternsComma>.Empty),
                idAt: (Option<SclIdAt>)(idAt ?? Option<SclIdAt>.Empty),
                underscore: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments),
                multiply: Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Multiply, comments),
                rpar: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimplePatternStableIdPatternsWildcard"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternStableIdPatternsWildcard CreateSimplePatternStableIdPatternsWildcard(
            SclStableId stableId,
            SclPunctuator lpar,
            Option<SclPatternsComma> patternsComma,
            Option<SclIdAt> idAt,
            SclPunctuator underscore,
            SclOperator multiply,
            SclPunctuator rpar)
        {
            return new SclSimplePatternStableIdPatternsWildcard(
                stableId: stableId,
                lpar: lpar,
                patternsComma: patternsComma,
                idAt: idAt,
                underscore: underscore,
                multiply: multiply,
                rpar: rpar);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimplePatternUnderscore"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimplePatternUnderscore SimplePatternUnderscore(
            Comments comments = default)
        {
            return CreateSimplePatternUnderscore(
                underscore: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimplePatternUnderscore"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternUnderscore CreateSimplePatternUnderscore(
            SclPunctuator underscore)
        {
            return new SclSimplePatternUnderscore(
                underscore: underscore);
        }

        /// <summary>
        /// Create an instance of <see cref="SclResultExprBlockBindings"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclResultExprBlockBindings ResultExprBlockBindings(
            SclBindings? bindings = default, // SclBindings
            SclBlock? block = default, // SclBlock
            Comments comments = default)
        {
            return CreateResultExprBlockBindings(
                bindings: bindings ?? Instance.Bindings(null, default(Comments)),
                rightArrow: Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments),
                block: block ?? Instance.Block(default(Sequence<SclBlockStat, SclSemi>), default(SclResultExpr)));
        }

        /// <summary>
        /// Create an instance of <see cref="SclResultExprBlockBindings"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclResultExprBlockBindings CreateResultExprBlockBindings(
            SclBindings bindings,
            SclOperator rightArrow,
            SclBlock block)
        {
            return new SclResultExprBlockBindings(
                bindings: bindings,
                rightArrow: rightArrow,
                block: block);
        }

        /// <summary>
        /// Create an instance of <see cref="SclResultExprBlockCompoundTypeId"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclResultExprBlockCompoundTypeId ResultExprBlockCompoundTypeId(
            SclIdent id,
            SclCompoundType compoundType,
            bool? @implicit = default, // SclKeyword
            SclBlock? block = default, // SclBlock
            Comments comments = default)
        {
            return CreateResultExprBlockCompoundTypeId(
                @implicit: (@implicit ?? resultExprBlockCompoundTypeIdImplicitDefaultValue) ? Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Implicit, comments) : Option<SclKeyword>.Empty,
                id: id,
                colon: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments),
                compoundType: compoundType,
                rightArrow: Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments),
                block: block ?? Instance.Block(default(Sequence<SclBlockStat, SclSemi>), default(SclResultExpr)));
        }

        /// <summary>
        /// Create an instance of <see cref="SclResultExprBlockCompoundTypeId"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclResultExprBlockCompoundTypeId CreateResultExprBlockCompoundTypeId(
            Option<SclKeyword> @implicit,
            SclIdent id,
            SclPunctuator colon,
            SclCompoundType compoundType,
            SclOperator rightArrow,
            SclBlock block)
        {
            return new SclResultExprBlockCompoundTypeId(
                implicit_: @implicit,
                id: id,
                colon: colon,
                compoundType: compoundType,
                rightArrow: rightArrow,
                block: block);
        }

        /// <summary>
        /// Create an instance of <see cref="SclResultExprBlockCompoundTypeUnderscore"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclResultExprBlockCompoundTypeUnderscore ResultExprBlockCompoundTypeUnderscore(
            SclCompoundType compoundType,
            SclBlock? block = default, // SclBlock
            Comments comments = default)
        {
            return CreateResultExprBlockCompoundTypeUnderscore(
                underscore: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments),
                colon: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments),
                compoundType: compoundType,
                rightArrow: Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments),
                block: block ?? Instance.Block(default(Sequence<SclBlockStat, SclSemi>), default(SclResultExpr)));
        }

        /// <summary>
        /// Create an instance of <see cref="SclResultExprBlockCompoundTypeUnderscore"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclResultExprBlockCompoundTypeUnderscore CreateResultExprBlockCompoundTypeUnderscore(
            SclPunctuator underscore,
            SclPunctuator colon,
            SclCompoundType compoundType,
            SclOperator rightArrow,
            SclBlock block)
        {
            return new SclResultExprBlockCompoundTypeUnderscore(
                underscore: underscore,
                colon: colon,
                compoundType: compoundType,
                rightArrow: rightArrow,
                block: block);
        }

        /// <summary>
        /// Create an instance of <see cref="SclResultExprExpr1"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclResultExprExpr1 ResultExprExpr1(
            SclExpr1 expr1)
        {
            return CreateResultExprExpr1(
                expr1: expr1);
        }

        /// <summary>
        /// Create an instance of <see cref="SclResultExprExpr1"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclResultExprExpr1 CreateResultExprExpr1(
            SclExpr1 expr1)
        {
            return new SclResultExprExpr1(
                expr1: expr1);
        }

        /// <summary>
        /// Create an instance of <see cref="SclBlock"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclBlock Block(
            Sequence<SclBlockStat, SclSemi>? stats = default, // Sequence<SclBlockStat, SclSemi>
            SclResultExpr? result = default) // SclResultExpr
        {
            return CreateBlock(
                stats: stats ?? Sequence<SclBlockStat, SclSemi>.Empty,
                result: (Option<SclResultExpr>)(result ?? Option<SclResultExpr>.Empty));
        }

        /// <summary>
        /// Create an instance of <see cref="SclBlock"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclBlock CreateBlock(
            Sequence<SclBlockStat, SclSemi> stats,
            Option<SclResultExpr> result)
        {
            if (!stats.IsEmpty || (!stats.IsEmpty || result.HasValue)) {
                return new SclBlock(stats: stats, result: result);
            }
            // Explicitly create location info for node with no children
            LocationInfo locationInfo = new LocationInfo();
            return new SclBlock(stats: stats, result: result, locationInfo: ref locationInfo);
        }

        /// <summary>
        /// Create an instance of <see cref="SclCaseClause"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclCaseClause CaseClause(
            SclPattern? pattern = default, // SclPattern
            SclGuard? guard = default, // SclGuard
            SclBlock? block = default, // SclBlock
            Comments comments = default)
        {
            return CreateCaseClause(
                @case: Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Case, comments),
                pattern: pattern ?? Instance.Pattern(),
                guard: (Option<SclGuard>)(guard ?? Option<SclGuard>.Empty),
                rightArrow: Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments),
                block: (Option<SclBlock>)(block ?? Option<SclBlock>.Empty));
        }

        /// <summary>
        /// Create an instance of <see cref="SclCaseClause"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclCaseClause CreateCaseClause(
            SclKeyword @case,
            SclPattern pattern,
            Option<SclGuard> guard,
            SclOperator rightArrow,
            Option<SclBlock> block)
        {
            return new SclCaseClause(
                @case: @case,
                pattern: pattern,
                guard: guard,
                rightArrow: rightArrow,
                block: block);
        }

        /// <summary>
        /// Create an instance of <see cref="SclCaseClauses"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclCaseClauses CaseClauses(
            Sequence<SclCaseClause>? caseClauses = default) // Sequence<SclCaseClause>
        {
            return CreateCaseClauses(
                caseClauses: caseClauses ?? Sequence<SclCaseClause>.Empty);
        }

        /// <summary>
        /// Create an instance of <see cref="SclCaseClauses"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclCaseClauses CreateCaseClauses(
            Sequence<SclCaseClause> caseClauses)
        {
            if (!caseClauses.IsEmpty) {
                return new SclCaseClauses(caseClauses: caseClauses);
            }
            // Explicitly create location info for node with no children
            LocationInfo locationInfo = new LocationInfo();
            return new SclCaseClauses(caseClauses: caseClauses, locationInfo: ref locationInfo);
        }

        /// <summary>
        /// Create an instance of <see cref="SclEnumerators"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclEnumerators Enumerators(
            Sequence<SclGenerator, SclSemi>? generators = default) // Sequence<SclGenerator, SclSemi>
        {
            return CreateEnumerators(
                generators: generators ?? Sequence<SclGenerator, SclSemi>.Empty);
        }

        /// <summary>
        /// Create an instance of <see cref="SclEnumerators"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclEnumerators CreateEnumerators(
            Sequence<SclGenerator, SclSemi> generators)
        {
            if (!generators.IsEmpty || !generators.IsEmpty) {
                return new SclEnumerators(generators: generators);
            }
            // Explicitly create location info for node with no children
            LocationInfo locationInfo = new LocationInfo();
            return new SclEnumerators(generators: generators, locationInfo: ref locationInfo);
        }

        /// <summary>
        /// Create an instance of <see cref="SclExprs"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclExprs Exprs(
            Sequence<SclExpr, SclComma>? exprs = default) // Sequence<SclExpr, SclComma>
        {
            return CreateExprs(
                exprs: exprs ?? Sequence<SclExpr, SclComma>.Empty);
        }

        /// <summary>
        /// Create an instance of <see cref="SclExprs"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclExprs CreateExprs(
            Sequence<SclExpr, SclComma> exprs)
        {
            if (!exprs.IsEmpty || !exprs.IsEmpty) {
                return new SclExprs(exprs: exprs);
            }
            // Explicitly create location info for node with no children
            LocationInfo locationInfo = new LocationInfo();
            return new SclExprs(exprs: exprs, locationInfo: ref locationInfo);
        }

        /// <summary>
        /// Create an instance of <see cref="SclGenerator"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclGenerator Generator(
            SclPattern1 pattern1,
            SclExpr expr,
            Sequence<SclGeneratorClause>? generatorClause = default, // Sequence<SclGeneratorClause>
            Comments comments = default)
        {
            return CreateGenerator(
                pattern1: pattern1,
                leftArrow: Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.LeftArrow, comments),
                expr: expr,
                generatorClause: generatorClause ?? Sequence<SclGeneratorClause>.Empty);
        }

        /// <summary>
        /// Create an instance of <see cref="SclGenerator"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclGenerator CreateGenerator(
            SclPattern1 pattern1,
            SclOperator leftArrow,
            SclExpr expr,
            Sequence<SclGeneratorClause> generatorClause)
        {
            return new SclGenerator(
                pattern1: pattern1,
                leftArrow: leftArrow,
                expr: expr,
                generatorClause: generatorClause);
        }

        /// <summary>
        /// Create an instance of <see cref="SclGuard"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclGuard Guard(
            SclPostfixExpr postfixExpr,
            Comments comments = default)
        {
            return CreateGuard(
                @if: Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.If, comments),
                postfixExpr: postfixExpr);
        }

        /// <summary>
        /// Create an instance of <see cref="SclGuard"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclGuard CreateGuard(
            SclKeyword @if,
            SclPostfixExpr postfixExpr)
        {
            return new SclGuard(
                @if: @if,
                postfixExpr: postfixExpr);
        }

        /// <summary>
        /// Create an instance of <see cref="SclPostfixExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPostfixExpr PostfixExpr(
            SclInfixExpr infixExpr,
            SclIdent? id = default) // SclIdent
        {
            return CreatePostfixExpr(
                infixExpr: infixExpr,
                id: (Option<SclIdent>)(id ?? Option<SclIdent>.Empty));
        }

        /// <summary>
        /// Create an instance of <see cref="SclPostfixExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPostfixExpr CreatePostfixExpr(
            SclInfixExpr infixExpr,
            Option<SclIdent> id)
        {
            return new SclPostfixExpr(
                infixExpr: infixExpr,
                id: id);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimpleExprDot"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimpleExprDot SimpleExprDot(
            SclSimpleExprBase expr,
            Comments comments = default)
        {
            return CreateSimpleExprDot(
                expr: expr,
                dot: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Dot, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimpleExprDot"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimpleExprDot CreateSimpleExprDot(
            SclSimpleExprBase expr,
            SclPunctuator dot)
        {
            return new SclSimpleExprDot(
                expr: expr,
                dot: dot);
        }

        /// <summary>
        /// Create an instance of <see cref="SclCallFunctionExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclCallFunctionExpr CallFunctionExpr(
            SclTailCallFunction callFunction,
            Sequence<SclTailExpr>? tailExpr = default) // Sequence<SclTailExpr>
        {
            return CreateCallFunctionExpr(
                callFunction: callFunction,
                tailExpr: tailExpr ?? Sequence<SclTailExpr>.Empty);
        }

        /// <summary>
        /// Create an instance of <see cref="SclCallFunctionExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclCallFunctionExpr CreateCallFunctionExpr(
            SclTailCallFunction callFunction,
            Sequence<SclTailExpr> tailExpr)
        {
            return new SclCallFunctionExpr(
                callFunction: callFunction,
                tailExpr: tailExpr);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimpleExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimpleExpr SimpleExpr(
            SclSingleExpr singleExpr,
            Sequence<SclTailExpr>? tailExpr = default) // Sequence<SclTailExpr>
        {
            return CreateSimpleExpr(
                singleExpr: singleExpr,
                tailExpr: tailExpr ?? Sequence<SclTailExpr>.Empty);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSimpleExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimpleExpr CreateSimpleExpr(
            SclSingleExpr singleExpr,
            Sequence<SclTailExpr> tailExpr)
        {
            return new SclSimpleExpr(
                singleExpr: singleExpr,
                tailExpr: tailExpr);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprBlockExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprBlockExpr SingleExprBlockExpr(
            SclBlockExpr blockExpr)
        {
            return CreateSingleExprBlockExpr(
                blockExpr: blockExpr);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprBlockExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprBlockExpr CreateSingleExprBlockExpr(
            SclBlockExpr blockExpr)
        {
            return new SclSingleExprBlockExpr(
                blockExpr: blockExpr);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprBraceExprLambda"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprBraceExprLambda SingleExprBraceExprLambda(
            SclExprLambda exprLambda,
            Comments comments = default)
        {
            return CreateSingleExprBraceExprLambda(
                lbrace: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments),
                exprLambda: exprLambda,
                rbrace: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprBraceExprLambda"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprBraceExprLambda CreateSingleExprBraceExprLambda(
            SclPunctuator lbrace,
            SclExprLambda exprLambda,
            SclPunctuator rbrace)
        {
            return new SclSingleExprBraceExprLambda(
                lbrace: lbrace,
                exprLambda: exprLambda,
                rbrace: rbrace);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprLiteral"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprLiteral SingleExprLiteral(
            SclLiteralValue value)
        {
            return CreateSingleExprLiteral(
                value: value);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprLiteral"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprLiteral CreateSingleExprLiteral(
            SclLiteralValue value)
        {
            return new SclSingleExprLiteral(
                value: value);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprParExprs"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprParExprs SingleExprParExprs(
            SclExprs? exprs = default, // SclExprs
            Comments comments = default)
        {
            return CreateSingleExprParExprs(
                lpar: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments),
                exprs: (Option<SclExprs>)(exprs ?? Option<SclExprs>.Empty),
                rpar: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprParExprs"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprParExprs CreateSingleExprParExprs(
            SclPunctuator lpar,
            Option<SclExprs> exprs,
            SclPunctuator rpar)
        {
            return new SclSingleExprParExprs(
                lpar: lpar,
                exprs: exprs,
                rpar: rpar);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprPath"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprPath SingleExprPath(
            SclPath? path = default) // SclPath
        {
            return CreateSingleExprPath(
                path: path ?? Instance.Path(null));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprPath"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprPath CreateSingleExprPath(
            SclPath path)
        {
            if (path.GetStart() == null) {
                // Explicitly create location info for node with no children
                LocationInfo locationInfo = new LocationInfo();
                return new SclSingleExprPath(path: path, locationInfo: ref locationInfo);
            }
            return new SclSingleExprPath(
                path: path);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprUnderscore"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprUnderscore SingleExprUnderscore(
            Comments comments = default)
        {
            return CreateSingleExprUnderscore(
                underscore: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprUnderscore"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprUnderscore CreateSingleExprUnderscore(
            SclPunctuator underscore)
        {
            return new SclSingleExprUnderscore(
                underscore: underscore);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleSqlExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleSqlExpr SingleSqlExpr(
            SclLiteralValue sqlUnit,
            Comments comments = default)
        {
            return CreateSingleSqlExpr(
                tripleDoubleQuote: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.TripleDoubleQuote, comments),
                sqlUnit: sqlUnit,
                tripleDoubleQuote2: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.TripleDoubleQuote, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleSqlExpr"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleSqlExpr CreateSingleSqlExpr(
            SclPunctuator tripleDoubleQuote,
            SclLiteralValue sqlUnit,
            SclPunctuator tripleDoubleQuote2)
        {
            return new SclSingleSqlExpr(
                tripleDoubleQuote: tripleDoubleQuote,
                sqlUnit: sqlUnit,
                tripleDoubleQuote2: tripleDoubleQuote2);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprNew"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprNew SingleExprNew(
            Comments comments = default)
        {
            return CreateSingleExprNew(
                @new: Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.New, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprNew"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprNew CreateSingleExprNew(
            SclKeyword @new)
        {
            return new SclSingleExprNew(
                @new: @new);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprNewClassTemplate"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprNewClassTemplate SingleExprNewClassTemplate(
            SclClassTemplate classTemplate,
            Comments comments = default)
        {
            return CreateSingleExprNewClassTemplate(
                @new: Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.New, comments),
                classTemplate: classTemplate);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprNewClassTemplate"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprNewClassTemplate CreateSingleExprNewClassTemplate(
            SclKeyword @new,
            SclClassTemplate classTemplate)
        {
            return new SclSingleExprNewClassTemplate(
                @new: @new,
                classTemplate: classTemplate);
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprNewTemplateBody"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprNewTemplateBody SingleExprNewTemplateBody(
            SclTemplateBody? templateBody = default, // SclTemplateBody
            Comments comments = default)
        {
            return CreateSingleExprNewTemplateBody(
                @new: Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.New, comments),
                templateBody: templateBody ?? Instance.TemplateBody());
        }

        /// <summary>
        /// Create an instance of <see cref="SclSingleExprNewTemplateBody"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprNewTemplateBody CreateSingleExprNewTemplateBody(
            SclKeyword @new,
            SclTemplateBody templateBody)
        {
            return new SclSingleExprNewTemplateBody(
                @new: @new,
                templateBody: templateBody);
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailCallFunction"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailCallFunction TailCallFunction(
            SclPath1 id,
            bool? dot = default,
            Sequence<SclPunctuator>? newLines = default, // Sequence<SclPunctuator>
            SclTypeArgs? typeArgs = default, // SclTypeArgs
            Sequence<SclArgumentExprs>? arguments = default, // Sequence<SclArgumentExprs>
            Comments comments = default)
        {
            return CreateTailCallFunction(
                dot: (dot ?? tailCallFunctionDotDefaultValue) ? Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Dot, comments) : Option<SclPunctuator>.Empty,
                newLines: newLines ?? Sequence<SclPunctuator>.Empty,
                id: id,
                typeArgs: (Option<SclTypeArgs>)(typeArgs ?? Option<SclTypeArgs>.Empty),
                arguments: arguments ?? Sequence<SclArgumentExprs>.Empty);
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailCallFunction"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailCallFunction CreateTailCallFunction(
            Option<SclPunctuator> dot,
            Sequence<SclPunctuator> newLines,
            SclPath1 id,
            Option<SclTypeArgs> typeArgs,
            Sequence<SclArgumentExprs> arguments)
        {
            return new SclTailCallFunction(
                dot: dot,
                newLines: newLines,
                id: id,
                typeArgs: typeArgs,
                arguments: arguments);
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailExprArgumentExprs"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailExprArgumentExprs TailExprArgumentExprs(
            SclArgumentExprs arguments)
        {
            return CreateTailExprArgumentExprs(
                arguments: arguments);
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailExprArgumentExprs"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprArgumentExprs CreateTailExprArgumentExprs(
            SclArgumentExprs arguments)
        {
            return new SclTailExprArgumentExprs(
                arguments: arguments);
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailExprDotId"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailExprDotId TailExprDotId(
            SclIdent id,
            Sequence<SclPunctuator>? newLine = default, // Sequence<SclPunctuator>
            Comments comments = default)
        {
            return CreateTailExprDotId(
                dot: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Dot, comments),
                newLine: newLine ?? Sequence<SclPunctuator>.Empty,
                id: id);
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailExprDotId"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprDotId CreateTailExprDotId(
            SclPunctuator dot,
            Sequence<SclPunctuator> newLine,
            SclIdent id)
        {
            return new SclTailExprDotId(
                dot: dot,
                newLine: newLine,
                id: id);
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailExprTypeArgs"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailExprTypeArgs TailExprTypeArgs(
            SclTypeArgs? typeArgs = default) // SclTypeArgs
        {
            return CreateTailExprTypeArgs(
                typeArgs: typeArgs ?? Instance.TypeArgs());
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailExprTypeArgs"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprTypeArgs CreateTailExprTypeArgs(
            SclTypeArgs typeArgs)
        {
            return new SclTailExprTypeArgs(
                typeArgs: typeArgs);
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailExprUnderscore"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailExprUnderscore TailExprUnderscore(
            Comments comments = default)
        {
            return CreateTailExprUnderscore(
                underscore: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclTailExprUnderscore"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclTailExprUnderscore CreateTailExprUnderscore(
            SclPunctuator underscore)
        {
            return new SclTailExprUnderscore(
                underscore: underscore);
        }

        /// <summary>
        /// Create an instance of <see cref="SclInterpolatedBlock"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclInterpolatedBlock InterpolatedBlock(
            SclBlock? block = default, // SclBlock
            Comments comments = default)
        {
            return CreateInterpolatedBlock(
                lbrace: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments),
                block: block ?? Instance.Block(default(Sequence<SclBlockStat, SclSemi>), default(SclResultExpr)),
                rbrace: Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments));
        }

        /// <summary>
        /// Create an instance of <see cref="SclInterpolatedBlock"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclInterpolatedBlock CreateInterpolatedBlock(
            SclPunctuator lbrace,
            SclBlock block,
            SclPunctuator rbrace)
        {
            return new SclInterpolatedBlock(
                lbrace: lbrace,
                block: block,
                rbrace: rbrace);
        }

        /// <summary>
        /// Create an instance of <see cref="SclInterpolatedId"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclInterpolatedId InterpolatedId(
            SclLiteralValue iPStringText,
            SclIdent id)
        {
            return CreateInterpolatedId(
                iPStringText: iPStringText,
                id: id);
        }

        /// <summary>
        /// Create an instance of <see cref="SclInterpolatedId"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclInterpolatedId CreateInterpolatedId(
            SclLiteralValue iPStringText,
            SclIdent id)
        {
            return new SclInterpolatedId(
                iPStringText: iPStringText,
                id: id);
        }

        /// <summary>
        /// Create an instance of <see cref="SclInterpolatedString"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclInterpolatedString InterpolatedString(
            SclLiteralValue literalValue)
        {
            return CreateInterpolatedString(
                literalValue: literalValue);
        }

        /// <summary>
        /// Create an instance of <see cref="SclInterpolatedString"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclInterpolatedString CreateInterpolatedString(
            SclLiteralValue literalValue)
        {
            return new SclInterpolatedString(
                literalValue: literalValue);
        }

        /// <summary>
        /// Create an instance of <see cref="SclInterpolation"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclInterpolation Interpolation(
            SclLiteralValue iPString,
            Sequence<SclInterpolationItem>? interpolationItems = default) // Sequence<SclInterpolationItem>
        {
            return CreateInterpolation(
                iPString: iPString,
                interpolationItems: interpolationItems ?? Sequence<SclInterpolationItem>.Empty);
        }

        /// <summary>
        /// Create an instance of <see cref="SclInterpolation"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclInterpolation CreateInterpolation(
            SclLiteralValue iPString,
            Sequence<SclInterpolationItem> interpolationItems)
        {
            return new SclInterpolation(
                iPString: iPString,
                interpolationItems: interpolationItems);
        }

        /// <summary>
        /// Create an instance of <see cref="SclPath1Id"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPath1Id Path1Id(
            SclIdent id)
        {
            return CreatePath1Id(
                id: id);
        }

        /// <summary>
        /// Create an instance of <see cref="SclPath1Id"/> from individual children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPath1Id CreatePath1Id(
            SclIdent id)
        {
            return new SclPath1Id(
                id: id);
        }
    }
}
