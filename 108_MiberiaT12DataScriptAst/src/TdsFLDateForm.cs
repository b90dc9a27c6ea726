/*
 * Represents a fast-load DATEFORM statement, a top-level script statement made of a keyword
 * followed by a date-form keyword atom. The constructors, slots, Replace and the serializer all
 * keep the order DateForm, then IntegerDateOrAnsidate. The Builder exposes only the second child.
 * With an origin, it copies through Copy, which always keeps the origin's DateForm keyword.
 * Without one, it hands the emit factory just the chosen keyword and the comments. Error nodes
 * come from the nested NodeFactory, built from raw text or a location.
 */
using System;
using Zenletia.Common.AST; 
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    [Category("Fast Load", true, false)]
    [GrammarElementAttribute("DATEFORM", true, false)]
    public class TdsFLDateForm : TdsStat, IFLoadAst, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Both children are required by MemberValidation. IntegerDateOrAnsidate has its own
        /// keyword atom type, TdsFLDateFormKeyword, not a plain TdsKeyword.
        /// </summary>
        public readonly TdsKeyword DateForm;
        public readonly TdsFLDateFormKeyword IntegerDateOrAnsidate;

        public const string NodeName = "FLDateForm";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723738922153L;

        /// <summary>
        /// MemberValidation runs inside the this(...) arguments, so it throws before any field is
        /// set. It returns true or throws, so dateForm always passes through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLDateForm(TdsKeyword dateForm, TdsFLDateFormKeyword integerDateOrAnsidate)
            : this(
            MemberValidation(dateForm, integerDateOrAnsidate) ? dateForm : default(TdsKeyword), integerDateOrAnsidate, 0)
        {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword dateForm, TdsFLDateFormKeyword integerDateOrAnsidate)
        {
            // The first null wins: a null dateForm reports "DateForm" even when
            // integerDateOrAnsidate is also null.
            string argumentName = dateForm == null ? "DateForm" : integerDateOrAnsidate == null ? "IntegerDateOrAnsidate" : null;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "TdsFLDateForm must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload, selected by the extra int, which Serializer.CreateObject uses to
        /// rebuild nodes without validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLDateForm(TdsKeyword dateForm, TdsFLDateFormKeyword integerDateOrAnsidate, int __filler)
            : base(0)
        {
            this.DateForm = dateForm;
            this.IntegerDateOrAnsidate = integerDateOrAnsidate;
        }

        /// <summary>
        /// Same check as above but also records the source location, passing false as the base
        /// error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLDateForm(TdsKeyword dateForm, TdsFLDateFormKeyword integerDateOrAnsidate, ref LocationInfo locationInfo)
            : this(
            ref locationInfo, MemberValidation(dateForm, integerDateOrAnsidate) ? dateForm : default(TdsKeyword), integerDateOrAnsidate)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLDateForm(ref LocationInfo locationInfo, TdsKeyword dateForm, TdsFLDateFormKeyword integerDateOrAnsidate)
            : base(ref locationInfo, false)
        {
            this.DateForm = dateForm;
            this.IntegerDateOrAnsidate = integerDateOrAnsidate;
        }

        /// <summary>
        /// The constructors from here down set no children. NodeFactory uses the raw-text form and
        /// the location-only form, which passes true as the error flag, for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLDateForm(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLDateForm(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLDateForm(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLDateForm(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.FLDateForm; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is DateForm and slot 1 is IntegerDateOrAnsidate. SlotCount must stay 2, and
            // the serializer must use the same order.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.DateForm);
                case 1:
                    return slot.Fill(this.IntegerDateOrAnsidate);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsFLDateForm, Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFLDateForm Copy(TdsFLDateFormKeyword integerDateOrAnsidate = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // DateForm is always reused, and a null argument keeps the current
            // IntegerDateOrAnsidate. So Copy() with no arguments yields a new node with the same
            // two children, tracked against this one.
            var result = TdsEmit.Instance.CreateFLDateForm(this.DateForm, integerDateOrAnsidate ?? this.IntegerDateOrAnsidate);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to both children in slot order and builds a new
            // statement from the results.
            return TdsEmit.Instance.CreateFLDateForm(ctx.Apply(this.DateForm), ctx.Apply(this.IntegerDateOrAnsidate));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsFLDateForm, Builder>
        {
            protected override TdsFLDateForm CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLDateForm(ref location);
            }

            protected override TdsFLDateForm CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLDateForm(text);
            }

            public override Builder CreateBuilder(TdsFLDateForm node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLDateForm>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdsFLDateForm node, SerializerContext ctx)
            {
                ctx.Write(node.DateForm);
                ctx.Write(node.IntegerDateOrAnsidate);
            }

            protected override TdsFLDateForm CreateObject(SerializerContext ctx)
            {
                // Reads the children in WriteChildren's order and uses the unchecked constructor.
                return new TdsFLDateForm((TdsKeyword)ctx.Read(), (TdsFLDateFormKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLDateForm>
        {
            /// <summary>
            /// The only member this builder can change; DateForm comes from the origin via Copy, or
            /// from the emit call when there is no origin.
            /// </summary>
            private TdsFLDateFormKeyword integerDateOrAnsidate;

            public Builder(TdsFLDateForm origin = null)
                : base(origin)
            {
                
                if (origin != null)
                {
                    this.integerDateOrAnsidate = origin.IntegerDateOrAnsidate;
                }
            }

            public override int TypeId { get { return TdsConstants.FLDateForm; } }

            public TdsFLDateFormKeyword IntegerDateOrAnsidate
            {
                get
                {
                    return this.integerDateOrAnsidate;
                }
                set
                {
                    // Null is accepted only when there is an origin, where Copy then keeps the
                    // origin's keyword.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "IntegerDateOrAnsidate value can't be null.");
                    this.integerDateOrAnsidate = value;
                    SetModified();
                }
            }

            protected override TdsFLDateForm BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Unchanged members fall back to the origin's values through Copy's null
                    // handling, and the copy is tracked with the builder's token.
                    return this.Origin.Copy(this.integerDateOrAnsidate, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emit call gets the chosen keyword and the comments.
                    // An ArgumentNullException from it is rethrown as the builder's missing-member
                    // exception.
                    return TdsEmit.Instance.FLDateForm( this.integerDateOrAnsidate, this.Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
