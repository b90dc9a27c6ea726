/*
 * Represents a transition table in a trigger as a node with a NewOrOld keyword, a Table keyword
 * and an AsClause, which is stored by the base class. Internal constructors check all three
 * children with MemberValidation before delegating to protected constructors that store them; the
 * others build error or text-only nodes for NodeFactory. GetSlot orders the children as NewOrOld,
 * Table, AsClause, and the Serializer writes and reads them in that same order. Copy can swap the
 * keyword or the clause, and the nested Builder tracks those two values and turns them into a node
 * through Copy or SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.AnsiSql.AST
{
    public class SqlTableTransition : SqlTransitionTableOrVariable
    {
        [First]
        public readonly SqlNewOldKeyword NewOrOld;

        [After("NewOrOld")]
        public readonly SqlKeyword Table;

        /// <summary> Name of this node type as defined in the language specification. </summary>public const string NodeName = "TableTransition";

#pragma warning disable SA1202 // Elements must be ordered by access
        /// <summary> Unique key of this node type. </summary>
        private const long uniqueKey = 639276723486522378L;

#pragma warning restore SA1202
        /// <summary>
        /// Checks all three children before the chained constructor runs; the conditional always
        /// yields newOrOld, since MemberValidation throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableTransition(
            SqlNewOldKeyword newOrOld,
            SqlKeyword table,
            SqlAsClause asClause)
            : this(MemberValidation(newOrOld, table, asClause) ? newOrOld : null, table, asClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlNewOldKeyword newOrOld,
            SqlKeyword table,
            SqlAsClause asClause)
        {
            // Only the first null member is named, in the order NewOrOld, Table, AsClause; for
            // example, with Table and AsClause both null the exception reports Table.
            string name = newOrOld == null ? nameof(NewOrOld) : table == null ? nameof(Table) : asClause == null ? nameof(AsClause) : (string)null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SqlTableTransition must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked storing constructor; the int argument only distinguishes it from the validated
        /// overload. AsClause is handed to the base class, which holds it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableTransition(
            SqlNewOldKeyword newOrOld,
            SqlKeyword table,
            SqlAsClause asClause,
            int __filler)
            : base(asClause, 0)
        {
            this.NewOrOld = newOrOld;
            this.Table = table;
        }

        [ExcludeFromCodeCoverage]
        internal SqlTableTransition(
            SqlNewOldKeyword newOrOld,
            SqlKeyword table,
            SqlAsClause asClause,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(newOrOld, table, asClause) ? newOrOld : null, table, asClause)
        {
        }

        /// <summary>
        /// The clause and the location go to the base, and the two keywords are stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableTransition(
            ref LocationInfo locationInfo,
            SqlNewOldKeyword newOrOld,
            SqlKeyword table,
            SqlAsClause asClause)
            : base(ref locationInfo, asClause)
        {
            this.NewOrOld = newOrOld;
            this.Table = table;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableTransition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableTransition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error form at a location with no children set; NodeFactory.CreateErrorNode builds this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTableTransition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableTransition(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TableTransition;

        /// <summary>
        /// This slot order must match SlotCount and the Serializer's write and read order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.NewOrOld);
                case 1: return slot.Fill(this.Table);
                case 2: return slot.Fill(this.AsClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTableTransition, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SqlTableTransition CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTableTransition(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlTableTransition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTableTransition(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlTableTransition node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableTransition, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override SqlTransitionTableOrVariable CopyTransitionTableOrVariable(bool? aas, SqlName name, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Forwards only the tracker token source to Copy, so the result keeps this node's
            // keyword, table and clause.
            var checkedTrackerTokenSource = trackerTokenSource;
            return Copy(trackerTokenSource: checkedTrackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlTableTransition Copy(
            NewOldKeyword? newOrOld = null,
            SqlAsClause asClause = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A given enum value becomes a fresh keyword node from SqlEmit; without one, the
            // existing keyword node is reused. Table is always reused, and a null asClause keeps
            // the current clause, so Copy(asClause: c) keeps NewOrOld and Table and swaps only the
            // clause.
            SqlTableTransition copy = SqlEmit.Instance.CreateTableTransition(newOrOld.HasValue ? SqlEmit.Instance.NewOldKeyword(newOrOld.Value) : this.NewOrOld, this.Table, asClause ?? this.AsClause);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each of the three children passes through the replacer context before the node is
            // rebuilt from the results.
            return SqlEmit.Instance.CreateTableTransition(
                ctx.Apply(this.NewOrOld),
                ctx.Apply(this.Table),
                ctx.Apply(this.AsClause));
        }

        /// <summary> Builder class to generate <see cref="SqlTableTransition"/> nodes to be used specifically for replacements</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableTransition>
        {
            public Builder(SqlTableTransition origin = null)
                : base(origin)
            {
                // Seeds the builder from the origin by casting the keyword node's Kind to the enum
                // and taking its clause. Without an origin, newOrOld starts at the enum's default
                // value and the clause is unset.
                if (origin != null)
                {
                    this.newOrOld = (NewOldKeyword)origin.NewOrOld.Kind;
                    this.asClause.Value = origin.AsClause;
                }
            }

             public override int TypeId => SqlConstants.TableTransition;

            private NewOldKeyword newOrOld;
            public NewOldKeyword NewOrOld
            {
                get => this.newOrOld;
                // Stores the new keyword value and marks the builder as modified.
                set
                {
                    var origin = this.Origin;
                    this.newOrOld = value;
                    this.SetModified();
                }
            }

            private global::Zenletia.Common.AST.BaseBuilder.Member<SqlAsClause> asClause;
            public SqlAsClause AsClause
            {
                get => this.asClause.Value;
                // Null is rejected with ArgumentNullException; SetValue also receives this
                // builder.
                set => this.asClause.SetValue(value ?? throw new ArgumentNullException("value", "AsClause value can't be null."), this);
            }

            /// <summary>
            /// Gets a builder for the clause from the given factory through the shared GetBuilder
            /// helper, which works on the member by reference.
            /// </summary>
            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.asClause);
            }

            /// <summary>
            /// Puts a child builder into the clause member in place of a finished node.
            /// </summary>
            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsClause
            {
                this.asClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsClause> GetAsClauseSlot()
            {
                // The static lambda returns a reference to the asClause field, so the proxy acts
                // on the builder's own member without capturing any state.
                return CreateMemberProxy<Builder, SqlAsClause>(this, static builder => ref builder.asClause);
            }

            protected override SqlTableTransition BuildImpl()
            {
                if (this.Origin != null)
                {
                    // newOrOld is a non-nullable enum, so its conversion to Copy's nullable
                    // parameter always has a value, and Copy always emits a new keyword node from
                    // the builder's enum.
                    return this.Origin.Copy(
                        this.newOrOld,
                        this.asClause.GetValue(),
                        this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the node is built from the enum, the clause and the
                    // comments; an ArgumentNullException is rethrown as the builder's
                    // missing-member exception.
                    return SqlEmit.Instance.TableTransition(
                        this.newOrOld,
                        this.asClause.GetValue(),
                        this.Comments);
                }
                catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
        }

        /// <summary> Serializer class to support the serialization of <see cref="SqlTableTransition"/> nodes.</summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTableTransition>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlTableTransition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in this
                // exact sequence.
                ctx.Write(node.NewOrOld);
                ctx.Write(node.Table);
                ctx.Write(node.AsClause);
            }

            protected override SqlTableTransition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The three casts follow the write order, and the unchecked constructor stores the
                // values read without any null check.
                return new SqlTableTransition(
                    (SqlNewOldKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (SqlAsClause) ctx.Read(),
                    0);
            }
        }
    }
}
