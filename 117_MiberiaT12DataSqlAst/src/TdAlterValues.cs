/*
 * Models a node made of a keyword, an opening parenthesis, a comma-separated list of
 * TdAlterValuesExpression and a closing parenthesis, as one kind of TdAlterOption. Internal
 * constructors reject any null member before chaining to constructors that only assign. GetSlot
 * presents the four members as slots 0 to 3, with the whole list in slot 2. Copy and the Builder
 * can change only the expression list; the keyword and parentheses come from the origin node or
 * from TdEmit.AlterValues.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization; 
using Miberia.AnsiSql.AST;
 
namespace Miberia.T12Data.Sql.Ast
{ 
    public class TdAlterValues : TdAlterOption
    { 
        public readonly SqlKeyword Values;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Items are interleaved with SqlComma separators, and the sequence as a whole counts as
        /// one member.
        /// </summary>
        public readonly Sequence<TdAlterValuesExpression, SqlComma> ExpressionValues;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "AlterValues";

        /// <summary>
        /// Validation runs in the initializer, so a null member throws before base(0); the ternary
        /// yields values because MemberValidation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterValues(SqlKeyword values, SqlPunctuator lpar, Sequence<TdAlterValuesExpression, SqlComma> expressionValues, SqlPunctuator rpar ) :
				this(MemberValidation(values, lpar, expressionValues, rpar) ? values : null, lpar, expressionValues, rpar,  0) { 
         }

        /// <summary>
        /// Reports the first null in the order Values, Lpar, ExpressionValues, Rpar; an empty but
        /// non-null list passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword values, SqlPunctuator lpar, Sequence<TdAlterValuesExpression, SqlComma> expressionValues, SqlPunctuator rpar)
        {
				string nullMember =
							values == null ? "Values" :
							 lpar == null ? "Lpar" :
							 expressionValues == null ? "ExpressionValues" :
							 rpar == null ? "Rpar" :
							 null;
				if (nullMember != null)
				{
					throw new ArgumentNullException(nullMember, "TdAlterValues must not contain null members.");
				}

				return true;

         }

        /// <summary>
        /// Assigns without checks; the int only separates this signature, and CreateObject calls
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterValues(SqlKeyword values, SqlPunctuator lpar, Sequence<TdAlterValuesExpression, SqlComma> expressionValues, SqlPunctuator rpar, int __filler) : base(0)
        {
            Values = values;
            Lpar = lpar;
            ExpressionValues = expressionValues;
            Rpar = rpar;
         }


        [ExcludeFromCodeCoverage]
        internal TdAlterValues(SqlKeyword values, SqlPunctuator lpar, Sequence<TdAlterValuesExpression, SqlComma> expressionValues, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
					this(ref locationInfo, MemberValidation(values, lpar, expressionValues, rpar) ? values : null, lpar, expressionValues, rpar) { 
         }

        [ExcludeFromCodeCoverage]
        protected TdAlterValues(ref LocationInfo locationInfo, SqlKeyword values, SqlPunctuator lpar, Sequence<TdAlterValuesExpression, SqlComma> expressionValues, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Values = values;
            Lpar = lpar;
            ExpressionValues = expressionValues;
            Rpar = rpar;
         }

        /// <summary>
        /// This and the following constructors leave all four members unassigned; NodeFactory uses
        /// the text and location forms for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TdAlterValues(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdAlterValues(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdAlterValues(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.AlterValues; }
        }

        /// <summary>
        /// Slot 2 is filled by the sequence itself through ExpressionValues.Fill rather than
        /// slot.Fill, so the expressions and commas sit behind one index and SlotCount stays 4;
        /// indexes outside 0 to 3 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Values);
                case 1: return slot.Fill(Lpar);
                case 2: return ExpressionValues.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        private static NodeFactory factory;

        private const long uniqueKey = 639276723623861470L;

        [ExcludeFromCodeCoverage]
        public static Factory<TdAlterValues,TdAlterValues.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the expression list can be swapped: Values, Lpar and Rpar are taken from this node,
        /// and a null list keeps the current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAlterValues Copy(Sequence<TdAlterValuesExpression, SqlComma> expressionValues = null, ICopyTrackerTokenSource trackerTokenSource = null )
        { 
             var node = TdEmit.Instance.CreateAlterValues(this.Values, this.Lpar, expressionValues == null ? this.ExpressionValues : expressionValues, this.Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, this applies the context to all four members, including the punctuators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAlterValues(ctx.Apply(Values), ctx.Apply(Lpar), ctx.Apply(ExpressionValues), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAlterValues,Builder>
        {
            protected override TdAlterValues CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterValues(ref location);
            }

            protected override TdAlterValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterValues(text);
            }

            public override Builder CreateBuilder(TdAlterValues node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterValues>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The list serializes itself between Lpar and Rpar, so CreateObject must call
            /// Sequence.Read at the same position.
            /// </summary>
            protected override void WriteChildren(TdAlterValues node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
                ctx.Write(node.Lpar);
                node.ExpressionValues.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TdAlterValues CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the filler constructor, so no null check runs
                // here.
                return new TdAlterValues((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<TdAlterValuesExpression, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TdAlterValues>
        {
			/// <summary>
			/// The list is held either as a finished sequence or, once ExpressionValuesBuilder is
			/// read, as a sequence builder that takes precedence at build time.
			/// </summary>
			Sequence<TdAlterValuesExpression, SqlComma> expressionValues;
					SequenceBuilder<TdAlterValuesExpression, SqlComma> expressionValuesBuilder;

            /// <summary>
            /// Only the expression list is taken from the origin; the builder has no members for
            /// the keyword or the parentheses.
            /// </summary>
            public Builder(TdAlterValues origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expressionValues = origin.ExpressionValues;
                }
             }

            public override int TypeId
            {
                get { return TdConstants.AlterValues; }
            }

            /// <summary>
            /// Created lazily from whatever expressionValues holds on first read, so later edits go
            /// through this builder.
            /// </summary>
            public SequenceBuilder<TdAlterValuesExpression, SqlComma> ExpressionValuesBuilder 
            {
							get { return expressionValuesBuilder ?? 
									(expressionValuesBuilder = CreateSequenceBuilder(expressionValues)); }
						}
            /// <summary>
            /// Setting the list drops any existing sequence builder; for example, if items are
            /// added through ExpressionValuesBuilder and then ExpressionValues = s is set, the node
            /// builds with s alone.
            /// </summary>
            public Sequence<TdAlterValuesExpression, SqlComma> ExpressionValues 
            {
				get { return this.expressionValues; }
				set 
				{
					this.expressionValues = value;
						SetModified();
					  expressionValuesBuilder = null;  
				}
			}


            /// <summary>
            /// A pending sequence builder wins over the stored list. With an origin, Copy keeps the
            /// origin's keyword and parentheses and treats a null list as the origin's. Without
            /// one, TdEmit.AlterValues receives the list and this builder's Comments, and an
            /// ArgumentNullException becomes a missing-member exception.
            /// </summary>
            protected override TdAlterValues BuildImpl() 
            {
                if (Origin != null)
                {   
                    return Origin.Copy(expressionValuesBuilder?.Build() ?? expressionValues, this.CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.AlterValues(expressionValuesBuilder?.Build() ?? expressionValues, this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
