/*
 * Plugs scalar SELECT handling in function contexts into both the Sy->Snow and TSql->Snow
 * pipelines. All the work is handed to the shared CTE transformer.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlScalarSelectTransformer : TSqlBaseTransformer<SqlSelect,TSqlFunctionToSqlContext>
{
    private readonly TSqlScalarSelectToCteTransformer scalarSelectToCteTransformer;

    /// <summary>
    /// The composition container supplies the CTE transformer, which is exported under its own
    /// type.
    /// </summary>
    [ImportingConstructor]
    public TSqlScalarSelectTransformer(TSqlScalarSelectToCteTransformer scalarSelectToCteTransformer)
    {
        this.scalarSelectToCteTransformer = scalarSelectToCteTransformer;
    }

    protected override void Transform(SqlSelect node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        scalarSelectToCteTransformer.TransformScalarSelect(node, target, ctx);
    }
}
