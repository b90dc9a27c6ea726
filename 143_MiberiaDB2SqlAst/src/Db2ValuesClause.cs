/*
 * Models a clause made of a VALUES keyword, a comma-separated sequence of Db2ValuesRow nodes and
 * an optional SqlInto as an immutable syntax node. The validating constructors reject a null
 * keyword or row list, then hand off to protected constructors that only assign fields. The error
 * and raw-text constructors leave the members unset. Children are exposed as three ordered slots
 * and serialized in the same order. Copy, Replace and the nested Builder all produce new nodes
 * through Db2Emit instead of changing an existing one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2ValuesClause : Db2Compound, ISqlSelect, ISqlSetQuery
    {
        public readonly SqlKeyword Values;
        public readonly Sequence<Db2ValuesRow, SqlComma> ValuesRow;
        public readonly Option<SqlInto> IntoClause;
        public const string NodeName = "ValuesClause";

        /// <summary>
        /// A null Values or ValuesRow throws ArgumentNullException naming that member before the
        /// base constructor runs. IntoClause is optional and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ValuesClause(SqlKeyword values, Sequence<Db2ValuesRow, SqlComma> valuesRow, Option<SqlInto> intoClause) : this((MemberValidation(values, valuesRow) ? values : null), valuesRow, intoClause, 0) {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword values, Sequence<Db2ValuesRow, SqlComma> valuesRow)
        {
            // Values is checked first, so when both are null the exception names Values.
            var memberName = values is null ? nameof(Values) : valuesRow is null ? nameof(ValuesRow) : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "Db2ValuesClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only marks this overload as the non-validating one, and the
        /// serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ValuesClause(SqlKeyword values, Sequence<Db2ValuesRow, SqlComma> valuesRow, Option<SqlInto> intoClause, int __filler) : base(0)
        {
            this.Values = values;
            this.ValuesRow = valuesRow;
            this.IntoClause = intoClause;
        }

        /// <summary>
        /// Validates like the first constructor, but also passes source location to the base with
        /// isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ValuesClause(SqlKeyword values, Sequence<Db2ValuesRow, SqlComma> valuesRow, Option<SqlInto> intoClause, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(values, valuesRow) ? values : null), valuesRow, intoClause) {}
        [ExcludeFromCodeCoverage]
        protected Db2ValuesClause(ref LocationInfo locationInfo, SqlKeyword values, Sequence<Db2ValuesRow, SqlComma> valuesRow, Option<SqlInto> intoClause) : base(ref locationInfo, false)
        {
            this.Values = values;
            this.ValuesRow = valuesRow;
            this.IntoClause = intoClause;
        }

        /// <summary>
        /// The error and raw-text constructors below leave Values, ValuesRow and IntoClause
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ValuesClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal Db2ValuesClause(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal Db2ValuesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected Db2ValuesClause(PlainAtom node) : base(node) {}

        #region SyntaxNode Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.ValuesClause; } }

        /// <summary>
        /// Slots are Values, ValuesRow, IntoClause, and this order must agree with SlotCount and
        /// WriteChildren. The sequence and the option fill the slot themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Values);
                case 1: return ValuesRow.Fill(ref slot);
                case 2: return IntoClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion

        #region Factory

        /// <summary>
        /// The factory is created on first access and cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2ValuesClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2ValuesClause, Builder>
        {
            #region Implementation

            protected override Db2ValuesClause CreateErrorNode(ref LocationInfo location) {return new Db2ValuesClause(ref location);}
            protected override Db2ValuesClause CreateErrorNode(Sequence<PlainAtom> text) {return new Db2ValuesClause(text);}

            #endregion

            public override Builder CreateBuilder(Db2ValuesClause node) {return new Builder(node);}
        }
        static NodeFactory factory = null;

        /// <summary>
        /// intoClause is a nullable Option so that null keeps the current clause while a supplied
        /// empty Option clears it. A null valuesRow likewise keeps the rows, and Values is always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ValuesClause Copy(Sequence<Db2ValuesRow, SqlComma> valuesRow = null, Option<SqlInto>? intoClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateValuesClause(Values, valuesRow??ValuesRow, intoClause is null ? IntoClause : (Option<SqlInto>)intoClause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the clause from each child after the replacer context has been applied to it,
        /// in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){return Db2Emit.Instance.CreateValuesClause(ctx.Apply(this.Values), ctx.Apply(this.ValuesRow), ctx.Apply(this.IntoClause));}

        #endregion

        #region Serialization

        /// <summary>
        /// The new modifier hides a uniqueKey inherited from the base type, so this value is the
        /// one reported as Key by the Serializer below.
        /// </summary>
        new const long uniqueKey = 639276723740748980L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [method: ExcludeFromCodeCoverage]
        internal new class Serializer() : CompoundSerializer<Db2ValuesClause>
        {
            public override long Key {get {return Db2ValuesClause.uniqueKey;}}

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(Db2ValuesClause node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
                node.ValuesRow.Serialize(ctx);
                node.IntoClause.Serialize(ctx);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the reads take Values, the row sequence
            /// and the option in the order they were written.
            /// </summary>
            protected override Db2ValuesClause CreateObject(SerializerContext ctx) {return new Db2ValuesClause((SqlKeyword)ctx.Read(), Sequence<Db2ValuesRow, SqlComma>.Read(ctx), Option<SqlInto>.Read(ctx), 0);}
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2ValuesClause>
        {
            /// <summary>
            /// Seeds the row list and the into member from the origin, so an untouched builder
            /// rebuilds the origin's content.
            /// </summary>
            public Builder(Db2ValuesClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.valuesRow = origin.ValuesRow;
                    if (origin.IntoClause.HasValue) this.intoClause.Value = origin.IntoClause.Value;
                }
            }

            public override int TypeId { get { return Db2Constants.ValuesClause; } }

            /// <summary>
            /// Created lazily from the current rows. Once it exists, BuildImpl uses its output in
            /// preference to the valuesRow field.
            /// </summary>
            public SequenceBuilder<Db2ValuesRow, SqlComma> ValuesRowBuilder {get {return valuesRowBuilder ?? (valuesRowBuilder = CreateSequenceBuilder(valuesRow));}}
            SequenceBuilder<Db2ValuesRow, SqlComma> valuesRowBuilder = null;
            public Sequence<Db2ValuesRow, SqlComma> ValuesRow
            {
                get {return valuesRow;}
                set
                {
                    valuesRow = value;
                    SetModified();
                    // Dropping the sequence builder makes the assigned rows win at build time over
                    // any earlier builder edits.
                    valuesRowBuilder = null;
                }
            }
            Sequence<Db2ValuesRow, SqlComma> valuesRow = null;
            /// <summary>
            /// Holds either an SqlInto value or a builder for one, and BuildImpl uses the builder's
            /// output when a builder is set.
            /// </summary>
            BaseBuilder.Member<SqlInto> intoClause;
            public SqlInto IntoClause
            {
                get {return intoClause.Value;}
                set {intoClause.SetValue(value, this);}
            }
            /// <summary>
            /// Passes the member by reference to the base builder's GetBuilder, so the builder it
            /// returns is tied to intoClause.
            /// </summary>
            public TBuilder GetIntoClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInto where TBuilder : BaseBuilder, IAstBuilder<TNode> {return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlInto, TNode, TBuilder>(factory, ref intoClause);}
            public SqlInto.Builder GetIntoClauseBuilder() {return GetIntoClauseBuilder(SqlInto.Factory);}
            public void SetIntoClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInto {intoClause.SetBuilder((IAstBuilder<SqlInto>)builder, this);}
            /// <summary>
            /// Exposes intoClause by reference so generic code can read or set it as a slot.
            /// </summary>
            public MemberProxy<SqlInto> GetIntoClauseSlot() {return CreateMemberProxy(this, b => ref b.intoClause);}

            protected override Db2ValuesClause BuildImpl() 
            {
                // With an origin, the into value is always wrapped with Option.New and passed in,
                // so the copy takes IntoClause from this builder's member, which was seeded from
                // the origin, instead of falling back on Copy's keep rule.
                if (Origin != null) return Origin.Copy(valuesRowBuilder?.Build()??valuesRow, Option.New(intoClause.Builder?.Build()??intoClause.Value), CopyTrackerToken);
                // Without an origin, Db2Emit builds a new clause with the builder's comments, and
                // a null required member is turned into the builder's missing-member exception.
                try {return Db2Emit.Instance.ValuesClause(valuesRowBuilder?.Build()??valuesRow, intoClause.Builder?.Build()??intoClause.Value, Comments);}
                catch (ArgumentNullException ex) {throw GetMissingMemberException(ex);}
            }
        }
    }
}
