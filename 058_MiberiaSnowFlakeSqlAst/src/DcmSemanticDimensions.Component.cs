/*
 * Defines the clause node for a parenthesized list of semantic dimensions. The node holds a
 * leading identifier, an opening punctuator, a comma-separated sequence of dimension entries and a
 * closing punctuator. The internal constructors reject null members. Slot enumeration,
 * serialization and replacement all follow that same member order, with the sequence handling its
 * own filling and serialization. The nested Builder can change the identifier and the item
 * sequence, either as a whole value or through a lazily created sequence builder. Builds go
 * through Copy when there is an origin node, and through SfEmit otherwise.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;
using JsPunctuator = Zenletia.JavaScript.AST.Punctuator;
using JsOperator = Zenletia.JavaScript.AST.Operator;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDcmSemanticDimensions: SfDcmClause
    {
        public readonly SqlIdent Dimensions;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Items are the dimension entries with their separating commas, kept as one sequence
        /// member.
        /// </summary>
        public readonly Sequence<SfDcmSemanticDimension, SqlComma> Items;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "DcmSemanticDimensions";



        /// <summary>
        /// Validation runs inside the initializer, so a null member throws ArgumentNullException
        /// before any field is set.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SfDcmSemanticDimensions(SqlIdent dimensions, SqlPunctuator lpar, Sequence<SfDcmSemanticDimension, SqlComma> items, SqlPunctuator rpar) : this((MemberValidation(dimensions, lpar, items, rpar) ? dimensions : null), lpar, items, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlIdent dimensions, SqlPunctuator lpar, Sequence<SfDcmSemanticDimension, SqlComma> items, SqlPunctuator rpar)
        {
            // Only the first null member is reported, in the order Dimensions, Lpar, Items, Rpar.
            string paramMissing =
                (dimensions is null ? nameof(Dimensions) :
                lpar is null ? nameof(Lpar) :
                items is null ? nameof(Items) :
                rpar is null ? nameof(Rpar) : null);

            return paramMissing is null ? true :
                throw new ArgumentNullException(paramMissing, $"{nameof(SfDcmSemanticDimensions)} must not contain null members.");
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; the serializer
        /// passes 0 to reach it without checks.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmSemanticDimensions(
            SqlIdent dimensions,
            SqlPunctuator lpar,
            Sequence<SfDcmSemanticDimension, SqlComma> items,
            SqlPunctuator rpar, int __filler): base(0)
        {
            Dimensions = dimensions;
            Lpar = lpar;
            Items = items;
            Rpar = rpar;
                    }


        [ExcludeFromCodeCoverage()]
        internal SfDcmSemanticDimensions(SqlIdent dimensions, SqlPunctuator lpar, Sequence<SfDcmSemanticDimension, SqlComma> items, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(dimensions, lpar, items, rpar) ? dimensions : null), lpar, items, rpar)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SfDcmSemanticDimensions(
            ref LocationInfo locationInfo,
            SqlIdent dimensions,
            SqlPunctuator lpar,
            Sequence<SfDcmSemanticDimension, SqlComma> items,
            SqlPunctuator rpar): base(ref locationInfo, false)
        {
            Dimensions = dimensions;
            Lpar = lpar;
            Items = items;
            Rpar = rpar;
                    }

        /// <summary>
        /// This constructor and the ones below create error nodes whose members all stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SfDcmSemanticDimensions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SfDcmSemanticDimensions(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SfDcmSemanticDimensions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        
        [ExcludeFromCodeCoverage()]
        protected SfDcmSemanticDimensions(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType => SfConstants.DcmSemanticDimensions;

        /// <summary>
        /// Index 0 gives Dimensions and index 3 gives Rpar; index 4 or above throws, matching
        /// SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Dimensions);
                case 1: return slot.Fill(Lpar);
                // The sequence fills the slot itself instead of being passed to slot.Fill as a
                // single member.
                case 2: return Items.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount => 4;


        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDcmSemanticDimensions>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Items are written by the sequence's own Serialize, and CreateObject reads them back
            /// with Sequence.Read at the same position. Any change to this order must be made in
            /// both places.
            /// </summary>
            protected override void WriteChildren(SfDcmSemanticDimensions node, SerializerContext ctx)
            {
                ctx.Write(node.Dimensions);
                ctx.Write(node.Lpar);
                node.Items.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SfDcmSemanticDimensions CreateObject(SerializerContext ctx)
            {
                return new SfDcmSemanticDimensions(
                    (SqlIdent)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SfDcmSemanticDimension, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639301963484096098L;

        [ExcludeFromCodeCoverage()]
        public static Factory<SfDcmSemanticDimensions, Builder> Factory
        {
            // The factory is created on first access and then reused.
            get => factory ?? (factory = new NodeFactory());
        }


        private static NodeFactory factory;

        /// <summary>
        /// Null arguments keep the current values, and the parentheses are always reused. For
        /// example, Copy(items: x) keeps Dimensions, Lpar and Rpar and uses x.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SfDcmSemanticDimensions Copy(
            SqlIdent dimensions = null,
            Sequence<SfDcmSemanticDimension, SqlComma> items = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateDcmSemanticDimensions(
                dimensions: dimensions ?? this.Dimensions,
                lpar: this.Lpar,
                items: items ?? this.Items,
                rpar: this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }


        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four members go through the replacer, including both punctuators.
            return SfEmit.Instance.CreateDcmSemanticDimensions(ctx.Apply(Dimensions), ctx.Apply(Lpar), ctx.Apply(Items), ctx.Apply(Rpar));
        }



        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SfDcmSemanticDimensions, Builder>
        {
            protected override SfDcmSemanticDimensions CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmSemanticDimensions(ref location);
            }

            protected override SfDcmSemanticDimensions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmSemanticDimensions(text);
            }

            public override Builder CreateBuilder(SfDcmSemanticDimensions node)
            {
                return new Builder(node);
            }
        }



        /// <summary>
        /// Holds the identifier and the items as plain fields plus an optional sequence builder.
        /// When both an items value and a sequence builder exist, the sequence builder takes
        /// precedence at build time.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder: CompoundBuilder<SfDcmSemanticDimensions>
        {
            private SqlIdent dimensions;
            private Sequence<SfDcmSemanticDimension, SqlComma> items;
            private SequenceBuilder<SfDcmSemanticDimension, SqlComma> itemsBuilder;
        



            public Builder(SfDcmSemanticDimensions origin = null): base(origin)
            {
                if (origin is not null)
                {
                    dimensions = origin.Dimensions;
                    items = origin.Items;
                }
            }

            public override int TypeId => SfConstants.DcmSemanticDimensions;



            public SqlIdent Dimensions
            {
                get => dimensions;
                // Null is accepted only when there is an origin node, and then it means keep the
                // origin's identifier, because Copy replaces a null with this.Dimensions.
                set
                {
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "Dimensions value can't be null.");
                    }
                    dimensions = value;
                    SetModified();
                }
            }


            /// <summary>
            /// The sequence builder starts from the items value held at first access; edits made
            /// through it are used instead of the items field when building.
            /// </summary>
            public SequenceBuilder<SfDcmSemanticDimension, SqlComma> ItemsBuilder =>
                itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder<SfDcmSemanticDimension, SqlComma>(items));

            public Sequence<SfDcmSemanticDimension, SqlComma> Items
            {
                get => items;
                // Assigning Items drops any existing sequence builder, so earlier edits made
                // through ItemsBuilder are lost and the assigned sequence is built.
                set
                {
                    items = value;
                    SetModified();
                    itemsBuilder = null;
                }
            }

            
            /// <summary>
            /// Items come from the sequence builder when one exists, otherwise from the items
            /// field.
            /// </summary>
            protected override SfDcmSemanticDimensions BuildImpl()
            {
                if (Origin is not null)
                {
                    // Null values fall back to the origin inside Copy, so a builder made from an
                    // origin rebuilds the original clause unless changed.
                    return Origin.Copy(dimensions, itemsBuilder?.Build() ?? items, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, an ArgumentNullException raised by the emitter, for
                        // example for unset items, is rethrown through GetMissingMemberException.
                        return SfEmit.Instance.DcmSemanticDimensions(dimensions, itemsBuilder?.Build() ?? items, Comments);
                    }
                    catch (ArgumentNullException x)
                    {
                        throw GetMissingMemberException(x);
                    }
                }
            }
        }
    }
}
