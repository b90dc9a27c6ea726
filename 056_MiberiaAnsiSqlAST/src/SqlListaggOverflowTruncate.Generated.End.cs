using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlListaggOverflowTruncate
    {
        #region Handcoded extensions

        #endregion Handcoded extensions
    
        #region GENERATED codespec.yaml

        #endregion GENERATED codespec.yaml
    }
}
