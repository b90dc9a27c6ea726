#pragma warning disable CS1591, CS0660, CS0661

namespace Miberia.Sybase.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;

    #region Node SyCommentsIntroducedBy

    public partial class SyCommentsIntroducedBy : ISyScanOption
    {
    }

    #endregion
    
    #region Node SyDelimitedBy

    public partial class SyDelimitedBy : ISyScanOption
    {
    }

    #endregion
}

#pragma warning restore CS1591, CS0660, CS0661
