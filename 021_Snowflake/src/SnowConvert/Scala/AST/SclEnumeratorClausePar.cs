/*
 * Represents a Scala enumerator clause written inside parentheses as a syntax-tree node with three
 * ordered children: opening parenthesis, the enumerators, closing parenthesis. Validating
 * constructors reject a null child, while deserialization goes through a constructor that stores
 * the children unchecked. GetSlot, Replace and the serializer's write and read share one child
 * order, and changing it in one place breaks the match with the others. The nested Builder changes
 * only the enumerators and builds by copying an origin node, whose parentheses are kept, or
 * through SclEmit when there is no origin.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Snowflake.SnowConvert.Scala;

    /// <summary>
    /// SclEnumeratorClausePar.
    /// </summary>
    public class SclEnumeratorClausePar : SclEnumeratorClause
    {
        /// <summary>
        /// Node for ast.
        /// </summary>
        [FirstAttribute()]
        public readonly SclPunctuator Lpar;
        /// <summary>
        /// Node for ast.
        /// </summary>
        [LastAttribute()]
        public readonly SclPunctuator Rpar;
        public const string NodeName = "EnumeratorClausePar";

        /// <summary>
        /// Factory instance made on the first Factory access and reused on each access after that.
        /// </summary>
        private static Factory105 factory;

        /// <summary>
        /// The serializer reports this constant as its Key, linking serialized data to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 637650539470534510L;

        /// <summary>
        /// The validation call sits in the initializer so a null child throws before the fields are
        /// assigned; a successful check yields true, so lpar always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SclEnumeratorClausePar(SclPunctuator lpar, SclEnumerators enumerators, SclPunctuator rpar)
            : this(MemberValidation(lpar, enumerators, rpar) ? lpar : null, enumerators, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        static bool MemberValidation(SclPunctuator lpar, SclEnumerators enumerators, SclPunctuator rpar)
        {
            // Tests lpar, then enumerators, then rpar, and names only the first null one; for
            // example, with only rpar null the exception names "Rpar".
            string missingMemberName =
                lpar == null ? "Lpar" :
                enumerators == null ? "Enumerators" :
                rpar == null ? "Rpar" :
                null;
            if (missingMemberName != null)
                throw new System.ArgumentNullException(missingMemberName, "SclEnumeratorClausePar must not contain null members.");

            // The boolean result exists so the check can be used inside a conditional expression
            // in a constructor initializer.
            return true;
        }

        /// <summary>
        /// Assigns the children without checking for null; the int parameter only separates this
        /// overload from the validating one, and Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SclEnumeratorClausePar(SclPunctuator lpar, SclEnumerators enumerators, SclPunctuator rpar, int __filler)
            : base(enumerators, 0)
        {
            this.Lpar = lpar;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates like the three-argument constructor, and also passes the location by reference
        /// to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SclEnumeratorClausePar(SclPunctuator lpar, SclEnumerators enumerators, SclPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, enumerators, rpar) ? lpar : null, enumerators, rpar)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SclEnumeratorClausePar(ref LocationInfo locationInfo, SclPunctuator lpar, SclEnumerators enumerators, SclPunctuator rpar)
            : base(ref locationInfo, enumerators)
        {
            this.Lpar = lpar;
            this.Rpar = rpar;
        }

        /// <summary>
        /// None of the error-node constructors below set Lpar or Rpar, which therefore remain null
        /// on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SclEnumeratorClausePar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SclEnumeratorClausePar(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true so the node is always flagged as an error; Factory105 creates location-based
        /// error nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SclEnumeratorClausePar(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SclEnumeratorClausePar(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return SclConstants.EnumeratorClausePar;
            }
        }

        /// <summary>
        /// Child index 0 is Lpar, 1 is Enumerators and 2 is Rpar; any other index throws, matching
        /// a SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return slot.Fill(this.Enumerators);
                case 2: return slot.Fill(this.Rpar);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage()]
        public static Factory<SclEnumeratorClausePar, SclEnumeratorClausePar.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory105());
            }
        }

        /// <summary>
        /// Calls Copy with no new enumerators, so the returned node carries the current
        /// Enumerators.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override SclEnumeratorClause CopyEnumeratorClause(Sequence<SclGenerator, SclSemi> generators, ICopyTrackerTokenSource trackerTokenSource)
        {
            var copy = Copy(null, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage()]
        public SclEnumeratorClausePar Copy(SclEnumerators enumerators = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // When enumerators is null the current Enumerators are reused; Lpar and Rpar are
            // always taken from this node and handed to SclEmit.
            SclEnumeratorClausePar copy = SclEmit.Instance.CreateEnumeratorClausePar(this.Lpar, enumerators ?? Enumerators, this.Rpar);
            // Records the new node as a copy of this one via the tracker token source, which may
            // be null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer in slot order, and the result is rebuilt
            // through SclEmit in the same way as Copy.
            return SclEmit.Instance.CreateEnumeratorClausePar(
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Enumerators),
                ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and creates builders that start
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class Factory105 : Factory<SclEnumeratorClausePar, SclEnumeratorClausePar.Builder>
        {
            protected override SclEnumeratorClausePar CreateErrorNode(ref LocationInfo location)
            {
                return new SclEnumeratorClausePar(ref location);
            }

            protected override SclEnumeratorClausePar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclEnumeratorClausePar(text);
            }

            public override SclEnumeratorClausePar.Builder CreateBuilder(SclEnumeratorClausePar node)
            {
                return new SclEnumeratorClausePar.Builder(node);
            }
        }

        /// <summary>
        /// CompoundSerializer for SclEnumeratorClausePar.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclEnumeratorClausePar>
        {
            public override long Key
            {
                get
                {
                    return SclEnumeratorClausePar.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here is the order CreateObject reads the children back in.
            /// </summary>
            protected override void WriteChildren(SclEnumeratorClausePar node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.Enumerators);
                ctx.Write(node.Rpar);
            }

            protected override SclEnumeratorClausePar CreateObject(SerializerContext ctx)
            {
                // Reads Lpar, Enumerators and Rpar in write order and builds through the
                // int-parameter constructor, so MemberValidation does not run.
                return new SclEnumeratorClausePar((SclPunctuator)ctx.Read(), (SclEnumerators)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for SclEnumeratorClausePar.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SclEnumeratorClausePar>
        {
            /// <summary>
            /// Tracks a plain value or a child builder for Enumerators only; the parentheses come
            /// from the origin or from SclEmit.
            /// </summary>
            Member<SclEnumerators> enumerators;

            public Builder(SclEnumeratorClausePar origin = null)
                : base(origin)
            {
                // Seeding from the origin means building without edits copies the origin with the
                // same Enumerators.
                if (origin != null)
                {
                    this.enumerators.Value = origin.Enumerators;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.EnumeratorClausePar; }
            }

            /// <summary>
            /// Member for Enumerators.
            /// </summary>
            public SclEnumerators Enumerators
            {
                get
                {
                    return this.enumerators.Value;
                }

                set
                {
                    // A null value throws an ArgumentNullException naming "value" instead of being
                    // stored.
                    this.enumerators.SetValue(value ?? throw new System.ArgumentNullException("value", "Enumerators value can't be null."), this);
                }
            }

            /// <summary>
            /// Method to support building child Enumerators.
            /// </summary>
            /// <param name="factory">Factory method to create builder if required.</param>
            /// <returns>The child Enumerators builder.</returns>
            public TBuilder GetEnumeratorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclEnumerators
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the child builder through the factory, creating it if needed, and keeps
                // it in the enumerators member for BuildImpl to use first.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclEnumerators, TNode, TBuilder>(factory, ref this.enumerators);
            }

            /// <summary>
            /// Method to support building child Enumerators.
            /// </summary>
            /// <returns>The child Enumerators builder.</returns>
            public SclEnumerators.Builder GetEnumeratorsBuilder()
            {
                // Relies on the default SclEnumerators factory.
                return this.GetEnumeratorsBuilder(SclEnumerators.Factory);
            }

            public void SetEnumeratorsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclEnumerators
            {
                // Once a builder is attached, BuildImpl uses its result rather than the stored
                // value.
                this.enumerators.SetBuilder(builder, this);
            }

            /// <summary>
            /// Method to create accessors for the member Enumerators.
            /// </summary>
            /// <returns>The accessors.</returns>
            public MemberProxy<SclEnumerators> GetEnumeratorsSlot()
            {
                // The lambda returns the enumerators field by reference, so the proxy can get and
                // set it in place.
                return CreateMemberProxy(this, (SclEnumeratorClausePar.Builder builder) => ref builder.enumerators);
            }

            protected override SclEnumeratorClausePar BuildImpl()
            {
                // An origin limits changes to Enumerators; its parentheses are carried over by
                // Copy.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.enumerators.Builder?.Build() ?? this.enumerators.Value, this.CopyTrackerToken);
                }

                try
                {
                    // With no origin, SclEmit builds the node from the enumerators and the
                    // builder's comments, taking a child builder's result before the stored value.
                    return SclEmit.Instance.EnumeratorClausePar(
                    this.enumerators.Builder?.Build() ?? this.enumerators.Value,
                    this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from SclEmit for a missing member is turned into
                    // the exception from GetMissingMemberException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
