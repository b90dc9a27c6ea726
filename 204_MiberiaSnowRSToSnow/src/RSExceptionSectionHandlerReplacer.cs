/*
 * Specializes the shared exception-section replacer for RS with two hooks. Native handlers are
 * used when the compound statement contains a bare raise, and a single true WHEN arm is unwrapped
 * according to IsSingleTrueWhenArm.
 */
namespace Miberia.Snow.RSToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.AnsiToSnow;
    using Miberia.Snow.Common;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSExceptionSectionHandlerReplacer : SqlExceptionSectionHandlerReplacer
    {
        /// <summary>
        /// This replacer is ranked MoreThanVeryHigh among the replacers.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        /// <summary>
        /// AllowDefault lets composition pass null when no migration data service is exported.
        /// </summary>
        [ImportingConstructor]
        public RSExceptionSectionHandlerReplacer([Import(AllowDefault = true)] IMigrationDataService? migrationDataService = null)
            : base(migrationDataService)
        {
        }

        protected override bool UseNativeHandlers(SqlCompoundStat node, ToSnowContext ctx)
            => node.HasBareRaise(ctx.ItemInstance);

        protected override bool ShouldUnwrapSingleTrueWhenArm(
            List<SqlCaseWhenStatement> whenList,
            SqlCaseElseStatement elseStatement)
            => IsSingleTrueWhenArm(whenList, elseStatement);
    }
}
