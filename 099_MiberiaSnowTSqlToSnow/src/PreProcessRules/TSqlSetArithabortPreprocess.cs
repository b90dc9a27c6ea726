/*
 * Applies the shared TSqlSimpleSetStatementPreprocess handling to SET ARITHABORT statements by
 * supplying only the option name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

#nullable disable
namespace Miberia.Snow.TSqlToSnow.PreProcessRules;
#nullable enable

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSetArithabortPreprocess : TSqlSimpleSetStatementPreprocess
{
    protected override string Option => "ARITHABORT";
}
