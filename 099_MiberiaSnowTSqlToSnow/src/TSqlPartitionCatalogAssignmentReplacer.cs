/*
 * Turns a statement already marked as a partition catalog assignment into an empty statement.
 * Before returning it, NewNodes gathers the variables assigned by that SELECT's columns and looks
 * up their script initializers. It then discards any variable that another statement of the same
 * batch writes, and decorates each matching @ reference in the other batch statements with its
 * initializer. TSqlPartitionCatalogAssignedVariableReplacer later reads that decoration. The mark
 * has to be set through MarkPartitionCatalogAssignment before this delegate visits the statement,
 * or IsApplicable rejects it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces a TSql statement marked as a partition catalog assignment (see
    /// <seealso cref="TSqlPartitionCatalogAssignment.IsRemovable"/>) with an empty statement.
    ///
    /// Before doing so, every read of an assigned variable elsewhere in the enclosing batch is
    /// decorated with the variable's script initializer, unless another statement of the batch
    /// also writes that variable. Those reads are then replaced by the initializer (see
    /// <seealso cref="TSqlPartitionCatalogAssignedVariableReplacer"/>).
    /// </summary>
    [Export( "TSql->Snow", typeof( IExtensibleAstDelegate ) )]
    public class TSqlPartitionCatalogAssignmentReplacer : TSqlMultiReplaceAstDelegate<TSqlsStat, ITSqlsStatement, TSqlToSnowContext>
    {
        /// <summary>
        /// Decoration keys, one for the initializer kept on a reference and one for the boolean
        /// mark on a statement.
        /// </summary>
        private const long KeepInitializerKey = 639012850000000001L;
        private const long PartitionCatalogAssignmentKey = 639012850000000002L;

        /// <summary>
        /// Source of the initializers, queried by the variable names collected from the assignment.
        /// </summary>
        private readonly ITSqlScriptVariableInitializerRegistry scriptVariableInitializers;

        [ImportingConstructor]
        public TSqlPartitionCatalogAssignmentReplacer( ITSqlScriptVariableInitializerRegistry scriptVariableInitializers )
        {
            this.scriptVariableInitializers = scriptVariableInitializers;
        }

        /// <summary>
        /// Returns the initializer kept for the variable reference, if any.
        /// </summary>
        /// <param name="node">A <c>TSqlAtNameExpr</c> being converted.</param>
        /// <param name="instance">The decoration source - the conversion's item instance.</param>
        public static SqlExpr? GetKeptInitializer( TSqlAtNameExpr node, IDecorable instance )
        {
            // Yields null when the reference was never decorated.
            return node.GetDecoration<SqlExpr?>( instance, KeepInitializerKey, null );
        }

        public static void MarkPartitionCatalogAssignment( TSqlsStat node, IDecorable instance )
        {
            node.SetDecoration( instance, PartitionCatalogAssignmentKey, true );
        }

        public static bool IsMarkedPartitionCatalogAssignment( TSqlsStat node, IDecorable instance )
        {
            // Statements that were never marked read as false.
            return node.GetDecoration( instance, PartitionCatalogAssignmentKey, false );
        }

        /// Delegate execution priority level (i.e. order of execution)
        public override PriorityLevel SCPriority => PriorityLevel.VERY_HIGH;

        protected override bool IsApplicable( TSqlsStat node, TSqlToSnowContext ctx )
        {
            return IsMarkedPartitionCatalogAssignment( node, ctx.ItemInstance );
        }

        protected override void BeforeChildren( TSqlsStat node, TSqlToSnowContext ctx )
        {
            // The marked statement is replaced wholesale, so its subtree is not visited.
            if ( IsMarkedPartitionCatalogAssignment( node, ctx.ItemInstance ) )
            {
                ctx.Visitor.SkipChildren();
            }
            base.BeforeChildren( node, ctx );
        }

        protected override ITSqlsStatement[] NewNodes( TSqlsStat node, TSqlToSnowContext ctx )
        {
            MarkRemainingReads( node, ctx );
            return new ITSqlsStatement[] { TSqls.EmptyStat( null ) };
        }

        /// <summary>
        /// Decorates the reads of the variables assigned by <paramref name="assignment"/> in the
        /// other statements of its batch with their kept initializers.
        /// </summary>
        private void MarkRemainingReads( TSqlsStat assignment, TSqlToSnowContext ctx )
        {
            // Without a select body there are no assigned names and no reads to decorate.
            if ( !TSqlPartitionCatalogAssignment.TryGetSelect( assignment, out SqlSelect? select ) || select?.SelectBody == null )
            {
                return;
            }

            // Names compare case-insensitively, so @X and @x count as the same variable.
            var assignedNames = new HashSet<string>( StringComparer.OrdinalIgnoreCase );
            foreach ( SqlExpr column in select.SelectBody.Columns )
            {
                // Only SELECT @x = expression columns add names; a select that assigns through
                // INTO yields none here, so none of its reads are decorated.
                if ( column is TSqlLocalVariableAssignExpression { Variable: TSqlAtNameExpr variable } )
                {
                    assignedNames.Add( variable.GetName( NameFormat.WithoutVariableAt ) );
                }
            }

            // Reads are only looked for inside the nearest enclosing batch.
            TSqlsBatch? batch = ctx.GetParents().FirstOfType<TSqlsBatch>( ctx );
            if ( !assignedNames.Any() || batch == null )
            {
                return;
            }

            // Example: the assignment sets @a and @b, both have initializers, and another
            // statement runs SET @b = 1. Only @a survives, so only reads of @a get decorated.
            Dictionary<string, SqlExpr> initializers = CollectInitializers( assignedNames );
            DropInitializersWithLaterWrite( batch, assignment, initializers );
            if ( !initializers.Any() )
            {
                return;
            }

            foreach ( var statement in batch.Statements )
            {
                // The assignment itself is skipped, since its own references are not reads that
                // need replacing.
                if ( ReferenceEquals( statement, assignment ) || statement is not ICompound compound )
                {
                    continue;
                }

                foreach ( TSqlAtNameExpr reference in compound.DescendentCompounds().OfType<TSqlAtNameExpr>() )
                {
                    if ( initializers.TryGetValue( reference.GetName( NameFormat.WithoutVariableAt ), out SqlExpr? initializer ) )
                    {
                        // Every matching reference gets the same initializer object.
                        reference.SetDecoration( ctx.ItemInstance, KeepInitializerKey, initializer );
                    }
                }
            }
        }

        /// <summary>
        /// Removes every initializer whose variable is written by another statement of the batch.
        /// </summary>
        private static void DropInitializersWithLaterWrite( TSqlsBatch batch, TSqlsStat assignment, Dictionary<string, SqlExpr> initializers )
        {
            var writtenNames = new HashSet<string>( StringComparer.OrdinalIgnoreCase );
            foreach ( var statement in batch.Statements )
            {
                if ( ReferenceEquals( statement, assignment ) || statement is not ICompound compound )
                {
                    continue;
                }

                foreach ( string writtenName in WrittenVariableNames( compound ) )
                {
                    // Both sides go through StripAtPrefix, so "@b" and "b" match.
                    writtenNames.Add( StripAtPrefix( writtenName ) );
                }
            }

            // Names are collected first and removed afterwards, because removing from the
            // dictionary while enumerating its Keys would throw.
            var droppedNames = new List<string>();
            foreach ( string name in initializers.Keys )
            {
                if ( writtenNames.Contains( StripAtPrefix( name ) ) )
                {
                    droppedNames.Add( name );
                }
            }

            foreach ( string name in droppedNames )
            {
                initializers.Remove( name );
            }
        }

        /// <summary>
        /// Names of the variables written within <paramref name="compound"/>, declarations excluded.
        /// </summary>
        private static IEnumerable<string> WrittenVariableNames( ICompound compound )
        {
            // Prepend includes the statement itself, so a top-level SET is counted, not just
            // nested writes.
            foreach ( ICompound descendant in compound.DescendentCompounds().Prepend<ICompound>( compound ) )
            {
                // Declarations are not counted as writes.
                if ( descendant is ISqlVariableAssignment variableAssignment && variableAssignment is not SqlLocalVariableDeclare )
                {
                    foreach ( ISqlName name in variableAssignment.GetAssignedVariableNames() )
                    {
                        yield return name.GetName( NameFormat.WithoutVariableAt );
                    }
                }
                else if ( descendant is TSqlLocalVariableAssignExpression { Variable: TSqlAtNameExpr variable } )
                {
                    yield return variable.GetName( NameFormat.WithoutVariableAt );
                }
            }
        }

        private static string StripAtPrefix( string name )
        {
            // An empty name is returned as is.
            return name.Length > 0 && name[ 0 ] == '@' ? name.Substring( 1 ) : name;
        }

        private Dictionary<string, SqlExpr> CollectInitializers( HashSet<string> assignedNames )
        {
            var initializers = new Dictionary<string, SqlExpr>( StringComparer.OrdinalIgnoreCase );
            foreach ( string name in assignedNames )
            {
                // A name missing from the registry gets no entry, so its reads keep the variable.
                if ( scriptVariableInitializers.TryGet( name, out SqlExpr initializer ) )
                {
                    initializers[ name ] = initializer;
                }
            }
            return initializers;
        }
    }
}
