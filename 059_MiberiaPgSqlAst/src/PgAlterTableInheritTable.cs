/*
 * Models an ALTER TABLE action made of an optional NO keyword, an INHERIT keyword and the name of
 * a parent table as one immutable node in the Pg syntax tree. The children always appear in the
 * order No, Inherit, ParentTable in slots, serialization and Replace. The internal constructors
 * reject a null Inherit or ParentTable before handing off to protected constructors that store
 * them, while the error-node constructors store nothing. New nodes are made by PgEmit, reached
 * through Copy, Replace or the nested Builder, which rebuilds through Copy when it has an origin.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    public class PgAlterTableInheritTable : SqlAlterTableAction, IPgAst
    {
        public const string NodeName = "AlterTableInheritTable";
        public readonly Option<SqlKeyword> No;
        public readonly PgKeyword Inherit;
        public readonly SqlName ParentTable;

        // Loading token.
        private static readonly Nil InitToken;

        /// <summary>
        /// Reading PgLanguageServices.InitToken forces that class to initialize before this one.
        /// Every instance constructor reads InitToken, so this static constructor has run before
        /// any node exists.
        /// </summary>
        static PgAlterTableInheritTable()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Inherit is checked first, so with both arguments null the exception names Inherit. The
        /// method either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword inherit, SqlName parentTable)
        {
            var parameter = inherit == null ? "Inherit" : parentTable == null ? "ParentTable" : null;
            if (parameter != null)
            {
                throw new ArgumentNullException(parameter, "PgAlterTableInheritTable must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validation happens while the chained-constructor arguments are evaluated, so a null
        /// member throws before anything is stored. The true result always selects no, so default
        /// is never chosen. The 0 routes to the protected overload that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableInheritTable(Option<SqlKeyword> no, PgKeyword inherit, SqlName parentTable) : this(MemberValidation(inherit, parentTable) ? no : default, inherit, parentTable, 0) { }

        /// <summary>
        /// Same validation, then forwards the location to the protected constructor that marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableInheritTable(Option<SqlKeyword> no, PgKeyword inherit, SqlName parentTable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(inherit, parentTable) ? no : default, inherit, parentTable) { }

        /// <summary>
        /// __filler exists only so this signature differs from the internal three-argument
        /// constructor. The children are stored without checks, and the Serializer calls this
        /// overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableInheritTable(Option<SqlKeyword> no, PgKeyword inherit, SqlName parentTable, int __filler)
            : base(0)
        {
            // Preventing unused member access.
            _ = InitToken;

            this.No = no;
            this.Inherit = inherit;
            this.ParentTable = parentTable;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableInheritTable(ref LocationInfo locationInfo, Option<SqlKeyword> no, PgKeyword inherit, SqlName parentTable)
            : base(ref locationInfo, false)
        {
            // Preventing unused member access.
            _ = InitToken;

            this.No = no;
            this.Inherit = inherit;
            this.ParentTable = parentTable;
        }

        /// <summary>
        /// Leaves every child unset and passes isError through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableInheritTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Preventing unused member access.
            _ = InitToken;
        }

        /// <summary>
        /// Error node over raw text, created by NodeFactory. The three children stay at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableInheritTable(Sequence<PlainAtom> text)
            : base(text)
        {
            // Preventing unused member access.
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, with isError fixed to true and no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableInheritTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Preventing unused member access.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableInheritTable(PlainAtom node)
            : base(node)
        {
            // Preventing unused member access.
            _ = PgAlterTableInheritTable.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableInheritTable;

        /// <summary>
        /// Slot 0 is No, 1 is Inherit and 2 is ParentTable, the same order the Serializer and
        /// Replace use. Indexes outside 0 to 2 throw. The Option fills its own slot, so an absent
        /// NO is dealt with inside No.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.No.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Inherit);
                case 2:
                    return slot.Fill(this.ParentTable);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the three indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterTableInheritTable, Builder>
        {
            protected override PgAlterTableInheritTable CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableInheritTable(ref location);
            }

            protected override PgAlterTableInheritTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableInheritTable(text);
            }

            public override Builder CreateBuilder(PgAlterTableInheritTable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Built on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableInheritTable, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null no keeps the current No, true sets it to a keyword made from keyword code 365,
        /// and false clears it. For example, Copy(true, name) on a node without NO returns one with
        /// NO and the new parent table. Inherit is always taken from this node. A null parentTable
        /// keeps the current one. The copy is reported to trackerTokenSource through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterTableInheritTable Copy(bool? no = default, SqlName parentTable = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var returnValue = PgEmit.Instance.CreateAlterTableInheritTable(
                no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)(AnsiSql.AST.Keyword)365 : (Option<SqlKeyword>)Option.Empty) : this.No
                , this.Inherit
                , parentTable ?? this.ParentTable
            );

            TrackCopy(returnValue, trackerTokenSource);

            return returnValue;
        }

        /// <summary>
        /// Runs each child through the replacer context in slot order and creates a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterTableInheritTable(
                ctx.Apply(this.No)
                , ctx.Apply(this.Inherit)
                , ctx.Apply(this.ParentTable)
            );
        }

        /// <summary>
        /// Returned as the Serializer's Key. The value differs from the one in
        /// PgAlterTableForceRowLevel.
        /// </summary>
        private const long uniqueKey = 639276723731463977L;

        /// <summary>
        /// Registered through MEF as an ISerializerDelegate. CreateObject reads No, Inherit and
        /// ParentTable in the order WriteChildren wrote them, and goes through the __filler
        /// constructor, so no null check is made on read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableInheritTable>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAlterTableInheritTable node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.No.Serialize(ctx);
                ctx.Write(node.Inherit);
                ctx.Write(node.ParentTable);
            }

            protected override PgAlterTableInheritTable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PgAlterTableInheritTable(
                    Option<SqlKeyword>.Read(ctx)
                    , (PgKeyword)ctx.Read()
                    , (SqlName)ctx.Read()
                , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableInheritTable>
        {
            /// <summary>
            /// From an origin, no is set to true only if the origin has NO and is otherwise left
            /// null. ParentTable is copied as the stored value. Inherit is not held here, because
            /// Copy keeps the origin's.
            /// </summary>
            public Builder(PgAlterTableInheritTable origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.No.HasValue)
                    {
                        this.no = new bool?(origin.No.HasValue);
                    }

                    this.parentTable.Value = origin.ParentTable;
                }
            }

            public override int TypeId => PgConstants.AlterTableInheritTable;

            /// <summary>
            /// Null means unset. With an origin, Copy keeps the origin's No; without one, the null
            /// goes to PgEmit as is.
            /// </summary>
            private bool? no;
            public bool? No
            {
                get { return this.no; }
                set
                {
                    this.no = value;
                    SetModified();
                }
            }

            private BaseBuilder.Member<SqlName> parentTable;
            public SqlName ParentTable
            {
                get { return this.parentTable.Value; }
                // A null name is refused at assignment instead of surfacing at build time.
                set { this.parentTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParentTable value can't be null."), this); }
            }
            /// <summary>
            /// Creates a nested SqlName builder with the given factory and passes the parentTable
            /// member by reference, so the builder is kept for the build step.
            /// </summary>
            public TBuilder GetParentTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.parentTable);
            }

            public void SetParentTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.parentTable.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }
            /// <summary>
            /// Returns a proxy over the parentTable member through a static ref accessor.
            /// </summary>
            public MemberProxy<SqlName> GetParentTableSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.parentTable);
            }

            /// <summary>
            /// With an origin the node is rebuilt through Copy, so Inherit comes from the origin.
            /// Otherwise PgEmit receives the parent table before no, an order that differs from the
            /// node's slot order, together with the builder's comments. A resulting
            /// ArgumentNullException becomes the builder's missing-member exception.
            /// </summary>
            protected override PgAlterTableInheritTable BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.no, this.parentTable.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.AlterTableInheritTable(this.parentTable.GetValue(), this.no, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
