/*
 * Static helpers that build and inspect Scala AST nodes for replacer code, all through the shared
 * SclEmit instance. Builders turn strings into paths, stable ids, imports, calls and literals by
 * stacking the grammar layers simple, prefix, postfix, Expr1 and Expr. Readers walk the same
 * layers back with safe casts and return null, empty or zero when the shape does not match. Other
 * helpers normalize symbol full names by rewriting bracketed generics to [T], test whether an
 * expression resolves to the SparkSession builder, and register issues through the context's issue
 * manager.
 */
using System.Text;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;

/// <summary>
/// Methods to help to create or modify nodes of ScalaAst
/// </summary>
public static class SclReplacerUtils
{
    /// <summary>
    /// Entries use the "Type.method(paramTypes)" form of symbol full names. Some entries already
    /// carry the [T] generic form, while others keep concrete type arguments, so a lookup only hits
    /// when the caller builds the key in exactly the same form.
    /// </summary>
    internal static readonly HashSet<string> NotRequiredTailExprFunctionsFullNames = [
        "org.apache.spark.sql.Builder.enableHiveSupport()",
        "org.apache.spark.sql.Builder.config(scala.String,scala.String)",
        "org.apache.spark.sql.Builder.config(scala.String,scala.Long)",
        "org.apache.spark.sql.Builder.config(scala.String,scala.Double)",
        "org.apache.spark.sql.Builder.config(scala.String,scala.Boolean)",
        "org.apache.spark.sql.Builder.config(org.apache.spark.SparkConf)",
        "org.apache.spark.sql.Builder.config(scala.Map[scala.String,scala.Any])",
        "org.apache.spark.sql.Builder.config(scala.Map[T])",
        "org.apache.spark.sql.Builder.config(java.util.Map[scala.String,scala.Any])",
        "org.apache.spark.sql.Builder.config(java.util.Map[T])",
        "org.apache.spark.sql.Builder.master(scala.String)",
        "org.apache.spark.sql.DataFrame.coalesce(scala.Int)",
        "org.apache.spark.sql.DataFrame.unpersist()",
        "org.apache.spark.sql.DataFrame.unpersist(scala.Boolean)",
        "org.apache.spark.sql.Dataset[T].unpersist()",
        "org.apache.spark.sql.Dataset[T].unpersist(scala.Boolean)",
    ];
    internal static readonly string NotRequiredFullName = "org.apache.spark.sql.SparkSession.sparkContext";

    private const string DoubleQuoteConstant = "\"";

    /// <summary>
    /// Shared emitter singleton that every builder in this class uses to create nodes.
    /// </summary>
    private static readonly SclEmit Scl = SclEmit.Instance;
    /// <summary>
    /// IsSparkSession treats an expression as a session only when its resolved symbol's full name
    /// equals this getOrCreate() call exactly.
    /// </summary>
    private const string BuilderFunctionFullName = "org.apache.spark.sql.Builder.getOrCreate()";

    /// <summary>
    /// Given a set of strings it creates a SclStableId (e.g: "parent","child" -> parent.child)
    /// </summary>
    /// <param name="ids">Id list</param>
    /// <returns>SclStableId</returns>
    public static SclStableId GetStableId(params string[] ids)
    {
        // Each id becomes one Path1Id segment, in argument order, so ("a","b") yields a.b; with no
        // ids an empty list is passed to StableId.
        var paths = new List<SclPath1>();

        foreach (var id in ids)
        {
            paths.Add(Scl.Path1Id(id));
        }

        return Scl.StableId(paths);
    }

    /// <summary>
    /// Because we are having different signatures (e.g. collect() -> DataFrame.collect(): Seq[Row])
    /// and (collect(columns) -> DataFrame.collect(cols: Int*): Seq[Row])
    /// For now, we are redirecting both of them to the same FullName
    /// Also we replace Generics with T (e.g createDataFrame[T] -> createDataFrame[T])
    /// But also we have exceptions, for example a createDataFrame[T](data: Seq[T], schema: Seq[String]) and createDataFrame[Row](data: RDD[Row], columns: StructType)
    /// So to keep them differentiated we use a flag, normalizeAllGenerics.
    /// In this case if it is set to true, all generics will be replaced by "T".
    /// Otherwise, it will set it to T, except part "[TheGenericExample]" when is it placed in parenthesis (Seq[Row], StructType)
    /// </summary>
    /// <param name="fullName">Original fullName</param>
    /// <param name="normalizeAllGenerics">normalizeAll flag, if it sets to false, then [The generic expression in parenthesis] will be untouched.</param>
    public static string NormalizeGenericFullName(string fullName, bool normalizeAllGenerics = false)
    {
        // Null or empty input is returned unchanged.
        if (string.IsNullOrEmpty(fullName)) return fullName;
        if (normalizeAllGenerics) return ReplaceGenericsWithT(fullName);

        // Find the index of the opening parenthesis
        int parenIndex = fullName.IndexOf('(');

        // If no parenthesis, apply replacement to the whole name
        string processedPart = parenIndex >= 0 ? fullName[..parenIndex] : fullName;
        // Only the part before the first '(' is rewritten, so
        // "x.createDataFrame[Row](RDD[Row],StructType)" becomes
        // "x.createDataFrame[T](RDD[Row],StructType)". With normalizeAllGenerics set, the
        // parameter list would also become RDD[T].
        string originalPart = parenIndex >= 0 ? fullName[parenIndex..] : string.Empty;

        // The regex replaces only innermost bracket pairs in a single pass, so "a[b[c]]" becomes
        // "a[b[T]]" rather than "a[T]".
        return ReplaceGenericsWithT(processedPart) + originalPart;
    }

