/*
 * Ordering hint for an arranger's printed element: First or Last.
 */
namespace Miberia.Snow.Arrange
{
    public enum PrintPrecedence
    {
        First,
        Last
    }
}
