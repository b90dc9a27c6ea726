/*
 * Builds, as a JavaScript syntax tree, a cursor helper that turns a SQL statement and its binds
 * into an object with OPEN, FETCH, CLOSE and cursor-attribute methods, plus a top-level
 * `outCursorResultNumber` counter set to 0. The class overrides hooks of `CursorHelperGenerator`
 * to supply the parameter lists and the OPEN, FETCH and CLOSE bodies, then appends further methods
 * that it assigns onto `this`. The emitted methods share state through variables named by the name
 * properties (statement object, result set, row count, found flag, open flag, temp table name).
 * OPEN fills that state, FETCH advances it and CLOSE resets it. FETCH, CLOSE, FOUND, NOTFOUND and
 * ROWCOUNT raise the invalid-cursor error unless OPEN has succeeded first.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    using Miberia.Snow.Common;

    /// <summary>
    /// Generator for the `OraToJsContext` flavour of the cursor helper. Callers use the shared
    /// `Instance` and call `AddJsCursorHelper` or `GetCursorHelper` to get the helper statements.
    /// </summary>
    public class OraCursorHelperGenerator : CursorHelperGenerator<OraToJsContext, OraEmbeddedStatementContext>
    {
        /// <summary>
        /// Each code, name and message triple is passed together to `CreateRaiseErrorWithCondition`
        /// or `CreateRaiseError` and emitted as the literal arguments of a `RAISE(code, name,
        /// message)` call. This first triple is used only by OPEN, when the cursor is already open
        /// and is not a ref cursor.
        /// </summary>
        private const int AlreadyOpenErrorCode = -6511;
        private const string AlreadyOpenErrorName = "CURSOR_ALREADY_OPEN";
        private const string AlreadyOpenErrorMessage = "cursor already open";
        /// <summary>
        /// Raised by FETCH when the record's key count differs from the statement's column count.
        /// Also raised by FETCH_BULK_COLLECT_INTO when the number of target variables differs from
        /// that column count.
        /// </summary>
        private const int RowMismatchErrorCode = -6504;
        private const string RowMismatchErrorName = "ROWTYPE_MISMATCH";
        private const string RowMismatchErrorMessage = "Return types of Result Set variables or query do not match";
        /// <summary>
        /// Raised when the open flag is falsy. FETCH and CLOSE raise it as a guarding statement;
        /// FOUND, NOTFOUND and ROWCOUNT raise it as the else branch of a conditional.
        /// </summary>
        private const int InvalidCursorErrorCode = -1001;
        private const string InvalidCursorErrorName = "INVALID_CURSOR";
        private const string InvalidCursorErrorMessage = "invalid cursor";

        /// <summary>
        /// Lazily created shared instance. It is built on the first read of `Instance` and the same
        /// object is returned afterwards.
        /// </summary>
        private static OraCursorHelperGenerator instance;
        public static OraCursorHelperGenerator Instance
        {
            get
            {
                // Assigns and returns in one expression when the field is still null; otherwise
                // returns the existing instance.
                return instance == null ? instance = new OraCursorHelperGenerator() : instance;
            }
        }

        /// <summary>
        /// These strings become identifiers in the generated JavaScript. Every builder here reads
        /// them through these properties, so changing one renames every emitted reference
        /// consistently. Because they override base properties, base-built code that reads them
        /// emits the same names.
        /// </summary>
        protected override string StatementObjVar { get; set; } = "statementObj";
        protected override string ResultSetObjVar { get; set; } = "result_set";
        protected override string TotalRowCountVar { get; set; } = "total_rows";
        protected override string IsOpenVar { get; set; } = "ISOPEN";
        protected override string ResultSetTableVar { get; set; } = "result_set_table";
        /// <summary>
        /// These two names are specific to this generator. `CreateCursorVarDeclarationsList` adds
        /// both to the helper's variable declarations, OPEN resets the row count, FETCH updates
        /// both, and FOUND, NOTFOUND and ROWCOUNT read them.
        /// </summary>
        protected string RowCountVar { get; set; } = "row_count";
        protected string FoundVar { get; set; } = "found";

        /// <summary>
        /// Appends the helper declaration, then `outCursorResultNumber = 0`, to the target slot in
        /// that order. The counter is incremented by the temp-table naming in
        /// `CreateIfNotResultSetTable`, so every out cursor created in the same script run gets a
        /// distinct table suffix.
        /// </summary>
        public override void AddJsCursorHelper(IBuilderSlot target, OraToJsContext ctx)
        {
            TargetUtils.Add(target, CreateCursorHelperDeclaration());
            var myJsVarStat = JsHelperGenerator.Js
                .VarStat(
                    Sequence.Create<JSVarDecl, JSComma>(new List<JSVarDecl>
                    {
                        JsHelperGenerator.Js.VarDeclarator("outCursorResultNumber", JsHelperGenerator.Js.Literal(0))
                    }),
                    true);
            TargetUtils.Add(target, myJsVarStat);
        }

        /// <summary>
        /// Builds the same two statements as `AddJsCursorHelper`, in the same order, but returns
        /// them instead of adding them to a slot.
        /// </summary>
        public IEnumerable<JSStat> GetCursorHelper(OraToJsContext ctx)
        {
            var myStatment1 = CreateCursorHelperDeclaration();
            var myJsVarStat = JsHelperGenerator.Js
                .VarStat(
                    Sequence.Create<JSVarDecl, JSComma>(new List<JSVarDecl>
                    {
                        JsHelperGenerator.Js.VarDeclarator("outCursorResultNumber", JsHelperGenerator.Js.Literal(0))
                    }),
                    true);

            return new JSStat[]
            {
                myStatment1,
                myJsVarStat
            };
        }

        #region JS Helper
        /// <summary>
        /// The emitted helper takes four arguments. `stmt` is the default query. `binds` is either
        /// a value or a function that produces binds. `isRefCursor` lets OPEN run again while the
        /// cursor is open. `isOut` makes OPEN materialize the query into a temporary table first.
        /// </summary>
        protected override JSParamList CreateCursorParameterList()
        {
            return JsHelperGenerator.Js.ParamList(
                JsHelperGenerator.Js.Param("stmt"),
                JsHelperGenerator.Js.Param("binds"),
                JsHelperGenerator.Js.Param("isRefCursor"),
                JsHelperGenerator.Js.Param("isOut")
            );
        }

        protected override List<JSStat> CreateCursorHelperBody()
        {
            // Starts from the base statements and appends the extra `this.*` method assignments.
            // Since each is an assignment inside the helper, their order only affects the layout
            // of the emitted body.
            var body = base.CreateCursorHelperBody();
            body.Add(CreateCursorFetchBulkCollectInto());
            body.Add(CreateCursorFound());
            body.Add(CreateCursorNotFound());
            body.Add(CreateCursorRowCount());
            body.Add(CreateCursorIsOpen());
            body.Add(CreateCursorSaveState());
            body.Add(CreateCursorRestoreState());
            body.Add(CreateCursorRowtype());
            return body;
        }

        protected override List<JSVarDecl> CreateCursorVarDeclarationsList()
        {
            // Adds `row_count` and `found` without initializers, so both are undefined until OPEN
            // or FETCH assigns them. While `found` is not a boolean, FOUND and NOTFOUND return
            // null.
            var declarations = base.CreateCursorVarDeclarationsList();
            declarations.Add(JsHelperGenerator.Js.VarDeclarator(RowCountVar));
            declarations.Add(JsHelperGenerator.Js.VarDeclarator(FoundVar));
            return declarations;
        }

        /// <summary>
        /// Builds OPEN. It guards against reopening, resolves the query and binds from the optional
        /// `openParameters`, runs the statement inside a try block, and returns `this` so calls can
        /// be chained.
        /// </summary>
        protected override JSBlock CreateCursorOpenBody()
        {
            var singleBinds = JsHelperGenerator.Js.SingleAccess("binds");
            var singleFinalBinds = JsHelperGenerator.Js.SingleAccess("finalBinds");
            var singleParams = JsHelperGenerator.Js.SingleAccess("parameters");
            // Emits `if (ISOPEN && !isRefCursor) RAISE(...)`. A ref cursor may therefore be
            // reopened without closing, while an ordinary cursor must be closed first.
            var ifIsOpen = CreateRaiseErrorWithCondition(
                condition: JsHelperGenerator.Js.And(
                    JsHelperGenerator.Js.SingleAccess(IsOpenVar),
                    JsHelperGenerator.Js.Not(JsHelperGenerator.Js.SingleAccess("isRefCursor"))
                ),
                code: AlreadyOpenErrorCode,
                name: AlreadyOpenErrorName,
                message: AlreadyOpenErrorMessage
            );
            // Emits `var finalStmt = openParameters && openParameters.query || stmt`. For example,
            // `OPEN()` with no argument leaves `openParameters` undefined, so the helper's own
            // `stmt` is used.
            var finalStmtDecl = JsHelperGenerator.Js.VarDeclarator(
                "finalStmt",
                GetOpenParameterValue("query", JsHelperGenerator.Js.SingleAccess("stmt"))
            );
            // Emits `var parameters = openParameters && openParameters.binds || []`. Any falsy
            // binds value, including a missing one, becomes an empty array.
            var parametersDecl = JsHelperGenerator.Js.VarDeclarator(
                "parameters",
                GetOpenParameterValue("binds", JsHelperGenerator.Js.ArrayLiteral())
            );
            // Emits `var finalBinds = binds instanceof Function ? binds(...parameters) : binds`.
            // For example, with `binds = (a, b) => [a, b]` and `openParameters.binds = [1, 2]`,
            // `finalBinds` becomes `[1, 2]`.
            var finalBindsDecl = JsHelperGenerator.Js.VarDeclarator(
                "finalBinds",
                JsHelperGenerator.Js.Cond(
                    JsHelperGenerator.Js.InstanceOf(singleBinds, JsHelperGenerator.Js.SingleAccess("Function")),
                    JsHelperGenerator.Js.Call(
                        singleBinds,
                        JsHelperGenerator.Js.Spread(JsHelperGenerator.Js.SingleAccess("parameters"))
                    ),
                    singleBinds
                )
            );
            // Emits `finalBinds = finalBinds || parameters`, so a falsy non-function `binds` falls
            // back to the open-time binds. For example, `binds` undefined and
            // `openParameters.binds = [5]` gives `[5]`.
            var copyOpenParameters = JsHelperGenerator.Js
                .ExpressionStat(
                    JsHelperGenerator.Js.Assign(
                        singleFinalBinds,
                        JsHelperGenerator.Js.Or(
                            singleFinalBinds,
                            singleParams
                        )
                    )
                );

            // The order matters. The already-open check runs before any state changes, and the
            // three declarations precede the try block because it reads `finalStmt` and
            // `finalBinds` and may reassign `finalStmt`.
            return JsHelperGenerator.Js.Block(Sequence.Create(new List<JSStat>
            {
                ifIsOpen,
                JsHelperGenerator.Js.VarStat(finalStmtDecl),
                JsHelperGenerator.Js.VarStat(parametersDecl),
                JsHelperGenerator.Js.VarStat(finalBindsDecl),
                copyOpenParameters,
                CreateTryCatchOpenBody(),
                JsHelperGenerator.Js.Return(JsHelperGenerator.Js.This())
            }));
        }

        /// <summary>
        /// OPEN takes one optional object whose `query` and `binds` members override the helper's
        /// defaults.
        /// </summary>
        protected override JSParamList CreateOpenParameters()
        {
            return JsHelperGenerator.Js.ParamList(JsHelperGenerator.Js.Param("openParameters"));
        }

        /// <summary>
        /// FETCH takes an optional `record` object. Its existing keys name the fields that receive
        /// the fetched columns, by position.
        /// </summary>
        protected override JSParamList CreateFetchParameters()
        {
            return JsHelperGenerator.Js.ParamList(JsHelperGenerator.Js.Param("record"));
        }

        /// <summary>
        /// `recordKeys` is declared first because the row-mismatch check reads it. The open check
        /// runs before the mismatch check, which calls `getColumnCount` on the statement object. A
        /// successful fetch returns true inside `IfFetchSuccessful`; otherwise execution falls
        /// through to `return false`.
        /// </summary>
        protected override JSBlock CreateFetchBody()
        {
            var statements = new List<JSStat> {
                CreateDeclarationRecordKeys(),
                ResetSelfRes(),
                CreateRaiseErrorWithCondition(JsHelperGenerator.Js.Not(JsHelperGenerator.Js.SingleAccess(IsOpenVar)), InvalidCursorErrorCode, InvalidCursorErrorName, InvalidCursorErrorMessage),
                CreateRaiseErrorWithCondition(CreateFetchRowMismatchValidation(), RowMismatchErrorCode, RowMismatchErrorName, RowMismatchErrorMessage),
                AssignFetchToRes(),
                IfFetchSuccessful(),
                JsHelperGenerator.Js.Return(JsHelperGenerator.Js.Literal(false))
            };
            return JsHelperGenerator.Js.Block(statements);
        }

        /// <summary>
        /// Emits an assignment of `fetch(statementObj, result_set)` to the base-provided result
        /// slot, which `IfFetchSuccessful` and the record-copy loop then read.
        /// </summary>
        protected override JSStat AssignFetchToRes()
        {
            var argList = JsHelperGenerator.Js.ArgList(JsHelperGenerator.Js.SingleAccess(StatementObjVar), JsHelperGenerator.Js.SingleAccess(ResultSetObjVar));
            return JsHelperGenerator.Js
                .ExpressionStat(
                    JsHelperGenerator.Js
                        .Assign(
                            SelfResSingleAccess(),
                            JsHelperGenerator.Js.Call(
                                JsHelperGenerator.Js.SingleAccess("fetch"),
                                argList
                            )
                        )
                );
        }

        /// <summary>
        /// CLOSE raises the invalid-cursor error unless the cursor is open, resets the six state
        /// variables through the base helper, and then clears the open flag. A second CLOSE in a
        /// row therefore raises.
        /// </summary>
        protected override JSBlock CreateCursorCloseBody()
        {
            var statements = new List<JSStat> {
                CreateRaiseErrorWithCondition(JsHelperGenerator.Js.Not(JsHelperGenerator.Js.SingleAccess(IsOpenVar)), InvalidCursorErrorCode, InvalidCursorErrorName, InvalidCursorErrorMessage),
                ResetCursorVariables(
                    StatementObjVar,
                    ResultSetObjVar,
                    TotalRowCountVar,
                    ResultSetTableVar,
                    RowCountVar,
                    FoundVar),
                AssignBooleanLiteral(IsOpenVar, false),
            };
            return JsHelperGenerator.Js.Block(statements);
        }
        #endregion

        #region Private
        /// <summary>
        /// On success it sets `found` to true, increments `row_count` and copies the row into
        /// `record` when one was given, then returns true. On failure it only sets `found` to
        /// false. Since OPEN resets `row_count` to 0, ROWCOUNT reports the number of successful
        /// fetches since the last OPEN.
        /// </summary>
        private JSStat IfFetchSuccessful()
        {
            var thenBlock = JsHelperGenerator.Js.Block(
                AssignBooleanLiteral(FoundVar, true),
                JsHelperGenerator.Js.ExpressionStat(
                    JsHelperGenerator.Js.Inc(
                        JsHelperGenerator.Js.SingleAccess(RowCountVar)
                    )
                ),
                IfRecordKeysLoop(),
                JsHelperGenerator.Js.Return(
                    JsHelperGenerator.Js.Literal(true)
                )
            );
            var elseStatement = JsHelperGenerator.Js.Else(
                AssignBooleanLiteral(FoundVar, false)
            );
            return JsHelperGenerator.Js.If(FetchSuccessfulValidation(), thenBlock, elseStatement);
        }

        /// <summary>
        /// Emits a loop that assigns `record[recordKeys[i]] = res[i]` for `i` from 0 to
        /// `res.length`, so columns map to keys by `Object.keys` order. For example, `record = {a:
        /// null, b: null}` with a fetched row `[10, 20]` gives `a = 10` and `b = 20`.
        /// </summary>
        private JSStat IfRecordKeysLoop()
        {
            var i = "i";
            var recordKeysSignleAccess = JsHelperGenerator.Js.SingleAccess("recordKeys");
            var iSignleAccess = JsHelperGenerator.Js.SingleAccess(i);
            var setColumnWithValue =
                    JsHelperGenerator.Js
                        .ExpressionStat(
                            JsHelperGenerator.Js
                                .Assign(
                                    JsHelperGenerator.Js.ExprElementAccess(
                                        JsHelperGenerator.Js.SingleAccess("record"),
                                        JsHelperGenerator.Js.ExprElementAccess(
                                            recordKeysSignleAccess,
                                            iSignleAccess
                                        )
                                    ),
                                    JsHelperGenerator.Js.ExprElementAccess(
                                        SelfResSingleAccess(),
                                        iSignleAccess
                                    )
                                )
                        );
            var forStatement = JsHelperGenerator.Js
                .ForVar(VarDeclarationKeyword.Let, i,
                        JsHelperGenerator.Js.Literal(0),
                        JsHelperGenerator.Js.Lt(
                            iSignleAccess,
                            JsHelperGenerator.Js
                                .ExprMemberAccess(
                                    SelfResSingleAccess(),
                                    "length"
                                )
                        ),
                        JsHelperGenerator.Js.Inc(iSignleAccess),
                        JsHelperGenerator.Js.Block(
                            setColumnWithValue
                        )
                );

            // When a record is given, this block returns true after the row has been copied.
            return JsHelperGenerator.Js
                .If(recordKeysSignleAccess,
                JsHelperGenerator.Js.Block(
                    forStatement,
                    JsHelperGenerator.Js.Return(
                        JsHelperGenerator.Js.Literal(
                            true
                        )
                    )

                ));
        }

        /// <summary>
        /// Emits `var recordKeys = record ? Object.keys(record) : undefined`. When no record is
        /// passed, `recordKeys` is undefined, which makes both the mismatch check and the copy loop
        /// skip.
        /// </summary>
        private JSStat CreateDeclarationRecordKeys()
        {
            var record = JsHelperGenerator.Js.SingleAccess("record");
            var objectKeysMember = JsHelperGenerator.Js
                .ExprMemberAccess(
                    JsHelperGenerator.Js.SingleAccess("Object"),
                    "keys"
                );
            var objectKeysCall = JsHelperGenerator.Js.Call(objectKeysMember, record);
            var conditional = JsHelperGenerator.Js.Cond(
                                        record,
                                        objectKeysCall,
                                        JsHelperGenerator.Js.SingleAccess("undefined")
                                    );
            return JsHelperGenerator.Js.VarStat(JsHelperGenerator.Js.VarDeclarator("recordKeys", conditional));
        }

        /// <summary>
        /// Emits `recordKeys &amp;&amp; recordKeys.length !== statementObj.getColumnCount()`. For
        /// example, a record with three keys against a two-column query yields true and FETCH
        /// raises the rowtype mismatch. With no record the expression is falsy and nothing is
        /// checked.
        /// </summary>
        private JSExpr CreateFetchRowMismatchValidation()
        {
            var singleAccessRecordKeys = JsHelperGenerator.Js.SingleAccess("recordKeys");
            return JsHelperGenerator.Js.And(
                singleAccessRecordKeys,
                JsHelperGenerator.Js.NotEql(
                    JsHelperGenerator.Js.ExprMemberAccess(
                        singleAccessRecordKeys,
                        "length"
                    ),
                    JsHelperGenerator.Js.Call(
                        JsHelperGenerator.Js.ExprMemberAccess(
                            JsHelperGenerator.Js.SingleAccess(StatementObjVar),
                            "getColumnCount"
                        )
                    )
                )
            );
        }

        /// <summary>
        /// Wraps the C# code, name and message as JavaScript literals and delegates to the
        /// expression overload.
        /// </summary>
        private JSExpr CreateRaiseError(int code, string name, string message)
        {
            return CreateRaiseError(
                JsHelperGenerator.Js.Literal(code),
                JsHelperGenerator.Js.Literal(name),
                JsHelperGenerator.Js.Literal(message)
            );
        }

        /// <summary>
        /// Emits `RAISE(code, name, message)`. Taking expressions lets the catch block in OPEN pass
        /// values read from the caught error object.
        /// </summary>
        private JSExpr CreateRaiseError(JSExpr code, JSExpr name, JSExpr message)
        {
            var argList = JsHelperGenerator.Js.ArgList(
                code,
                name,
                message
            );

            return JsHelperGenerator.Js.Call(
                JsHelperGenerator.Js.SingleAccess("RAISE"),
                argList
            );
        }

        /// <summary>
        /// Emits `if (condition) RAISE(...)` with no else branch, so execution simply continues
        /// when the condition is falsy.
        /// </summary>
        private JSStat CreateRaiseErrorWithCondition(JSExpr condition, int code, string name, string message)
        {
            return
                    JsHelperGenerator.Js
                        .If(
                            condition,
                            JsHelperGenerator.Js
                                .ExpressionStat(
                                    CreateRaiseError(code, name, message)
                                )
                        );
        }

        /// <summary>
        /// Emits `openParameters &amp;&amp; openParameters[paramName]`, followed by `||
        /// defaultValue` when a default is given. Any falsy member, such as 0, also falls back to
        /// the default.
        /// </summary>
        private JSExpr GetOpenParameterValue(JSIdent paramName, JSExpr defaultValue = null)
        {
            var openParameters = JsHelperGenerator.Js.SingleAccess("openParameters");
            var memberAccess = JsHelperGenerator.Js
                .ExprMemberAccess(
                    openParameters,
                    paramName
                );
            JSExpr conditional = JsHelperGenerator.Js
                .And(
                    openParameters,
                    memberAccess
            );
            if (defaultValue != null)
            {
                conditional = JsHelperGenerator.Js.Or(conditional, defaultValue);
            }
            return conditional;
        }
        /// <summary>
        /// For an out cursor it first ensures the temp-table prefix exists, then creates the result
        /// table from the current `finalStmt`, and only then rewrites `finalStmt` to `SELECT *
        /// FROM` that table. Swapping the last two steps would build the table from its own select.
        /// </summary>
        private JSIf IfIsOutStatements()
        {
            return JsHelperGenerator.Js.If(
                    JsHelperGenerator.Js.SingleAccess("isOut"),
                    JsHelperGenerator.Js.Block(
                        CreateInsertTempTablePrefixInit(),
                        CreateIfNotResultSetTable(),
                        JsHelperGenerator.Js.ExpressionStat(
                            JsHelperGenerator.Js.Assign(
                                JsHelperGenerator.Js.SingleAccess("finalStmt"),
                                JsHelperGenerator.Js.Plus(
                                    JsHelperGenerator.Js.Literal("SELECT * FROM "),
                                    JsHelperGenerator.Js.SingleAccess(ResultSetTableVar)
                                )
                            ),
                            null
                        )
                    )
                );
        }

        /// <summary>
        /// Emits `row_count = 0`. OPEN runs this only after the statement has executed, inside the
        /// try block.
        /// </summary>
        private JSStat ResetRowCount()
        {
            return JsHelperGenerator.Js
                .ExpressionStat(
                    JsHelperGenerator.Js.Assign(
                        JsHelperGenerator.Js.SingleAccess(RowCountVar),
                        JsHelperGenerator.Js.Literal(0)
                    )
                );
        }

        #region Cursor Helper
        /// <summary>
        /// Emits `this.FETCH_BULK_COLLECT_INTO(variables, limit)`. It raises the rowtype mismatch
        /// when `variables.length` differs from the column count. Each successful `this.FETCH()` is
        /// followed by `FETCH_INTO_COLLECTIONS(variables, res)`. FETCH is called without a record,
        /// so it only updates the result slot, `found` and `row_count`.
        /// </summary>
        private JSStat CreateCursorFetchBulkCollectInto()
        {
            var i = "i";
            var iSingleAccess = JsHelperGenerator.Js.SingleAccess(i);
            var limitSingleAccess = JsHelperGenerator.Js.SingleAccess("limit");
            var variables = JsHelperGenerator.Js.SingleAccess("variables");
            var variablesLengthMemberExpression = JsHelperGenerator.Js
                .ExprMemberAccess(
                    variables,
                    "length"
                );
            var columnCount = JsHelperGenerator.Js.Call(
                JsHelperGenerator.Js
                    .ExprMemberAccess(
                        JsHelperGenerator.Js.SingleAccess(StatementObjVar),
                        "getColumnCount"
                    )
            );
            var ifNotEqual = JsHelperGenerator.Js
                .NotEql(
                    variablesLengthMemberExpression,
                    columnCount
                );
            var resetVariableCall = JsHelperGenerator.Js.ExpressionStat(
                    JsHelperGenerator.Js.Call(
                        JsHelperGenerator.Js.SingleAccess("FETCH_INTO_COLLECTIONS"),
                        JsHelperGenerator.Js.ArgList(variables, SelfResSingleAccess())
                    )
            );
            var iFetch = JsHelperGenerator.Js.Call(
                    JsHelperGenerator.Js
                        .ExprMemberAccess(
                            JsHelperGenerator.Js.This(),
                            "FETCH"
                        )
            );
            // The loop condition is `i < limit && this.FETCH()`, so the limit test short-circuits
            // before fetching. For example, with `limit = 3` and five remaining rows, exactly
            // three rows are fetched and collected.
            var forStatement = JsHelperGenerator.Js
                .ForVar(VarDeclarationKeyword.Let, i, JsHelperGenerator.Js.Literal(0),
                        JsHelperGenerator.Js.And(
                            JsHelperGenerator.Js.Lt(iSingleAccess, limitSingleAccess),
                            iFetch
                        ),
                        JsHelperGenerator.Js.Inc(iSingleAccess), resetVariableCall
                );

            // Without a limit it keeps calling FETCH until it returns false. A `limit` of 0 is
            // falsy and takes this branch too, collecting every remaining row.
            var whileStatement = JsHelperGenerator.Js
                .While(iFetch,
                       resetVariableCall
                );

            var elseStatement = JsHelperGenerator.Js
                .If(limitSingleAccess,
                        JsHelperGenerator.Js
                            .Block(
                                forStatement
                            ),
                        JsHelperGenerator.Js
                            .Else(
                                JsHelperGenerator.Js
                                    .Block(
                                        whileStatement
                                    )
                            )
                );

            var block = JsHelperGenerator.Js.Block(
                CreateRaiseErrorWithCondition(ifNotEqual, RowMismatchErrorCode, RowMismatchErrorName, RowMismatchErrorMessage),
                elseStatement);

            var functionExpr = JsHelperGenerator.Js
                .FunctionExpr(
                    null,
                    null,
                    JsHelperGenerator.Js
                        .ParamList(
                            JsHelperGenerator.Js.Param("variables"),
                            JsHelperGenerator.Js.Param("limit")
                        ),
                    block
                );
            return JsHelperGenerator.Js
                .ExpressionStat(
                    JsHelperGenerator.Js
                        .Assign(
                            JsHelperGenerator.Js
                                .ExprMemberAccess(
                                                JsHelperGenerator.Js.This(),
                                                "FETCH_BULK_COLLECT_INTO"

                                ), functionExpr
                        )
                    );
        }

        /// <summary>
        /// Emits `this.FOUND = () =&gt; ISOPEN ? (typeof(found) === "boolean" ? found : null) :
        /// RAISE(...)`. Before any fetch `found` is undefined, so FOUND returns null rather than
        /// false.
        /// </summary>
        private JSStat CreateCursorFound()
        {
            var typeOfFound = JsHelperGenerator.Js
                .Call(
                    JsHelperGenerator.Js.SingleAccess("typeof"),
                    JsHelperGenerator.Js.ArgList(
                        JsHelperGenerator.Js.SingleAccess(FoundVar)
                    )
                );
            var isFoundValid = JsHelperGenerator.Js
                .Eql(
                    typeOfFound,
                    JsHelperGenerator.Js.Literal("boolean")
                );
            var foundConditional = JsHelperGenerator.Js
                .Cond(
                    isFoundValid,
                    JsHelperGenerator.Js.SingleAccess(FoundVar),
                    JsHelperGenerator.Js.Null()
                );
            var conditionalCheckIfIsNotOpen = JsHelperGenerator.Js
                .Cond(
                    JsHelperGenerator.Js.SingleAccess(IsOpenVar),
                    foundConditional,
                    CreateRaiseError(InvalidCursorErrorCode, InvalidCursorErrorName, InvalidCursorErrorMessage)
                );
            var arrowFunction = JsHelperGenerator.Js
                .ArrowFunction(
                    JsHelperGenerator.Js.ArgList(),
                    (Choice<JSExpr, JSBlock>)conditionalCheckIfIsNotOpen
                );
            return JsHelperGenerator.Js.ExpressionStat(
                JsHelperGenerator.Js.Assign(
                    JsHelperGenerator.Js
                        .ExprMemberAccess(
                                    JsHelperGenerator.Js.This(),
                                    "FOUND"

                        ),
                    arrowFunction
                )
            );
        }

        /// <summary>
        /// Mirrors FOUND but returns `!found`. It also returns null while `found` is not a boolean,
        /// so NOTFOUND before the first fetch is null, not true.
        /// </summary>
        private JSStat CreateCursorNotFound()
        {
            var typeOfFound = JsHelperGenerator.Js
                .Call(
                    JsHelperGenerator.Js.SingleAccess("typeof"),
                    JsHelperGenerator.Js.ArgList(
                        JsHelperGenerator.Js.SingleAccess(FoundVar)
                    )
                );
            var isFoundValid = JsHelperGenerator.Js
                .Eql(
                    typeOfFound,
                    JsHelperGenerator.Js.Literal("boolean")
                );
            var notFound = JsHelperGenerator.Js
                .Not(
                    JsHelperGenerator.Js.SingleAccess(FoundVar)
                );
            var condition = JsHelperGenerator.Js
                .Cond(
                    isFoundValid,
                    notFound,
                    JsHelperGenerator.Js.Null()
                );
            var conditionalCheckIfIsNotOpen = JsHelperGenerator.Js
                .Cond(
                    JsHelperGenerator.Js.SingleAccess(IsOpenVar),
                    condition,
                    CreateRaiseError(InvalidCursorErrorCode, InvalidCursorErrorName, InvalidCursorErrorMessage)
                );
            var arrowFunction = JsHelperGenerator.Js
                .ArrowFunction(
                    JsHelperGenerator.Js.ArgList(),
                    (Choice<JSExpr, JSBlock>)conditionalCheckIfIsNotOpen
                );
            return JsHelperGenerator.Js.ExpressionStat(
                JsHelperGenerator.Js.Assign(
                    JsHelperGenerator.Js
                        .ExprMemberAccess(
                                    JsHelperGenerator.Js.This(),
                                    "NOTFOUND"

                        ),
                    arrowFunction
                )
            );
        }

        /// <summary>
        /// Emits `this.ROWCOUNT = () =&gt; ISOPEN ? row_count : RAISE(...)`. The count is the
        /// number of successful FETCH calls since OPEN reset it.
        /// </summary>
        private JSStat CreateCursorRowCount()
        {
            var conditional = JsHelperGenerator.Js
                .Cond(
                    JsHelperGenerator.Js.SingleAccess(IsOpenVar),
                    JsHelperGenerator.Js.SingleAccess(RowCountVar),
                    CreateRaiseError(InvalidCursorErrorCode, InvalidCursorErrorName, InvalidCursorErrorMessage)
                );
            var arrowFunction = JsHelperGenerator.Js
                .ArrowFunction(
                    JsHelperGenerator.Js.ArgList(),
                    (Choice<JSExpr, JSBlock>)conditional
                );
            return JsHelperGenerator.Js.ExpressionStat(
                JsHelperGenerator.Js.Assign(
                    JsHelperGenerator.Js
                        .ExprMemberAccess(
                                    JsHelperGenerator.Js.This(),
                                    "ROWCOUNT"

                        ),
                    arrowFunction
                )
            );
        }

        /// <summary>
        /// The method name and the open-flag variable both come from `IsOpenVar`, so
        /// `this.ISOPEN()` simply returns the flag. Renaming the property renames both.
        /// </summary>
        private JSStat CreateCursorIsOpen()
        {
            var arrowFunction = JsHelperGenerator.Js
                .ArrowFunction(
                    JsHelperGenerator.Js.ArgList(),
                    (Choice<JSExpr, JSBlock>)JsHelperGenerator.Js.SingleAccess(IsOpenVar)
                );

            return JsHelperGenerator.Js.ExpressionStat(
                JsHelperGenerator.Js.Assign(
                    JsHelperGenerator.Js
                        .ExprMemberAccess(
                                    JsHelperGenerator.Js.This(),
                                    IsOpenVar
                        ), arrowFunction
                )
            );
        }

        /// <summary>
        /// Emits `this.SAVE_STATE = function () { return { tempTable: result_set_table, position:
        /// row_count }; }`. RESTORE_STATE reads the same two values back.
        /// </summary>
        private JSStat CreateCursorSaveState()
        {
            var obj = JsHelperGenerator.Js
                .ObjectLiteral(
                    JsHelperGenerator.Js
                        .NameValuePropertyAssignment(
                            JsHelperGenerator.Js.PropertyName("tempTable"),
                            JsHelperGenerator.Js.SingleAccess(ResultSetTableVar)
                        ),
                    JsHelperGenerator.Js
                        .NameValuePropertyAssignment(
                            JsHelperGenerator.Js.PropertyName("position"),
                            JsHelperGenerator.Js.SingleAccess(RowCountVar)
                        )
                );
            var saveExpr = JsHelperGenerator.Js.FunctionExpr(
                null,
                null,
                null,
                JsHelperGenerator.Js
                    .Block(
                        JsHelperGenerator.Js.Return(
                            obj
                        )
                    )
            );
            return JsHelperGenerator.Js.ExpressionStat(
                    JsHelperGenerator.Js.Assign(
                        JsHelperGenerator.Js
                            .ExprMemberAccess(
                                        JsHelperGenerator.Js.This(),
                                        "SAVE_STATE"

                        ),
                    saveExpr
                )
            );
        }

        /// <summary>
        /// RESTORE_STATE replays a saved position. It stores `tempTable`; when that is truthy it
        /// sets `isOut`, calls OPEN and fetches `position` times. Because the table name is already
        /// set, OPEN skips creating a new table and selects from the saved one. For example,
        /// position 4 means four FETCH calls, leaving `row_count` back at 4 after OPEN reset it to
        /// 0.
        /// </summary>
        private JSStat CreateCursorRestoreState()
        {
            var i = "i";
            var iSignleAccess = JsHelperGenerator.Js.SingleAccess(i);
            var tempTableSingleAccess = JsHelperGenerator.Js.SingleAccess(ResultSetTableVar);

            var forStatement = JsHelperGenerator.Js
                .ForVar(
                    VarDeclarationKeyword.Let,
                    i,
                    JsHelperGenerator.Js.Literal(0),
                    JsHelperGenerator.Js.Lt(
                        iSignleAccess,
                        JsHelperGenerator.Js.SingleAccess("position")
                    ),
                    JsHelperGenerator.Js.Inc(iSignleAccess),
                    JsHelperGenerator.Js
                        .ExpressionStat(
                            JsHelperGenerator.Js.Call(
                                JsHelperGenerator.Js.ExprMemberAccess(
                                    JsHelperGenerator.Js.This(),
                                    "FETCH"
                                )
                            )
                        )
            );

            // OPEN is called with no arguments here. Its already-open guard still applies, so the
            // cursor must be closed, or be a ref cursor, before restoring.
            var ifForStatement = JsHelperGenerator.Js.If(
                tempTableSingleAccess,
                JsHelperGenerator.Js
                    .Block(
                        JsHelperGenerator.Js
                            .ExpressionStat(
                                JsHelperGenerator.Js.Assign(
                                    JsHelperGenerator.Js.SingleAccess("isOut"),
                                    JsHelperGenerator.Js.Literal(true)
                                ),
                                null
                            ),
                        JsHelperGenerator.Js
                            .ExpressionStat(
                                JsHelperGenerator.Js.Call(
                                    JsHelperGenerator.Js.ExprMemberAccess(
                                        JsHelperGenerator.Js.This(),
                                        "OPEN"
                                    )
                                )
                            ),
                        forStatement
                    )
            );

            var functionExpr = JsHelperGenerator.Js
                .FunctionExpr(
                    null,
                    null,
                    JsHelperGenerator.Js
                        .ParamList(
                            JsHelperGenerator.Js.Param("tempTable"),
                            JsHelperGenerator.Js.Param("position")
                        ),
                    JsHelperGenerator.Js
                        .Block(
                            JsHelperGenerator.Js
                                .ExpressionStat(
                                    JsHelperGenerator.Js.Assign(
                                        tempTableSingleAccess,
                                        JsHelperGenerator.Js.SingleAccess("tempTable")
                                    ),
                                    null
                                ),
                            ifForStatement
                        )
                );
            return JsHelperGenerator.Js
                .ExpressionStat(
                    JsHelperGenerator.Js.Assign(
                        JsHelperGenerator.Js
                            .ExprMemberAccess(
                                        JsHelperGenerator.Js.This(),
                                        "RESTORE_STATE"

                        ),
                        functionExpr
                    )
                );
        }

        /// <summary>
        /// Emits `this.ROWTYPE = () =&gt; ROWTYPE(stmt, binds())`. It calls `binds` with no
        /// arguments, so for this method `binds` must be a function.
        /// </summary>
        private JSStat CreateCursorRowtype()
        {
            var argList = JsHelperGenerator.Js
                .ArgList(
                    JsHelperGenerator.Js.SingleAccess("stmt"),
                    JsHelperGenerator.Js
                    .Call(
                           JsHelperGenerator.Js.SingleAccess("binds")
                        )
                );
            var call = JsHelperGenerator.Js
                .Call(
                    JsHelperGenerator.Js.SingleAccess("ROWTYPE"),
                    argList
                );
            var arrowFunction = JsHelperGenerator.Js
                .ArrowFunction(
                    JsHelperGenerator.Js.ArgList(),
                    (Choice<JSExpr, JSBlock>)call
                );
            return JsHelperGenerator.Js
                .ExpressionStat(
                    JsHelperGenerator.Js.Assign(
                        JsHelperGenerator.Js
                            .ExprMemberAccess(
                                        JsHelperGenerator.Js.This(),
                                        "ROWTYPE"

                        ),
                        arrowFunction
                )
            );
        }
        #endregion

        /// <summary>
        /// Emits an `if (!result_set_table)` block. It names the table as `temptable_prefix` plus
        /// the incremented `outCursorResultNumber`, then runs `EXEC` with the create-table SQL and
        /// `{sql: 0}`. An already-set name, as during RESTORE_STATE, skips both steps.
        /// </summary>
        private JSIf CreateIfNotResultSetTable()
        {
            var resultSetTableSingleAccess = JsHelperGenerator.Js.SingleAccess(ResultSetTableVar);
            var emitArgList = JsHelperGenerator.Js.ObjectLiteral(
                JsHelperGenerator.Js.NameValuePropertyAssignment(JsHelperGenerator.Js.PropertyName("sql"), JsHelperGenerator.Js.SimpleLiteralExpr(0))
            );
            var block = JsHelperGenerator.Js.Block(
                JsHelperGenerator.Js.ExpressionStat(
                        JsHelperGenerator.Js
                            .Assign(
                                resultSetTableSingleAccess,
                                JsHelperGenerator.Js
                                    .Plus(
                                        JsHelperGenerator.Js.SingleAccess("temptable_prefix"),
                                        JsHelperGenerator.Js.Inc(JsHelperGenerator.Js.SingleAccess("outCursorResultNumber"))
                                    )
                            )
                ),
                JsHelperGenerator.Js.ExpressionStat(
                    JsHelperGenerator.Js.Call(
                        JsHelperGenerator.Js.SingleAccess("EXEC"),
                        JsHelperGenerator.Js.ArgList(
                            SqlStmtForResultSetExpr(),
                            emitArgList
                        )
                    )
                )
            );
            return JsHelperGenerator.Js
                    .If(
                        JsHelperGenerator.Js.Not(resultSetTableSingleAccess),
                        block
                    );
        }

        /// <summary>
        /// The C# interpolation turns `${{{ResultSetTableVar}}}` into `${result_set_table}`:
        /// doubled braces become single braces around the substituted name. The backtick quote
        /// makes it a JavaScript template, so the table name and `finalStmt` are substituted when
        /// the script runs.
        /// </summary>
        private JSExpr SqlStmtForResultSetExpr()
        {
            return JsHelperGenerator.Js.Literal($"CREATE OR REPLACE TEMPORARY TABLE ${{{ResultSetTableVar}}} AS ${{finalStmt}}", QuoteType.BackTick);
        }

        /// <summary>
        /// The open flag is set only after EXEC succeeds, so a failing statement leaves the cursor
        /// closed. The catch block re-raises the caught error's `code` and `message`, with the
        /// literal name "error".
        /// </summary>
        private JSTry CreateTryCatchOpenBody()
        {
            var errorAccess = JsHelperGenerator.Js.SingleAccess("error");

            var raiseError = CreateRaiseError(
                    JsHelperGenerator.Js.ExprMemberAccess(errorAccess, "code"),
                    JsHelperGenerator.Js.Literal("error"),
                    JsHelperGenerator.Js.ExprMemberAccess(errorAccess, "message")
            );
            return JsHelperGenerator.Js.Try(
                    JsHelperGenerator.Js.Block(
                        IfIsOutStatements(),
                        AssignExecValues(),
                        AssignBooleanLiteral(IsOpenVar, true),
                        ResetRowCount()
                    ),
                    JsHelperGenerator.Js.Catch(
                        "error",
                        JsHelperGenerator.Js
                            .Block(
                                JsHelperGenerator.Js
                                    .ExpressionStat(
                                        raiseError
                                    )
                            )
                    )
            );
        }

        /// <summary>
        /// Emits `if (!temptable_prefix)` and an assignment of a template built from `procname`,
        /// `_TEMP_`, the first element of the session-and-timestamp query's EXEC result, and a
        /// trailing underscore. Once set, the prefix is reused for every later out cursor in the
        /// same run.
        /// </summary>
        private JSStat CreateInsertTempTablePrefixInit()
        {
            var objContext = JsHelperGenerator.Js.ObjectLiteral(
                JsHelperGenerator.Js.NameValuePropertyAssignment(JsHelperGenerator.Js.PropertyName("sql"), JsHelperGenerator.Js.SimpleLiteralExpr(0))
            );
            var getTempTablePrefix = JsHelperGenerator.Js
                    .ExprElementAccess(
                        JsHelperGenerator.Js
                            .Call(
                                    JsHelperGenerator.Js.SingleAccess("EXEC"),
                                    JsHelperGenerator.Js.ArgList(
                                        JsHelperGenerator.Js.Literal("select current_session() || '_' || to_varchar(current_timestamp, 'yyyymmddhh24missss')", QuoteType.BackTick),
                                        objContext
                                    )
                            ),
                        JsHelperGenerator.Js.Literal(0)
                    );

            var procnameSingleAccess = JsHelperGenerator.Js.SingleAccess("procname");
            return JsHelperGenerator.Js
                        .If(
                           JsHelperGenerator.Js.Not(JsHelperGenerator.Js.SingleAccess("temptable_prefix")),
                           JsHelperGenerator.Js
                                .Block(
                                    JsHelperGenerator.Js
                                        .ExpressionStat(
                                            JsHelperGenerator.Js.Assign(
                                                JsHelperGenerator.Js.SingleAccess("temptable_prefix"),
                                                JsHelperGenerator.Js.TemplateLiteral(JsHelperGenerator.Js
                                                                                            .InterpolatedExpression(procnameSingleAccess),
                                                                                     JsHelperGenerator.Js
                                                                                            .InterpolatedText("_TEMP_"),
                                                                                     JsHelperGenerator.Js
                                                                                            .InterpolatedExpression(getTempTablePrefix),
                                                                                     JsHelperGenerator.Js
                                                                                            .InterpolatedText("_"))
                                            )
                                        )
                                )
                       );
        }

        /// <summary>
        /// Emits a destructuring assignment `[result_set, statementObj, total_rows] =
        /// [EXEC(finalStmt, finalBinds, {sql: 0, row: 2}), _RS, _RS.getColumnCount()]`.
        /// `total_rows` therefore receives the value of `_RS.getColumnCount()`.
        /// </summary>
        private JSStat AssignExecValues()
        {
            var resultSetSignleAccess = JsHelperGenerator.Js.SingleAccess(ResultSetObjVar);
            var statementSignleAccess = JsHelperGenerator.Js.SingleAccess(StatementObjVar);
            var totalRowsSignleAccess = JsHelperGenerator.Js.SingleAccess(TotalRowCountVar);

            var retValues = JsHelperGenerator.Js
                            .ArrayLiteral(
                                        resultSetSignleAccess,
                                        statementSignleAccess,
                                        totalRowsSignleAccess
                            );
            var assignExecResult = JsHelperGenerator.Js.SingleAccess("finalStmt");
            var assignExecVariables = JsHelperGenerator.Js.SingleAccess("finalBinds");
            var executeOptions = JsHelperGenerator.Js.ObjectLiteral(
                JsHelperGenerator.Js.NameValuePropertyAssignment(JsHelperGenerator.Js.PropertyName("sql"), JsHelperGenerator.Js.SimpleLiteralExpr(0)),
                JsHelperGenerator.Js.NameValuePropertyAssignment(JsHelperGenerator.Js.PropertyName("row"), JsHelperGenerator.Js.SimpleLiteralExpr(2))
            );
            // JavaScript evaluates array elements left to right, so `_RS` is read only after the
            // EXEC call in the same literal has run.
            var execResultSetSingleAccess = JsHelperGenerator.Js.SingleAccess("_RS");
            var functionStmt = JsHelperGenerator.Js.Call(
                JsHelperGenerator.Js.SingleAccess("EXEC"),
                JsHelperGenerator.Js.ArgList(
                    assignExecResult,
                    assignExecVariables,
                    executeOptions
                )
            );
            var resultSetMemberAccessGetColumnCount = JsHelperGenerator.Js
                            .ExprMemberAccess(
                               execResultSetSingleAccess,
                                "getColumnCount"
                            );
            var columnCountAssign = JsHelperGenerator.Js.Call(resultSetMemberAccessGetColumnCount);
            var execArrayLiteral = JsHelperGenerator.Js.ArrayLiteral(functionStmt, execResultSetSingleAccess, columnCountAssign);
            return JsHelperGenerator.Js
                        .ExpressionStat(
                            JsHelperGenerator.Js
                                .Assign(
                                    retValues,
                                    execArrayLiteral
                                ),
                            null
                        );
        }
        #endregion
    }
}
