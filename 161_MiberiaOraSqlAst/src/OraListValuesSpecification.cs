/*
 * Models an optionally parenthesised sequence of OraNullOrLiteral items separated by SqlComma as a
 * node in the Oracle SQL tree. Only the sequence is required: the validating constructors throw
 * when it is null, while the int-tagged overload used by deserialization skips that check. GetSlot
 * and the serializer both handle the children in the order Lpar, Values, Rpar. The nested Builder
 * keeps parentheses as nullable flags and holds the sequence either directly or through a lazily
 * created SequenceBuilder. It then produces a node through Copy when editing an existing one, and
 * through OraEmit otherwise.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraListValuesSpecification : OraCompound
    {
        /// <summary>
        /// Only Values is checked, and only against null, so an empty sequence passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraNullOrLiteral, SqlComma> values)
        {
            string memberValidationError = values == null ? nameof(Values) : null;
            if (memberValidationError != null)
            {
                throw new ArgumentNullException(memberValidationError, "OraListValuesSpecification must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// MemberValidation runs in the initializer and returns true or throws, so lpar is always
        /// forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraListValuesSpecification(Option<SqlPunctuator> lpar, Sequence<OraNullOrLiteral, SqlComma> values, Option<SqlPunctuator> rpar) : this(MemberValidation(values) ? lpar : default, values, rpar, 0) { }

        /// <summary>
        /// Location-aware form of the same check; it chains to the non-error location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraListValuesSpecification(Option<SqlPunctuator> lpar, Sequence<OraNullOrLiteral, SqlComma> values, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(values) ? lpar : default, values, rpar) { }

        /// <summary>
        /// Assigns without validation; the int parameter only distinguishes this overload, which
        /// CreateObject uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraListValuesSpecification(Option<SqlPunctuator> lpar, Sequence<OraNullOrLiteral, SqlComma> values, Option<SqlPunctuator> rpar, int _) : base(0)
        {
            Lpar = lpar;
            Values = values;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraListValuesSpecification(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Sequence<OraNullOrLiteral, SqlComma> values, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Values = values;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraListValuesSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; the members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraListValuesSpecification(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraListValuesSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraListValuesSpecification(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ListValuesSpecification;

        /// <summary>
        /// Slot 1 is filled from the whole separated sequence; any index above 2 throws, in line
        /// with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Lpar.Fill(ref slot);
                case 1:
                    return Values.Fill(ref slot);
                case 2:
                    return Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<OraListValuesSpecification, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Null arguments keep the current members. Because of values ?? Values, passing null keeps
        /// the existing sequence, so Copy cannot clear it. For parentheses, true emits a new
        /// punctuator and false drops it. Example: Copy(rpar: true) on a node without Rpar returns
        /// one with a closing parenthesis and the same Lpar and Values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraListValuesSpecification Copy(bool? lpar = null, Sequence<OraNullOrLiteral, SqlComma> values = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateListValuesSpecification(
                lpar != null ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar,
                values ?? Values,
                rpar != null ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar
                );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context before the node is re-emitted.
            return OraEmit.Instance.CreateListValuesSpecification(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<OraNullOrLiteral, SqlComma>(Values), ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraListValuesSpecification, Builder>
        {
            protected override OraListValuesSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new OraListValuesSpecification(ref location);
            }

            protected override OraListValuesSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraListValuesSpecification(text);
            }

            public override Builder CreateBuilder(OraListValuesSpecification node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraListValuesSpecification>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Must stay in the same order as the reads in CreateObject: Lpar, Values, Rpar.
            /// </summary>
            protected override void WriteChildren(OraListValuesSpecification node, SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                node.Values.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override OraListValuesSpecification CreateObject(SerializerContext ctx)
            {
                // Passing 0 selects the constructor that skips the null check.
                return new OraListValuesSpecification(
                Option<SqlPunctuator>.Read(ctx)
                , Sequence<OraNullOrLiteral, SqlComma>.Read(ctx)
                , Option<SqlPunctuator>.Read(ctx)
                , 0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraListValuesSpecification>
        {
            /// <summary>
            /// Only a parenthesis that is present sets its flag to true. A missing one leaves null,
            /// which Copy reads as keeping the origin's value.
            /// </summary>
            public Builder(OraListValuesSpecification origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue)
                    {
                        lpar = origin.Lpar.HasValue;
                    }

                    values = origin.Values;
                    if (origin.Rpar.HasValue)
                    {
                        rpar = origin.Rpar.HasValue;
                    }
                }
            }

            public override int TypeId => OraConstants.ListValuesSpecification;

            bool? lpar;

            public bool? Lpar
            {
                get => lpar;
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            Zenletia.Common.AST.Sequence<OraNullOrLiteral, SqlComma> values;

            SequenceBuilder<OraNullOrLiteral, SqlComma> valuesBuilder;

            /// <summary>
            /// Created on demand from the current values; assigning Values discards it.
            /// </summary>
            public SequenceBuilder<OraNullOrLiteral, SqlComma> ValuesBuilder => valuesBuilder ?? (valuesBuilder = CreateSequenceBuilder(values));

            /// <summary>
            /// The setter accepts null. With an origin, Copy then keeps the origin's sequence;
            /// without one, emitting may throw the ArgumentNullException caught in BuildImpl.
            /// </summary>
            public Zenletia.Common.AST.Sequence<OraNullOrLiteral, SqlComma> Values
            {
                get => values;
                set
                {
                    values = value;
                    SetModified();
                    valuesBuilder = null;
                }
            }

            bool? rpar;

            public bool? Rpar
            {
                get => rpar;
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            protected override OraListValuesSpecification BuildImpl()
            {
                if (Origin != null)
                {
                    // A pending sequence builder takes precedence over the values field; the built
                    // sequence is not written back to values.
                    return Origin.Copy(lpar, valuesBuilder?.Build() ?? values, rpar, CopyTrackerToken);
                }

                try
                {
                    // Comments collected on the builder are passed to the emitter along with the
                    // flags and the sequence.
                    return OraEmit.Instance.ListValuesSpecification(lpar, valuesBuilder?.Build() ?? values, rpar, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }


        public readonly Option<SqlPunctuator> Lpar;
        /// <summary>
        /// Required sequence of OraNullOrLiteral items, with SqlComma separators between them.
        /// </summary>
        public readonly Sequence<OraNullOrLiteral, SqlComma> Values;
        public readonly Option<SqlPunctuator> Rpar;

        public const string NodeName = "ListValuesSpecification";
        /// <summary>
        /// Backing cache for the Factory property.
        /// </summary>
        static NodeFactory factory;
        const long uniqueKey = 639276723778837219L;
    }
}
