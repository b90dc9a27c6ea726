/*
 * Classifies Oracle CREATE FUNCTION nodes for conversion. It checks whether the function returns
 * one of the given user-defined types known to the symbol resolver. It also checks whether the
 * PL/SQL declare-section body holds enough statements to count as a multi-statement UDF or UDTF.
 * Any node that is not a SqlCreateFunction gives false, and the class is exported under a named
 * MEF contract.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Utilities
{
    [Export("CommonFunctionContract", typeof(IOracleFunctionInfoCollector))]
    public class OraCreateFunctionInfoCollector : IOracleFunctionInfoCollector
    {
        public bool IsTableValueFunction<T>(T node, IAnsiSymbolResolver symbolResolver, List<SqlCreateType> types) where T : ISqlFunctionDefinition
        {
            if (node is not SqlCreateFunction function)
            {
                return false;
            }

            foreach (var type in types)
            {
                // Only types that resolve to a top-level custom type symbol are compared. The
                // returned type name must equal the symbol's object name, ignoring case.
                var symbol = symbolResolver.GetSymbol<SqlTopLevelCustomTypeSymbol>(type.TypeName.GetName(NameFormat.Concat));
                if (symbol != null)
                {
                    var returnType = function.ReturnsClause.Value.ReturnsType as SqlReturnsDataType;
                    if (returnType != null && symbol.ObjectName.Equals(GetReturnType(returnType), System.StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsMultiStatUdf<T>(T node) where T : ISqlFunctionDefinition
        {
            // Counts top-level statements of the declare-section body: two give true, one gives
            // false.
            return node is SqlCreateFunction function && CheckMultiStatUdfBody(function.Body.GetValueOrDefault());
        }

        public bool IsMultiStatUdtf<T>(T node) where T : ISqlFunctionDefinition
        {
            if (node is SqlCreateFunction function && function.Body.Value is OraPlRoutineBody plBody)
            {
                return CheckMultiStatUdtfBody(plBody);
            }

            return false;
        }

        private string GetReturnType(SqlReturnsDataType node)
        {
            if (node.DataType is SqlUserDefinedType type)
            {
                return type.TypeName.GetName();
            }

            return string.Empty;
        }

        private bool CheckMultiStatUdfBody(SqlRoutineBody node)
        {
            if (node is OraPlRoutineBody plBody && plBody.SourceBody is OraPlProcedureDeclareSectionBody declare)
            {
                return declare.Body.Stats.Count > 1;
            }

            return false;
        }

        private bool CheckMultiStatUdtfBody(SqlRoutineBody node)
        {
            if (node is OraPlRoutineBody plBody && plBody.SourceBody is OraPlProcedureDeclareSectionBody declare)
            {
                var stats = declare.Body.Stats;
                if (stats.IsEmpty)
                {
                    return false;
                }

                // An empty body gives false and more than two statements give true. With one or
                // two statements the result depends on the first one: a loop followed by RETURN
                // counts only because the loop is a control-of-flow statement.
                return stats.Count > 2 ? true : CheckNestedStatemnts(stats);
            }

            return false;
        }

        private bool CheckNestedStatemnts(ISequence<ISqlStatement> stats)
        {
            return ((OraStat)stats.FirstOrDefault())?.Stat is ISqlControlOfFlowStatement;
        }
    }
}
