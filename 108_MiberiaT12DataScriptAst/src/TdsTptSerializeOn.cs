/*
 * Defines a syntax node made of two keywords followed by column names, which are either a single
 * access or a parenthesized name sequence, and connects it to the AST framework. The internal
 * constructors check for null members through MemberValidation and then hand off to protected
 * constructors that store the members. The error constructors carry only a location or raw text.
 * GetSlot and SlotCount expose the three children by index, and Copy and Replace rebuild the node
 * through TdsEmit. The nested Serializer writes and reads the children in one fixed order, and
 * Builder lets callers swap ColumnNames and build a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptSerializeOn : TdsCompound, ITptAst
    {
        public readonly TdsKeyword Serialize;
        public readonly TdsKeyword On;
        /// <summary>
        /// Holds one of two alternatives. The value counts as missing when its Value is null, and
        /// Copy treats a Kind of 0 as "not supplied".
        /// </summary>
        public readonly Choice<TdsSingleAccess, TdsParenthesizedNameSequence> ColumnNames;

        public const string NodeName = "TptSerializeOn";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key so that serialized data can be matched to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723739270370L;

        #region Constructors
        /// <summary>
        /// MemberValidation either returns true or throws, so the default branch is never taken.
        /// The conditional exists only so that validation runs inside the constructor initializer,
        /// before any base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptSerializeOn(TdsKeyword serialize, TdsKeyword on, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames)
            : this(MemberValidation(serialize, on, columnNames) ? serialize : default(TdsKeyword), on, columnNames, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword serialize, TdsKeyword on, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames)
        {
            // Checks the members in declaration order and reports only the first null one. For
            // example, if both on and columnNames are null, the exception's parameter name is
            // "On".
            var _memberValidationName =   serialize is null ? "Serialize"
                                        : on is null ? "On"
                                        :   columnNames.Value is null ? "ColumnNames"
                                        :  default(string);
            if (_memberValidationName != null)
            {
                throw new ArgumentNullException(_memberValidationName, "TdsTptSerializeOn must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without any null check. The unused int parameter only keeps this
        /// overload apart from the validating one; Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSerializeOn(TdsKeyword serialize, TdsKeyword on, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames, int __filler)
            : base(0)
        {
            this.Serialize = serialize;
            this.On = on;
            this.ColumnNames = columnNames;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptSerializeOn(TdsKeyword serialize, TdsKeyword on, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(serialize, on, columnNames) ? serialize : default(TdsKeyword), on, columnNames)
        {
        }

        /// <summary>
        /// Same as the unchecked store above, but records the source location and marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSerializeOn(ref LocationInfo locationInfo, TdsKeyword serialize, TdsKeyword on, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames)
            : base(ref locationInfo, false)
        {
            this.Serialize = serialize;
            this.On = on;
            this.ColumnNames = columnNames;
        }

        /// <summary>
        /// Leaves all three members null; whether the node is an error depends on the caller's
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSerializeOn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it and all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptSerializeOn(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError set to true, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptSerializeOn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptSerializeOn(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.TptSerializeOn;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order 0, 1, 2 matches SlotCount and the order in Serializer.WriteChildren.
            // ColumnNames fills the slot itself because the slot may hold either alternative.
            switch (index)
            {
                case 0: return slot.Fill(Serialize);
                case 1: return slot.Fill(On);
                case 2: return ColumnNames.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptSerializeOn, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdsTptSerializeOn Copy(Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Serialize and On are always reused. An omitted columnNames argument is default, with
            // Kind 0, so it keeps the current ColumnNames.
            var _copy = TdsEmit.Instance.CreateTptSerializeOn(Serialize, On, columnNames.Kind == 0 ? ColumnNames : columnNames);
            TrackCopy(_copy, trackerTokenSource);
            return _copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including whichever alternative ColumnNames holds, passes through the
            // replacer before a new node is emitted.
            return TdsEmit.Instance.CreateTptSerializeOn(ctx.Apply<TdsKeyword>(Serialize), ctx.Apply<TdsKeyword>(On), ctx.Apply<TdsSingleAccess, TdsParenthesizedNameSequence>(ColumnNames));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptSerializeOn, Builder>
        {
            protected override TdsTptSerializeOn CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptSerializeOn(ref location);
            }

            protected override TdsTptSerializeOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptSerializeOn(text);
            }

            public override Builder CreateBuilder(TdsTptSerializeOn node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptSerializeOn>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: Serialize, On, then
            /// ColumnNames.
            /// </summary>
            protected override void WriteChildren(TdsTptSerializeOn node, SerializerContext ctx)
            {
                ctx.Write(node.Serialize);
                ctx.Write(node.On);
                node.ColumnNames.Serialize(ctx);
            }

            protected override TdsTptSerializeOn CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the write order. The
                // unchecked constructor is used, and a type mismatch in the stream causes an
                // InvalidCastException from the casts.
                return new TdsTptSerializeOn((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), Choice<TdsSingleAccess, TdsParenthesizedNameSequence>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptSerializeOn>
        {
            /// <summary>
            /// Holds the last assigned or built column names. Only this member can be changed
            /// through the builder.
            /// </summary>
            private Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames;
            /// <summary>
            /// Created lazily from columnNames and discarded whenever ColumnNames is assigned.
            /// </summary>
            private ChoiceBuilder<TdsSingleAccess, TdsParenthesizedNameSequence> columnNamesBuilder;

            /// <summary>
            /// When an origin is given, its ColumnNames become the starting value, and the keywords
            /// are later taken from the origin by Copy.
            /// </summary>
            public Builder(TdsTptSerializeOn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.columnNames = origin.ColumnNames;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.TptSerializeOn;
                }
            }

            public ChoiceBuilder<TdsSingleAccess, TdsParenthesizedNameSequence> ColumnNamesBuilder
            {
                get
                {
                    return columnNamesBuilder ?? (columnNamesBuilder = CreateChoiceBuilder<TdsSingleAccess, TdsParenthesizedNameSequence>(columnNames));
                }
            }

            public Choice<TdsSingleAccess, TdsParenthesizedNameSequence> ColumnNames
            {
                get
                {
                    return columnNames;
                }
                set
                {
                    // A null Value is rejected only when there is no origin to copy from.
                    if (Origin == null)
                    {
                        if (value.Value == null) throw new System.ArgumentNullException("value", "ColumnNames value can't be null.");
                    }

                    columnNames = value;
                    SetModified();
                    // Dropping the builder makes a later Build use this assigned value instead of
                    // a stale nested builder.
                    columnNamesBuilder = null;
                }
            }
            protected override TdsTptSerializeOn BuildImpl()
            {
                if (Origin != null)
                {
                    var _origin = Origin;
                    // If a nested builder exists, its result is built and also stored back into
                    // columnNames, so the ColumnNames getter then reflects it.
                    var _columnNamesValue = columnNamesBuilder == null ? columnNames : columnNames = columnNamesBuilder.Build();
                    return _origin.Copy(columnNames: _columnNamesValue, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the column names and Comments are passed to TdsEmit.
                    return TdsEmit.Instance.TptSerializeOn(columnNamesBuilder == null ? columnNames : columnNames = columnNamesBuilder.Build(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member from emission is turned into the framework's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
