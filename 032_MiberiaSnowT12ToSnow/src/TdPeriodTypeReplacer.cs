/*
 * Converts Teradata PERIOD types. They become VARCHAR of a computed length with a warning EWI,
 * unless the context keeps PERIOD, the period is being split, or the parent is a temporal column
 * or cast target. CreateTypeSize and CreateType both call GetReturnType, so that one decision
 * drives both size and type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SnowFlakeAst = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdPeriodTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get { yield return (SqlType)TdType.Period; }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            var t12ToSnowContext = context as T12ToSnowReplacerContext;
            // A context that is not a T12ToSnowReplacerContext always keeps PERIOD.
            if (t12ToSnowContext is not null
                && !t12ToSnowContext.UsePeriodDatatype
                && !t12ToSnowContext.PeriodDataTypeShouldBeSplitted
                && (t12ToSnowContext.Parent is not TdTemporalColumn) && (t12ToSnowContext.Parent is not TdCastTargetType))
                return SqlType.Varchar;

            return (SqlType)TdType.Period;
        }

        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            if ((SqlType.Varchar == GetReturnType(type, context)))
            {
                // The length is computed from the current period type and from the replace state's
                // original node, when that node is a period type.
                var vLen = TdToSnowTransformationUtilities.CalculateVarcharSize(
                    type as TdPeriodType,
                    (context as ReplaceState)?.OriginalNode as TdPeriodType);

                return Sql.DataTypeSize(Sql.LiteralPrecision(vLen));
            }
            

            // A kept PERIOD gets no new size.
            return null;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // A kept PERIOD returns the incoming type object unchanged.
            if (GetReturnType(type, ctx) != SqlType.Varchar)
                return (SqlDataType) type;
                

            var vcharT = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), size);
            
            AddEwi(vcharT, ctx, IssueName.WarningPeriodsHandledAsVarchar);

            return vcharT;
        }
    }
}
