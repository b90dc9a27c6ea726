/*
 * Represents a REFRESH statement: a required REFRESH keyword, an optional TABLE keyword and a
 * required SqlName. The internal constructors validate that Refresh and Name are not null, and
 * Table is an Option that may be empty. GetSlot exposes the three children in that order, and the
 * Serializer writes and reads them in the same order. Copy takes a nullable bool for TABLE: null
 * keeps the current keyword, true inserts the standard Table keyword and false removes it. The
 * Builder reuses that Copy whenever it started from an existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast
{
    [Category("Statement", true, false)]
    [GrammarElement(@"REFRESH", true, false)]
    public class SparkRefresh : SparkCompound, ISqlTopLevelStatement, IScriptTopLevelElement
    {
        public readonly SqlKeyword Refresh;
        /// <summary>
        /// Empty when the statement has no TABLE keyword.
        /// </summary>
        public readonly Option<SqlKeyword> Table;
        public readonly SqlName Name;
        public const string NodeName = "Refresh";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723765312835L;

        [ExcludeFromCodeCoverage]
        internal SparkRefresh(SqlKeyword refresh, Option<SqlKeyword> table, SqlName name) : this(MemberValidation(refresh, name) ? refresh : null, table, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword refresh, SqlName name)
        {
            // Refresh is checked first, so when both Refresh and Name are null the exception names
            // "Refresh".
            string member = refresh is null ? "Refresh" : name is null ? "Name" : null;
            if (member != null)
                throw new ArgumentNullException(member, "SparkRefresh must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SparkRefresh(SqlKeyword refresh, Option<SqlKeyword> table, SqlName name, int __filler) : base(0)
        {
            Refresh = refresh;
            Table = table;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal SparkRefresh(SqlKeyword refresh, Option<SqlKeyword> table, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(refresh, name) ? refresh : null, table, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkRefresh(ref LocationInfo locationInfo, SqlKeyword refresh, Option<SqlKeyword> table, SqlName name) : base(ref locationInfo, false)
        {
            Refresh = refresh;
            Table = table;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected SparkRefresh(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkRefresh(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkRefresh(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkRefresh(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.Refresh; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Refresh, Table, Name, which matches SlotCount of 3.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Refresh);
                case 1:
                    // The Option fills the slot itself, which handles the case where no TABLE
                    // keyword is present.
                    return Table.Fill(ref slot);
                case 2:
                    return slot.Fill((ICompound)Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkRefresh, SparkRefresh.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SparkRefresh Copy(bool? table = null, SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The original Refresh keyword is always reused. Example: Copy(table: false) gives
            // REFRESH followed by the same name with no TABLE keyword. Copy(table: true) inserts
            // Keyword.Table even if the original had none. Copy() keeps both Table and Name as
            // they are.
            SparkRefresh copy = SparkEmit.Instance.CreateRefresh(Refresh
                , table.HasValue
                    ? (table.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Table : (Option<SqlKeyword>)Option.Empty)
                    : Table
                , name ?? Name);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes all three children, including the optional Table, through the replacer
            // context.
            return SparkEmit.Instance.CreateRefresh(ctx.Apply<SqlKeyword>(Refresh), ctx.Apply<SqlKeyword>(Table), ctx.Apply<SqlName>(Name));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkRefresh>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SparkRefresh node, SerializerContext ctx)
            {
                ctx.Write(node.Refresh);
                // The Option writes itself, so the reader below must call Option<SqlKeyword>.Read
                // at the same position.
                node.Table.Serialize(ctx);
                ctx.Write(node.Name);
            }
            protected override SparkRefresh CreateObject(SerializerContext ctx)
            {
                // The reads must follow WriteChildren's order: Refresh, then Table, then Name.
                return new SparkRefresh((SqlKeyword)ctx.Read()
                    , Option<SqlKeyword>.Read(ctx)
                    , (SqlName)ctx.Read()
                    , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkRefresh, SparkRefresh.Builder>
        {
            protected override SparkRefresh CreateErrorNode(ref LocationInfo location)
            {
                return new SparkRefresh(ref location);
            }
            protected override SparkRefresh CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkRefresh(text);
            }

            public override SparkRefresh.Builder CreateBuilder(SparkRefresh node)
            {
                return new SparkRefresh.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkRefresh>
        {
            /// <summary>
            /// Null means "keep what the origin has" when building from an origin. It does not mean
            /// "no TABLE".
            /// </summary>
            private bool? table;
            private BaseBuilder.Member<SqlName> name;

            public Builder(SparkRefresh origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // A missing TABLE leaves table null rather than false, so building from this
                    // origin keeps its empty Table through Copy.
                    if (origin.Table.HasValue)
                        table = true;
                    name.Value = origin.Name;
                }
            }

            public override int TypeId { get { return SparkConstants.Refresh; } }

            public bool? Table
            {
                get { return table; }
                set
                {
                    table = value;
                    // Marks the builder as changed after the TABLE choice is updated.
                    SetModified();
                }
            }

            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected here, so Name can only be missing if it was never set.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for Name created through the factory and linked to the
                // name member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy accesses the name member by reference, so edits through it change this
                // builder.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }

            protected override SparkRefresh BuildImpl()
            {
                // With an origin, the build goes through Copy, so the origin's Refresh keyword is
                // kept and table is read with Copy's null/true/false rules. Comments are passed
                // only on the path without an origin.
                if (Origin is not null)
                    return Origin.Copy(table, name.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, a Name that was never set comes out as
                    // ArgumentNullException. It is rethrown as the builder's missing-member
                    // exception.
                    return SparkEmit.Instance.Refresh(name.GetValue(), table, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
