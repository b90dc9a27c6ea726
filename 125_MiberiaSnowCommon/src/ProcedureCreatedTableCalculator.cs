/*
 * Records, during lineage analysis, the tables that a procedure creates, and keeps them as
 * Reference records in a queue. Add acts only when the symbol resolver links tables created in
 * procedures, the current caller is a CREATE PROCEDURE and the node is a Compound. It then walks
 * the compound's descendants and resolves each CREATE TABLE target or named SELECT body to a DDL
 * symbol. It enqueues one Reference for each distinct qualified name. GetCreations exposes the
 * queue and AddCreation appends to it, which is how checkpointed creations are put back.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using SelveDor.Lineage;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common
{
    [System.ComponentModel.Composition.Export(typeof(SelveDor.Lineage.IDataLineageCalculator))]
    [System.ComponentModel.Composition.Export(typeof(Miberia.Snow.Assessment.IProcedureCreatedTableCalculator))]
    public class ProcedureCreatedTableCalculator : IDataLineageCalculator, IProcedureCreatedTableCalculator
    {
        private readonly Miberia.Snow.Assessment.IMigrationDataService migrationData;
        private readonly ILineageInputPathCalculator inputPathProvider;
        /// <summary>
        /// Entries stay in the order they were enqueued and are never removed by this class.
        /// </summary>
        private readonly ConcurrentQueue<Reference> creations = new();

        [System.ComponentModel.Composition.ImportingConstructor]
        public ProcedureCreatedTableCalculator(
            Miberia.Snow.Assessment.IMigrationDataService migrationData,
            ILineageInputPathCalculator inputPathProvider)
        {
            this.migrationData = migrationData;
            this.inputPathProvider = inputPathProvider;
        }

        public void Add(ICompound node, ILineageContext ctx)
        {
            var tracker = ctx.Tracker;
            if (!ctx.SymbolResolver.LinksTablesCreatedInProcedures ||
                tracker.CurrentCallerObjectType != Miberia.AnsiSql.AST.ElementKind.CreateProcedure ||
                node is not Compound compound)
            {
                return;
            }

            var caller = tracker.GetCallerElement(node, RelationKind.Create);
            // Uses the input path resolved for the caller, and falls back to the migration's
            // InputPath when that is null.
            var filePath = inputPathProvider.GetInputPath(ctx, caller) ?? migrationData.InputPath;
            // Duplicates are removed only within this one Add call. The same table found by a
            // later call is enqueued again.
            var created = new HashSet<string>();

            foreach (var descendant in compound.DescendentCompounds(includeSelf: false))
            {
                var tableName = GetCreatedTableName(descendant);
                if (tableName is null) continue;
                var objectSymbol = ctx.SymbolResolver
                    .GetSymbol<global::Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(tableName, false);
                if (objectSymbol is null) continue;
                // The symbol's ToString result is both the duplicate key and the full name stored
                // in the reference.
                var objectQualifiedSymbolName = objectSymbol.ToString()!;
                if (!created.Add(objectQualifiedSymbolName)) continue;

                // Names is read at indexes 0, 1 and 2, so the resolved symbol needs at least three
                // name parts. Part 2 is passed ahead of parts 0 and 1 in the ReferenceInfo
                // arguments.
                var nameParts = objectSymbol.Names;
                // Stays -1 when no location is found. Otherwise it adds the context's line offset,
                // so an offset of 100 and a node line of 5 give 105.
                var line = -1;
                Zenletia.Common.AST.Location location = default;
                if (descendant.GetLocation(ctx.Locator, out location))
                {
                    line = ctx.LineOffset + location.Line;
                }

                var reference = new ReferenceInfo(
                    line,
                    nameParts[2],
                    RelationKind.Create,
                    nameParts[0],
                    nameParts[1],
                    objectQualifiedSymbolName,
                    objectSymbol.ReferencedElementKind);
                creations.Enqueue(new Reference(
                    migrationData.PartitionKey,
                    filePath,
                    reference,
                    ctx,
                    caller));
            }
        }

        /// <summary>
        /// Returns the live queue and not a copy, so references added later show up in later
        /// enumerations.
        /// </summary>
        public IEnumerable<Reference> GetCreations()
        {
            return creations;
        }

        public void AddCreation(Reference creation)
        {
            creations.Enqueue(creation);
        }

        /// <summary>
        /// Only a CREATE TABLE node, or a SELECT whose body is a named compound with HasName true,
        /// yields a name. Every other node yields null, and Add skips it.
        /// </summary>
        private static ISqlName? GetCreatedTableName(Zenletia.Common.AST.Compound node)
        {
            return node switch
            {
                SqlCreateTable createTable => createTable.GetName(),
                SqlSelect { SelectBody: ISqlNamedCompound { HasName: true } body } => body.GetName(),
                _ => null
            };
        }
    }
}
