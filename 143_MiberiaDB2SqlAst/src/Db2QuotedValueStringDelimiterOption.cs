/*
 * Defines an AST node for a DB2 importing option made of a delimiter keyword and a single/double
 * value keyword, with constructors for checked, unchecked and error nodes. The internal
 * constructors check both children for null before chaining to protected constructors that store
 * them. GetSlot and SlotCount expose the two children in a fixed order, and the Serializer writes
 * and reads them in that same order. Copy, Replace and the nested Builder all create new nodes
 * through Db2Emit. The Builder either copies an origin node or builds a fresh one from its
 * collected members.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{   [ExcludeFromCodeCoverage]
    public class Db2QuotedValueStringDelimiterOption : Db2ImportingOption
    {
        public readonly Db2QuotedValueStringDelimiterKeyword Keyword;
        public readonly Db2SingleYesDoubleNoKeyword Value;

        public const string NodeName = "QuotedValueStringDelimiterOption";

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always yields
        /// keyword; it only lets the null check run inside the constructor initializer before the
        /// storing constructor is chained.
        /// </summary>
        internal Db2QuotedValueStringDelimiterOption(Db2QuotedValueStringDelimiterKeyword keyword, Db2SingleYesDoubleNoKeyword value)
            : this(MemberValidation(keyword, value) ? keyword : null, value, 0)
        {
        }

        private static bool MemberValidation(Db2QuotedValueStringDelimiterKeyword keyword, Db2SingleYesDoubleNoKeyword value)
        {
            // Keyword is checked before Value, so when both are null the exception names Keyword.
            string paramName = (keyword == null) ? "Keyword" : (value == null) ? "Value" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "Db2QuotedValueStringDelimiterOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one; it stores the
        /// children without checks and is the constructor the Serializer calls.
        /// </summary>
        protected Db2QuotedValueStringDelimiterOption(Db2QuotedValueStringDelimiterKeyword keyword, Db2SingleYesDoubleNoKeyword value, int __filler)
            : base(0)
        {
            Keyword = keyword;
			Value = value;
        }

        /// <summary>
        /// Uses the same validation pattern as the other internal constructor, but the node also
        /// keeps its source location and is passed to the base as not an error.
        /// </summary>
        internal Db2QuotedValueStringDelimiterOption(Db2QuotedValueStringDelimiterKeyword keyword, Db2SingleYesDoubleNoKeyword value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, value) ? keyword : null, value)
        {
        }

        protected Db2QuotedValueStringDelimiterOption(ref LocationInfo locationInfo, Db2QuotedValueStringDelimiterKeyword keyword, Db2SingleYesDoubleNoKeyword value)
            : base(ref locationInfo, false)
        {
            Keyword = keyword;
			Value = value;
        }

        protected Db2QuotedValueStringDelimiterOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        
        /// <summary>
        /// Error node built from raw text; Keyword and Value are never assigned here and stay null,
        /// so code reading error nodes must expect null children.
        /// </summary>
        protected internal Db2QuotedValueStringDelimiterOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location: passes isError true and leaves both children null.
        /// </summary>
        protected internal Db2QuotedValueStringDelimiterOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected Db2QuotedValueStringDelimiterOption(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get { return Db2Constants.QuotedValueStringDelimiterOption; } }

        /// <summary>
        /// Index 0 is Keyword and 1 is Value, matching SlotCount of 2; any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Keyword);
			if (index == 1) return slot.Fill(Value);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Supplies error nodes and builders for this type to the shared Factory base.
        /// </summary>
        private class NodeFactory : Factory<Db2QuotedValueStringDelimiterOption, Builder>
        {
            protected override Db2QuotedValueStringDelimiterOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2QuotedValueStringDelimiterOption(ref location);
            }

            protected override Db2QuotedValueStringDelimiterOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2QuotedValueStringDelimiterOption(text);
            }

            public override Builder CreateBuilder(Db2QuotedValueStringDelimiterOption node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        public static Factory<Db2QuotedValueStringDelimiterOption, Builder> Factory
        {
            // Created on first access and cached in the static field afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument means keep the current child, so Copy cannot clear a member; for example
        /// Copy(value: v2) yields a node with this Keyword and v2. The new node is then passed to
        /// TrackCopy with the optional token source.
        /// </summary>
        public Db2QuotedValueStringDelimiterOption Copy(Db2QuotedValueStringDelimiterKeyword keyword = null, Db2SingleYesDoubleNoKeyword value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateQuotedValueStringDelimiterOption(keyword ?? this.Keyword, value ?? this.Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child and builds a new node from the results; the
        /// readonly fields of this node are not changed.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateQuotedValueStringDelimiterOption(ctx.Apply(this.Keyword), ctx.Apply(this.Value));
        }

        #region Node data for serialization

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = unchecked(639276723740457176L);

        /// <summary>
        /// The MEF Export attribute lets a composition container discover this class as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2QuotedValueStringDelimiterOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Keyword then Value; CreateObject reads them back in that same order.
            /// </summary>
            protected override void WriteChildren(Db2QuotedValueStringDelimiterOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
				ctx.Write(node.Value);
            }

            protected override Db2QuotedValueStringDelimiterOption CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked filler constructor, so children read back as null are not
                // rejected here.
                return new Db2QuotedValueStringDelimiterOption((Db2QuotedValueStringDelimiterKeyword)ctx.Read(), (Db2SingleYesDoubleNoKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2QuotedValueStringDelimiterOption>
        {
			private Db2QuotedValueStringDelimiterKeyword keyword;
			private Db2SingleYesDoubleNoKeyword value;

            /// <summary>
            /// With an origin the fields start from its children; without one they start null and
            /// must be set before building.
            /// </summary>
            public Builder(Db2QuotedValueStringDelimiterOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
					value = origin.Value;
                }
            }

            public override int TypeId { get { return Db2Constants.QuotedValueStringDelimiterOption; } }

			public Db2QuotedValueStringDelimiterKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// Null is accepted only when an origin exists, because BuildImpl then calls
					// Copy, which falls back to the origin's child for a null argument.
					if (Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value; SetModified();
				}
			}

			public Db2SingleYesDoubleNoKeyword Value
			{
				get { return value; }
				set
				{
					if (Origin == null && value == null) throw new ArgumentNullException("value", "Value value can't be null.");
					this.value = value; SetModified();
				}
			}

            protected override Db2QuotedValueStringDelimiterOption BuildImpl()
            {
                // With an origin, fields still null keep the origin's children through Copy's null
                // fallback.
                if (Origin != null) return Origin.Copy(keyword, value, CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.QuotedValueStringDelimiterOption(keyword, value);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from Db2Emit, such as one for an unset member, is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
