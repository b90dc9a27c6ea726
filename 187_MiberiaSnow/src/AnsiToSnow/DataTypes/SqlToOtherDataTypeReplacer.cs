using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

/// <summary>
/// Replacer that handles SQL to other data type transformations.
/// Single responsibility: Transform SQL types to Snowflake equivalents.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
// Not "Ora->Snow": OraToOther/OraNumberTypeReplacer map Oracle types.
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class SqlToOtherDataTypeReplacer : SingleReplaceAstDelegate<SqlDataType, SqlDataType, ToSnowContext>
{
    private readonly ISqlDataTypeMapper DataTypeMapper;

    [ImportingConstructor]
    public SqlToOtherDataTypeReplacer([Import(AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
    {
        DataTypeMapper = dataTypeMapper;
    }
    /// <summary>
    /// A type is handled only when it appears in one of the two sets; all other types pass through
    /// untouched.
    /// </summary>
    protected override bool IsApplicable(SqlDataType node, ToSnowContext context)
    {
        bool requiredDataTypeReplacement = Mappings.Contains(node.Value) || MappingsWithSize.Contains(node.Value);
        return requiredDataTypeReplacement;
    }

    protected override SqlDataType NewNode(SqlDataType node, ToSnowContext ctx)
    {
        // Types in Mappings lose their size during mapping, while types in MappingsWithSize keep
        // it.
        SqlDataType newNode = DataTypeMapper.Transform(node, ctx, Mappings.Contains(node.Value));
        if(node.Value == SqlType.Bit)
        {
            // In Snowflake, casting integers other than 0 and 1 to BINARY will result into an error. In TSQL BIT accepts any value.
            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.DataTypeTranslated, CommentPos.Right );
        }     
        return newNode;
    }

    /// <summary>
    /// Types whose size, if any, is removed when mapped. NUMBER and NUMERIC are not here: the
    /// contract-less mapper has no delegate for them (it gave VARIANT); they keep their precision and
    /// scale, or the dialect's own replacers map them.
    /// </summary>
    private static readonly ISet<SqlType> Mappings = new HashSet<SqlType>()
    {
        SqlType.Array,
        SqlType.BIGSERIAL,
        SqlType.Bigint,
        SqlType.Boolean,
        SqlType.Datetime,
        SqlType.Json,
        SqlType.VARIANT,
        SqlType.UNIQUEIDENTIFIER,
        SqlType.Bit,
        SqlType.Double,
        SqlType.Money,
        SqlType.Float,
    };

    /// <summary>
    /// Types whose size is passed through to the mapped type.
    /// </summary>
    private static readonly ISet<SqlType> MappingsWithSize = new HashSet<SqlType>()
    {
        SqlType.ENUM,
        SqlType.Binary,
        SqlType.BinaryVarying,
        SqlType.Varchar,
        SqlType.TIMESTAMP8,
        SqlType.Timestamp,
        SqlType.CharacterVarying,
    };
}
