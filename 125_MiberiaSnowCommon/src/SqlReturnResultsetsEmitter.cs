using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.Linq;
namespace Miberia.Snow.Common

{
    /// <summary>
    /// This class contains the necessary logic to generate the return statement for multiple resultsets.
    /// </summary>
    public class SqlReturnResultsetsEmitter
    {
        /// <summary>
        /// Shared singleton emitters; every statement in this class is built through them rather
        /// than constructed directly.
        /// </summary>
        protected static readonly SfEmit Sf = SfEmit.Instance;
        protected static readonly SqlEmit Sql = SqlEmit.Instance;
        /// <summary>
        /// The tbl_nm constant used to refer to the temporal table reference.
        /// </summary>
        protected const string TblNmConst = "tbl_nm";
        public const string ReturnArrayVariable = "return_arr";
        private const string ArrayConstructConst = "array_construct";
        private const string BindedTblName = ":tbl_nm";
        private const string ResultsetConst = "'RESULTSET_'";
        private const string ArrayAppendConst = "array_append";

        /// <summary>
        /// Adds a declaration variable for multiple resultsets, in this case an array variable is needed.
        /// </summary>
        /// <param name="declarationStatementList">The list of statements where we are going to add the declaration.</param>
        public static void AddMultipleResultsetsDeclarationVariables(List<SqlDeclarationItemWithSemiColon> declarationStatementList)
        {
            // ARRAY_CONSTRUCT with no arguments yields an empty array, so the first append starts
            // from an empty list instead of null.
            var arrayConstructFunction = Sql.FunctionExpr(
                            Sql.SingleNameExpr(Sql.Ident(ArrayConstructConst)), 
                            null);
            //The return arr variable is declared, to receive all the result sets 
            var declareReturnArrayVariable = Sql.LocalVariableDeclare(
                Sql.NameList(new List<SqlName> { Sql.SimpleName(Sql.Ident(ReturnArrayVariable)) }),
                Sql.DataTypeAttribute(
                    Sf.ArrayType()
                ),
                 Sql.LocalVariableAssignExpression(
                    Sql.AssignEqual(
                        Sql.AssignOperator(AssignOperators.Equal)),
                    arrayConstructFunction)
            );
            // The declaration must precede any statement from EmitTemporalTableArrayAppend, which
            // reads and reassigns return_arr.
            declarationStatementList.Add(Sql.DeclarationItemWithSemiColon(declareReturnArrayVariable));
        }
        /// <summary>
        /// This function emits the SQL return statement that returns the array holding the result sets.
        /// </summary>
        public static SfStat EmitReturnStatForMultipleResultsets()
        {
            // Returns the variable declared by AddMultipleResultsetsDeclarationVariables; emitting
            // this without that declaration references an undeclared name.
            var returnExpr = Sql.SingleNameExpr(Sql.Ident(ReturnArrayVariable));
            return Sf.Stat(
                Sql.ReturnStatement(returnExpr),
                true
            );
        }
        /// <summary>
        /// This function emits the temporal table declaration used to return result sets.
        /// </summary>
        public static SqlStat EmitTemporalTableDeclaration (ISqlQuery query, string identifier = "")
        {
            // An empty or null identifier falls back to tbl_nm, matching the default of
            // EmitTemporalTableNameAsignment so both refer to the same variable.
            var template = TblNmConst; 
            if (!string.IsNullOrEmpty(identifier))
            {
                template = identifier;
            }
            // We create the identifier using the :tbl_nm template and
            // we rename the resultset with the :tbl_nm binded variable.
            var identifierName = Sf.IdentifierName(Sql.SingleNameExpr(Sql.Ident(":" + template)));
            //The name is used as a select subquery to retrieve the source table,
            var fromAsClause = Sql.AsSubqueryClause(Sql.SubQuery(query), aas: true);
            //The temporal table is declared with an unique identifier, and the source table attributes that matches the query.
            var createStatement = Sql.CreateTable(
            Sql.CreateTableStart(Sql.OrReplace(), Sf.TableScope()),
            identifierName,
            tableContentsSource: fromAsClause
            );
            // The table name is bound at run time from the variable, so the name assignment must
            // be emitted before this statement.
            return Sf.Stat(createStatement, true);
        }

        /// <summary>
        /// This function emits the array append call, with the temporal table reference as an arrgument.
        /// </summary>
        public static SqlStat EmitTemporalTableArrayAppend(string identifier = "")
        {
            // The colon makes the argument a bound variable reference; the default ":tbl_nm" must
            // stay in step with TblNmConst.
            if (!string.IsNullOrEmpty(identifier))
            {
                identifier = ":" + identifier;
            }
            else
            {
                identifier = BindedTblName;
            }
            var arguments = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.SingleNameExpr(Sql.Ident(ReturnArrayVariable))),
                Sql.Argument(Sql.SingleNameExpr(Sql.Ident(identifier)))
            });
            var argumentFunction = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(ArrayAppendConst)), arguments);

            // return_arr is reassigned with the appended result, so each call adds one table name
            // in emission order.
            var tempStatement = Sf.AssignStat(Sql.SimpleName(Sql.Ident(ReturnArrayVariable)), argumentFunction);
            return Sf.Stat(tempStatement, true);
        }

        /// <summary>
        /// This function emits the assignment of a unique temporal table name, built from an
        /// uppercase UUID with dashes replaced by underscores, prefixed with RESULTSET_.
        /// </summary>
        public static SqlStat EmitTemporalTableNameAsignment(string variableName = TblNmConst)
        {
            // Function: UUID_STRING()
            var arjUuidFunction = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("UUID_STRING")),null);
            // Explicitly: (UUID_STRING())
            var arjUuidArgList = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(arjUuidFunction) });
            // Function: UPPER(UUID_STRING())
            var upperFunction = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("UPPER")), arjUuidArgList);
            //Literal to replace -
            var dashLiteral = Sql.SingleNameExpr(Sql.Ident("'-'"));
            // The quoted literals are passed as identifiers so they are emitted verbatim, quotes
            // included.
            var underscoreLiteral = Sql.SingleNameExpr(Sql.Ident("'_'"));
            //Arguments to replace expression: replace('-', '_') -. (UPPER(UUID_STRING()))
            var replaceList = new List<SqlArgumentBase> { 
                Sql.Argument(upperFunction), 
                Sql.Argument(dashLiteral), 
                Sql.Argument(underscoreLiteral) 
            };
            var replaceArg = Sql.ArgumentList(replaceList);
            //Build the function replace('-', '_') -. (UPPER(UUID_STRING()))
            var replaceFunction = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("replace".ToUpper())), replaceArg);
            //Append RESULTSET_ to final sql expression.
            var nameExpr = Sql.Concatenation(Sql.SingleNameExpr(Sql.Ident(ResultsetConst)), replaceFunction);
            // Result is RESULTSET_ followed by the uppercase UUID with underscores, so every run
            // gets a distinct table name that is a valid unquoted identifier.
            var tempTblName = Sf.AssignStat(Sql.SimpleName(Sql.Ident(variableName)), nameExpr);
            return Sf.Stat(tempTblName, true);
        }
    }
}
