/*
 * Models the FOR ORDINALITY column of an XML column list as an immutable syntax node holding a
 * column name and the FOR and ORDINALITY keywords. Normal construction goes through internal
 * constructors that reject null members before the protected constructors store them. The
 * remaining protected constructors create error or text-only nodes through the base class. The
 * three members are exposed to tree code through numbered slots, rewritten by emitting a new node
 * through TdEmit, and written and read back by a serializer in a fixed order; a nested builder
 * tracks only the column name.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents the 'ColumnsForOrdinality' ast node
    /// </summary>
    /// <para>Origin Parser Node: ColumnsForOrdinality</para>
    /// <para>T12Data Rule [273]: ColumnsForOrdinality -> ColumnName.FOR.ORDINALITY</para>
    /// <para>Original Source: %ast(ColumnsForOrdinality:Compound)</para>
    ///
    /// <para>CST contain information about the file path, the character positions in the source code and
    /// other information of the input file.</para>
    public class TdColumnsForOrdinality
        : TdXmlColumnsElement
    {
        /// <summary>
        /// Gets the value of the <c>ColumnName</c> member.
        /// </summary>
        /// <para>T12Data Rule [273]: ColumnName</para>
        /// <para>Original Source: %cast(1:SqlName)</para>
        public readonly SqlName ColumnName;

        /// <summary>
        /// Keyword token for FOR; it sits in slot 1 and is serialized second, between the column
        /// name and ORDINALITY.
        /// </summary>
        public readonly SqlKeyword For;

        /// <summary>
        /// Keyword token for ORDINALITY; it occupies slot 2 and is the last value serialized.
        /// </summary>
        public readonly SqlKeyword Ordinality;


        /// <summary>The name of this ast ndoe.</summary>
        public const string NodeName = "ColumnsForOrdinality";

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the chained call, so a null member throws before any field
        /// is assigned. Because it either returns true or throws, the conditional always forwards
        /// columnName unchanged, and the trailing 0 selects the storing protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdColumnsForOrdinality(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality)
            : this(MemberValidation(columnName, @for, ordinality) ? columnName : null, @for, ordinality, 0)
        {
        }

        /// <summary>
        /// Checks members in rule order and reports only the first null one; for example, with
        /// columnName and ordinality both null the exception names "ColumnName". The true result
        /// exists only so the check can sit inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality)
        {
            string ___missingMember = columnName == null ? "ColumnName" : @for == null ? "For" : ordinality == null ? "Ordinality" : null;
            if (___missingMember != null)
            {
                throw new System.ArgumentNullException(___missingMember, "TdColumnsForOrdinality must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without a location; the int parameter only distinguishes this
        /// overload and is ignored. It performs no null checks, so callers such as the serializer
        /// can pass values straight through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdColumnsForOrdinality(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality, int __filler)
            : base(0)
        {
            this.ColumnName = columnName;
            this.For = @for;
            this.Ordinality = ordinality;
        }

        /// <summary>
        /// Follows the same validate-then-store pattern as the plain overload, but also keeps the
        /// source location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdColumnsForOrdinality(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnName, @for, ordinality) ? columnName : null, @for, ordinality)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdColumnsForOrdinality(ref LocationInfo locationInfo, SqlName columnName, SqlKeyword @for, SqlKeyword ordinality)
            : base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
            this.For = @for;
            this.Ordinality = ordinality;
        }

        /// <summary>
        /// Lets subclasses choose the error flag; no members are assigned, so ColumnName, For and
        /// Ordinality stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdColumnsForOrdinality(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdColumnsForOrdinality(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build error nodes: the base receives true as the error flag and
        /// all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdColumnsForOrdinality(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdColumnsForOrdinality(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Compound overrides and properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.ColumnsForOrdinality; }
        }

        /// <summary>
        /// Maps slot indices to members in grammar order: 0 is ColumnName, 1 is For and 2 is
        /// Ordinality. Any other index, such as 3, throws ArgumentException, so SlotCount must stay
        /// at 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ColumnName);
                case 1:
                    return slot.Fill(this.For);
                case 2:
                    return slot.Fill(this.Ordinality);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        #endregion

        #region Factory
        private static NodeFactory factory;
        /// <summary>
        /// Gets a Factory instance that constructs and reuses TdColumnsForOrdinality.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdColumnsForOrdinality, Builder> Factory
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies error nodes for either a location or a raw text sequence, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<TdColumnsForOrdinality, TdColumnsForOrdinality.Builder>
        {
            protected override TdColumnsForOrdinality CreateErrorNode(ref LocationInfo location)
            {
                return new TdColumnsForOrdinality(ref location);
            }

            protected override TdColumnsForOrdinality CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdColumnsForOrdinality(text);
            }

            public override Builder CreateBuilder(TdColumnsForOrdinality node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy isolation
        /// <summary>
        /// Copy constructor isolation method.
        /// </summary>
        /// <para>Use TdEmit.Instance.CreateColumnsForOrdinality to crate new nodes of this type.</para>
        [ExcludeFromCodeCoverage]
        public TdColumnsForOrdinality Copy(SqlName columnName = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null columnName keeps the current one, and For and Ordinality are always reused
            // from this node, so a copy can only change the name.
            var result = TdEmit.Instance.CreateColumnsForOrdinality(columnName ?? this.ColumnName, this.For, this.Ordinality);
            // Links the new node to this one through the optional tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace isolation
        /// <summary>
        /// Replacer isolation method.
        /// </summary>
        /// <para>Use TdEmit.Instance.CreateColumnsForOrdinality to crate new nodes of this type.</para>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context before a new node is emitted, so a
            // replacement in any of the three members yields a fresh node instead of changing this
            // one.
            return TdEmit.Instance.CreateColumnsForOrdinality(ctx.Apply(this.ColumnName), ctx.Apply(this.For), ctx.Apply(this.Ordinality));
        }
        #endregion

        #region Serialization constructor
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<TdColumnsForOrdinality>
        {
            public override long Key
            {
                get { return TdColumnsForOrdinality.uniqueKey; }
            }

            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in the same order
            /// and cast each one to the matching type.
            /// </summary>
            protected override void WriteChildren(TdColumnsForOrdinality node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                ctx.Write(node.For);
                ctx.Write(node.Ordinality);
            }

            protected override TdColumnsForOrdinality CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating storing constructor, so a null child read from the
                // stream is stored without a null check.
                return new TdColumnsForOrdinality(
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                 0);
            }
        }

        private const long uniqueKey = 639276723623982629;
        #endregion

        #region Builder
        /// <summary>
        /// Represents the builder for the TdColumnsForOrdinality ast node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdColumnsForOrdinality>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for the column name; For and
            /// Ordinality have no builder state.
            /// </summary>
            private BaseBuilder.Member<SqlName> columnName;

            public Builder(TdColumnsForOrdinality origin = null)
                : base(origin)
            {
                // Seeds the column name from an existing node so that edits start from its current
                // value.
                if (origin != null)
                {
                    this.columnName.Value = origin.ColumnName;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.ColumnsForOrdinality; }
            }

            /// <summary>
            /// Gets the value of the <c>ColumnName</c> member.
            /// </summary>
            public SqlName ColumnName
            {
                get { return this.columnName.Value; }
                // Rejects null with ArgumentNullException before SetValue records the new value
                // against this builder.
                set { this.columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnName value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder instance for the <c>ColumnName</c> member and replaces the current value.
            /// </summary>
            /// <para>If the value derivates from a singleton or is null a new instance is used instead.</para>
            [ExcludeFromCodeCoverage]
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.columnName);
            }

            /// <summary>
            /// Replaces the builder for the <c>ColumnName</c> member.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy for the <c>ColumnName</c> member slot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's columnName
                // field directly.
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.columnName);
            }

            [ExcludeFromCodeCoverage]
            protected override TdColumnsForOrdinality BuildImpl()
            {
                // With an origin, the copy keeps the origin's keywords and takes only the current
                // column name value.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.columnName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the column name and the collected comments are
                    // passed to TdEmit.
                    return TdEmit.Instance.ColumnsForOrdinality(this.columnName.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException mnException)
                {
                    // An ArgumentNullException raised during emission is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(mnException);
                }
            }
        }
        #endregion
    }
}
