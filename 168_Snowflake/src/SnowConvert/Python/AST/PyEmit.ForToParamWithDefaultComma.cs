/*
 * Builds Python syntax-tree nodes for loops, try statements, with statements, annotations,
 * defaults and function parameters, so callers pass only the parts that vary. Each public method
 * fills every omitted part with a default: a fresh Block, an empty Option or Sequence, or a
 * boolean flag that falls back to a field of this class. It creates its own keyword and
 * punctuation tokens through Instance, then hands the finished pieces to an internal Create method
 * that only calls the node constructor. The one Comments value given to a public method is
 * attached to every token that method creates through Instance. Builders nest: parameter lists are
 * assembled from nodes returned by Param, Default and the other parameter methods.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyEmit : Emit
    {
        /// <summary>
        /// Builds a for statement in which only the targets are required. Each nullable bool is
        /// resolved first from its own argument and then from a default field. Passing false
        /// suppresses the async prefix even when forAsyncDefaultValue is true, while passing null
        /// defers to the field. Missing iterables, body and else become an empty StarExprs, an
        /// empty Block and the empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyFor For(PyStarTargets starTargets, bool? async = null, bool? backSlash = null, PyStarExprs starExprs = null, PyTypeComment typeComment = null, PyBlock body = null, PyElse @else = null, Comments comments = default(Comments))
        {
            // Worked case: async null with forAsyncDefaultValue false gives Option<PyAsync>.Empty
            // and creates no Async token at all. Async true builds one through Instance.Async
            // carrying the caller's comments.
            var async_ = (async ?? forAsyncDefaultValue) ? Option<PyAsync>.From(Instance.Async(comments)) : Option<PyAsync>.Empty;
            var _for = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.For, comments);
            var starTargets_ = starTargets;
            var in_ = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.In, comments);
            // The backslash sits between "in" and the iterable expressions in the argument list.
            // It is created only when the resolved flag is true, following the same
            // argument-then-field rule as async.
            var backSlash_ = (backSlash ?? forBackSlashDefaultValue) ? Option<PyPunctuator>.From(Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.BackSlash, comments)) : Option<PyPunctuator>.Empty;
            var starExprs_ = starExprs ?? Instance.StarExprs();
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            // A null type comment is replaced by Option<PyTypeComment>.Empty before reaching
            // CreateFor; the else branch below is handled the same way.
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            var body_ = body ?? Instance.Block();
            var @else_ = @else ?? Option<PyElse>.Empty;
            // Arguments go in the order the pieces are written in a Python for statement: async,
            // for, targets, in, optional backslash, iterables, colon, type comment, body, else.
            return CreateFor(async_, _for, starTargets_, in_, backSlash_, starExprs_, colon, typeComment_, body_, else_);
        }

        /// <summary>
        /// Does no defaulting of its own and passes its arguments straight to the PyFor
        /// constructor. Callers that use it directly instead of For must build the for, in and
        /// colon tokens and the Options themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFor CreateFor(Option<PyAsync> async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, Option<PyPunctuator> backSlash, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else)
        {
            return new PyFor(async, @for, starTargets, @in, backSlash, starExprs, colon, typeComment, body, @else);
        }

        /// <summary>
        /// Builds a while loop around a required condition. The while keyword and colon are made
        /// here with the given comments; an absent body becomes an empty Block and an absent else
        /// becomes the empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyWhile While(PyNamedExpr condition, PyBlock body = null, PyElse @else = null, Comments comments = default(Comments))
        {
            var while_ = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.While, comments);
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            var body_ = body ?? Instance.Block();
            var else_ = @else ?? Option<PyElse>.Empty;
            return CreateWhile(while_, condition, colon, body_, else_);
        }

        [ExcludeFromCodeCoverage]
        internal PyWhile CreateWhile(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else)
        {
            return new PyWhile(@while, condition, colon, body, @else);
        }

        /// <summary>
        /// Builds a finally clause from its keyword, colon and block, substituting an empty Block
        /// when none is given. TryFinally calls this with no arguments to get its default clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyFinally Finally(PyBlock block = null, Comments comments = default(Comments))
        {
            var finally_ = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Finally, comments);
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            var block_ = block ?? Instance.Block();
            return CreateFinally(finally_, colon, block_);
        }

        [ExcludeFromCodeCoverage]
        internal PyFinally CreateFinally(PyKeyword @finally, PyPunctuator colon, PyBlock block)
        {
            return new PyFinally(@finally, colon, block);
        }


        /// <summary>
        /// Builds a try statement with except clauses. Unlike TryFinally, the finally clause here
        /// is optional. With every argument omitted, the result holds an empty body, no except
        /// clauses, and empty else and finally Options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTryExcepts TryExcepts(PyBlock body = null, Sequence<PyExcept> excepts = null, PyElse @else = null, PyFinally @finally = null, Comments comments = default(Comments))
        {
            var try_ = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Try, comments);
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            var body_ = body ?? Instance.Block();
            var excepts_ = excepts ?? Sequence<PyExcept>.Empty;
            var else_ = @else  ?? Option<PyElse>.Empty;
            var finally_ = @finally  ?? Option<PyFinally>.Empty;
            return CreateTryExcepts(try_, colon, body_, excepts_, else_, finally_);
        }

        [ExcludeFromCodeCoverage]
        internal PyTryExcepts CreateTryExcepts(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
        {
            return new PyTryExcepts(@try, colon, body, excepts, @else, @finally);
        }

        /// <summary>
        /// Same shape as TryExcepts, but its handlers are PyExceptStarBlock nodes, so a null
        /// handler list becomes Sequence&lt;PyExceptStarBlock&gt;.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTryExceptStar TryExceptStar(PyBlock body = null, Sequence<PyExceptStarBlock> excepts = null, PyElse @else = null, PyFinally @finally = null, Comments comments = default(Comments))
        {
            var try_ = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Try, comments);
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            var body_ = body ?? Instance.Block();
            var excepts_ = excepts ?? Sequence<PyExceptStarBlock>.Empty;
            var else_ = @else  ?? Option<PyElse>.Empty;
            var finally_ = @finally  ?? Option<PyFinally>.Empty;
            return CreateTryExceptStar(try_, colon, body_, excepts_, else_, finally_);
        }

        [ExcludeFromCodeCoverage]
        internal PyTryExceptStar CreateTryExceptStar(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExceptStarBlock> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
        {
            return new PyTryExceptStar(@try, colon, body, excepts, @else, @finally);
        }

        /// <summary>
        /// Builds a try statement whose finally clause is always present, never an Option, in the
        /// resulting node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTryFinally TryFinally(PyBlock body = null, PyFinally @finally = null, Comments comments = default(Comments))
        {
            var try_ = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.Try, comments);
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            var body_ = body ?? Instance.Block();
            // A missing finally is filled by calling Finally with no arguments. That default
            // clause therefore gets an empty block and default Comments, not the comments passed
            // to TryFinally. Pass an explicit PyFinally to attach comments to its tokens.
            var finally_ = @finally ?? Instance.Finally();
            return CreateTryFinally(try_, colon, body_, finally_);
        }

        [ExcludeFromCodeCoverage]
        internal PyTryFinally CreateTryFinally(PyKeyword @try, PyPunctuator colon, PyBlock body, PyFinally @finally)
        {
            return new PyTryFinally(@try, colon, body, @finally);
        }

        /// <summary>
        /// Wraps a target in an "as" clause used by with items; the as keyword carries the given
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAsStarTarget AsStarTarget(PyStarTarget starTarget, Comments comments = default(Comments))
        {
            var as_ = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.As, comments);
            return CreateAsStarTarget(as_, starTarget);
        }

        [ExcludeFromCodeCoverage]
        internal PyAsStarTarget CreateAsStarTarget(PyKeyword @as, PyStarTarget starTarget)
        {
            return new PyAsStarTarget(@as, starTarget);
        }

        /// <summary>
        /// Builds the unparenthesized with statement, whose items are kept in a Sequence paired
        /// with PyComma separators. A null item list becomes an empty Sequence and a null block an
        /// empty Block. Async follows the argument first and withCommaAsyncDefaultValue second.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyWithComma WithComma(bool? async = null, Sequence<PyWithItem, PyComma> withItem = null, PyTypeComment typeComment = null, PyBlock block = null, Comments comments = default(Comments))
        {
            var async_ = (async ?? withCommaAsyncDefaultValue) ? Option<PyAsync>.From(Instance.Async(comments)) : Option<PyAsync>.Empty;
            var with = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.With, comments);
            var withItem_ = withItem ?? Sequence<PyWithItem, PyComma>.Empty;
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            var block_ = block ?? Instance.Block();
            return CreateWithComma(async_, with, withItem_, colon, typeComment_, block_);
        }

        [ExcludeFromCodeCoverage]
        internal PyWithComma CreateWithComma(Option<PyAsync> async, PyKeyword @with, Sequence<PyWithItem, PyComma> withItem, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock block)
        {
            return new PyWithComma(async, @with, withItem, colon, typeComment, block);
        }

        /// <summary>
        /// Pairs a context-manager expression with an optional "as" target. No tokens are made
        /// here, so there is no comments parameter, and a null target becomes the empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyWithItem WithItem(PyExpr expr, PyAsStarTarget starTarget = null)
        {
            var starTarget_ = starTarget ?? Option<PyAsStarTarget>.Empty;
            return CreateWithItem(expr, starTarget_);
        }

        [ExcludeFromCodeCoverage]
        internal PyWithItem CreateWithItem(PyExpr expr, Option<PyAsStarTarget> starTarget)
        {
            return new PyWithItem(expr, starTarget);
        }


        /// <summary>
        /// Builds the parenthesized with statement, creating the left and right parentheses itself
        /// around the item sequence. When the comma flag resolves to true, one extra comma is added
        /// after the items and before the closing parenthesis; a null flag is decided by
        /// withParCommaDefaultValue. Unlike WithComma, this form takes no type comment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyWithPar WithPar(bool? async = null, Sequence<PyWithItem, PyComma> withItem = null, bool? comma = null, PyBlock block = null, Comments comments = default(Comments))
        {
            var async_ = (async ?? withParAsyncDefaultValue) ? Option<PyAsync>.From(Instance.Async(comments)) : Option<PyAsync>.Empty;
            var with = Instance.Keyword(Snowflake.SnowConvert.Python.AST.Keyword.With, comments);
            var lpar = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Lpar, comments);
            var withItem_ = withItem ?? Sequence<PyWithItem, PyComma>.Empty;
            // Example: WithPar(withItem: items, comma: true) yields with, left parenthesis, items,
            // comma, right parenthesis, colon and an empty block, matching the Python form with a
            // trailing comma inside the parentheses.
            var comma_ = (comma ?? withParCommaDefaultValue) ? Option<PyComma>.From(Instance.Comma(comments)) : Option<PyComma>.Empty;
            var rpar = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Rpar, comments);
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            var block_ = block ?? Instance.Block();
            return CreateWithPar(async_, with, lpar, withItem_, comma_, rpar, colon, block_);
        }

        [ExcludeFromCodeCoverage]
        internal PyWithPar CreateWithPar(Option<PyAsync> async, PyKeyword @with, PyPunctuator lpar, Sequence<PyWithItem, PyComma> withItem, Option<PyComma> comma, PyPunctuator rpar, PyPunctuator colon, PyBlock block)
        {
            return new PyWithPar(async, @with, lpar, withItem, comma, rpar, colon, block);
        }
        /// <summary>
        /// Builds the colon-plus-type-hint node that Param accepts as its annotation, creating the
        /// colon with the given comments ahead of the required type hint.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAnnotation Annotation(PyTypeHint typeHint, Comments comments = default(Comments))
        {
            var colon = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Colon, comments);
            return CreateAnnotation(colon, typeHint);
        }

        [ExcludeFromCodeCoverage]
        internal PyAnnotation CreateAnnotation(PyPunctuator colon, PyTypeHint typeHint)
        {
            return new PyAnnotation(colon, typeHint);
        }
        /// <summary>
        /// Builds the "= expr" default of a parameter. The equals sign is made as the Assign
        /// operator rather than as a punctuator, and the expression is required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDefault Default(PyExpr expr, Comments comments = default(Comments))
        {
            var assign = Instance.Operator(Snowflake.SnowConvert.Python.AST.Operator.Assign, comments);
            return CreateDefault(assign, expr);
        }

        [ExcludeFromCodeCoverage]
        internal PyDefault CreateDefault(PyOperator assign, PyExpr expr)
        {
            return new PyDefault(assign, expr);
        }
        /// <summary>
        /// Builds the "**name" keyword-arguments parameter from the DoubleStar operator and a
        /// parameter without a default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwds Kwds(PyParamNoDefault paramNoDefault, Comments comments = default(Comments))
        {
            var doubleStar = Instance.Operator(Snowflake.SnowConvert.Python.AST.Operator.DoubleStar, comments);
            return CreateKwds(doubleStar, paramNoDefault);
        }

        [ExcludeFromCodeCoverage]
        internal PyKwds CreateKwds(PyOperator doubleStar, PyParamNoDefault paramNoDefault)
        {
            return new PyKwds(doubleStar, paramNoDefault);
        }

        /// <summary>
        /// Builds a single parameter name with an optional backslash and annotation. A null
        /// annotation is replaced by the empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParam Param(PyName name, bool? backSlash = null, PyAnnotation annotation = null, Comments comments = default(Comments))
        {
            // The backslash follows the name in the node. It is created only when the flag is
            // true, or paramBackSlashDefaultValue is true when the flag is null.
            var backSlash_ = (backSlash ?? paramBackSlashDefaultValue) ? Option<PyPunctuator>.From(Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.BackSlash, comments)) : Option<PyPunctuator>.Empty;
            var annotation_ = annotation ?? Option<PyAnnotation>.Empty;
            return CreateParam(name, backSlash_, annotation_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParam CreateParam(PyName name, Option<PyPunctuator> backSlash, Option<PyAnnotation> annotation)
        {
            return new PyParam(name, backSlash, annotation);
        }
        /// <summary>
        /// Builds a parameter whose default is optional. With no default and no type comment, both
        /// Options are empty; no tokens are created, so there is no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamMaybeDefault ParamMaybeDefault(PyParam param, PyDefault @default = null, PyTypeComment typeComment = null)
        {
            var default_ = @default  ?? Option<PyDefault>.Empty;
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            return CreateParamMaybeDefault(param, default_, typeComment_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamMaybeDefault CreateParamMaybeDefault(PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment)
        {
            return new PyParamMaybeDefault(param, @default, typeComment);
        }
        /// <summary>
        /// Comma-terminated counterpart of ParamMaybeDefault: the default stays optional, but the
        /// trailing comma is always created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamMaybeDefaultComma ParamMaybeDefaultComma(PyParam param, PyDefault @default = null, PyTypeComment typeComment = null, Comments comments = default(Comments))
        {
            var default_ = @default  ?? Option<PyDefault>.Empty;
            // The comma is built here as a generic PyPunctuator. ParamNoDefStarAnnotationComma
            // builds it as a PyComma through Instance.Comma, so the two nodes take different comma
            // types.
            var comma = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Comma, comments);
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            return CreateParamMaybeDefaultComma(param, default_, comma, typeComment_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamMaybeDefaultComma CreateParamMaybeDefaultComma(PyParam param, Option<PyDefault> @default, PyPunctuator comma, Option<PyTypeComment> typeComment)
        {
            return new PyParamMaybeDefaultComma(param, @default, comma, typeComment);
        }
        /// <summary>
        /// Wraps an existing parameter with an optional type comment and no default; nothing else
        /// is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamNoDefault ParamNoDefault(PyParam param, PyTypeComment typeComment = null)
        {
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            return CreateParamNoDefault(param, typeComment_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamNoDefault CreateParamNoDefault(PyParam param, Option<PyTypeComment> typeComment)
        {
            return new PyParamNoDefault(param, typeComment);
        }

        /// <summary>
        /// Builds a parameter followed by a comma and, when the resolved flag is true, a backslash
        /// after that comma. The flag falls back to paramNoDefaultCommaBackSlashDefaultValue when
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamNoDefaultComma ParamNoDefaultComma(PyParam param, bool? backSlash = null, PyTypeComment typeComment = null, Comments comments = default(Comments))
        {
            var comma = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Comma, comments);
            var backSlash_ = (backSlash ?? paramNoDefaultCommaBackSlashDefaultValue) ? Option<PyPunctuator>.From(Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.BackSlash, comments)) : Option<PyPunctuator>.Empty;
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            return CreateParamNoDefaultComma(param, comma, backSlash_, typeComment_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamNoDefaultComma CreateParamNoDefaultComma(PyParam param, PyPunctuator comma, Option<PyPunctuator> backSlash, Option<PyTypeComment> typeComment)
        {
            return new PyParamNoDefaultComma(param, comma, backSlash, typeComment);
        }
        /// <summary>
        /// Wraps a starred, annotated parameter with an optional type comment and no default; no
        /// tokens are created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamNoDefStarAnnotation ParamNoDefStarAnnotation(PyParamStarAnnotation paramStarAnnotation, PyTypeComment typeComment = null)
        {
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            return CreateParamNoDefStarAnnotation(paramStarAnnotation, typeComment_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamNoDefStarAnnotation CreateParamNoDefStarAnnotation(PyParamStarAnnotation paramStarAnnotation, Option<PyTypeComment> typeComment)
        {
            return new PyParamNoDefStarAnnotation(paramStarAnnotation, typeComment);
        }
        [ExcludeFromCodeCoverage]
        public PyParamNoDefStarAnnotationComma ParamNoDefStarAnnotationComma(PyParamStarAnnotation paramStarAnnotation, PyTypeComment typeComment = null, Comments comments = default(Comments))
        {
            // The comma comes from Instance.Comma, giving the PyComma type that
            // CreateParamNoDefStarAnnotationComma requires.
            var comma = Instance.Comma(comments);
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            return CreateParamNoDefStarAnnotationComma(paramStarAnnotation, comma, typeComment_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamNoDefStarAnnotationComma CreateParamNoDefStarAnnotationComma(PyParamStarAnnotation paramStarAnnotation, PyComma comma, Option<PyTypeComment> typeComment)
        {
            return new PyParamNoDefStarAnnotationComma(paramStarAnnotation, comma, typeComment);
        }
        /// <summary>
        /// Builds a parameter list of plain parameters, then defaulted ones, then the star section.
        /// Every part is optional: nulls become empty Sequences and the empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamsNoDefault ParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault = null, Sequence<PyParamWithDefault> paramsWithDefault = null, PyStarEtc starEtc = null)
        {
            var paramsNoDefault_ = paramsNoDefault ?? Sequence<PyParamNoDefault>.Empty;
            var paramsWithDefault_ = paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty;
            var starEtc_ = starEtc ?? Option<PyStarEtc>.Empty;
            return CreateParamsNoDefault(paramsNoDefault_, paramsWithDefault_, starEtc_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamsNoDefault CreateParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
        {
            // When all three parts are empty, the node is made through the four-argument
            // constructor with a trailing default value; any non-empty part selects the
            // three-argument constructor. Example: ParamsNoDefault() with no arguments takes this
            // branch, while one plain parameter falls through to the next return.
            if (paramsNoDefault.IsEmpty && paramsWithDefault.IsEmpty && !starEtc.HasValue)
                return new PyParamsNoDefault(paramsNoDefault, paramsWithDefault, starEtc, default);
            return new PyParamsNoDefault(paramsNoDefault, paramsWithDefault, starEtc);
        }
        /// <summary>
        /// Same as ParamsNoDefault but led by a required slash section. Its Create method has no
        /// empty-case branch, so every call uses the same four-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamsSlashNoDefault ParamsSlashNoDefault(PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault> paramsNoDefault = null, Sequence<PyParamWithDefault> paramsWithDefault = null, PyStarEtc starEtc = null)
        {
            var paramsNoDefault_ = paramsNoDefault ?? Sequence<PyParamNoDefault>.Empty;
            var paramsWithDefault_ = paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty;
            var starEtc_ = starEtc ?? Option<PyStarEtc>.Empty;
            return CreateParamsSlashNoDefault(slashNoDefault, paramsNoDefault_, paramsWithDefault_, starEtc_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamsSlashNoDefault CreateParamsSlashNoDefault(PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
        {
            return new PyParamsSlashNoDefault(slashNoDefault, paramsNoDefault, paramsWithDefault, starEtc);
        }
        /// <summary>
        /// Parameter list led by a required slash section with defaults, followed by optional
        /// defaulted parameters and an optional star section. Nulls become an empty Sequence and
        /// the empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamsSlashWithDefault ParamsSlashWithDefault(PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault> paramsWithDefault = null, PyStarEtc starEtc = null)
        {
            var paramsWithDefault_ = paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty;
            var starEtc_ = starEtc ?? Option<PyStarEtc>.Empty;
            return CreateParamsSlashWithDefault(slashWithDefault, paramsWithDefault_, starEtc_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamsSlashWithDefault CreateParamsSlashWithDefault(PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
        {
            return new PyParamsSlashWithDefault(slashWithDefault, paramsWithDefault, starEtc);
        }
        /// <summary>
        /// Parameter list made only of a star section, which is required here and passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamsStarEtc ParamsStarEtc(PyStarEtc starEtc)
        {
            return CreateParamsStarEtc(starEtc);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamsStarEtc CreateParamsStarEtc(PyStarEtc starEtc)
        {
            return new PyParamsStarEtc(starEtc);
        }
        /// <summary>
        /// Pairs a name with its star annotation; both parts are required and no tokens are
        /// created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamStarAnnotation ParamStarAnnotation(PyName name, PyStarAnnotation starAnnotation)
        {
            return CreateParamStarAnnotation(name, starAnnotation);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamStarAnnotation CreateParamStarAnnotation(PyName name, PyStarAnnotation starAnnotation)
        {
            return new PyParamStarAnnotation(name, starAnnotation);
        }
        /// <summary>
        /// Builds a parameter list made only of defaulted parameters and an optional star section,
        /// with nulls turned into an empty Sequence and the empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamsWithDefault ParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault = null, PyStarEtc starEtc = null)
        {
            var paramsWithDefault_ = paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty;
            var starEtc_ = starEtc ?? Option<PyStarEtc>.Empty;
            return CreateParamsWithDefault(paramsWithDefault_, starEtc_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamsWithDefault CreateParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
        {
            // As in CreateParamsNoDefault, an empty list with no star section goes to the
            // constructor overload with a trailing default argument. ParamsWithDefault() with no
            // arguments reaches this branch.
            if (paramsWithDefault.IsEmpty && !starEtc.HasValue)
                return new PyParamsWithDefault(paramsWithDefault, starEtc, default);
            return new PyParamsWithDefault(paramsWithDefault, starEtc);
        }
        /// <summary>
        /// Unlike ParamMaybeDefault, the default here is required and passed as the node itself
        /// rather than as an Option; only the type comment is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamWithDefault ParamWithDefault(PyParam param, PyDefault @default, PyTypeComment typeComment = null)
        {
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            return CreateParamWithDefault(param, @default, typeComment_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamWithDefault CreateParamWithDefault(PyParam param, PyDefault @default, Option<PyTypeComment> typeComment)
        {
            return new PyParamWithDefault(param, @default, typeComment);
        }

        /// <summary>
        /// Comma-terminated form of ParamWithDefault. The comma is always created, and the
        /// backslash after it follows the flag, or paramWithDefaultCommaBackSlashDefaultValue when
        /// the flag is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamWithDefaultComma ParamWithDefaultComma(PyParam param, PyDefault @default, bool? backSlash = null, PyTypeComment typeComment = null, Comments comments = default(Comments))
        {
            var comma = Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.Comma, comments);
            // Example: backSlash null with paramWithDefaultCommaBackSlashDefaultValue false yields
            // param, default, comma and an empty backslash Option. Passing backSlash true adds a
            // BackSlash punctuator after the comma, carrying the same comments.
            var backSlash_ = (backSlash ?? paramWithDefaultCommaBackSlashDefaultValue) ? Option<PyPunctuator>.From(Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.BackSlash, comments)) : Option<PyPunctuator>.Empty;
            var typeComment_ = typeComment ?? Option<PyTypeComment>.Empty;
            return CreateParamWithDefaultComma(param, @default, comma, backSlash_, typeComment_);
        }

        [ExcludeFromCodeCoverage]
        internal PyParamWithDefaultComma CreateParamWithDefaultComma(PyParam param, PyDefault @default, PyPunctuator comma, Option<PyPunctuator> backSlash, Option<PyTypeComment> typeComment)
        {
            return new PyParamWithDefaultComma(param, @default, comma, backSlash, typeComment);
        }
    }
}
