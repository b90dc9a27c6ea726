/*
 * A report item that renders itself as Markdig TableRow objects, not Open XML ones.
 */
using Markdig;
using Markdig.Extensions.Tables;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface IMarkdownTableItem
{
    IEnumerable<TableRow> RepresentAsRows();
}
