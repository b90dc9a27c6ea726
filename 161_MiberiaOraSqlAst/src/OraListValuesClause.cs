/*
 * Models a syntax node holding a required keyword, optional opening and closing parentheses, and a
 * child that is either an OraListValues or a single SqlKeyword. The validating constructors reject
 * a null keyword or child. The constructors taking an int or an error flag assign members without
 * that check, for deserialization and error recovery. GetSlot, WriteChildren and CreateObject all
 * walk the children in the same order (Values, Lpar, ListValue, Rpar), so they must stay aligned.
 * The nested Builder records parentheses as nullable flags and rebuilds through Copy for an
 * existing node, or through OraEmit for a new one.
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
    public class OraListValuesClause : OraCompound
    {
        /// <summary>
        /// Validation runs inside the initializer; MemberValidation either throws or returns true,
        /// so the conditional always forwards values and its null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraListValuesClause(SqlKeyword values, Option<SqlPunctuator> lpar, Choice<OraListValues, SqlKeyword> listValue, Option<SqlPunctuator> rpar) : this(MemberValidation(values, listValue) ? values : null, lpar, listValue, rpar, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first missing required member, checking Values
        /// before ListValue; Lpar and Rpar may be empty. It returns a bool only so it can sit
        /// inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword values, Choice<OraListValues, SqlKeyword> listValue)
        {
            string memberValidationError = values == null ? nameof(Values) : listValue.Value == null ? nameof(ListValue) : null;
            if (memberValidationError != null)
            {
                throw new ArgumentNullException(memberValidationError, "OraListValuesClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter only selects this overload, which assigns members without
        /// validation; CreateObject in the serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraListValuesClause(SqlKeyword values, Option<SqlPunctuator> lpar, Choice<OraListValues, SqlKeyword> listValue, Option<SqlPunctuator> rpar, int _) : base(0)
        {
            Values = values;
            Lpar = lpar;
            ListValue = listValue;
            Rpar = rpar;
        }

        /// <summary>
        /// Same null check as the first constructor, but the chained constructor also records the
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraListValuesClause(SqlKeyword values, Option<SqlPunctuator> lpar, Choice<OraListValues, SqlKeyword> listValue, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(values, listValue) ? values : null, lpar, listValue, rpar)
        {
        }

        /// <summary>
        /// Passes false as isError to the base, so this is a normal node carrying location data,
        /// and assigns the members unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraListValuesClause(ref LocationInfo locationInfo, SqlKeyword values, Option<SqlPunctuator> lpar, Choice<OraListValues, SqlKeyword> listValue, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            Values = values;
            Lpar = lpar;
            ListValue = listValue;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraListValuesClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraListValuesClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; no member is assigned, so Values stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraListValuesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraListValuesClause(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ListValuesClause;

        /// <summary>
        /// Maps a child index to a member in source order; any index outside 0 to 3 throws,
        /// matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Values);
                case 1:
                    return Lpar.Fill(ref slot);
                case 2:
                    return ListValue.Fill(ref slot);
                case 3:
                    return Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// The factory is created on first access and then cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraListValuesClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Arguments left at their defaults keep this node's members. A null bool keeps the
        /// existing parenthesis, true inserts a new Lpar or Rpar punctuator, and false removes it.
        /// A default Choice has the default Kind, so ListValue is kept. Values has no parameter and
        /// is always carried over. For example, Copy(lpar: false) returns the same clause without
        /// its opening parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraListValuesClause Copy(bool? lpar = null, Choice<OraListValues, SqlKeyword> listValue = default, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateListValuesClause(
                Values,
                lpar != null ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar,
                listValue.Kind != default ? listValue : ListValue,
                rpar != null ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar
                );
            // Registers the result as a copy of this node through the token source, which may be
            // null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, and the node is then re-emitted
            // through CreateListValuesClause.
            return OraEmit.Instance.CreateListValuesClause(ctx.Apply<SqlKeyword>(Values), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<OraListValues, SqlKeyword>(ListValue), ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraListValuesClause, Builder>
        {
            protected override OraListValuesClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraListValuesClause(ref location);
            }

            protected override OraListValuesClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraListValuesClause(text);
            }

            public override Builder CreateBuilder(OraListValuesClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover it without
        /// explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraListValuesClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraListValuesClause node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
                node.Lpar.Serialize(ctx);
                node.ListValue.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override OraListValuesClause CreateObject(SerializerContext ctx)
            {
                // Uses the int-tagged constructor, so a node read back is not checked for null
                // members.
                return new OraListValuesClause(
                (SqlKeyword)ctx.Read()
                , Option<SqlPunctuator>.Read(ctx)
                , Choice<OraListValues, SqlKeyword>.Read(ctx)
                , Option<SqlPunctuator>.Read(ctx)
                , 0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraListValuesClause>
        {
            /// <summary>
            /// A parenthesis flag is set to true only when the origin has that punctuator.
            /// Otherwise it stays null, which Copy treats as keeping the origin's empty value.
            /// </summary>
            public Builder(OraListValuesClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue)
                    {
                        lpar = origin.Lpar.HasValue;
                    }

                    listValue = origin.ListValue;
                    if (origin.Rpar.HasValue)
                    {
                        rpar = origin.Rpar.HasValue;
                    }
                }
            }

            public override int TypeId => OraConstants.ListValuesClause;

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

            Zenletia.Common.AST.Choice<OraListValues, SqlKeyword> listValue;

            ChoiceBuilder<OraListValues, SqlKeyword> listValueBuilder;

            /// <summary>
            /// Created lazily from the current listValue; the ListValue setter discards it so an
            /// older builder cannot override a newly assigned choice.
            /// </summary>
            public ChoiceBuilder<OraListValues, SqlKeyword> ListValueBuilder => listValueBuilder ?? (listValueBuilder = CreateChoiceBuilder(listValue));

            public Zenletia.Common.AST.Choice<OraListValues, SqlKeyword> ListValue
            {
                get => listValue;
                set
                {
                    // Null is rejected only for builders without an origin; with an origin the
                    // value is accepted and handed to Copy.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "ListValue value can't be null.");
                    }

                    listValue = value;
                    SetModified();
                    listValueBuilder = null;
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

            protected override OraListValuesClause BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, pending edits are applied as a copy, keeping Values and
                    // every member not changed. Building the nested choice also stores the result
                    // back into listValue.
                    return Origin.Copy(lpar, listValueBuilder != null ? listValue = listValueBuilder.Build() : listValue, rpar, CopyTrackerToken);
                }

                try
                {
                    var node = OraEmit.Instance;
                    // Without an origin, a new node is emitted from the builder's choice, flags
                    // and Comments; this call takes no Values argument.
                    return node.ListValuesClause(listValueBuilder != null ? listValue = listValueBuilder.Build() : listValue, lpar, rpar, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised by missing required members is rethrown as
                    // the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }


        /// <summary>
        /// Required keyword; it is non-null on nodes made through the validating constructors.
        /// </summary>
        public readonly SqlKeyword Values;
        public readonly Option<SqlPunctuator> Lpar;
        /// <summary>
        /// Required child, either an OraListValues or a single SqlKeyword.
        /// </summary>
        public readonly Choice<OraListValues, SqlKeyword> ListValue;
        public readonly Option<SqlPunctuator> Rpar;

        public const string NodeName = "ListValuesClause";
        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723778835578L;
    }
}
