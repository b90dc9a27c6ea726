/*
 * Builds Python syntax tree nodes for slash markers, star parameters, type comment suffixes,
 * annotated and augmented assignments, except clauses, dotted names and from-import name lists.
 * Each public factory method makes the fixed tokens of its node, such as operators, punctuators
 * and keywords, through the shared Instance, and passes the same comments value to every token it
 * makes. It then replaces null optional arguments with empty sequences or empty options and hands
 * the parts to an internal Create method that calls the node constructor. Several Create methods
 * check whether the node would hold nothing and, in that case, call a constructor overload that
 * takes a default LocationInfo by reference.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyEmit : Emit
    {
        /// <summary>
        /// Creation method which returns '/ ,'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySlashComma SlashComma(Comments comments = default)
        {
            // The same comments value goes to both the Div operator factory and the Comma
            // punctuator factory, so one comments argument is shared by the two tokens this node
            // holds.
            return CreateSlashComma(
                div: Instance.Operator(AST.Operator.Div, comments),
                comma: Instance.Punctuator(AST.Punctuator.Comma, comments)
            );
        }

        /// <summary>
        /// Internal counterpart of SlashComma that only calls the constructor with tokens the
        /// caller already holds, so no token is created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySlashComma CreateSlashComma(PyOperator div, PyPunctuator comma)
        {
            return new PySlashComma(div, comma);
        }
        /// <summary>
        /// Creation method which returns '/'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySlashLARPar SlashLARPar(Comments comments = default)
        {
            // Only the division operator is built here; unlike SlashComma no comma token is
            // created, so the node holds a single token.
            return CreateSlashLARPar(
                div: Instance.Operator(AST.Operator.Div, comments)
            );
        }

        /// <summary>
        /// Takes a ready-made operator and wraps it; no default or empty check is applied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySlashLARPar CreateSlashLARPar(PyOperator div)
        {
            return new PySlashLARPar(div);
        }
        /// <summary>
        /// Creation method which returns 'param_no_default + PSeq(slash_comma | slash_lar_par) '
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySlashNoDefault SlashNoDefault(PySlashCommaOrSlash slashCommaOrSlash, Sequence<PyParamNoDefault> paramsNoDefault = null)
        {
            // A null parameter list becomes the empty sequence, so callers may leave out the
            // parameters before the slash marker. The marker itself has no default and is passed
            // as given.
            return CreateSlashNoDefault(
                paramsNoDefault: paramsNoDefault ?? Sequence<PyParamNoDefault>.Empty,
                slashCommaOrSlash: slashCommaOrSlash
            );
        }

        /// <summary>
        /// Receives the already-defaulted sequence, so paramsNoDefault is never null here when
        /// called from SlashNoDefault.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySlashNoDefault CreateSlashNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, PySlashCommaOrSlash slashCommaOrSlash)
        {
            return new PySlashNoDefault(paramsNoDefault, slashCommaOrSlash);
        }
        /// <summary>
        /// Creation method which returns 'param_no_default* param_with_default* (slash_comma | slash_lar_par)'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySlashWithDefault SlashWithDefault(PySlashCommaOrSlash slashCommaOrSlash, Sequence<PyParamNoDefault> paramsNoDefault = null, Sequence<PyParamWithDefault> paramsWithDefault = null)
        {
            // Both parameter lists fall back to empty sequences independently, so either, both or
            // neither may be omitted, while the slash marker must always be supplied.
            return CreateSlashWithDefault(
                paramsNoDefault: paramsNoDefault ?? Sequence<PyParamNoDefault>.Empty,
                paramsWithDefault: paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty,
                slashCommaOrSlash: slashCommaOrSlash
            );
        }

        /// <summary>
        /// The order of the constructor arguments follows the rule in the summary: parameters
        /// without defaults, then parameters with defaults, then the slash marker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySlashWithDefault CreateSlashWithDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash)
        {
            return new PySlashWithDefault(paramsNoDefault, paramsWithDefault, slashCommaOrSlash);
        }
        [ExcludeFromCodeCoverage]
        public PyStarAnnotation StarAnnotation(PyStarExpr starExpr, Comments comments = default)
        {
            // Only the colon is created here; the starred expression is supplied by the caller and
            // stored after the colon in the node.
            return CreateStarAnnotation(
                colon: Instance.Punctuator(AST.Punctuator.Colon, comments),
                starExpr: starExpr
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyStarAnnotation CreateStarAnnotation(PyPunctuator colon, PyStarExpr starExpr)
        {
            return new PyStarAnnotation(colon, starExpr);
        }
        [ExcludeFromCodeCoverage]
        public PyStarEtcKwds StarEtcKwds(PyKwds kwds)
        {
            // Passes the keyword parameter straight through; no tokens are created, which is why
            // this method takes no comments argument.
            return CreateStarEtcKwds(kwds);
        }

        [ExcludeFromCodeCoverage]
        internal PyStarEtcKwds CreateStarEtcKwds(PyKwds kwds)
        {
            return new PyStarEtcKwds(kwds);
        }
        /// <summary>
        /// Creation method which returns 'star ',' param_maybe_default* kwds?'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarEtcMaybeDefault StarEtcMaybeDefault(Sequence<PyParamMaybeDefault> paramMaybeDefault = null, PyKwds kwds = null, Comments comments = default)
        {
            // Builds the star operator and the comma from the same comments value. A null
            // parameter list becomes an empty sequence, and a null kwds becomes an empty option
            // cast to PyKwds, so both sides of ?? share one type before the value reaches the
            // Option<PyKwds> parameter of the internal method.
            return CreateStarEtcMaybeDefault(
                star: Instance.Operator(AST.Operator.Star, comments),
                comma: Instance.Punctuator(AST.Punctuator.Comma, comments),
                paramMaybeDefault: paramMaybeDefault ?? Sequence<PyParamMaybeDefault>.Empty,
                kwds: kwds ?? (PyKwds)Option<PyKwds>.Empty
            );
        }

        /// <summary>
        /// Takes kwds as an option, so an absent keyword parameter arrives here as an empty option
        /// rather than as null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarEtcMaybeDefault CreateStarEtcMaybeDefault(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds)
        {
            return new PyStarEtcMaybeDefault(star, comma, paramMaybeDefault, kwds);
        }
        /// <summary>
        /// Creation method which returns 'star param_no_default param_maybe_default* kwds?'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarEtcNoDefault StarEtcNoDefault(PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault> paramsMaybeDefault = null, PyKwds kwds = null, Comments comments = default)
        {
            // Unlike StarEtcMaybeDefault no comma token is created: the star is followed directly
            // by the required parameter, then the optional parameters and the optional kwds, which
            // default to empty in the same way.
            return CreateStarEtcNoDefault(
                star: Instance.Operator(AST.Operator.Star, comments),
                paramNoDefault: paramNoDefault,
                paramsMaybeDefault: paramsMaybeDefault ?? Sequence<PyParamMaybeDefault>.Empty,
                kwds: kwds ?? (PyKwds)Option<PyKwds>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyStarEtcNoDefault CreateStarEtcNoDefault(PyOperator star, PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault> paramsMaybeDefault, Option<PyKwds> kwds)
        {
            return new PyStarEtcNoDefault(star, paramNoDefault, paramsMaybeDefault, kwds);
        }
        /// <summary>
        /// Creation method which returns 'star param_no_default_star_annotation param_maybe_default* kwds?'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarEtcNoDefaultStar StarEtcNoDefaultStar(PyParamNoDefaultStarAnnotation paramNoDefStarAnnotation, Sequence<PyParamMaybeDefault> paramsMaybeDefault = null, PyKwds kwds = null, Comments comments = default)
        {
            // Same defaults as StarEtcNoDefault, but the required parameter after the star is a
            // star-annotated one.
            return CreateStarEtcNoDefaultStar(
                star: Instance.Operator(AST.Operator.Star, comments),
                paramNoDefStarAnnotation: paramNoDefStarAnnotation,
                paramsMaybeDefault: paramsMaybeDefault ?? Sequence<PyParamMaybeDefault>.Empty,
                kwds: kwds ?? (PyKwds)Option<PyKwds>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyStarEtcNoDefaultStar CreateStarEtcNoDefaultStar(PyOperator star, PyParamNoDefaultStarAnnotation paramNoDefStarAnnotation, Sequence<PyParamMaybeDefault> paramsMaybeDefault, Option<PyKwds> kwds)
        {
            return new PyStarEtcNoDefaultStar(star, paramNoDefStarAnnotation, paramsMaybeDefault, kwds);
        }
        [ExcludeFromCodeCoverage]
        public PyTypeCommentSuffixComma TypeCommentSuffixComma(PyTypeComment typeComment = null, Comments comments = default)
        {
            // A null type comment becomes an empty option, so the node can hold only the comma.
            return CreateTypeCommentSuffixComma(
                comma: Instance.Punctuator(AST.Punctuator.Comma, comments),
                typeComment: typeComment ?? (PyTypeComment)Option<PyTypeComment>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyTypeCommentSuffixComma CreateTypeCommentSuffixComma(PyPunctuator comma, Option<PyTypeComment> typeComment)
        {
            return new PyTypeCommentSuffixComma(comma, typeComment);
        }
        [ExcludeFromCodeCoverage]
        public PyTypeCommentSuffixSingle TypeCommentSuffixSingle(PyTypeComment typeComment = null)
        {
            // A null type comment becomes an empty option, and then the internal method decides
            // which constructor to use.
            return CreateTypeCommentSuffixSingle(
                typeComment: typeComment ?? (PyTypeComment)Option<PyTypeComment>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyTypeCommentSuffixSingle CreateTypeCommentSuffixSingle(Option<PyTypeComment> typeComment)
        {
            // With no type comment the node holds no tokens at all, so the overload taking a
            // LocationInfo by reference is used instead of the one taking only the option.
            if (!typeComment.HasValue)
            {
                // The location is left at its default value and passed by reference to mark the
                // empty node.
                LocationInfo emptyLocation = default;
                return new PyTypeCommentSuffixSingle(typeComment, ref emptyLocation);
            }
            return new PyTypeCommentSuffixSingle(typeComment);
        }
        [ExcludeFromCodeCoverage]
        public PyAugAssign AugAssign(AssignOperator assignOperator, Comments comments = default)
        {
            // The assign operator enum value is turned into a token by Instance first, so the node
            // stores that token and not the enum value.
            return CreateAugAssign(
                assignOperator: Instance.AssignOperator(assignOperator, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyAugAssign CreateAugAssign(PyAssignOperator assignOperator)
        {
            return new PyAugAssign(assignOperator);
        }
        /// <summary>
        /// Creation method which returns ', expr'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCommaExpr CommaExpr(PyExpr expr, bool? backSlash = null, Comments comments = default)
        {
            // The backslash token is created only when the resolved flag is true: an explicit
            // backSlash argument wins, and null falls back to commaExprBackSlashDefaultValue. For
            // example, passing false leaves backSlash empty whatever the default field holds.
            return CreateCommaExpr(
                comma: Instance.Punctuator(AST.Punctuator.Comma, comments),
                backSlash: (backSlash ?? commaExprBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty,
                expr: expr
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyCommaExpr CreateCommaExpr(PyPunctuator comma, Option<PyPunctuator> backSlash, PyExpr expr)
        {
            return new PyCommaExpr(comma, backSlash, expr);
        }
        [ExcludeFromCodeCoverage]
        public PyAssignAnnotatedRhs AssignAnnotatedRhs(PyAnnotatedRhs annottatedRhs, Comments comments = default)
        {
            // Creates the Assign operator from comments and places it before the caller's
            // right-hand side.
            return CreateAssignAnnotatedRhs(
                assign: Instance.Operator(AST.Operator.Assign, comments),
                annottatedRhs: annottatedRhs
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyAssignAnnotatedRhs CreateAssignAnnotatedRhs(PyOperator assign, PyAnnotatedRhs annottatedRhs)
        {
            return new PyAssignAnnotatedRhs(assign, annottatedRhs);
        }
        [ExcludeFromCodeCoverage]
        public PyAssignAugAssign AssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated)
        {
            // All three parts are required and passed unchanged; no tokens are made here, because
            // the augmented operator is already inside augAssign.
            return CreateAssignAugAssign(
                singleTarget: singleTarget,
                augAssign: augAssign,
                annotated: annotated
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyAssignAugAssign CreateAssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated)
        {
            return new PyAssignAugAssign(singleTarget, augAssign, annotated);
        }
        [ExcludeFromCodeCoverage]
        public PyAssignName AssignName(PyName name, PyTypeHint typeHint, bool? backSlash = null, PyAssignAnnotatedRhs assignAnnotatedRhs = null, Comments comments = default)
        {
            // Parts are passed in the order name, colon, type hint, optional backslash, optional
            // right-hand side. The backslash flag resolves as in CommaExpr but against
            // assignNameBackSlashDefaultValue, and a null assignAnnotatedRhs becomes an empty
            // option.
            return CreateAssignName(
                name: name,
                colon: Instance.Punctuator(AST.Punctuator.Colon, comments),
                typeHint: typeHint,
                backSlash: (backSlash ?? assignNameBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty,
                assignAnnotatedRhs: assignAnnotatedRhs ?? (PyAssignAnnotatedRhs)Option<PyAssignAnnotatedRhs>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyAssignName CreateAssignName(PyName name, PyPunctuator colon, PyTypeHint typeHint, Option<PyPunctuator> backSlash, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
        {
            return new PyAssignName(name, colon, typeHint, backSlash, assignAnnotatedRhs);
        }
        /// <summary>
        /// Creation method which returns ''(' single_target ')' ':' type_hint assign_annotated_rhs?'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAssignSingle AssignSingle(PySingleTarget singleTarget, PyTypeHint typeHint, PyAssignAnnotatedRhs assignAnnotatedRhs = null, Comments comments = default)
        {
            // Creates the left and right parentheses and the colon from the same comments value,
            // giving '(' target ')' ':' type hint, with the right-hand side as an empty option
            // when none is given.
            return CreateAssignSingle(
                lpar: Instance.Punctuator(AST.Punctuator.Lpar, comments),
                singleTarget: singleTarget,
                rpar: Instance.Punctuator(AST.Punctuator.Rpar, comments),
                colon: Instance.Punctuator(AST.Punctuator.Colon, comments),
                typeHint: typeHint,
                assignAnnotatedRhs: assignAnnotatedRhs ?? (PyAssignAnnotatedRhs)Option<PyAssignAnnotatedRhs>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyAssignSingle CreateAssignSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyTypeHint typeHint, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
        {
            return new PyAssignSingle(lpar, singleTarget, rpar, colon, typeHint, assignAnnotatedRhs);
        }
        /// <summary>
        /// Creation method which returns 'single_subscript_attribute_target + ':' type_hint assign_annotated_rhs?'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAssignSingleSubs AssignSingleSubs(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyTypeHint typeHint, PyAssignAnnotatedRhs assignAnnotatedRhs = null, Comments comments = default)
        {
            // Only the colon is created here; the target and type hint are required, and a null
            // right-hand side becomes an empty option.
            return CreateAssignSingleSubs(
                singleSubscrptAttributeTarget: singleSubscrptAttributeTarget,
                colon: Instance.Punctuator(AST.Punctuator.Colon, comments),
                typeHint: typeHint,
                assignAnnotatedRhs: assignAnnotatedRhs ?? (PyAssignAnnotatedRhs)Option<PyAssignAnnotatedRhs>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyAssignSingleSubs CreateAssignSingleSubs(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyPunctuator colon, PyTypeHint typeHint, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs)
        {
            return new PyAssignSingleSubs(singleSubscrptAttributeTarget, colon, typeHint, assignAnnotatedRhs);
        }
        [ExcludeFromCodeCoverage]
        public PyAssignStar AssignStar(PyAnnotatedRhs annotatedRhs, Sequence<PyStarTargetsAssign> starTargetsAssign = null)
        {
            // A null list of star-target assignments becomes an empty sequence, so the node can
            // hold just the right-hand side.
            return CreateAssignStar(
                starTargetsAssign: starTargetsAssign ?? Sequence<PyStarTargetsAssign>.Empty,
                annotatedRhs: annotatedRhs
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyAssignStar CreateAssignStar(Sequence<PyStarTargetsAssign> starTargetsAssign, PyAnnotatedRhs annotatedRhs)
        {
            return new PyAssignStar(starTargetsAssign, annotatedRhs);
        }
        [ExcludeFromCodeCoverage]
        public PyStarTargetsAssign StarTargetsAssign(PyStarTargets starTargets, bool? backSlash1 = null, bool? backSlash2 = null, Comments comments = default)
        {
            // The two backslash flags resolve independently, each against its own default field,
            // so a backslash can appear before the assign operator, after it, both or neither. For
            // example, backSlash1 true and backSlash2 false gives targets, backslash, then '='.
            return CreateStarTargetsAssign(
                starTargets: starTargets,
                backSlash1: (backSlash1 ?? starTargetsAssignBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty,
                assign: Instance.Operator(AST.Operator.Assign, comments),
                backSlash2: (backSlash2 ?? starTargetsAssignBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyStarTargetsAssign CreateStarTargetsAssign(PyStarTargets starTargets, Option<PyPunctuator> backSlash1, PyOperator assign, Option<PyPunctuator> backSlash2)
        {
            return new PyStarTargetsAssign(starTargets, backSlash1, assign, backSlash2);
        }
        [ExcludeFromCodeCoverage]
        public PyAsName AsName(PyName name, bool? backSlash1 = null, bool? backSlash2 = null, Comments comments = default)
        {
            // Uses the same two-flag scheme as StarTargetsAssign, with the optional backslashes
            // placed on each side of the 'as' keyword and the name last.
            return CreateAsName(
                backSlash1: (backSlash1 ?? asNameBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty,
                @as: Instance.Keyword(AST.Keyword.As, comments),
                backSlash2: (backSlash2 ?? asNameBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty,
                name: name
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyAsName CreateAsName(Option<PyPunctuator> backSlash1, PyKeyword @as, Option<PyPunctuator> backSlash2, PyName name)
        {
            return new PyAsName(backSlash1, @as, backSlash2, name);
        }
        [ExcludeFromCodeCoverage]
        public PyExcept Except(PyExprAsName exprAsName = null, PyBlock body = null, Comments comments = default)
        {
            // Both the clause and the body are optional: a null exprAsName becomes an empty
            // option, giving a bare except, and a null body is replaced by a new block from
            // Instance.Block().
            return CreateExcept(
                except: Instance.Keyword(AST.Keyword.Except, comments),
                exprAsName: exprAsName ?? (PyExprAsName)Option<PyExprAsName>.Empty,
                colon: Instance.Punctuator(AST.Punctuator.Colon, comments),
                body: body ?? Instance.Block()
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyExcept CreateExcept(PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body)
        {
            return new PyExcept(except, exprAsName, colon, body);
        }
        [ExcludeFromCodeCoverage]
        public PyExcepts Excepts(Sequence<PyExcept> excepts = null, PyElse @else = null, PyFinally @finally = null)
        {
            // Each of the three parts defaults separately: no except clauses becomes an empty
            // sequence, and a missing else or finally becomes an empty option.
            return CreateExcepts(
                excepts: excepts ?? Sequence<PyExcept>.Empty,
                @else: @else ?? (PyElse)Option<PyElse>.Empty,
                @finally: @finally ?? (PyFinally)Option<PyFinally>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyExcepts CreateExcepts(Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
        {
            // The default-location overload is used only when all three parts are absent at once;
            // if any except clause, else or finally is present, the ordinary constructor is used.
            if (excepts.IsEmpty && !@else.HasValue && !@finally.HasValue)
            {
                LocationInfo emptyLocation = default;
                return new PyExcepts(excepts, @else, @finally, ref emptyLocation);
            }
            return new PyExcepts(excepts, @else, @finally);
        }
        [ExcludeFromCodeCoverage]
        public PyExceptStarBlock ExceptStarBlock(PyExprAsName exprAsName, PyBlock body = null, Comments comments = default)
        {
            // Creates the except keyword, the star operator and the colon from the same comments.
            // Unlike Except, exprAsName is required here and only the body defaults to
            // Instance.Block().
            return CreateExceptStarBlock(
                except: Instance.Keyword(AST.Keyword.Except, comments),
                star: Instance.Operator(AST.Operator.Star, comments),
                exprAsName: exprAsName,
                colon: Instance.Punctuator(AST.Punctuator.Colon, comments),
                body: body ?? Instance.Block()
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyExceptStarBlock CreateExceptStarBlock(PyKeyword except, PyOperator star, PyExprAsName exprAsName, PyPunctuator colon, PyBlock body)
        {
            return new PyExceptStarBlock(except, star, exprAsName, colon, body);
        }
        [ExcludeFromCodeCoverage]
        public PyExprAsName ExprAsName(PyExpr expr, PyAsName asName = null)
        {
            // A null alias becomes an empty option, so the node can hold just the expression.
            return CreateExprAsName(
                expr: expr,
                asName: asName ?? (PyAsName)Option<PyAsName>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyExprAsName CreateExprAsName(PyExpr expr, Option<PyAsName> asName)
        {
            return new PyExprAsName(expr, asName);
        }
        [ExcludeFromCodeCoverage]
        public PyDotOrEllipsis DotOrEllipsis(PyDotOrEllipsisPunctuator punctuator)
        {
            // Wraps the given punctuator node without creating any tokens.
            return CreateDotOrEllipsis(punctuator);
        }

        [ExcludeFromCodeCoverage]
        internal PyDotOrEllipsis CreateDotOrEllipsis(PyDotOrEllipsisPunctuator punctuator)
        {
            return new PyDotOrEllipsis(punctuator);
        }
        /// <summary>
        /// Creation method which returns 'dotted_name (&apos;as&apos; as_name)?'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDottedAsName DottedAsName(PyDottedName dottedName = null, PyAsName alias = null)
        {
            // A null dotted name is replaced by Instance.DottedName() called with no names, and a
            // null alias becomes an empty option.
            return CreateDottedAsName(
                dottedName: dottedName ?? Instance.DottedName(),
                alias: alias ?? (PyAsName)Option<PyAsName>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyDottedAsName CreateDottedAsName(PyDottedName dottedName, Option<PyAsName> alias)
        {
            // The default-location overload is chosen when GetStart() of the dotted name returns
            // null and there is no alias; if either has content, the ordinary constructor is used.
            if (dottedName.GetStart() == null && !alias.HasValue)
            {
                LocationInfo emptyLocation = default;
                return new PyDottedAsName(dottedName, alias, ref emptyLocation);
            }
            return new PyDottedAsName(dottedName, alias);
        }
        [ExcludeFromCodeCoverage]
        public PyDottedName DottedName(Sequence<PyName, PyDot> names = null)
        {
            return CreateDottedName(
                names: names ?? Sequence<PyName, PyDot>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyDottedName CreateDottedName(Sequence<PyName, PyDot> names)
        {
            // Both operands test the same IsEmpty property, so the default-location overload is
            // chosen exactly when names is empty.
            if (names.IsEmpty && names.IsEmpty)
            {
                LocationInfo emptyLocation = default;
                return new PyDottedName(names, ref emptyLocation);
            }
            return new PyDottedName(names);
        }
        [ExcludeFromCodeCoverage]
        public PyImportFromAsName ImportFromAsName(PyName name, bool? backSlash = null, PyAsName asName = null, Comments comments = default)
        {
            // The optional backslash comes before the name and resolves against
            // importFromAsNameBackSlashDefaultValue when the flag is null; a null asName becomes
            // an empty option.
            return CreateImportFromAsName(
                backSlash: (backSlash ?? importFromAsNameBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty,
                name: name,
                asName: asName ?? (PyAsName)Option<PyAsName>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyImportFromAsName CreateImportFromAsName(Option<PyPunctuator> backSlash, PyName name, Option<PyAsName> asName)
        {
            return new PyImportFromAsName(backSlash, name, asName);
        }
        /// <summary>
        /// Creation method which returns 'PSeq(importFromAsNames, comma)' 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyImportFromAsNames ImportFromAsNames(Sequence<PyImportFromAsName, PyComma> importFromAsNames = null)
        {
            // A null list becomes the empty comma-separated sequence, which the internal method
            // treats as the empty case.
            return CreateImportFromAsNames(
                importFromAsNames: importFromAsNames ?? Sequence<PyImportFromAsName, PyComma>.Empty
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyImportFromAsNames CreateImportFromAsNames(Sequence<PyImportFromAsName, PyComma> importFromAsNames)
        {
            // Both operands test the same IsEmpty property, so the default-location overload is
            // chosen exactly when the name list is empty.
            if (importFromAsNames.IsEmpty && importFromAsNames.IsEmpty)
            {
                LocationInfo emptyLocation = default;
                return new PyImportFromAsNames(importFromAsNames, ref emptyLocation);
            }
            return new PyImportFromAsNames(importFromAsNames);
        }
        [ExcludeFromCodeCoverage]
        public PyImportFromAsNameSeq ImportFromAsNameSeq(PyImportFromAsNames importFromAsNames = null)
        {
            // A null list is replaced by Instance.ImportFromAsNames() called with no argument.
            return CreateImportFromAsNameSeq(
                importFromAsNames: importFromAsNames ?? Instance.ImportFromAsNames()
            );
        }

        [ExcludeFromCodeCoverage]
        internal PyImportFromAsNameSeq CreateImportFromAsNameSeq(PyImportFromAsNames importFromAsNames)
        {
            // Unlike CreateImportFromAsNames, this looks at GetStart() of the inner node rather
            // than at a sequence, and chooses the default-location overload when it returns null.
            if (importFromAsNames.GetStart() == null)
            {
                LocationInfo emptyLocation = default;
                return new PyImportFromAsNameSeq(importFromAsNames, ref emptyLocation);
            }
            return new PyImportFromAsNameSeq(importFromAsNames);
        }

        /// <summary>
        /// Creation method which returns '&apos;(&apos; import_from_as_names ','? &apos;)&apos;'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyImportFromAsNamesPSeq ImportFromAsNamesPSeq(PyImportFromAsNames importFromAsNames = null, bool? comma = null, Comments comments = default)
        {
            // Creates the parentheses around the name list. The optional trailing comma is made
            // with Instance.Comma rather than as a plain punctuator, and only when the comma flag,
            // or importFromAsNamesPSeqCommaDefaultValue when the flag is null, is true.
            return CreateImportFromAsNamesPSeq(
                lpar: Instance.Punctuator(AST.Punctuator.Lpar, comments),
                importFromAsNames: importFromAsNames ?? Instance.ImportFromAsNames(),
                comma: (comma ?? importFromAsNamesPSeqCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty,
                rpar: Instance.Punctuator(AST.Punctuator.Rpar, comments)
            );
        }

    }
}
