/*
 * Abstract base for record-spec item nodes such as the field-names and I/O-options nodes. It adds
 * no members and only forwards each constructor form to OraCompound; the location-only form marks
 * the node as an error.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public abstract class OraRecordSpecItem: OraCompound, IOraOpaqueFormat, IOraCompound, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql
    {
        public const string NodeName = "RecordSpecItem";

        protected OraRecordSpecItem(int __filler): base(0)
        {
        }

        protected OraRecordSpecItem(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        protected OraRecordSpecItem(Sequence<PlainAtom> text): base(text)
        {
        }

        protected OraRecordSpecItem(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        protected OraRecordSpecItem(PlainAtom node): base(node)
        {
        }
    }
}
