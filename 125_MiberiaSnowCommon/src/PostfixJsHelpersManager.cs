/*
 * Collects JavaScript helper statements for a postfix translation and returns them wrapped in
 * region comments. Generators are stored by name and run against the context when the list is
 * requested. Single statements can be appended or put first. Each GetHelperStatements call appends
 * the generators' output to the same list again.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common.Contexts;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Common;

/// <summary>
/// Manages helper JavaScript functions that get added alongside postfix helpers
/// These helpers include function definitions such as exec and fixBind.
/// </summary>
public class PostfixJsHelpersManager
{
    /// <summary>
    /// TryAdd keeps the first generator under a name and ignores later ones with that name.
    /// </summary>
    private readonly Dictionary<string, Func<ToJsPostfixContext, IEnumerable<JSStat>>> helperGenerators = [];
    private readonly List<JSStat> helperStatements = [];

    /// <summary>
    /// The cast to TContext throws InvalidCastException if GetHelperStatements gets a context of
    /// another type.
    /// </summary>
    public void AddHelperGenerator<TContext>(string helperName, System.Func<TContext, IEnumerable<JSStat>> helperGenerator) where TContext : ToJsPostfixContext => helperGenerators.TryAdd(helperName, (context) => helperGenerator((TContext)context));

    public void AddHelperGenerator(string helperName, System.Func<JSStat> helperGenerator) => helperGenerators.TryAdd(helperName, (_) => [helperGenerator()]);

    public void AddHelperStatement(JSStat helper, bool addAtStart = false)
    {
        if (addAtStart)
        {
            helperStatements.Insert(0, helper);
        }
        else
        {
            helperStatements.Add(helper);
        }
    }

    public IEnumerable<JSStat> GetHelperStatements(ToJsPostfixContext ctx)
    {
        foreach (var helperGeneratorEntry in helperGenerators.Values)
        {
            helperStatements.AddRange(helperGeneratorEntry(ctx));
        }
        // Skipped on an empty list, where [0] and [^1] would throw.
        if (helperStatements.Count > 0)
        {
            AddHelpersRegionComments(ctx);
        }
        return helperStatements;
    }

    private void AddHelpersRegionComments(ToJsPostfixContext ctx)
    {
        // #region SnowConvert Helpers Code
        JSStat firstStatement = helperStatements[0];
        JSStat lastStatement = helperStatements[^1];
        // With one statement, first and last are the same node. Index 0 is reassigned before [^1]
        // is read, so that node carries both comments.
        helperStatements[0] = firstStatement.AddCommentInPosition(CommentPos.Above, $" REGION SnowConvert Helpers Code");
        helperStatements[^1] = lastStatement.AddCommentInPosition(CommentPos.Below, $" END REGION", null, true);
    }
}
