/*
 * Holds per-table conversion state: a queue of referential constraint definitions and an internal
 * default collation setting.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    public struct OraRelationalTableReplacerLocalContext
    {
        /// <summary>
        /// Starts with an empty queue and no collation;
        /// default(OraRelationalTableReplacerLocalContext) skips this constructor and leaves the
        /// queue null.
        /// </summary>
        public OraRelationalTableReplacerLocalContext()
        {
            DefaultCollation = null;
            ReferentialConstraint = new Queue<SqlReferentialConstraintDefinition>();
        }

        Queue<SqlReferentialConstraintDefinition> _referentialConstraint;
        public Queue<SqlReferentialConstraintDefinition> ReferentialConstraint
        {
            get { return _referentialConstraint; }
            set { _referentialConstraint = value; }
        }

        OraDefaultCollationDistribution _defaultCollation;
        internal OraDefaultCollationDistribution DefaultCollation
        {
            get { return _defaultCollation; }
            set { _defaultCollation = value; }
        }
    }
}
