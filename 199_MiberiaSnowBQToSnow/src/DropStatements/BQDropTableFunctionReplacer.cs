/*
 * Turns a BigQuery DROP TABLE FUNCTION into a DROP FUNCTION. It looks the function up by its
 * simple qualified name, and when a symbol is found, each parameter type is run through the
 * BQ->Snow type mapper to form the argument type list. When no symbol is found, it emits a drop
 * without argument types and adds an EWI on the left.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.Snow.BQToSnow.DropStatements
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQDropTableFunctionReplacer : SingleReplaceAstDelegate<BQDropTableFunction, SqlDropFunction, BQToSnowContext>
    {
        private readonly ISqlDataTypeMapper dataTypeMapper;

        [ImportingConstructor]
        public BQDropTableFunctionReplacer([Import("BQ->Snow")] ISqlDataTypeMapper dataTypeMapper)
        {
            this.dataTypeMapper = dataTypeMapper;
        }

        protected override SqlDropFunction NewNode(BQDropTableFunction node, BQToSnowContext ctx)
        {
            // An absent IF EXISTS becomes null, so the generated drop has no IF EXISTS clause.
            var ifExists = node.IfExists.HasValue ? node.IfExists.Value : null;
            var functionName = node.FunctionName;
            // Only one overload is fetched, so for an overloaded name the argument types come from
            // whichever overload the resolver returns.
            IFunctionSymbol foundedMethod = ctx.SymbolResolver.GetAnyOverload<IFunctionSymbol>(functionName.GetName(NameFormat.SimpleQualified));

            if (foundedMethod is null)
            {
                var returnVoid = Sf.DropFunction(
                    ifExists,
                    Sequence.Create<SqlName, SqlComma>(functionName),
                    null);

                EwiProcessor.AddEwiDecoration(
                    returnVoid,
                    ctx,
                    Issues.IssueName.RequiredStoredProcedureBodyReplacementIgnoredForTableFunction,
                    CommentPos.Left);

                return returnVoid;
            }

            // Only ParameterSymbol members count, taken in the order they appear in the symbol's
            // members.
            var argumentTypes = foundedMethod.Symbols
            .OfType<ParameterSymbol>()
            .Select(parameter => dataTypeMapper.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(parameter.Type), ctx))
            .ToList();

            // A function with zero parameters gets null instead of an empty sequence, the same
            // shape as the not-found drop.
            Sequence<SqlDataType, SqlComma> argumentTypesSequence = argumentTypes.Count > 0 ? Sequence.Create<SqlDataType, SqlComma>(argumentTypes) : null;

            return Sf.DropFunction(
                ifExists,
                Sequence.Create<SqlName, SqlComma>(functionName),
                argumentTypesSequence);
        }
    }
}
