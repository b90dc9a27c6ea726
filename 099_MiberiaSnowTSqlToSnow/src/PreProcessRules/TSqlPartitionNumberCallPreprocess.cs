/*
 * Finds partition-number function calls and decides how each call's argument must be converted to
 * fit the partition function's parameter type, then stores that decision on the call node. For
 * each function expression it first works out the USE database in effect for the enclosing
 * statement, because the call is recognised against that database. Statement databases are
 * computed lazily: the first lookup walks the whole container in source order, decorates each
 * statement it reaches, and later lookups read those decorations. Calls that need a conversion are
 * decorated, registered with their file locator and marked ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using SelveDor.Lineage;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlPartitionNumberCallPreprocess
        : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
    {
        /// <summary>
        /// Shared type tables: IntegerTypes and TimestampFamilyTypes decide which argument types
        /// need no conversion or only a cast to date.
        /// </summary>
        private static readonly TSqlMappings Mappings = new();

        protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
        {
            var useDatabase = GetUseDatabase(ctx);
            // The call is resolved within the database chosen by the preceding USE; a node that is
            // not recognised is left untouched.
            if (!TSqlPartitionNumberCall.TryGetFunction(
                node,
                ctx.SymbolResolver,
                useDatabase,
                out var function,
                out var argument))
            {
                return;
            }

            var conversion = GetArgumentConversion(argument, function.ParameterKind, ctx);
            // None means the argument already fits, so nothing is recorded. Unsupported is not
            // None, so such calls still get decorated and ignored below.
            if (conversion == TSqlPartitionNumberArgumentConversion.None)
            {
                return;
            }

            TSqlDecorations.SetPartitionNumberArgumentConversion(node, ctx.ItemInstance, conversion);
            TSqlDecorations.SetPartitionNumberUseDatabase(node, ctx.ItemInstance, useDatabase);
            TSqlDecorations.RegisterPartitionNumberSource(node, ctx.ItemInstance, ctx.CurrentFileLocator);
            node.Ignore(ctx.ItemInstance);
        }

        private static string GetUseDatabase(TSqlPreProcessContext ctx)
        {
            // currentStatement ends as the last TSqlsStat yielded by GetParents and currentScript
            // as the last parent of any kind; they serve as the statement to look up and the
            // container scanned for USE statements.
            TSqlsStat? currentStatement = null;
            Compound? currentScript = null;
            foreach (var parent in ctx.GetParents())
            {
                if (parent is TSqlsStat statement)
                {
                    currentStatement = statement;
                }
                currentScript = parent;
            }

            // With no enclosing statement, or when that statement is itself the outermost parent,
            // there is no container to scan and the result is empty.
            if (currentStatement is null || currentScript is null || ReferenceEquals(currentStatement, currentScript))
            {
                return string.Empty;
            }

            var useDatabase = TSqlDecorations.GetStatementUseDatabase(currentStatement, ctx.ItemInstance);
            // Null means this statement has not been decorated yet, so the container is scanned
            // and the lookup repeated. A statement the scan reaches gets a non-null string, empty
            // before any USE, so it is not scanned for again.
            if (useDatabase is null)
            {
                RecordUseDatabases(currentScript, ctx);
                useDatabase = TSqlDecorations.GetStatementUseDatabase(currentStatement, ctx.ItemInstance) ?? string.Empty;
            }

            return useDatabase;
        }

        private static void RecordUseDatabases(Compound container, TSqlPreProcessContext ctx)
        {
            // Holds the name from the latest USE seen in source order; empty until the first one.
            var currentDatabase = string.Empty;
            var pending = new Stack<Compound>();
            pending.Push(container);

            // The explicit stack gives a depth-first pre-order walk; children are pushed in
            // reverse so they pop in source order.
            while (pending.TryPop(out var node))
            {
                if (node is TSqlsStat statement)
                {
                    // Each statement is decorated with the database in effect before it, so a USE
                    // changes the value only for later statements. Example: USE A; SELECT 1; USE
                    // B; SELECT 2 records empty, A, A, B.
                    TSqlDecorations.SetStatementUseDatabase(statement, ctx.ItemInstance, currentDatabase);
                    if (statement.Statement is TSqlUseStatement useStatement)
                    {
                        currentDatabase = useStatement.Name.GetName(NameFormat.Original);
                    }

                    // The walk does not descend into a statement, so statements nested inside
                    // another statement are not decorated here.
                    continue;
                }

                // Expression subtrees are not searched for statements.
                if (node is SqlExpr)
                {
                    continue;
                }

                var children = new List<Compound>(node.Children());
                for (var i = children.Count - 1; i >= 0; i--)
                {
                    pending.Push(children[i]);
                }
            }
        }

        private static TSqlPartitionNumberArgumentConversion GetArgumentConversion(
            SqlExpr argument,
            TSqlPartitionFunctionParameterKind parameterKind,
            TSqlPreProcessContext ctx)
        {
            // A NULL argument needs no conversion.
            if (argument.IsNullExpression())
            {
                return TSqlPartitionNumberArgumentConversion.None;
            }

            // Undeclared names, or a type that cannot be resolved, make the call Unsupported.
            if (!TSqlPartitionNumberArgumentNames.HasOnlyDeclaredNames(argument, ctx)
                || TSqlPartitionNumberArgumentTypeResolver.GetType(argument, ctx) is not { } type)
            {
                return TSqlPartitionNumberArgumentConversion.Unsupported;
            }

            var conversion = GetConversion(type, parameterKind);
            // A money part would need Round, which conflicts with Truncate, so a numeric argument
            // with money inside is Unsupported.
            if (conversion == TSqlPartitionNumberArgumentConversion.Truncate
                && TSqlPartitionNumberArgumentTypeResolver.HasMoneyInside(argument, ctx))
            {
                return TSqlPartitionNumberArgumentConversion.Unsupported;
            }

            // Every result operand other than the argument itself and NULLs must resolve to a type
            // whose conversion is None or equal to the overall one. Example with an Integer
            // parameter: a numeric argument gives Truncate; an int operand gives None and passes;
            // a money operand gives Round and makes the call Unsupported.
            foreach (var operand in TSqlPartitionNumberArgumentTypeResolver.GetResultOperands(argument))
            {
                if (ReferenceEquals(operand, argument) || operand.IsNullExpression())
                {
                    continue;
                }

                if (TSqlPartitionNumberArgumentTypeResolver.GetOperandType(operand, ctx) is not { } operandType)
                {
                    return TSqlPartitionNumberArgumentConversion.Unsupported;
                }

                var operandConversion = GetConversion(operandType, parameterKind);
                if (operandConversion != TSqlPartitionNumberArgumentConversion.None
                    && operandConversion != conversion)
                {
                    return TSqlPartitionNumberArgumentConversion.Unsupported;
                }
            }

            return conversion;
        }

        /// <summary>
        /// Integer parameters use the integer rules; every other parameter kind is treated as a
        /// date.
        /// </summary>
        private static TSqlPartitionNumberArgumentConversion GetConversion(
            SqlType type,
            TSqlPartitionFunctionParameterKind parameterKind) => parameterKind switch
        {
            TSqlPartitionFunctionParameterKind.Integer => GetIntegerConversion(type),
            _ => GetDateConversion(type)
        };

        /// <summary>
        /// Arms are tried in order: known integer types need nothing, money is rounded, other
        /// numeric types are truncated, and anything else is Unsupported. Money is tested before
        /// numeric, so a type matching both gets Round.
        /// </summary>
        private static TSqlPartitionNumberArgumentConversion GetIntegerConversion(SqlType type) => type switch
        {
            var integerType when Mappings.IntegerTypes.Contains(integerType)
                => TSqlPartitionNumberArgumentConversion.None,
            var money when TSqlPartitionNumberArgumentTypeResolver.IsMoney(money)
                => TSqlPartitionNumberArgumentConversion.Round,
            var numeric when TSqlPartitionNumberArgumentTypeResolver.IsNumeric(numeric)
                => TSqlPartitionNumberArgumentConversion.Truncate,
            _ => TSqlPartitionNumberArgumentConversion.Unsupported
        };

        /// <summary>
        /// DATE passes unchanged, timestamp-family types are cast to date, and other types are
        /// Unsupported.
        /// </summary>
        private static TSqlPartitionNumberArgumentConversion GetDateConversion(SqlType type) => type switch
        {
            SqlType.Date => TSqlPartitionNumberArgumentConversion.None,
            var timestampFamily when Mappings.TimestampFamilyTypes.Contains(timestampFamily)
                => TSqlPartitionNumberArgumentConversion.CastToDate,
            _ => TSqlPartitionNumberArgumentConversion.Unsupported
        };
    }
}
