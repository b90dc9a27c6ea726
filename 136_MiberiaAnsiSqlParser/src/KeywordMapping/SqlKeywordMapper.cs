using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser.KeywordMapping;

public class SqlKeywordMapper : SqlKeywordMapperBase<SqlKeywordMapper> {
    /// <summary>
    /// Built once per instance by the initializer and never changed afterwards, which is what lets
    /// the shared instance be read from many parses.
    /// </summary>
    protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new() {


        // EnableDisable
        {(Tokens._DISABLE, nameof(EnableDisable)), EnableDisable.DISABLE},
        {(Tokens._ENABLE, nameof(EnableDisable)), EnableDisable.ENABLE},
        // FromOrInKeyword
        {(Tokens._FROM_, nameof(FromOrInKeyword)), FromOrInKeyword.FROM},
        {(Tokens._IN, nameof(FromOrInKeyword)), FromOrInKeyword.IN},
        // IncludeExclude
        {(Tokens._INCLUDE, nameof(IncludeExclude)), IncludeExclude.INCLUDE},
        {(Tokens._EXCLUDE, nameof(IncludeExclude)), IncludeExclude.EXCLUDE},
        // SqlTypeAlias
        {(Tokens._BIT, nameof(SqlTypeAlias)), SqlTypeAlias.BIT},
        {(Tokens._NUMERIC, nameof(SqlTypeAlias)), SqlTypeAlias.NUMERIC},
        {(Tokens._DECIMAL, nameof(SqlTypeAlias)), SqlTypeAlias.DECIMAL},
        {(Tokens._DEC, nameof(SqlTypeAlias)), SqlTypeAlias.DEC},
        {(Tokens._DECFLOAT, nameof(SqlTypeAlias)), SqlTypeAlias.DECFLOAT},
        {(Tokens._DOUBLE, nameof(SqlTypeAlias)), SqlTypeAlias.DOUBLE},
        {(Tokens._INTEGER, nameof(SqlTypeAlias)), SqlTypeAlias.INTEGER},
        {(Tokens._INT, nameof(SqlTypeAlias)), SqlTypeAlias.INT},
        {(Tokens._INT8, nameof(SqlTypeAlias)), SqlTypeAlias.INT8},
        {(Tokens._SMALLINT, nameof(SqlTypeAlias)), SqlTypeAlias.SMALLINT},
        {(Tokens._BIGINT, nameof(SqlTypeAlias)), SqlTypeAlias.BIGINT},
        {(Tokens._BYTEINT, nameof(SqlTypeAlias)), SqlTypeAlias.BYTEINT},
        {(Tokens._TINYINT, nameof(SqlTypeAlias)), SqlTypeAlias.TINYINT},
        {(Tokens._REAL, nameof(SqlTypeAlias)), SqlTypeAlias.REAL},
        {(Tokens._BOOLEAN, nameof(SqlTypeAlias)), SqlTypeAlias.BOOLEAN},
        {(Tokens._BOOL, nameof(SqlTypeAlias)), SqlTypeAlias.BOOL},
        {(Tokens._CHAR, nameof(SqlTypeAlias)), SqlTypeAlias.CHAR},
        {(Tokens._CHARACTER, nameof(SqlTypeAlias)), SqlTypeAlias.CHARACTER},
        {(Tokens._CLOB, nameof(SqlTypeAlias)), SqlTypeAlias.CLOB},
        {(Tokens._NCHAR, nameof(SqlTypeAlias)), SqlTypeAlias.NCHAR},
        {(Tokens._NCLOB, nameof(SqlTypeAlias)), SqlTypeAlias.NCLOB},
        {(Tokens._VARCHAR, nameof(SqlTypeAlias)), SqlTypeAlias.VARCHAR},
        {(Tokens._BINARY, nameof(SqlTypeAlias)), SqlTypeAlias.BINARY},
        {(Tokens._BLOB, nameof(SqlTypeAlias)), SqlTypeAlias.BLOB},
        {(Tokens._VARBINARY, nameof(SqlTypeAlias)), SqlTypeAlias.VARBINARY},
        {(Tokens._VARBYTE, nameof(SqlTypeAlias)), SqlTypeAlias.VARBYTE},
        {(Tokens._FLOAT, nameof(SqlTypeAlias)), SqlTypeAlias.FLOAT},
        {(Tokens._FLOAT4, nameof(SqlTypeAlias)), SqlTypeAlias.FLOAT4},
        {(Tokens._FLOAT8, nameof(SqlTypeAlias)), SqlTypeAlias.FLOAT8},
        // PivotUnpivotKeywords
        {(Tokens._PIVOT, nameof(PivotUnpivotKeywords)), PivotUnpivotKeywords.PIVOT},
        {(Tokens._UNPIVOT, nameof(PivotUnpivotKeywords)), PivotUnpivotKeywords.UNPIVOT},
        // ReturnBehaviorKeyword
        {(Tokens._IMMUTABLE, nameof(ReturnBehaviorKeyword)), ReturnBehaviorKeyword.IMMUTABLE},
        {(Tokens._VOLATILE, nameof(ReturnBehaviorKeyword)), ReturnBehaviorKeyword.VOLATILE},
        // AlterModify
        {(Tokens._ALTER, nameof(AlterModify)), AlterModify.ALTER},
        {(Tokens._MODIFY, nameof(AlterModify)), AlterModify.MODIFY},
        // TempOrTemporaryKeyword
        {(Tokens._TEMP, nameof(TempOrTemporaryKeyword)), TempOrTemporaryKeyword.TEMP},
        {(Tokens._TEMPORARY, nameof(TempOrTemporaryKeyword)), TempOrTemporaryKeyword.TEMPORARY},
        // WorkTransaction
        {(Tokens._WORK, nameof(WorkTransaction)), WorkTransaction.WORK},
        {(Tokens._TRANSACTION, nameof(WorkTransaction)), WorkTransaction.TRANSACTION},
        {(Tokens._TRAN, nameof(WorkTransaction)), WorkTransaction.TRAN},
        // ActionKeywordEnum
        {(Tokens._ALL, nameof(ActionKeywordEnum)), ActionKeywordEnum.ALL},
        {(Tokens._USAGE, nameof(ActionKeywordEnum)), ActionKeywordEnum.USAGE},
        {(Tokens._UNDER, nameof(ActionKeywordEnum)), ActionKeywordEnum.UNDER},
        {(Tokens._ALTER, nameof(ActionKeywordEnum)), ActionKeywordEnum.ALTER},
        // AdvancedFunctionKeyword
        {(Tokens._CURRENT_CATALOG, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.CURRENT_CATALOG},
        {(Tokens._CURRENT_MEMBER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.CURRENT_MEMBER},
        {(Tokens._CURRENT_PATH, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.CURRENT_PATH},
        {(Tokens._CURRENT_ROLE, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.CURRENT_ROLE},
        {(Tokens._CURRENT_SCHEMA, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.CURRENT_SCHEMA},
        {(Tokens._CURRENT_USER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.CURRENT_USER},
        {(Tokens._SESSION_USER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.SESSION_USER},
        {(Tokens._SYSTEM_USER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.SYSTEM_USER},
        {(Tokens._USER, nameof(AdvancedFunctionKeyword)), AdvancedFunctionKeyword.USER},
        // AlterRenameElement
        {(Tokens._COLUMN, nameof(AlterRenameElement)), AlterRenameElement.COLUMN},
        {(Tokens._CONSTRAINT, nameof(AlterRenameElement)), AlterRenameElement.CONSTRAINT},
        // DeferredImmediateKeyword
        {(Tokens._DEFERRED, nameof(DeferredImmediateKeyword)), DeferredImmediateKeyword.DEFERRED},
        {(Tokens._IMMEDIATE, nameof(DeferredImmediateKeyword)), DeferredImmediateKeyword.IMMEDIATE},
        // OnOffKeyword
        {(Tokens._ON, nameof(OnOffKeyword)), OnOffKeyword.ON},
        {(Tokens._OFF, nameof(OnOffKeyword)), OnOffKeyword.OFF},
        // LocalGlobalKeyword
        {(Tokens._LOCAL, nameof(LocalGlobalKeyword)), LocalGlobalKeyword.LOCAL},
        {(Tokens._GLOBAL, nameof(LocalGlobalKeyword)), LocalGlobalKeyword.GLOBAL},
        // AssignOperators
        {(Tokens._EQ, nameof(AssignOperators)), AssignOperators.EQ},
        {(Tokens._COLONASSIGN, nameof(AssignOperators)), AssignOperators.COLONASSIGN},
        // OctetsCharactersKeyword
        {(Tokens._CHARACTERS_, nameof(OctetsCharactersKeyword)), OctetsCharactersKeyword.CHARACTERS_},
        {(Tokens._OCTETS, nameof(OctetsCharactersKeyword)), OctetsCharactersKeyword.OCTETS},
        // AsInKeyword
        {(Tokens._AS, nameof(AsInKeyword)), AsInKeyword.AS},
        {(Tokens._IN, nameof(AsInKeyword)), AsInKeyword.IN},
        // TargetSourceKeyword
        {(Tokens._TARGET, nameof(TargetSourceKeyword)), TargetSourceKeyword.TARGET},
        {(Tokens._SOURCE, nameof(TargetSourceKeyword)), TargetSourceKeyword.SOURCE},
        // StartEndKeyword
        {(Tokens._START, nameof(StartEndKeyword)), StartEndKeyword.START},
        {(Tokens._BEGIN, nameof(StartEndKeyword)), StartEndKeyword.BEGIN},
        {(Tokens._END_, nameof(StartEndKeyword)), StartEndKeyword.END_},
        // FromToKeyword
        {(Tokens._FROM_, nameof(FromToKeyword)), FromToKeyword.FROM_},
        {(Tokens._TO_, nameof(FromToKeyword)), FromToKeyword.TO_},
        // CascadeRestrictKeyword
        {(Tokens._CASCADE, nameof(CascadeRestrictKeyword)), CascadeRestrictKeyword.CASCADE},
        {(Tokens._RESTRICT, nameof(CascadeRestrictKeyword)), CascadeRestrictKeyword.RESTRICT},
        // ObjectNameKeyword
        {(Tokens._COLUMN, nameof(ObjectNameKeyword)), ObjectNameKeyword.COLUMN},
        {(Tokens._COLLATION, nameof(ObjectNameKeyword)), ObjectNameKeyword.COLLATION},
        {(Tokens._DATABASE, nameof(ObjectNameKeyword)), ObjectNameKeyword.DATABASE},
        {(Tokens._DOMAIN, nameof(ObjectNameKeyword)), ObjectNameKeyword.DOMAIN},
        {(Tokens._FUNCTION, nameof(ObjectNameKeyword)), ObjectNameKeyword.FUNCTION},
        {(Tokens._INDEX, nameof(ObjectNameKeyword)), ObjectNameKeyword.INDEX},
        {(Tokens._LANGUAGE, nameof(ObjectNameKeyword)), ObjectNameKeyword.LANGUAGE},
        {(Tokens._PACKAGE, nameof(ObjectNameKeyword)), ObjectNameKeyword.PACKAGE},
        {(Tokens._PROCEDURE, nameof(ObjectNameKeyword)), ObjectNameKeyword.PROCEDURE},
        {(Tokens._SCHEMA, nameof(ObjectNameKeyword)), ObjectNameKeyword.SCHEMA},
        {(Tokens._SEQUENCE, nameof(ObjectNameKeyword)), ObjectNameKeyword.SEQUENCE},
        {(Tokens._TABLE, nameof(ObjectNameKeyword)), ObjectNameKeyword.TABLE},
        {(Tokens._TABLESPACE, nameof(ObjectNameKeyword)), ObjectNameKeyword.TABLESPACE},
        {(Tokens._TRIGGER, nameof(ObjectNameKeyword)), ObjectNameKeyword.TRIGGER},
        {(Tokens._TYPE, nameof(ObjectNameKeyword)), ObjectNameKeyword.TYPE},
        {(Tokens._VIEW, nameof(ObjectNameKeyword)), ObjectNameKeyword.VIEW},
        // SqlTypeAlias
        {(Tokens._GEOGRAPHY, nameof(SqlTypeAlias)), SqlTypeAlias.GEOGRAPHY},
        {(Tokens._GEOMETRY, nameof(SqlTypeAlias)), SqlTypeAlias.GEOMETRY},
        {(Tokens._NVARCHAR, nameof(SqlTypeAlias)), SqlTypeAlias.NVARCHAR},
        // CrossOuter
        {(Tokens._CROSS, nameof(CrossOuter)), CrossOuter.CROSS},
        {(Tokens._OUTER, nameof(CrossOuter)), CrossOuter.OUTER},
        // MinMaxValueKeyword
        {(Tokens._MINVALUE, nameof(MinMaxValueKeyword)), MinMaxValueKeyword.MINVALUE},
        {(Tokens._MAXVALUE, nameof(MinMaxValueKeyword)), MinMaxValueKeyword.MAXVALUE},
        // FlowInterruptionAction
        {(Tokens._BREAK, nameof(FlowInterruptionAction)), FlowInterruptionAction.BREAK},
        {(Tokens._CONTINUE, nameof(FlowInterruptionAction)), FlowInterruptionAction.CONTINUE},
        {(Tokens._EXIT, nameof(FlowInterruptionAction)), FlowInterruptionAction.EXIT},
        {(Tokens._ITERATE, nameof(FlowInterruptionAction)), FlowInterruptionAction.ITERATE},
        {(Tokens._LEAVE, nameof(FlowInterruptionAction)), FlowInterruptionAction.LEAVE},
        // RelyNorelyKeyword
        {(Tokens._RELY, nameof(RelyNorelyKeyword)), RelyNorelyKeyword.RELY},
        {(Tokens._NORELY, nameof(RelyNorelyKeyword)), RelyNorelyKeyword.NORELY},
        // ColumnKeywords
        {(Tokens._COLUMN, nameof(ColumnKeywords)), ColumnKeywords.COLUMN},
        {(Tokens._COLUMNS, nameof(ColumnKeywords)), ColumnKeywords.COLUMNS},
        // EnabledDisabled
        {(Tokens._DISABLED, nameof(EnabledDisabled)), EnabledDisabled.DISABLED},
        {(Tokens._ENABLED, nameof(EnabledDisabled)), EnabledDisabled.ENABLED},
        // SqlAndOrKeywords
        {(Tokens._AND, nameof(SqlAndOrKeywords)), SqlAndOrKeywords.AND},
        {(Tokens._OR, nameof(SqlAndOrKeywords)), SqlAndOrKeywords.OR},
        // BeginStartKeywords
        {(Tokens._BEGIN, nameof(BeginStartKeywords)), BeginStartKeywords.BEGIN},
        {(Tokens._START, nameof(BeginStartKeywords)), BeginStartKeywords.START},

        // SqlRollupCube
        {(Tokens._ROLLUP, nameof(SqlRollupCube)), SqlRollupCube.ROLLUP},
        {(Tokens._CUBE, nameof(SqlRollupCube)), SqlRollupCube.CUBE},
        // TrueFalse
        {(Tokens._TRUE, nameof(TrueFalse)), TrueFalse.TRUE},
        {(Tokens._FALSE, nameof(TrueFalse)), TrueFalse.FALSE},
        // DeletePreserve
        {(Tokens._DELETE, nameof(DeletePreserve)), DeletePreserve.DELETE},
        {(Tokens._PRESERVE, nameof(DeletePreserve)), DeletePreserve.PRESERVE},


        // DatetimeKeyword
        {(Tokens._YEAR, nameof(DatetimeKeyword)), DatetimeKeyword.YEAR},
        {(Tokens._YEARS, nameof(DatetimeKeyword)), DatetimeKeyword.YEARS},
        {(Tokens._QUARTER, nameof(DatetimeKeyword)), DatetimeKeyword.QUARTER},
        {(Tokens._MONTH, nameof(DatetimeKeyword)), DatetimeKeyword.MONTH},
        {(Tokens._MONTHS, nameof(DatetimeKeyword)), DatetimeKeyword.MONTHS},
        {(Tokens._WEEK, nameof(DatetimeKeyword)), DatetimeKeyword.WEEK},
        {(Tokens._WEEKS, nameof(DatetimeKeyword)), DatetimeKeyword.WEEKS},
        {(Tokens._DAY, nameof(DatetimeKeyword)), DatetimeKeyword.DAY},
        {(Tokens._DAYS, nameof(DatetimeKeyword)), DatetimeKeyword.DAYS},
        {(Tokens._HOUR, nameof(DatetimeKeyword)), DatetimeKeyword.HOUR},
        {(Tokens._HOURS, nameof(DatetimeKeyword)), DatetimeKeyword.HOURS},
        {(Tokens._MINUTE, nameof(DatetimeKeyword)), DatetimeKeyword.MINUTE},
        {(Tokens._MINUTES, nameof(DatetimeKeyword)), DatetimeKeyword.MINUTES},
        {(Tokens._SECOND, nameof(DatetimeKeyword)), DatetimeKeyword.SECOND},
        {(Tokens._SECONDS, nameof(DatetimeKeyword)), DatetimeKeyword.SECONDS},
        {(Tokens._MILLISECOND, nameof(DatetimeKeyword)), DatetimeKeyword.MILLISECOND},
        {(Tokens._MILLISECONDS, nameof(DatetimeKeyword)), DatetimeKeyword.MILLISECONDS},
        {(Tokens._MICROSECOND, nameof(DatetimeKeyword)), DatetimeKeyword.MICROSECOND},
        {(Tokens._MICROSECONDS, nameof(DatetimeKeyword)), DatetimeKeyword.MICROSECONDS},
        // SqlAsIsKeyword
        {(Tokens._AS, "SqlAsIsKeyword"), AsIsKeywords.AS},
        {(Tokens._IS, "SqlAsIsKeyword"), AsIsKeywords.IS},
    };
}
