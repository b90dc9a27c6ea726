/*
 * Defines an AST node for a DB2 importing option that pairs a record delimiter keyword with an SQL
 * expression value. The internal constructors null-check both children before chaining to
 * constructors that store them. GetSlot exposes Keyword then Value, and the Serializer writes and
 * reads them in that order. The Builder keeps the expression in a Member<SqlExpr>, which can take
 * either an expression or a nested builder. It also exposes that member as a slot proxy for
 * outside editing.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{   [ExcludeFromCodeCoverage]
    public class Db2RecordDelimOption : Db2ImportingOption
    {
        public readonly Db2RecordDelimKeyword Keyword;
        public readonly SqlExpr Value;

        public const string NodeName = "RecordDelimOption";

        /// <summary>
        /// MemberValidation runs first and either returns true or throws, so keyword passes through
        /// unchanged.
        /// </summary>
        internal Db2RecordDelimOption(Db2RecordDelimKeyword keyword, SqlExpr value)
            : this(MemberValidation(keyword, value) ? keyword : null, value, 0)
        {
        }

        private static bool MemberValidation(Db2RecordDelimKeyword keyword, SqlExpr value)
        {
            // Keyword is checked first, so when both are null the exception names Keyword.
            string paramName = (keyword == null) ? "Keyword" : (value == null) ? "Value" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "Db2RecordDelimOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without checks; the int only selects this overload, and the
        /// Serializer uses it.
        /// </summary>
        protected Db2RecordDelimOption(Db2RecordDelimKeyword keyword, SqlExpr value, int __filler)
            : base(0)
        {
            Keyword = keyword;
			Value = value;
        }

        internal Db2RecordDelimOption(Db2RecordDelimKeyword keyword, SqlExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, value) ? keyword : null, value)
        {
        }

        protected Db2RecordDelimOption(ref LocationInfo locationInfo, Db2RecordDelimKeyword keyword, SqlExpr value)
            : base(ref locationInfo, false)
        {
            Keyword = keyword;
			Value = value;
        }

        protected Db2RecordDelimOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        
        protected internal Db2RecordDelimOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with a location only; Keyword and Value remain null.
        /// </summary>
        protected internal Db2RecordDelimOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected Db2RecordDelimOption(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get { return Db2Constants.RecordDelimOption; } }

        /// <summary>
        /// Index 0 is Keyword and 1 is Value, consistent with SlotCount of 2; any other index
        /// throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Keyword);
			if (index == 1) return slot.Fill(Value);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 2; } }

        private class NodeFactory : Factory<Db2RecordDelimOption, Builder>
        {
            protected override Db2RecordDelimOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2RecordDelimOption(ref location);
            }

            protected override Db2RecordDelimOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2RecordDelimOption(text);
            }

            public override Builder CreateBuilder(Db2RecordDelimOption node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        public static Factory<Db2RecordDelimOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null arguments keep this node's children, so Copy(value: e) keeps Keyword and swaps in
        /// e; the copy is then passed to TrackCopy with the optional token source.
        /// </summary>
        public Db2RecordDelimOption Copy(Db2RecordDelimKeyword keyword = null, SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateRecordDelimOption(keyword ?? this.Keyword, value ?? this.Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the replacer's result for each child instead of changing the
        /// readonly fields.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateRecordDelimOption(ctx.Apply(this.Keyword), ctx.Apply(this.Value));
        }

        #region Node data for serialization

        private const long uniqueKey = unchecked(639276723740459225L);

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2RecordDelimOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The order here must match the reads in CreateObject: Keyword, then Value.
            /// </summary>
            protected override void WriteChildren(Db2RecordDelimOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
				ctx.Write(node.Value);
            }

            protected override Db2RecordDelimOption CreateObject(SerializerContext ctx)
            {
                return new Db2RecordDelimOption((Db2RecordDelimKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2RecordDelimOption>
        {
			private Db2RecordDelimKeyword keyword;
			/// <summary>
			/// Declared as Member&lt;SqlExpr&gt; rather than a plain field so the slot can also
			/// take a child builder through SetValueBuilder.
			/// </summary>
			private Member<SqlExpr> value;

            public Builder(Db2RecordDelimOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
					// The member is seeded directly here rather than through the Value property.
					value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return Db2Constants.RecordDelimOption; } }

			public Db2RecordDelimKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// Here value is the setter's parameter, which hides the field of the same
					// name; null is allowed only when an origin exists.
					if (Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value; SetModified();
				}
			}

			public SqlExpr Value
			{
				get { return value.Value; }
				// Unlike Keyword, null is rejected even when an origin exists; the builder itself
				// is handed to SetValue along with the expression.
				set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
			}

			/// <summary>
			/// Gets a builder of the requested node type for the Value slot from the given factory,
			/// through the base GetBuilder working on the value member by reference.
			/// </summary>
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlExpr
			{
				value.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy gets a ref-returning accessor to the value field, so it acts on this
			/// builder's own member rather than on a copy of it.
			/// </summary>
			public MemberProxy<SqlExpr> GetValueSlot()
			{
				return CreateMemberProxy(this, b => ref b.value);
			}

            protected override Db2RecordDelimOption BuildImpl()
            {
                // GetValue reads the member whether it was set as an expression or through a child
                // builder; with an origin, a null result falls back to the origin's Value inside
                // Copy.
                if (Origin != null) return Origin.Copy(keyword, value.GetValue(), CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.RecordDelimOption(keyword, value.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from Db2Emit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
