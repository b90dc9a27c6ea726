/*
 * Represents a JSON table column of the form name FOR ORDINALITY as an immutable syntax-tree node
 * with three required children: the column name and the FOR and ORDINALITY keywords. The
 * validating constructors null-check all three before chaining to field-assigning constructors,
 * while the error constructors leave them unset. GetSlot, Replace and the serializer all use the
 * order name, FOR, ORDINALITY. Copy keeps the two keywords from the existing node, and the Builder
 * holds only the name.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Column definition for a value that represents the current row number within the data being queried, not the result set.
    /// </summary>
    public class SqlJsonTableOrdinalityColumnDefinition : SqlJsonTableColumnDefinition
    {
        /// <summary>
        /// Column name
        /// </summary>
        public readonly SqlName ColumnName;

        /// <summary>
        /// FOR keyword
        /// </summary>
        public readonly SqlKeyword For;

        /// <summary>
        /// ORDINALITY keyword
        /// </summary>
        public readonly SqlKeyword Ordinality;

        public const string NodeName = "JsonTableOrdinalityColumnDefinition";

        /// <summary>
        /// Validation runs in the argument list of the chained call, before any field is set. The
        /// ternary always yields columnName, because MemberValidation either returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableOrdinalityColumnDefinition(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality) : this(MemberValidation(columnName, @for, ordinality) ? columnName : default, @for, ordinality, default)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality)
        {
            // Only the first null member is reported, in the order ColumnName, For, Ordinality:
            // with both keywords null, the exception names For. The casts to object force a
            // reference check.
            string memberNameValidation = (object)columnName == null ? nameof(ColumnName) : (object)@for == null ? nameof(For) : (object)ordinality == null ? nameof(Ordinality) : null;
            if (memberNameValidation != null)
            {
                throw new System.ArgumentNullException(memberNameValidation, $"SqlJsonTableOrdinalityColumnDefinition must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only separates this signature from the validating three-argument
        /// constructor. It assigns the fields without checks, and the deserializer relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJsonTableOrdinalityColumnDefinition(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality, int __filler) : base(0)
        {
            this.ColumnName = columnName;
            this.For = @for;
            this.Ordinality = ordinality;
        }

        [ExcludeFromCodeCoverage]
        internal SqlJsonTableOrdinalityColumnDefinition(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName, @for, ordinality) ? columnName : default, @for, ordinality)
        {
        }

        /// <summary>
        /// Location-aware form; false marks the node as valid rather than as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJsonTableOrdinalityColumnDefinition(ref LocationInfo locationInfo, SqlName columnName, SqlKeyword @for, SqlKeyword ordinality) : base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
            this.For = @for;
            this.Ordinality = ordinality;
        }

        [ExcludeFromCodeCoverage]
        protected SqlJsonTableOrdinalityColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlJsonTableOrdinalityColumnDefinition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node: true marks it as an error, and the three children stay null, so anything
        /// reading them from an error node gets null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlJsonTableOrdinalityColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlJsonTableOrdinalityColumnDefinition(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.JsonTableOrdinalityColumnDefinition; } }

        /// <summary>
        /// Slot order is 0 ColumnName, 1 For, 2 Ordinality, which must match SlotCount of 3. Any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ColumnName);
                case 1: return slot.Fill(For);
                case 2: return slot.Fill(Ordinality);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlJsonTableOrdinalityColumnDefinition, Builder>
        {
            protected override SqlJsonTableOrdinalityColumnDefinition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new SqlJsonTableOrdinalityColumnDefinition(ref location); }

            protected override SqlJsonTableOrdinalityColumnDefinition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new SqlJsonTableOrdinalityColumnDefinition(text); }

            public override SqlJsonTableOrdinalityColumnDefinition.Builder CreateBuilder(SqlJsonTableOrdinalityColumnDefinition node) { return new SqlJsonTableOrdinalityColumnDefinition.Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlJsonTableOrdinalityColumnDefinition, Builder> Factory
        {
            get { return factory == null ? factory = new NodeFactory() : factory; }
        }

        /// <summary>
        /// A null columnName keeps the current name, so Copy() with no arguments gives a copy with
        /// the same children, registered through TrackCopy. For and Ordinality are always taken
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableOrdinalityColumnDefinition Copy(SqlName columnName = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var res = SqlEmit.Instance.CreateJsonTableOrdinalityColumnDefinition(columnName ?? ColumnName, For, Ordinality);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes each of the three children through the replacer context and rebuilds the node
            // from the results.
            return SqlEmit.Instance.CreateJsonTableOrdinalityColumnDefinition(ctx.Apply<SqlName>(ColumnName), ctx.Apply<SqlKeyword>(For), ctx.Apply<SqlKeyword>(Ordinality));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlJsonTableOrdinalityColumnDefinition>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the three children in slot order. CreateObject reads them back in the same
            /// order and uses the unchecked filler constructor.
            /// </summary>
            protected override void WriteChildren(SqlJsonTableOrdinalityColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                ctx.Write(node.For);
                ctx.Write(node.Ordinality);
            }

            protected override SqlJsonTableOrdinalityColumnDefinition CreateObject(SerializerContext ctx)
            {
                return new SqlJsonTableOrdinalityColumnDefinition((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), default);
            }
            private const long uniqueKey = 639276723485958291;
        }

        /// <summary>
        /// Builder for SqlJsonTableOrdinalityColumnDefinition
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlJsonTableOrdinalityColumnDefinition>
        {
            /// <summary>
            /// Seeds only the column name from the origin; the keywords stay on the origin and Copy
            /// reuses them at build time.
            /// </summary>
            public Builder(SqlJsonTableOrdinalityColumnDefinition origin = default) : base(origin)
            {
                if (origin != null)
                {
                    this.columnName.Value = origin.ColumnName;
                }
            }

            public override int TypeId { get { return SqlConstants.JsonTableOrdinalityColumnDefinition; } }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> columnName;

            public SqlName ColumnName
            {
                get { return this.columnName.Value; }
                // The name is required, so null is refused here at once rather than when the node
                // is built.
                set { this.columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"ColumnName value can't be null."), this); }
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.columnName);
            }

            public void SetColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            {
                columnName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlName> GetColumnNameSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.columnName);
            }

            /// <summary>
            /// With an origin, the node is built through Copy, so a null value from GetValue keeps
            /// the origin's name. Without an origin, the emitter creates a new node that carries
            /// the builder's comments, and an ArgumentNullException for a missing name is rethrown
            /// as the exception from GetMissingMemberException.
            /// </summary>
            protected override SqlJsonTableOrdinalityColumnDefinition BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.columnName.GetValue(), CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.JsonTableOrdinalityColumnDefinition(this.columnName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