    /// <summary>
    /// Wraps the given expressions in one parenthesized argument list, keeping their order.
    /// </summary>
    internal static SclParArgumentExprs SclParArgumentExprs(params SclExpr[] exprs)
        => Scl.ParArgumentExprs(Scl.Exprs([.. exprs]));

    internal static SclSingleExprPath CreateSingleExprPath(params string[] names)
    {
        // One path segment per name, in order, joined into a single-expression path.
        var paths = names.Select(x => Scl.Path1Id(x)).Cast<SclPath1>().ToList();
        var path = Scl.Path(paths);
        return Scl.SingleExprPath(path);
    }

    internal static SclPath1 CreatePath1(string name) => Scl.Path1Id(name);

    internal static SclCallFunctionExpr CreateCallFunctionExpr(string id, SclArgumentExprs args)
    {
        var tail = CreateTailCallFunction(id, args);
        return Scl.CallFunctionExpr(tail);
    }

    /// <summary>
    /// hasDot is passed as the tail's dot flag, so chained calls such as x.f(...) set it to true,
    /// as CreateUpdateQueryTag does. Exactly one argument list is attached.
    /// </summary>
    internal static SclTailCallFunction CreateTailCallFunction(string id, SclArgumentExprs args, bool hasDot = false, Comments comments = null)
        => Scl.TailCallFunction(dot: hasDot, arguments: [args], id: CreatePath1(id), comments: comments);

    internal static SclSingleExprPath CreateSingleExprPath(params SclPath1[] names)
    {
        var path = Scl.Path(names.ToList());
        return Scl.SingleExprPath(path);
    }

    internal static SclSimpleExpr CreateSimpleExpr(SclSingleExpr singleExpr, params SclTailExpr[] tails)
        => Scl.SimpleExpr(singleExpr, tails);

    internal static SclSimpleExpr CreateSimpleExpr(SclPath singleExpr)
        => Scl.SimpleExpr(Scl.SingleExprPath(singleExpr));

    internal static SclImport CreateImport(string importStableId, string importId)
    {
        // The dotted import string is split on '.', so "a.b.c" becomes stable id a.b.c, and
        // importId is the name imported from it.
        var sclStableId = GetStableId([.. importStableId.Split('.')]);
        var importExprId = Scl.ImportExprId(importId, sclStableId);
        return Scl.Import([importExprId]);
    }

    internal static SclTopStatImport CreateTopStatImport(SclImport import) => Scl.TopStatImport(import);

    internal static Sequence<SclTopStat, SclSemi> TopStatToSeq(List<SclTopStat> topStatSeq)
    {
        var newLine = Scl.Semi(Semi.NewLine);
        // There is one separator fewer than stats, and all separators share the same newline node.
        // With an empty list, Count - 1 is -1 and Enumerable.Range throws
        // ArgumentOutOfRangeException.
        var newLinesList = Enumerable.Range(0, topStatSeq.Count - 1).Select(_ => newLine).ToList();
        return new Sequence<SclTopStat, SclSemi>(topStatSeq, newLinesList);
    }

    internal static SclExpr ToExpr(SclSimpleExprBase simpleExpr)
    {
        // Lifts the expression through prefix, postfix, Expr1 and Expr in that order.
        // GetIdentFromExpr and IsExprALiteralExpr unwrap exactly this chain.
        var stat = Scl.PrefixSimpleExpr(simpleExpr);
        var stat2 = Scl.PostfixExpr(stat);
        var stat3 = Scl.Expr1PostfixExpr(stat2);
        var stat4 = Scl.ExprExpr1(stat3);
        return stat4;
    }

    internal static string GetKey(SclSingleExpr node, string currentFileName, AstLocatorToken locator)
        => currentFileName + node.GetLine(locator);

