/*
 * Rewrites a two-argument TO_TIMESTAMP over a DATE-typed name into the timestamp expression that
 * OraCompoundDateFormatUtils builds from the source value alone, when the format reads the default
 * date rendering. IsApplicable checks the argument shape and format and excludes calls inside an
 * INSERT VALUES constructor. IsDateValued then resolves the source's type. NewNode records a
 * Transformation status on the original call.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using ExceptionHandler = Zenletia.Common.Tools.ExceptionHandler;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof (IExtensibleAstDelegate))]
    public class OraToTimestampOverDateValueReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// High priority sits below the Highest used by the SYSDATE replacer on the same
        /// TO_TIMESTAMP key.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => "TO_TIMESTAMP";

        protected override bool IsApplicable( SqlFunctionExpr node, OraToSnowContext context )
        {
            if ( node.ArgumentList.Arguments.Count != 2 || !OraCompoundDateFormatUtils.HasPlainValueArgument( node ) || !OraCompoundDateFormatUtils.ReadsDefaultDateRendering( node ) )
                return false;

            // Any INSERT ... VALUES ancestor disqualifies the call, however deeply it is nested.
            if ( context.GetParents().HasOfType<SqlInsertValuesConstructor>( context ) )
                return false;

            return IsDateValued( node, context );
        }

        protected override SqlExpr NewNode( SqlFunctionExpr node, OraToSnowContext ctx )
        {
            if ( ctx.OriginalNode is SqlFunctionExpr originalNode )
            {
                AssessmentDecorations.SetMigrationStatus( originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation );
            }

            // Only the first argument is carried over; the format argument is not passed on.
            return OraCompoundDateFormatUtils.BuildDefaultDateRenderingTimestamp(
                node.ArgumentList.Arguments[ 0 ].GetExpression() );
        }

        private static bool IsDateValued( SqlFunctionExpr node, OraToSnowContext context )
        {
            var sourceArg = node.GetArgumentAt( 0 );
            var sourceExpr = sourceArg?.GetExpression();

            // Only a bare name qualifies; literals, calls and expressions return false even if
            // typed DATE, as does a name whose type can't be resolved.
            if ( sourceExpr is not SqlExprName nameExpr
                || !OraCompoundDateFormatUtils.TryResolvePlainValueType( sourceExpr, context, out var sourceType ) )
                return false;

            // Example: a column declared DATE resolves to SqlType.Date and returns true here
            // without a symbol lookup.
            if ( sourceType.HasValue && sourceType.Value == SqlType.Date )
                return true;

            // A user-defined type may still be a column whose declared type is DATE, so the symbol table
            // is checked next.
            if ( !( sourceType.HasValue && sourceType.Value == SqlType.UserDefined ) )
                return false;

            // The key is built from the unquoted name; a null resolver or a missing symbol leaves
            // symbol null and falls through to false.
            var symbol = context.SymbolResolver?.GetSymbol(
                Miberia.Ora.SymbolTable.OraTypeSolver.Instance.KeyFactory.CreateKey(
                    nameExpr.GetName( NameFormat.WithoutQuoteChar ) ) );

            // Only a column symbol counts; any other symbol kind returns false even if its type is
            // DATE.
            if ( symbol is IColumnSymbol columnSymbol
                && columnSymbol.Type?.Value == SqlType.Date )
                return true;

            return false;
        }
    }
}
