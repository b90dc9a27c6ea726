/*
 * Classifies Oracle PL/SQL function definitions for translation: whether one returns a custom type
 * from the given type declarations, and whether its body holds several statements. Each public
 * check returns false unless the node is an OraPlFunctionDefinition. The table check compares the
 * return type's name with the resolved custom type symbols. The statement checks count the
 * statements of a declare-section body.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Utilities
{
    [Export("PlProcedureContract", typeof(IOracleFunctionInfoCollector))]
    public class OraPlFunctionInfoCollector : IOracleFunctionInfoCollector
    {
        public bool IsTableValueFunction<T>(T node, IAnsiSymbolResolver symbolResolver, List<SqlCreateType> types)
            where T : ISqlFunctionDefinition
        {
            if (node is not OraPlFunctionDefinition functionDefinition)
            {
                return false;
            }

            foreach (var type in types)
            {
                // Declared types the resolver doesn't know as top-level custom types are skipped.
                var customOrTableType = symbolResolver.GetSymbol<SqlTopLevelCustomTypeSymbol>(type.TypeName.GetName());

                if (customOrTableType != null)
                {
                    var returnType = functionDefinition.GetHeading().ReturnClause.ReturnsType as SqlReturnsDataType;

                    // Names are compared ignoring case under the current culture; the first
                    // matching type ends the loop with true.
                    if (returnType is not null
                        && customOrTableType.ObjectName.Equals(GetReturnType(returnType), StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
                
            }

            return false;
        }

        public bool IsMultiStatUdf<T>(T node) where T : ISqlFunctionDefinition
        {
            if (node is not OraPlFunctionDefinition functionDefinition)
            {
                return false;
            }

            return CheckMultiStatUdfBody(functionDefinition.RoutineBody.GetValueOrDefault());
        }

        public bool IsMultiStatUdtf<T>(T node) where T : ISqlFunctionDefinition
        {
            if (node is not OraPlFunctionDefinition functionDefinition)
            {
                return false;
            }

            var routineBody = functionDefinition.RoutineBody.Value;

            if (routineBody is OraPlRoutineBody body
                && body.SourceBody is OraPlProcedureDeclareSectionBody sourceBody)
            {
                return CheckMultiStatUdtfBody(sourceBody);
            }

            return false;
        }

        private string GetReturnType(SqlReturnsDataType node)
        {
            // Only user-defined return types have a name to compare; any other data type gives an
            // empty string.
            if (node.DataType is SqlUserDefinedType userDefinedTypeNode)
            {
                return userDefinedTypeNode.TypeName.GetName();
            }

            return string.Empty;
        }

        private bool CheckMultiStatUdfBody(SqlRoutineBody node)
        {
            if (node is not OraPlRoutineBody body)
            {
                return false;
            }

            var stats = (body.SourceBody as OraPlProcedureDeclareSectionBody)?.Body.Stats;

            // Example: two statements give true and one gives false; a body that isn't a
            // declare-section body also gives false.
            return stats != null ? stats.Count > 1: false;
        }

        private bool CheckMultiStatUdtfBody(OraPlProcedureDeclareSectionBody node)
        {
            var stats = node.Body.Stats;

            if(stats.IsEmpty)
            {
                return false;
            }            

            // Three or more statements always count; with one or two, the result depends only on
            // whether the first statement is control-of-flow.
            if (stats.Count > 2)
            {
                return true;
            }

            return CheckNestedStatemnts(stats);            
        }

        private bool CheckNestedStatemnts(Zenletia.Common.AST.ISequence<ISqlStatement> stats)
        {
            // The cast expects each element to be an OraStat; an empty sequence gives null and so
            // false.
            var firstStat = (OraStat)stats.FirstOrDefault();

            return firstStat?.Stat is ISqlControlOfFlowStatement;
        }
    }
}
