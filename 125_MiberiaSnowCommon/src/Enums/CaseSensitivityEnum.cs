using System;

namespace Miberia.Snow.Common.Enums;

/// <summary>
/// How case sensitivity applies to an expression; NotString = -1 marks expressions that are not
/// strings.
/// </summary>
[Serializable]
public enum CaseSensitivityEnum
{
    NotString = -1,
    DefaultCaseSpecification = 0,
    CaseSpecific = 1,
    NotCaseSpecific = 2,
    CaseSpecificNeedsNoCollate = 3,
    NotCaseSpecificNeedsNoCollate = 4,
    CaseSpecificNeedsCollate = 5,
    NotCaseSpecificNeedsCollate = 6,
    RightExpressionNeedsNoCollate = 7,
}
