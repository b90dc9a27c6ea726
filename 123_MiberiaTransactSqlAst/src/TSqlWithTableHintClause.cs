/*
 * Represents a table-hint clause, an optional WITH keyword followed by parenthesised hints, as an
 * immutable syntax node. The internal constructors reject null parentheses or hints, while the
 * serializer's reader goes through an unchecked constructor. Children are exposed by slot index in
 * the same order the serializer writes and reads them. Changes go either through Copy, which
 * rebuilds the node via TSqlEmit, or through the nested Builder, which holds a WITH flag and the
 * hints and, on build, either copies its origin or emits a new node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlWithTableHintClause: TSqlCompound, ISqlTableFactorOption
    {
        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "WithTableHintClause";
        /// <summary>
        /// Member With of type Option&lt;SqlKeyword&gt;.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlKeyword> With;
        /// <summary>
        /// Member Lpar of type SqlPunctuator.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Member TableHints of type ITSqlTableHints.
        /// </summary>
        public readonly ITSqlTableHints TableHints;
        /// <summary>
        /// Member Rpar of type SqlPunctuator.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Identifies this node type to the serializer, which returns it as its Key.
        /// </summary>
        private const long uniqueKey = 639276723842695802L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, ITSqlTableHints tableHints, SqlPunctuator rpar)
        {
            // Checks run in the order Lpar, TableHints, Rpar, so the first null member names the
            // exception; With is not checked because an empty Option is a valid value.
            string memberName = lpar == null ? "Lpar" :
                                tableHints == null ? "TableHints" :
                                rpar == null ? "Rpar" :
                                null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "TSqlWithTableHintClause must not contain null members.");
            // Returns true whenever it does not throw, so it can sit inside a conditional in a
            // constructor initializer.
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal TSqlWithTableHintClause(Zenletia.Common.AST.Option<SqlKeyword> @with, SqlPunctuator lpar, ITSqlTableHints tableHints, SqlPunctuator rpar) : this(MemberValidation(lpar, tableHints, rpar) ? @with : default, lpar, tableHints, rpar, 0) { }

        /// <summary>
        /// Same validation pattern as above, but the location is forwarded to the base instead of
        /// 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithTableHintClause(Zenletia.Common.AST.Option<SqlKeyword> @with, SqlPunctuator lpar, ITSqlTableHints tableHints, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, tableHints, rpar) ? @with : default, lpar, tableHints, rpar) { }

        /// <summary>
        /// Performs no null checks; the serializer's CreateObject reaches this constructor by
        /// passing default for the filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTableHintClause(Zenletia.Common.AST.Option<SqlKeyword> @with, SqlPunctuator lpar, ITSqlTableHints tableHints, SqlPunctuator rpar, int __filler): base(0)
        {
            this.With = @with;
            this.Lpar = lpar;
            this.TableHints = tableHints;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithTableHintClause(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlKeyword> @with, SqlPunctuator lpar, ITSqlTableHints tableHints, SqlPunctuator rpar): base(ref locationInfo, false)
        {
            this.With = @with;
            this.Lpar = lpar;
            this.TableHints = tableHints;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithTableHintClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithTableHintClause(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node built from a location alone; NodeFactory uses this and the text overload to
        /// create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithTableHintClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TSqlWithTableHintClause(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.WithTableHintClause;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // With fills the slot itself rather than going through slot.Fill, because the
                // Option may be empty.
                case 0: return this.With.Fill(ref slot);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.TableHints);
                case 3: return slot.Fill(this.Rpar);
                // Only indices 0 to 3 are valid, matching SlotCount.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        /// <summary>
        /// Created on the first read of Factory and cached here afterwards.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlWithTableHintClause, TSqlWithTableHintClause.Builder>
        {
            protected override TSqlWithTableHintClause CreateErrorNode(ref LocationInfo location) =>
                new TSqlWithTableHintClause(ref location);
            protected override TSqlWithTableHintClause CreateErrorNode(Sequence<PlainAtom> text) =>
                new TSqlWithTableHintClause(text);
            public override TSqlWithTableHintClause.Builder CreateBuilder(TSqlWithTableHintClause node) =>
                new TSqlWithTableHintClause.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithTableHintClause, TSqlWithTableHintClause.Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TSqlWithTableHintClause Copy(bool? with = default, ITSqlTableHints tableHints = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null with keeps this.With, true inserts the WITH keyword and false clears it; Lpar
            // and Rpar are always reused. For example, Copy(with: false) on a node that has WITH
            // gives the same hints with an empty With.
            var newInst = TSqlEmit.Instance.CreateWithTableHintClause(with.HasValue ? with.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : Zenletia.Common.AST.Option.Empty : this.With, this.Lpar, tableHints ?? this.TableHints, this.Rpar);
            // Links the new node to this one through the tracker token source.
            this.TrackCopy(newInst, trackerTokenSource);
            return newInst;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            TSqlEmit.Instance.CreateWithTableHintClause(ctx.Apply(this.With), ctx.Apply(this.Lpar), ctx.Apply(this.TableHints), ctx.Apply(this.Rpar));

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlWithTableHintClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, or deserialized
            /// children land in the wrong members.
            /// </summary>
            protected override void WriteChildren(TSqlWithTableHintClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.With.Serialize(ctx);
                ctx.Write(node.Lpar);
                ctx.Write(node.TableHints);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the reads consume With, Lpar, TableHints
            /// and Rpar in the order they were written.
            /// </summary>
            protected override TSqlWithTableHintClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
                new TSqlWithTableHintClause(Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), (ITSqlTableHints)ctx.Read(), (SqlPunctuator)ctx.Read(), default);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlWithTableHintClause>
        {
            public Builder(TSqlWithTableHintClause origin = null): base(origin)
            {
                if (origin != null)
                {
                    // When the origin has no WITH, with stays null, so BuildImpl's Copy keeps the
                    // origin's empty With; when a keyword is present, with becomes true.
                    if (origin.With.HasValue)
                        this.with = origin.With.HasValue;
                    this.tableHints.Value = origin.TableHints;
                }
            }

            public override int TypeId => TSqlConstants.WithTableHintClause;

            private bool? with;
            public bool? With
            {
                get => this.with;
                set
                {
                    this.with = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// Holds either a direct value or a nested builder, set through SetValue, SetBuilder or
            /// GetBuilder.
            /// </summary>
            private BaseBuilder.Member<ITSqlTableHints> tableHints;
            public ITSqlTableHints TableHints
            {
                get => this.tableHints.Value;
                // Null is rejected here; to supply a nested builder instead of a node, use
                // SetTableHintsBuilder.
                set => this.tableHints.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TableHints value can't be null."), this);
            }

            public TBuilder GetTableHintsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITSqlTableHints where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder<ITSqlTableHints, TNode, TBuilder>(factory, ref this.tableHints);

            public void SetTableHintsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITSqlTableHints =>
                this.tableHints.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes this
            /// builder's own member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<ITSqlTableHints> GetTableHintsSlot() =>
                CreateMemberProxy<TSqlWithTableHintClause.Builder, ITSqlTableHints>(this, static builder => ref builder.tableHints);

            protected override TSqlWithTableHintClause BuildImpl()
            {
                // With an origin, Copy treats a null with as "keep the origin's WITH", and the
                // parentheses come from the origin.
                if (this.Origin != null)
                    return this.Origin.Copy(with, tableHints.GetValue(), base.CopyTrackerToken);
                try
                {
                    // Without an origin, the node is emitted from the hints and the WITH flag, and
                    // the builder's collected comments are passed along.
                    return TSqlEmit.Instance.WithTableHintClause(tableHints.GetValue(), with, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null argument at this point means a required member was never set, so it
                    // is reported as the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
