// ReSharper disable CheckNamespace
namespace Miberia.Snow.AnsiToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using AnsiSql.AST;
    using AnsiSql.SymbolTable;
    using Common;
    using Issues;
    using Miberia.Snow.Assessment;

    /// <summary>
    /// When the interval setting is on, the base keeps the source type, but this subclass replaces
    /// it with DAY TO SECOND.
    /// </summary>
    [Export("GP->Snow", typeof(ITypeReplaceDelegate))]
    [Export("Nz->Snow", typeof(ITypeReplaceDelegate))]
    [Export("Pg->Snow", typeof(ITypeReplaceDelegate))]
    [Export("BQ->Snow", typeof(ITypeReplaceDelegate))]
    public class SqlIntervalToDayToSecondReplacer : SqlIntervalReplacer
    {
        [ImportingConstructor]
        public SqlIntervalToDayToSecondReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
            : base(migrationDataService)
        {
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // With the setting off, the type becomes VARCHAR with the size from the inherited
            // CreateTypeSize, a precision of 30, plus an incompatibility issue.
            if (!this.UseIntervalDatatype)
            {
                return this.EmitIntervalAsVarchar(type, size, ctx);
            }
            else 
            {
                var intervalQualifier = Sql.IntervalQualifier(
                    Sql.SingleDateTimeField(Sql.DateTimeKeyword(DatetimeKeyword.Day)), true,
                    Sql.SingleDateTimeField(Sql.DateTimeKeyword(DatetimeKeyword.Second)));

                var intervalType = Sql.IntervalType(intervalQualifier);
                // Every interval on this path gets the deprecated-type issue, whatever the source
                // qualifier was.
                AddEwi(intervalType, ctx, IssueName.DeprecatedIntervalType);

                // A second issue is added when the parent is a parameter declaration, a returns
                // clause or a data type attribute.
                if (IsInUnsupportedScriptingContext(ctx))
                {
                    AddEwi(intervalType, ctx, IssueName.UserDefinedInstructionNotSupported);
                }
                
                return intervalType;
            }
        }
    }
}
