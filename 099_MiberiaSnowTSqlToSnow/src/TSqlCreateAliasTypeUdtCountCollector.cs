/*
 * Counts alias-type declarations under the "TypeAliasCount" key. The base collector receives the
 * key and a filter. This class picks out the CREATE TYPE nodes whose body is the FROM form.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Counts <c>CREATE TYPE … FROM</c> alias-type declarations.</summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlCreateAliasTypeUdtCountCollector
    : TSqlBaseAssessmentCollector<SqlCreateType>
{
    protected override string Key => "TypeAliasCount";

    protected override bool IsApplicable(
        SqlCreateType node,
        TSqlPreConversionAssessmentContext ctx)
    {
        // CREATE TYPE nodes with any other body kind are not counted.
        return node.CreateTypeBody.Value is TSqlCreateTypeFromBody;
    }
}
