/*
 * Static helpers that rewrite a Python syntax tree while it is converted from PySpark. The tree
 * builders all go through the shared PyEmit instance and return new nodes or copies, leaving their
 * inputs unchanged. Finders scan a block's small statements and resolve their names through the
 * context's symbol resolver. The issue helpers register a message with the context's issue manager
 * at a node's line and column, and the import helpers turn PackageImportStructure records into
 * import statements. CopyConnectionPropertiesFile is the only member that touches the file system.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.Reflection;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

/// <summary>
/// This class is used to get Sequence utils to create PySpark nodes.
/// </summary>
public static class PyReplacerUtils
{
    /// <summary>
    /// Single shared node factory that every builder in this class uses.
    /// </summary>
    private static readonly PyEmit Py = PyEmit.Instance;
    /// <summary>
    /// IsNameMainConstruct compares the printed condition to this text exactly, so it must use
    /// single quotes.
    /// </summary>
    private const string MainExpr = "__name__ == '__main__'";
    private const string SparkSessionFullName = "pyspark.sql.session.SparkSession";
    private const string TagString = "update_query_tag";
    /// <summary>
    /// These four names are assembled by GenerateSessionBuilder, in tail order, into
    /// Session.builder.configs(connection_parameter).getOrCreate().
    /// </summary>
    private const string SessionGetOrCreateAtom = "Session";
    private const string SessionGetOrCreateTail = "builder";
    private const string SessionGetOrCreateConfigs = "configs";
    private const string SessionGetOrCreateConfFile = "connection_parameter";
    private const string SessionGetOrCreateFunc = "getOrCreate";
    /// <summary>
    /// Suffix of the embedded resource name that CopyConnectionPropertiesFile looks for.
    /// </summary>
    private const string ConnectionProperties = "connection.properties";

    /// <summary>
    /// Check if the node is in the root level
    /// </summary>
    /// <param name="ctx">The actual Context</param>
    /// <returns>If the node is in the root level</returns>
    public static bool IsRootLevel(IPySclContext ctx)
    {
        // True only when the context has exactly one parent and that parent is the program node,
        // so statements nested inside any compound are excluded.
        return ctx.Parents.Count().Equals(1) && ctx.Parents.ElementAt(0) is PyProgram;
    }

    /// <summary>
    /// Check if the node is inside an if statement
    /// of this type
    /// if __name__ == "__main__":
    ///    foo()
    /// </summary>
    /// <param name="pyIf">The pyIf node</param>
    /// <returns>Se the statement is __name__ == '__main__'</returns>
    public static bool IsNameMainConstruct(PyIf pyIf)
    {
        // Quotes are normalized first so that "__main__", '__main__' and triple-quoted forms all
        // print as '__main__'. Any other difference, such as swapped operands or spacing that the
        // pretty printer keeps, makes the match fail.
        var namedExpr = PrettyPrintUtils.PyPrettyPrint(pyIf.NamedExpr).Replace("\"", "'").Replace("'''", "'");
        return string.Equals(namedExpr, MainExpr);
    }

    /// <summary>
    /// Builds `return &lt;literal&gt;` by wrapping the literal through atom, primary, f-expression
    /// and star-expression layers, the nesting a return value needs in this tree.
    /// </summary>
    public static PyReturn CreateReturnStatement(PyLiteral returnLiteral)
    {
        return Py.Return(Py.StarExprs(
        [
            Py.StarExprExpr(
                Py.FExprIf(
                    Py.PrimaryAtomElem(
                        Py.AtomLiteral(returnLiteral))
                ))
        ]));
    }

    /// <summary>
    /// Rewrites a block so it reads try: &lt;original statements&gt;; return T, with an except
    /// clause (built with null as its first argument) whose body is return E. Example: a block [a,
    /// b] becomes a block whose only statement is that try/except around [a, b, return T].
    /// </summary>
    public static PyBlock AddTryExceptStatement(PyBlock block, PyLiteral tryReturnLiteral, PyLiteral exceptReturnLiteral)
    {
        var newBlock = AddReturnNodeToBlock(block, tryReturnLiteral);
        var excepts =
            Sequence.Create(
                Py.Except(null,
                        Py.Block(Py.SimpleStat(CreateReturnStatement(exceptReturnLiteral)))
                        )
                );
        // Copy keeps the original block node but replaces all its statements with the single try
        // statement.
        return block.Copy([
            Py.TryExcepts(newBlock, excepts)
        ]);
    }

    /// <summary>
    /// Returns the assigned name for the two assignment kinds and null for any other small
    /// statement.
    /// </summary>
    public static string GetStatName(PySmallStat stat)
    {
        if (stat is PyAssignName assignName)
        {
            return assignName.Name.GetName();
        }

        if (stat is PyAssignStar assignStar)
        {
            return assignStar.GetName();
        }

        return null;
    }

    /// <summary>
    /// Returns the first small statement, in the order DescendentCompounds yields them, whose
    /// assigned name resolves to a symbol with the SparkSession full name. Returns null when the
    /// block is null or nothing matches.
    /// </summary>
    public static PySmallStat GetSparkSessionDeclaration(IPySclReplacerContext ctx, PyBlock pyBlock)
    {
        if (pyBlock is null) { return null; }
        // GetSymbolVar yields null for anything that is not an assignment, so only assignments can
        // match here.
        foreach (PySmallStat item in pyBlock.DescendentCompounds(false).OfType<PySmallStat>().ToList())
        {
            var symbol = GetSymbolVar(ctx, item);
            if (symbol is not null && symbol.FullName == SparkSessionFullName)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first small statement whose resolved type name, or its own name when resolution
    /// gives nothing, contains the tag text. The check is an ordinal substring test, so longer
    /// names that contain it also match.
    /// </summary>
    public static PySmallStat GetSparkQueryTag(IPySclReplacerContext ctx, PyBlock pyBlock)
    {
        if (pyBlock is null) { return null; }
        foreach (PySmallStat item in pyBlock.DescendentCompounds(false).OfType<PySmallStat>().ToList())
        {
            var name = ctx.PySymbolResolver.ResolveType(item.GetName())?.Name ?? item.GetName();
            if (name.Contains(TagString))
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds a new block holding the old statements with a return of the literal appended last, so
    /// the return runs after them.
    /// </summary>
    public static PyBlock AddReturnNodeToBlock(PyBlock block, PyLiteral tryReturnLiteral)
    {
        var returnStat = Py.SimpleStat(CreateReturnStatement(tryReturnLiteral));
        return Py.Block(Sequence.Create(block.Stats.Append(returnStat).ToList()));
    }

    /// <summary>
    /// Each except clause is copied with its body extended by the same return statement node; the
    /// input sequence is not modified.
    /// </summary>
    public static Sequence<PyExcept> AddReturnNodeToExcepts(Sequence<PyExcept> excepts, PyLiteral exceptReturnLiteral)
    {
        var returnStat = Py.SimpleStat(CreateReturnStatement(exceptReturnLiteral));
        var newExcepts = new List<PyExcept>();
        foreach (var except in excepts)
        {
            var statsTemp = except.Body.Stats.Append(returnStat).ToList();
            var blockTemp = except.Body.Copy(statsTemp);
            PyExcept temp = except.Copy(null, blockTemp);
            newExcepts.Add(temp);
        }
        return newExcepts;
    }

    /// <summary>
    /// Same as AddReturnNodeToExcepts, applied to except* blocks.
    /// </summary>
    public static Sequence<PyExceptStarBlock> AddReturnNodeToExceptStar(Sequence<PyExceptStarBlock> exceptStarBlockList, PyLiteral exceptReturnLiteral)
    {
        var returnStat = Py.SimpleStat(CreateReturnStatement(exceptReturnLiteral));
        var newExceptStarBlockList = new List<PyExceptStarBlock>();
        foreach (var exceptStarBlock in exceptStarBlockList)
        {
            var statsTemp = exceptStarBlock.Body.Stats.Append(returnStat).ToList();
            var blockTemp = exceptStarBlock.Body.Copy(statsTemp);
            PyExceptStarBlock temp = exceptStarBlock.Copy(null, blockTemp);
            newExceptStarBlockList.Add(temp);
        }
        return newExceptStarBlockList;
    }

    /// <summary>
    /// A null else passes through as null, so callers can use it on try statements that have no
    /// else clause.
    /// </summary>
    public static PyElse AddReturnNodeToElse(PyElse pyElse)
    {
        if (pyElse == null) return null;
        var newBlockElse = AddReturnNodeToBlock(pyElse.Block, 3);
        return pyElse.Copy(newBlockElse);
    }

    /// <summary>
    /// A null finally passes through as null; otherwise its block gains a trailing return and the
    /// finally node is copied around it.
    /// </summary>
    public static PyFinally AddReturnNodeToFinally(PyFinally pyFinally)
    {
        if (pyFinally == null) return null;
        var newBlockFinally = AddReturnNodeToBlock(pyFinally.Block, 2);
        return pyFinally.Copy(newBlockFinally);
    }

    /// <summary>
    /// Returns null at once for a null issue, without looking up a position; otherwise it takes the
    /// node's line and column from the context and defers to the overload below.
    /// </summary>
    public static string GenerateEwiMessage<TOutput>(
        TOutput node,
        IPySclReplacerContext ctx,
        IIssue? issue,
        params string[]? args)
        where TOutput : class, IPyCompound
    {
        if (issue is null)
        {
            return null;
        }
        var line = ctx.GetLineNumber(node);
        var column = ctx.GetColumnNumber(node);
        return GenerateEwiMessage(
            node,
            ctx,
            issue,
            line,
            column,
            args);
    }

    /// <summary>
    /// Registers the issue with the issue manager and returns the text it gives back, or null when
    /// the issue is null. Null args become an empty array.
    /// </summary>
    public static string GenerateEwiMessage<TOutput>(
        TOutput node,
        IPySclReplacerContext ctx,
        IIssue issue,
        int line,
        int column,
        string[]? args = null)
        where TOutput : class, IPyCompound
    {
        args ??= [];
        string result = null;

        // The enclosing statement is looked up before the null check, so it is computed even when
        // no issue is registered.
        var currentStatement = ctx.GetCurrentStatement(node);

        if (issue is not null)
        {
            // Non-notebook files always report cell id 0.
            var notebookCellId = ctx.IsNotebook ? ctx.CurrentNotebookCellId : 0;
            // The node's runtime type name is recorded with the issue.
            var nodeType = node.GetType().ToString();

            result = ctx.IssueManager
                        .RegisterIssue(
                            issue,
                            ctx.ProjectId,
                            ctx.FileId.NormalizePath(),
                            notebookCellId,
                            line,
                            column,
                            nodeType,
                            currentStatement,
                            ctx.ShouldAddEwiToInventory,
                            args);
        }

        return result;
    }

    public static PyPrimaryAtomElem GenerateSessionBuilder()
    {
        // Create 'connection_parameter' argument for the expression: Session.builder.configs(connection_parameter).getOrCreate()
        var connectionParameterArg = Py.Arguments(
            Py.ArgsExprs(
                [Py.ArgExprExpr(
                    Py.Expr_Name(SessionGetOrCreateConfFile))]
            )
        );

        // The configs call carrying the argument must sit between the builder attribute and
        // getOrCreate in the tail list, since tails print in order.
        var funcTail = Py.FuncCall(Py.Name(SessionGetOrCreateConfigs), arguments: connectionParameterArg);

        // Create the Session.builder.configs(connection_parameter).getOrCreate() expression
        var getOrCreateExpr = Py.PrimaryAtomElem(
            Py.AtomName(Py.Name(SessionGetOrCreateAtom)),
            tail: [
                Py.TailDotName(Py.DotName(Py.Name(SessionGetOrCreateTail))),
                Py.TailFuncCall(funcTail),
                Py.TailFuncCall(Py.FuncCall(Py.Name(SessionGetOrCreateFunc))),
        ]);
        return getOrCreateExpr;
    }

    /// <summary>
    /// Writes connection.json into the output folder from an embedded resource. It does nothing
    /// when no output path is set, and never overwrites a file that already exists.
    /// </summary>
    public static void CopyConnectionPropertiesFile(IPySclReplacerContext ctx)
    {
        if (string.IsNullOrEmpty(ctx.OutputPath))
        {
            return;
        }

        string connectionsPath = Path.Combine(ctx.OutputPath, "connection.json");

        // Verify if the file already exists
        if (File.Exists(connectionsPath))
        {
            return;
        }

        var asemblyName = Assembly.GetExecutingAssembly().ManifestModule.Name;
        // First throws if no embedded resource name ends with the connection.properties suffix.
        AssembliesHelper.CopyResourceFile(Assembly.GetExecutingAssembly().GetManifestResourceNames().First(resource => resource.EndsWith(ConnectionProperties)), connectionsPath, asemblyName);
    }

    /// <summary>
    /// Returns a one-element tail sequence for .sql(&lt;expr&gt;), ready to be attached to a
    /// primary expression.
    /// </summary>
    public static Sequence<PyTail> CreateSqlTailFuncCall(PyExpr sqlExpr)
    {
        var sqlTail = Py.TailFuncCall(
            Py.FuncCall(
                Py.Name("sql"),
                arguments: Py.Arguments(Py.ArgsExprs(Sequence.Create<PyArgExpr, PyComma>(Py.ArgExprExpr(sqlExpr))))
            )
        );
        return Sequence.Create<PyTail>(sqlTail);
    }

    /// <summary>
    /// Each call adds one more entry to the context's collection of packages to import.
    /// </summary>
    public static void AddSnowparkModinPluginImport(IPySclReplacerContext ctx)
    {
        // Create the "from snowflake.snowpark.modin import plugin"
        var args = new List<PackageImportStructureNameAlias>
        {
            new PackageImportStructureNameAlias("plugin")
        };
        var stat = new PackageImportStructure(args, "snowflake.snowpark.modin");
        ctx.PackageNamesToImport.Add(stat);
    }

    #region Secuence.Empty Cleaner

    /// <summary>
    /// Check and remove Sequence empty nodes of an expression made of a statt
    /// </summary>
    /// <param name="node"> A Python statement  </param>
    public static PyStat RemoveNullNodesIfNeeded(this PyStat node)
    {
        if (node is PySimpleStat simpleStat && ThereAreNullNodes(simpleStat))
        {
            return RemoveNullNodes(simpleStat);
        }

        return node;
    }

    private static bool ThereAreNullNodes(PySimpleStat node)
    {
        return node.SmallStats.Any(PythonToSnow.Replacers.NullNodes.IsNullNode);
    }

    /// <summary>
    /// Remove Sequence empty nodes of an expression made of a Simple statement
    /// </summary>
    /// <param name="node"> A Python simple statement </param>
    /// <returns>The cleaned statement node</returns>
    private static PySimpleStat RemoveNullNodes(PySimpleStat node)
    {
        // If every small statement is a null node, the copy has an empty list of small statements.
        var smallStatuses = node.SmallStats.Where(t => !PythonToSnow.Replacers.NullNodes.IsNullNode(t)).ToArray();
        return node.Copy(smallStatuses);
    }

    #endregion

    #region Import Statement Generators

    /// <summary>
    /// Creates import statements from a list of package import structures
    /// </summary>
    /// <param name="packageImportStructures">The list of package import structures to convert to import statements</param>
    /// <returns>An enumerable of Python import statements</returns>
    public static IEnumerable<PySimpleStat> CreateImportStatements(IEnumerable<PackageImportStructure> packageImportStructures)
    {
        // Lazy projection, so the statements are built only when the result is enumerated.
        return packageImportStructures.Select(CreateImportStatement);
    }

    /// <summary>
    /// Creates a single import statement from a package import structure
    /// </summary>
    /// <param name="packageImportStructure">The package import structure containing the import information</param>
    /// <returns>A Python import statement</returns>
    private static PySimpleStat CreateImportStatement(PackageImportStructure packageImportStructure)
    {
        // Non-selective structures become import a as b, c; selective ones become from <FromName>
        // import a as b, c. A null alias leaves out the as clause.
        if (!packageImportStructure.IsSelectiveImport)
        {
            return Py.SimpleStat(Py.ImportName(
                packageImportStructure.ImportNames.Select(nameAlias => Py.DottedAsName(
                    dottedName: Py.DottedName_DottedName(nameAlias.Name),
                    alias: nameAlias.Alias == null ? null : Py.AsName(nameAlias.Alias)
                )).ToList()
            ));
        }
        List<PyImportFromAsName> fromAsNames = packageImportStructure.ImportNames.Select(nameAlias =>
            Py.ImportFromAsName(Py.Name(nameAlias.Name), asName: nameAlias.Alias == null ? null : Py.AsName(nameAlias.Alias)))
            .ToList();
        return Py.SimpleStat(Py.ImportFromDotName(importFromTargets: Py.ImportFromAsNameSeq(Py.ImportFromAsNames(fromAsNames)), dottedName: Py.DottedName_DottedName(packageImportStructure.FromName)));
    }

    #endregion
    #region Symbol helpers

    /// <summary>
    /// Resolves the assigned name for both assignment forms; any other statement kind has no symbol
    /// here.
    /// </summary>
    private static IPySymbol GetSymbolVar(IPySclContext ctx, PySmallStat stat)
    {
        return stat switch
        {
            PyAssignName assignName => ctx.PySymbolResolver.ResolveType(assignName.Name.GetName()),
            PyAssignStar assignName => ctx.PySymbolResolver.ResolveType(assignName.GetName()),
            _ => null,
        };
    }
    /// <summary>
    /// Creates .conf nodes to compose the statement from an FuncCall (tailFuncCall)
    /// </summary>
    /// <param name="argExpr">Expression to compose both .conf functions</param>
    /// <param name="methodName">Identifier for the called function</param>
    /// <param name="confVariableName">Identifier for the actual conf instance</param>
    /// <returns>Statement with the nodes composed</returns>
    public static PyAssignStar CreateConfStatement(PyExpr argExpr, string methodName, string confVariableName)
    {

        var tailFuncCall = Py.TailFuncCall(Py.FuncCall(Py.Name(methodName),
            arguments: Py.Arguments(Py.ArgsExprs(
            [
                Py.ArgExprExpr(argExpr)
            ]))));

        return CreateConfStatement(tailFuncCall, confVariableName);

    }

    /// <summary>
    /// Creates nodes needed to append a .conf configuration function to a statement
    /// </summary>
    /// <param name="tailFuncCall">Node <see cref="PyTailFuncCall"/> with FunctionCall (.conf) nodes</param>
    /// <param name="methodName">Identifier to the FuncCall function, usually set(key, value)</param>
    /// <param name="confVariableName">Identifier for the actual conf instance</param>
    /// <returns>Statement with conf function concat</returns>
    public static PyAssignStar CreateConfStatement(PyTailFuncCall tailFuncCall, string methodName, string confVariableName)
    {

        return CreateConfStatement(
            Py.TailFuncCall(
                tailFuncCall.FuncCall.Copy(
                    name: methodName)), confVariableName);
    }

    private static PyAssignStar CreateConfStatement(PyTailFuncCall tail, string confVariableName)
    {
        // The result is the conf name followed by the single tail, e.g. conf.set(...).
        var confNameAtom = CreatePrimaryAtomElem(confVariableName, [tail]);

        return CreateGetAssignStar(confNameAtom);
    }

    /// <summary>
    /// Creates the nodes needed to parse the node atom inside the assignment
    /// </summary>
    /// <param name="atom">The Atom node item needed to the assignment</param>
    /// <returns>Assignment node with the Atom node inside</returns>
    private static PyAssignStar CreateGetAssignStar(PyPrimaryAtomElem atom)
    {
        // No assignment target is given, unlike CreateAssignmentFromExpression, so the node holds
        // only the expression.
        return Py.AssignStar(
            Py.AnnotatedStars(
                Py.StarExprs(
                [
                    Py.StarExprExpr(
                        Py.FExprIf(atom))
                ])));
    }


    /// <summary>
    /// Produces &lt;name&gt; = SparkConf(); SparkConf is the name that
    /// CreateSparkConfImportStructure imports from pyspark.
    /// </summary>
    public static PyAssignStar CreateSparkConfAssignment(string confVariableName)
    {
        return Py.AssignStar(confVariableName, "SparkConf()");
    }

    public static PyAssignStar CreateAssignmentFromExpression(string variableName, PyExpr expr)
    {
        // Produces <variableName> = <expr> with a single star expression on the right.
        return Py.AssignStar(
            Py.AnnotatedStars(
                Py.StarExprs(Sequence.Create<PyStarExpr, PyComma>(Py.StarExprExpr(expr)))),
            Py.StarTargetsAssigns(variableName));
    }

    /// <summary>
    /// With the default null tails the result is a bare name.
    /// </summary>
    public static PyPrimaryAtomElem CreatePrimaryAtomElem(string name, PyTailFuncCall[] tails = null)
    {
        return Py.PrimaryAtomElem(
            Py.AtomName(
                Py.Name(name)),
            tail: tails);
    }

    #endregion

    #region Arguments Statements

    /// <summary>
    /// The text becomes a name expression, not a string literal: ("a", "b") gives a=b.
    /// </summary>
    public static PyArguments CreateNamedArgument(string argName, string expr)
    {
        return CreateNamedArgument(argName, Py.Expr_Name(expr));
    }

    /// <summary>
    /// Wraps one keyword argument argName=expr as a complete argument list.
    /// </summary>
    public static PyArguments CreateNamedArgument(string argName, PyExpr expr)
    {
        return Py.Arguments(Py.ArgsKwargs(Py.KwargsStar(Py.KwargsStarSeq(Py.KwargOrStarKwarg(Py.Kwarg(Py.Name(argName), expr))))));
    }

    #endregion

    public static PackageImportStructure CreateOsImportStructure()
    {
        // Built without a module to import from; CreateSparkConfImportStructure passes "pyspark"
        // as that second argument.
        return new PackageImportStructure(new[] { new PackageImportStructureNameAlias("os") });
    }

    public static PackageImportStructure CreateSparkConfImportStructure()
    {
        return new PackageImportStructure(new[] { new PackageImportStructureNameAlias("SparkConf") },
            "pyspark");
    }
}
