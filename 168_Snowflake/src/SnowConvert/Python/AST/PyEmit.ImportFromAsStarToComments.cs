using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Emit class that contains emit methods for Python nodes
    /// </summary>
    public partial class PyEmit : Emit
    {
        /// <summary>
        /// The comma between the names and the closing parenthesis is optional. Both parentheses
        /// must be supplied by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyImportFromAsNamesPSeq CreateImportFromAsNamesPSeq(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar)
        {
            // This factory builds nothing extra. The caller supplies every token.
            return new PyImportFromAsNamesPSeq(lpar, importFromAsNames, comma, rpar);
        }
        /// <summary>
        /// Creation method for <see cref="PyImportFromAsStar"/>.
        /// </summary>
        /// <param name = "star">Initial value for Star.</param>
        /// <returns>Instance of <see cref="PyImportFromAsStar"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyImportFromAsStar ImportFromAsStar(Comments comments = default)
        {
            // The star is built as an operator token, not a punctuator, and it carries the
            // caller's comments.
            return CreateImportFromAsStar(Instance.Operator(AST.Operator.Star,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyImportFromAsStar"/>.
        /// </summary>
        /// <param name = "star">Initial value for Star.</param>
        /// <returns>Instance of <see cref="PyImportFromAsStar"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyImportFromAsStar CreateImportFromAsStar(PyOperator star)
        {
            return new PyImportFromAsStar(star);
        }
        /// <summary>
        /// Creation method for <see cref="PyImportFromDot"/>.
        /// </summary>
        /// <param name = "importFromTargets">Initial value for ImportFromTargets.</param>
        /// <param name = "dotOrEllipsis">Initial value for DotOrEllipsis.</param>
        /// <returns>Instance of <see cref="PyImportFromDot"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyImportFromDot ImportFromDot(PyImportFromTargets importFromTargets, Sequence<PyDotOrEllipsis> dotOrEllipsis = default, Comments comments = default)
        {
            // The same comments object is passed to both the from and import keywords. A null dot
            // list is replaced by the empty sequence, so the node always holds a sequence.
            return CreateImportFromDot(Instance.Keyword(AST.Keyword.From,comments), dotOrEllipsis == null ? Sequence<PyDotOrEllipsis>.Empty : dotOrEllipsis, Instance.Keyword(AST.Keyword.Import,comments), importFromTargets);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyImportFromDot"/>.
        /// </summary>
        /// <param name = "from">Initial value for From.</param>
        /// <param name = "dotOrEllipsis">Initial value for DotOrEllipsis.</param>
        /// <param name = "import">Initial value for Import.</param>
        /// <param name = "importFromTargets">Initial value for ImportFromTargets.</param>
        /// <returns>Instance of <see cref="PyImportFromDot"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyImportFromDot CreateImportFromDot(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipsis, PyKeyword import, PyImportFromTargets importFromTargets)
        {
            return new PyImportFromDot(from, dotOrEllipsis, import, importFromTargets);
        }
        /// <summary>
        /// Creation method for <see cref="PyImportFromDotName"/>.
        /// </summary>
        /// <param name = "importFromTargets">Initial value for ImportFromTargets.</param>
        /// <param name = "dotOrEllipsis">Initial value for DotOrEllipsis.</param>
        /// <param name = "dottedName">Initial value for DottedName.</param>
        /// <param name = "backSlash">Initial value for BackSlash.</param>
        /// <returns>Instance of <see cref="PyImportFromDotName"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyImportFromDotName ImportFromDotName(PyImportFromTargets importFromTargets, Sequence<PyDotOrEllipsis> dotOrEllipsis = default, PyDottedName dottedName = default, bool? backSlash = default,Comments comments = default)
        {
            // The tokens are created in source order: from, the dots or ellipses, the dotted name,
            // an optional backslash, then import. The same comments object is passed to the from
            // keyword, the backslash and the import keyword. A null dot list becomes empty, a null
            // dotted name becomes a default DottedName, and a null backslash flag falls back to
            // the class default.
            return CreateImportFromDotName(Instance.Keyword(AST.Keyword.From, comments), dotOrEllipsis == null ? Sequence<PyDotOrEllipsis>.Empty : dotOrEllipsis, dottedName ?? Instance.DottedName(), (backSlash ?? importFromDotNameBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, Instance.Keyword(AST.Keyword.Import, comments), importFromTargets);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyImportFromDotName"/>.
        /// </summary>
        /// <param name = "from">Initial value for From.</param>
        /// <param name = "dotOrEllipsis">Initial value for DotOrEllipsis.</param>
        /// <param name = "dottedName">Initial value for DottedName.</param>
        /// <param name = "backSlash">Initial value for BackSlash.</param>
        /// <param name = "import">Initial value for Import.</param>
        /// <param name = "importFromTargets">Initial value for ImportFromTargets.</param>
        /// <returns>Instance of <see cref="PyImportFromDotName"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyImportFromDotName CreateImportFromDotName(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipsis, PyDottedName dottedName, Option<PyPunctuator> backSlash, PyKeyword import, PyImportFromTargets importFromTargets)
        {
            return new PyImportFromDotName(from, dotOrEllipsis, dottedName, backSlash, import, importFromTargets);
        }
        /// <summary>
        /// Creation method for <see cref="PyImportName"/>.
        /// </summary>
        /// <param name = "dottedAsNames">Initial value for DottedAsNames.</param>
        /// <returns>Instance of <see cref="PyImportName"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyImportName ImportName(Sequence<PyDottedAsName, PyComma> dottedAsNames = default, Comments comments = default)
        {
            // A null list of dotted names becomes the empty sequence. Only the import keyword
            // carries the comments.
            return CreateImportName(Instance.Keyword(AST.Keyword.Import,comments), dottedAsNames == null ? Sequence<PyDottedAsName, PyComma>.Empty : dottedAsNames);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyImportName"/>.
        /// </summary>
        /// <param name = "import">Initial value for Import.</param>
        /// <param name = "dottedAsNames">Initial value for DottedAsNames.</param>
        /// <returns>Instance of <see cref="PyImportName"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyImportName CreateImportName(PyKeyword import, Sequence<PyDottedAsName, PyComma> dottedAsNames)
        {
            return new PyImportName(import, dottedAsNames);
        }
        /// <summary>
        /// Creation method for <see cref="PyAssertStat"/>.
        /// </summary>
        /// <param name = "expr">Initial value for Expr.</param>
        /// <param name = "commaExpr">Initial value for CommaExpr.</param>
        /// <returns>Instance of <see cref="PyAssertStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyAssertStat AssertStat(PyExpr expr, PyCommaExpr commaExpr = default, Comments comments = default)
        {
            // Casting the empty option to PyCommaExpr gives both operands of ?? one type. The
            // result then reaches a parameter typed Option<PyCommaExpr>, so an omitted comma
            // expression arrives as an empty option instead of null.
            return CreateAssertStat(Instance.Keyword(AST.Keyword.Assert,comments), expr, commaExpr ?? (PyCommaExpr)Option<PyCommaExpr>.Empty);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyAssertStat"/>.
        /// </summary>
        /// <param name = "assert">Initial value for Assert.</param>
        /// <param name = "expr">Initial value for Expr.</param>
        /// <param name = "commaExpr">Initial value for CommaExpr.</param>
        /// <returns>Instance of <see cref="PyAssertStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyAssertStat CreateAssertStat(PyKeyword assert, PyExpr expr, Option<PyCommaExpr> commaExpr)
        {
            return new PyAssertStat(assert, expr, commaExpr);
        }
        /// <summary>
        /// Creation method for <see cref="PyBreak"/>.
        /// </summary>
        /// <returns>Instance of <see cref="PyBreak"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyBreak Break(Comments comments = default)
        {
            // The break keyword is the only token, and it carries the comments.
            return CreateBreak(Instance.Keyword(AST.Keyword.Break,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyBreak"/>.
        /// </summary>
        /// <param name = "break">Initial value for Break.</param>
        /// <returns>Instance of <see cref="PyBreak"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyBreak CreateBreak(PyKeyword @break)
        {
            return new PyBreak(@break);
        }
        /// <summary>
        /// Creation method for <see cref="PyCommentStat"/>.
        /// </summary>
        /// <param name = "hash">Initial value for Hash.</param>
        /// <returns>Instance of <see cref="PyCommentStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyCommentStat CommentStat(Comments comments = default)
        {
            // A comment statement is represented by a single hash punctuator. Any comment text
            // travels in the attached comments.
            return CreateCommentStat(Instance.Punctuator(AST.Punctuator.Hash, comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyCommentStat"/>.
        /// </summary>
        /// <param name = "hash">Initial value for Hash.</param>
        /// <returns>Instance of <see cref="PyCommentStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyCommentStat CreateCommentStat(PyPunctuator hash)
        {
            return new PyCommentStat(hash);
        }
        /// <summary>
        /// Creation method for <see cref="PyContinue"/>.
        /// </summary>
        /// <returns>Instance of <see cref="PyContinue"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyContinue Continue(Comments comments = default)
        {
            // The continue keyword is the only token and carries the comments.
            return CreateContinue(Instance.Keyword(AST.Keyword.Continue,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyContinue"/>.
        /// </summary>
        /// <param name = "continue">Initial value for Continue.</param>
        /// <returns>Instance of <see cref="PyContinue"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyContinue CreateContinue(PyKeyword @continue)
        {
            return new PyContinue(@continue);
        }
        /// <summary>
        /// Creation method for <see cref="PyDelStat"/>.
        /// </summary>
        /// <param name = "targets">Initial value for Targets.</param>
        /// <returns>Instance of <see cref="PyDelStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyDelStat DelStat(PyDelTargets targets = default, Comments comments = default)
        {
            // When targets are omitted, a default DelTargets node is created instead, so the
            // statement always has a targets child.
            return CreateDelStat(Instance.Keyword(AST.Keyword.Del,comments), targets ?? Instance.DelTargets());
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyDelStat"/>.
        /// </summary>
        /// <param name = "del">Initial value for Del.</param>
        /// <param name = "targets">Initial value for Targets.</param>
        /// <returns>Instance of <see cref="PyDelStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyDelStat CreateDelStat(PyKeyword del, PyDelTargets targets)
        {
            return new PyDelStat(del, targets);
        }
        /// <summary>
        /// Creation method for <see cref="PyEmptyStat"/>.
        /// </summary>
        /// <returns>Instance of <see cref="PyEmptyStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyEmptyStat EmptyStat(Comments comments = default)
        {
            // An empty statement is still represented by a keyword token, Keyword.Empty, so the
            // comments have a token to attach to.
            return CreateEmptyStat(Instance.Keyword(AST.Keyword.Empty,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyEmptyStat"/>.
        /// </summary>
        /// <param name = "empty">Initial value for Empty.</param>
        /// <returns>Instance of <see cref="PyEmptyStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyEmptyStat CreateEmptyStat(PyKeyword empty)
        {
            return new PyEmptyStat(empty);
        }
        /// <summary>
        /// Creation method for <see cref="PyGlobalStat"/>.
        /// </summary>
        /// <param name = "globalStatNames">Initial value for GlobalStatNames.</param>
        /// <returns>Instance of <see cref="PyGlobalStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyGlobalStat GlobalStat(Sequence<PyGlobalStatName, PyComma> globalStatNames = default, Comments comments = default)
        {
            // A null name list becomes the empty sequence, so a global statement built with no
            // arguments has only its keyword.
            return CreateGlobalStat(Instance.Keyword(AST.Keyword.Global, comments), globalStatNames == null ? Sequence<PyGlobalStatName, PyComma>.Empty : globalStatNames);
        }
        
        /// <summary>
        /// Internal Creation method for <see cref="PyGlobalStat"/>.
        /// </summary>
        /// <param name = "global">Initial value for Global.</param>
        /// <param name = "globalStatNames">Initial value for GlobalStatNames.</param>
        /// <returns>Instance of <see cref="PyGlobalStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyGlobalStat CreateGlobalStat(PyKeyword @global, Sequence<PyGlobalStatName, PyComma> globalStatNames)
        {
            return new PyGlobalStat(@global, globalStatNames);
        }
        /// <summary>
        /// Creation method for <see cref="PyGlobalStatName"/>.
        /// </summary>
        /// <param name = "backSlash1">Initial value for BackSlash1.</param>
        /// <param name = "name">Initial value for Name.</param>
        /// <param name = "backSlash2">Initial value for BackSlash2.</param>
        /// <returns>Instance of <see cref="PyGlobalStatName"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyGlobalStatName GlobalStatName(PyName name, bool? backSlash1 = default, bool? backSlash2 = default, Comments comments = default)
        {
            // The name can have a backslash on either side. Each backslash is controlled
            // separately and falls back to its own class default, and both share the comments
            // object.
            return CreateGlobalStatName((backSlash1 ?? globalStatNameBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, name, (backSlash2 ?? globalStatNameBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyGlobalStatName"/>.
        /// </summary>
        /// <param name = "backSlash1">Initial value for BackSlash1.</param>
        /// <param name = "name">Initial value for Name.</param>
        /// <param name = "backSlash2">Initial value for BackSlash2.</param>
        /// <returns>Instance of <see cref="PyGlobalStatName"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyGlobalStatName CreateGlobalStatName(Option<PyPunctuator> backSlash1, PyName name, Option<PyPunctuator> backSlash2)
        {
            return new PyGlobalStatName(backSlash1, name, backSlash2);
        }
        /// <summary>
        /// Creation method for <see cref="PyMigrationNote"/>.
        /// </summary>
        /// <returns>Instance of <see cref="PyMigrationNote"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyMigrationNote MigrationNote(Comments comments = default)
        {
            // A migration note is a node with only a keyword. Its content comes from the comments
            // attached to that keyword.
            return CreateMigrationNote(Instance.Keyword(AST.Keyword.Migrationnote,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyMigrationNote"/>.
        /// </summary>
        /// <param name = "migrationnote">Initial value for MigrationNote.</param>
        /// <returns>Instance of <see cref="PyMigrationNote"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyMigrationNote CreateMigrationNote(PyKeyword migrationnote)
        {
            return new PyMigrationNote(migrationnote);
        }
        /// <summary>
        /// Creation method for <see cref="PyNonLocalStat"/>.
        /// </summary>
        /// <param name = "names">Initial value for Names.</param>
        /// <returns>Instance of <see cref="PyNonLocalStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyNonLocalStat NonLocalStat(Sequence<PyName, PyComma> names = default, Comments comments = default)
        {
            // A null name list is replaced by the empty sequence, the same way as for global.
            return CreateNonLocalStat(Instance.Keyword(AST.Keyword.Nonlocal, comments), names == null ? Sequence<PyName, PyComma>.Empty : names  );
        }
        
        
        /// <summary>
        /// Internal Creation method for <see cref="PyNonLocalStat"/>.
        /// </summary>
        /// <param name = "nonlocal">Initial value for NonLocal.</param>
        /// <param name = "names">Initial value for Names.</param>
        /// <returns>Instance of <see cref="PyNonLocalStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyNonLocalStat CreateNonLocalStat(PyKeyword nonlocal, Sequence<PyName, PyComma> names)
        {
            return new PyNonLocalStat(nonlocal, names);
        }
        /// <summary>
        /// Creation method for <see cref="PyPass"/>.
        /// </summary>
        /// <returns>Instance of <see cref="PyPass"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyPass Pass(Comments comments = default)
        {
            // The pass keyword is the only token and carries the comments.
            return CreatePass(Instance.Keyword(AST.Keyword.Pass, comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyPass"/>.
        /// </summary>
        /// <param name = "pass">Initial value for Pass.</param>
        /// <returns>Instance of <see cref="PyPass"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyPass CreatePass(PyKeyword pass)
        {
            return new PyPass(pass);
        }
        /// <summary>
        /// Creation method for <see cref="PyReturn"/>.
        /// </summary>
        /// <param name = "starExprs">Initial value for StarExprs.</param>
        /// <returns>Instance of <see cref="PyReturn"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyReturn Return(PyStarExprs starExprs = default, Comments comments = default)
        {
            // As with assert, the cast empty option lets ?? type-check. A bare return with no
            // values carries an empty option for its expressions.
            return CreateReturn(Instance.Keyword(AST.Keyword.Return, comments), starExprs ?? (PyStarExprs)Option<PyStarExprs>.Empty);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyReturn"/>.
        /// </summary>
        /// <param name = "return">Initial value for Return.</param>
        /// <param name = "starExprs">Initial value for StarExprs.</param>
        /// <returns>Instance of <see cref="PyReturn"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyReturn CreateReturn(PyKeyword @return, Option<PyStarExprs> starExprs)
        {
            return new PyReturn(@return, starExprs);
        }
        /// <summary>
        /// Creation method for <see cref="PySimpleStat"/>.
        /// </summary>
        /// <param name = "smallStats">Initial value for SmallStats.</param>
        /// <param name = "semiColon">Initial value for SemiColon.</param>
        /// <returns>Instance of <see cref="PySimpleStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PySimpleStat SimpleStat(Sequence<PySmallStat, PySemiColon> smallStats = default, bool? semiColon = default, Comments comments = default)
        {
            // A null list becomes the empty sequence, so the created node never holds null. The
            // semicolon is added only when the flag, or the class default if the flag is null, is
            // true. The comments go to that semicolon, so they are dropped when no semicolon is
            // emitted.
            return CreateSimpleStat(smallStats == null ? Sequence<PySmallStat, PySemiColon>.Empty : smallStats, (semiColon ?? simpleStatSemiColonDefaultValue) ? Instance.SemiColon(comments) : Option<PySemiColon>.Empty);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PySimpleStat"/>.
        /// </summary>
        /// <param name = "smallStats">Initial value for SmallStats.</param>
        /// <param name = "semiColon">Initial value for SemiColon.</param>
        /// <returns>Instance of <see cref="PySimpleStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PySimpleStat CreateSimpleStat(Sequence<PySmallStat, PySemiColon> smallStats, Option<PySemiColon> semiColon)
        {
            // A simple statement with no small statements and no trailing semicolon is built
            // through the constructor overload that takes an explicit location, here a newly
            // constructed LocationInfo; any other combination uses the overload without one. The
            // repeated IsEmpty test has the same effect as a single test.
            if (smallStats.IsEmpty && smallStats.IsEmpty && !semiColon.HasValue)
            {
                var location = new LocationInfo();
                // The location is passed by ref, so it must be a local variable rather than a
                // temporary expression.
                return new PySimpleStat(smallStats, semiColon, ref location);
            }
            return new PySimpleStat(smallStats, semiColon);
        }
        /// <summary>
        /// Creation method for <see cref="PyStarExprs"/>.
        /// </summary>
        /// <param name = "starExprs">Initial value for StarExprs.</param>
        /// <param name = "comma">Initial value for Comma.</param>
        /// <returns>Instance of <see cref="PyStarExprs"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyStarExprs StarExprs(Sequence<PyStarExpr, PyComma> starExprs = default, bool? comma = default, Comments comments = default)
        {
            // A null list becomes the empty sequence. When the trailing comma is requested, the
            // comments go to that comma, so they are lost if the comma is omitted.
            return CreateStarExprs(starExprs == null ? Sequence<PyStarExpr, PyComma>.Empty : starExprs, (comma ?? starExprsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyStarExprs"/>.
        /// </summary>
        /// <param name = "starExprs">Initial value for StarExprs.</param>
        /// <param name = "comma">Initial value for Comma.</param>
        /// <returns>Instance of <see cref="PyStarExprs"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyStarExprs CreateStarExprs(Sequence<PyStarExpr, PyComma> starExprs, Option<PyComma> comma)
        {
            // The same rule as in CreateSimpleStat applies here: an empty star-expression list
            // with no trailing comma gets a newly constructed LocationInfo through the ref
            // overload, and anything else uses the plain constructor.
            if (starExprs.IsEmpty && starExprs.IsEmpty && !comma.HasValue)
            {
                var location = new LocationInfo();
                // This is the empty case. Neither the list nor the comma supplies content, so the
                // location is passed explicitly.
                return new PyStarExprs(starExprs, comma, ref location);
            }
            return new PyStarExprs(starExprs, comma);
        }
        /// <summary>
        /// Creation method for <see cref="PyUnsupportedStat"/>.
        /// </summary>
        /// <returns>Instance of <see cref="PyUnsupportedStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyUnsupportedStat UnsupportedStat(Comments comments = default)
        {
            // An unsupported statement also consists only of a keyword, and anything it needs to
            // say rides on the comments.
            return CreateUnsupportedStat(Instance.Keyword(AST.Keyword.Unsupported,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyUnsupportedStat"/>.
        /// </summary>
        /// <param name = "unsupported">Initial value for Unsupported.</param>
        /// <returns>Instance of <see cref="PyUnsupportedStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyUnsupportedStat CreateUnsupportedStat(PyKeyword unsupported)
        {
            return new PyUnsupportedStat(unsupported);
        }
        /// <summary>
        /// Creation method for <see cref="PyYieldStat"/>.
        /// </summary>
        /// <param name = "yieldExpr">Initial value for YieldExpr.</param>
        /// <returns>Instance of <see cref="PyYieldStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyYieldStat YieldStat(PyYieldExpr yieldExpr)
        {
            // No token is created here, so this method has no comments parameter. The yield
            // expression is wrapped as it is.
            return CreateYieldStat(yieldExpr);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyYieldStat"/>.
        /// </summary>
        /// <param name = "yieldExpr">Initial value for YieldExpr.</param>
        /// <returns>Instance of <see cref="PyYieldStat"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyYieldStat CreateYieldStat(PyYieldExpr yieldExpr)
        {
            return new PyYieldStat(yieldExpr);
        }
        /// <summary>
        /// Creation method for <see cref="PyFromExpr"/>.
        /// </summary>
        /// <param name = "expr">Initial value for Expr.</param>
        /// <returns>Instance of <see cref="PyFromExpr"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyFromExpr FromExpr(PyExpr expr, Comments comments = default)
        {
            // The from keyword takes the comments. The expression is stored as it is given.
            return CreateFromExpr(Instance.Keyword(AST.Keyword.From,comments), expr);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyFromExpr"/>.
        /// </summary>
        /// <param name = "from">Initial value for From.</param>
        /// <param name = "expr">Initial value for Expr.</param>
        /// <returns>Instance of <see cref="PyFromExpr"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyFromExpr CreateFromExpr(PyKeyword from, PyExpr expr)
        {
            return new PyFromExpr(from, expr);
        }
        /// <summary>
        /// Creation method for <see cref="PyRaise"/>.
        /// </summary>
        /// <param name = "expr">Initial value for Expr.</param>
        /// <returns>Instance of <see cref="PyRaise"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyRaise Raise(PyRaiseExpr expr = default, Comments comments = default)
        {
            // A raise with no expression gets an empty option through the same cast, and only the
            // raise keyword carries the comments.
            return CreateRaise(Instance.Keyword(AST.Keyword.Raise, comments), expr ?? (PyRaiseExpr)Option<PyRaiseExpr>.Empty);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyRaise"/>.
        /// </summary>
        /// <param name = "raise">Initial value for Raise.</param>
        /// <param name = "expr">Initial value for Expr.</param>
        /// <returns>Instance of <see cref="PyRaise"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyRaise CreateRaise(PyKeyword raise, Option<PyRaiseExpr> expr)
        {
            return new PyRaise(raise, expr);
        }
        /// <summary>
        /// Creation method for <see cref="PyRaiseExpr"/>.
        /// </summary>
        /// <param name = "expr">Initial value for Expr.</param>
        /// <param name = "fromExpr">Initial value for FromExpr.</param>
        /// <returns>Instance of <see cref="PyRaiseExpr"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyRaiseExpr RaiseExpr(PyExpr expr, PyFromExpr fromExpr = default)
        {
            // When no from clause is given, it becomes an empty option. This method takes no
            // comments because it creates no token of its own.
            return CreateRaiseExpr(expr, fromExpr ?? (PyFromExpr)Option<PyFromExpr>.Empty);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyRaiseExpr"/>.
        /// </summary>
        /// <param name = "expr">Initial value for Expr.</param>
        /// <param name = "fromExpr">Initial value for FromExpr.</param>
        /// <returns>Instance of <see cref="PyRaiseExpr"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyRaiseExpr CreateRaiseExpr(PyExpr expr, Option<PyFromExpr> fromExpr)
        {
            return new PyRaiseExpr(expr, fromExpr);
        }
        /// <summary>
        /// Creation method for <see cref="PyFuncCall"/>.
        /// </summary>
        /// <param name = "name">Initial value for Name.</param>
        /// <param name = "backSlash">Initial value for BackSlash.</param>
        /// <param name = "arguments">Initial value for Arguments.</param>
        /// <param name = "backSlashes">Initial value for BackSlashes.</param>
        /// <returns>Instance of <see cref="PyFuncCall"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyFuncCall FuncCall(PyName name, bool? backSlash = default, PyArguments arguments = default, Sequence<PyPunctuator> backSlashes = default, Comments comments = default)
        {
            // The tokens are laid out in order: the name, an optional backslash before the
            // parenthesis, the parentheses around the optional arguments, then any trailing
            // backslashes. The comments object is passed to the backslash and to both parentheses.
            // A null argument list becomes an empty option, and a null backslash sequence becomes
            // empty.
            return CreateFuncCall(name, (backSlash ?? funcCallBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, Instance.Punctuator(AST.Punctuator.Lpar, comments), arguments ?? (PyArguments)Option<PyArguments>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments), backSlashes == null ? Sequence<PyPunctuator>.Empty : backSlashes);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyFuncCall"/>.
        /// </summary>
        /// <param name = "name">Initial value for Name.</param>
        /// <param name = "backSlash">Initial value for BackSlash.</param>
        /// <param name = "arguments">Initial value for Arguments.</param>
        /// <param name = "backSlashes">Initial value for BackSlashes.</param>
        /// <returns>Instance of <see cref="PyFuncCall"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyFuncCall CreateFuncCall(PyName name, Option<PyPunctuator> backSlash, PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, Sequence<PyPunctuator> backSlashes)
        {
            return new PyFuncCall(name, backSlash, lpar, arguments, rpar, backSlashes);
        }
        /// <summary>
        /// Creation method for <see cref="PyTailArguments"/>.
        /// </summary>
        /// <param name = "arguments">Initial value for Arguments.</param>
        /// <param name = "backSlash">Initial value for BackSlash.</param>
        /// <returns>Instance of <see cref="PyTailArguments"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTailArguments TailArguments( PyArguments arguments = default, bool? backSlash = default, Comments comments = default)
        {
            // The parentheses are always emitted, even when there are no arguments, so this
            // produces "()". The optional backslash comes after the closing parenthesis.
            return CreateTailArguments(Instance.Punctuator(AST.Punctuator.Lpar, comments), arguments ?? (PyArguments)Option<PyArguments>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments), (backSlash ?? tailArgumentsBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTailArguments"/>.
        /// </summary>
        /// <param name = "lpar">Initial value for Lpar.</param>
        /// <param name = "arguments">Initial value for Arguments.</param>
        /// <param name = "rpar">Initial value for Rpar.</param>
        /// <param name = "backSlash">Initial value for BackSlash.</param>
        /// <returns>Instance of <see cref="PyTailArguments"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTailArguments CreateTailArguments(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, Option<PyPunctuator> backSlash)
        {
            return new PyTailArguments(lpar, arguments, rpar, backSlash);
        }
        /// <summary>
        /// Creation method for <see cref="PyTailBSlices"/>.
        /// </summary>
        /// <param name = "bracedSlices">Initial value for BracedSlices.</param>
        /// <returns>Instance of <see cref="PyTailBSlices"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTailBSlices TailBSlices(PyBracedSlices bracedSlices)
        {
            // Nothing is added around the braced slices, so the tail is exactly the given node.
            return CreateTailBSlices(bracedSlices);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTailBSlices"/>.
        /// </summary>
        /// <param name = "bracedSlices">Initial value for BracedSlices.</param>
        /// <returns>Instance of <see cref="PyTailBSlices"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTailBSlices CreateTailBSlices(PyBracedSlices bracedSlices)
        {
            return new PyTailBSlices(bracedSlices);
        }
        /// <summary>
        /// Creation method for <see cref="PyTailDotName"/>.
        /// </summary>
        /// <param name = "backSlash">Initial value for BackSlash.</param>
        /// <param name = "dotName">Initial value for DotName.</param>
        /// <returns>Instance of <see cref="PyTailDotName"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTailDotName TailDotName(PyDotName dotName, bool? backSlash = default,Comments comments = default)
        {
            // The optional backslash comes before the dot name. A null flag falls back to the
            // class default.
            return CreateTailDotName((backSlash ?? tailDotNameBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, dotName);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTailDotName"/>.
        /// </summary>
        /// <param name = "backSlash">Initial value for BackSlash.</param>
        /// <param name = "dotName">Initial value for DotName.</param>
        /// <returns>Instance of <see cref="PyTailDotName"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTailDotName CreateTailDotName(Option<PyPunctuator> backSlash, PyDotName dotName)
        {
            return new PyTailDotName(backSlash, dotName);
        }
        /// <summary>
        /// Creation method for <see cref="PyTailFuncCall"/>.
        /// </summary>
        /// <param name = "backSlash1">Initial value for BackSlash1.</param>
        /// <param name = "dot">Initial value for Dot.</param>
        /// <param name = "backSlash2">Initial value for BackSlash2.</param>
        /// <param name = "funcCall">Initial value for FuncCall.</param>
        /// <returns>Instance of <see cref="PyTailFuncCall"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTailFuncCall TailFuncCall(PyFuncCall funcCall, bool? backSlash1 = default, bool? backSlash2 = default,Comments comments = default)
        {
            // There are two independent optional backslashes, one before and one after the dot.
            // Each uses its own class default when its flag is null, and both receive the same
            // comments object as the dot.
            return CreateTailFuncCall((backSlash1 ?? tailFuncCallBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, Instance.Punctuator(AST.Punctuator.Dot, comments), (backSlash2 ?? tailFuncCallBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, funcCall);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTailFuncCall"/>.
        /// </summary>
        /// <param name = "backSlash1">Initial value for BackSlash1.</param>
        /// <param name = "dot">Initial value for Dot.</param>
        /// <param name = "backSlash2">Initial value for BackSlash2.</param>
        /// <param name = "funcCall">Initial value for FuncCall.</param>
        /// <returns>Instance of <see cref="PyTailFuncCall"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTailFuncCall CreateTailFuncCall(Option<PyPunctuator> backSlash1, PyPunctuator dot, Option<PyPunctuator> backSlash2, PyFuncCall funcCall)
        {
            return new PyTailFuncCall(backSlash1, dot, backSlash2, funcCall);
        }
        /// <summary>
        /// Creation method for <see cref="PyTailGenExp"/>.
        /// </summary>
        /// <param name = "genExp">Initial value for GenExp.</param>
        /// <returns>Instance of <see cref="PyTailGenExp"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTailGenExp TailGenExp(PyGenExp genExp)
        {
            // The generator expression is wrapped without any extra tokens.
            return CreateTailGenExp(genExp);
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTailGenExp"/>.
        /// </summary>
        /// <param name = "genExp">Initial value for GenExp.</param>
        /// <returns>Instance of <see cref="PyTailGenExp"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTailGenExp CreateTailGenExp(PyGenExp genExp)
        {
            return new PyTailGenExp(genExp);
        }
        /// <summary>
        /// Creation method for <see cref="PyTestArguments"/>.
        /// </summary>
        /// <param name = "arguments">Initial value for Arguments.</param>
        /// <returns>Instance of <see cref="PyTestArguments"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTestArguments TestArguments(PyArguments arguments,Comments comments = default)
        {
            // Only the closing parenthesis is created here. The node pairs the arguments with the
            // rpar that follows them and has no opening parenthesis.
            return CreateTestArguments(arguments, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTestArguments"/>.
        /// </summary>
        /// <param name = "arguments">Initial value for Arguments.</param>
        /// <returns>Instance of <see cref="PyTestArguments"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTestArguments CreateTestArguments(PyArguments arguments, PyPunctuator rpar)
        {
            return new PyTestArguments(arguments, rpar);
        }
        /// <summary>
        /// Creation method for <see cref="PyTestDelStatNewLine"/>.
        /// </summary>
        /// <param name = "delStat">Initial value for DelStat.</param>
        /// <param name = "colon">Initial value for Colon.</param>
        /// <returns>Instance of <see cref="PyTestDelStatNewLine"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTestDelStatNewLine TestDelStatNewLine(PyDelStat delStat = default, Comments comments = default)
        {
            // When no del statement is passed, the default one is built through Instance.DelStat,
            // which also fills in default targets. This node is then followed by a colon token,
            // and the comments are attached to that colon.
            return CreateTestDelStatNewLine(delStat ?? Instance.DelStat(), Instance.Punctuator(AST.Punctuator.Colon, comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTestDelStatNewLine"/>.
        /// </summary>
        /// <param name = "delStat">Initial value for DelStat.</param>
        /// <param name = "colon">Initial value for Colon.</param>
        /// <returns>Instance of <see cref="PyTestDelStatNewLine"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTestDelStatNewLine CreateTestDelStatNewLine(PyDelStat delStat, PyPunctuator colon)
        {
            return new PyTestDelStatNewLine(delStat, colon);
        }
        /// <summary>
        /// Creation method for <see cref="PyTestDelStatSemiColon"/>.
        /// </summary>
        /// <param name = "delStat">Initial value for DelStat.</param>
        /// <param name = "semiColon">Initial value for SemiColon.</param>
        /// <returns>Instance of <see cref="PyTestDelStatSemiColon"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTestDelStatSemiColon TestDelStatSemiColon(PyDelStat delStat = default,Comments comments = default)
        {
            // This is the same defaulting as the newline variant, except that the following token
            // is a semicolon.
            return CreateTestDelStatSemiColon(delStat ?? Instance.DelStat(), Instance.Punctuator(AST.Punctuator.SemiColon, comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTestDelStatSemiColon"/>.
        /// </summary>
        /// <param name = "delStat">Initial value for DelStat.</param>
        /// <param name = "semiColon">Initial value for SemiColon.</param>
        /// <returns>Instance of <see cref="PyTestDelStatSemiColon"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTestDelStatSemiColon CreateTestDelStatSemiColon(PyDelStat delStat, PyPunctuator semiColon)
        {
            return new PyTestDelStatSemiColon(delStat, semiColon);
        }
        /// <summary>
        /// Creation method for <see cref="PyTestTPrimaryDot"/>.
        /// </summary>
        /// <param name = "tPrimary">Initial value for TPrimary.</param>
        /// <param name = "dot">Initial value for Dot.</param>
        /// <returns>Instance of <see cref="PyTestTPrimaryDot"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTestTPrimaryDot TestTPrimaryDot(PyTPrimary tPrimary, Comments comments = default)
        {
            // This node pairs a t-primary with the dot token that follows it. The comments go on
            // the dot.
            return CreateTestTPrimaryDot(tPrimary, Instance.Punctuator(AST.Punctuator.Dot, comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTestTPrimaryDot"/>.
        /// </summary>
        /// <param name = "tPrimary">Initial value for TPrimary.</param>
        /// <param name = "dot">Initial value for Dot.</param>
        /// <returns>Instance of <see cref="PyTestTPrimaryDot"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTestTPrimaryDot CreateTestTPrimaryDot(PyTPrimary tPrimary, PyPunctuator dot)
        {
            return new PyTestTPrimaryDot(tPrimary, dot);
        }
        /// <summary>
        /// Creation method for <see cref="PyTestTPrimaryDotNameComma"/>.
        /// </summary>
        /// <param name = "tPrimaryDotName">Initial value for TPrimaryDotName.</param>
        /// <param name = "comma">Initial value for Comma.</param>
        /// <returns>Instance of <see cref="PyTestTPrimaryDotNameComma"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTestTPrimaryDotNameComma TestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, Comments comments = default)
        {
            // This pairs the dotted t-primary with the comma that follows it.
            return CreateTestTPrimaryDotNameComma(tPrimaryDotName, Instance.Punctuator(AST.Punctuator.Comma,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTestTPrimaryDotNameComma"/>.
        /// </summary>
        /// <param name = "tPrimaryDotName">Initial value for TPrimaryDotName.</param>
        /// <param name = "comma">Initial value for Comma.</param>
        /// <returns>Instance of <see cref="PyTestTPrimaryDotNameComma"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTestTPrimaryDotNameComma CreateTestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma)
        {
            return new PyTestTPrimaryDotNameComma(tPrimaryDotName, comma);
        }
        /// <summary>
        /// Creation method for <see cref="PyTestTPrimarySuffixDot"/>.
        /// </summary>
        /// <param name = "tPrimarySuffix">Initial value for TPrimarySuffix.</param>
        /// <param name = "dot">Initial value for Dot.</param>
        /// <returns>Instance of <see cref="PyTestTPrimarySuffixDot"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTestTPrimarySuffixDot TestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, Comments comments = default)
        {
            // This pairs the t-primary suffix with the dot that follows it.
            return CreateTestTPrimarySuffixDot(tPrimarySuffix, Instance.Punctuator(AST.Punctuator.Dot,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTestTPrimarySuffixDot"/>.
        /// </summary>
        /// <param name = "tPrimarySuffix">Initial value for TPrimarySuffix.</param>
        /// <param name = "dot">Initial value for Dot.</param>
        /// <returns>Instance of <see cref="PyTestTPrimarySuffixDot"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTestTPrimarySuffixDot CreateTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot)
        {
            return new PyTestTPrimarySuffixDot(tPrimarySuffix, dot);
        }
        /// <summary>
        /// Creation method for <see cref="PyTestTPSDotNameLpar"/>.
        /// </summary>
        /// <param name = "tPSDotName">Initial value for TPSDotName.</param>
        /// <param name = "lpar">Initial value for Lpar.</param>
        /// <returns>Instance of <see cref="PyTestTPSDotNameLpar"/>.</returns>
        [ExcludeFromCodeCoverage]
        public PyTestTPSDotNameLpar TestTPSDotNameLpar(PyTPSDotName tPSDotName, Comments comments = default)
        {
            // This pairs the dotted name with the opening parenthesis that follows it.
            return CreateTestTPSDotNameLpar(tPSDotName, Instance.Punctuator(AST.Punctuator.Lpar,comments));
        }

        /// <summary>
        /// Internal Creation method for <see cref="PyTestTPSDotNameLpar"/>.
        /// </summary>
        /// <param name = "tPSDotName">Initial value for TPSDotName.</param>
        /// <param name = "lpar">Initial value for Lpar.</param>
        /// <returns>Instance of <see cref="PyTestTPSDotNameLpar"/>.</returns>
        [ExcludeFromCodeCoverage]
        internal PyTestTPSDotNameLpar CreateTestTPSDotNameLpar(PyTPSDotName tPSDotName, PyPunctuator lpar)
        {
            return new PyTestTPSDotNameLpar(tPSDotName, lpar);
        }
        /// <summary>
        /// All four positions default to the default value of Sequence&lt;IComment&gt;. They are
        /// passed together to Add on a new, empty Comments instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(
            Sequence<IComment> above = default,
            Sequence<IComment> left = default,
            Sequence<IComment> right = default,
            Sequence<IComment> below = default)
        {
            // The comment sequences are grouped by position: above, left, right and below. The
            // result can be passed as the comments argument of any factory method above.
            return new Comments().Add(above, left, right, below);
        }
    }
}
