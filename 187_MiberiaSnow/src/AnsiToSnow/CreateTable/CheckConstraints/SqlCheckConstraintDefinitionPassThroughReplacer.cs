/*
 * Registers for four pipelines a delegate over SqlCheckConstraintDefinition nodes that overrides
 * nothing, so all of its behavior comes from the SingleReplaceAstDelegate defaults.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.AnsiToSnow.CreateTable.CheckConstraints
{
    /// <summary>
    /// These four keys are the same ones that export the column-level pass-through delegate.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlCheckConstraintDefinitionPassThroughReplacer
        : SingleReplaceAstDelegate<SqlCheckConstraintDefinition, SqlCheckConstraintDefinition, ToSnowContext>
    {
        // This replacer intentionally does nothing.
    }
}
