/*
 * Value type passed by ref through the ALTER TABLE split, holding an action position and a
 * PgLookForValidAlterTable.
 */
namespace Miberia.Snow.PgToSnow
{
    public struct AlterTableLocalContext
    {
        public int PositionValidAlterTable
        {
            get;
            set;
        }

        public PgLookForValidAlterTable FirstValidAlterTable
        {
            get;
            set;
        }
    }
}
