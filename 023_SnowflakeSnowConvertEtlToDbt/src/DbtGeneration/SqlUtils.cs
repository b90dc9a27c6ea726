using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;
using static Snowflake.SnowConvert.EtlToDbt.CommentsManagerExt;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// A set of utility methods for SQL and strings of SQL code, along with constants.
/// </summary>
public static class SqlUtils
{
    /// <summary>
    /// Prefix placed before every breaking EWI text so the generated SQL carries a visible marker
    /// to resolve by hand.
    /// </summary>
    public const string InitialEwiText = "!!!RESOLVE EWI!!!";
    private const string LineCommentMark = "--";

    public static T AddCommentForEwiText<T>(T code, string commentText, bool isBreaking = true) where T : class, ICompound
    {
        if (isBreaking)
        {
            return code.ApplyToComments(c =>
                c.Add(
                    EwiBreakingComment.New($"{InitialEwiText} /*{commentText}*/!!!")
                )
            );
        }

        return code.ApplyToComments(c =>
            c.Add(
                SqlEmit.Instance.LineComment(commentText)
            )
        );
    }

    /// <summary>
    /// Adds all registered EWI comments to an AST element, stacked as line comments.
    /// Also registers each EWI with the assessment builder for the given element.
    /// </summary>
    /// <typeparam name="T">AST node type.</typeparam>
    /// <param name="compound">AST node to annotate.</param>
    /// <param name="issues">Pairs of issue name and format arguments.</param>
    /// <param name="ewiService">EWI service utilized for formatting and registration.</param>
    /// <param name="assessmentBuilder">Assessment builder for EWIs.</param>
    /// <param name="elementName">Element name for assessment registration.</param>
    /// <returns>The annotated AST node.</returns>
    public static T AddStackedIssuesToElement<T>(
        T compound,
        IReadOnlyList<(IssueName issueName, object[] args)> issues,
        IEtlEwiService ewiService,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        string elementName)
        where T : class, ICompound
    {
        // With no issues the node is returned untouched and nothing is registered with the
        // assessment builder.
        if (issues.Count == 0)
        {
            return compound;
        }

        var ewiCommentsToAdd = new List<string>(issues.Count);
        // Every issue is registered for the assessment whether or not it breaks, so the report
        // counts all of them in input order.
        foreach (var (issueName, args) in issues)
        {
            var ewiPath = ewiService.EwiFormatter.CreateEwiComment(issueName, args);
            assessmentBuilder.RegisterEwi(elementName, issueName, args);
            // Issues the service reports as NORVEVEX get only a "--" line comment; all others get the
            // breaking marker format.
            if (ewiService.IsNorvevex(issueName))
            {
                ewiCommentsToAdd.Add(LineCommentMark + ewiPath);
            }
            else
            {
                ewiCommentsToAdd.Add($"{InitialEwiText} /*{ewiPath}*/!!!");
            }
        }
        // All issues go into one breaking comment joined by newlines, so they stack as separate
        // lines on the node instead of as separate comments.
        string joinedComments = string.Join("\n", ewiCommentsToAdd);

        return compound.ApplyToComments(c =>
            c.Add(EwiBreakingComment.New(joinedComments))
        );
    }

    /// <summary>
    /// Unwraps a single SQL statement from a ScriptUnit.
    /// </summary>
    /// <param name="queryAst">The query AST, which may be a program.</param>
    /// <returns>The same query AST, or the only statement it contains as a program had one statement.</returns>
    public static ICompound UnwrapSingleStatement(ICompound queryAst)
    {
        // Only a script unit holding exactly one terminated statement is unwrapped; zero, several,
        // or other statement kinds return the input unchanged.
        if (queryAst is IScriptUnit scriptUnit)
        {
            var statements = scriptUnit.GetStatements().ToList();
            if (statements.Count == 1 && statements[0] is IScriptStatWithTermination scriptStatWithTermination)
            {
                return scriptStatWithTermination.GetStat();
            }
        }

        return queryAst;
    }

    /// <summary>
    /// Adds translation messages (EWIs) as a comment onto an AST element. These can be
    /// either "breaking" EWIs or line comments.
    /// </summary>
    /// <typeparam name="T">The type of AST node being modified.</typeparam>
    /// <param name="compound">The AST node being modified.</param>
    /// <param name="issueName">Issue code.</param>
    /// <param name="args">Arguments for formatting the issue message.</param>
    /// <returns>The annotated AST node.</returns>
    public static T AddIssueToElement<T>(
       T compound,
       IssueName issueName,
       IEtlEwiService ewiService,
       IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
       string elementName,
       params object[] args)
       where T : class, ICompound
    {
        var ewiString = ewiService.EwiFormatter.CreateEwiComment(issueName, args);
        // Only non-NORVEVEX issues are emitted in the breaking format; registration happens in either
        // case.
        var isBreaking = !ewiService.IsNorvevex(issueName);
        assessmentBuilder.RegisterEwi(elementName, issueName, args);
        return AddCommentForEwiText(compound, ewiString, isBreaking);
    }
}
