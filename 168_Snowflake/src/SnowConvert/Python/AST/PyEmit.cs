/*
 * Convenience factories that build Python syntax-tree nodes from plain strings, literals and
 * arrays by nesting the emitter's lower-level node factories, for example name → atom → primary →
 * expression. Many helpers feed one another: Expr_Name, Expr_Literal and Expr_DottedName all end
 * in Expr_Primary, which goes through FExprIf_Primary and PrimaryAtomElem. Comment helpers turn
 * text into LineComment nodes and attach them to empty, unsupported or placeholder nodes. The
 * boolean fields are fallbacks read when a caller passes null for an optional token. Public
 * factories such as ArgAssigExpr resolve that flag into a punctuator or an empty option, then hand
 * off to an internal Create method that calls the node constructor.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyEmit : Emit
    {
        /// <summary>
        /// Fallback for ArgAssigExpr when its backSlash argument is null; while it stays false, the
        /// node gets Option&lt;PyPunctuator&gt;.Empty instead of a backslash punctuator.
        /// </summary>
        private bool argAssigExprBackSlashDefaultValue = false;
        /// <summary>
        /// Same role as the field above, but read by ArgExprExpr.
        /// </summary>
        private bool argExprExprBackSlashDefaultValue = false;
        private bool argStarExprBackSlashDefaultValue = false;
        private bool argumentsCommaDefaultValue = false;
        private bool commaKwargOrStarBackSlashDefaultValue = false;
        private bool commaKwargsBackSlashDefaultValue = false;
        private bool kwargBackSlashDefaultValue = false;
        private bool starredExprBackSlashDefaultValue = false;
        private bool delTargetsCommaDefaultValue = false;
        private bool dotNameBackSlashDefaultValue = false;
        private bool starTargetsListSeqCommaDefaultValue = false;
        private bool starTargetsTupleSequenceCommaDefaultValue = false;
        private bool starTargetsSeqCommaDefaultValue = false;
        private bool starTargetWithStarAtomBackSlashDefaultValue = false;
        private bool tPSDotNameBackSlashDefaultValue = false;
        private bool doubleStarKvpairsCommaDefaultValue = false;
        private bool primaryAtomElemAwaitDefaultValue = false;
        private bool primaryAtomElemBackSlash1DefaultValue = false;
        private bool primaryAtomElemBackSlash2DefaultValue = false;
        private bool primaryFuncCallAwaitDefaultValue = false;
        private bool primaryFuncCallBackSlash1DefaultValue = false;
        private bool primaryFuncCallBackSlash2DefaultValue = false;
        private bool lambdaParamBackSlash1DefaultValue = false;
        private bool lambdaParamBackSlash2DefaultValue = false;
        private bool lambdaParamMaybeDefaultCommaDefaultValue = false;
        private bool lambdaParamNoDefaultCommaDefaultValue = false;
        private bool lambdaParamWithDefaultCommaDefaultValue = false;
        private bool forIfClauseAsyncDefaultValue = false;
        private bool binaryExprBackSlash1DefaultValue = false;
        private bool binaryExprBackSlash2DefaultValue = false;
        private bool unaryExprBackSlash1DefaultValue = false;
        private bool unaryExprBackSlash2DefaultValue = false;
        private bool starNamedExprsCommaDefaultValue = false;
        private bool starNamedExprsBackSlashDefaultValue = false;
        private bool litStringOptBackSlashBackSlashDefaultValue = false;
        private bool classPatternCommaDefaultValue = false;
        private bool classPatternComma2DefaultValue = false;
        private bool mappingPatternCommaDefaultValue = false;
        private bool mappingPatternComma2DefaultValue = false;
        private bool maybeSequencePatternCommaDefaultValue = false;
        private bool sliceMultipleCommaDefaultValue = false;
        private bool arrowExprBackSlashDefaultValue = false;
        private bool funcDefAsyncDefaultValue = false;
        private bool funcDefBackSlashDefaultValue = false;
        private bool forAsyncDefaultValue = false;
        private bool forBackSlashDefaultValue = false;
        private bool withCommaAsyncDefaultValue = false;
        private bool withParAsyncDefaultValue = false;
        private bool withParCommaDefaultValue = false;
        private bool paramBackSlashDefaultValue = false;
        private bool paramNoDefaultCommaBackSlashDefaultValue = false;
        private bool paramWithDefaultCommaBackSlashDefaultValue = false;
        private bool commaExprBackSlashDefaultValue = false;
        private bool assignNameBackSlashDefaultValue = false;
        private bool starTargetsAssignBackSlash1DefaultValue = false;
        private bool starTargetsAssignBackSlash2DefaultValue = false;
        private bool asNameBackSlash1DefaultValue = false;
        private bool asNameBackSlash2DefaultValue = false;
        private bool importFromAsNameBackSlashDefaultValue = false;
        private bool importFromAsNamesPSeqCommaDefaultValue = false;
        private bool importFromDotNameBackSlashDefaultValue = false;
        private bool globalStatNameBackSlash1DefaultValue = false;
        private bool globalStatNameBackSlash2DefaultValue = false;
        private bool simpleStatSemiColonDefaultValue = false;
        private bool starExprsCommaDefaultValue = false;
        private bool funcCallBackSlashDefaultValue = false;
        private bool tailArgumentsBackSlashDefaultValue = false;
        private bool tailDotNameBackSlashDefaultValue = false;
        private bool tailFuncCallBackSlash1DefaultValue = false;
        private bool tailFuncCallBackSlash2DefaultValue = false;

        /// <summary>
        /// Builds the root node straight from the given statements, in order.
        /// </summary>
        public PyProgram Program(params PyStat[] stats)
        {
            return new PyProgram(stats);
        }

        /// <summary>
        /// Language-specific comments come from the shared LineComment emitter, given the Python
        /// language services.
        /// </summary>
        public LineComment LineComment(string text)
        {
            return Zenletia.Common.AST.LineComment.Emit(text, PyLanguageServices.Instance);
        }

        /// <summary>
        /// Splits only on "\r\n" and keeps empty pieces, so "a\r\n\r\nb" gives three comments, the
        /// middle one empty. Text with no CRLF gives a single comment. A null comment throws on
        /// Split.
        /// </summary>
        public LineComment[] MultilineComment(string comment)
        {
            var splittedComments = comment.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            // Split always returns at least one element, so the array is never empty.
            var result = new LineComment[splittedComments.Length];

            var index = 0;
            foreach (var splittedComment in splittedComments)
            {
                result[index++] = LineComment(splittedComment);
            }

            return result;
        }

        /// <summary>
        /// Places comment lines around an empty statement. With no header, the first line becomes
        /// the leading comment and any other lines go after. With a header, the header is the only
        /// leading comment and every comment line goes after.
        /// </summary>
        public PyEmptyStat EmptyStat(string comment, string header = "")
        {
            Comments comments = new Comments();
            Sequence.Builder<IComment> preCommentsToken = null;
            Sequence.Builder<IComment> postCommentsToken = null;

            if (!string.IsNullOrEmpty(header))
            {
                preCommentsToken = new Sequence.Builder<IComment>() { LineComment(header) };
            }

            // For "a\r\nb\r\nc" and no header, the result is pre [a], post [b, c]. With header
            // "H", it is pre [H], post [a, b, c].
            var lineComments = MultilineComment(comment);

            if (preCommentsToken == null)
            {
                // lineComments[0] always exists because MultilineComment returns at least one
                // entry.
                preCommentsToken = new Sequence.Builder<IComment>() { lineComments[0] };
                if (lineComments.Length > 1)
                {
                    postCommentsToken = new Sequence.Builder<IComment>();
                    for (int i = 1, n = lineComments.Length; i < n; i++)
                        postCommentsToken.Add(lineComments[i]);
                }
            }
            else
            {
                postCommentsToken = new Sequence.Builder<IComment>();
                foreach (var lineC in lineComments)
                {
                    postCommentsToken.Add(lineC);
                }
            }

            // The ?. passes null for the post slot when a single-line comment had no header, so no
            // empty trailing sequence is created.
            comments.Add(preCommentsToken?.ToSeq(), null, null, postCommentsToken?.ToSeq());

            return EmptyStat(comments);
        }

        /// <summary>
        /// Both null and an empty params array map to the shared empty sequence; otherwise the
        /// array is converted to a sequence.
        /// </summary>
        public PyBlock Block(params PyStat[] stats)
        {
            return Block(stats == null || stats.Length == 0
                                            ? Sequence<PyStat>.Empty
                                            : (Sequence<PyStat>)stats);
        }

        public PyExcepts Excepts(
            params PyExcept[] excepts)
        {
            // Same null and empty handling as Block; the two trailing arguments are passed as
            // null.
            return Excepts(excepts == null || excepts.Length == 0
                ? Sequence<PyExcept>.Empty
                : (Sequence<PyExcept>)excepts, null, null);
        }

        /// <summary>
        /// Relies on PyTryExcepts converting to PyTry, so the node is returned unchanged.
        /// </summary>
        public PyTry Try(PyTryExcepts TryExcepts)
        {
            return TryExcepts;
        }

        /// <summary>
        /// Same as the overload above, for the finally form.
        /// </summary>
        public PyTry Try(PyTryFinally TryFinally)
        {
            return TryFinally;
        }

        public PyTPrimary TPrimary(PyAtomElem atomElem, params PyTPrimarySuffix[] suffixes)
        {
            // No suffixes, or a null array, gives the empty sequence so the node always has a
            // suffix sequence.
            return TPrimary(atomElem,
                suffixes == null || suffixes.Length == 0
                ? Sequence<PyTPrimarySuffix>.Empty
                : (Sequence<PyTPrimarySuffix>)suffixes);
        }

        /// <summary>
        /// Emits a placeholder statement whose comments hold the source text. The statement itself
        /// carries no code.
        /// </summary>
        public PyUnsupportedStat UnsupportedStat(string text)
        {
            // Text containing Environment.NewLine gets a fixed header comment, then one comment
            // per line from MultilineComment.
            if (text.Contains(System.Environment.NewLine))
            {
                return Instance.UnsupportedStat().ApplyToComments(
                    below: x =>
                    {
                        x.Add(Instance.LineComment("Unsupported Statement:"));
                        x.Add(Instance.MultilineComment(text));
                    }
                );
            }
            // Single-line text becomes one comment; for example "x = 1" becomes "Unsupported
            // Statement: x = 1".
            text = "Unsupported Statement: " + text;
            return Instance.UnsupportedStat().ApplyToComments(
                    below: x =>
                    {
                        x.Add(Instance.LineComment(text));
                    }
                );
        }

        /// <summary>
        /// The placeholder expression always gets the fixed comment "Unsupported" attached below
        /// it.
        /// </summary>
        public PyUnsupportedExpr UnsupportedExpr(string text)
        {
            return Instance.UnsupportedExpr().ApplyToComments(
                below: x =>
                {
                    x.Add(Instance.LineComment("Unsupported"));
                }
            );
        }

        /// <summary>
        /// Each string becomes a literal string wrapped in the optional-backslash node, kept in
        /// argument order, so several literals form one adjacent-strings atom.
        /// </summary>
        public PyAtomStrings AtomStrings(params string[] literals)
        {
            var items = new List<PyLitStringOptBackSlash>();
            foreach (var lit in literals)
            {
                items.Add(Instance.LitStringOptBackSlash(Instance.LitStringLiteral(lit)));
            }
            return AtomStrings(Zenletia.Common.AST.Sequence.Create(items));
        }


        /// <summary>
        /// Accepts small statements and full statements mixed together. Each small statement is
        /// wrapped in its own SimpleStat rather than joined with others.
        /// </summary>
        public PyBlock Block(params PyCompound[] compounds)
        {
            var items = new List<PyStat>();
            foreach (var compound in compounds)
            {
                // The small-statement check comes first, so a node matching this branch is always
                // wrapped before the general PyStat branch is tried.
                if (compound is PySmallStat smallStat)
                {
                    items.Add(SimpleStat(smallStat));
                }
                else if (compound is PyStat stat)
                {
                    items.Add(stat);
                }
                else
                {
                    // Any other compound node type has no statement form here and is rejected.
                    throw new System.NotSupportedException($"The node with type {compound.GetType().Name} is not supported as a PyStat.");
                }
            }
            return Block((Sequence<PyStat>)items);
        }

        public PySimpleStat SimpleStat(params PySmallStat[] smallStats)
        {
            // Builds a sequence whose items are separated by semicolon nodes.
            var seq = Zenletia.Common.AST.Sequence.Create<PySmallStat, PySemiColon>(smallStats);
            return SimpleStat(seq);
        }

        public PyMagicExpr MagicExpr(PyMagicName name, string magicArgsValue)
        {
            // The raw argument text is wrapped by MagicArgs before the expression is built.
            var magicArgs = MagicArgs(magicArgsValue);
            return MagicExpr(name, magicArgs);
        }

        /// <summary>
        /// Builds an assignment with name as the single target and a value that is just the name
        /// exprName. For example ("x", "y") gives target x and value y.
        /// </summary>
        public PyAssignStar AssignStar(string name, string exprName)
        {
            // The value is a one-item star-expression list, so the comma-separated sequence has no
            // separators.
            var assignTarget = new List<PyStarExpr> { StarExprExpr(Expr_Primary(AtomName(exprName))) };
            var exprStars = StarExprs(Zenletia.Common.AST.Sequence.Create<PyStarExpr, PyComma>(assignTarget));
            return AssignStar(AnnotatedStars(exprStars), StarTargetsAssigns(name));
        }
        
        /// <summary>
        /// Nests the name through star-atom, with-star-atom and single-target wrappers, producing a
        /// one-item target sequence.
        /// </summary>
        public Zenletia.Common.AST.Sequence<PyStarTargetsAssign> StarTargetsAssigns(string name)
        {
            var items = new List<PyStarTargetsAssign>();
            items.Add(StarTargetsAssign(StarTargetsSingle(StarTargetWithStarAtom(TWSAStar(StarAtomName(Name(name)))))));
            return Zenletia.Common.AST.Sequence.Create(items);
        }

        public PyKwargOrStarKwarg KwargOrStarKwarg(string kwarg, string exprName)
        {
            // Produces the keyword-argument form kwarg=exprName, with the value built as a name
            // expression.
            return KwargOrStarKwarg(Kwarg(Name(kwarg), FExprIf_Name(exprName)));
        }

        /// <summary>
        /// A null tail is passed on as is. This and ExprIf_Primary differ only in their declared
        /// return type.
        /// </summary>
        public PyExpr Expr_Primary(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail = null)
        {
            return FExprIf_Primary(atomElem, tail);
        }

        public PyFExprIf ExprIf_Primary(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail = null)
        {
            return FExprIf_Primary(atomElem, tail);
        }

        /// <summary>
        /// The bool, int and double overloads convert to LiteralValue and share the overload that
        /// takes a LiteralValue.
        /// </summary>
        public PyExpr Expr_Literal(bool value)
        {
            return Expr_Literal((LiteralValue)value);
        }

        public PyExpr Expr_LiteralNone()
        {
            return Expr_Literal(LiteralValue.None);
        }

        public PyExpr Expr_Literal(int value)
        {
            return Expr_Literal((LiteralValue)value);
        }

        public PyExpr Expr_Literal(double value)
        {
            return Expr_Literal((LiteralValue)value);
        }

        /// <summary>
        /// Every literal expression ends as a primary over a literal atom with no tail.
        /// </summary>
        public PyExpr Expr_Literal(LiteralValue literal)
        {
            return Expr_Primary(AtomLiteral(literal));
        }

        public PyExpr Expr_Name(string name)
        {
            return Expr_Primary(AtomName(Name(name)));
        }

        public PyExpr Expr_LiteralStrings(params string[] literalStrings)
        {
            // Several strings yield one adjacent-strings atom, not separate expressions.
            return Expr_Primary(AtomStrings(literalStrings));
        }

        public PyFExpr FExpr_LiteralStrings(params string[] literalStrings)
        {
            return FExpr_Primary(AtomStrings(literalStrings));
        }

        /// <summary>
        /// Turns an atom plus tails, such as a call, into an expression statement. The value is
        /// nested as star expression, then star-expression list, then small statement.
        /// </summary>
        public PySimpleStat SimpleStat_Primary(PyAtomElem atomElem, params PyTail[] tails)
        {
            var smallStats = new List<PySmallStat> {
                StarExprs(Zenletia.Common.AST.Sequence.Create<PyStarExpr, PyComma>(new List<PyStarExpr>{StarExprExpr(Expr_Primary(atomElem, Zenletia.Common.AST.Sequence.Create(new List<PyTail>(tails))))}))
            };
            return SimpleStat(Zenletia.Common.AST.Sequence.Create<PySmallStat, PySemiColon>(smallStats));
        }

        /// <summary>
        /// Builds an argument tail with exactly one positional argument and no keyword part, as in
        /// f(expr) once appended to a primary.
        /// </summary>
        public PyTailArguments TailArguments_ArgNamedExpr(PyExpr expr)
        {
            var argExprs = Zenletia.Common.AST.Sequence.Create<PyArgExpr, PyComma>(new List<PyArgExpr> { ArgExprExpr(expr) });
            var argsExprs = ArgsExprs(argExprs);
            var arguments = Arguments(argsExprs);
            return TailArguments(arguments);
        }

        public PyTailDotName TailDotName_Name(string name)
        {
            return TailDotName(DotName(Name(name)));
        }

        /// <summary>
        /// Wraps a literal into the named-expression form used in star-named expression lists.
        /// </summary>
        public PyStarNameExprNamed StarNameExprNamed_Literal(LiteralValue literal)
        {
            return StarNameExprNamed(NamedExprExpr(Expr_Primary(AtomLiteral(literal))));
        }

        public PyStarNameExprNamed StarNameExprNamed_Name(string name)
        {
            return StarNameExprNamed(NamedExprExpr(Expr_Primary(AtomName(Name(name)))));
        }

        /// <summary>
        /// Names are kept in order and separated by comma nodes; an empty array gives an empty
        /// list.
        /// </summary>
        public PyStarNamedExprs StarNamedExprs(params string[] names)
        {
            var exprs = new List<PyStarNamedExpr>();
            foreach (var name in names)
            {
                exprs.Add(StarNameExprNamed_Name(name));
            }
            return StarNamedExprs(Zenletia.Common.AST.Sequence.Create<PyStarNamedExpr, PyComma>(exprs));
        }

        public PyTailArguments TailArguments_Names(params string[] names)
        {
            // Each name becomes a positional argument; the list is then converted to the
            // comma-separated sequence the argument node expects.
            var exprs = names.Select(name => ArgNamedExpr_Name(name)).ToList<PyArgExpr>();
            return TailArguments(Arguments(ArgsExprs((Zenletia.Common.AST.Sequence<PyArgExpr, PyComma>)exprs)));
        }

        public PyArgExprExpr ArgNamedExpr_Name(string name)
        {
            return ArgExprExpr(Expr_Name(name));
        }

        /// <summary>
        /// "a.b.c" gives atom a with tails .b and .c. A single name like "a" gets a null tail, so
        /// no empty tail sequence is attached.
        /// </summary>
        public PyExpr Expr_DottedName(string dottedName)
        {
            var parts = dottedName?.Split('.');
            // Split never returns an empty array, so only null reaches the throw; "" gives one
            // empty part.
            if (parts == null || parts.Length == 0)
            {
                throw new System.ArgumentException("DottedName should not be null or empty");
            }

            var firstPart = AtomName(parts.FirstOrDefault());
            var dotTails = new List<PyTail>();

            foreach (var part in parts.Skip(1))
            {
                var dotTail = TailDotName_Name(part);
                dotTails.Add(dotTail);
            }
            // Passing null when there are no tails matches the default of Expr_Primary.
            var tail = dotTails.Any() ? Zenletia.Common.AST.Sequence.Create(dotTails) : null;  
            
            return Expr_Primary(firstPart, tail);
        }

        /// <summary>
        /// Unlike Expr_DottedName, every part, the first included, becomes a Name joined by dot
        /// separators; "a.b" gives [a, b].
        /// </summary>
        public PyDottedName DottedName_DottedName(string dottedName)
        {
            var parts = dottedName?.Split('.');
            if (parts == null || parts.Length == 0)
            {
                throw new System.ArgumentException("DottedName should not be null or empty");
            }
            var names = new List<PyName>();
            foreach (var part in parts)
            {
                var name = Name(part);
                names.Add(name);
            }
            return DottedName(Zenletia.Common.AST.Sequence.Create<PyName, PyDot>(names));
        }

        /// <summary>
        /// The FExprIf variants wrap the primary in FExprIf. The FExpr variants return the primary
        /// node directly as a PyFExpr.
        /// </summary>
        public PyFExprIf FExprIf_Name(string name)
        {
            return FExprIf(PrimaryAtomElem(AtomName(Name(name))));
        }

        public PyFExpr FExpr_Name(string name)
        {
            return PrimaryAtomElem(AtomName(Name(name)));
        }

        public PyFExprIf FExprIf_Literal(PyLiteral literal)
        {
            return FExprIf(PrimaryAtomElem(AtomLiteral(literal)));
        }

        public PyFExpr FExpr_Literal(PyLiteral literal)
        {
            return PrimaryAtomElem(AtomLiteral(literal));
        }

        /// <summary>
        /// Wraps a binary expression of two FExpr operands; the operator value is passed through
        /// unchanged.
        /// </summary>
        public PyFExprIf FExprIf_BinaryExpr(PyFExpr left, BinaryOperator op, PyFExpr right)
        {
            return FExprIf(BinaryExpr(left, op, right));
        }

        public PyFExprIf FExprIf_Primary(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail = null)
        {
            return FExprIf(PrimaryAtomElem(atomElem, tail: tail));
        }

        public PyFExpr FExpr_Primary(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail = null)
        {
            return PrimaryAtomElem(atomElem, tail: tail);
        }


        /// <summary>
        /// The package name is not split on dots; "os.path" becomes a single Name that contains the
        /// dot.
        /// </summary>
        public PyImport ImportName_Name(string packageName)
        {
            var dottedAsNames= Zenletia.Common.AST.Sequence.Create<PyDottedAsName, PyComma>(new List<PyDottedAsName>
            {
                DottedAsName(DottedName(Zenletia.Common.AST.Sequence.Create<PyName,PyDot>(new List<PyName>{
                    Name(packageName)}))),
            });
            return ImportName(dottedAsNames);
        }

        public PyAttr Attr(params string[] names)
        {
            // Each string is converted to PyName by cast and the parts are joined with dot
            // separators.
            var parts = Zenletia.Common.AST.Sequence.Create<PyName, PyDot>(names.Select(name => (PyName)name).ToList());
            return Attr(parts);
        }

        public PyKeywordPatterns KeywordPatterns(
            PyPattern pattern,
            params string[] names)
        {
            // Every name is paired with the same pattern, and that pattern is also passed as the
            // first argument of the node.
            var patterns = Zenletia.Common.AST.Sequence.Create(names.Select(name => KeywordPattern(name, pattern)).ToList());
            return KeywordPatterns(pattern, patterns);
        }

        [ExcludeFromCodeCoverage]
        public PyArgAssigExpr ArgAssigExpr(
            PyAssignmentExpr assignmentExpr,
            bool? backSlash = default,
            Comments comments = default)
        {
            // Null backSlash falls back to the field default. The comments argument is only used
            // when a backslash punctuator is created; otherwise it is dropped.
            return CreateArgAssigExpr(assignmentExpr, (backSlash ?? argAssigExprBackSlashDefaultValue) ? Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal PyArgAssigExpr CreateArgAssigExpr(
            PyAssignmentExpr assignmentExpr,
            Option<PyPunctuator> backSlash)
        {
            return new PyArgAssigExpr(
                                    
                assignmentExpr,
                backSlash);
        }

        [ExcludeFromCodeCoverage]
        public PyArgExprExpr ArgExprExpr(
            PyExpr expr,
            bool? backSlash = default,
            Comments comments = default)
        {
            // Same resolution as ArgAssigExpr, using argExprExprBackSlashDefaultValue as the
            // fallback.
            return CreateArgExprExpr(expr, (backSlash ?? argExprExprBackSlashDefaultValue) ? Instance.Punctuator(Snowflake.SnowConvert.Python.AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal PyArgExprExpr CreateArgExprExpr(
            PyExpr expr,
            Option<PyPunctuator> backSlash)
        {
            return new PyArgExprExpr(
                                
                expr,
                backSlash);
        }

        [ExcludeFromCodeCoverage]
        public PyArgsExprs ArgsExprs(
            Zenletia.Common.AST.Sequence<PyArgExpr, PyComma> argExprs = default,
            PyCommaKwargs commaKwargs = default)
        {
            // A null argument list becomes the empty sequence, and a null commaKwargs becomes an
            // empty option, so CreateArgsExprs never sees null.
            return CreateArgsExprs((argExprs == null) ? Zenletia.Common.AST.Sequence<PyArgExpr, PyComma>.Empty : argExprs, commaKwargs ?? Option<PyCommaKwargs>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal PyArgsExprs CreateArgsExprs(
            Zenletia.Common.AST.Sequence<PyArgExpr, PyComma> argExprs,
            Option<PyCommaKwargs> commaKwargs)
        {
            // With no arguments and no keyword part, the constructor that takes an explicit
            // default LocationInfo by ref is used; any other input uses the plain constructor.
            if ((argExprs.IsEmpty) && (argExprs.IsEmpty) && commaKwargs.HasValue == false)
            {
                LocationInfo locationInfo = default(LocationInfo);
                return new PyArgsExprs(argExprs, commaKwargs, ref locationInfo);
            }
            return new PyArgsExprs(argExprs, commaKwargs);
        }

        [ExcludeFromCodeCoverage]
        public PyArgsKwargs ArgsKwargs(PyKwargs kwargs)
        {
            // Pass-through: there is no optional token to resolve, so the kwargs node goes
            // straight to the constructor.
            return CreateArgsKwargs(kwargs);
        }

        [ExcludeFromCodeCoverage]
        internal PyArgsKwargs CreateArgsKwargs(PyKwargs kwargs)
        {
            return new PyArgsKwargs(kwargs);
        }
    }
}
