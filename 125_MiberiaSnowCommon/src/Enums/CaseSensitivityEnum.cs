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
    // The Teradata session-mode helpers (032) name the same states so: NotSpecified is the unmarked -1 that
    // TdDecorations.GetCaseSensitivity returns; the others of their names are states of their own.
    NotSpecified = NotString, Not_CaseSpecific = NotCaseSpecific, Default = DefaultCaseSpecification,
    NA = 8, Unspecified = 9, Undefined = 10, None = 11, Implicit = 12, Not = 13, CaseSensitive = 14,
    NotCaseSensitive = 15, Sensitive = 16, Insensitive = 17, ForceCaseSpecific = 18, ForceNotCaseSpecific = 19,
    CaseSpecificUsingCollate = 20, NotCaseSpecificUsingCollate = 21, CasespecificRaiseException = 22, CoercedTo = 23,
    NotFormatAndCaseSpecific = 24, CollateEnUsaCasespecific = 25, CollateEnUsaNotCasespecific = 26,
    CollateEnUsaNotCasespecificTruncTradSpace = 27, Not_CaseSpecificWithRTrim = 28,
}
