/*
 * Represents a parsed drop-default-journal-table option as an immutable syntax node. It adds a
 * leading Drop keyword to the five members held by the TdDefaultJournalTable base: Default,
 * Journal, Table, Equal and Name. Internal constructors reject null members, set Drop, and hand
 * the rest to the matching base constructor. The serializer rebuilds nodes through the unchecked
 * overload. Copy, Replace and the Builder all create nodes through TdEmit.Instance. Copy is also
 * reachable from base-typed code through CopyDefaultJournalTable. The child order Drop, Default,
 * Journal, Table, Equal, Name is shared by GetSlot, SlotCount, WriteChildren and CreateObject.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdDropDefaultJournalTable : TdDefaultJournalTable
    {
        [First]
        public readonly SqlKeyword Drop;

        public const string NodeName = "DropDefaultJournalTable";

        /// <summary>
        /// Filled on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        private const long uniqueKey = 639276723624185588L;

        /// <summary>
        /// Validation runs in the initializer, so a null member throws before the base constructor
        /// or any field assignment runs.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal TdDropDefaultJournalTable(SqlKeyword drop, SqlKeyword @default, TdKeyword journal, SqlKeyword table, SqlOperator equal, SqlName name)
            : this(MemberValidation(drop, @default, journal, table, equal, name) ? drop : null, @default, journal, table, equal, name, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword @default, TdKeyword journal, SqlKeyword table, SqlOperator equal, SqlName name)
        {
            // Reports only the first null in the order Drop, Default, Journal, Table, Equal, Name.
            // For example, if table and name are both null, it reports "Table".
            string missing = drop == null ? "Drop" : @default == null ? "Default" : journal == null ? "Journal" : table == null ? "Table" : equal == null ? "Equal" : name == null ? "Name" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdDropDefaultJournalTable must not contain null members.");
            }
            // Always true when it returns, so the caller's ternary forwards drop unchanged.
            return true;
        }

        /// <summary>
        /// Performs no null checks. The int only selects this overload, which CreateObject uses
        /// after reading the children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected TdDropDefaultJournalTable(SqlKeyword drop, SqlKeyword @default, TdKeyword journal, SqlKeyword table, SqlOperator equal, SqlName name, int __filler)
            : base(@default, journal, table, equal, name, 0)
        {
            // Drop is assigned only after the base constructor has stored the other five members.
            Drop = drop;
        }

        /// <summary>
        /// Validates like the first constructor, and also passes the source location to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal TdDropDefaultJournalTable(SqlKeyword drop, SqlKeyword @default, TdKeyword journal, SqlKeyword table, SqlOperator equal, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, @default, journal, table, equal, name) ? drop : null, @default, journal, table, equal, name)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected TdDropDefaultJournalTable(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword @default, TdKeyword journal, SqlKeyword table, SqlOperator equal, SqlName name)
            : base(ref locationInfo, @default, journal, table, equal, name)
        {
            Drop = drop;
        }

        /// <summary>
        /// Error-node constructor: sets location and error flag, leaves Drop and the base members
        /// unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected TdDropDefaultJournalTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text, and Drop stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal TdDropDefaultJournalTable(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error. NodeFactory uses it for location-based error nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal TdDropDefaultJournalTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected TdDropDefaultJournalTable(PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get
            {
                return TdConstants.DropDefaultJournalTable;
            }
        }

        /// <summary>
        /// Drop takes slot 0, so every base member is shifted one index up from its own position.
        /// Indexes outside 0 to 5 throw.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Default);
                case 2:
                    return slot.Fill(Journal);
                case 3:
                    return slot.Fill(Table);
                case 4:
                    return slot.Fill(Equal);
                case 5:
                    return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<TdDropDefaultJournalTable, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Lets code that holds only the base type get a copy of this subtype, with Drop preserved.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override TdDefaultJournalTable CopyDefaultJournalTable(SqlName name, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(name, trackerTokenSource);
        }

        /// <summary>
        /// All tokens except Name come from this node. A null name keeps the current one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public TdDropDefaultJournalTable Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDropDefaultJournalTable copy = TdEmit.Instance.CreateDropDefaultJournalTable(Drop, Default, Journal, Table, Equal, name ?? Name);
            // Records the copy relation through the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each of the six children and rebuilds the node from the
            // results.
            return TdEmit.Instance.CreateDropDefaultJournalTable(ctx.Apply<SqlKeyword>(Drop), ctx.Apply<SqlKeyword>(Default), ctx.Apply<TdKeyword>(Journal), ctx.Apply<SqlKeyword>(Table), ctx.Apply<SqlOperator>(Equal), ctx.Apply<SqlName>(Name));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Factory<TdDropDefaultJournalTable, Builder>
        {
            protected override TdDropDefaultJournalTable CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropDefaultJournalTable(ref location);
            }

            protected override TdDropDefaultJournalTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropDefaultJournalTable(text);
            }

            public override Builder CreateBuilder(TdDropDefaultJournalTable node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDropDefaultJournalTable>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdDropDefaultJournalTable node, SerializerContext ctx)
            {
                // Must be written in the same order that CreateObject reads.
                ctx.Write<SqlKeyword>(node.Drop);
                ctx.Write<SqlKeyword>(node.Default);
                ctx.Write<TdKeyword>(node.Journal);
                ctx.Write<SqlKeyword>(node.Table);
                ctx.Write<SqlOperator>(node.Equal);
                ctx.Write<SqlName>(node.Name);
            }

            protected override TdDropDefaultJournalTable CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the six reads consume children in the
                // written order. No null check happens on this path.
                return new TdDropDefaultJournalTable((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<TdDropDefaultJournalTable>
        {
            /// <summary>
            /// Only Name is editable. The Drop, Default, Journal, Table and Equal tokens come from
            /// origin when one is given.
            /// </summary>
            public Builder(TdDropDefaultJournalTable origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.DropDefaultJournalTable;
                }
            }

            Member<SqlName> name;

            /// <summary>
            /// Rejects null, because Name is required.
            /// </summary>
            public SqlName Name { get => this.name.Value; set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(
                   this, candidate => ref candidate.name
                );
            }

            protected override TdDropDefaultJournalTable BuildImpl()
            {
                // With an origin, the build copies it. A null Name here makes Copy fall back to
                // the origin's Name.
                if (Origin != null) return Origin.Copy(this.name.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, only Name and comments are passed. A missing Name
                    // surfaces as ArgumentNullException.
                    return TdEmit.Instance.DropDefaultJournalTable(this.name.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converted into the base builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}
