/*
 * Creates an HvProcedureProcKeyword of the given kind, with emit metadata from
 * HvLanguageServices.Instance and the comments; the ALTER, CREATE and REPLACE procedure starts
 * take it as their procedure part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvProcedureProcKeyword ProcedureProcKeyword
        (
            HvProcedureProcKeywords kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvProcedureProcKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
