/*
 * Replaces a PL/SQL variable declaration with a Snowflake Scripting RESULTSET declaration of the
 * same name when the variable is a recorded BULK COLLECT INTO target, and only when the output
 * target is Snowflake Scripting.
 */
using System;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Declares result-set variables for SELECT ... BULK COLLECT INTO targets.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSBulkCollectVariableDeclarationReplacer : OraToSSSingleReplaceAstDelegate<OraPlVariableDeclaration, ISqlDeclarationItem, OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override bool CustomIsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
    {
        if (!context.IsSnowScriptTarget())
            return false;

        var targets = context.BulkCollectIntoTargets;
        if (targets == null)
            return false;

        string name = node.VariablesNames.Names.First.GetName(NameFormat.FullName);
        // The recorded name must also equal the declared name ignoring case, so a lookup that
        // resolves to a different name is rejected.
        if (!targets.TryGet(name, out string matchedName, out _))
            return false;

        return string.Equals(matchedName, name, StringComparison.OrdinalIgnoreCase);
    }

    protected override ISqlDeclarationItem NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
    {
        // BULK COLLECT targets are SELECT INTO result sets, so they get ResultsetDeclaration.
        var name = node.VariablesNames.Names.First.GetName(NameFormat.FullName);
        // Uses only the first declared name, in its full form.
        return Sf.ResultsetDeclaration(Sql.SimpleName(Sql.Ident(name)));
    }
}
