/*
 * Abstract base for Oracle physical-attributes items that adds no members to
 * OraSegmentAttributeItem. Its constructors pass their arguments straight through, and the
 * overload taking only a location marks the node as an error.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraPhysicalAttributesItem : OraSegmentAttributeItem
    {
        public const string NodeName = "PhysicalAttributesItem";
        #region Constructors

        protected OraPhysicalAttributesItem(int __filler) : base(0)
        {
        }

        protected OraPhysicalAttributesItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected OraPhysicalAttributesItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected OraPhysicalAttributesItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected OraPhysicalAttributesItem(PlainAtom node) : base(node)
        {
        }
        #endregion
    }
}
