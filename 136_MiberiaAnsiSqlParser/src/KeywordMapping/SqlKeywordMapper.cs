/*
 * Converts a token the parser has already matched into a member of one of many small keyword enums
 * in the SQL syntax tree. A caller asks the shared instance for GetKeyword with the target enum
 * type and the name that table entries use as their key, and gets back the matching member. The
 * lookup key pairs the token kind with the enum name, so one keyword can mean different things in
 * different grammar spots. For example, a token of kind _FROM_ looked up under
 * nameof(FromToKeyword) yields FromToKeyword.From, and under nameof(FromOrInKeyword) it yields
 * FromOrInKeyword.From.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser.KeywordMapping;

/// <summary>
/// Passing itself as the type argument makes the base class's static Instance create and hand back
/// one lazily built SqlKeywordMapper, and GetKeyword reads that object's table. The table is an
/// auto-property initializer, so it is filled when that instance is constructed. Because of the
/// collection-initializer form, adding a (kind, name) pair that is already present throws when the
/// dictionary is built, on first access to Instance, not when the duplicate key is looked up.
/// Entries for one enum may sit in separate groups, as SqlTypeAlias does; only the key pair must be
/// unique.
/// </summary>
public class SqlKeywordMapper : SqlKeywordMapperBase<SqlKeywordMapper> {
    /// <summary>
    /// Several token kinds appear under more than one enum name: _COLUMN under AlterRenameElement,
    /// ObjectNameKeyword and ColumnKeywords; _ALTER under AlterModify and ActionKeywordEnum; _IN,
    /// _AS, _BEGIN and _START likewise. Those entries do not clash, because the enum name is part
    /// of the key. The value is stored as Enum and cast to the caller's type argument, so the name
    /// passed and the type asked for must refer to the same enum. The last group is keyed by the
    /// literal "SqlAsIsKeyword" rather than a nameof, while its values are AsIsKeywords members, so
    /// a lookup for them must pass that exact string and ask for AsIsKeywords.
    /// </summary>
    protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new() {


        // EnableDisable
        {(Tokens._DISABLE, nameof(EnableDisable)), EnableDisable.Disable},
        {(Tokens._ENABLE, nameof(EnableDisable)), EnableDisable.Enable},
        // FromOrInKeyword
        {(Tokens._FROM_, nameof(FromOrInKeyword)), FromOrInKeyword.From},
        {(Tokens._IN, nameof(FromOrInKeyword)), FromOrInKeyword.In},
        // IncludeExclude
        {(Tokens._INCLUDE, nameof(IncludeExclude)), IncludeExclude.Include},
        {(Tokens._EXCLUDE, nameof(IncludeExclude)), IncludeExclude.Exclude},
        // SqlTypeAlias
        {(Tokens._BIT, nameof(SqlTypeAlias)), SqlTypeAlias.Bit},
        {(Tokens._NUMERIC, nameof(SqlTypeAlias)), SqlTypeAlias.Numeric},
        {(Tokens._DECIMAL, nameof(SqlTypeAlias)), SqlTypeAlias.Decimal},
        {(Tokens._DEC, nameof(SqlTypeAlias)), SqlTypeAlias.Dec},
        {(Tokens._DECFLOAT, nameof(SqlTypeAlias)), SqlTypeAlias.Decfloat},
        {(Tokens._DOUBLE, nameof(SqlTypeAlias)), SqlTypeAlias.Double},
        {(Tokens._INTEGER, nameof(SqlTypeAlias)), SqlTypeAlias.Integer},
        {(Tokens._INT, nameof(SqlTypeAlias)), SqlTypeAlias.Int},
        {(Tokens._INT8, nameof(SqlTypeAlias)), SqlTypeAlias.Int8},
        {(Tokens._SMALLINT, nameof(SqlTypeAlias)), SqlTypeAlias.Smallint},
        {(Tokens._BIGINT, nameof(SqlTypeAlias)), SqlTypeAlias.Bigint},
        {(Tokens._BYTEINT, nameof(SqlTypeAlias)), SqlTypeAlias.Byteint},
        {(Tokens._TINYINT, nameof(SqlTypeAlias)), SqlTypeAlias.Tinyint},
        {(Tokens._REAL, nameof(SqlTypeAlias)), SqlTypeAlias.Real},
        {(Tokens._BOOLEAN, nameof(SqlTypeAlias)), SqlTypeAlias.Boolean},
        {(Tokens._BOOL, nameof(SqlTypeAlias)), SqlTypeAlias.Bool},
        {(Tokens._CHAR, nameof(SqlTypeAlias)), SqlTypeAlias.Char},
        {(Tokens._CHARACTER, nameof(SqlTypeAlias)), SqlTypeAlias.Character},
        {(Tokens._CLOB, nameof(SqlTypeAlias)), SqlTypeAlias.Clob},
        {(Tokens._NCHAR, nameof(SqlTypeAlias)), SqlTypeAlias.NChar},
        {(Tokens._NCLOB, nameof(SqlTypeAlias)), SqlTypeAlias.NClob},
        {(Tokens._VARCHAR, nameof(SqlTypeAlias)), SqlTypeAlias.Varchar},
        {(Tokens._BINARY, nameof(SqlTypeAlias)), SqlTypeAlias.Binary},
        {(Tokens._BLOB, nameof(SqlTypeAlias)), SqlTypeAlias.Blob},
        {(Tokens._VARBINARY, nameof(SqlTypeAlias)), SqlTypeAlias.Varbinary},
        {(Tokens._VARBYTE, nameof(SqlTypeAlias)), SqlTypeAlias.Varbyte},
        {(Tokens._FLOAT, nameof(SqlTypeAlias)), SqlTypeAlias.Float},
        {(Tokens._FLOAT4, nameof(SqlTypeAlias)), SqlTypeAlias.Float4},
        {(Tokens._FLOAT8, nameof(SqlTypeAlias)), SqlTypeAlias.Float8},
        // PivotUnpivotKeywords
        {(Tokens._PIVOT, nameof(PivotUnpivotKeywords)), PivotUnpivotKeywords.Pivot},
        {(Tokens._UNPIVOT, nameof(PivotUnpivotKeywords)), PivotUnpivotKeywords.Unpivot},
        // ReturnBehaviorKeyword
        {(Tokens._IMMUTABLE, nameof(ReturnBehaviorKeyword)), ReturnBehaviorKeyword.Immutable},
        {(Tokens._VOLATILE, nameof(ReturnBehaviorKeyword)), ReturnBehaviorKeyword.Volatile},
        // AlterModify
        {(Tokens._ALTER, nameof(AlterModify)), AlterModify.Alter},
        {(Tokens._MODIFY, nameof(AlterModify)), AlterModify.Modify},
        // TempOrTemporaryKeyword
        {(Tokens._TEMP, nameof(TempOrTemporaryKeyword)), TempOrTemporaryKeyword.Temp},
        {(Tokens._TEMPORARY, nameof(TempOrTemporaryKeyword)), TempOrTemporaryKeyword.Temporary},
        // WorkTransaction
        {(Tokens._WORK, nameof(WorkTransaction)), WorkTransaction.Work},
        {(Tokens._TRANSACTION, nameof(WorkTransaction)), WorkTransaction.Transaction},
        {(Tokens._TRAN, nameof(WorkTransaction)), WorkTransaction.Tran},
        // ActionKeywordEnum
        {(Tokens._ALL, nameof(ActionKeywordEnum)), ActionKeywordEnum.All},
        {(Tokens._USAGE, nameof(ActionKeywordEnum)), ActionKeywordEnum.Usage},
        {(Tokens._UNDER, nameof(ActionKeywordEnum)), ActionKeywordEnum.Under},
        {(Tokens._ALTER, nameof(ActionKeywordEnum)), ActionKeywordEnum.Alter},
        // AdvancedFunctionKeyword
        {(Tokens._CURRENT_CATALOG, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.Current_Catalog},
        {(Tokens._CURRENT_MEMBER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.Current_Member},
        {(Tokens._CURRENT_PATH, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.Current_Path},
        {(Tokens._CURRENT_ROLE, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.Current_Role},
        {(Tokens._CURRENT_SCHEMA, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.Current_Schema},
        {(Tokens._CURRENT_USER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.Current_User},
        {(Tokens._SESSION_USER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.Session_User},
        {(Tokens._SYSTEM_USER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.System_User},
        {(Tokens._USER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.User},
        // AlterRenameElement
        {(Tokens._COLUMN, nameof(AlterRenameElement)), AlterRenameElement.Column},
        {(Tokens._CONSTRAINT, nameof(AlterRenameElement)), AlterRenameElement.Constraint},
        // DeferredImmediateKeyword
        {(Tokens._DEFERRED, nameof(DeferredImmediateKeyword)), DeferredImmediateKeyword.Deferred},
        {(Tokens._IMMEDIATE, nameof(DeferredImmediateKeyword)), DeferredImmediateKeyword.Immediate},
        // OnOffKeyword
        {(Tokens._ON, nameof(OnOffKeyword)), OnOffKeyword.On},
        {(Tokens._OFF, nameof(OnOffKeyword)), OnOffKeyword.Off},
        // LocalGlobalKeyword
        {(Tokens._LOCAL, nameof(LocalGlobalKeyword)), LocalGlobalKeyword.Local},
        {(Tokens._GLOBAL, nameof(LocalGlobalKeyword)), LocalGlobalKeyword.Global},
        // AssignOperators
        {(Tokens._EQ, nameof(AssignOperators)), AssignOperators.Equal},
        {(Tokens._COLONASSIGN, nameof(AssignOperators)), AssignOperators.ColonAssign},
        // OctetsCharactersKeyword
        {(Tokens._CHARACTERS_, nameof(OctetsCharactersKeyword)), OctetsCharactersKeyword.Characters},
        {(Tokens._OCTETS, nameof(OctetsCharactersKeyword)), OctetsCharactersKeyword.Octets},
        // AsInKeyword
        {(Tokens._AS, nameof(AsInKeyword)), AsInKeyword.As},
        {(Tokens._IN, nameof(AsInKeyword)), AsInKeyword.In},
        // TargetSourceKeyword
        {(Tokens._TARGET, nameof(TargetSourceKeyword)), TargetSourceKeyword.Target},
        {(Tokens._SOURCE, nameof(TargetSourceKeyword)), TargetSourceKeyword.Source},
        // StartEndKeyword
        {(Tokens._START, nameof(StartEndKeyword)), StartEndKeyword.Startt},
        {(Tokens._BEGIN, nameof(StartEndKeyword)), StartEndKeyword.Begin},
        {(Tokens._END_, nameof(StartEndKeyword)), StartEndKeyword.End},
        // FromToKeyword
        {(Tokens._FROM_, nameof(FromToKeyword)), FromToKeyword.From},
        {(Tokens._TO_, nameof(FromToKeyword)), FromToKeyword.To},
        // CascadeRestrictKeyword
        {(Tokens._CASCADE, nameof(CascadeRestrictKeyword)), CascadeRestrictKeyword.Cascade},
        {(Tokens._RESTRICT, nameof(CascadeRestrictKeyword)), CascadeRestrictKeyword.Restrict},
        // ObjectNameKeyword
        {(Tokens._COLUMN, nameof(ObjectNameKeyword)), ObjectNameKeyword.Column},
        {(Tokens._COLLATION, nameof(ObjectNameKeyword)), ObjectNameKeyword.Collation},
        {(Tokens._DATABASE, nameof(ObjectNameKeyword)), ObjectNameKeyword.Database},
        {(Tokens._DOMAIN, nameof(ObjectNameKeyword)), ObjectNameKeyword.Domain},
        {(Tokens._FUNCTION, nameof(ObjectNameKeyword)), ObjectNameKeyword.Function},
        {(Tokens._INDEX, nameof(ObjectNameKeyword)), ObjectNameKeyword.Index},
        {(Tokens._LANGUAGE, nameof(ObjectNameKeyword)), ObjectNameKeyword.Language},
        {(Tokens._PARAMETER, nameof(ObjectNameKeyword)), ObjectNameKeyword.Parameter},
        {(Tokens._PROCEDURE, nameof(ObjectNameKeyword)), ObjectNameKeyword.Procedure},
        {(Tokens._SCHEMA, nameof(ObjectNameKeyword)), ObjectNameKeyword.Schema},
        {(Tokens._SEQUENCE, nameof(ObjectNameKeyword)), ObjectNameKeyword.Sequence},
        {(Tokens._TABLE, nameof(ObjectNameKeyword)), ObjectNameKeyword.Table},
        {(Tokens._TABLESPACE, nameof(ObjectNameKeyword)), ObjectNameKeyword.Tablespace},
        {(Tokens._TRANSLATION, nameof(ObjectNameKeyword)), ObjectNameKeyword.Translation},
        {(Tokens._TYPE, nameof(ObjectNameKeyword)), ObjectNameKeyword.Type},
        {(Tokens._VIEW, nameof(ObjectNameKeyword)), ObjectNameKeyword.View},
        // SqlTypeAlias
        {(Tokens._GEOGRAPHY, nameof(SqlTypeAlias)), SqlTypeAlias.Geography},
        {(Tokens._GEOMETRY, nameof(SqlTypeAlias)), SqlTypeAlias.Geometry},
        {(Tokens._NVARCHAR, nameof(SqlTypeAlias)), SqlTypeAlias.NVarchar},
        // CrossOuter
        {(Tokens._CROSS, nameof(CrossOuter)), CrossOuter.Cross},
        {(Tokens._OUTER, nameof(CrossOuter)), CrossOuter.Outer},
        // MinMaxValueKeyword
        {(Tokens._MINVALUE, nameof(MinMaxValueKeyword)), MinMaxValueKeyword.Minvalue},
        {(Tokens._MAXVALUE, nameof(MinMaxValueKeyword)), MinMaxValueKeyword.Maxvalue},
        // FlowInterruptionAction
        {(Tokens._BREAK, nameof(FlowInterruptionAction)), FlowInterruptionAction.Break},
        {(Tokens._CONTINUE, nameof(FlowInterruptionAction)), FlowInterruptionAction.Continue},
        {(Tokens._EXIT, nameof(FlowInterruptionAction)), FlowInterruptionAction.Exit},
        {(Tokens._ITERATE, nameof(FlowInterruptionAction)), FlowInterruptionAction.Iterate},
        {(Tokens._LEAVE, nameof(FlowInterruptionAction)), FlowInterruptionAction.Leave},
        // RelyNorelyKeyword
        {(Tokens._RELY, nameof(RelyNorelyKeyword)), RelyNorelyKeyword.Rely},
        {(Tokens._NORELY, nameof(RelyNorelyKeyword)), RelyNorelyKeyword.Norely},
        // ColumnKeywords
        {(Tokens._COLUMN, nameof(ColumnKeywords)), ColumnKeywords.Column},
        {(Tokens._COLUMNS, nameof(ColumnKeywords)), ColumnKeywords.Columns},
        // EnabledDisabled
        {(Tokens._DISABLED, nameof(EnabledDisabled)), EnabledDisabled.Disabled},
        {(Tokens._ENABLED, nameof(EnabledDisabled)), EnabledDisabled.Enabled},
        // SqlAndOrKeywords
        {(Tokens._AND, nameof(SqlAndOrKeywords)), SqlAndOrKeywords.And},
        {(Tokens._OR, nameof(SqlAndOrKeywords)), SqlAndOrKeywords.Or},
        // BeginStartKeywords
        {(Tokens._BEGIN, nameof(BeginStartKeywords)), BeginStartKeywords.Begin},
        {(Tokens._START, nameof(BeginStartKeywords)), BeginStartKeywords.Start},

        // SqlRollupCube
        {(Tokens._ROLLUP, nameof(SqlRollupCube)), SqlRollupCube.Rollup},
        {(Tokens._CUBE, nameof(SqlRollupCube)), SqlRollupCube.Cube},
        // TrueFalse
        {(Tokens._TRUE, nameof(TrueFalse)), TrueFalse.True},
        {(Tokens._FALSE, nameof(TrueFalse)), TrueFalse.False},
        // DeletePreserve
        {(Tokens._DELETE, nameof(DeletePreserve)), DeletePreserve.Delete},
        {(Tokens._PRESERVE, nameof(DeletePreserve)), DeletePreserve.Preserve},


        // DatetimeKeyword
        {(Tokens._YEAR, nameof(DatetimeKeyword)), DatetimeKeyword.Year},
        {(Tokens._YEARS, nameof(DatetimeKeyword)), DatetimeKeyword.Years},
        {(Tokens._QUARTER, nameof(DatetimeKeyword)), DatetimeKeyword.Quarter},
        {(Tokens._MONTH, nameof(DatetimeKeyword)), DatetimeKeyword.Month},
        {(Tokens._MONTHS, nameof(DatetimeKeyword)), DatetimeKeyword.Months},
        {(Tokens._WEEK, nameof(DatetimeKeyword)), DatetimeKeyword.Week},
        {(Tokens._WEEKS, nameof(DatetimeKeyword)), DatetimeKeyword.Weeks},
        {(Tokens._DAY, nameof(DatetimeKeyword)), DatetimeKeyword.Day},
        {(Tokens._DAYS, nameof(DatetimeKeyword)), DatetimeKeyword.Days},
        {(Tokens._HOUR, nameof(DatetimeKeyword)), DatetimeKeyword.Hour},
        {(Tokens._HOURS, nameof(DatetimeKeyword)), DatetimeKeyword.Hours},
        {(Tokens._MINUTE, nameof(DatetimeKeyword)), DatetimeKeyword.Minute},
        {(Tokens._MINUTES, nameof(DatetimeKeyword)), DatetimeKeyword.Minutes},
        {(Tokens._SECOND, nameof(DatetimeKeyword)), DatetimeKeyword.Second},
        {(Tokens._SECONDS, nameof(DatetimeKeyword)), DatetimeKeyword.Seconds},
        {(Tokens._MILLISECOND, nameof(DatetimeKeyword)), DatetimeKeyword.Millisecond},
        {(Tokens._MILLISECONDS, nameof(DatetimeKeyword)), DatetimeKeyword.Milliseconds},
        {(Tokens._MICROSECOND, nameof(DatetimeKeyword)), DatetimeKeyword.Microsecond},
        {(Tokens._MICROSECONDS, nameof(DatetimeKeyword)), DatetimeKeyword.Microseconds},
        // SqlAsIsKeyword
        {(Tokens._AS, "SqlAsIsKeyword"), AsIsKeywords.Aas},
        {(Tokens._IS, "SqlAsIsKeyword"), AsIsKeywords.Is},
    };
}
