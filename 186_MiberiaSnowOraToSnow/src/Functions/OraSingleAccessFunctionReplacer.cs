/*
 * Converts single-name function references such as SYSTIMESTAMP through the source-specific mapper
 * set in the constructor. For SYSTIMESTAMP it also adds a column-value null warning below the
 * result.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using static Miberia.Snow.OraToSnow.Utilities.OraSingleAccessFunctionMapper;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSingleAccessFunctionReplacer : SqlSingleAccessFunctionReplacer
{
    private const string SYSTIMESTAMP = "SYSTIMESTAMP";

    public OraSingleAccessFunctionReplacer()
    {
        // This sets the source-specific mapper when the replacer is built, before any node is
        // processed.
        this.SingleAccessFunctionMapper = new OraSingleAccessFunctionMapper();
    }

    protected override SqlExpr NewNode(SqlSingleNameExpr node, ToSnowContext ctx)
    {
        // The name is read from the input node, so the check still sees SYSTIMESTAMP even if the
        // mapped result carries another name. The comparison ignores case.
        var funct = node.Name.Text;
        var result = this.CreateEquivalentFunction(node);

        if (funct.Equals(SYSTIMESTAMP, StringComparison.OrdinalIgnoreCase))
        {
            // Adding Warning indicator for any SYSTIMESTAMP.
            IssueName issueName = IssueName.ColumnValueNullWarning;

            base.EwiProcessor.AddEwiDecoration(result, ctx, issueName, CommentPos.Below);
        }

        return result;
    }
}
