/*
 * Enumerates parameter passing kinds: ref, in, out and variable arguments.
 */
namespace Miberia.Common.AssessmentModel.Models.Enums;

public enum ParamKind
{
    Ref,
    In,
    Out,
    VarArgs,
}
