using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// T-SQL-specific predefined symbol type instances. The ANSI
/// <see cref="Miberia.AnsiSql.SymbolTable.SqlSymbolType"/> set covers the
/// SQL-99 catalog; this companion holds the SQL-Server-specific kinds such as
/// <c>HIERARCHYID</c>, <c>IMAGE</c>, <c>TEXT</c>, and <c>NTEXT</c>.
/// Each entry pairs the type token with its name and carries no size.
/// </summary>
public static class TSqlPredefinedTypes
{

    /// <summary>The <c>HIERARCHYID</c> type, token 759.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType HierarchyId =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.HierarchyId, TSqlType.HierarchyId.ToString(), null);

    /// <summary>The <c>IMAGE</c> type, token 769.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Image =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Image, TSqlType.Image.ToString(), null);

    /// <summary>The <c>TEXT</c> type, token 556.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Text =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Text, TSqlType.Text.ToString(), null);

    /// <summary>The <c>NTEXT</c> type, token 824.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType NText =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.NText, TSqlType.NText.ToString(), null);

    /// <summary>The <c>SMALLMONEY</c> type, token 909.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Smallmoney =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Smallmoney, TSqlType.Smallmoney.ToString(), null);

    /// <summary>The <c>MONEY</c> type, token 799.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Money =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Money, TSqlType.Money.ToString(), null);

    /// <summary>The <c>SMALLDATETIME</c> type, token 908.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Smalldatetime =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Smalldatetime, TSqlType.Smalldatetime.ToString(), null);

    /// <summary>The <c>DATETIME2</c> type, token 703.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Datetime2 =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Datetime2, TSqlType.Datetime2.ToString(), null);

    /// <summary>The <c>DATETIMEOFFSET</c> type, token 704.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Datetimeoffset =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Datetimeoffset, TSqlType.Datetimeoffset.ToString(), null);

    /// <summary>The <c>SQL_VARIANT</c> type, token 913.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType SqlVariant =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Sql_variant, TSqlType.Sql_variant.ToString(), null);

    /// <summary>The bare <c>NVARCHAR</c> type, token 381.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType NVarchar =
        new(Miberia.AnsiSql.AST.SqlType.NVarchar, Miberia.AnsiSql.AST.SqlType.NVarchar.ToString(), null);

    /// <summary>The <c>UNIQUEIDENTIFIER</c> type, token 948.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType UniqueIdentifier =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.UniqueIdentifier, TSqlType.UniqueIdentifier.ToString(), null);

    /// <summary>The <c>SYSNAME</c> type, token 926.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Sysname =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Sysname, TSqlType.Sysname.ToString(), null);

    /// <summary>The <c>XML</c> type, token 637.</summary>
    public static readonly Miberia.AnsiSql.SymbolTable.SqlSymbolType Xml =
        new((Miberia.AnsiSql.AST.SqlType)TSqlType.Xml, TSqlType.Xml.ToString(), null);
}
