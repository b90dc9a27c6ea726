/*
 * Creates a dialect operator token of the given kind, with emit metadata built from
 * HvLanguageServices.Instance and the comments; the expression factories in HvEmit call it through
 * Instance.Operator.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvOperator Operator
        (
            Ast.Operator kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvOperator(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
