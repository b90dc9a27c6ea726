using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Snow.TSqlToSnow.XML;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;
using SelveDor.Lineage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Decides whether an XMLNAMESPACES prolog declared by a WITH statement can be dropped.
/// The XML method calls and nodes() shreds under the WITH are classified against the
/// prolog's bindings; the resolved calls receive those bindings, and the prolog is marked
/// as resolved, as bound to procedure variables, or as unconverted.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlXmlNamespacesPrologPreprocess : BaseSearchAstDelegate<Compound, TSqlPreProcessContext>
{
    /// <summary>
    /// The XML method names a call can use.
    /// </summary>
    private static readonly HashSet<string> XmlMethodNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "exist",
        "modify",
        "nodes",
        "query",
        "value",
    };

    /// <summary>
    /// The character types a procedure parameter read by a namespaced path can be declared as.
    /// </summary>
    private static readonly HashSet<SqlType> VaryingCharacterTypes = new()
    {
        SqlType.NChar,
        SqlType.NVarchar,
        SqlType.Text,
        SqlType.Varchar,
        SqlType.Xml,
    };

    private readonly TSqlXmlFunctionHandler xmlFunctionHandler;
    private readonly ITSqlXmlNodesShredRecognizer shredEmitter;
    private readonly IWithInsertIntoDetector withInsertIntoReplacer;

    [ImportingConstructorAttribute]

    public TSqlXmlNamespacesPrologPreprocess(TSqlXmlFunctionHandler xmlFunctionHandler,
        ITSqlXmlNodesShredRecognizer shredEmitter,
        IWithInsertIntoDetector withInsertIntoReplacer)
    {
        this.xmlFunctionHandler = xmlFunctionHandler;
        this.shredEmitter = shredEmitter;
        this.withInsertIntoReplacer = withInsertIntoReplacer;
    }

    protected override void BeforeChildren(Compound node, TSqlPreProcessContext ctx)
    {
        if(node is SqlWithCte @with)
        {
            VisitWith(@with, ctx);
        }
    }

    protected override void Visit(Compound node, TSqlPreProcessContext ctx)
    {
        // Remove takes the entry out, so each recorded call is checked only once and no stale
        // entries are left in the shared context. The WITH recorded these calls earlier, in
        // BeforeChildren.
        if(node is SqlFunctionExpr call
            && ctx.XmlAttributeTestExistPrologs.Remove(call, out var withs))
        {
            ProveAttributeTestReceiver(call, withs, ctx);
        }
    }

    /// <summary>
    /// Once a recorded attribute-test exist call is visited, marks it as reading a declared XML
    /// column when its receiver is one; otherwise every prolog that recorded it is marked as
    /// unconverted.
    /// </summary>
    private static void ProveAttributeTestReceiver(SqlFunctionExpr call, List<SqlWithCte> withs,
        TSqlPreProcessContext ctx)
    {
        var scope = ctx.GetParents();
        // A receiver inside a CREATE FUNCTION is never accepted as a declared XML column, even
        // when symbol resolution would find one.
        if(call.Name is TSqlQualifiedNameExpr qualifiedName
            && !scope.HasOfType<SqlCreateFunction>(ctx)
            && TSqlXmlMethodReceiver.IsDeclaredXmlColumn(qualifiedName, ctx.SymbolResolver, scope))
        {
            TSqlDecorations.SetXmlDeclaredColumnReceiver(call, ctx.ItemInstance);
            return;
        }

        // A failed check marks every WITH that recorded this call as unconverted. These marks are
        // applied after VisitWith has already marked those WITHs.
        foreach(var with in withs)
        {
            Mark(with, with.CTEs.OfType<TSqlXmlNameSpaceCTE>(), ctx,
                TSqlDecorations.SetXmlNamespacePrologueUnconverted);
        }
    }

    /// <summary>
    /// When there are no XMLNAMESPACES, don't do anything.
    /// Otherwise every XML method call and nodes() shred under the WITH is classified. The
    /// resolved calls receive the prolog's bindings. The prolog is marked as unconverted when a
    /// call cannot be resolved or the statement cannot go without it; otherwise it is marked as
    /// resolved, unless a FOR clause is found under the WITH.
    /// </summary>
    private void VisitWith(SqlWithCte node, TSqlPreProcessContext ctx)
    {
        // Only the prologs are marked. Ordinary CTEs of the same WITH are left alone.
        var prologs = node.CTEs.OfType<TSqlXmlNameSpaceCTE>().ToList();
        if(prologs.Count == 0)
        {
            return;
        }

        // The bindings are only read when the WITH declares a single prolog.
        TSqlXmlNamespaceBindings? bindings = null;
        // With two or more prologs the bindings stay null. TryClassify then fails for every
        // exist() or value() call, so any such call that the other checks cannot resolve blocks
        // the WITH.
        if(prologs.Count == 1)
        {
            bindings = TSqlXmlNamespaceBindings.TryRead(prologs[0]);
        }

        bool escaped = false;
        bool blocked = false;
        var resolvedCalls = new List<ICompound>();
        var boundVariables = new List<string>();
        // The nodes() shreds lowered into a namespaced shred.
        var resolvedArguments = new HashSet<ICompound>();
        // The readers of a lowered shred that read an attribute of its context node.
        var attributeReaders = new HashSet<ICompound>();
        var compounds = node.DescendentCompounds().ToList();
        var shreddedColumns = CollectShreddedColumns(compounds);
        foreach(var compound in compounds)
        {
            switch(compound)
            {
                // A lowered shred is registered in resolvedArguments and attributeReaders here.
                // The later cases can only see it for compounds that come after this body in the
                // descendant order.
                case TSqlSelectBody when bindings is not null:
                    if(TryLowerNamespacedShred(
                        (TSqlSelectBody)compound, bindings, ctx, attributeReaders) is { } shred)
                    {
                        resolvedArguments.Add(shred);
                        resolvedCalls.Add(shred);
                    }
                    break;

                case TSqlForClause:
                    // A FOR clause keeps the prolog from being marked as resolved.
                    escaped = true;
                    break;

                // This case comes before the general XML method case. A reader already claimed by
                // a lowered attribute shred is resolved directly and never blocks.
                case SqlFunctionExpr call when attributeReaders.Contains(call):
                    resolvedCalls.Add(call);
                    break;

                case SqlFunctionExpr {Name: TSqlQualifiedNameExpr name} call
                    when XmlMethodNames.Contains(name.Right.GetName()):
                    var filter = ParseFilterExist(call, name, bindings);
                    // An attribute-test exist is recorded even if it is also classified below. Its
                    // receiver is proven later, in Visit.
                    if(filter is {EndsInAttributeTest: true})
                    {
                        RecordAttributeTestExist(call, node, ctx);
                    }

                    // The call blocks only when all three checks fail. They run in order and stop
                    // at the first success, so TryClassifyFilterExist can call Ignore only when
                    // TryClassify has failed.
                    blocked |= !TryClassify(call, name.Right.GetName(), call.ArgumentList.Arguments, name.Left,
                        bindings, shreddedColumns, resolvedCalls, boundVariables, ctx)
                        && !TryClassifyFilterExist(call, name, filter, shreddedColumns, ctx, resolvedCalls)
                        && !IsPlainDescendantAttributeExist(call, name, bindings);
                    break;

                case SqlDirectInvocation {MethodName: var name} instance when XmlMethodNames.Contains(name.GetName()):
                    // A direct invocation with no argument list blocks the WITH at once, before it
                    // is classified.
                    blocked |= !instance.ArgumentList.HasValue
                        || !TryClassify(instance, name.GetName(), instance.ArgumentList.Value.Arguments,
                            instance.ValueExpressionPrimary, bindings, shreddedColumns, resolvedCalls,
                            boundVariables, ctx);
                    break;

                case SqlTableValuedFunctionCall {Name: var name} instance:
                    // This only skips shreds lowered earlier in this same loop.
                    if(resolvedArguments.Contains(instance))
                    {
                        // It is a shred already lowered into a namespaced shred.
                        break;
                    }

                    // A plain table-valued function is not blocked. Only a dotted name, meaning a
                    // method call on a column, blocks the WITH.
                    if(name is SqlDotName)
                    {
                        // A method call used as a table source that was not lowered.
                        blocked = true;
                    }

                    break;

                case TSqlVariableFactor {ArgumentList.HasValue: true}:
                    // A method call on a variable used as a table source cannot be handled.
                    blocked = true;
                    break;

                case TSqlUpdateSetArgumentElement element when IsXmlMethodName(element.Name):
                    // An XML method called in an UPDATE SET cannot be handled.
                    blocked = true;
                    break;

                case SqlFunctionExpr call when IsXmlMethodName(call.GetName()):
                    // Any other XML method call cannot be handled.
                    blocked = true;
                    break;
            }
        }

        // Namespace bindings are attached to every resolved XML call, even when the
        // prolog itself cannot be converted.
        if(bindings is not null)
        {
            // The bindings are encoded once and the same text is attached to every resolved call.
            var bindingsJs = bindings.Encode();
            foreach(var resolvedCall in resolvedCalls)
            {
                TSqlDecorations.SetXmlNamespaceBindings(resolvedCall, ctx.ItemInstance, bindingsJs);
            }
        }

        // An unconverted WITH returns before the bound-variable and resolved marks, so it never
        // carries them.
        if(blocked || !IsLeftValidWithoutProlog(node))
        {
            Mark(node, prologs, ctx, TSqlDecorations.SetXmlNamespacePrologueUnconverted);
            return;
        }

        // Bound variables do not stop the resolved mark below. Both marks can be set on the same
        // prolog.
        if(boundVariables.Count > 0)
        {
            var variableNames = boundVariables;
            Mark(node, prologs, ctx, (prolog, instance) =>
                TSqlDecorations.SetXmlNamespacePrologueBoundVariables(prolog, instance, variableNames));
        }

        if(escaped)
        {
            return;
        }

        Mark(node, prologs, ctx, TSqlDecorations.SetXmlNamespacePrologueResolved);
    }

    /// <summary>
    /// Whether the WITH statement stays valid once its prologs are removed: either it holds
    /// nothing but prologs, or its statement is a SELECT without INTO (also as the left side of
    /// a set operation), or an INSERT using a query that the WITH INSERT INTO handling applies to.
    /// </summary>
    private bool IsLeftValidWithoutProlog(SqlWithCte node)
    {
        // This check runs only after prologs were found, so the WITH is never empty here. It is
        // all prologs only when it has no other CTEs.
        var allPrologs = node.CTEs.All(element => element is TSqlXmlNameSpaceCTE);
        if(allPrologs)
        {
            return true;
        }

        // A SELECT ... INTO, or any statement that is not a SELECT or an applicable INSERT from a
        // query, keeps the prolog.
        return node.Statement switch
        {
            SqlSelect select => select.SelectBody.IntoClause is null,
            SqlSetOperation {Left: SqlSelect left} => left.SelectBody.IntoClause is null,
            _ => withInsertIntoReplacer.IsApplicable(node) && withInsertIntoReplacer.IsInsertUsingQuery(node.Statement),
        };
    }

    /// <summary>
    /// Classifies an exist() or value() call against the prolog's bindings. It does not translate
    /// anything; a resolved call is recorded so the handlers that translate it receive the bindings.
    /// </summary>
    private bool TryClassify(ICompound call, string methodName, Sequence<SqlArgumentBase, SqlComma> arguments,
        SqlExpr receiver, TSqlXmlNamespaceBindings? bindings, List<(string PathName, string AttributeName)> shreddedColumns,
        List<ICompound> resolvedCalls, List<string> boundVariables,
        TSqlPreProcessContext ctx)
    {
        var isExist = methodName.Equals("exist", StringComparison.OrdinalIgnoreCase);
        // Only exist() and value() with a literal first argument can be classified. nodes(),
        // query() and modify() always return false here.
        if(bindings is null
            || (!isExist && !methodName.Equals("value", StringComparison.OrdinalIgnoreCase))
            || TSqlXmlFunctionHandler.TryGetLiteralArgument(arguments, 0) is not {} pathArgument)
        {
            return false;
        }

        // A plain path counts as classified only when there is no default namespace. It needs no
        // bindings, and the return is true even when the call is not added to resolvedCalls.
        if(bindings.DefaultUri is null)
        {
            var plainPath = TSqlXmlPathParser.Parse(pathArgument.Literal.Text);
            if(plainPath is not null)
            {
                // A plain path needs no namespace; a descendant exist that also parses as a
                // namespaced filter path still receives the bindings.
                if(isExist && plainPath.IsDescendantAxis && call is SqlFunctionExpr
                    && !IsChainedOnXmlMethod(receiver)
                    && !IsShreddedColumn(receiver, shreddedColumns)
                    && TSqlXmlNamespacedFilterPathParser.Parse(
                        pathArgument.Literal.Text, bindings) is not null)
                {
                    resolvedCalls.Add(call);
                }

                return true;
            }
        }

        // A receiver that is itself the result of an XML method call cannot be resolved.
        if(IsChainedOnXmlMethod(receiver))
        {
            return false;
        }

        // An exist whose predicate compares against a variable.
        if(isExist && call is SqlFunctionExpr
            && xmlFunctionHandler.TryResolvePredicatedExist(pathArgument, bindings, ctx.SymbolResolver) is {} skeleton)
        {
            resolvedCalls.Add(call);
            boundVariables.Add(skeleton.VariableName);
            return true;
        }

        // Only value() carries a type argument.
        var keyArgument = isExist
            ? null
            : TSqlXmlFunctionHandler.TryGetLiteralArgument(arguments, 1);
        if(xmlFunctionHandler.TryResolveNamespacedPath(pathArgument, keyArgument, bindings, isExist) is null)
        {
            return false;
        }

        resolvedCalls.Add(call);
        return true;
    }

    /// <summary>
    /// Whether the call is an exist() with a descendant attribute path under a prolog that
    /// declares no default namespace.
    /// </summary>
    private static bool IsPlainDescendantAttributeExist(SqlFunctionExpr call, TSqlQualifiedNameExpr name,
        TSqlXmlNamespaceBindings? bindings)
    {
        return bindings is {DefaultUri: null}
            && name.Right.GetName().Equals("exist", StringComparison.OrdinalIgnoreCase)
            && TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 0)
                 is {Literal.Text: var path}
            && TSqlXmlDescendantAttributePath.TryParse(path, out _);
    }

    /// <summary>
    /// The filter path of a single-argument exist() call with a literal path, or null when the
    /// call is not one.
    /// </summary>
    private static TSqlXmlNamespacedFilterPath? ParseFilterExist(SqlFunctionExpr call,
        TSqlQualifiedNameExpr name, TSqlXmlNamespaceBindings? bindings)
    {
        // exist() must have exactly one argument, and that argument must be a literal path.
        // Anything else yields null, so no filter path is parsed.
        return bindings is not null
               && name.Right.GetName().Equals("exist", StringComparison.OrdinalIgnoreCase)
               && call.ArgumentList.Arguments.Count == 1
               && TSqlXmlFunctionHandler.TryGetLiteralArgument(call.ArgumentList.Arguments, 0)
                 is {Literal.Text: var path}
            ? TSqlXmlNamespacedFilterPathParser.ParseExist(path, bindings)
            : null;
    }

    /// <summary>
    /// Records the WITH of an exist() call ending in an attribute test, so its receiver can be
    /// checked when the call itself is visited.
    /// </summary>
    private static void RecordAttributeTestExist(SqlFunctionExpr call, SqlWithCte with,
        TSqlPreProcessContext ctx)
    {
        if(!ctx.XmlAttributeTestExistPrologs.TryGetValue(call, out var withs))
        {
            // The first call creates the list. Later WITHs that reach the same call append to it,
            // so a nested WITH can record the same call more than once.
            withs = [];
            ctx.XmlAttributeTestExistPrologs.Add(call, withs);
        }

        withs.Add(with);
    }

    /// <summary>
    /// Resolves an exist() call with a namespaced filter path whose receiver is neither chained
    /// on an XML method nor a shredded column, and whose variables are admitted. The call is
    /// left out of the lineage.
    /// </summary>
    private bool TryClassifyFilterExist(SqlFunctionExpr call, TSqlQualifiedNameExpr name,
        TSqlXmlNamespacedFilterPath? filter, List<(string PathName, string AttributeName)> shreddedColumns,
        TSqlPreProcessContext ctx, List<ICompound> resolvedCalls)
    {
        // Variables must match exactly one character-typed procedure parameter, or the call is not
        // resolved this way.
        if(filter is null || IsChainedOnXmlMethod(name.Left) || IsShreddedColumn(name.Left, shreddedColumns)
            || !AreVariablesAdmitted(filter, ctx))
        {
            return false;
        }

        // The call is resolved by being left out of the lineage, before its bindings are attached.
        call.Ignore(ctx.ItemInstance);
        resolvedCalls.Add(call);
        return true;
    }

    /// <summary>
    /// Lowers the single CROSS APPLY nodes() shred of the body's FROM clause into a namespaced
    /// shred, decorating the shred and each value() reader of its column. Returns the shred, or
    /// null when the FROM clause holds no such shred or its readers cannot be resolved.
    /// </summary>
    private ICompound? TryLowerNamespacedShred(TSqlSelectBody body, TSqlXmlNamespaceBindings bindings,
        TSqlPreProcessContext ctx, ISet<ICompound> attributeReaders)
    {
        if(body.FromClause is not {} fromClause)
        {
            return null;
        }

        var tables = fromClause.Tables.Where(ContainsNodesCall).ToList();
        // The shred must be the only nodes() table in the FROM. It must use CROSS APPLY, not OUTER
        // APPLY, with one literal path argument, exactly one column and an alias.
        if(tables.Count != 1
            || FindShredApply(tables[0]) is not {Join: TSqlCrossOuterApplyClause apply} shredApply
            || shredEmitter.IsOuterApply(apply)
            || !apply.TableReference2.HasValue
            || apply.TableReference2.Value is not SqlTableValuedFunctionCall {Name: SqlDotName name} nodes
            || !IsNodesName(name)
            || nodes.ArgumentList.Arguments.Count != 1
            || TSqlXmlFunctionHandler.TryGetLiteralArgument(nodes.ArgumentList.Arguments, 0) is not {} pathArgument
            || nodes.GetOption<SqlColumnNameList>() is not {ColumnNames: {Count: 1} columnNames}
            || nodes.GetOption<SqlAsCorrelationName>() is not {CorrelationName: {HasValue: true} correlationName})
        {
            return null;
        }

        var usedNames = shredEmitter.CollectNames(fromClause);
        // The alias "f" is what the readers are decorated with below. A FROM that already uses it
        // is not lowered.
        if(usedNames.Contains("f")
            || shredEmitter.TryRecognizeCall(nodes, false, usedNames) is not null
            || TSqlXmlNamespacedFilterPathParser.Parse(pathArgument.Literal.Text, bindings) is not {} path
            || !AreVariablesAdmitted(path, ctx))
        {
            return null;
        }

        var columnNameText = columnNames.First.GetName();
        var correlationNameText = correlationName.Value.GetName();
        var readers = TSqlSelectOwnScope.Compounds(body)
                            .OfType<SqlFunctionExpr>()
                            .Where(reader => reader.Name is TSqlQualifiedNameExpr {Left: var receiver}
                                && TSqlXmlShredReferenceScanner.IsShreddedColumn(receiver,
                                    columnNameText, correlationNameText))
                            .ToList();

        // With no readers, attributeRead is false.
        var attributeRead = readers.Count > 0
            && readers.All(reader => IsNamespacedShredAttributeRead(reader, bindings));

        // A plain (non-attribute) shred with no readers still passes when the path has no
        // descendant axis, because All on an empty list is true. Any reference to the column other
        // than the readers and the apply stops the lowering.
        if((!attributeRead && (path.UsesDescendantAxis
            || !readers.All(IsNamespacedShredRead)))
            || TSqlXmlShredReferenceScanner.HasUnclaimedReference(body, readers.Cast<ICompound>().Append(shredApply),
                columnNameText, correlationNameText))
        {
            return null;
        }

        // The nodes() call is decorated and left out of the lineage only after every check has
        // passed, so a rejected shred is never half-marked.
        TSqlXmlShredDecorations.SetLoweredXmlNodesShred(nodes, ctx.ItemInstance);
        nodes.Ignore(ctx.ItemInstance);

        // "#ns@" marks readers of a context-node attribute, and "#ns" marks readers of the context
        // node itself.
        var prefix = "#ns";
        if(attributeRead)
        {
            TSqlXmlShredDecorations.SetXmlNamespacedShredAttributeRead(nodes, ctx.ItemInstance);
            prefix = "#ns@";
        }

        foreach(var reader in readers)
        {
            TSqlXmlShredDecorations.SetXmlShreddedReceiver(reader, ctx.ItemInstance, "f", prefix);
            reader.Ignore(ctx.ItemInstance);
            if(attributeRead)
            {
                attributeReaders.Add(reader);
            }
        }

        return nodes;
    }

    /// <summary>
    /// The CROSS or OUTER APPLY at the bottom of the FROM element, reached through plain inner
    /// ON joins whose right side holds no nodes() call, or null when the element is not shaped so.
    /// </summary>
    private static SqlJoinedTable? FindShredApply(SqlFromElement element)
    {
        var where = element;

        // The walk goes down the left side of the joins. Each right side must be a plain inner ON
        // join with no nodes() call.
        while(where is SqlJoinedTable {TableReference: SqlJoinedTable document} joined)
        {
            if(joined.Join is not SqlNaturalQualifiedJoin natural
                || natural.Natural.HasValue
                || natural.PartitionBy.HasValue
                || natural.PartitionBy2.HasValue
                || !natural.TableReference2.HasValue
                || !natural.Specification.HasValue
                || natural.Specification.Value is not SqlOnCondition
                || (natural.Type.HasValue && natural.Type.Value is not SqlInner)
                || ContainsNodesCall(natural.TableReference2.Value))
            {
                return null;
            }

            where = document;
        }

        // The bottom element must be an APPLY whose left side is not itself a joined table.
        return where is SqlJoinedTable {Join: SqlCrossOuterApplyClause, TableReference: not SqlJoinedTable} apply
            ? apply
            : null;
    }

    /// <summary>
    /// Whether the reader is a value() call whose path reads an attribute of the context node.
    /// </summary>
    private bool IsNamespacedShredAttributeRead(SqlFunctionExpr reader,
        TSqlXmlNamespaceBindings bindings)
    {
        var pathText = TryGetNamespacedShredValuePath(reader);
        return pathText is not null
            && TSqlXmlNamespacedFilterPathParser.TryParseContextAttribute(pathText, bindings,
                out _, out _);
    }

    /// <summary>
    /// Whether the reader is a value() call whose path reads the context node itself.
    /// </summary>
    private bool IsNamespacedShredRead(SqlFunctionExpr reader)
    {
        return TryGetNamespacedShredValuePath(reader) is {} pathText
            && TSqlXmlPathParser.Parse(pathText) is {IsContextItem: true, AttributeName: null};
    }

    /// <summary>
    /// The path of a value() call with a literal path and a literal type the namespaced shred
    /// can read, or null otherwise.
    /// </summary>
    private string? TryGetNamespacedShredValuePath(SqlFunctionExpr reader)
    {
        // The read type must be a literal type the handler accepts for a namespaced shred. Other
        // types make the path null.
        if(reader.Name is not TSqlQualifiedNameExpr name
            || !TSqlSystemTablesUtilities.IdentifierComparer.Equals(
                name.Right.GetName(), "value")
            || reader.ArgumentList.Arguments.Count != 2
            || TSqlXmlFunctionHandler.TryGetLiteralArgument(reader.ArgumentList.Arguments, 0)
                 is not {Literal.Text: var pathText}
            || TSqlXmlFunctionHandler.TryGetLiteralArgument(reader.ArgumentList.Arguments, 1)
                 is not {} readType
            || !xmlFunctionHandler.IsNamespacedShredReadType(readType))
        {
            return null;
        }

        return pathText;
    }

    /// <summary>
    /// Every variable a namespaced path reads must match exactly one character-typed
    /// parameter of the enclosing procedure.
    /// </summary>
    private static bool AreVariablesAdmitted(TSqlXmlNamespacedFilterPath path,
        TSqlPreProcessContext ctx)
    {
        // A path with no variables is admitted even outside a procedure.
        var variables = path.VariableNames.ToList();
        if(variables.Count == 0)
        {
            return true;
        }

        var procedure = ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx);
        // Outside a CREATE PROCEDURE nothing is admitted. A null parameter list gives a null
        // count, which is not 1, and so does a name that matches two parameters.
        return procedure is not null && variables.All(variableName =>
            procedure.StatementParameters?.Count(parameter
                    => TSqlXmlModifyDeleteIdiom.IsSameVariable(parameter.GetParameterName(), variableName)
                       && parameter.GetParameterType() is SqlDataType {Value: var type}
                       && VaryingCharacterTypes.Contains(type)) == 1);
    }

    /// <summary>
    /// The column names, each with its correlation name, declared by the table-valued function
    /// calls and variable factors among the compounds.
    /// </summary>
    private static List<(string PathName, string AttributeName)> CollectShreddedColumns(
        List<Compound> compounds)
    {
        var columns = new List<(string PathName, string AttributeName)>();
        foreach(var indexOfField in compounds.OfType<SqlTableFactor>())
        {
            // Only function calls and variable factors that declare a column list are collected.
            if(!(indexOfField is SqlTableValuedFunctionCall or TSqlVariableFactor)
                || indexOfField.GetOption<SqlColumnNameList>() is null)
            {
                continue;
            }

            // Without an alias the correlation is empty. The pair is still recorded, for the
            // scanner to match.
            var correlation = string.Empty;
            if(indexOfField.GetOption<SqlAsCorrelationName>() is {CorrelationName: {HasValue: true} } correlationName)
            {
                correlation = correlationName.CorrelationName.Value.GetName();
            }

            var nameList = indexOfField.GetOption<SqlColumnNameList>();
            // The column list was checked for null above, so the null-forgiving use is covered.
            foreach(var columnName in nameList!.ColumnNames)
            {
                columns.Add((columnName.GetName(), correlation));
            }
        }

        return columns;
    }

    /// <summary>
    /// Whether the receiver references one of the shredded columns.
    /// </summary>
    private static bool IsShreddedColumn(SqlExpr receiver,
        List<(string PathName, string AttributeName)> shreddedColumns)
    {
        return shreddedColumns.Any(shredded =>
            TSqlXmlShredReferenceScanner.IsShreddedColumn(receiver, shredded.PathName,
                shredded.AttributeName));
    }

    /// <summary>
    /// Whether the element holds a nodes() call or a variable factor with arguments.
    /// </summary>
    private static bool ContainsNodesCall(SqlFromElement element)
    {
        // The element itself is included, so a FROM element that is the nodes() call counts too.
        return element.DescendentCompounds().Prepend(element)
            .Any(compound => compound switch
            {
                SqlTableValuedFunctionCall {Name: SqlDotName name} => IsNodesName(name),
                TSqlVariableFactor {ArgumentList.HasValue: true} => true,
                _ => false,
            });
    }

    /// <summary>
    /// Whether the name selects method '.nodes'.
    /// </summary>
    private static bool IsNodesName(SqlDotName dotName)
    {
        return TSqlSystemTablesUtilities.IdentifierComparer.Equals(dotName.Right.GetName(), "nodes");
    }

    /// <summary>
    /// Whether the name selects one of the XML method names.
    /// </summary>
    private static bool IsXmlMethodName(ISqlName? name)
    {
        // Only the last part of the name is compared, so a.b.value matches "value". A null name
        // never matches.
        return name?.Names.LastOrDefault() is {} method && XmlMethodNames.Contains(method);
    }

    /// <summary>
    /// Whether the expression is, or contains, an XML method call.
    /// </summary>
    private bool IsChainedOnXmlMethod(SqlExpr receiver)
    {
        // The receiver itself is included, so a direct XML call counts as well as a nested one.
        return receiver.DescendentCompounds().Prepend(receiver).Any(compound => compound switch
        {
            SqlFunctionExpr {Name: TSqlQualifiedNameExpr { Right: var methodName } } => XmlMethodNames.Contains(methodName.GetName()),
            SqlDirectInvocation {MethodName: var methodName} => XmlMethodNames.Contains(methodName.GetName()),
            _ => false,
        });
    }

    private static void Mark(SqlWithCte node, IEnumerable<TSqlXmlNameSpaceCTE> prologs,
        TSqlPreProcessContext ctx, Action<ICompound, IDecorable> mark)
    {
        // The WITH node is marked along with each prolog, so later steps can read the decision
        // from either one.
        mark(node, ctx.ItemInstance);
        foreach(var prolog in prologs)
        {
            mark(prolog, ctx.ItemInstance);
        }
    }
}
