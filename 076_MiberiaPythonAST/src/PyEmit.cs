using System;
using StringBuilder = System.Text.StringBuilder;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Operator = Miberia.Python.AST.Operator;
using Punctuator = Miberia.Python.AST.Punctuator;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Emit class for making elements of the Python's CodeDom compliance.
    /// </summary>
    public partial class PyEmit : Emit
    {
        /// <summary>
        /// These fields are the values used when an optional bool? flag is passed as null. All
        /// start false, so by default no optional comma, await, async, semicolon or backslash token
        /// is emitted.
        /// </summary>
        private bool argumentsCommaDefaultValue = false;
        private bool delTargetsCommaDefaultValue = false;
        private bool starTargetsListSeqCommaDefaultValue = false;
        private bool starTargetsSeqCommaDefaultValue = false;
        private bool starTargetsTupleSequenceCOMMADefaultValue = false;
        private bool doubleStarKvpairsCommaDefaultValue = false;
        private bool primaryAwaitDefaultValue = false;
        private bool lambdaParamMaybeDefaultCommaDefaultValue = false;
        private bool lambdaParamNoDefaultCommaDefaultValue = false;
        private bool lambdaParamWithDefaultCommaDefaultValue = false;
        private bool forIfClauseAsyncDefaultValue = false;
        private bool starNamedExprsCommaDefaultValue = false;
        private bool sliceMultipleCommaDefaultValue = false;
        private bool funcDefAsyncDefaultValue = false;
        private bool forAsyncDefaultValue = false;
        private bool withCommaAsyncDefaultValue = false;
        private bool withParAsyncDefaultValue = false;
        private bool withParCommaDefaultValue = false;
        private bool importFromAsNamesPSeqCommaDefaultValue = false;
        private bool simpleStatSemiColonDefaultValue = false;
        private bool starExprsCommaDefaultValue = false;
        private bool tailDotNameBackSlashDefaultValue = false;
        
        /// <summary>
        /// Factory method for creating Program instances
        /// </summary>
        public PyProgram Program(params PyStat[] stats) => new PyProgram(stats);
        
        //public comment for single lines 
        public LineComment LineComment(string text) => Zenletia.Common.AST.LineComment.Emit(text, PyLanguageServices.Instance);
        
        /// <summary>
        /// Turns multi-line text into one LineComment per line, keeping the order and the blank
        /// lines. The result length always equals the number of pieces returned by Split.
        /// </summary>
        public LineComment[] MultilineComment(string comment)
        {
            // Only Environment.NewLine is a separator, so text that uses another line ending stays
            // one line on a platform whose newline differs. StringSplitOptions.None keeps blank
            // lines, and Split always returns at least one element: "a\n\nb" on Linux gives "a",
            // "", "b", and an empty string gives one empty line.
            string[] lines = comment.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
            LineComment[] comments = new LineComment[lines.Length];
            int i = 0;
            foreach(var line in lines)    
                comments[i++] = LineComment(line);
            return comments;
        }
        
        //public emptyStat for having a whole comment block
        public PyEmptyStat EmptyStat(string comment, string header = "")
        {
            // The comment set starts as the default value and is filled by the single Add call
            // below, which is what the empty statement carries.
            var comments = new Comments();
            SequenceInstance<IComment> comentarios = null;
            SequenceInstance<IComment> headerComments = null;
            if(!String.IsNullOrEmpty(header))
                (headerComments = new SequenceInstance<IComment>()).Add(LineComment(header));
            
            // The body always yields at least one comment, because Split never returns an empty
            // array. This makes bodycomments[0] below valid even for an empty comment.
            LineComment[] bodycomments = MultilineComment(comment);

            // With no header, the first body line becomes the header. A one-line comment "x" gives
            // header ["x"] and no body, and "a\nb" gives header ["a"] and body ["b"].
            if(headerComments == null){
                headerComments = new SequenceInstance<IComment>();
                headerComments.Add(bodycomments[0]);
                // Only a multi-line comment creates a body sequence. Otherwise comentarios stays
                // null and reaches Add as null through the null-conditional below.
                if(bodycomments.Length > 1){
                    comentarios = new SequenceInstance<IComment>();
                    foreach(LineComment bodyComment in bodycomments.Skip(1))
                        comentarios.Add(bodyComment);
                }
            }else{
                // With an explicit header, every body line goes to the body, so "h" plus "a\nb"
                // gives header ["h"] and body ["a", "b"].
                comentarios = new SequenceInstance<IComment>();
                foreach(LineComment bodyComment in bodycomments)
                    comentarios.Add(bodyComment);
            }

            // The header sequence is never null here because both branches set it. Only the body
            // may be null.
            comments.Add(null, null, headerComments?.ToSeq(), 
                                    comentarios?.ToSeq());
            return EmptyStat(comments);
        }
        
        /// <summary>
        /// A null or empty array maps to the empty sequence, so callers may omit the statements
        /// entirely.
        /// </summary>
        public PyBlock Block(params PyStat[] stats) => Block(stats == null || stats.Length == 0 ? Sequence<PyStat>.Empty : stats);
        
        /// <summary>
        /// A null or empty array gives an empty argument list rather than a null sequence.
        /// </summary>
        public PyArgumentList ArgumentList(params PyArgument[] args) => ArgumentList(args == null || args.Length == 0 ? Sequence<PyArgument, PyComma>.Empty : args, default);
        
        /// <summary>
        /// Shortcut for generating an argument list from a collection of expressions.
        /// </summary>
        public PyArgumentList ArgumentList(params PyExpr[] exprs) => ArgumentList(exprs.Select(e=>SimpleArgument(e)).ToArray() is var x && x != null && x.Length != 0 ? x : Sequence<PyArgument, PyComma>.Empty, default);
        
        /// <summary>
        /// Shortcut for generating an assign expression from a name.
        /// </summary>
        public PyAssignExpr AssignExpr(string expr) => AssignExpr(SingleAccess(expr), default);
        
        /// <summary>
        /// A null or empty array gives the empty expression sequence. DictExpr and SubscriptExpr
        /// rely on this when they are called with no expressions.
        /// </summary>
        public PyExprSequence ExprSequence(params PyExpr[] exprs) => ExprSequence(exprs == null || exprs.Length == 0 ? Sequence<PyExpr, PyComma>.Empty : exprs);
        
        /// <summary>
        /// Shortcut for generating dictionary expressions from a collection of expressions.
        /// </summary>
        public PyDictExpr DictExpr(params PyExpr[] exprs) => DictExpr(ExprSequence(exprs), default);
        
        /// <summary>
        /// A null or empty array gives an empty except sequence. The two trailing clauses are
        /// passed as null.
        /// </summary>
        public PyExcepts Excepts(params PyExcept[] excepts) => Excepts(excepts == null || excepts.Length == 0 ? Sequence<PyExcept>.Empty : excepts, null, null);
        
        /// <summary>
        /// A null or empty array gives an empty parameter list.
        /// </summary>
        public PyParameterList ParameterList(params PyDefParameter[] pars) => ParameterList(pars == null || pars.Length == 0 ? Sequence<PyDefParameter, PyComma>.Empty : pars);
        
        // Public factory methods:
        public PyExprAtomExpr ExprAtomExpr(PyExprAtom atom, params PyTrailerExpr[] pars) => CreateExprAtomExpr(atom, TrailerExprSeq(pars == null || pars.Length == 0 ? Sequence<PyTrailerExpr>.Empty : pars));
        
        /// <summary>
        /// Shortcut for generating subscript expressions from many Py expressions.
        /// </summary>
        public PySubscriptExpr SubscriptExpr(params PyExpr[] pars) => SubscriptExpr(ExprSequence(pars), default);
        
        /// <summary>
        /// The try-except node is returned as a PyTry directly, with no wrapping node.
        /// </summary>
        public PyTry Try(PyTryExcepts TryExcepts) => TryExcepts;
        
        /// <summary>
        /// The try-finally node is returned as a PyTry directly, with no wrapping node.
        /// </summary>
        public PyTry Try(PyTryFinally TryFinally) => TryFinally;
        
        /// <summary>
        /// A null or empty suffix array gives a primary with an empty suffix sequence.
        /// </summary>
        public PyTPrimary TPrimary(PyAtomElem atomElem, params PyTPrimarySuffix[] suffixes) => TPrimary(atomElem, suffixes == null || suffixes.Length == 0 ? Sequence<PyTPrimarySuffix>.Empty : suffixes);
        
        /// <summary>
        /// Shortcut for executing an expression. (invoking a method)
        /// </summary>
        public PyExprStat ExprStat(PyName method, params PyTrailerExpr[] arguments) => ExprStat(ExprAtomExpr(SingleAccess(method), arguments));
        
        /// <summary>
        /// Shortcut for dealing with unsupported statements.
        /// </summary>
        public PyUnsupportedStat UnsupportedStat(string text){
            
            // Multi-line text gets a label comment on its own line followed by one comment per
            // line. Single-line text is prefixed on the same line, so both shapes always begin
            // with "Unsupported Statement:".
            if(text.Contains(System.Environment.NewLine)){
                // The statement node itself is built with its default child. All the information
                // is carried by the attached comments.
                return Instance.UnsupportedStat(default(Comments))
                            .ApplyToComments(null, null, x => {
                                // The label is added before the body so it comes first in the
                                // comment list.
                                x.Add(Instance.LineComment("Unsupported Statement:"));
                                x.Add(Instance.MultilineComment(text));
                            });
            }else{
                // A single line becomes "Unsupported Statement: " followed by the text, for
                // example "Unsupported Statement: goto x".
                text = "Unsupported Statement: " + text;
                return Instance.UnsupportedStat(default(Comments))
                            .ApplyToComments(null, null, x => x.Add(Instance.LineComment(text)));
            }
        }
        
        /// <summary>
        /// Shortcut for dealing with unsupported expressions.
        /// </summary>
        public PyUnsupportedExpr UnsupportedExpr(string text){
                // The expression node is built with its default child, and only the attached
                // comment marks it.
                return Instance.UnsupportedExpr(default(Comments))
                .ApplyToComments(null, null, x => x.Add(Instance.LineComment("Unsupported")));
        }

        /// <summary>
        /// Creates a new simple argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySimpleArgument SimpleArgument(PyExpr expr, PyAssignExpr expr2 = null) => CreateSimpleArgument(expr, Option.New(expr2));
        
        /// <summary>
        /// Creates a new simple argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySimpleArgument CreateSimpleArgument(PyExpr expr, Option<PyAssignExpr> expr2)
        {
            return new PySimpleArgument(expr, expr2);
        }
        
        /// <summary>
        /// Creates a new arg named expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArgNamedExpr ArgNamedExpr(PyNamedExpr namedExpr) => CreateArgNamedExpr(namedExpr);
        
        /// <summary>
        /// Creates a new arg named expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArgNamedExpr CreateArgNamedExpr(PyNamedExpr namedExpr)
        {
            return new PyArgNamedExpr(namedExpr);
        }
        
        /// <summary>
        /// Creates a new args exprs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArgsExprs ArgsExprs(Sequence<PyArgExpr, PyComma> argExprs = null, PyCommaKwargs commaKwargs = null) => CreateArgsExprs(argExprs == null ? Sequence<PyArgExpr, PyComma>.Empty : argExprs, Option.New(commaKwargs));
        
        /// <summary>
        /// Creates a new args exprs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArgsExprs CreateArgsExprs(Sequence<PyArgExpr, PyComma> argExprs, Option<PyCommaKwargs> commaKwargs)
        {
            // An args node with no arguments and no kwargs has no child to take a position from.
            // The constructor overload gets an explicit default LocationInfo instead.
            if(argExprs.IsEmpty && argExprs.IsEmpty && !commaKwargs.HasValue)
            {
                // This is a zero-valued location, passed by ref to the overload used for nodes
                // that span no source text.
                var location = default(LocationInfo);
                return new PyArgsExprs(argExprs, commaKwargs, ref location);
            }
            else
                return new PyArgsExprs(argExprs, commaKwargs);
        }
        
        /// <summary>
        /// Creates a new args kwargs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArgsKwargs ArgsKwargs(PyKwargs kwargs) => CreateArgsKwargs(kwargs);
        
        /// <summary>
        /// Creates a new args kwargs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArgsKwargs CreateArgsKwargs(PyKwargs kwargs)
        {
            return new PyArgsKwargs(kwargs);
        }
        
        /// <summary>
        /// Creates a new arg star expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArgStarExpr ArgStarExpr(PyStarredExpr starredExpr) => CreateArgStarExpr(starredExpr);
        
        /// <summary>
        /// Creates a new arg star expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArgStarExpr CreateArgStarExpr(PyStarredExpr starredExpr)
        {
            return new PyArgStarExpr(starredExpr);
        }
        
        /// <summary>
        /// Creates a new arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArguments Arguments(PyArgs args, bool? comma = default, Comments comments = default) => CreateArguments(args, (comma ?? argumentsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        
        /// <summary>
        /// Creates a new arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArguments CreateArguments(PyArgs args, Option<PyComma> comma)
        {
            // An absent comma is represented by Option<PyComma>.Empty, not by null.
            return new PyArguments(args, comma);
        }
        
        /// <summary>
        /// Creates a new comma kwargs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCommaKwargs CommaKwargs(PyKwargs kwargs, Comments comments = default) => CreateCommaKwargs(Instance.Comma(comments), kwargs);
        
        /// <summary>
        /// Creates a new comma kwargs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyCommaKwargs CreateCommaKwargs(PyComma comma, PyKwargs kwargs)
        {
            // The comma always comes before the kwargs, and it is always present in this node.
            return new PyCommaKwargs(comma, kwargs);
        }
        
        /// <summary>
        /// Creates a new double star expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarExpr DoubleStarExpr(PyExpr expr, Comments comments = default) => CreateDoubleStarExpr(Instance.Operator(Miberia.Python.AST.Operator.DoubleStar, comments), expr);
        
        /// <summary>
        /// Creates a new double star expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarExpr CreateDoubleStarExpr(PyOperator doubleStar, PyExpr expr)
        {
            return new PyDoubleStarExpr(doubleStar, expr);
        }
        
        /// <summary>
        /// Creates a new kwarg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwarg Kwarg(PyName name, PyExpr expr, Comments comments = default) => CreateKwarg(name, Instance.Operator(Miberia.Python.AST.Operator.Assign, comments), expr);
        
        /// <summary>
        /// Creates a new kwarg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwarg CreateKwarg(PyName name, PyOperator assign, PyExpr expr)
        {
            return new PyKwarg(name, assign, expr);
        }
        
        /// <summary>
        /// Creates a new kwarg or double star double star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrDoubleStarDoubleStar KwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr) => CreateKwargOrDoubleStarDoubleStar(doubleStarExpr);
        
        /// <summary>
        /// Creates a new kwarg or double star double star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrDoubleStarDoubleStar CreateKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr)
        {
            return new PyKwargOrDoubleStarDoubleStar(doubleStarExpr);
        }
        
        /// <summary>
        /// Creates a new kwarg or double star kwarg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrDoubleStarKwarg KwargOrDoubleStarKwarg(PyKwarg kwarg) => CreateKwargOrDoubleStarKwarg(kwarg);
        
        /// <summary>
        /// Creates a new kwarg or double star kwarg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrDoubleStarKwarg CreateKwargOrDoubleStarKwarg(PyKwarg kwarg)
        {
            return new PyKwargOrDoubleStarKwarg(kwarg);
        }
        
        /// <summary>
        /// Creates a new kwarg or star kwarg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrStarKwarg KwargOrStarKwarg(PyKwarg kwarg) => CreateKwargOrStarKwarg(kwarg);
        
        /// <summary>
        /// Creates a new kwarg or star kwarg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrStarKwarg CreateKwargOrStarKwarg(PyKwarg kwarg)
        {
            return new PyKwargOrStarKwarg(kwarg);
        }
        
        /// <summary>
        /// Creates a new kwarg or star star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrStarStar KwargOrStarStar(PyStarredExpr starredExpr) => CreateKwargOrStarStar(starredExpr);
        
        /// <summary>
        /// Creates a new kwarg or star star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrStarStar CreateKwargOrStarStar(PyStarredExpr starredExpr)
        {
            // The star variant wraps a starred expression, while the kwarg variants wrap a
            // PyKwarg.
            return new PyKwargOrStarStar(starredExpr);
        }
        
        /// <summary>
        /// Creates a new kwargs double star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsDoubleStar KwargsDoubleStar(PyKwargsDoubleStarSeq kwargsDoubleStarSeq = null) => CreateKwargsDoubleStar(kwargsDoubleStarSeq ?? Instance.KwargsDoubleStarSeq());
        
        /// <summary>
        /// Creates a new kwargs double star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargsDoubleStar CreateKwargsDoubleStar(PyKwargsDoubleStarSeq kwargsDoubleStarSeq)
        {
            // A sequence whose start is null spans nothing. The node is then built with a default
            // location rather than one taken from its child.
            if(kwargsDoubleStarSeq.GetStart() == null)
            {
                var location = default(LocationInfo);
                return new PyKwargsDoubleStar(kwargsDoubleStarSeq, ref location);
            }
            else
                return new PyKwargsDoubleStar(kwargsDoubleStarSeq);
        }
        
        /// <summary>
        /// Creates a new kwargs double star sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsDoubleStarSeq KwargsDoubleStarSeq(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars = null) => CreateKwargsDoubleStarSeq(kwargOrDoubleStars == null ? Sequence<PyKwargOrDoubleStar, PyComma>.Empty : kwargOrDoubleStars);
        
        /// <summary>
        /// Creates a new kwargs double star sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargsDoubleStarSeq CreateKwargsDoubleStarSeq(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars)
        {
            // An empty keyword sequence is built with a default location, because there is no
            // first element to place it.
            if(kwargOrDoubleStars.IsEmpty && kwargOrDoubleStars.IsEmpty)
            {
                var location = default(LocationInfo);
                return new PyKwargsDoubleStarSeq(kwargOrDoubleStars, ref location);
            }
            else
                return new PyKwargsDoubleStarSeq(kwargOrDoubleStars);
        }
        
        /// <summary>
        /// Creates a new kwargs star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStar KwargsStar(PyKwargsStarSeq kwargsStarSeq = null) => CreateKwargsStar(kwargsStarSeq ?? Instance.KwargsStarSeq());
        
        /// <summary>
        /// Creates a new kwargs star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargsStar CreateKwargsStar(PyKwargsStarSeq kwargsStarSeq)
        {
            // This follows the same rule as the double-star form: no start means a default
            // location.
            if(kwargsStarSeq.GetStart() == null)
            {
                var location = default(LocationInfo);
                return new PyKwargsStar(kwargsStarSeq, ref location);
            }
            else
                return new PyKwargsStar(kwargsStarSeq);
        }
        
        /// <summary>
        /// Creates a new kwargs star double star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStarDoubleStar KwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq = null, PyKwargsDoubleStarSeq kwargsDoubleStarSeq = null, Comments comments = default) => CreateKwargsStarDoubleStar(kwargsStarSeq ?? Instance.KwargsStarSeq(), Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments), kwargsDoubleStarSeq ?? Instance.KwargsDoubleStarSeq());
        
        /// <summary>
        /// Creates a new kwargs star double star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarDoubleStar CreateKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq)
        {
            // The separator between the star and double-star groups is always present and is built
            // as a Comma punctuator.
            return new PyKwargsStarDoubleStar(kwargsStarSeq, comma, kwargsDoubleStarSeq);
        }
        
        /// <summary>
        /// Creates a new kwargs star sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStarSeq KwargsStarSeq(Sequence<PyKwargOrStar, PyComma> kwargOrStars = null) => CreateKwargsStarSeq(kwargOrStars == null ? Sequence<PyKwargOrStar, PyComma>.Empty : kwargOrStars);
        
        /// <summary>
        /// Creates a new kwargs star sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarSeq CreateKwargsStarSeq(Sequence<PyKwargOrStar, PyComma> kwargOrStars)
        {
            // An empty keyword sequence is built with a default location, because there is no
            // first element to place it.
            if(kwargOrStars.IsEmpty && kwargOrStars.IsEmpty)
            {
                var location = default(LocationInfo);
                return new PyKwargsStarSeq(kwargOrStars, ref location);
            }
            else
                return new PyKwargsStarSeq(kwargOrStars);
        }
        
        /// <summary>
        /// Creates a new starred expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarredExpr StarredExpr(PyExpr expr, Comments comments = default) => CreateStarredExpr(Instance.Operator(Miberia.Python.AST.Operator.Star, comments), expr);
        
        /// <summary>
        /// Creates a new starred expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarredExpr CreateStarredExpr(PyOperator star, PyExpr expr)
        {
            return new PyStarredExpr(star, expr);
        }
        
        /// <summary>
        /// Creates a new del t primary braced slices.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTPrimaryBracedSlices DelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices) => CreateDelTPrimaryBracedSlices(tPrimaryBSlices);
        
        /// <summary>
        /// Creates a new del t primary braced slices.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTPrimaryBracedSlices CreateDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices)
        {
            return new PyDelTPrimaryBracedSlices(tPrimaryBSlices);
        }
        
        /// <summary>
        /// Creates a new del t primary dot name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTPrimaryDotName DelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName) => CreateDelTPrimaryDotName(tPrimaryDotName);
        
        /// <summary>
        /// Creates a new del t primary dot name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTPrimaryDotName CreateDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName)
        {
            return new PyDelTPrimaryDotName(tPrimaryDotName);
        }
        
        /// <summary>
        /// Creates a new del t atom target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTAtomTarget DelTAtomTarget(PyDelTarget target, Comments comments = default) => CreateDelTAtomTarget(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), target, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));
        
        /// <summary>
        /// Creates a new del t atom target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTAtomTarget CreateDelTAtomTarget(PyPunctuator lpar, PyDelTarget target, PyPunctuator rpar)
        {
            return new PyDelTAtomTarget(lpar, target, rpar);
        }
        
        /// <summary>
        /// Creates a new del t atom targets b.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTAtomTargetsB DelTAtomTargetsB(PyDelTargets delTargets = null, Comments comments = default) => CreateDelTAtomTargetsB(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lbracket, comments), Option.New(delTargets), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rbracket, comments));
        
        /// <summary>
        /// Creates a new del t atom targets b.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTAtomTargetsB CreateDelTAtomTargetsB(PyPunctuator lbracket, Option<PyDelTargets> delTargets, PyPunctuator rbracket)
        {
            return new PyDelTAtomTargetsB(lbracket, delTargets, rbracket);
        }
        
        /// <summary>
        /// Creates a new del t atom targets p.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTAtomTargetsP DelTAtomTargetsP(PyDelTargets delTargets = null, Comments comments = default) => CreateDelTAtomTargetsP(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), Option.New(delTargets), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));
        
        /// <summary>
        /// Creates a new del t atom targets p.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTAtomTargetsP CreateDelTAtomTargetsP(PyPunctuator lpar, Option<PyDelTargets> delTargets, PyPunctuator rpar)
        {
            return new PyDelTAtomTargetsP(lpar, delTargets, rpar);
        }
        
        /// <summary>
        /// Creates a new del t name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTName DelTName(PyName name) => CreateDelTName(name);
        
        /// <summary>
        /// Creates a new del t name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTName CreateDelTName(PyName name)
        {
            return new PyDelTName(name);
        }
        
        /// <summary>
        /// Creates a new braced slices.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyBracedSlices BracedSlices(PySlices slices, Comments comments = default) => CreateBracedSlices(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lbracket, comments), slices, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rbracket, comments));
        
        /// <summary>
        /// Creates a new braced slices.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyBracedSlices CreateBracedSlices(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket)
        {
            return new PyBracedSlices(lbracket, slices, rbracket);
        }
        
        /// <summary>
        /// Creates a new del targets.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDelTargets DelTargets(Sequence<PyDelTarget, PyComma> target = null, bool? comma = default, Comments comments = default) => CreateDelTargets(target == null ? Sequence<PyDelTarget, PyComma>.Empty : target, (comma ?? delTargetsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);

    }
}
