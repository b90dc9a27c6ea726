using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// Where a statement sits in a procedure body. <see cref="Sequence"/> is the
    /// execution order within the body, and <see cref="ControlFlowArms"/> lists the
    /// control-flow arms that enclose the statement, outermost first.
    /// </summary>
    public sealed record StatementPosition(
        int Sequence,
        IReadOnlyList<int> ControlFlowArms)
    {
        /// <summary>
        /// Whether this position's code always runs before <paramref name="later"/>'s
        /// within one invocation: it is earlier in the body and its arms are a prefix
        /// of the later one's. A position inside a conditional does
        /// <strong>not</strong> always run before code after the conditional, and
        /// <c>(0,1)</c> does not always run before <c>(0,2,0)</c>, since
        /// <c>(0,1)</c> is not a prefix of <c>(0,2,0)</c>.
        /// </summary>
        public bool AlwaysRunsBefore(StatementPosition later)
        {
            // An equal Sequence never counts as before, and more arms than the later position
            // cannot be a prefix of its arms.
            if (Sequence >= later.Sequence || ControlFlowArms.Count > later.ControlFlowArms.Count)
            {
                return false;
            }

            // Every shared arm must match; (0,1) against (0,1,3) passes, while (0,1) against
            // (0,2,0) fails at index 1.
            for (var index = 0; index < ControlFlowArms.Count; index++)
            {
                if (ControlFlowArms[index] != later.ControlFlowArms[index])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
