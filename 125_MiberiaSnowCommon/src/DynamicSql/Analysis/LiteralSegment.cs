/*
 * Holds a fixed piece of SQL text and the id of its assignment; visitors receive only the text.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

public class LiteralSegment(string text, int originAssignmentId = 0) : IDynamicSqlSegment, IBackPropOrigin
{
    public int OriginAssignmentId => originAssignmentId;

    public string Text { get; } = text;

    public void Accept(IDynamicSqlSegmentVisitor visitor)
    {
        visitor.VisitLiteral(Text);
    }
}
