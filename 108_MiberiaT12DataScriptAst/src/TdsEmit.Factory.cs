/*
 * Builds syntax-tree nodes for script statements such as error settings, exit, export, fold-line,
 * footing and format, using a pair of methods for each node. A public method turns plain arguments
 * into tokens, asking Instance for each punctuator, operator and keyword with the caller's
 * comments. It then hands those tokens to an internal Create method, which calls the node's
 * constructor with them in source order. Optional tokens are chosen by nullable flags: null falls
 * back to a per-node default field, true builds the token, and false leaves an empty Option.
 * Required child nodes pass through unchanged.
 */
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsEmit
    {
        /// <summary>
        /// Wraps a literal-punctuator sequence in parentheses, and the same comments value is given
        /// to both the Lpar and Rpar tokens. When errNos is null, a sequence that
        /// Instance.LiteralPunctuatorSequence builds from a default argument stands in. That means
        /// this path never hands the constructor a null middle child. The attribute excludes this
        /// method, like every method in the class, from code-coverage measurement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsErroNoParameters ErroNoParameters(TdsLiteralPunctuatorSequence errNos = null, Zenletia.Common.AST.Comments comments = default)
        {
            // The arguments follow the source text: opening parenthesis, sequence, closing
            // parenthesis. CreateErroNoParameters passes them by position, so swapping any two
            // would build a node whose tokens read in the wrong order.
            return CreateErroNoParameters(
                Instance.Punctuator(
                    Miberia.T12Data.Script.Ast.Punctuator.Lpar,
                    comments),
                errNos ??
                Instance.LiteralPunctuatorSequence(
                    default),
                Instance.Punctuator(
                    Miberia.T12Data.Script.Ast.Punctuator.Rpar,
                    comments));
        }

        /// <summary>
        /// This internal step takes tokens that are already built and adds no defaults or checks. A
        /// direct caller must therefore supply every token itself, including both parentheses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsErroNoParameters CreateErroNoParameters(
            TdsPunctuator lpar,
            TdsLiteralPunctuatorSequence errNos,
            TdsPunctuator rpar)
        {
            return new TdsErroNoParameters(
                lpar,
                errNos,
                rpar);
        }

        /// <summary>
        /// Builds an error-level statement. The required parameters choice comes first in the
        /// signature so that the optional flags can follow it with defaults, but it ends up last in
        /// the node, after point, set and the ErrorLevel keyword. For example, ErrorLevel(p, point:
        /// false) gives an empty point Option whatever errorLevelPointDefaultValue holds.
        /// ErrorLevel(p) leaves both point and set to their default fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsErrorLevel ErrorLevel(
            Zenletia.Common.AST.Choice<TdsKeyword, TdsSeveritySequence> parameters,
            bool? point = default,
            bool? @set = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            // Each flag is resolved with ?? before the conditional, so null reads the default
            // field and an explicit true or false wins. The same comments value goes to every
            // token built here, so one set of comments can appear on up to three tokens.
            return CreateErrorLevel(
                (point ?? errorLevelPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                (@set ?? errorLevelSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorLevel, comments), parameters);
        }

        /// <summary>
        /// Takes the tokens in source order: point, set, keyword, parameters. The optional
        /// positions are Option values rather than null references, so the builder above passes
        /// Option&lt;T&gt;.Empty when a token is left out.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsErrorLevel CreateErrorLevel(
            Zenletia.Common.AST.Option<TdsOperator> point,
            Zenletia.Common.AST.Option<TdsKeyword> @set,
            TdsKeyword errorLevel,
            Zenletia.Common.AST.Choice<TdsKeyword, TdsSeveritySequence> parameters)
        {
            return new TdsErrorLevel(
                point,
                @set,
                errorLevel,
                parameters);
        }

        /// <summary>
        /// Same shape as ErrorLevel but with no required argument: the trailing OnOrOff keyword is
        /// itself optional and has its own flag and default field. ErrorOnDBSWarning() with no
        /// arguments therefore relies on three default fields to decide whether point, set and
        /// OnOrOff appear. Only the ErrorOnDBSWarning keyword is built on every call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsErrorOnDBSWarning ErrorOnDBSWarning(
            bool? point = default,
            bool? @set = default,
            bool? onOrOff = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            // OnOrOff is one keyword kind, so this builder does not choose between separate on and
            // off tokens. It only decides whether that single token is present.
            return CreateErrorOnDBSWarning(
                (point ?? errorOnDBSWarningPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                (@set ?? errorOnDBSWarningSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorOnDBSWarning, comments),
                (onOrOff ?? errorOnDBSWarningOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty);
        }

        /// <summary>
        /// Four positional slots; the two Option&lt;TdsKeyword&gt; slots for set and onOrOff have
        /// the same type, so swapping them would still compile but put each token in the wrong
        /// place.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsErrorOnDBSWarning CreateErrorOnDBSWarning(
            Zenletia.Common.AST.Option<TdsOperator> point,
            Zenletia.Common.AST.Option<TdsKeyword> @set,
            TdsKeyword errorOnDBSWarning,
            Zenletia.Common.AST.Option<TdsKeyword> onOrOff)
        {
            return new TdsErrorOnDBSWarning(
                point,
                @set,
                errorOnDBSWarning,
                onOrOff);
        }

        /// <summary>
        /// Parallels ErrorOnDBSWarning. Point, set and a trailing ErrorOutParameter keyword are
        /// each present or absent by flag, falling back to their errorOut default fields when the
        /// flag is null. Only the ErrorOut keyword is built on every call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsErrorOut ErrorOut(
            bool? point = default,
            bool? @set = default,
            bool? errorOutParameter = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateErrorOut(
                (point ?? errorOutPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                (@set ?? errorOutSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorOut, comments),
                (errorOutParameter ?? errorOutErrorOutParameterDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorOutParameter, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty);
        }

        /// <summary>
        /// Keeps the public method's token order. The fourth slot is an Option, so a missing
        /// parameter keyword is represented by Option&lt;TdsKeyword&gt;.Empty rather than by null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsErrorOut CreateErrorOut(
            Zenletia.Common.AST.Option<TdsOperator> point,
            Zenletia.Common.AST.Option<TdsKeyword> @set,
            TdsKeyword errorOut,
            Zenletia.Common.AST.Option<TdsKeyword> errorOutParameter)
        {
            return new TdsErrorOut(
                point,
                @set,
                errorOut,
                errorOutParameter);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExecuteFile ExecuteFile(
            TdsIdent fileName,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExecuteFile(
                Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Dollar, comments),
                Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments),
                Instance.Operator(Miberia.T12Data.Script.Ast.Operator.LessThan, comments),
                fileName,
                Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Five positional tokens. Adding a token means extending both this signature and the
        /// public builder, so that the order stays in step with the node constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExecuteFile CreateExecuteFile(
            TdsPunctuator dollar,
            TdsPunctuator lpar,
            TdsOperator lessThan,
            TdsIdent fileName,
            TdsPunctuator rpar)
        {
            return new TdsExecuteFile(
                dollar,
                lpar,
                lessThan,
                fileName,
                rpar);
        }

        /// <summary>
        /// The required argument is a choice between a bare keyword and a TdsExitOnDelayOnParameter
        /// node, which ExitOnDelayOnParameter below builds. The choice is stored untouched after
        /// the ExitOnDelay keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExitOnDelay ExitOnDelay(
            Zenletia.Common.AST.Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter,
            bool? point = default,
            bool? @set = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExitOnDelay(
                (point ?? exitOnDelayPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                (@set ?? exitOnDelaySetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ExitOnDelay, comments),
                exitOnDelayParameter);
        }

        /// <summary>
        /// Positional handoff in source order: optional point, optional set, the ExitOnDelay
        /// keyword, then the choice.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExitOnDelay CreateExitOnDelay(
            Zenletia.Common.AST.Option<TdsOperator> point,
            Zenletia.Common.AST.Option<TdsKeyword> @set,
            TdsKeyword exitOnDelay,
            Zenletia.Common.AST.Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter)
        {
            return new TdsExitOnDelay(
                point,
                @set,
                exitOnDelay,
                exitOnDelayParameter);
        }

        /// <summary>
        /// Builds the On keyword followed by an optional parameter list. onParameters is wrapped
        /// with Option.New instead of being tested against null here, so Option.New decides what a
        /// null argument becomes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExitOnDelayOnParameter ExitOnDelayOnParameter(
            TdsOnParameters onParameters = null,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExitOnDelayOnParameter(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.On, comments),
                Zenletia.Common.AST.Option.New(onParameters));
        }

        /// <summary>
        /// Two slots only: the On keyword, which is always present, and the wrapped parameter list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExitOnDelayOnParameter CreateExitOnDelayOnParameter(
            TdsKeyword on,
            Zenletia.Common.AST.Option<TdsOnParameters> onParameters)
        {
            return new TdsExitOnDelayOnParameter(
                on,
                onParameters);
        }

        /// <summary>
        /// Unlike most statements here, this one has no set flag. Only the point operator is
        /// optional by flag; it is followed by the ExitOrQuit keyword and an optional argument
        /// wrapped with Option.New. The argument node is the kind that ExitOrQuitArguments
        /// produces.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExitOrQuit ExitOrQuit(
            bool? point = default,
            TdsExitOrQuitArguments argument = null,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExitOrQuit(
                (point ?? exitOrQuitPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ExitOrQuit, comments),
                Zenletia.Common.AST.Option.New(argument));
        }

        /// <summary>
        /// Receives the optional point, the keyword and the optional argument in that order,
        /// matching the node's source layout.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExitOrQuit CreateExitOrQuit(
            Zenletia.Common.AST.Option<TdsOperator> point,
            TdsKeyword exitOrQuit,
            Zenletia.Common.AST.Option<TdsExitOrQuitArguments> argument)
        {
            return new TdsExitOrQuit(
                point,
                exitOrQuit,
                argument);
        }

        /// <summary>
        /// Takes no comments and creates no tokens. It only wraps a choice between a status-code
        /// keyword node and a literal, so any comments must already be on those children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExitOrQuitArguments ExitOrQuitArguments(
            Zenletia.Common.AST.Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments)
        {
            return CreateExitOrQuitArguments(arguments);
        }

        /// <summary>
        /// A single-field node whose only content is the choice passed in.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExitOrQuitArguments CreateExitOrQuitArguments(
            Zenletia.Common.AST.Choice<TdsStatusCodeKeyWord, TdsLiteral> arguments)
        {
            return new TdsExitOrQuitArguments(
                arguments);
        }

        /// <summary>
        /// Builds two required keywords, Export then Data, between the optional point and the file
        /// target. The file node, of the kind FileOrDdName builds, comes first in the signature but
        /// last in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportData ExportData(
            TdsFileOrDdName file,
            bool? point = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExportData(
                (point ?? exportDataPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Export, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Data, comments),
                file);
        }

        /// <summary>
        /// Source order is point, Export, Data, file; the two keywords are separate tokens rather
        /// than one combined keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportData CreateExportData(
            Zenletia.Common.AST.Option<TdsOperator> point,
            TdsKeyword export,
            TdsKeyword data,
            TdsFileOrDdName file)
        {
            return new TdsExportData(
                point,
                export,
                data,
                file);
        }

        /// <summary>
        /// Two independent option flags sit between the Dif keyword and the file: BomOrNoBom and
        /// Datalabels. For example, ExportDif(f, bomOrNoBom: true, datalabels: false) yields point
        /// (decided by its default field), Export, Dif, BomOrNoBom, an empty datalabels Option,
        /// then f.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportDif ExportDif(
            TdsFileOrDdName file,
            bool? point = default,
            bool? bomOrNoBom = default,
            bool? datalabels = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExportDif(
                (point ?? exportDifPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Export, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Dif, comments),
                (bomOrNoBom ?? exportDifBomOrNoBomDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.BomOrNoBom, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                (datalabels ?? exportDifDatalabelsDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Datalabels, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                file);
        }

        /// <summary>
        /// Six positional arguments. The two Option&lt;TdsKeyword&gt; slots sit next to each other,
        /// so swapping bomOrNoBom and datalabels would compile but put the tokens in the wrong
        /// slots.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportDif CreateExportDif(
            Zenletia.Common.AST.Option<TdsOperator> point,
            TdsKeyword export,
            TdsKeyword dif,
            Zenletia.Common.AST.Option<TdsKeyword> bomOrNoBom,
            Zenletia.Common.AST.Option<TdsKeyword> datalabels,
            TdsFileOrDdName file)
        {
            return new TdsExportDif(
                point,
                export,
                dif,
                bomOrNoBom,
                datalabels,
                file);
        }

        /// <summary>
        /// Same three-flag pattern as ErrorOnDBSWarning, with its own exportEject default fields.
        /// ExportEject is the only keyword built on every call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportEject ExportEject(
            bool? point = default,
            bool? @set = default,
            bool? onOrOff = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExportEject(
                (point ?? exportEjectPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                (@set ?? exportEjectSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ExportEject, comments),
                (onOrOff ?? exportEjectOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty);
        }

        /// <summary>
        /// Same four-slot layout as the other set-and-toggle statements: point, set, keyword,
        /// optional OnOrOff.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportEject CreateExportEject(
            Zenletia.Common.AST.Option<TdsOperator> point,
            Zenletia.Common.AST.Option<TdsKeyword> @set,
            TdsKeyword exportEject,
            Zenletia.Common.AST.Option<TdsKeyword> onOrOff)
        {
            return new TdsExportEject(
                point,
                @set,
                exportEject,
                onOrOff);
        }

        /// <summary>
        /// The shortest export form: optional point, the Export keyword and the file target, with
        /// no second keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportFile ExportFile(
            TdsFileOrDdName file,
            bool? point = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExportFile(
                (point ?? exportFilePointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Export, comments),
                file);
        }

        /// <summary>
        /// Three positional slots; the file node is stored as given, without being wrapped in an
        /// Option.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportFile CreateExportFile(
            Zenletia.Common.AST.Option<TdsOperator> point,
            TdsKeyword export,
            TdsFileOrDdName file)
        {
            return new TdsExportFile(
                point,
                export,
                file);
        }

        /// <summary>
        /// deferTransOrLimit is wrapped with Option.New and placed between the IndicData keyword
        /// and the file. The node order is therefore point, Export, IndicData, optional defer
        /// clause, file.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportIndicData ExportIndicData(
            TdsFileOrDdName file,
            bool? point = default,
            TdsDeferTransOrDeferLimit deferTransOrLimit = null,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExportIndicData(
                (point ?? exportIndicDataPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Export, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.IndicData, comments),
                Zenletia.Common.AST.Option.New(deferTransOrLimit),
                file);
        }

        /// <summary>
        /// The defer clause is the only optional child besides point, and it sits in the fourth
        /// slot ahead of the required file.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportIndicData CreateExportIndicData(
            Zenletia.Common.AST.Option<TdsOperator> point,
            TdsKeyword export,
            TdsKeyword indicData,
            Zenletia.Common.AST.Option<TdsDeferTransOrDeferLimit> deferTransOrLimit,
            TdsFileOrDdName file)
        {
            return new TdsExportIndicData(
                point,
                export,
                indicData,
                deferTransOrLimit,
                file);
        }

        /// <summary>
        /// Mirrors ExportDif, with EjectOrNoEject in place of Datalabels. Each of the two keyword
        /// flags falls back to its own exportReport default field when it is null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportReport ExportReport(
            TdsFileOrDdName file,
            bool? point = default,
            bool? bomOrNoBom = default,
            bool? ejectOrNoEject = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExportReport(
                (point ?? exportReportPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Export, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Report, comments),
                (bomOrNoBom ?? exportReportBomOrNoBomDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.BomOrNoBom, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                (ejectOrNoEject ?? exportReportEjectOrNoEjectDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.EjectOrNoEject, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                file);
        }

        /// <summary>
        /// Same slot layout as CreateExportDif. The two adjacent Option&lt;TdsKeyword&gt; slots
        /// here are bomOrNoBom and then ejectOrNoEject.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportReport CreateExportReport(
            Zenletia.Common.AST.Option<TdsOperator> point,
            TdsKeyword export,
            TdsKeyword report,
            Zenletia.Common.AST.Option<TdsKeyword> bomOrNoBom,
            Zenletia.Common.AST.Option<TdsKeyword> ejectOrNoEject,
            TdsFileOrDdName file)
        {
            return new TdsExportReport(
                point,
                export,
                report,
                bomOrNoBom,
                ejectOrNoEject,
                file);
        }

        /// <summary>
        /// Has no required argument: the result holds only the optional point and the two keywords
        /// Export and Reset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportReset ExportReset(
            bool? point = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExportReset(
                (point ?? exportResetPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Export, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Reset, comments));
        }

        /// <summary>
        /// Three slots in source order: point, Export, Reset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportReset CreateExportReset(
            Zenletia.Common.AST.Option<TdsOperator> point,
            TdsKeyword export,
            TdsKeyword reset)
        {
            return new TdsExportReset(
                point,
                export,
                reset);
        }

        /// <summary>
        /// name is an OutDirOrSSystemKeywords value, not a node; Instance.OutDirOrSSystemKeywords
        /// turns it into a TdsOutDirOrSSystemKeywords token carrying the comments. The Equals
        /// operator is optional by flag. A null filename is replaced by a path that Instance.Path
        /// builds from a default argument, so the Create step always receives a path node from this
        /// method.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportWithUserDefineName ExportWithUserDefineName(
            OutDirOrSSystemKeywords name,
            bool? point = default,
            bool? equals = default,
            TdsPath filename = null,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateExportWithUserDefineName(
                (point ?? exportWithUserDefineNamePointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Export, comments),
                Instance.OutDirOrSSystemKeywords(name, comments),
                (equals ?? exportWithUserDefineNameEqualsDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                filename ??
                Instance.Path(default));
        }

        /// <summary>
        /// Expects the name already converted to its token type. The equals slot is an Option, but
        /// filename is a plain node reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportWithUserDefineName CreateExportWithUserDefineName(
            Zenletia.Common.AST.Option<TdsOperator> point,
            TdsKeyword export,
            TdsOutDirOrSSystemKeywords name,
            Zenletia.Common.AST.Option<TdsOperator> equals,
            TdsPath filename)
        {
            return new TdsExportWithUserDefineName(
                point,
                export,
                name,
                equals,
                filename);
        }

        /// <summary>
        /// The leading keyword node fileOrDDname is passed through as given and gets no comments
        /// from this method; the comments go only to the optional Equals operator. A null filename
        /// is replaced by Instance.Path(default), while skip and limit stay optional through
        /// Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFileOrDdName FileOrDdName(
            TdsFLFileDDnameKeywords fileOrDDname,
            bool? equals = default,
            TdsPath filename = null,
            TdsSkip skip = null,
            TdsLimit limit = null,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateFileOrDdName(
                fileOrDDname,
                (equals ?? fileOrDdNameEqualsDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                filename ??
                Instance.Path(default),
                Zenletia.Common.AST.Option.New(skip),
                Zenletia.Common.AST.Option.New(limit));
        }

        /// <summary>
        /// Source order is keyword, optional Equals, path, optional skip, optional limit. Skip
        /// always comes before limit in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFileOrDdName CreateFileOrDdName(
            TdsFLFileDDnameKeywords fileOrDDname,
            Zenletia.Common.AST.Option<TdsOperator> equals,
            TdsPath filename,
            Zenletia.Common.AST.Option<TdsSkip> skip,
            Zenletia.Common.AST.Option<TdsLimit> limit)
        {
            return new TdsFileOrDdName(
                fileOrDDname,
                equals,
                filename,
                skip,
                limit);
        }

        /// <summary>
        /// Uses the three-flag pattern plus a fourth option that is not a flag. parameters is
        /// wrapped with Option.New and placed after OnOrOff.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFoldLine FoldLine(
            bool? point = default,
            bool? @set = default,
            bool? onOrOff = default,
            TdsFoldLineParameters parameters = null,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateFoldLine(
                (point ?? foldLinePointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                (@set ?? foldLineSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.FoldLine, comments),
                (onOrOff ?? foldLineOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Zenletia.Common.AST.Option.New(parameters));
        }

        /// <summary>
        /// Five slots. Four of them are Options; the FoldLine keyword is the only required token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFoldLine CreateFoldLine(
            Zenletia.Common.AST.Option<TdsOperator> point,
            Zenletia.Common.AST.Option<TdsKeyword> @set,
            TdsKeyword foldLine,
            Zenletia.Common.AST.Option<TdsKeyword> onOrOff,
            Zenletia.Common.AST.Option<TdsFoldLineParameters> parameters)
        {
            return new TdsFoldLine(
                point,
                @set,
                foldLine,
                onOrOff,
                parameters);
        }

        /// <summary>
        /// Only wraps a choice between a keyword and a literal-punctuator sequence. No tokens or
        /// comments are added.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFoldLineParameters FoldLineParameters(
            Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            return CreateFoldLineParameters(parameters);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFoldLineParameters CreateFoldLineParameters(
            Zenletia.Common.AST.Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            return new TdsFoldLineParameters(
                parameters);
        }

        /// <summary>
        /// The footing text is a required literal stored after the Footing keyword. Point and set
        /// follow the usual rule of flag first, then default field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFooting Footing(
            TdsLiteral value,
            bool? point = default,
            bool? @set = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateFooting(
                (point ?? footingPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                (@set ?? footingSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Footing, comments),
                value);
        }

        /// <summary>
        /// Source order is point, set, Footing keyword, literal; the literal is stored as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFooting CreateFooting(
            Zenletia.Common.AST.Option<TdsOperator> point,
            Zenletia.Common.AST.Option<TdsKeyword> @set,
            TdsKeyword footing,
            TdsLiteral value)
        {
            return new TdsFooting(
                point,
                @set,
                footing,
                value);
        }

        /// <summary>
        /// Same pattern as ExportEject. Only the Format keyword is built on every call, while
        /// point, set and OnOrOff each depend on a flag or its format default field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFormat Format(
            bool? point = default,
            bool? @set = default,
            bool? onOrOff = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            return CreateFormat(
                (point ?? formatPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty,
                (@set ?? formatSetDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Format, comments),
                (onOrOff ?? formatOnOrOffDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty);
        }

        /// <summary>
        /// Positional handoff to the constructor in source order, with the three optional slots
        /// held as Options.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFormat CreateFormat(
            Zenletia.Common.AST.Option<TdsOperator> point,
            Zenletia.Common.AST.Option<TdsKeyword> @set,
            TdsKeyword format,
            Zenletia.Common.AST.Option<TdsKeyword> onOrOff)
        {
            return new TdsFormat(
                point,
                @set,
                format,
                onOrOff);
        }
    }
}
