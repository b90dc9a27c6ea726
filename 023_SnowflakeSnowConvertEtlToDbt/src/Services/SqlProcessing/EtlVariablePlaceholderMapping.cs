/*
 * A case-insensitive string map that also carries declared SqlType values for EtlSqlProcessor.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

public class EtlVariablePlaceholderMapping : Dictionary<string, string>
{
    /// <summary>
    /// Copying into an ignore-case dictionary throws when two keys differ only by case.
    /// </summary>
    public EtlVariablePlaceholderMapping(IDictionary<string, string> mapping,
        IReadOnlyDictionary<string, SqlType> declaredTypes)
        : base(mapping, StringComparer.OrdinalIgnoreCase)
    {
        DeclaredTypes = declaredTypes;
    }

    public IReadOnlyDictionary<string, SqlType> DeclaredTypes { get; }
}
