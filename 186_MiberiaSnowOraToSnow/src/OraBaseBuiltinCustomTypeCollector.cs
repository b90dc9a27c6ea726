/*
 * Narrows table element collection to user-defined type nodes whose custom type kind, read from
 * the decorations on the context's item instance, equals the kind a subclass sets.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public abstract class OraBaseBuiltinCustomTypeCollector : OraBaseTableElementCollector<SqlUserDefinedType>
{
    protected virtual OraCustomTypeUsageTransformationUtils.CustomTypeKind CustomTypeKind { get; }

    /// <summary>
    /// The base table check runs first; the kind comparison is made on integer values, so both
    /// kinds must share numbering.
    /// </summary>
    protected override bool IsApplicable(SqlUserDefinedType node, OraPreConversionAssessmentContext ctx)
        => base.IsApplicable(node, ctx) && Decorations.GetDecorationCustomTypeKind(node, ctx.ItemInstance) == (int)CustomTypeKind;
}
