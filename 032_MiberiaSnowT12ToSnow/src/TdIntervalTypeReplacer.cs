using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdIntervalTypeReplacer : SqlIntervalReplacer
    {
        [ImportingConstructor]
        public TdIntervalTypeReplacer(
            IMigrationDataService migrationDataService)
            : base(migrationDataService)
        {
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // Admitted variable declarations land as the seconds type.
            if (IsAdmittedVariableType(type, ctx))
                return TdSecondsIntervalEmitter.BuildSecondsType();

            return base.CreateType(type, size, ctx);
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            // An admitted variable declaration's resolved type surfaces as a number type.
            if (IsAdmittedVariableType(type, context))
                return SqlType.Number;

            return base.GetReturnType(type, context);
        }

        /// <summary>
        /// An interval-typed variable declaration under a data type attribute, whose type is
        /// decorated with the <see cref="SecondsIntervalRewriteKind.Declaration"/> rewrite kind,
        /// is rewritten to the seconds type.
        /// </summary>
        private static bool IsAdmittedVariableType(IType type, ToSnowContext ctx)
        {
            // Any other interval falls through to the base interval replacer.
            if (!ctx.ShouldMigrateToSnowScript
                || ctx.Parent is not SqlDataTypeAttribute
                || type is not ICompound compound)
                return false;

            return TdDecorations.GetSecondsIntervalRewriteKind(compound, ctx.ItemInstance) == SecondsIntervalRewriteKind.Declaration;
        }
    }
}
