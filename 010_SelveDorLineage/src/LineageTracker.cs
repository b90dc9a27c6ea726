/*
 * Tracks which caller object is current and which references belong to it while a tree is walked.
 * Setup and Reset come in pairs. Setup pushes a caller and its name part, plus fresh reference
 * lists at the outermost level. Reset pops them again. SetRelation and RemoveRelation likewise
 * bracket each relation node, maintaining a frame stack that GetRelationType reads to tell whether
 * a table reference is the statement's write target. The public reference properties always show
 * the top list of each stack.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelveDor.Lineage
{
    public class LineageTracker : ILineageTracker
    {
        /// <summary>
        /// Hierarchy depth while only the outermost caller is active; Reset pops the reference
        /// lists at this depth even when not asked to.
        /// </summary>
        private const int ExpectedTopLevelDepth = 1;

        private readonly IAnsiSymbolResolver symbolResolver;
        private readonly Stack<CallerElement> topLevelHierarchy;
        private readonly Stack<IList<ReferenceInfo>> missingObjects;
        private readonly Stack<IList<ReferenceInfo>> objectReferences;
        private readonly Stack<IList<ReferenceInfo>> snowUdfReferences;
        private readonly Stack<RelationFrame> relations;
        private readonly Stack<string> objectNames;
        /// <summary>
        /// Set by Setup only when the hierarchy is empty; it prefixes the full name, and Setup
        /// appends it to each name part it pushes.
        /// </summary>
        private char? enclosedQualifiedNameChar = null;

        internal LineageTracker(IAnsiSymbolResolver symbolResolver)
        {
            this.symbolResolver = symbolResolver;
            this.topLevelHierarchy = new();
            this.missingObjects = new();
            this.objectReferences = new();
            this.snowUdfReferences = new();
            this.objectNames = new();
            this.relations = new();
        }

        /// <summary>
        /// With no active Setup, a new empty list is returned on each read, so anything added to it
        /// is not kept.
        /// </summary>
        public IList<ReferenceInfo> ObjectReferences => this.objectReferences.TryPeek(out var peeked) ? peeked : [];

        /// <summary>
        /// Lists the object references first, then the missing objects, then the Snowflake UDF
        /// references.
        /// </summary>
        public IEnumerable<ReferenceInfo> ObjectDependencies => this.ObjectReferences.Concat(this.MissingObjects).Concat(this.SnowUdfReferences);

        public IList<ReferenceInfo> SnowUdfReferences => this.snowUdfReferences.TryPeek(out var peeked) ? peeked : [];

        public IList<ReferenceInfo> MissingObjects => this.missingObjects.TryPeek(out var peeked) ? peeked : [];

        public ElementKind? CurrentCallerObjectType { get; private set; } = default;

        ElementKind? ILineageTracker.ClosestCaller =>
            topLevelHierarchy.TryPeek(out var peeked)
            ? peeked.Kind
            : default;

        public string CurrentCallerObjectDatabase { get; private set; } = default;

        public string CurrentCallerObjectSchema { get; private set; } = default;

        public string CurrentCallerObjectName
        {
            get
            {
                // The stack enumerates newest-first, so Reverse puts the outermost name first:
                // pushing "P1" then "INNER" gives "P1.INNER".
                var result = string.Join('.', objectNames.Where(name => !string.IsNullOrEmpty(name)).Reverse());
                return string.IsNullOrEmpty(result) ? null : result;
            }
            private set => objectNames.Push(value);
        }

        public string CurrentCallerObjectFullName
        {
            get
            {
                // Empty parts are skipped. With database "DB", schema "S" and name "P" this gives
                // "DB.S.P".
                var objectName = string.Join('.', new string[] { CurrentCallerObjectDatabase, CurrentCallerObjectSchema, CurrentCallerObjectName }.Where(x => !string.IsNullOrEmpty(x)));
                // Setup has already appended the enclosing character to the name part, so with '"'
                // the result is "DB.S.P" wrapped in quotes.
                return enclosedQualifiedNameChar is char c ? $"{c}{objectName}" : objectName;
            }
        }

        public RelationKind RelationType => relations.TryPeek(out var peeked) ? peeked.Relation : RelationKind.Unknown;

        public RelationKind GetRelationType(ISqlNamedElement reference)
        {
            // For example, under an UPDATE with target T and a nested FROM frame, a reference to T
            // reports the write relation while other tables report the FROM's kind.
            return relations.TryPeek(out var peeked) && peeked.WriteTarget is ISqlName target && reference is ISqlSingleTableReference table && IsWriteTarget(target, table)
                ? peeked.WriteRelation
                : RelationType;
        }

        void ILineageTracker.SetRelation<TAst, TContext>(TAst node, TContext ctx)
        {
            // Only relation nodes push a frame, so RemoveRelation must be called for the same
            // nodes to keep the stack balanced.
            if (node is not IScriptLineageRelation lineageRelation) return;

            relations.Push(CreateFrame(lineageRelation));
        }

        void ILineageTracker.RemoveRelation<TAst, TContext>(TAst node, TContext ctx)
        {
            if (node is not IScriptLineageRelation) return;
            // Stack.Pop throws on an empty stack, so a RemoveRelation without a matching
            // SetRelation fails here.
            _ = relations.Pop();
        }

        void ILineageTracker.Reset(bool resetReferences)
        {
            // At depth two a nested Setup that pushed its own lists needs resetReferences true;
            // otherwise its lists stay on the stack.
            if (this.IsCurrentAtTop() || resetReferences)
            {
                this.objectReferences.TryPop(out _);
                this.missingObjects.TryPop(out _);
                this.snowUdfReferences.TryPop(out _);
                this.CurrentCallerObjectType = default;
            }

            _ = this.topLevelHierarchy.TryPop(out _);
            _ = this.objectNames.TryPop(out _);

            // After a forced reset, the caller type falls back to the kind of the caller that is
            // still on the stack.
            if (!resetReferences || !this.topLevelHierarchy.TryPeek(out var elem)) return;

            this.CurrentCallerObjectType = elem.Kind;
        }

        private readonly record struct RelationFrame(
            RelationKind Relation,
            ISqlName WriteTarget = null,
            RelationKind WriteRelation = RelationKind.Unknown);

        private RelationFrame CreateFrame(IScriptLineageRelation lineageRelation)
        {
            // On an empty stack the frame is the default value, with no write target.
            _ = relations.TryPeek(out var frame);

            // A FROM or JOIN nested under a write target keeps the write target
            if (frame.WriteTarget is not null && lineageRelation is (SqlFromClause or SqlJoinedTable))
            {
                return frame with { Relation = lineageRelation.RelationKind };
            }

            // A node preceded by the current relation inherits that relation and drops any write
            // target. A FROM clause that yields a write target starts a frame whose relation and
            // write relation are both its own kind.
            return lineageRelation.IsPrecededBy(RelationType)
                    ? new(RelationType)
                    : lineageRelation is ISqlFromClauseWriteTarget { } fromClause
                        ? fromClause.GetWriteTarget() is { } writeTarget
                            ? new(lineageRelation.RelationKind, writeTarget, lineageRelation.RelationKind)
                            : new(lineageRelation.RelationKind)
                        : new(lineageRelation.RelationKind);
        }

        private bool IsWriteTarget(ISqlName target, ISqlSingleTableReference table)
        {
            // The alias takes precedence, so "UPDATE t ... FROM Tbl t" matches on t. Names are
            // compared through the resolver's key factory rather than as raw strings.
            var tableName = table.GetTableAlias() ?? table.GetBaseTableName();
            if (tableName is null) return false;

            var symbols = symbolResolver.KeyFactory;
            var targetName = symbols.CreateKey(target.GetName());
            var tableNameKey = symbols.CreateKey(tableName.GetName());

            return targetName is not null && targetName.Equals(tableNameKey);
        }

        public bool IsCurrentAtTop() => this.topLevelHierarchy.Count == ExpectedTopLevelDepth;

        public bool IsCurrentEmbeddedAtTop()
            => this.topLevelHierarchy.Count == (ExpectedTopLevelDepth + 1);

        /// <summary>
        /// The set is tested against every caller on the stack, including the current top one.
        /// </summary>
        bool ILineageTracker.IsInside(ISet<ElementKind?> objectTypes)
            => this.topLevelHierarchy.Any(x => objectTypes.Contains(x.Kind));

        void ILineageTracker.Setup(IList<string> names, CallerElement currentCaller, bool ignoreEmbeddednessLevel, char? enclosedQualifiedNameCharacter)
        {
            // The outermost Setup creates the reference lists and fixes the database, schema and
            // enclosing character.
            if (this.topLevelHierarchy.Count < 1)
            {
                this.missingObjects.Push(new List<ReferenceInfo>());
                this.objectReferences.Push(new List<ReferenceInfo>());
                this.snowUdfReferences.Push(new List<ReferenceInfo>());

                this.CurrentCallerObjectType = currentCaller.Kind;
                // The names list must have at least three entries.
                this.CurrentCallerObjectSchema = names[1];
                this.CurrentCallerObjectDatabase = names[0];
                this.enclosedQualifiedNameChar = enclosedQualifiedNameCharacter;
            }

            // A second-level caller can get its own reference lists by passing
            // ignoreEmbeddednessLevel as false.
            if (!ignoreEmbeddednessLevel && this.topLevelHierarchy.Count == 1)
            {
                this.missingObjects.Push(new List<ReferenceInfo>());
                this.objectReferences.Push(new List<ReferenceInfo>());
                this.snowUdfReferences.Push(new List<ReferenceInfo>());

                // An outer CreateProcedure keeps its caller type when a nested level is set up.
                if (
                    this.CurrentCallerObjectType != ElementKind.CreateProcedure
                )
                {
                    this.CurrentCallerObjectType = currentCaller.Kind;
                }
            }

            this.topLevelHierarchy.Push(currentCaller);

            // Assigning this property pushes a name part instead of replacing one.
            this.CurrentCallerObjectName = enclosedQualifiedNameCharacter is char c ? $"{names[2]}{c}" : names[2];
        }
    }
}
