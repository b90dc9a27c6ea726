/*
 * Builds Python syntax-tree nodes for call arguments (starred, double-starred and keyword
 * arguments) and for assignment and del targets (names, attribute and subscript targets, and
 * bracketed or parenthesized target lists). Each node has a public method that takes child nodes
 * plus optional flags and a Comments object, turns the flags into punctuator or operator tokens
 * made through Instance, and passes the finished parts to an internal Create method that calls the
 * node's constructor. A flag left null falls back to a per-node default field of the class, and an
 * omitted sequence becomes an empty one. Create methods for nodes that can end up holding no
 * tokens pass a fresh LocationInfo by reference to the constructor.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyEmit
    {
        /// <summary>
        /// A null backSlash uses argStarExprBackSlashDefaultValue, while an explicit true or false
        /// overrides it. True adds a BackSlash punctuator carrying the comments; false leaves the
        /// option empty, so no continuation token belongs to the node. For example, ArgStarExpr(s,
        /// true) holds a backslash token whatever the default is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArgStarExpr ArgStarExpr(PyStarredExpr starredExpr, bool? backSlash = null, Comments comments = null) =>
            CreateArgStarExpr(starredExpr, (backSlash ?? argStarExprBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty);
        /// <summary>
        /// Applies no flag logic and builds no tokens, so internal callers can pass tokens they
        /// already made, such as ones with their own comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArgStarExpr CreateArgStarExpr(PyStarredExpr starredExpr, Option<PyPunctuator> backSlash) =>
            new PyArgStarExpr(starredExpr, backSlash);
        /// <summary>
        /// The comma flag controls only the optional trailing comma after the whole argument list,
        /// as in f(a, b,). Null means argumentsCommaDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArguments Arguments(PyArgs args, bool? comma = null, Comments comments = null) =>
            CreateArguments(args, (comma ?? argumentsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyArguments CreateArguments(PyArgs args, Option<PyComma> comma) =>
            new PyArguments(args, comma);
        /// <summary>
        /// The leading comma is always created, while the backslash is optional. Both tokens get
        /// the same Comments instance. The constructor receives comma, backslash, then item, which
        /// is the order the tokens sit in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCommaKwargOrStar CommaKwargOrStar(PyKwargOrStar kwargOrStar, bool? backSlash = null, Comments comments = null) =>
            CreateCommaKwargOrStar(Instance.Punctuator(AST.Punctuator.Comma, comments), (backSlash ?? commaKwargOrStarBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, kwargOrStar);
        [ExcludeFromCodeCoverage]
        internal PyCommaKwargOrStar CreateCommaKwargOrStar(PyPunctuator comma, Option<PyPunctuator> backSlash, PyKwargOrStar kwargOrStar) =>
            new PyCommaKwargOrStar(comma, backSlash, kwargOrStar);
        /// <summary>
        /// The comma here comes from Instance.Comma as a PyComma, not from Punctuator as in
        /// CommaKwargOrStar, because this constructor takes a PyComma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCommaKwargs CommaKwargs(PyKwargs kwargs, bool? backSlash = null, Comments comments = null) =>
            CreateCommaKwargs(Instance.Comma(comments), (backSlash ?? commaKwargsBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, kwargs);
        [ExcludeFromCodeCoverage]
        internal PyCommaKwargs CreateCommaKwargs(PyComma comma, Option<PyPunctuator> backSlash, PyKwargs kwargs) =>
            new PyCommaKwargs(comma, backSlash, kwargs);
        /// <summary>
        /// Always puts a DoubleStar operator in front of expr, giving the **expr form used to
        /// unpack a mapping into keyword arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarExpr DoubleStarExpr(PyExpr expr, Comments comments = null) =>
            CreateDoubleStarExpr(Instance.Operator(AST.Operator.DoubleStar, comments), expr);
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarExpr CreateDoubleStarExpr(PyOperator doubleStar, PyExpr expr) =>
            new PyDoubleStarExpr(doubleStar, expr);
        /// <summary>
        /// The optional backslash is passed first, before the name, unlike the comma-led nodes
        /// where it follows the comma. The Assign operator is always created, and the same comments
        /// go to both tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwarg Kwarg(PyName name, PyExpr expr, bool? backSlash = null, Comments comments = null) =>
            CreateKwarg((backSlash ?? kwargBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, name, Instance.Operator(AST.Operator.Assign, comments), expr);
        [ExcludeFromCodeCoverage]
        internal PyKwarg CreateKwarg(Option<PyPunctuator> backSlash, PyName name, PyOperator assign, PyExpr expr) =>
            new PyKwarg(backSlash, name, assign, expr);
        /// <summary>
        /// Like the three methods below it, this only wraps an existing node in the variant type
        /// for one alternative and adds no tokens. The DoubleStar variants hold **expr and the
        /// Kwarg variants hold name=expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrDoubleStarDoubleStar KwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr) =>
            CreateKwargOrDoubleStarDoubleStar(doubleStarExpr);
        [ExcludeFromCodeCoverage]
        internal PyKwargOrDoubleStarDoubleStar CreateKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr) =>
            new PyKwargOrDoubleStarDoubleStar(doubleStarExpr);
        [ExcludeFromCodeCoverage]
        public PyKwargOrDoubleStarKwarg KwargOrDoubleStarKwarg(PyKwarg kwarg) =>
            CreateKwargOrDoubleStarKwarg(kwarg);
        [ExcludeFromCodeCoverage]
        internal PyKwargOrDoubleStarKwarg CreateKwargOrDoubleStarKwarg(PyKwarg kwarg) =>
            new PyKwargOrDoubleStarKwarg(kwarg);
        [ExcludeFromCodeCoverage]
        public PyKwargOrStarKwarg KwargOrStarKwarg(PyKwarg kwarg) =>
            CreateKwargOrStarKwarg(kwarg);
        [ExcludeFromCodeCoverage]
        internal PyKwargOrStarKwarg CreateKwargOrStarKwarg(PyKwarg kwarg) =>
            new PyKwargOrStarKwarg(kwarg);
        /// <summary>
        /// Wraps a *expr starred expression as the star alternative of a keyword-or-star item.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrStarStar KwargOrStarStar(PyStarredExpr starredExpr) =>
            CreateKwargOrStarStar(starredExpr);
        [ExcludeFromCodeCoverage]
        internal PyKwargOrStarStar CreateKwargOrStarStar(PyStarredExpr starredExpr) =>
            new PyKwargOrStarStar(starredExpr);
        /// <summary>
        /// An omitted sequence is replaced by Instance.KwargsDoubleStarSeq(), which with no
        /// argument builds an empty sequence. So KwargsDoubleStar() yields a wrapper around
        /// nothing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsDoubleStar KwargsDoubleStar(PyKwargsDoubleStarSeq kwargsDoubleStarSeq = null) =>
            CreateKwargsDoubleStar(kwargsDoubleStarSeq ?? Instance.KwargsDoubleStarSeq());
        [ExcludeFromCodeCoverage]
        internal PyKwargsDoubleStar CreateKwargsDoubleStar(PyKwargsDoubleStarSeq kwargsDoubleStarSeq)
        {
            // If the wrapped sequence reports no start, as the empty default from
            // KwargsDoubleStar() does, the node is built with a new LocationInfo passed by
            // reference instead of through the one-argument constructor.
            if (kwargsDoubleStarSeq.GetStart() is null)
            {
                var location = new LocationInfo();
                return new PyKwargsDoubleStar(kwargsDoubleStarSeq,ref location);
            }
            return new PyKwargsDoubleStar(kwargsDoubleStarSeq);
        }
        [ExcludeFromCodeCoverage]
        public PyKwargsDoubleStarSeq KwargsDoubleStarSeq(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars = null) =>
            CreateKwargsDoubleStarSeq(kwargOrDoubleStars ?? Sequence<PyKwargOrDoubleStar, PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyKwargsDoubleStarSeq CreateKwargsDoubleStarSeq(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars)
        {
            // An empty sequence takes the fresh-LocationInfo constructor, and any non-empty
            // sequence takes the plain one.
            if (kwargOrDoubleStars.IsEmpty && kwargOrDoubleStars.IsEmpty)
            {
                var location = new LocationInfo();
                return new PyKwargsDoubleStarSeq(kwargOrDoubleStars,ref location);
            }
            return new PyKwargsDoubleStarSeq(kwargOrDoubleStars);
        }
        [ExcludeFromCodeCoverage]
        public PyKwargsStar KwargsStar(PyKwargsStarSeq kwargsStarSeq) =>
            CreateKwargsStar(kwargsStarSeq);
        [ExcludeFromCodeCoverage]
        internal PyKwargsStar CreateKwargsStar(PyKwargsStarSeq kwargsStarSeq) =>
            new PyKwargsStar(kwargsStarSeq);
        /// <summary>
        /// The comma between the star part and the double-star part is always created. When
        /// kwargsDoubleStarSeq is omitted it becomes an empty sequence, so the node still holds
        /// that comma followed by an empty double-star list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStarDoubleStar KwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyKwargsDoubleStarSeq kwargsDoubleStarSeq = null, Comments comments = null) =>
            CreateKwargsStarDoubleStar(kwargsStarSeq, Instance.Punctuator(AST.Punctuator.Comma, comments), kwargsDoubleStarSeq ?? Instance.KwargsDoubleStarSeq());
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarDoubleStar CreateKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq) =>
            new PyKwargsStarDoubleStar(kwargsStarSeq, comma, kwargsDoubleStarSeq);

        /// <summary>
        /// The first item is required and stored apart from the rest, so this sequence never has
        /// zero items. Each later item brings its own leading comma through CommaKwargOrStar. For
        /// *a, b=1 the first item wraps *a and kwargOrStars holds one CommaKwargOrStar for b=1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStarSeq KwargsStarSeq(PyKwargOrStar kwargOrStar, Sequence<PyCommaKwargOrStar> kwargOrStars = null) =>
            CreateKwargsStarSeq(kwargOrStar, kwargOrStars ?? Sequence<PyCommaKwargOrStar>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarSeq CreateKwargsStarSeq(PyKwargOrStar kwargOrStar, Sequence<PyCommaKwargOrStar> kwargOrStars) =>
            new PyKwargsStarSeq(kwargOrStar, kwargOrStars);
        /// <summary>
        /// Builds optional backslash, then the Star operator, then expr, handing the same comments
        /// to both tokens. Null backSlash uses starredExprBackSlashDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarredExpr StarredExpr(PyExpr expr, bool? backSlash = null, Comments comments = null) =>
            CreateStarredExpr((backSlash ?? starredExprBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, Instance.Operator(AST.Operator.Star, comments), expr);
        [ExcludeFromCodeCoverage]
        internal PyStarredExpr CreateStarredExpr(Option<PyPunctuator> backSlash, PyOperator star, PyExpr expr) =>
            new PyStarredExpr(backSlash, star, expr);
        /// <summary>
        /// Turns a subscripted target primary such as x[i] into a del target. The DotName variant
        /// below does the same for x.y.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTPrimaryBracedSlices DelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices) =>
            CreateDelTPrimaryBracedSlices(tPrimaryBSlices);
        [ExcludeFromCodeCoverage]
        internal PyDelTPrimaryBracedSlices CreateDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices) =>
            new PyDelTPrimaryBracedSlices(tPrimaryBSlices);
        [ExcludeFromCodeCoverage]
        public PyDelTPrimaryDotName DelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName) =>
            CreateDelTPrimaryDotName(tPrimaryDotName);
        [ExcludeFromCodeCoverage]
        internal PyDelTPrimaryDotName CreateDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName) =>
            new PyDelTPrimaryDotName(tPrimaryDotName);
        /// <summary>
        /// Wraps one del target in parentheses with no comma, so the result is a grouped single
        /// target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTAtomTarget DelTAtomTarget(PyDelTarget target, Comments comments = null) =>
            CreateDelTAtomTarget(Instance.Punctuator(AST.Punctuator.Lpar, comments), target, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        [ExcludeFromCodeCoverage]
        internal PyDelTAtomTarget CreateDelTAtomTarget(PyPunctuator lpar, PyDelTarget target, PyPunctuator rpar) =>
            new PyDelTAtomTarget(lpar, target, rpar);

        /// <summary>
        /// The brackets are always created. A null delTargets becomes an empty option, giving a
        /// bracket pair with nothing between them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTAtomTargetsB DelTAtomTargetsB(PyDelTargets delTargets = null, Comments comments = null) =>
            CreateDelTAtomTargetsB(Instance.Punctuator(AST.Punctuator.Lbracket, comments), delTargets ?? Option<PyDelTargets>.Empty, Instance.Punctuator(AST.Punctuator.Rbracket, comments));
        [ExcludeFromCodeCoverage]
        internal PyDelTAtomTargetsB CreateDelTAtomTargetsB(PyPunctuator lbracket, Option<PyDelTargets> delTargets, PyPunctuator rbracket) =>
            new PyDelTAtomTargetsB(lbracket, delTargets, rbracket);
        /// <summary>
        /// Same as the bracketed form but with parentheses. A null delTargets gives an empty pair.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTAtomTargetsP DelTAtomTargetsP(PyDelTargets delTargets = null, Comments comments = null) =>
            CreateDelTAtomTargetsP(Instance.Punctuator(AST.Punctuator.Lpar, comments), delTargets ?? Option<PyDelTargets>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        [ExcludeFromCodeCoverage]
        internal PyDelTAtomTargetsP CreateDelTAtomTargetsP(PyPunctuator lpar, Option<PyDelTargets> delTargets, PyPunctuator rpar) =>
            new PyDelTAtomTargetsP(lpar, delTargets, rpar);

        [ExcludeFromCodeCoverage]
        public PyDelTName DelTName(PyName name) =>
            CreateDelTName(name);
        [ExcludeFromCodeCoverage]
        internal PyDelTName CreateDelTName(PyName name) =>
            new PyDelTName(name);
        /// <summary>
        /// Puts square brackets around the slices of a subscript, and both brackets get the same
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyBracedSlices BracedSlices(PySlices slices, Comments comments = null) =>
            CreateBracedSlices(Instance.Punctuator(AST.Punctuator.Lbracket, comments), slices, Instance.Punctuator(AST.Punctuator.Rbracket, comments));
        [ExcludeFromCodeCoverage]
        internal PyBracedSlices CreateBracedSlices(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket) =>
            new PyBracedSlices(lbracket, slices, rbracket);
        /// <summary>
        /// The comma flag adds an optional trailing comma after the last target, and null means
        /// delTargetsCommaDefaultValue. An omitted target list becomes an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTargets DelTargets(Sequence<PyDelTarget, PyComma> target = null, bool? comma = null, Comments comments = null) =>
            CreateDelTargets(target ?? Sequence<PyDelTarget, PyComma>.Empty, (comma ?? delTargetsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyDelTargets CreateDelTargets(Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma)
        {
            // Takes the fresh-LocationInfo path only when there are no targets and no trailing
            // comma. A lone comma with no targets still uses the ordinary constructor. For
            // example, DelTargets() with the flag resolving to false ends up here.
            if (target.IsEmpty && target.IsEmpty && !comma.HasValue)
            {
                var location = new LocationInfo();
                return new PyDelTargets(target, comma, ref location);
            }
            return new PyDelTargets(target, comma);
        }
        /// <summary>
        /// The optional backslash sits between the dot and the name. The dot token is always
        /// created and shares the comments with the backslash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDotName DotName(PyName name, bool? backSlash = null, Comments comments = null) =>
            CreateDotName(Instance.Punctuator(AST.Punctuator.Dot, comments), (backSlash ?? dotNameBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, name);
        [ExcludeFromCodeCoverage]
        internal PyDotName CreateDotName(PyPunctuator dot, Option<PyPunctuator> backSlash, PyName name) =>
            new PyDotName(dot, backSlash, name);
        /// <summary>
        /// Builds the comma-separated targets used inside a bracketed target list, with an optional
        /// trailing comma whose null flag means starTargetsListSeqCommaDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsListSeq StarTargetsListSeq(Sequence<PyStarTarget, PyComma> starTarget = null, bool? comma = null, Comments comments = null) =>
            CreateStarTargetsListSeq(starTarget ?? Sequence<PyStarTarget, PyComma>.Empty, (comma ?? starTargetsListSeqCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsListSeq CreateStarTargetsListSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma)
        {
            // An empty target list with no trailing comma gets a fresh LocationInfo. Any target or
            // a comma sends it through the plain constructor.
            if (starTarget.IsEmpty && starTarget.IsEmpty && !comma.HasValue)
            {
                var location = new LocationInfo();
                return new PyStarTargetsListSeq(starTarget, comma,ref location);
            }
            return new PyStarTargetsListSeq(starTarget, comma);
        }
        /// <summary>
        /// Pairs a target primary with bracketed slices. TPrimaryDotName below pairs one with an
        /// attribute access instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTPrimaryBracedSlices TPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices) =>
            CreateTPrimaryBracedSlices(tPrimary, bracedSlices);
        [ExcludeFromCodeCoverage]
        internal PyTPrimaryBracedSlices CreateTPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices) =>
            new PyTPrimaryBracedSlices(tPrimary, bracedSlices);
        [ExcludeFromCodeCoverage]
        public PyTPrimaryDotName TPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName) =>
            CreateTPrimaryDotName(tPrimary, dotName);
        [ExcludeFromCodeCoverage]
        internal PyTPrimaryDotName CreateTPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName) =>
            new PyTPrimaryDotName(tPrimary, dotName);
        /// <summary>
        /// Marks a subscript target as a single subscript-or-attribute target. The Dot variant does
        /// the same for attribute access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleSubsAttribTargetBrace SingleSubsAttribTargetBrace(PyTPrimaryBracedSlices tPrimaryBracedSlices) =>
            CreateSingleSubsAttribTargetBrace(tPrimaryBracedSlices);
        [ExcludeFromCodeCoverage]
        internal PySingleSubsAttribTargetBrace CreateSingleSubsAttribTargetBrace(PyTPrimaryBracedSlices tPrimaryBracedSlices) =>
            new PySingleSubsAttribTargetBrace(tPrimaryBracedSlices);
        [ExcludeFromCodeCoverage]
        public PySingleSubsAttribTargetDot SingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName) =>
            CreateSingleSubsAttribTargetDot(tPrimaryDotName);
        [ExcludeFromCodeCoverage]
        internal PySingleSubsAttribTargetDot CreateSingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName) =>
            new PySingleSubsAttribTargetDot(tPrimaryDotName);
        /// <summary>
        /// Makes a bare name usable as a single target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleTargetName SingleTargetName(PyName name) =>
            CreateSingleTargetName(name);
        [ExcludeFromCodeCoverage]
        internal PySingleTargetName CreateSingleTargetName(PyName name) =>
            new PySingleTargetName(name);
        /// <summary>
        /// Wraps a single target in parentheses with no comma, so it remains one target rather than
        /// a tuple.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleTargetPSingle SingleTargetPSingle(PySingleTarget singleTarget, Comments comments = null) =>
            CreateSingleTargetPSingle(Instance.Punctuator(AST.Punctuator.Lpar, comments), singleTarget, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        [ExcludeFromCodeCoverage]
        internal PySingleTargetPSingle CreateSingleTargetPSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar) =>
            new PySingleTargetPSingle(lpar, singleTarget, rpar);
        /// <summary>
        /// Lifts a subscript-or-attribute target into the single-target type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleTargetSingleSubscript SingleTargetSingleSubscript(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget) =>
            CreateSingleTargetSingleSubscript(singleSubscriptAttributeTarget);
        [ExcludeFromCodeCoverage]
        internal PySingleTargetSingleSubscript CreateSingleTargetSingleSubscript(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget) =>
            new PySingleTargetSingleSubscript(singleSubscriptAttributeTarget);
        /// <summary>
        /// Always creates brackets. A null list becomes an empty option, so StarAtomBStar() gives
        /// an empty bracket pair as a target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarAtomBStar StarAtomBStar(PyStarTargetsListSeq starTargetsListSeq = null, Comments comments = null) =>
            CreateStarAtomBStar(Instance.Punctuator(AST.Punctuator.Lbracket, comments), starTargetsListSeq ?? Option<PyStarTargetsListSeq>.Empty, Instance.Punctuator(AST.Punctuator.Rbracket, comments));
        [ExcludeFromCodeCoverage]
        internal PyStarAtomBStar CreateStarAtomBStar(PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket) =>
            new PyStarAtomBStar(lbracket, starTargetsListSeq, rbracket);
        /// <summary>
        /// Makes a bare name into a star atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarAtomName StarAtomName(PyName name) =>
            CreateStarAtomName(name);
        [ExcludeFromCodeCoverage]
        internal PyStarAtomName CreateStarAtomName(PyName name) =>
            new PyStarAtomName(name);
        /// <summary>
        /// Parenthesized counterpart of StarAtomBStar, where a null tuple sequence gives an empty
        /// pair of parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarAtomPStar StarAtomPStar(PyStarTargetsTupleSeq starTargetsTupleSeq = null, Comments comments = null) =>
            CreateStarAtomPStar(Instance.Punctuator(AST.Punctuator.Lpar, comments), starTargetsTupleSeq ?? Option<PyStarTargetsTupleSeq>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        [ExcludeFromCodeCoverage]
        internal PyStarAtomPStar CreateStarAtomPStar(PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar) =>
            new PyStarAtomPStar(lpar, starTargetsTupleSeq, rpar);
        /// <summary>
        /// Parentheses around one target with no comma, which groups the target without making a
        /// tuple, unlike StarTargetsTupleSingle.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarAtomPTarget StarAtomPTarget(PyTargetWithStarAtom targetWithStarAtom, Comments comments = null) =>
            CreateStarAtomPTarget(Instance.Punctuator(AST.Punctuator.Lpar, comments), targetWithStarAtom, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        [ExcludeFromCodeCoverage]
        internal PyStarAtomPTarget CreateStarAtomPTarget(PyPunctuator lpar, PyTargetWithStarAtom targetWithStarAtom, PyPunctuator rpar) =>
            new PyStarAtomPTarget(lpar, targetWithStarAtom, rpar);
        /// <summary>
        /// Builds a parenthesized tuple's targets with an optional trailing comma, and null means
        /// starTargetsTupleSequenceCommaDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsTupleSequence StarTargetsTupleSequence(Sequence<PyStarTarget, PyComma> starTarget = null, bool? comma = null, Comments comments = null) =>
            CreateStarTargetsTupleSequence(starTarget ?? Sequence<PyStarTarget, PyComma>.Empty, (comma ?? starTargetsTupleSequenceCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSequence CreateStarTargetsTupleSequence(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma)
        {
            // Uses the same rule as the other sequences, where only no targets and no comma take
            // the fresh-LocationInfo constructor.
            if (starTarget.IsEmpty && starTarget.IsEmpty && !comma.HasValue)
            {
                var location = new LocationInfo();
                return new PyStarTargetsTupleSequence(starTarget, comma, ref location);
            }
            return new PyStarTargetsTupleSequence(starTarget, comma);
        }
        /// <summary>
        /// The comma is always created, with no flag, because in Python a one-element tuple such as
        /// a, needs its trailing comma to be a tuple.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsTupleSingle StarTargetsTupleSingle(PyStarTarget starTarget, Comments comments = null) =>
            CreateStarTargetsTupleSingle(starTarget, Instance.Comma(comments));
    }
}
