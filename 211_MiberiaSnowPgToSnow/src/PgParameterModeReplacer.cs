using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Pg INOUT has no direct Snow equivalent.
    /// Replaces Pg INOUT with snowflake Out
    /// Object that store replacement logic INOUT
    /// for transforming general INOUT((Atom)INOUT) snowflake counterpart)
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgParameterModeReplacer : SingleReplaceAstDelegate<SqlBaseParameterMode, SqlParameterMode, PgToSnowContext>
    {
        public override PriorityLevel SCPriority { get { return PriorityLevel.VeryHigh; } }
        /// <summary>
        /// <see cref="SingleReplaceAstDelegate.IsApplicable"/>
        /// </summary>
        protected override bool IsApplicable(SqlBaseParameterMode node, PgToSnowContext ctx)
        {
            // Both OUT and INOUT become OUT, so an INOUT parameter loses its input direction in
            // the generated procedure.
            var result = (node.Mode is ParameterModeKind.Out or ParameterModeKind.InOut);
            // Only applies while a function is being turned into a procedure; a null context or
            // any other target leaves the mode untouched.
            return result && ctx != null && ctx.IsInsideFunction && ctx.FunctionTargetTransformation == FunctionTargetTransformation.ToSsProcedure;
        }

        /// <summary>
        /// <see cref="SingleReplaceAstDelegate.NewNode"/>
        /// </summary>
        protected override SqlParameterMode NewNode(SqlBaseParameterMode node, PgToSnowContext ctx)
        {
            // The replacement carries no state from the original node, so every matched mode
            // yields the same OUT mode.
            return Sql.OutParameterMode();
        }
    }
}
