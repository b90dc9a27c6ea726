/*
 * Defines a syntax-tree option node with five children: Default, Journal, Table, Equal and Name.
 * That fixed order drives null validation, slot indices 0 to 4, serialization and replacement.
 * Copy can substitute only Name, and the nested Builder edits only Name. Building from an existing
 * node copies it with the builder's Name, while building from scratch hands Name and Comments to
 * TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public
    class TdDefaultJournalTable
        : TdOption
    {
        /// <summary>
        /// The children are declared in syntax order, and GetSlot, WriteChildren, CreateObject and
        /// Replace all index them in this same order.
        /// </summary>
        public readonly SqlKeyword Default;
        public readonly TdKeyword Journal;
        public readonly SqlKeyword Table;
        public readonly SqlOperator Equal;
        public readonly SqlName Name;
        public new const string NodeName = "DefaultJournalTable";

        /// <summary>
        /// MemberValidation runs in the initializer and either throws or returns true, so all five
        /// arguments reach the storing constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDefaultJournalTable(SqlKeyword Default, TdKeyword Journal, SqlKeyword Table, SqlOperator Equal, SqlName Name)
            : this(MemberValidation(Default, Journal, Table, Equal, Name) ? Default : null, Journal, Table, Equal, Name, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword Default, TdKeyword Journal, SqlKeyword Table, SqlOperator Equal, SqlName Name)
        {
            // Members are checked left to right and only the first null is reported; for example,
            // with Journal and Name both null, the exception names Journal.
            var nullMemberName = Default == null ? "Default" : (Journal == null ? "Journal" : (Table == null ? "Table" : (Equal == null ? "Equal" : (Name == null ? "Name" : null))));
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "TdDefaultJournalTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns all five children without checks; the int parameter only separates this
        /// signature from the validating one, and the serializer calls this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultJournalTable(SqlKeyword Default, TdKeyword Journal, SqlKeyword Table, SqlOperator Equal, SqlName Name, int __filler)
            : base(0)
        {
            this.Default = Default;
            this.Journal = Journal;
            this.Table = Table;
            this.Equal = Equal;
            this.Name = Name;

        }

        [ExcludeFromCodeCoverage]
        internal TdDefaultJournalTable(SqlKeyword Default, TdKeyword Journal, SqlKeyword Table, SqlOperator Equal, SqlName Name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(Default, Journal, Table, Equal, Name) ? Default : null, Journal, Table, Equal, Name)
        {}

        [ExcludeFromCodeCoverage]
        protected TdDefaultJournalTable(ref LocationInfo locationInfo, SqlKeyword Default, TdKeyword Journal, SqlKeyword Table, SqlOperator Equal, SqlName Name)
            : base(ref locationInfo, false)
        {
            this.Default = Default;
            this.Journal = Journal;
            this.Table = Table;
            this.Equal = Equal;
            this.Name = Name;

        }

        /// <summary>
        /// Leaves all five children null and passes isError on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultJournalTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDefaultJournalTable(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDefaultJournalTable>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in declaration order, and CreateObject reads them back by
            /// position, so the two methods must keep the same order.
            /// </summary>
            protected override void WriteChildren(TdDefaultJournalTable node, SerializerContext ctx)
            {
                ctx.Write(node.Default);
                ctx.Write(node.Journal);
                ctx.Write(node.Table);
                ctx.Write(node.Equal);
                ctx.Write(node.Name);
            }

            protected override TdDefaultJournalTable CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the five Read calls consume values in
                // the order WriteChildren wrote them and each cast matches its child.
                return new TdDefaultJournalTable((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723624182803L;
        [ExcludeFromCodeCoverage]
        protected internal TdDefaultJournalTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultJournalTable(PlainAtom node)
            : base(node)
        {
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DefaultJournalTable; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 4 follow declaration order, and SlotCount returns 5; adding a child
            // needs both a new case and a larger count.
            switch (index)
            {
                case 0: return slot.Fill(Default);
                case 1: return slot.Fill(Journal);
                case 2: return slot.Fill(Table);
                case 3: return slot.Fill(Equal);
                case 4: return slot.Fill(Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdDefaultJournalTable, Builder> Factory
        {
            // The factory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null name keeps the current Name through name??Name, so Copy() with no arguments
        /// duplicates the node as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDefaultJournalTable Copy(
            SqlName name = null,ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            return CopyDefaultJournalTable(name,trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual TdDefaultJournalTable CopyDefaultJournalTable(
            SqlName name,
            ICopyTrackerTokenSource trackerTokenSource
        )
        {
            // Only Name can differ; the other four children are reused, and TrackCopy then links
            // the emitted node to the token source.
            var result = TdEmit.Instance.CreateDefaultJournalTable(
                Default,
                Journal,
                Table,
                Equal,
                name??Name
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, and the node is rebuilt through
            // TdEmit rather than changed in place.
            return TdEmit.Instance.CreateDefaultJournalTable(
                ctx.Apply(Default),
                ctx.Apply(Journal),
                ctx.Apply(Table),
                ctx.Apply(Equal),
                ctx.Apply(Name)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDefaultJournalTable, Builder>
        {
            /// <summary>
            /// Both error overloads call the error constructors, so nodes made here have all five
            /// children null.
            /// </summary>
            protected override TdDefaultJournalTable CreateErrorNode(ref LocationInfo location)
            {
                return new TdDefaultJournalTable(ref location);
            }
            protected override TdDefaultJournalTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDefaultJournalTable(text);
            }
            public override Builder CreateBuilder(TdDefaultJournalTable node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdDefaultJournalTable>
        {
            /// <summary>
            /// Name is seeded from the origin, so a builder whose Name is never set copies the
            /// origin with its existing Name.
            /// </summary>
            public Builder(TdDefaultJournalTable origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.DefaultJournalTable; }
            }

            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected as soon as it is assigned rather than at build time.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member field is passed by reference so that GetBuilder works on this
                // builder's own field and not on a copy.
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's name
                // field.
                return CreateMemberProxy(this, member => ref member.name);
            }

            private Member<SqlName> name;

            protected override TdDefaultJournalTable BuildImpl()
            {
                // With an origin, only Name comes from the builder; the other children come from
                // the origin through Copy, which also receives the tracker token.
                if (Origin != null)
                    return Origin.Copy(
                        name.GetValue(),
                        CopyTrackerToken
                    );
                try
                {
                    // When building from scratch, TdEmit receives only Name and Comments, and a
                    // null-argument failure there is reported through GetMissingMemberException.
                    return TdEmit.Instance.DefaultJournalTable(
                        name.GetValue(),
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
