
/*
 * Two internal enums classify ALTER TABLE parts and pick a rewrite for disabled constraints; each
 * enum's first member is its default.
 */
namespace Miberia.Snow.OraToSnow.Tables
{
    internal enum OraAlterTablePartKind
    {
        Native,
        DisabledConstraint,
        ConstraintStateChange,
        TriggerState,
        PhysicalProperty,
        MultipleConstraints,
        NotApplicable
    }

    enum OraDisabledConstraintRewrite
    {
        DropConstraint,
        DropNotNull,
        Report
    }
}
