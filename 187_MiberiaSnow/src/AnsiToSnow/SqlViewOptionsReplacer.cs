// ReSharper disable CheckNamespace
namespace Miberia.Snow.AnsiToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;

    /// <summary>
    /// Removes view options.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlViewOptionsReplacer : BaseRemoveNodeReplacer<SqlViewOption, ToSnowContext>
    {
    }
}
