/*
 * Represents a PostgreSQL TABLE clause, a keyword followed by a PgOnlyTableClause argument, usable
 * as a top-level statement. The validating constructors require both children, while the protected
 * overloads, used by the serializer and the error factories, skip that check. GetSlot, Replace and
 * the Serializer handle the keyword first and the argument second. Edits go through Copy or the
 * nested Builder, and both expose only the argument, so the keyword cannot be changed through
 * them.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using AST = Zenletia.Common.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgTableClause : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, IPgAst
    {
        /// <summary>
        /// Keyword token. Copy always carries it over, and only Replace can swap it, through the
        /// replacer.
        /// </summary>
        public readonly SqlKeyword Table;
        /// <summary>
        /// Required argument. It stays null only on error, text or atom nodes, which never assign
        /// members.
        /// </summary>
        public readonly PgOnlyTableClause TableArgument;
        public const string NodeName = "TableClause";

        /// <summary>
        /// Each constructor reads this field, which makes sure the static initializer, and with it
        /// PgLanguageServices.InitToken, has been evaluated first.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type when serializing.
        /// </summary>
        private const long uniqueKey = 639276723732137468L;

        /// <summary>
        /// Checks both members before delegating. The keyword is checked first, so when both are
        /// null the error names Table.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgTableClause(SqlKeyword table, PgOnlyTableClause tableArgument)
            : this(MemberValidation(table, tableArgument) ? table : null, tableArgument, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword table, PgOnlyTableClause tableArgument)
        {
            if (table == null)
                throw new ArgumentNullException(nameof(Table), "PgTableClause must not contain null members.");
            if (tableArgument == null)
                throw new ArgumentNullException(nameof(TableArgument), "PgTableClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The extra int only separates it from the internal overload with
        /// the same member parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTableClause(SqlKeyword table, PgOnlyTableClause tableArgument, int __filler)
            : base(0)
        {
            var _ = InitToken;
            Table = table;
            TableArgument = tableArgument;
        }

        /// <summary>
        /// The same validation, for nodes that carry a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgTableClause(SqlKeyword table, PgOnlyTableClause tableArgument, ref AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(table, tableArgument) ? table : null, tableArgument)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgTableClause(ref AST.LocationInfo locationInfo, SqlKeyword table, PgOnlyTableClause tableArgument)
            : base(ref locationInfo, false)
        {
            var _ = InitToken;
            Table = table;
            TableArgument = tableArgument;
        }

        /// <summary>
        /// Lets subclasses choose whether the located node is an error; the members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTableClause(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this for error nodes built from unparsed text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgTableClause(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, with isError set to true for the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgTableClause(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgTableClause(PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.TableClause;

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the argument, which gives the two slots SlotCount
        /// reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Table);
            if (index == 1) return slot.Fill(TableArgument);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PgTableClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the argument can change. A null argument keeps the current one, and Table is always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgTableClause Copy(PgOnlyTableClause tableArgument = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PgEmit.Instance.CreateTableClause(Table, tableArgument ?? TableArgument);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes both children through the replacer, so unlike Copy this path can replace the
            // keyword.
            return PgEmit.Instance.CreateTableClause(ctx.Apply(Table), ctx.Apply(TableArgument));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgTableClause, Builder>
        {
            protected override PgTableClause CreateErrorNode(ref AST.LocationInfo location) => new PgTableClause(ref location);

            protected override PgTableClause CreateErrorNode(Sequence<PlainAtom> text) => new PgTableClause(text);

            public override Builder CreateBuilder(PgTableClause node) => new Builder(node);
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgTableClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, then argument.
            /// </summary>
            protected override void WriteChildren(PgTableClause node, SerializerContext ctx)
            {
                ctx.Write(node.Table);
                ctx.Write(node.TableArgument);
            }

            /// <summary>
            /// Skips validation by using the filler constructor.
            /// </summary>
            protected override PgTableClause CreateObject(SerializerContext ctx) => new PgTableClause((SqlKeyword)ctx.Read(), (PgOnlyTableClause)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgTableClause>
        {
            /// <summary>
            /// The only member the builder tracks; the keyword has no field here.
            /// </summary>
            private Member<PgOnlyTableClause> tableArgument;

            public Builder(PgTableClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    tableArgument.Value = origin.TableArgument;
                }
            }

            public override int TypeId => PgConstants.TableClause;

            public PgOnlyTableClause TableArgument
            {
                get => tableArgument.Value;
                // Rejects null immediately, while an argument that was never set fails at build
                // time.
                set => tableArgument.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableArgument value can't be null."), this);
            }

            public TBuilder GetTableArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgOnlyTableClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a builder for the argument, linked to this member by reference.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.tableArgument);
            }

            public void SetTableArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgOnlyTableClause
            {
                this.tableArgument.SetBuilder(builder, this);
            }

            public MemberProxy<PgOnlyTableClause> GetTableArgumentSlot()
            {
                // The static lambda returns a reference to the field without capturing an
                // instance.
                return CreateMemberProxy(this, static builder => ref builder.tableArgument);
            }

            /// <summary>
            /// With an origin, the argument is copied in and the keyword stays the same. Otherwise
            /// PgEmit creates the clause from the argument and comments, and a missing argument's
            /// ArgumentNullException is rethrown as a missing-member error.
            /// </summary>
            protected override PgTableClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(tableArgument.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.TableClause(tableArgument.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
