using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.AnsiToSnow.CreateTable.CheckConstraints
{
    /// <summary>
    /// Pass-through delegate for <see cref="SqlCheckColumnConstraint"/>.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlCheckColumnConstraintPassThroughReplacer
        : SingleReplaceAstDelegate<SqlCheckColumnConstraint, SqlCheckColumnConstraint, ToSnowContext>
    {
    }
}
