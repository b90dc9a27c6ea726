/*
 * A target that folds an update strategy into the write. It keeps the inlined expression, the
 * preceding filter or router and router group, and flags for session overrides and write mode.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class OptimizedUpdateStrategyTargetTransformation : TargetTransformation
    {
        public bool HasMultipleStrategyOverrides { get; set; }

        public bool IsUpdateOnlyWriteMode { get; set; }

        /// <summary>
        /// Rejected rows are forwarded unless this is turned off.
        /// </summary>
        public bool ForwardRejectedRows { get; set; } = true;

        public bool OverriddenOnSessions { get; set; }

        public FilterTransformation? PrecedingFilter { get; set; }
        public RouterTransformation? PrecedingRouter { get; set; }
        public Group? PrecedingRouterGroup { get; set; }

        public string InlinedUpdateStrategyExpression { get; set; } = string.Empty;

        /// <summary>
        /// Starts at one leg rather than zero.
        /// </summary>
        public int SessionOverrideLegCount { get; set; } = 1;
    }
}