    internal static SclPostfixExpr CreatePostfixExprWithLiteral(SclLiteralValue value)
    {
        // The three literal helpers share this stack, and callers pick the depth they need:
        // postfix, Expr1 or Expr.
        var singleExprLiteral = Scl.SingleExprLiteral(value);
        var simpleExpr = Scl.SimpleExpr(singleExprLiteral);
        var prefixSimpleExpr = Scl.PrefixSimpleExpr(simpleExpr);
        return Scl.PostfixExpr(prefixSimpleExpr);
    }

    internal static SclExpr1 CreateExpr1WithLiteral(SclLiteralValue value)
    {
        var postfixExpr = CreatePostfixExprWithLiteral(value);
        return Scl.Expr1PostfixExpr(postfixExpr);
    }

    internal static SclExpr CreateExprWithLiteral(SclLiteralValue value)
    {
        var expr1 = CreateExpr1WithLiteral(value);
        return Scl.ExprExpr1(expr1);
    }

    internal static void AccToComment(IPySclReplacerContext ctx, List<(StringBuilder Comment, SclTailExpr AnnotatedTail)> acc,
        SclTailExpr function, string? issueCode = null, params object[] args)
    {
        // annotatedTail stays null here; only the comment text is filled in before the pair is
        // added to acc.
        var (comment, annotatedTail) = (new StringBuilder(), (SclTailExpr?)null);

        if (issueCode is not null)
        {
            // The issue manager's result is placed first, and the pretty-printed call text is
            // appended after it in the same builder.
            var newIssueComment = ctx.IssueManager.GetAndRegisterIssue(issueCode, ctx.ProjectId, function,
                ctx.ShouldAddEwiToInventory, args);
            comment.Append(newIssueComment);
        }

        comment.Append(CommentUtils.PrettyPrint(function));
        acc.Add((comment, annotatedTail));
    }

    internal static SclTailExpr InsertCommentsBelow(ICompound node, StringBuilder comments)
    {
        // The cast throws if the returned node is not a tail expression. The builder is cleared
        // after use so the caller can reuse it for the next batch of comments.
        var newTailNode = (SclTailExpr)node.AddBlockCommentToNodeBelow(comments.ToString());
        comments.Clear();
        return newTailNode;
    }

    internal static string? GetIdNameFromTailExpr(SclTailExpr tail)
        => (tail as SclTailCallFunction)?.Id.GetName() ?? (tail as SclTailExprDotId)?.Id.GetName();

    internal static Sequence<SclPath1, SclDot> CreatePathSequence(string[] names)
    {
        var path1s = new List<SclPath1>();
        var dots = new List<SclDot>();
        var dot = Scl.Dot();

        foreach (var name in names)
        {
            path1s.Add(CreatePath1(name));
            dots.Add(dot);
        }

        // n names add n dots, and removing the last leaves n - 1 separators. An empty names array
        // makes RemoveAt(-1) throw.
        dots.RemoveAt(dots.Count - 1); // The last one doesn't have a dot, we need to remove it

        return new Sequence<SclPath1, SclDot>(path1s, dots);
    }

    internal static SclParArgumentExprs? ToParArgumentExpr(SclArgumentExprs? arguments)
    {
        // Returns null both for non-parenthesized arguments and for empty parentheses, so callers
        // can read Exprs.Value whenever the result is non-null.
        if (arguments is SclParArgumentExprs parArgumentExprs)
        {
            if (!parArgumentExprs.Exprs.HasValue) return null;
        }

        return arguments as SclParArgumentExprs;
    }

    internal static string GetSingleArgument(SclParArgumentExprs? arguments)
    {
        // First() throws if the list holds no expressions. The printed text has its double quotes
        // stripped, so the literal "abc" yields abc.
        var firstArgument = arguments?.Exprs.Value.Exprs.First();
        if (firstArgument == null) return string.Empty;
        return ToString(firstArgument);
    }

    /// <summary>
    /// Matches only a bare literal. Any operator, call or tail in between yields null, and every
    /// double quote in the literal text is removed.
    /// </summary>
    internal static string? GetIdentFromExpr(SclExpr? expr)
        => (((((expr as SclExprExpr1)?.Expr as SclExpr1PostfixExpr)?.PostfixExpr.InfixExpr as SclPrefixExpr)?.Expr as
            SclSimpleExpr)?.SingleExpr as SclSingleExprLiteral)?.Value.Text.Replace(DoubleQuoteConstant, string.Empty);

    /// <summary>
    /// Removes every double quote, including ones inside the printed text, not just the surrounding
    /// ones.
    /// </summary>
    internal static string ToString(SclExpr expr)
        => CommentUtils.PrettyPrint(expr).Replace(DoubleQuoteConstant, string.Empty);

    internal static bool IsExprALiteralExpr(SclExpr? expr)
        => (((((expr as SclExprExpr1)?.Expr as SclExpr1PostfixExpr)?.PostfixExpr.InfixExpr as SclPrefixExpr)?.Expr as
            SclSimpleExpr)?.SingleExpr as SclSingleExprLiteral) is not null;

