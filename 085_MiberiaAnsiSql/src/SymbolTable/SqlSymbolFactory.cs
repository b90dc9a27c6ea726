using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public partial class SqlSymbolFactory : ISqlSymbolFactory
{
    private const string ExpectedPrimaryKeyPrefix = "pk";

    /// <inheritdoc />
    public virtual SqlSymbolKeyFactory KeyFactory { get; } = SqlSymbolKeyFactory.Instance;

    /// <inheritdoc />
    public virtual IFunctionSymbol CreateFunction(ISymbolKey key, SqlCreateFunction node, SqlSymbolLoaderContext ctx)
    {
        // Only a data-type returns clause yields a return type; any other returns form, or none,
        // passes null to the type analyzer.
        var returnType = node.ReturnsClause.Value?.ReturnsType switch
        {
            SqlReturnsDataType sqlReturnsDataType => sqlReturnsDataType.DataType,
            _ => null
        };

        return new ScalarFunction(key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, TypeAnalyzer.CreateType(returnType), false, ctx.CurrentTopLevelDatabase, false, false);
    }

    /// <summary>
    /// Defines the type analyzer that should be used to generate the types from SQL data types
    /// </summary>
    protected virtual SqlTypeAnalyzer TypeAnalyzer { get; } = new SqlTypeAnalyzer();

    /// <inheritdoc />
    public virtual IProcedureSymbol CreateProcedure(ISymbolKey key, SqlCreateProcedure node, SqlSymbolLoaderContext ctx)
    {
        ImmutableList<string> parameterNames = GetProcedureParameters(node);

        return new ProcedureSymbol(key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, parameterNames, false, ctx.CurrentTopLevelDatabase, node.ContainsCommit(), false);
    }

    /// <inheritdoc />
    public virtual ITableSymbol CreateTable(ISymbolKey key, SqlCreateTable node, SqlSymbolLoaderContext ctx)
    {
        // Only valid column definitions become table elements; constraints and erroneous columns
        // are left out.
        var table = new SqlTableSymbol(key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, GetElementNamesList(node.TableContentsSource.Value), false, ctx.CurrentTopLevelDatabase, false, IsGlobalTemporary(node), false);
        // The schema counts as implicit when the statement gave none, even though a current schema
        // is still recorded.
        table.SetSchemaImplicit(string.IsNullOrEmpty(ctx.DeclaredTopLevelSchema));
        return table;
    }

    /// <inheritdoc />
    public virtual ISqlCustomTypeSymbol CreateCustomType(ISymbolKey key, SqlCreateType node, SqlSymbolLoaderContext ctx)
    {
        return new SqlTopLevelCustomTypeSymbol(key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, GetCustomTypeKind(node), false);
    }

    /// <inheritdoc />
    public ITableSymbol CreateExternalTable(ISymbolKey key, ISqlCreateExternalTable node, SqlSymbolLoaderContext context)
    {
        return new SqlExternalTableSymbol(key, context.CurrentTopLevelName, context.CurrentTopLevelSchema, GetElementNamesList(node.GetColumnsList), context.CurrentTopLevelDatabase);
    }

    /// <summary>
    /// Analyzes if given temporary table is a Global temporary table
    /// </summary>
    /// <param name="node"></param>
    protected virtual bool IsGlobalTemporary(SqlCreateTable node)
    {
        // A table is global temporary only when its scope has an explicit keyword equal to
        // "Global", compared case-insensitively.
        return node.TableStart is SqlCreateTableStartBase { TableScope.Value: SqlTemporaryScope { Keyword.HasValue: true } scope } && 
               scope.Keyword.Value.Text.Equals("Global", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Computes the constraint name given the a name alias or return the combination of constraints keys if any.
    /// </summary>
    /// <param name="name">A primary key structure name alias</param>
    /// <param name="referencedConstraints">The referenced constraits in the primary key.</param>
    /// <returns></returns>
    protected string GetUniqueConstraintName(SqlName name, IEnumerable<SqlName> referencedConstraints)
    {
        return GenerateIndexName(name, referencedConstraints, ExpectedPrimaryKeyPrefix);
    }

    /// <summary>
    /// Returns the _fake_ names used for the parameters of a procedure. For anonymous parameters it returns $n where
    /// n is the position in the arguments list.
    /// </summary>
    protected virtual ImmutableList<string> GetProcedureParameters(SqlCreateProcedure node)
    {
        List<string> nameParameters = new();
        int count = 1;
        foreach (var parameter in node.ParameterList.Value?.ParametersDeclarionList ?? Enumerable.Empty<SqlParameterDeclaration>())
        {
            // Unnamed parameters get a one-based positional name, so the second unnamed parameter
            // becomes "$2"; the counter also advances for named parameters, so positions stay
            // aligned with the declaration list.
            var name = parameter.Name.Value?.GetName(NameFormat.Simple) ?? $"${count}";

            nameParameters.Add(name);
            count++;
        }
        return ImmutableList.ToImmutableList(nameParameters);
    }

    /// <summary>
    /// Gets the list of elements generated by a SQL Table definition
    /// </summary>
    protected virtual ImmutableList<string> GetElementNamesList(ISqlTableContentsSource source)
    {
        // An error node's TableElements is null (the contents did not parse): the table has no named elements.
        if (source is SqlTableElementList { IsError: false } tableElements)
        {
            List<string> names = new();
            foreach (var element in tableElements.TableElements)
            {
                if (element is SqlColumnDefinition { IsError: false } column)
                {
                    names.Add(column.ColumnName.GetName(NameFormat.Simple));
                }
            }

            return ImmutableList.ToImmutableList(names);
        }

        return ImmutableList.Create<string>();
    }

    /// <summary>
    /// The kind of a type created by CREATE TYPE: the data type it is declared as (AS INT), or a
    /// structured type of its elements (AS (a INT, b CHAR)), a subtype when it is declared UNDER another
    /// type; null when the statement declares neither.
    /// </summary>
    protected virtual ISqlSymbolType GetCustomTypeKind(SqlCreateType node)
    {
        if (node.CreateTypeBody.GetValueOrDefault() is not SqlCreateTypeBody body)
            return null;
        var superType = body.SubtypeClause.GetValueOrDefault()?.SuperType;
        return body.TypeDefinition.GetValueOrDefault()?.DefinitionBody switch
        {
            SqlCreateTypePredefinedDefinition predefined => TypeAnalyzer.CreateType(predefined.Type),
            SqlCreateTypeElementList elements => CreateStructuredCustomType(elements, superType),
            _ => null,
        };
    }

    /// <summary>
    /// Creates a structured custom type for the given create type element list.
    /// If a parent name is provided, a subtype symbol is created.
    /// </summary>
    protected virtual SqlSymbolType CreateStructuredCustomType(SqlCreateTypeElementList node, SqlName parentName = null)
    {
        List<string> columnNames = new List<string>();

        foreach (var element in node.Elements)
        {
            // Only column definitions add properties; other element kinds are ignored.
            if (element.TypeElement.Value1 is SqlColumnDefinition column)
            {
                columnNames.Add(column.ColumnName.GetName(NameFormat.Simple));
            }
        }

        var properties = ImmutableList.ToImmutableList(columnNames);

        // A parent name turns the type into a subtype that records the parent's short name.
        if (parentName != null)
        {
            return new SqlStructuredSubtypeCustomSymbolType(properties, parentName.GetName(NameFormat.Simple));
        }

        return new SqlStructuredCustomSymbolType(properties);
    }

    /// <summary>
    /// Gets the list of the names of the parameters for the specified function.
    /// </summary>
    protected virtual ImmutableList<string> GetParameterNames(SqlCreateFunction node)
    {
        return ImmutableList.ToImmutableList(
            node.ParameterList.Value?.ParametersDeclarionList.Select(parameter =>
                parameter.Name.Value?.GetName(NameFormat.Simple) ?? string.Empty)
            ?? Enumerable.Empty<string>());
    }

    /// <summary>
    /// Returns whether a create function definition has the specified option.
    /// </summary>
    protected bool HasOption<T>(SqlCreateFunction node)
        where T : SqlStartOption
    {
        // Options are read only from a standard function start; any other start reports no option.
        if (node.FunctionStart is SqlCreateFunctionStart start)
        {
            return start.Options.Any(option => option is T);
        }

        return false;
    }

    /// <summary>
    /// Generates the index name given the name of the constraint, if any, otherwise it computes the composed index name.
    /// This should be the name of the constraint if specified, or a generated name if not.
    /// </summary>
    protected string GenerateIndexName(SqlName name, IEnumerable<SqlName> referencedConstraints, string defaultConstraintName)
    {
        // With no explicit name the index name is the default prefix followed by each referenced
        // column's key in order; for example prefix "pk" with columns A and B gives "pk" plus the
        // key of A plus the key of B. An empty column list yields the prefix alone.
        return name == null
            ? referencedConstraints.Aggregate(defaultConstraintName,
                (accumulated, next) =>
                {
                    var indexKey = KeyFactory.CreateKey(next.GetName(NameFormat.Simple));
                    return string.Concat(accumulated, indexKey.Key);

                })
            : KeyFactory.CreateKey(name.GetName(NameFormat.Simple)).Key;
    }
}
