/*
 * Rebuilds an Oracle CALL statement so that its routine name goes through the package-element
 * renaming rules, keeping the original arguments.
 */
namespace Miberia.Snow.OraToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;

    /// <summary>
    /// Replaces the Oracle SqlCall node, renaming calls to package elements.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCallReplacer : OraTopLevelQueryReplaceAstDelegate<SqlCall, SqlCall>
    {
        private readonly SqlEmit sql = SqlEmit.Instance;

        /// <inheritdoc/>
        protected override bool ReplaceTopLevel(
            SqlCall node,
            OraToSnowContext ctx,
            out SqlCall result)
        {
            // If the rename returns null or a node that is not a SqlName, the original routine
            // name is kept.
            var name = OraCreatePackageTransformationUtils.RenamePackageElementCall(
                    node.RoutineInvocation.RoutineName,
                    ctx,
                    this.SourceCalculator)
                as SqlName
                ?? node.RoutineInvocation.RoutineName;

            // A missing argument list is replaced by an empty one, so the rebuilt invocation
            // always carries an argument list.
            result = node.Copy(
                this.sql.RoutineInvocation(
                    name,
                    node.RoutineInvocation.ArgumentList.Value ?? Sql.ArgumentList()),
                ctx);

            return true;
        }
    }
}
