/*
 * Adapts the shared Snowflake scripting UDF return-type preprocessing to Db2 by adding
 * SqlType.Char to the base set of unsupported aliases.
 */
namespace Miberia.Snow.Db2ToSnow.Preprocess
{
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.Snow.Common;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class Db2ReturnTypeSsUdfPreProcess : SqlReturnTypeSsUdfPreProcess<Db2ToSnowPreProcessContext>
    {
        protected override ImmutableHashSet<SqlType> UnsupportedAliases =>
            base.UnsupportedAliases
                .Union(new SqlType[] { SqlType.Char });
    }
}
