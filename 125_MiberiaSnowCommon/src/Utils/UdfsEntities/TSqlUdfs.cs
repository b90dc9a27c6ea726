/*
 * Builds the list of helper entries for the language named "Transact". Each UdfHelper pairs a
 * helper name with the .sql file that holds it and passes SourceLanguage.Transact. The Export
 * attribute publishes the class to MEF composition under the LanguageUdf contract, so code
 * importing LanguageUdf instances can obtain it together with other exporters such as TdUdfs. The
 * whole list is built once, in the constructor, and the class adds no other behaviour.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Utils.UdfsEntities;

/// <summary>
/// TSQL udfs class.
/// </summary>
[Export(typeof(LanguageUdf))]
public class TSqlUdfs : LanguageUdf
{
    /// <summary>
    /// This is fixed text, and it spells the same word as the SourceLanguage.Transact member that
    /// every entry below passes.
    /// </summary>
    public override string Language => "Transact";

    /// <summary>
    /// As a get-only auto-property, it can be assigned only during construction, so the list
    /// reference stays fixed for the life of the object. The List it refers to is still an ordinary
    /// mutable list.
    /// </summary>
    public override List<UdfHelper> Helpers { get; }

    /// <summary>
    /// Each call builds a new List, so separate TSqlUdfs instances never share one list of entries.
    /// </summary>
    public TSqlUdfs()
    {
        // The capacity of 59 equals the number of entries written below, so the initializer fills
        // the list without regrowing. Entries keep the order written here. Several names point to
        // one file: eight to DATETIME_FUNCTIONS_UDF.sql, seven to OBJECT_ID_UDF.sql, and four each
        // to HIERARCHYID_UDF.sql and JSON_UDF.sql. A file name therefore does not identify a
        // single helper. SP_MSREPLRAISERROR is the only entry that passes generateEwi: false.
        // Every other entry leaves that parameter at its default.
        Helpers = new List<UdfHelper>(59)
        {
            new("SUBTRACT_TIMESTAMP_TZ_UDF", "DATETIME_FUNCTIONS_UDF.sql", SourceLanguage.Transact),
            new("SUM_TIMESTAMP_TZ_UDF", "DATETIME_FUNCTIONS_UDF.sql", SourceLanguage.Transact),
            new("CAST_TIME_TO_TIMESTAMP_TZ_UDF", "DATETIME_FUNCTIONS_UDF.sql", SourceLanguage.Transact),
            new("CAST_NUMERIC_TO_TIMESTAMP_TZ_UDF", "DATETIME_FUNCTIONS_UDF.sql", SourceLanguage.Transact),
            new("CAST_TIMESTAMP_TZ_TO_NUMERIC_UDF", "DATETIME_FUNCTIONS_UDF.sql", SourceLanguage.Transact),
            new("GET_CURRENT_TIMEZONE_UDF", "DATETIME_FUNCTIONS_UDF.sql", SourceLanguage.Transact),
            new("GET_WEEK_START_UDF", "DATETIME_FUNCTIONS_UDF.sql", SourceLanguage.Transact),
            new("DATE_PART_WEEK_DAY_UDF", "DATETIME_FUNCTIONS_UDF.sql", SourceLanguage.Transact),
            new("ALL_PARAMETERS_VIEW", "ALL_PARAMETERS_VIEW.sql", SourceLanguage.Transact),
            new("DB_ID_UDF", "DB_ID_UDF.sql", SourceLanguage.Transact),
            new("DIFFERENCE_UDF", "DIFFERENCE_UDF.sql", SourceLanguage.Transact),
            new("ERROR_LINE_UDF", "ERROR_LINE_UDF.sql", SourceLanguage.Transact),
            new("ERROR_NUMBER_UDF", "ERROR_NUMBER_UDF.sql", SourceLanguage.Transact),
            new("ERROR_PROCEDURE_UDF", "ERROR_PROCEDURE_UDF.sql", SourceLanguage.Transact),
            new("ERROR_SEVERITY_UDF", "ERROR_SEVERITY_UDF.sql", SourceLanguage.Transact),
            new("ERROR_STATE_UDF", "ERROR_STATE_UDF.sql", SourceLanguage.Transact),
            new("FORMATMESSAGE_UDF", "FORMATMESSAGE_UDF.sql", SourceLanguage.Transact),
            new("IS_MEMBER_UDF", "IS_MEMBER_UDF.sql", SourceLanguage.Transact),
            new("ISNUMERIC_UDF", "ISNUMERIC_UDF.sql", SourceLanguage.Transact),
            new("TABLE_OBJECT_ID_UDF", "OBJECT_ID_UDF.sql", SourceLanguage.Transact),
            new("VIEW_OBJECT_ID_UDF", "OBJECT_ID_UDF.sql", SourceLanguage.Transact),
            new("CONSTRAINT_OBJECT_ID_UDF", "OBJECT_ID_UDF.sql", SourceLanguage.Transact),
            new("SEQUENCE_OBJECT_ID_UDF", "OBJECT_ID_UDF.sql", SourceLanguage.Transact),
            new("PROCEDURE_OBJECT_ID_UDF", "OBJECT_ID_UDF.sql", SourceLanguage.Transact),
            new("FUNCTION_OBJECT_ID_UDF", "OBJECT_ID_UDF.sql", SourceLanguage.Transact),
            new("OBJECT_ID_UDF", "OBJECT_ID_UDF.sql", SourceLanguage.Transact),
            new("OBJECT_SCHEMA_NAME_UDF", "OBJECT_SCHEMA_NAME_UDF.sql", SourceLanguage.Transact),
            new("PARSENAME_UDF", "PARSENAME_UDF.sql", SourceLanguage.Transact),
            new("PATINDEX_UDF", "PATINDEX_UDF.sql", SourceLanguage.Transact),
            new("QUOTENAME_UDF", "QUOTENAME_UDF.sql", SourceLanguage.Transact),
            new("UPDATE_ERROR_VARS_UDF", "UPDATE_ERROR_VARS_UDF.sql", SourceLanguage.Transact),
            new("RAISERROR_UDF", "RAISERROR_UDF.sql", SourceLanguage.Transact),
            new("SWITCHOFFSET_UDF", "SWITCHOFFSET_UDF.sql", SourceLanguage.Transact),
            new("TODATETIMEOFFSET_UDF", "TODATETIMEOFFSET_UDF.sql", SourceLanguage.Transact),
            new("XP_LOGININFO_UDF", "XP_LOGININFO_UDF.sql", SourceLanguage.Transact),
            new("OPENXML_UDF", "OPENXML_UDF.sql", SourceLanguage.Transact),
            new("SP_ADDEXTENDEDPROPERTY_UDP", "SP_ADDEXTENDEDPROPERTY_UDP.sql", SourceLanguage.Transact),
            new("THROW_UDP", "THROW_UDP.sql", SourceLanguage.Transact),
            new("SSC_NESTLEVEL_UDP", "SSC_NESTLEVEL_UDP.sql", SourceLanguage.Transact),
            new("SP_MSREPLRAISERROR", "SP_MSREPLRAISERROR.sql", SourceLanguage.Transact, generateEwi: false),
            new("FOR_XML_UDF", "FOR_XML_UDF.sql", SourceLanguage.Transact),
            new("FOR_XML_EXPLICIT_UDF", "FOR_XML_EXPLICIT_UDF.sql", SourceLanguage.Transact),
            new("XML_MODIFY_INSERT_ATTRIBUTE_FIRST_UDF", "XML_MODIFY_INSERT_ATTRIBUTE_FIRST_UDF.sql", SourceLanguage.Transact),
            new("SSC_XML_DESCENDANT_ATTRIBUTE_EQUALS", "SSC_XML_DESCENDANT_ATTRIBUTE_EQUALS.sql", SourceLanguage.Transact),
            new("SSC_XML_PATH_PREDICATE_EXISTS", "SSC_XML_PATH_PREDICATE_EXISTS.sql", SourceLanguage.Transact),
            new("XML_MODIFY_INSERT_ELEMENT_LAST_UDF", "XML_MODIFY_INSERT_ELEMENT_LAST_UDF.sql", SourceLanguage.Transact),
            new("TRANSFORM_SP_EXECUTE_SQL_STRING_UDF", "TRANSFORM_SP_EXECUTE_SQL_STRING_UDF.sql", SourceLanguage.Transact),
            new("HIERARCHY_GET_ANCESTOR_UDF", "HIERARCHYID_UDF.sql", SourceLanguage.Transact),
            new("HIERARCHY_GET_LEVEL_UDF", "HIERARCHYID_UDF.sql", SourceLanguage.Transact),
            new("HIERARCHY_TO_BINARY_UDF", "HIERARCHYID_UDF.sql", SourceLanguage.Transact),
            new("BINARY_TO_HIERARCHY_UDF", "HIERARCHYID_UDF.sql", SourceLanguage.Transact),
            new("OPENJSON_UDF", "JSON_UDF.sql", SourceLanguage.Transact),
            new("OPENJSON_WITH_SCHEMA_UDF", "JSON_UDF.sql", SourceLanguage.Transact),
            new("GET_JSON_VALUE_UDF", "JSON_UDF.sql", SourceLanguage.Transact),
            new("JSON_MODIFY_UDF", "JSON_UDF.sql", SourceLanguage.Transact),
            new("STRING_SPLIT_UDF", "STRING_SPLIT_UDF.sql", SourceLanguage.Transact),
            new("DAYNAME_UDF", "DAYNAME_UDF.sql", SourceLanguage.Transact),
            new("COL_LENGTH_UDF", "COL_LENGTH_UDF.sql", SourceLanguage.Transact),
            new("OBJECTPROPERTY_UDF", "OBJECTPROPERTY_UDF.sql", SourceLanguage.Transact),
        };
    }
}
