/*
 * Five column transformation kinds; SingleAccessInColumn is the zero default and None is four.
 */
namespace Miberia.Snow.T12ToSnow;

public enum ColumnTransformations
{
    SingleAccessInColumn = 0,
    SingleAccessInExpression = 1,
    QualifiedInColumn = 2,
    QualifiedInExpression = 3,
    None = 4,
}
