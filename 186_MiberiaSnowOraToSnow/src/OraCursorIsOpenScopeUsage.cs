/*
 * Tracks, for each cursor key, where the cursor's open state is read and where the cursor is
 * opened, guarded and closed, and serializes that data. Every Record call goes through
 * GetOrCreate, which creates an entry the first time a key is seen and appends that key to
 * CursorOrder, so the dictionary and the list always hold the same keys. Statement indexes are
 * stored beside opens and guards so that IsGuardBeforeEveryOpen can compare positions.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public class OraCursorIsOpenScopeUsage
    {
        /// <summary>
        /// Serialize and Deserialize must handle the four collections in the same order, or the
        /// stream is read into the wrong members.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected class OraCursorIsOpenScopeUsageSerializer : SerializerDelegate<OraCursorIsOpenScopeUsage>
        {
            public override long Key => 639412233445566805L;

            protected override OraCursorIsOpenScopeUsage CreateObject(SerializerContext ctx)
                => new OraCursorIsOpenScopeUsage();

            protected override void Serialize(OraCursorIsOpenScopeUsage node, SerializerContext ctx)
            {
                ctx.Write(node.Cursors);
                ctx.Write(node.CursorOrder);
                ctx.Write(node.BaseNameUses);
                ctx.Write(node.DeclaringScopes);
            }

            /// <summary>
            /// Fills the collections created by the property initializers instead of replacing
            /// them, because those properties are get-only.
            /// </summary>
            protected override void Deserialize(OraCursorIsOpenScopeUsage node, SerializerContext ctx)
            {
                // Entries are copied into the case-insensitive dictionary, so lookups after a
                // round trip still ignore case.
                foreach (var entry in ctx.Read<Dictionary<string, OraCursorIsOpenUsage>>())
                {
                    node.Cursors[entry.Key] = entry.Value;
                }

                node.CursorOrder.AddRange(ctx.Read<List<string>>());

                foreach (var entry in ctx.Read<Dictionary<string, int>>())
                {
                    node.BaseNameUses[entry.Key] = entry.Value;
                }

                node.DeclaringScopes.AddRange(ctx.Read<List<ICompound>>());
            }
        }

        /// <summary>
        /// Keys are compared case-insensitively, so cursor keys that differ only in case share one
        /// usage entry.
        /// </summary>
        public Dictionary<string, OraCursorIsOpenUsage> Cursors { get; }
            = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Holds keys in the order they were first recorded, which gives a stable iteration order
        /// that the dictionary alone does not promise.
        /// </summary>
        public List<string> CursorOrder { get; } = new();
        public Dictionary<string, int> BaseNameUses { get; }
            = new(StringComparer.OrdinalIgnoreCase);

        public List<ICompound> DeclaringScopes { get; } = new();

        /// <summary>
        /// Returns the scope's position, matched by reference rather than by equality, and appends
        /// the scope first if it is absent. Example: with [A, B], asking for B gives 1, and asking
        /// for a new C appends it and gives 2.
        /// </summary>
        public int GetDeclaringScopeOrdinal(ICompound scope)
        {
            for (var index = 0; index < DeclaringScopes.Count; index++)
            {
                if (ReferenceEquals(DeclaringScopes[index], scope))
                {
                    return index;
                }
            }

            DeclaringScopes.Add(scope);
            return DeclaringScopes.Count - 1;
        }

        public void RecordRead(
            string entityKey,
            ISqlName cursorName,
            ICompound node)
        {
            GetOrCreate(entityKey, cursorName).Reads.Add(node);
        }

        /// <summary>
        /// statementIndex goes into OpenIndexes at the same position that node takes in Opens, and
        /// OPEN FOR forms also increase OpenForCount.
        /// </summary>
        public void RecordOpen(
            string entityKey,
            ISqlName cursorName,
            ICompound node,
            bool isOpenFor,
            int statementIndex)
        {
            var usage = GetOrCreate(entityKey, cursorName);
            usage.Opens.Add(node);
            usage.OpenIndexes.Add(statementIndex);
            if (isOpenFor)
            {
                usage.OpenForCount++;
            }
        }

        /// <summary>
        /// Guards and GuardIndexes grow together, so one guard ordinal indexes both lists;
        /// IsGuardBeforeEveryOpen relies on this.
        /// </summary>
        public void RecordGuard(
            string entityKey,
            ISqlName cursorName,
            ICompound node,
            int statementIndex)
        {
            var usage = GetOrCreate(entityKey, cursorName);
            usage.Guards.Add(node);
            usage.GuardIndexes.Add(statementIndex);
        }

        public void RecordClose(
            string entityKey,
            ISqlName cursorName,
            ICompound node)
        {
            GetOrCreate(entityKey, cursorName).Closes.Add(node);
        }

        /// <summary>
        /// Makes IsPlaceable false whatever reads and opens are recorded.
        /// </summary>
        public void RecordUnmaintainableOpen(
            string entityKey,
            ISqlName cursorName)
        {
            GetOrCreate(entityKey, cursorName).HasUnmaintainableOpen = true;
        }

        /// <summary>
        /// cursorName is used only when the entry is new; later calls with another name for the
        /// same key keep the first name.
        /// </summary>
        private OraCursorIsOpenUsage GetOrCreate(
            string entityKey,
            ISqlName cursorName)
        {
            if (!Cursors.TryGetValue(entityKey, out var usage))
            {
                usage = new OraCursorIsOpenUsage(cursorName);
                Cursors[entityKey] = usage;
                CursorOrder.Add(entityKey);
            }
            return usage;
        }
    }

    public class OraCursorIsOpenUsage
    {
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected class OraCursorIsOpenUsageSerializer : SerializerDelegate<OraCursorIsOpenUsage>
        {
            public override long Key => 639412233445566804L;

            protected override OraCursorIsOpenUsage CreateObject(SerializerContext ctx)
                => new OraCursorIsOpenUsage();

            protected override void Serialize(OraCursorIsOpenUsage node, SerializerContext ctx)
            {
                ctx.Write(node.CursorName);
                ctx.Write(node.Reads);
                ctx.Write(node.Opens);
                ctx.Write(node.OpenIndexes);
                ctx.Write(node.Closes);
                ctx.Write(node.Guards);
                ctx.Write(node.GuardIndexes);
                ctx.Write(node.OpenForCount);
                ctx.Write(node.HasUnmaintainableOpen);
            }

            protected override void Deserialize(OraCursorIsOpenUsage node, SerializerContext ctx)
            {
                node.CursorName = ctx.Read<ISqlName>();
                node.Reads.AddRange(ctx.Read<List<ICompound>>());
                node.Opens.AddRange(ctx.Read<List<ICompound>>());
                node.OpenIndexes.AddRange(ctx.Read<List<int>>());
                node.Closes.AddRange(ctx.Read<List<ICompound>>());
                node.Guards.AddRange(ctx.Read<List<ICompound>>());
                node.GuardIndexes.AddRange(ctx.Read<List<int>>());
                node.OpenForCount = ctx.Read<int>();
                node.HasUnmaintainableOpen = ctx.Read<bool>();
            }
        }

        public OraCursorIsOpenUsage(ISqlName cursorName)
        {
            CursorName = cursorName;
        }

        public OraCursorIsOpenUsage()
        {
        }

        public ISqlName CursorName { get; private set; }
        public List<ICompound> Reads { get; } = new();
        public List<ICompound> Opens { get; } = new();
        public List<int> OpenIndexes { get; } = new();
        public List<ICompound> Closes { get; } = new();
        public List<ICompound> Guards { get; } = new();
        public List<int> GuardIndexes { get; } = new();
        public int OpenForCount { get; set; }
        public bool HasUnmaintainableOpen { get; set; }
        public bool HasIsOpenRead => Reads.Count > 0;
        /// <summary>
        /// True only when the open state is read, at least one open exists and no open was marked
        /// unmaintainable.
        /// </summary>
        public bool IsPlaceable =>
            HasIsOpenRead && Opens.Count > 0 && !HasUnmaintainableOpen;

        /// <summary>
        /// guardOrdinal must be a valid index into GuardIndexes, or the list indexer throws. A
        /// negative position on the guard or on any open yields false. Example: a guard at 3 with
        /// opens at 5 and 8 gives true, while an open at 3 or 2 gives false. With no opens the
        /// result is true.
        /// </summary>
        public bool IsGuardBeforeEveryOpen(int guardOrdinal)
        {
            var guardIndex = GuardIndexes[guardOrdinal];
            if (guardIndex < 0)
            {
                return false;
            }
            foreach (var openIndex in OpenIndexes)
            {
                if (openIndex < 0 || openIndex <= guardIndex)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
