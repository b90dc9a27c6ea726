/*
 * Ways a parameter can be passed, such as by reference, in or out.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums;
public enum ParamKind
{
    Ref,
    In,
    Out,
    VarArgs
}
