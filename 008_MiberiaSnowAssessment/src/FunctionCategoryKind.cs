/*
 * Classifies a function as built-in, user-defined or not categorized.
 */
namespace Miberia.Snow.Assessment;

public enum FunctionCategoryKind
{
    Built_In,
    User_Defined,
    Not_Categorized
}
