using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Arrange
{
    /// <summary>
    /// Flattens a parsed script into the statements to arrange, opening up compound blocks that
    /// hold several definitions.
    /// </summary>
    public class TSqlStatementCollector
    {
        internal List<CollectedStatement> Statements { get; } = new();
        private readonly Func<TSqlStatement, bool> isObjectDefinition;

        /// <param name="isObjectDefinition">Decides whether a statement counts as a
        /// defining (arrangeable) object.</param>
        public TSqlStatementCollector(Func<TSqlStatement, bool> isObjectDefinition)
        {
            this.isObjectDefinition = isObjectDefinition;
        }

        public void Visit(TSqlScript node)
        {
            // A null script or a script with no batches yields no statements.
            if (node?.Batches == null)
            {
                return;
            }
            foreach (var statement in node.Batches.SelectMany(batch => batch.Statements))
            {
                Visit(statement);
            }
        }

        /// <summary>Nested statements to descend into, for the compound statements we collect defining statements from.</summary>
        private static IEnumerable<TSqlStatement> ChildrenOf(TSqlStatement node) => node switch
        {
            BeginEndBlockStatement block => block.StatementList.Statements,
            IfStatement iff => new[] { iff.ThenStatement, iff.ElseStatement }.OfType<TSqlStatement>(),
            _ => Array.Empty<TSqlStatement>()
        };

        private static bool IsCompound(TSqlStatement node) => node is BeginEndBlockStatement or IfStatement;

        /// <summary>
        /// Collects the defining statements reachable from <paramref name="node"/> — its own direct
        /// definition when it has exactly one, else each nested statement of a compound construct
        /// (BEGIN...END, IF/ELSE). <paramref name="node"/> stays captured as the Printed body declaration.
        /// </summary>
        private void Visit(TSqlStatement node)
        {
            if (!IsCompound(node))
            {
                // A plain statement is both the visited node and the node that gets printed.
                Statements.Add(new(node, node));
                return;
            }

            // A compound construct that contains more than one defining statement is collected via
            // its children rather than itself: walking ObjectDefinitionsIn lazily stops at the
            // second match, so this costs nothing for the typical single-definition body.
            var definitions = ObjectDefinitionsIn(node).Take(2).ToList();
            switch (definitions.Count)
            {
                case 1:
                    // With one definition inside, that definition supplies the name while the
                    // whole compound block is still printed.
                    Statements.Add(new(definitions[0], node));
                    break;
                case 0:
                    // With no definitions inside, the block is kept as one unit in itself so that
                    // its text is not lost.
                    Statements.Add(new(node, node));
                    break;
                default:
                    // A collected definition is reported with this compound statement as its Printed
                    // declaration — misleading in a multi-statement body — so collect the child
                    // definitions (e.g. the CREATE TABLE inside a BEGIN...END try block) instead.
                    foreach (var child in ChildrenOf(node))
                    {
                        Visit(child);
                    }
                    break;
            }
        }

        /// <summary>
        /// The defining statement itself when <paramref name="node"/> is one ("self"), else the defining
        /// statements collected from its nested statements — recursing through further compound constructs.
        /// Yields lazily: a caller that finds two definitions stops the walk of the rest.
        /// </summary>
        private IEnumerable<TSqlStatement> ObjectDefinitionsIn(TSqlStatement node)
        {
            if (IsCompound(node))
            {
                return ChildrenOf(node).SelectMany(ObjectDefinitionsIn);
            }

            // The caller-supplied predicate is the only test of what counts as a definition.
            return isObjectDefinition(node) ? new[] { node } : Array.Empty<TSqlStatement>();
        }

        /// <param name="Node">The visited object.</param>
        /// <param name="Printed">The node to print.</param>
        public readonly record struct CollectedStatement(TSqlStatement Node, TSqlStatement Printed);
    }
}
