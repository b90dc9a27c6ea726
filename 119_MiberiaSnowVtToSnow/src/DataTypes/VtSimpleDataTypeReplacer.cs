/*
 * A type-replace delegate whose only content is a fixed mapping table. Timestamptz keeps its
 * Timestamptz alias, and Interval is mapped to the Timestamp alias.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.VtToSnow.DataTypes
{
    [Export("Vt->Snow", typeof(ITypeReplaceDelegate))]
    public class VtSimpleDataTypeReplacer : TypeReplaceDelegate
    {
        /// <summary>
        /// Built once per instance as an ImmutableDictionary, so nothing can change the table after
        /// construction.
        /// </summary>
        protected override IDictionary<SqlType, SqlTypeAlias> Mappings { get; } = 
            ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
                .Add(SqlType.Timestamptz, SqlTypeAlias.Timestamptz)
                .Add(SqlType.Interval, SqlTypeAlias.Timestamp)
                .Add(SqlType.Interval, SqlTypeAlias.Timestamp);
    }
}
