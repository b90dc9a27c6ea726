/*
 * Three values. Parameter, not DEFAULT, is zero, and is therefore default(TypeEnum).
 */
namespace Miberia.Snow.T12ToSnow;

public enum TypeEnum
{
    Parameter = 0,
    LocalVariable = 1,
    DEFAULT = 2,
}
