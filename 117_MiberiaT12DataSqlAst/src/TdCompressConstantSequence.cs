/*
 * Represents a parenthesized, comma-separated list of compress constants as an immutable node with
 * three children: an opening punctuator, a Sequence of TdCompressConstant separated by SqlComma,
 * and a closing punctuator. The validating constructors reject any null child. Copy and Replace
 * both go through TdEmit.CreateCompressConstantSequence, but Copy lets only Values change and
 * reuses the existing punctuators. The nested Builder holds only the Values sequence, so for a new
 * node TdEmit.CompressConstantSequence receives just the values and the builder's comments.
 * GetSlot, the Serializer and the protected constructors all keep the order Lpar, Values, Rpar.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCompressConstantSequence : TdCompressBody
    {
        /// <summary>
        /// Opening punctuator: slot 0, and the first child written by the Serializer.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The constants together with their separating commas, held as a single Sequence child in
        /// slot 1.
        /// </summary>
        public readonly Sequence<TdCompressConstant,SqlComma> Values;
        public readonly SqlPunctuator Rpar;
        public new const string NodeName = "CompressConstantSequence";
        /// <summary>
        /// Runs MemberValidation on all three children before chaining; since validation returns
        /// true or throws, lpar passes through unchanged and the null branch never applies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCompressConstantSequence(SqlPunctuator lpar, Sequence<TdCompressConstant,SqlComma> values, SqlPunctuator rpar)
            : this(MemberValidation(lpar, values, rpar) ? lpar : null, values, rpar, 0)
        {
        }
        /// <summary>
        /// Checks Lpar, Values and Rpar in that order and throws ArgumentNullException naming the
        /// first null member; only a null reference is rejected, not an empty Values sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<TdCompressConstant,SqlComma> values, SqlPunctuator rpar)
        {
            if ((lpar == null)) throw new System.ArgumentNullException("Lpar", "TdCompressConstantSequence must not contain null members.");
            if ((values == null)) throw new System.ArgumentNullException("Values", "TdCompressConstantSequence must not contain null members.");
            if ((rpar == null)) throw new System.ArgumentNullException("Rpar", "TdCompressConstantSequence must not contain null members.");
            return true;
        }

        #region Constructors
        /// <summary>
        /// Assigns the children without checks; the int parameter only distinguishes this overload,
        /// and the Serializer relies on it to skip validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressConstantSequence(SqlPunctuator lpar, Sequence<TdCompressConstant,SqlComma> values, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.Values = values;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validating variant that also records the source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCompressConstantSequence(SqlPunctuator lpar, Sequence<TdCompressConstant,SqlComma> values, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, values, rpar) ? lpar : null, values, rpar)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressConstantSequence(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<TdCompressConstant,SqlComma> values, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Values = values;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Base for error nodes: when isError is true, all three children are left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressConstantSequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCompressConstantSequence(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCompressConstantSequence(ref LocationInfo locationInfo)
            : this(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressConstantSequence(PlainAtom node) : base(node) { }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int AstType
        {
            get { return TdConstants.CompressConstantSequence; }
        }

        /// <summary>
        /// Slot order follows the source text: index 0 is Lpar, 1 is Values and 2 is Rpar.
        /// SlotCount is 3, and any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);

                // The sequence fills the slot itself, while the two punctuators go through
                // slot.Fill.
                case 1: return this.Values.Fill(ref slot);

                case 2: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override int SlotCount
        {
            get { return 3; }
        }

        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdCompressConstantSequence, Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// Copies with a new value list, and a null argument keeps the current Values. Lpar and
        /// Rpar are always taken from this node, and TrackCopy links the new node to this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        public TdCompressConstantSequence Copy(Sequence<TdCompressConstant,SqlComma> values = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateCompressConstantSequence(
                this.Lpar,
                values ?? this.Values,
                this.Rpar
                );

            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Unlike Copy, Replace applies the replacer to all three children, so the punctuators can
        /// be replaced as well.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCompressConstantSequence(
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Values),
                ctx.Apply(this.Rpar)
                );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<TdCompressConstantSequence, Builder>
        {
            protected override TdCompressConstantSequence CreateErrorNode(ref LocationInfo location) { return new TdCompressConstantSequence(ref location); }
            protected override TdCompressConstantSequence CreateErrorNode(Sequence<PlainAtom> text) { return new TdCompressConstantSequence(text); }
            public override Builder CreateBuilder(TdCompressConstantSequence node) { return new Builder(node); }
        }

        #region Serialization
        static readonly long uniqueKey = 639276723623448309L;

        /// <summary>
        /// Exported for MEF discovery and keyed by uniqueKey. WriteChildren writes Lpar, Values and
        /// Rpar, and CreateObject must read them back in that same order, casting each punctuator
        /// back to SqlPunctuator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : Compound.CompoundSerializer<TdCompressConstantSequence>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdCompressConstantSequence node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Values.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TdCompressConstantSequence CreateObject(SerializerContext ctx)
            {
                return new TdCompressConstantSequence(
                    (SqlPunctuator)ctx.Read(),
                    Sequence<TdCompressConstant,SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0
                    );
            }
        }
        #endregion
        /// <summary>
        /// The builder exposes only Values. A builder made from an origin starts with the origin's
        /// Values, and once ValuesBuilder has been requested, its result wins over the stored
        /// sequence at build time.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdCompressConstantSequence>
        {
            Sequence<TdCompressConstant,SqlComma> values;
            SequenceBuilder<TdCompressConstant,SqlComma> valuesBuilder;

            public Builder(TdCompressConstantSequence origin = null)
                : base(origin)
            {
                if ((origin != null))
                {
                    this.values = origin.Values;
                }
            }

            public override int TypeId { get { return TdConstants.CompressConstantSequence; } }
            public SequenceBuilder<TdCompressConstant,SqlComma> ValuesBuilder
            {
                // Created lazily from the stored sequence; the Values setter drops it, so edits
                // made through an earlier builder are discarded.
                get { return this.valuesBuilder ??= this.CreateSequenceBuilder(this.values); }
            }

            public Sequence<TdCompressConstant,SqlComma> Values
            {
                get { return this.values; }
                // A null value is not checked here. For a new node, an ArgumentNullException
                // raised while building is converted in BuildImpl.
                set
                {
                    this.values = value;
                    this.SetModified();
                    this.valuesBuilder = null;
                }
            }

            /// <summary>
            /// With an origin the result is a Copy in which a null values argument keeps the
            /// origin's Values. For example, a builder created from a node and never edited still
            /// holds the origin's sequence, so it yields a copy with the same list.
            /// </summary>
            protected override TdCompressConstantSequence BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Trying to update a node.
                    var origin = (TdCompressConstantSequence)this.Origin;
                    return origin.Copy(
                        values: this.valuesBuilder?.Build() ?? values
                        , trackerTokenSource: CopyTrackerToken
                        );
                }

                // Create a new node.
                try
                {
                    // Only values and comments are passed, so the builder supplies no punctuators
                    // to this call.
                    return TdEmit.Instance.CompressConstantSequence(
                        values: this.valuesBuilder?.Build() ?? values
                        , comments: this.Comments
                        );
                }
                catch (System.ArgumentNullException e)
                {
                    // A missing required member reported during creation is rethrown as the
                    // exception GetMissingMemberException builds.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
