// Brought over from 062_MiberiaSparkSqlAst/src/SparkCreateDatabaseSchema.cs: 220's SparkEmit and delegate providers use this node, which 220 does
// not hold; the same class in 220's namespace on 220's bases (SparkSetItem, SparkCompound ...).
using System;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;


namespace Snowflake.CodeModeling.Spark.Sql.AST;

[Category("DDL")]
[GrammarElement(
    SqlKeywords.CREATE + SqlKeywords.SPACE + SparkKeywords.DATABASE,
    true)]
public partial class SparkCreateDatabaseSchema :
    SqlDataDefinitionLanguage,
    ISparkAst,
    IDynamicGrammarElement
{
    public readonly SqlKeyword Create;
    public readonly SparkDatabaseSchemaKeyword DatabaseSchema;
    public readonly Option<SqlIfNotExists> IfNotExists;
    public readonly SqlName Name;
    /// <summary>
    /// Excluded from generated node factories; Options is set by other means.
    /// </summary>
    [NodeFactoryIgnore]
    public readonly Sequence<ISparkCreateDbSchemaOption> Options;

    public const string NodeName = "CreateDatabaseSchema";

    /// <summary>
    /// Builds the element name from the keyword actually parsed, so it reads "CREATE DATABASE" or
    /// "CREATE SCHEMA"; the static attribute above always names DATABASE.
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        // ToUpper normalizes the keyword's source casing, so "schema" yields "CREATE SCHEMA".
        return SqlKeywords.CREATE
            + SqlKeywords.SPACE
            + DatabaseSchema.Text.ToUpper();
    }
}