    internal static string GetSingleArgumentValueFromCallFunction(SclTailCallFunction callFunction)
        => GetSingleArgument(ToParArgumentExpr(callFunction.Arguments.FirstOrDefault()));

    /// <summary>
    /// Returns null when the first argument list is not parenthesized and an empty array for "()".
    /// First() throws when the call has no argument lists.
    /// </summary>
    internal static SclExpr[]? GetTailCallFunctionArguments(SclTailCallFunction node)
    {
        if (node.Arguments.First() is not SclParArgumentExprs parArgumentExprs) return null;
        if (!parArgumentExprs.Exprs.HasValue) return [];
        return parArgumentExprs.Exprs.Value.Exprs.ToArray();
    }

    internal static bool HasSparkSession(SclSimpleExpr? nodeExpr, IPySclReplacerContext context)
    {
        if (nodeExpr is null) return false;
        return IsSparkSession(nodeExpr, context);
    }

    private static bool IsSparkSession(SclSimpleExpr stat, IPySclReplacerContext context)
    {
        // Any exception from symbol resolution is treated as "not a session" instead of being
        // passed up.
        try
        {
            var symbol = context.SclSymbolResolver.GetSymbol(stat);
            if (symbol is null) return false;
            return symbol.FullName.Equals(BuilderFunctionFullName);
        }
        catch (Exception)
        {
            return false;
        }
    }

    internal static SclExpr1 CreateUpdateQueryTag(string variableName, string queryTag)
    {
        // Builds variableName.updateQueryTag(queryTag), with the tag as a literal argument and the
        // call chained with a dot onto a single-segment path.
        var queryTagExpr1 =
            ToExpr(Scl.SimpleExpr(Scl.SingleExprLiteral(queryTag)));
        var parArgumentExprs = SclParArgumentExprs(queryTagExpr1);
        var tailCall = CreateTailCallFunction("updateQueryTag", parArgumentExprs, true);
        // A single-segment path with no dot separators.
        var path = Sequence.Create<SclPath1, SclDot>([Scl.Path1Id(variableName)], null, false);
        var simpleExpr1 = CreateSimpleExpr(Scl.SingleExprPath(Scl.Path(path)), tails: tailCall);
        return Scl.Expr1PostfixExpr(Scl.PostfixExpr(Scl.PrefixSimpleExpr(simpleExpr1)));
    }


    internal static string? GetSessionName(IEnumerable<Compound> nodes)
    {
        var nodeList = nodes.ToList();
        // A variable definition is checked before an assignment, and only the first node of each
        // kind is used; null is returned when neither is present.
        var patVarDef = nodeList.OfType<SclDefPatVarDef>().FirstOrDefault();
        if (patVarDef is not null)
        {
            return patVarDef.PatVarDef.GetName();
        }

        var idAssignExpr = nodeList.OfType<SclIdAssignExpr1>().FirstOrDefault();
        if (idAssignExpr is null)
        {
            return null;
        }

        return idAssignExpr.Id.GetName();
    }

    internal static int GetNumberOfArguments(SclTailCallFunction node)
    {
        var firstArgument = node.Arguments.FirstOrDefault() as SclParArgumentExprs;
        // Counts only the first argument list, giving 0 when it is missing, not parenthesized or
        // has no expressions.
        return firstArgument?.Exprs.Value?.Exprs.Count ?? 0;
    }

    internal static void RegisterAndCollectIssue(IIssue issueItem, IPySclReplacerContext context, IAst node,
        params object[] args)
    {
        // The code returned by registration is then collected on the context as an EWI.
        var issueCode = context.IssueManager.RegisterIssue(issueItem, context.ProjectId, node, null, true, args);
        context.CollectEwi(issueCode);
    }

    /// <summary>
    /// Retrieves a postfix ascription expression from the given Scala expression, if it exists.
    /// </summary>
    /// <param name="expr">
    /// The expression to inspect for a postfix ascription.
    /// </param>
    /// <returns>
    /// The <see cref="SclExpr1PostfixAscription"/> node if the expression has one; otherwise, <c>null</c>.
    /// </returns>
    internal static SclExpr1PostfixAscription? GetPostfixAscriptionNode(SclExpr expr)
    {
        // Matches only when the ascription is the top-level Expr1 of the expression; nested
        // ascriptions are not searched.
        if (expr is SclExprExpr1 { Expr: SclExpr1PostfixAscription postfixAscription })
        {
            return postfixAscription;
        }
        return null;
    }

    // Regex to match anything inside square brackets.
    private static string ReplaceGenericsWithT(string fullName)
        => string.IsNullOrEmpty(fullName) || !fullName.Contains('[')
            ? fullName
            : System.Text.RegularExpressions.Regex.Replace(fullName, @"\[[^\[\]]*\]", "[T]");
}
