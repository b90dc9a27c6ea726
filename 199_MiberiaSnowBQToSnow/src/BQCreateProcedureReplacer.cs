/*
 * Converts a BigQuery CREATE PROCEDURE into a Snowflake procedure through the shared
 * BQToSnowContext. InitTopLevelDependencies marks the context as being inside a procedure and
 * stores the procedure name, an OUT-parameter record with nothing counted yet and the argument
 * symbols. NewNode builds the Snowflake node and uses that record to choose the return type.
 * AfterChildren clears the procedure flag again.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.InlineProcedures;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof (IExtensibleAstDelegate))]
public class BQCreateProcedureReplacer : BQTopLevelObjectReplaceAstDelegate<SqlCreateProcedure, SqlCreateProcedure>
{
    private readonly IInlineProcedureDialectFallback inlineProcedureDialectFallback;

    [ImportingConstructor]
    public BQCreateProcedureReplacer(IInlineProcedureDialectFallback inlineProcedureDialectFallback)
    {
        this.inlineProcedureDialectFallback = inlineProcedureDialectFallback;
    }

    protected override void InitTopLevelDependencies(SqlCreateProcedure node, BQToSnowContext ctx)
    {
        ctx.IsProcedure = true;
        var name = node.SchemaQualifiedRoutineName.GetName(NameFormat.SimpleQualified);
        ctx.ProcedureOrFunctionName = name;

        // OUT-parameter tracking starts at zero with no return statement. GetReturnType later
        // reads HasOutParameters from this object to choose between VARIANT and INT.
        ctx.OutParameterInfo = new OutParameterInfo
        {
            OutParameterCount = 0,
            ProcedureHasReturnStatement = false,
            ProcedureOrFunctionFullName = node.SchemaQualifiedRoutineName.GetName(NameFormat.SimpleQualified)
        };

        // The symbols are taken from ctx.OriginalNode, not from the node argument. The cast throws
        // if that node is not an ISqlNamedElement.
        ctx.ArgumentSymbols = SymbolUtils.GetProcedureParameterSymbols(ctx, (ISqlNamedElement)ctx.OriginalNode, out _);
    }

    protected override SqlCreateProcedure NewNode(SqlCreateProcedure node, BQToSnowContext ctx)
    {
        var returnDataType = GetReturnType(ctx);

        // Every procedure built here is given EXECUTE AS CALLER, whatever the source declared.
        var executeAsCaller = Sf.ExecuteAsClause(Sf.Caller());
        var languageClause = Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(Miberia.SnowFlake.Sql.Ast.LanguageName.SQL)));
        // OfType keeps only the existing options that are routine characteristics and drops the
        // rest. LANGUAGE SQL is then inserted at index 0 so it comes first.
        var configurationOptions = node.GetConfigurationOptions().OfType<ISqlRoutineCharacteristic>().ToList();
        configurationOptions.Insert(0, languageClause);
        var comment = this.ObjectTaggingProvider.GetObjectTagComment(ctx);

        // The source's start, name and body are reused as they are. The parameter list is rebuilt
        // from the declared parameters, which is null when the procedure has no parameter list.
        SfCreateProcedure? createProcedure = Sf.CreateProcedure(node.ProcedureStart,
            node.SchemaQualifiedRoutineName, Sql.ReturnsClause(Sql.ReturnsDataType(returnDataType)),
            node.RoutineBody,
            parameterList: Sql.ParameterList(true, node.ParameterList.Value?.ParametersDeclarionList, true),
            routineCharacteristics: configurationOptions,
            commentClause: comment,
            callerOrOwner: executeAsCaller);

        // The unsupported-conversion issue is attached only when the fallback service returns a
        // fallback. Its reason list becomes the issue text.
        var unsupportedProcedureFallback = this.inlineProcedureDialectFallback.BuildUnsupportedProcedureConversionFallback();
        if (unsupportedProcedureFallback != null)
        {
            base.EwiProcessor.AddEwiDecoration(
                createProcedure,
                ctx,
                IssueName.UnsupportedProcedureConversion,
                default, unsupportedProcedureFallback.GetReasonListText());
        }

        return createProcedure;
    }

    protected override void AfterChildren(SqlCreateProcedure node, BQToSnowContext ctx)
    {
        // The flag is reset before the base call so it does not carry over to objects processed
        // after this procedure.
        ctx.IsProcedure = false;
        base.AfterChildren(node, ctx);
    }

    // In case there are out parameters, Snowflake version of INOUT parameters should only accept a variant type.
    private static SqlDataType GetReturnType(BQToSnowContext ctx)
    {
        // For example, a procedure with one OUT parameter returns VARIANT, and one with none
        // returns INT.
        if (ctx.OutParameterInfo.HasOutParameters)
        {
            return Sql.VariantType();
        }

        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int));
    }
}
