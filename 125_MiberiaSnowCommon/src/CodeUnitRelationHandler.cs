/*
 * Records, for each SQL referencing node met during lineage, which code unit is calling and what
 * that caller depends on. AddRelationship stamps the node with the tracker's current caller id,
 * database, schema and a topological key. It then adds the caller and one edge per tracked object
 * dependency to the dependency graph. For Transact sources where caller and reference are both
 * CreateFunction, it also adds function-to-function edges keyed by the symbol resolver.
 * DependencyGraphCheckpointState writes the injected graph to a repository as JSON node names and
 * edges, and reloads it by replaying AddNode and AddEdge.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common.Utils.Graph;
using SelveDor.Lineage;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// A function to be applied to the <see cref="ISqlReferencingElement"/>
    /// item of a <see cref="IAstNode"/> into the model information.
    /// </summary>
    [Export(typeof(ICodeUnitRelationHandler))]
    public class CodeUnitRelationHandler : ICodeUnitRelationHandler
    {
        /// <summary>
        /// Graph from caller names to CodeUnitLineageInfo targets; it is filled for every node,
        /// whatever its language.
        /// </summary>
        readonly IDependencyGraph dependenciesGraph;
        /// <summary>
        /// Graph keyed by resolver symbol keys; it is only filled for Transact sources inside
        /// CreateFunction callers.
        /// </summary>
        readonly FunctionDependenciesGraph functionDependenciesGraph;

        [ImportingConstructor]
        public CodeUnitRelationHandler(
            IDependencyGraph dependenciesGraph,
            FunctionDependenciesGraph functionDependenciesGraph)
        {
            this.dependenciesGraph = dependenciesGraph;
            this.functionDependenciesGraph = functionDependenciesGraph;
        }

        /// <summary>
        /// Decorates <paramref name="node"/> with the current caller of the <paramref name="ctx"/> object
        /// and adds the caller's object dependencies to the dependency graphs.
        /// </summary>
        public void AddRelationship(ISqlReferencingElement node, ILineageContext ctx)
        {
            var tracker = ctx.Tracker;

            // The tracker's caller name is used only when the node has a name and is not an
            // IDynamicCallerElement; otherwise the code unit id is set with null.
            var callerName = node.GetName() != null && node is not IDynamicCallerElement ? tracker.CurrentCallerObjectFullName : null;
            node.SetCodeUnitId(ctx.ItemInstance, callerName);
            node.SetCodeUnitDatabase(ctx.ItemInstance, tracker.CurrentCallerObjectDatabase);
            node.SetCodeUnitSchema(ctx.ItemInstance, tracker.CurrentCallerObjectSchema);

            // A null or empty caller falls back to the node's hash code as text, so each unnamed
            // node gets its own graph key; a hash of 12345 gives the key "12345".
            callerName = string.IsNullOrEmpty(callerName) ? node.GetHashCode().ToString() : callerName;
            node.SetTopologicalLevelKey(ctx.ItemInstance, callerName);

            // Sources whose language is "Transact" count as SQL Server; a null Source gives false.
            var isSqlServer = ctx.CurrentItem.Source?.Language == "Transact";
            if (isSqlServer && tracker.CurrentCallerObjectType == ElementKind.CreateFunction)
            {
                if (node is ISqlNodeWithSignatureDefinition nodeWithSignature)
                {
                    // The function's own signature is added as a node, so a function that calls no
                    // other function still shows in the function graph.
                    var callerSymbol = ctx.SymbolResolver.KeyFactory.CreateKey(nodeWithSignature);
                    functionDependenciesGraph.AddNode(callerSymbol);
                }
            }

            dependenciesGraph.AddNode(callerName); /// Add before for each to avoid check in <see cref="UpdateDependenciesGraphs"/>

            foreach (var objectDependency in tracker.ObjectDependencies)
            {
                UpdateDependenciesGraphs(node,
                    ctx.SymbolResolver,
                    callerName,
                    objectDependency.FullObjectName ?? objectDependency.Names.AsString(),
                    tracker.CurrentCallerObjectType,
                    objectDependency.Type,
                    isSqlServer);
            }
        }

        void UpdateDependenciesGraphs(
        ISqlNamedElement node,
        IAnsiSymbolResolver resolver,
        string currentCallerObjectFullName,
        string referenceFullName,
        ElementKind? callerObjectType,
        ElementKind? referenceType,
        bool isSqlServer = false)
        {
            // With no caller type no edge is recorded, though AddRelationship has already added
            // the caller node.
            if (!callerObjectType.HasValue)
            {
                return;
            }

            // The reference counts as missing when its type is null or MissingObject; for example,
            // a null type gives isMissing true.
            var codeUnit = new CodeUnitLineageInfo(referenceFullName, isMissing: !(referenceType.HasValue && referenceType.Value != ElementKind.MissingObject));

            // Add edge: caller (src) -> reference or caller -> new node, the AddEdge method will add the new node if it doesn't exist.
            dependenciesGraph.AddEdge(currentCallerObjectFullName, codeUnit);

            // A function edge needs all four conditions: a SQL Server source, a function caller, a
            // function reference, and a node that carries a signature.
            if (!isSqlServer || callerObjectType != ElementKind.CreateFunction || referenceType != ElementKind.CreateFunction || node is not ISqlNodeWithSignatureDefinition nodeWithSignature)
            {
                return;
            }

            var callerSymbol = resolver.KeyFactory.CreateKey(nodeWithSignature);
            // The caller key is built from the node's signature, while the reference key is built
            // only from its full name string.
            var referenceSymbol = resolver.KeyFactory.CreateKey(referenceFullName);
            functionDependenciesGraph.AddEdge(callerSymbol, referenceSymbol);
        }
    }

    /// <summary>
    /// Persists and restores the code-unit dependency graph (the output of
    /// <see cref="CodeUnitRelationHandler"/>) in a repository.
    /// </summary>
    [Export(typeof(ILineageCheckpointState))]
    public sealed class DependencyGraphCheckpointState : ILineageCheckpointState
    {
        public const string ItemName = "Lineage/Dependencies";

        readonly IDependencyGraph graph;

        [ImportingConstructor]
        public DependencyGraphCheckpointState(IDependencyGraph graph)
        {
            this.graph = graph;
        }

        /// <summary>
        /// Nodes are saved from the adjacency list keys and edges as caller, target name and
        /// missing flag, so units with no edges survive a round trip.
        /// </summary>
        public void Store(Zenletia.Common.Store.Repository repository)
        {
            var units = new List<string>();
            var edges = new List<Edge>();

            foreach (var unit in graph.GetAdjacencyLists().Keys)
            {
                units.Add(unit.Name);
            }

            foreach (var edge in graph.GetEdges())
            {
                edges.Add(new Edge(edge.Item1, edge.Item2.Name, edge.Item2.IsMissing));
            }

            var data = new StoredGraph(units, edges);
            repository.Store(ItemName, System.Text.Json.JsonSerializer.Serialize(data));
        }

        public void Restore(Zenletia.Common.Store.Repository repository)
        {
            // Returns with the graph unchanged when the item is absent, not a string, or
            // deserializes to null; otherwise it adds to the current graph rather than replacing
            // it.
            if (!LineageCheckpoint.TryRetrieve<string>(repository, ItemName, out var payload)
                || System.Text.Json.JsonSerializer.Deserialize<StoredGraph>(payload) is not { } data)
            {
                return;
            }

            foreach (var unit in data.Units)
            {
                // Nodes are added before edges so isolated units are restored too.
                graph.AddNode(unit);
            }

            foreach (var edge in data.Edges)
            {
                graph.AddEdge(edge.Unit, new CodeUnitLineageInfo(edge.Name, edge.IsMissing));
            }
        }

        sealed record StoredGraph(List<string> Units, List<Edge> Edges);

        sealed record Edge(string Unit, string Name, bool IsMissing);
    }
}
