/*
 * Helper, exported under its own type, that rewrites table-valued function calls into calls
 * wrapped in TABLE(...). It can also test whether the symbol resolver knows a call as a
 * table-valued function. It looks up a mapped target name through a resolver the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common
{
    [Export(typeof(TableValuedFunctionCallCommonReplacer))]
    public class TableValuedFunctionCallCommonReplacer
    {
        const string Table = "TABLE";
        static SqlEmit Sql => SqlEmit.Instance;

        public SqlTableValuedFunctionCall EmitSfTableValuedFunctionCall(SqlTableValuedFunctionCall node, SqlFunctionExpr functionCall)
        {
            // Builds TABLE(functionCall) with that call as the only argument and carries over
            // node.Options; for example, f(1, 2) becomes TABLE(f(1, 2)).
            return Sql.TableValuedFunctionCall(
                name: Sql.SimpleName(Table),
                argumentList: Sql.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
                {
                    Sql.Argument(functionCall)
                })),
                options: node.Options
            );
        }

        public SqlTableValuedFunctionCall EmitSfTableValuedFunctionCall(SqlTableValuedFunctionCall node, SqlExpr name = null, SqlArgumentList originalArgumentList = null)
        {
            // With no name or argument list given, the inner call reuses the node's simple name
            // and argument list, so only the TABLE wrapper is added.
            var call = Sql.FunctionExpr(
                name ?? Sql.SingleNameExpr(node.Name.GetName(NameFormat.Simple)),
                argumentList: originalArgumentList ?? node.ArgumentList
            );
            return EmitSfTableValuedFunctionCall(node, call);
        }


        public bool IsApplicable(SqlTableValuedFunctionCall node, ToSnowContext context)
        {
            var functionSymbol = context.SymbolResolver
                                        .GetSymbol<ITableValuedFunction>(node);

            return functionSymbol is not null;
        }

        public string GetMappedFunctionName(SqlTableValuedFunctionCall node, Func<string, string> nameResolver)
        {
            var functionNameWithoutRemarks = LiteralEmitterUtils.RemoveMultipleQuotes(node.Name.GetName(NameFormat.Simple));
            var functionNameWithRemarks = LiteralEmitterUtils.RemoveMultipleQuotes(node.Name.GetName(NameFormat.SimpleQualified));

            // Tries the resolver on the simple name, then on the simple-qualified name, both with
            // multiple quotes removed. If both return null, it falls back to the simple name
            // without quote removal.
            return nameResolver(functionNameWithoutRemarks) ?? nameResolver(functionNameWithRemarks) ?? node.Name.GetName(NameFormat.Simple);
        }
    }
}
