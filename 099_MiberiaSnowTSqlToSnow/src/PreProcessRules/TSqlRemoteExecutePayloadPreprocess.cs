/*
 * Flags remote EXECUTE ... AT calls inside a stored procedure whose payload is just one local
 * variable that gets its text only from a single literal declaration. The payload's single dynamic
 * SQL branch is printed back to text and reassembled to find a bare variable name. The procedure
 * body is then scanned to check that this variable has exactly one literal declaration and one
 * other use, and a decoration marks the execute node if so.
 */
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlRemoteExecutePayloadPreprocess : BaseSearchAstDelegate<SqlExecute, TSqlPreProcessContext>
    {
        protected override void Visit(SqlExecute node, TSqlPreProcessContext ctx)
        {
            var remoteCall = node.ExecuteBody as TSqlExecuteAtBody;
            var payload = remoteCall?.Argument?.First as TSqlExecuteProcedureArg;
            // Only calls whose first argument is a dynamic SQL block with exactly one branch are
            // considered.
            if (payload?.Value is not SqlDynamicSqlBlockExpr {Branches: { Count: 1}} dynamicExecute) return;

            // Outside a CREATE PROCEDURE there is no body to scan, so no mark is set.
            var procedure = ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx);
            if (procedure == null) return;

            var payloadExpression = dynamicExecute.Branches[0];
            var text = payloadExpression.PrettyPrint(locator: ctx.CurrentFileLocator);

            var tree = DynamicSqlBlockAssembler.From(text);
            // A null name, when the payload is not a bare variable, leaves the node unmarked.
            var variableName = tree.GetBareVarName();
            if (variableName != null && IsNamedOnlyByLiteralDeclaration(procedure, variableName))
                TSqlDecorations.MarkRemotePayloadFixedByDeclaration(node, ctx.ItemInstance);
        }

        static bool IsNamedOnlyByLiteralDeclaration(SqlCreateProcedure procedure, string variableName)
        {
            int textualSources = 0;
            int references = 0;
            foreach (var compound in procedure.DescendentCompounds(false))
            {
                if (compound is TSqlLocalVariableDeclare declaration)
                {
                    if (declaration.VariablesNames.Names.Any(name => IsVariable(name, variableName)))
                    {
                        // A declaration naming several variables, or one with no literal
                        // initializer, rejects the payload outright.
                        if (declaration.VariablesNames.Names.Count != 1 ||
                            declaration.AssignExpression is not {HasValue: true, Value.Value: ISqlLiteral})
                            return false;
                        ++textualSources;
                        // The walk still visits the declaration's own name node, so it is offset
                        // here and can't make the count reach one.
                        --references;
                        continue;
                    }
                }

                // Any other use counts, including SET assignments. For DECLARE @sql = 'x' followed
                // by EXEC (@sql) AT a server, references goes -1, then 0 at the declared name,
                // then 1 at the EXEC, so the call is marked; one more SET or use makes it 2 and
                // fails.
                if (IsVariable(compound, variableName))
                    ++references;
            }

            return textualSources == 1 && references == 1;
        }

        static bool IsVariable(ICompound node, string variableName)
        {
            // Names are compared case-insensitively; nodes of any other type never match.
            string name = node switch
            {
                TSqlAtName expression => expression.GetName(NameFormat.Id),
                TSqlAtNameExpr expression => expression.GetName(NameFormat.Id),
                _ => null
            };
            return string.Equals(name, variableName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
