using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;

using System.Collections.Generic;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Replaces refcursor out arguments of procedure calls with temp table names
    /// and reopens the cursors over those temp tables.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCallWithRefcursorOutReplacer
        : MultiReplaceAstDelegate<RSStat, RSStat, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High + 1;
        private static RSEmit RS => RSEmit.Instance;

        /// <inheritdoc />
        protected override bool IsApplicable(RSStat node, RSToSnowContext context)
        {
            // Only calls made from inside a procedure body are rewritten, because the temp table
            // name is built from the enclosing procedure's name.
            if ( node.Stat is not SqlCall sqlCall || !context.IsInsideProcedure )
                return false;

            var procedureSymbol = context.SymbolResolver
                .GetSymbol<IProcedureSymbol>(sqlCall.RoutineInvocation.RoutineName, true);
            if (procedureSymbol is null)
                return false;

            // A call is rewritten only if at least one parameter is a refcursor out parameter;
            // calls without one keep their original form.
            return procedureSymbol.GetParameters(context.SymbolResolver.KeyFactory).Any(p => p.IsRefcursorOutParameter());
        }

        /// <inheritdoc />
        protected override RSStat[] NewNodes(RSStat node, RSToSnowContext ctx)
        {
            SqlCall sqlCall = (SqlCall) node.Stat;
            var parameters = ctx.SymbolResolver
                .GetSymbol<IProcedureSymbol>(sqlCall.RoutineInvocation.RoutineName, true)
                .GetParameters(ctx.SymbolResolver.KeyFactory);

            // Null when the call has no argument list; every parameter then falls through without
            // adding an argument, so the revised call is emitted with an empty list.
            var allArgs = sqlCall.RoutineInvocation.ArgumentList.Value?.Arguments;
            var newStatements = new List<RSStat>();
            var newArgs = new List<SqlArgumentBase>();
            var cursorRemappings = new List<(string CursorName, string TempTableName)>();

            // Parameters and arguments are paired by position, so named or reordered arguments are
            // not matched here; extra arguments past the parameter count are dropped from the
            // revised call.
            for (var i = 0; i < parameters.Count; i++)
            {
                if ( parameters[i].IsRefcursorOutParameter()
                     && allArgs is not null
                     && i < allArgs.Count )
                {
                    // This is a refcursor out parameter
                    var varName = allArgs[i].GetVariableName();
                    // An out argument that is not a plain variable has no name to remap, so it is
                    // kept unchanged as an ordinary argument.
                    if ( !string.IsNullOrEmpty(varName) )
                    {
                        // Build temp table name: procedure_name + "_" + param_name
                        var procName = ctx.ProcedureOrFunctionName;
                        // The name uses the calling procedure's name with the caller's variable
                        // name, e.g. "sch.load" and "cur" give "sch_load_cur".
                        var tempTableName = BuildTempTableName(procName, varName);

                        // Replace argument with temp table name literal
                        newArgs.Add(Sql.Argument(
                            Sql.LiteralExpr((SqlLiteral)tempTableName)));

                        // Track remapping for the output cursor statements
                        cursorRemappings.Add((varName, tempTableName));
                        // Skips the copy below so the cursor variable is not passed as well as the
                        // table name.
                        continue;
                    }
                }

                if ( allArgs != null && i < allArgs.Count )
                    newArgs.Add(allArgs[i]);
            }

            // Build revised CALL statement
            var revisedArgList = Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)newArgs);
            var revisedCall = Sql.Call(Sql.RoutineInvocation(sqlCall.RoutineInvocation.RoutineName, revisedArgList));
            // The call must come first so the temp table exists before the cursors below are
            // reopened over it.
            newStatements.Add(RS.Stat(revisedCall));

            // Build output cursor statements for each output variable
            // Use the same temp table name from cursorRemappings - must match what the callee used
            foreach ((var cursorName, var tempTableName) in cursorRemappings)
            {
                newStatements.AddRange(BuildOutputCursorStatements(cursorName, tempTableName));
            }

            return newStatements.ToArray();
        }

        private static string BuildTempTableName(string procedureName, string variableName)
        {
            // Replace dots with underscores for schema-qualified names (e.g., schema.proc -> schema_proc)
            var cleanProcName = procedureName.Replace('.', '_');
            // An empty procedure name yields the bare variable name rather than a leading
            // underscore.
            return !string.IsNullOrEmpty(cleanProcName)
                ? cleanProcName + "_" + variableName
                : variableName;
        }

        private static IEnumerable<RSStat> BuildOutputCursorStatements(string cursorName, string tempTableName)
        {
            // Cursor output logic:
            // 1. Declare cursor for query in temp table
            // 2. Open cursor

            // Statement 1: CURSOR name := (SELECT * FROM IDENTIFIER('tempTableName'))
            var tableOrQueryFactor = Sql.TableOrQueryFactor(
                Sql.SimpleName((SqlIdent)$"IDENTIFIER('{tempTableName}')"));
            // The select list is a bare "*", so the cursor exposes whatever columns the temp table
            // holds.
            var selectBody = Sql.SelectBody(null,
                Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr((SqlIdent)"*")),
                Sequence.Create<SqlSelectBodyClause>(
                    Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(tableOrQueryFactor))));
            var selectQuery = Sql.Select(selectBody);
            var cursorNameRef = Sql.SimpleName((SqlIdent)cursorName);
            // Declared inline because the reopened cursor replaces the variable that was passed as
            // the out argument.
            var cursorDecl = Sf.CursorDeclaration(cursorNameRef, Sql.CursorSetQueryOrName(selectQuery));
            yield return RS.Stat(Sf.InlineDeclaration(cursorDecl));

            // Statement 2: OPEN cursor
            yield return RS.Stat(Sql.OpenStatement(cursorNameRef));
        }
    }

}
