/*
 * Adds Oracle procedure calls to the base rule's table of invalid node types, each described by
 * its friendly name.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract",
    typeof(IExtensibleAstDelegate))]
public sealed class OraUnsupportedSsUdfPreProcess : SqlUnsupportedSsUdfPreProcess
{
    /// <summary>
    /// The cast requires the base to return an ImmutableDictionary; Add builds a new dictionary on
    /// every read and throws if that key is already present with another value.
    /// </summary>
    protected override IReadOnlyDictionary<Type, Func<SqlCompound, string>> InvalidNodeType =>
        ((ImmutableDictionary<Type, Func<SqlCompound, string>>)base.InvalidNodeType)
            .Add(typeof(OraPlProcedureCall), n =>
                n.GetFriendlyName());
}
