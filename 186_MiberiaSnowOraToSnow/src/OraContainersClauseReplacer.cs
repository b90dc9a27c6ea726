using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces AST node OraContainersClause by OraNameObjectReference object :
/// emitted as a SqlSimpleName with the container name and no container clause,
/// an alias is assigned if there is no one, and adds an SCC-GH-128 comment AST in the
/// same ancestor SQL Select Body Clause, same position Next
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraContainersClauseReplacer
    : OraSingleReplaceAstDelegate<OraContainersClause, OraNameObjectReference, OraToSnowContext>
{
    /// <summary>
    /// CONTAINERS(name) is emitted as a plain reference to name, keeping any alias, and flagged
    /// with a warning naming CONTAINERS, because the cross-container read has no direct equivalent.
    /// </summary>
    protected override OraNameObjectReference NewNode(OraContainersClause node, OraToSnowContext ctx)
    {
        var opt = TableFactorOptionEmitter.CreateSequence(node.GetOption<SqlAsCorrelationName>());
        var result = Miberia.Ora.Sql.Ast.OraEmit.Instance.NameObjectReference(
            node.Name,
            opt);

        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ORACLE_NOT_SUPPORTED_CUSTOM_FUNCTION, default, "CONTAINERS");
        return result;
    }
}
