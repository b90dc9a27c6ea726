/*
 * In a FORALL pattern with the Default transformation, replaces a reference to DUAL with a derived
 * table built from the select builder's table index generator. The statement then reads the
 * generated rows instead of DUAL.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllDefaultMergeReplacer : OraToSSSingleReplaceAstDelegate<OraNameObjectReference, SqlFromElement, OraForAllToSnowContext>
{
    private readonly IForAllSelectBuilder ForAllSelectBuilder;

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    [ImportingConstructor]
    public OraToSSForAllDefaultMergeReplacer([Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder)
    {
        ForAllSelectBuilder = forAllSelectBuilder;
    }

    protected override bool CustomIsApplicable(OraNameObjectReference node, OraForAllToSnowContext context)
    {
        string name = node.Name.GetName(NameFormat.All);
        // The comparison ignores case, so dual, Dual and DUAL all match. Any other name, or a
        // pattern that is not Default, leaves the reference unchanged.
        return context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Default && name.Equals("DUAL", StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlFromElement NewNode(OraNameObjectReference node, OraForAllToSnowContext ctx)
    {
        // The generator is built from the current context, so it depends on the state of the
        // FORALL pattern at this point.
        var tableIndexGenerator = ForAllSelectBuilder.GetTableIndexGenerator(ctx);
        return Sql.DerivedTableFactor(Sql.SubQuery(tableIndexGenerator, true, true));
    }
}
