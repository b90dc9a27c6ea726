/*
 * Holds a cell's color and unit as two settable strings.
 */
namespace Miberia.Snow.Assessment;
using System.Drawing;

public class CellProps
{
    public string Color { get; set; }
    public string Unit { get; set; }
}
