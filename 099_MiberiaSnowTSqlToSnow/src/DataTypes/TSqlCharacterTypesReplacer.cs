using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

/// <summary>
/// Adds the size of 1 to character types when the size is not present.
/// </summary>
/// <remarks>
/// SQLServer consider character types without a specified size as a character type
/// with size equals to 1.
/// We need to add this size explicitly in Snowflake
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCharacterTypesReplacer :
    TSqlSingleReplaceAstDelegate<TSqlSimpleDataType, TSqlSimpleDataType, TSqlToSnowContext>
{
    const int DefaultCharLength = 1;

    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <summary>
    /// Only column definitions are sized; an unsized type in a variable declaration or a cast is
    /// left alone.
    /// </summary>
    protected override bool IsApplicable(TSqlSimpleDataType node, TSqlToSnowContext context)
    {
        // A type that already has a size is never touched, so running this twice is harmless.
        return context.Parent is SqlColumnDefinition
            && !node.DataTypeSize.HasValue
            && CharacterTypes.ContainsKey(node.Value);
    }

    protected override TSqlSimpleDataType NewNode(TSqlSimpleDataType node, TSqlToSnowContext ctx)
    {
        // Example: a column declared as "nvarchar" becomes "nvarchar(1)".
        var newDataTypeArgument = Sql.DataTypeSize(Sql.LiteralPrecision(DefaultCharLength));

        // The type is rebuilt from its keyword alias, so any other arguments on the source node
        // are not carried over.
        return TSql.SimpleDataType(Sql.TypeAliasKeyword(
             CharacterTypes[node.Value]), dataTypeSize: newDataTypeArgument
        );
    }

    /// <summary>
    /// Dictionary containing mapping of unsized character types thats might show up
    /// in the code, and their sized versions.
    /// </summary>
    /// <remarks>
    /// Keep in mind that SQLServer aliases such as <c>character</c> or
    /// <c>character varying</c> are transformed into their synonym
    /// in the TSqlSimpleDataType, thus we only need to worry of the
    /// synonyms and not their aliases.
    /// For more information about synonyms please read:
    /// <see href="https://learn.microsoft.com/en-us/sql/t-sql/data-types/char-and-varchar-transact-sql#remarks"/>
    /// </remarks>
    static IDictionary<SqlType, SqlTypeAlias> CharacterTypes { get; } =
        ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
            .Add(SqlType.Char, SqlTypeAlias.Char)
            .Add(SqlType.NChar, SqlTypeAlias.NChar)
            .Add(SqlType.Varchar, SqlTypeAlias.Varchar)
            .Add(SqlType.NVarchar, SqlTypeAlias.NVarchar);
}
