/*
 * Turns a report row into a list of strings or an Open XML table row with optional cell
 * properties.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface IDocxRow
{
    IList<string> GetAsList();

    TableRow GetAsTableRow(string rowFormat, CellProps rowProps = null, CellProps[] colProps = null);

}
