/*
 * Applies the inherited unsupported-metadata-function handling to calls selected by the
 * DatabasePropertyEx key, for the T-SQL export only.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlDatabasePropertyFunctionReplacer : TSqlUnsupportedMetadataFunctionReplacer
{
    protected override object SelectionKey => TSqlFunctionNames.DatabasePropertyEx;
}
