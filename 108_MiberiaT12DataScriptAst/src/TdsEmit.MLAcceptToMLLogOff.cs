/*
 * Builds syntax tree nodes for ML statements and clauses, using one pair of methods per node. The
 * public method takes the parts a caller chooses and turns each nullable flag into either a Point
 * operator or keyword token, or an empty option. It also creates the fixed keyword tokens through
 * Instance, passes nullable parts to Option.New and replaces null sequences with their Empty
 * value. It then hands the parts, in constructor order, to an internal Create method that only
 * calls the node's constructor. A null flag falls back to a per-node default field of the class,
 * and every token built in one public call gets the same Comments value.
 */
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsEmit
    {
        /// <summary>
        /// Takes every part already built, so the caller decides whether point and from are
        /// present. fileOrEnvironment carries one of two clause kinds, a file clause or an
        /// environment clause, and all five parts go to the constructor unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLAccept CreateMLAccept(Option<TdsOperator> point, TdsKeyword accept, Sequence<TdsSingleAccess, TdsComma> variables, Option<TdsKeyword> from, Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironment)
        {
            return new TdsMLAccept(point, accept, variables, from, fileOrEnvironment);
        }

        /// <summary>
        /// No token is built here: all three parts, including the environment and variable keyword
        /// nodes, come from the caller, which is why there is no Comments parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLAcceptEnvironment MLAcceptEnvironment(TdsMLEnvironmentKeyword environment, TdsMLVariableKeyword variable, TdsIdent variableName)
        {
            return CreateMLAcceptEnvironment(environment, variable, variableName);
        }

        /// <summary>
        /// Called by MLAcceptEnvironment; the arguments reach the constructor unchanged and in the
        /// same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLAcceptEnvironment CreateMLAcceptEnvironment(TdsMLEnvironmentKeyword environment, TdsMLVariableKeyword variable, TdsIdent variableName)
        {
            return new TdsMLAcceptEnvironment(environment, variable, variableName);
        }

        /// <summary>
        /// The File keyword is always created and gets the comments. A null fileId becomes
        /// Instance.Path(null), so the node always has a path part even when none is given. A null
        /// ignore is passed to Option.New, which is how the optional ignore clause reaches the
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLAcceptFile MLAcceptFile(TdsPath fileId = null, TdsIgnore ignore = null, Comments comments = default(Comments))
        {
            return CreateMLAcceptFile(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.File, comments),
                fileId ?? Instance.Path(null),
                Option.New<TdsIgnore>(ignore));
        }

        /// <summary>
        /// Receives the keyword, path and optional ignore clause that MLAcceptFile built and stores
        /// them in that order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLAcceptFile CreateMLAcceptFile(TdsKeyword file, TdsPath fileId, Option<TdsIgnore> ignore)
        {
            return new TdsMLAcceptFile(file, fileId, ignore);
        }

        /// <summary>
        /// The leading Ampcheck keyword is built here and is the only part that gets the comments.
        /// ampcheckKeyword, the value that follows it, is passed through as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLAmpCheck MLAmpCheck(TdsMLAmpCheckKeyword ampcheckKeyword, Comments comments = default(Comments))
        {
            return CreateMLAmpCheck(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Ampcheck, comments),
                ampcheckKeyword);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLAmpCheck CreateMLAmpCheck(TdsKeyword ampcheck, TdsMLAmpCheckKeyword ampcheckKeyword)
        {
            return new TdsMLAmpCheck(ampcheck, ampcheckKeyword);
        }

        /// <summary>
        /// name is required and passed as is. initString is optional and goes through Option.New,
        /// so an Axsmod node can be built from just a name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLAxsmod MLAxsmod(TdsIdent name, TdsLiteralExpr initString = null, Comments comments = default(Comments))
        {
            return CreateMLAxsmod(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Axsmod, comments),
                name,
                Option.New<TdsLiteralExpr>(initString));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLAxsmod CreateMLAxsmod(TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString)
        {
            return new TdsMLAxsmod(axsmod, name, initString);
        }

        /// <summary>
        /// A null point falls back to mLBeginDeleteMLoadPointDefaultValue. For example, point =
        /// true prepends the Point operator token and point = false stores
        /// Option&lt;TdsOperator&gt;.Empty. The four fixed keywords Begin, Delete, Mload and Tables
        /// are always created, in that order, and each of them, like any Point token, gets the same
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLBeginDeleteMLoad MLBeginDeleteMLoad(TdsTableName tableName, bool? point = null, TdsMLBeginOption beginOption = null, Comments comments = default(Comments))
        {
            return CreateMLBeginDeleteMLoad(
                ((point.HasValue) ? point.Value : mLBeginDeleteMLoadPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Begin, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Delete, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Mload, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Tables, comments),
                tableName,
                Option.New<TdsMLBeginOption>(beginOption));
        }

        /// <summary>
        /// The parameter order matches the argument order of the public method, so reordering
        /// either one changes which token lands in which slot of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLBeginDeleteMLoad CreateMLBeginDeleteMLoad(Option<TdsOperator> point, TdsKeyword begin, TdsKeyword delete, TdsKeyword mload, TdsKeyword tables, TdsTableName tableName, Option<TdsMLBeginOption> beginOption)
        {
            return new TdsMLBeginDeleteMLoad(point, begin, delete, mload, tables, tableName, beginOption);
        }

        /// <summary>
        /// Each of the three flags is resolved on its own: a supplied value wins, and otherwise its
        /// own default field is used. For example, MLBeginMLoad(point: false, import: true, noDrop:
        /// false) yields Begin, Import, Mload, Tables with no Point and no NoDrop tokens. Null
        /// tableNames and beginOption become the Empty sequences, so this method never passes a
        /// null list. The table names are comma-separated; the begin options have no separator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLBeginMLoad MLBeginMLoad(bool? point = null, bool? import = null, bool? noDrop = null, Sequence<TdsTableName, TdsComma> tableNames = null, Sequence<TdsMLBeginOption> beginOption = null, Comments comments = default(Comments))
        {
            return CreateMLBeginMLoad(
                ((point.HasValue) ? point.Value : mLBeginMLoadPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Begin, comments),
                ((import.HasValue) ? import.Value : mLBeginMLoadImportDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Import, comments) : Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Mload, comments),
                ((noDrop.HasValue) ? noDrop.Value : mLBeginMLoadNoDropDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NoDrop, comments) : Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Tables, comments),
                tableNames ?? Sequence<TdsTableName, TdsComma>.Empty,
                beginOption ?? Sequence<TdsMLBeginOption>.Empty);
        }

        /// <summary>
        /// Import and noDrop sit in fixed slots around Mload. An empty option in either slot keeps
        /// the positions of the other parts unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLBeginMLoad CreateMLBeginMLoad(Option<TdsOperator> point, TdsKeyword begin, Option<TdsKeyword> import, TdsKeyword mload, Option<TdsKeyword> noDrop, TdsKeyword tables, Sequence<TdsTableName, TdsComma> tableNames, Sequence<TdsMLBeginOption> beginOption)
        {
            return new TdsMLBeginMLoad(point, begin, import, mload, noDrop, tables, tableNames, beginOption);
        }

        /// <summary>
        /// Only the Checkpoint keyword is built; rate is required and stored unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLCheckpoint MLCheckpoint(TdsLiteralExpr rate, Comments comments = default(Comments))
        {
            return CreateMLCheckpoint(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Checkpoint, comments),
                rate);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLCheckpoint CreateMLCheckpoint(TdsKeyword checkpoint, TdsLiteralExpr rate)
        {
            return new TdsMLCheckpoint(checkpoint, rate);
        }

        /// <summary>
        /// value is required. The DataEncryption keyword before it is the only part that takes the
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLDataEncryption MLDataEncryption(TdsLiteralExpr value, Comments comments = default(Comments))
        {
            return CreateMLDataEncryption(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.DataEncryption, comments),
                value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLDataEncryption CreateMLDataEncryption(TdsKeyword dataEncryption, TdsLiteralExpr value)
        {
            return new TdsMLDataEncryption(dataEncryption, value);
        }

        /// <summary>
        /// integerDateOrAnsidate comes first in the parameter list and the optional point flag
        /// follows. In the node, the Point token still precedes the DateForm keyword and the date
        /// form value comes last.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLDateForm MLDateForm(TdsMLDateFormKeyword integerDateOrAnsidate, bool? point = null, Comments comments = default(Comments))
        {
            return CreateMLDateForm(
                ((point.HasValue) ? point.Value : mLDateFormPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.DateForm, comments),
                integerDateOrAnsidate);
        }

        /// <summary>
        /// Stores the optional Point operator, the DateForm keyword and the date form value in that
        /// order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLDateForm CreateMLDateForm(Option<TdsOperator> point, TdsKeyword dateForm, TdsMLDateFormKeyword integerDateOrAnsidate)
        {
            return new TdsMLDateForm(point, dateForm, integerDateOrAnsidate);
        }

        /// <summary>
        /// Two independent flags: point adds a leading Point operator, and to adds the To keyword
        /// between the text and the File keyword. The File keyword is always present, and a null
        /// fileId becomes Instance.Path(null), as in MLAcceptFile. For example, point = false and
        /// to = false give Display, text, File and the path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLDisplay MLDisplay(TdsLiteral text, bool? point = null, bool? to = null, TdsPath fileId = null, Comments comments = default(Comments))
        {
            return CreateMLDisplay(
                ((point.HasValue) ? point.Value : mLDisplayPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Display, comments),
                text,
                ((to.HasValue) ? to.Value : mLDisplayToDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.To, comments) : Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.File, comments),
                fileId ?? Instance.Path(null));
        }

        /// <summary>
        /// Six parts in source order. Only point and to can be empty, and file and fileId are
        /// always filled by MLDisplay.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLDisplay CreateMLDisplay(Option<TdsOperator> point, TdsKeyword display, TdsLiteral text, Option<TdsKeyword> to, TdsKeyword file, TdsPath fileId)
        {
            return new TdsMLDisplay(point, display, text, to, file, fileId);
        }

        /// <summary>
        /// The two clauses are optional and independent, so a label can carry doInsertClause,
        /// markIgnoreClause, both or neither, each passed through Option.New. The DML and Label
        /// keywords are always created after any Point token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLDmlLabel MLDmlLabel(TdsIdent labelName, bool? point = null, TdsMLDmlLabelDoInsert doInsertClause = null, TdsMLDmlLabelMarkIgnore markIgnoreClause = null, Comments comments = default(Comments))
        {
            return CreateMLDmlLabel(
                ((point.HasValue) ? point.Value : mLDmlLabelPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.DML, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Label, comments),
                labelName,
                Option.New<TdsMLDmlLabelDoInsert>(doInsertClause),
                Option.New<TdsMLDmlLabelMarkIgnore>(markIgnoreClause));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLDmlLabel CreateMLDmlLabel(Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsMLDmlLabelDoInsert> doInsertClause, Option<TdsMLDmlLabelMarkIgnore> markIgnoreClause)
        {
            return new TdsMLDmlLabel(point, dML, label, labelName, doInsertClause, markIgnoreClause);
        }

        /// <summary>
        /// Builds Do, Insert, For, then the optional Missing and Update keywords, then Rows. For
        /// example, missing = true and update = true give Do Insert For Missing Update Rows, and
        /// with both false only Do Insert For Rows remains. Each null flag uses its own default
        /// field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLDmlLabelDoInsert MLDmlLabelDoInsert(bool? missing = null, bool? update = null, Comments comments = default(Comments))
        {
            return CreateMLDmlLabelDoInsert(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Do, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Insert, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.For, comments),
                ((missing.HasValue) ? missing.Value : mLDmlLabelDoInsertMissingDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Missing, comments) : Option<TdsKeyword>.Empty,
                ((update.HasValue) ? update.Value : mLDmlLabelDoInsertUpdateDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Update, comments) : Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Rows, comments));
        }

        /// <summary>
        /// The missing and update slots are options, so their presence is fixed by
        /// MLDmlLabelDoInsert before this call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelDoInsert CreateMLDmlLabelDoInsert(TdsKeyword @do, TdsKeyword insert, TdsKeyword @for, Option<TdsKeyword> missing, Option<TdsKeyword> update, TdsKeyword rows)
        {
            return new TdsMLDmlLabelDoInsert(@do, insert, @for, missing, update, rows);
        }

        /// <summary>
        /// markIgnoreKeyword and the duplicate-or-missing choice come from the caller. Only the
        /// trailing Rows keyword is created here, so it is the only token that gets the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLDmlLabelMarkIgnore MLDmlLabelMarkIgnore(TdsMarkIgnoreKeyword markIgnoreKeyword, Choice<TdsDmlDuplicate, TdsMLDmlLabelMissing> duplicateMissing, Comments comments = default(Comments))
        {
            return CreateMLDmlLabelMarkIgnore(
                markIgnoreKeyword,
                duplicateMissing,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Rows, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelMarkIgnore CreateMLDmlLabelMarkIgnore(TdsMarkIgnoreKeyword markIgnoreKeyword, Choice<TdsDmlDuplicate, TdsMLDmlLabelMissing> duplicateMissing, TdsKeyword rows)
        {
            return new TdsMLDmlLabelMarkIgnore(markIgnoreKeyword, duplicateMissing, rows);
        }

        /// <summary>
        /// The Missing keyword is always created. updateDelete is an optional keyword that goes
        /// through Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLDmlLabelMissing MLDmlLabelMissing(TdsUpdateDeleteKeyword updateDelete = null, Comments comments = default(Comments))
        {
            return CreateMLDmlLabelMissing(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Missing, comments),
                Option.New<TdsUpdateDeleteKeyword>(updateDelete));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelMissing CreateMLDmlLabelMissing(TdsKeyword missing, Option<TdsUpdateDeleteKeyword> updateDelete)
        {
            return new TdsMLDmlLabelMissing(missing, updateDelete);
        }

        /// <summary>
        /// The optional With keyword is placed before Echo, even though with is the second
        /// parameter. toFileOrOff holds either a to-file clause or a keyword, as given by the
        /// caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLEchoOptions MLEchoOptions(Choice<TdsMLToFile, TdsKeyword> toFileOrOff, bool? with = null, Comments comments = default(Comments))
        {
            return CreateMLEchoOptions(
                ((with.HasValue) ? with.Value : mLEchoOptionsWithDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.With, comments) : Option<TdsKeyword>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Echo, comments),
                toFileOrOff);
        }

        /// <summary>
        /// with is an option, so Echo and toFileOrOff are stored the same way whether or not With
        /// is present.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLEchoOptions CreateMLEchoOptions(Option<TdsKeyword> with, TdsKeyword echo, Choice<TdsMLToFile, TdsKeyword> toFileOrOff)
        {
            return new TdsMLEchoOptions(with, echo, toFileOrOff);
        }

        /// <summary>
        /// Produces the optional Point operator followed by the End_ and Mload keywords. A null
        /// point uses mLEndMloadPointDefaultValue.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLEndMload MLEndMload(bool? point = null, Comments comments = default(Comments))
        {
            return CreateMLEndMload(
                ((point.HasValue) ? point.Value : mLEndMloadPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.End_, comments),
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Mload, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLEndMload CreateMLEndMload(Option<TdsOperator> point, TdsKeyword end_, TdsKeyword mload)
        {
            return new TdsMLEndMload(point, end_, mload);
        }

        /// <summary>
        /// Builds the optional Point operator and the single Eoc keyword, with the point default
        /// taken from mLEocPointDefaultValue.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLEoc MLEoc(bool? point = null, Comments comments = default(Comments))
        {
            return CreateMLEoc(
                ((point.HasValue) ? point.Value : mLEocPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Eoc, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLEoc CreateMLEoc(Option<TdsOperator> point, TdsKeyword eoc)
        {
            return new TdsMLEoc(point, eoc);
        }

        /// <summary>
        /// errCount is required. errPercent is optional and goes through Option.New, so a count can
        /// be given alone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLErrLimit MLErrLimit(TdsLiteralExpr errCount, TdsLiteralExpr errPercent = null, Comments comments = default(Comments))
        {
            return CreateMLErrLimit(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrLimit, comments),
                errCount,
                Option.New<TdsLiteralExpr>(errPercent));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLErrLimit CreateMLErrLimit(TdsKeyword errLimit, TdsLiteralExpr errCount, Option<TdsLiteralExpr> errPercent)
        {
            return new TdsMLErrLimit(errLimit, errCount, errPercent);
        }

        /// <summary>
        /// A null tablesNames becomes the empty comma-separated sequence, so the ErrorTables
        /// keyword can stand with no names.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLErrorTables MLErrorTables(Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames = null, Comments comments = default(Comments))
        {
            return CreateMLErrorTables(
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorTables, comments),
                tablesNames ?? Sequence<TdsMLErrorTablesNames, TdsComma>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLErrorTables CreateMLErrorTables(TdsKeyword errorTables, Sequence<TdsMLErrorTablesNames, TdsComma> tablesNames)
        {
            return new TdsMLErrorTables(errorTables, tablesNames);
        }

        /// <summary>
        /// Pairs two table names with no keywords or separators. Neither name is optional, and
        /// there is no Comments parameter because no token is built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLErrorTablesNames MLErrorTablesNames(TdsTableName tableName01, TdsTableName tableName02)
        {
            return CreateMLErrorTablesNames(tableName01, tableName02);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLErrorTablesNames CreateMLErrorTablesNames(TdsTableName tableName01, TdsTableName tableName02)
        {
            return new TdsMLErrorTablesNames(tableName01, tableName02);
        }

        /// <summary>
        /// exitKeyword and name are required, and text goes through Option.New. No token is built,
        /// so there is no Comments parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLExit MLExit(TdsExitKeyword exitKeyword, TdsIdent name, TdsMLText text = null)
        {
            return CreateMLExit(exitKeyword, name, Option.New<TdsMLText>(text));
        }

        /// <summary>
        /// Stores the exit keyword, name and optional text in the order MLExit received them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLExit CreateMLExit(TdsExitKeyword exitKeyword, TdsIdent name, Option<TdsMLText> text)
        {
            return new TdsMLExit(exitKeyword, name, text);
        }

        /// <summary>
        /// fieldName and fieldStatement are required. nullIfExpr and dropStatement are optional and
        /// independent, each passed through Option.New. The Point operator and the Field keyword
        /// share the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLField MLField(TdsLiteral fieldName, TdsMLFieldStatement fieldStatement, bool? point = null, TdsMLNullIfExpression nullIfExpr = null, TdsFieldDrop dropStatement = null, Comments comments = default(Comments))
        {
            return CreateMLField(
                ((point.HasValue) ? point.Value : mLFieldPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Field, comments),
                fieldName,
                fieldStatement,
                Option.New<TdsMLNullIfExpression>(nullIfExpr),
                Option.New<TdsFieldDrop>(dropStatement));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLField CreateMLField(Option<TdsOperator> point, TdsKeyword field, TdsLiteral fieldName, TdsMLFieldStatement fieldStatement, Option<TdsMLNullIfExpression> nullIfExpr, Option<TdsFieldDrop> dropStatement)
        {
            return new TdsMLField(point, field, fieldName, fieldStatement, nullIfExpr, dropStatement);
        }

        /// <summary>
        /// Combines the start position and the data type as given and builds no tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLFieldStatement MLFieldStatement(TdsStartPosition startPosition, TdsDataType dataType)
        {
            return CreateMLFieldStatement(startPosition, dataType);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLFieldStatement CreateMLFieldStatement(TdsStartPosition startPosition, TdsDataType dataType)
        {
            return new TdsMLFieldStatement(startPosition, dataType);
        }

        /// <summary>
        /// Wraps an existing common filler node without adding any token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLFiller MLFiller(TdsCommonFiller filler)
        {
            return CreateMLFiller(filler);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLFiller CreateMLFiller(TdsCommonFiller filler)
        {
            return new TdsMLFiller(filler);
        }

        /// <summary>
        /// A null commonImport is replaced by Instance.CommonImport() called with no arguments, so
        /// the node always holds an import part.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLImport MLImport(TdsCommonImport commonImport = null)
        {
            return CreateMLImport(commonImport ?? Instance.CommonImport());
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLImport CreateMLImport(TdsCommonImport commonImport)
        {
            return new TdsMLImport(commonImport);
        }

        /// <summary>
        /// layoutname is required. indicators is optional and goes through Option.New, and a null
        /// point uses mLLayoutPointDefaultValue.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLLayout MLLayout(TdsIdent layoutname, bool? point = null, TdsContinueIfOrIndicators indicators = null, Comments comments = default(Comments))
        {
            return CreateMLLayout(
                ((point.HasValue) ? point.Value : mLLayoutPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Layout, comments),
                layoutname,
                Option.New<TdsContinueIfOrIndicators>(indicators));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLLayout CreateMLLayout(Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsContinueIfOrIndicators> indicators)
        {
            return new TdsMLLayout(point, layout, layoutname, indicators);
        }

        /// <summary>
        /// Takes a keyword value rather than a token. Instance.LeadingOrTrailingKeyword turns it
        /// into a token with the comments before the node wraps it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLLeadingOrTrailing MLLeadingOrTrailing(LeadingOrTrailingKeyword leadingOrTrailingKeyword, Comments comments = default(Comments))
        {
            return CreateMLLeadingOrTrailing(Instance.LeadingOrTrailingKeyword(leadingOrTrailingKeyword, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLLeadingOrTrailing CreateMLLeadingOrTrailing(TdsLeadingOrTrailingKeyword leadingOrTrailingKeyword)
        {
            return new TdsMLLeadingOrTrailing(leadingOrTrailingKeyword);
        }

        /// <summary>
        /// Builds the optional Point operator followed by the Logdata keyword; a null point uses
        /// mLLogDataPointDefaultValue.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLLogData MLLogData(bool? point = null, Comments comments = default(Comments))
        {
            return CreateMLLogData(
                ((point.HasValue) ? point.Value : mLLogDataPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Logdata, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLLogData CreateMLLogData(Option<TdsOperator> point, TdsKeyword logdata)
        {
            return new TdsMLLogData(point, logdata);
        }

        /// <summary>
        /// Builds the optional Point operator followed by the Logmech keyword; a null point uses
        /// mLLogMechPointDefaultValue.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLLogMech MLLogMech(bool? point = null, Comments comments = default(Comments))
        {
            return CreateMLLogMech(
                ((point.HasValue) ? point.Value : mLLogMechPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
                Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Logmech, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLLogMech CreateMLLogMech(Option<TdsOperator> point, TdsKeyword logmech)
        {
            return new TdsMLLogMech(point, logmech);
        }

        /// <summary>
        /// A null logOff is replaced by Instance.CommonLogOff() with no arguments, the same way
        /// MLImport fills in a missing import part.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsMLLogOff MLLogOff(TdsCommonLogOff logOff = null)
        {
            return CreateMLLogOff(logOff ?? Instance.CommonLogOff());
        }

        /// <summary>
        /// Wraps the common log-off node that MLLogOff supplied or created.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsMLLogOff CreateMLLogOff(TdsCommonLogOff logOff)
        {
            return new TdsMLLogOff(logOff);
        }
    }
}
