using System.Collections.Generic;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Describes a user-defined type constructor: its category, whether it is used at
    /// the top level, and the names of its members.
    /// </summary>
    public sealed class UdtConstructorInfo
    {
        /// <summary>
        /// Determines IsCollection; only VARRAY, ASSOCIATIVEARRAY and NESTEDTABLE count as
        /// collections.
        /// </summary>
        public OraCustomTypeUsageTransformationUtils.CustomTypeCategory Category { get; init; }

        public bool IsTopLevel { get; init; }

        /// <summary>
        /// Has no default, so it is null unless set at initialization.
        /// </summary>
        public IReadOnlyList<string> MemberNames { get; init; }

        public bool IsCollection =>
            Category is OraCustomTypeUsageTransformationUtils.CustomTypeCategory.VARRAY
                or OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY
                or OraCustomTypeUsageTransformationUtils.CustomTypeCategory.NESTEDTABLE;
    }
}
