/*
 * Represents a node made of an opening punctuator, a comma-separated sequence of expressions and a
 * closing punctuator. Validated constructors reject null members, and error constructors leave
 * them null. Copy and the Builder can change only Values, while Lpar and Rpar are always taken
 * from the existing node. The Builder keeps either a plain sequence or a lazily created sequence
 * builder, and it prefers the builder's result when one exists.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsExpressionValues : TdsExpr, ITptAst
    {
        public readonly TdsPunctuator Lpar;
        /// <summary>
        /// Expressions with TdsComma separators; slotting and serialization go through the
        /// sequence's own Fill, Serialize and Read methods.
        /// </summary>
        public readonly Sequence<TdsExpr, TdsComma> Values;
        public readonly TdsPunctuator Rpar;

        public const string NodeName = "ExpressionValues";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723738890306L;

        [ExcludeFromCodeCoverage]
        internal TdsExpressionValues(TdsPunctuator lpar, Sequence<TdsExpr, TdsComma> values, TdsPunctuator rpar)
            : this(MemberValidation(lpar, values, rpar) ? lpar : default(TdsPunctuator), values, rpar, 0) { }

        /// <summary>
        /// Reports only the first null member, in the order Lpar, Values, Rpar; an empty sequence
        /// is not null and passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsPunctuator lpar, Sequence<TdsExpr, TdsComma> values, TdsPunctuator rpar)
        {
                                    string name = null;
                                if (lpar == null)
                    name = "Lpar";
                else
                                    if (values == null)
                    name = "Values";
                else
                                    if (rpar == null)
                    name = "Rpar";
                                if (name != null)
                    throw new System.ArgumentNullException(name, "TdsExpressionValues must not contain null members.");
                        return true;
                    }

        /// <summary>
        /// Unvalidated, location-free form that the Serializer uses when reading a node back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExpressionValues(TdsPunctuator lpar, Sequence<TdsExpr, TdsComma> values, TdsPunctuator rpar, int __filler)
        : base(0)                {
                        this.Lpar = lpar;
                        this.Values = values;
                        this.Rpar = rpar;
                    }

        #region API for Analyzer and Emitter
                    [ExcludeFromCodeCoverage]
        internal TdsExpressionValues(TdsPunctuator lpar, Sequence<TdsExpr, TdsComma> values, TdsPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, values, rpar) ? lpar : default(TdsPunctuator), values, rpar) { }

        [ExcludeFromCodeCoverage]
        protected TdsExpressionValues(ref LocationInfo locationInfo, TdsPunctuator lpar, Sequence<TdsExpr, TdsComma> values, TdsPunctuator rpar)
            : base(ref locationInfo, false)        {
                        this.Lpar = lpar;
                        this.Values = values;
                        this.Rpar = rpar;
                    }

        [ExcludeFromCodeCoverage]
        protected TdsExpressionValues(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        #endregion API for Analyzer and Emitter

        #region API for Parser
                [ExcludeFromCodeCoverage]
        protected internal TdsExpressionValues(Sequence<PlainAtom> text)
        : base(text)        {
                    }

        [ExcludeFromCodeCoverage]
        protected internal TdsExpressionValues(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        #endregion API for Parser

        #region API for serialization
        [ExcludeFromCodeCoverage]
        protected TdsExpressionValues(PlainAtom node)
        : base(node)
        {
        }
        #endregion API for serialization

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.ExpressionValues; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 1 is filled by the sequence itself rather than by slot.Fill, so the sequence
            // decides how its items and separators occupy the slot; any index outside 0 to 2
            // throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return this.Values.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsExpressionValues, Builder> Factory
        {
            get    { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only Values can be replaced. A null argument keeps the current sequence, both
        /// punctuators are reused as they are, and TrackCopy then links the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsExpressionValues Copy(
            Sequence<TdsExpr, TdsComma> values = null,
                    ICopyTrackerTokenSource trackerTokenSource = null)
        {
                    var tds = TdsEmit.Instance.CreateExpressionValues(
                this.Lpar,
                values ?? this.Values,
                this.Rpar);
                        TrackCopy(tds, trackerTokenSource);
                        return tds;
                    }

        #region Copy and Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
                        // Applies the context to both punctuators and to the whole sequence, so
                        // unlike Copy, Replace can swap Lpar and Rpar.
                        return TdsEmit.Instance.CreateExpressionValues(
                        lpar: ctx.Apply(Lpar),
                            values: ctx.Apply(Values),
                            rpar: ctx.Apply(Rpar));
                    }
        #endregion Copy and Replace

            [ExcludeFromCodeCoverage]
            class NodeFactory : Factory<TdsExpressionValues, Builder>
            {
                protected override TdsExpressionValues CreateErrorNode(ref LocationInfo location)
                {
                    return new TdsExpressionValues(ref location);
                }

                protected override TdsExpressionValues CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new TdsExpressionValues(text);
                }

                public override Builder CreateBuilder(TdsExpressionValues node)
                {
                    return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition. Values is written through the sequence's own Serialize between
        /// the two punctuators. CreateObject relies on left-to-right argument evaluation to read
        /// them back in that same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsExpressionValues>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdsExpressionValues node, SerializerContext ctx)
        {
            ctx.Write(node.Lpar);
            node.Values.Serialize(ctx);
            ctx.Write(node.Rpar);
        }
        protected override TdsExpressionValues CreateObject(SerializerContext ctx)
        {
            return new TdsExpressionValues((TdsPunctuator)ctx.Read(), Sequence<TdsExpr, TdsComma>.Read(ctx), (TdsPunctuator)ctx.Read(), 0);
        }
    }

        /// <summary>
        /// Given an origin, only Values is copied in; the punctuators come from Origin when
        /// BuildImpl calls Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsExpressionValues>
    {
        public Builder(TdsExpressionValues origin = null) : base(origin)
        {
            if (origin != null)
            {
                        this.values = origin.Values;
                    }
                }

        public override int TypeId { get { return TdsConstants.ExpressionValues; } }
        private Sequence<TdsExpr, TdsComma> values;
        /// <summary>
        /// Created on the first read of ValuesBuilder from the current values, then reused.
        /// </summary>
        private SequenceBuilder<TdsExpr, TdsComma> valuesBuilder;
        public SequenceBuilder<TdsExpr, TdsComma> ValuesBuilder
        {
            get { return valuesBuilder ?? (valuesBuilder = CreateSequenceBuilder<TdsExpr, TdsComma>(values)); }
        }
        public Sequence<TdsExpr, TdsComma> Values
        {
            get { return values; }
            set
            {
                    // Discards any sequence builder, so a later build uses the assigned sequence
                    // and not edits made through the old builder.
                    values = value; SetModified();
                        valuesBuilder = null;
                }
            }

        /// <summary>
        /// The sequence comes from valuesBuilder's Build if ValuesBuilder has been read since the
        /// last Values assignment, otherwise from values. With an Origin, the result goes to Copy,
        /// where null keeps the origin's sequence. Without one, TdsEmit builds the node with the
        /// builder's comments, and an ArgumentNullException becomes a missing-member exception.
        /// </summary>
        protected override TdsExpressionValues BuildImpl()
        {
                    if (Origin != null)
                        return Origin.Copy(
                            valuesBuilder?.Build() ?? values, 
                            CopyTrackerToken);
                    else
                        try {
                        return TdsEmit.Instance.ExpressionValues(
                        valuesBuilder?.Build() ?? values, 
                            comments: Comments);
                        }
                        catch (System.ArgumentNullException ex)
                        {
                            throw GetMissingMemberException(ex);
                        }
                    }
                }
            }
}
