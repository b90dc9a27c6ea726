/*
 * Represents a parsed DISABLE column-definition option as an immutable syntax node with a required
 * Disable keyword and optional Novalidate and RelyOrNorely children. The internal constructors
 * null-check Disable before the field-setting constructors run. The other constructors produce the
 * error nodes that NodeFactory hands out. Generic tree code reaches the children through GetSlot
 * in a fixed order, and the nested Serializer writes and reads them in that same order. Copy,
 * Replace and the nested Builder each produce a new node through HvEmit instead of changing this
 * one.
 */
namespace Miberia.Hv.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;

    public class HvDisableOption : HvEnableOrDisable
    {
        public readonly HvKeyword Disable;

        public readonly Option<HvKeyword> Novalidate;

        public readonly Option<SqlRelyNorelyKeyword> RelyOrNorely;

        /// <summary>
        /// MemberValidation runs while the arguments to the chained constructor are evaluated, so a
        /// null Disable throws before any field is set. Because it only ever returns true, the
        /// conditional always passes disable on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvDisableOption([AllowNull] HvKeyword disable, Option<HvKeyword> novalidate, Option<SqlRelyNorelyKeyword> relyOrNorely) : this(MemberValidation(disable) ? disable! : null!, novalidate, relyOrNorely, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation([NotNull] HvKeyword? disable)
        {
            if (disable is null)
            {
                throw new ArgumentNullException("Disable", $"{nameof(HvDisableOption)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int parameter only gives this unchecked constructor a signature distinct
        /// from the validating internal one with the same first three parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDisableOption(HvKeyword disable, Option<HvKeyword> novalidate, Option<SqlRelyNorelyKeyword> relyOrNorely, int __filler) : base(0)
        {
            this.Disable = disable;
            this.Novalidate = novalidate;
            this.RelyOrNorely = relyOrNorely;
        }

        [ExcludeFromCodeCoverage]
        internal HvDisableOption([AllowNull] HvKeyword disable, Option<HvKeyword> novalidate, Option<SqlRelyNorelyKeyword> relyOrNorely, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(disable) ? disable! : null!, novalidate, relyOrNorely)
        {
        }

        /// <summary>
        /// Passes isError false, unlike the location-only constructor that NodeFactory uses for
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDisableOption(ref LocationInfo locationInfo, HvKeyword disable, Option<HvKeyword> novalidate, Option<SqlRelyNorelyKeyword> relyOrNorely) : base(ref locationInfo, false)
        {
            this.Disable = disable;
            this.Novalidate = novalidate;
            this.RelyOrNorely = relyOrNorely;
        }

        [ExcludeFromCodeCoverage]
        protected HvDisableOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvDisableOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvDisableOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvDisableOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.DisableOption;

        /// <summary>
        /// Slots 0 to 2 are Disable, Novalidate and RelyOrNorely in that order. The optional
        /// children fill their slot through Option.Fill, and any other index throws, so SlotCount
        /// must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Disable);
                case 1:
                    return Novalidate.Fill(ref slot);
                case 2:
                    return RelyOrNorely.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        public const string NodeName = "DisableOption";

        /// <summary>
        /// Created on the first read of Factory and cached for later reads.
        /// </summary>
        private static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<HvDisableOption, Builder> Factory => HvDisableOption.factory ?? (HvDisableOption.factory = new NodeFactory());

        private const long uniqueKey = 639276723729369663L;

        /// <summary>
        /// A null argument keeps the current child, while novalidate true inserts the Novalidate
        /// keyword and false drops it. For example, Copy(novalidate: false) on a node with
        /// NOVALIDATE yields one without it, and Copy() reproduces all three children. Disable is
        /// always reused, and the result is passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvDisableOption Copy(bool? novalidate = null, RelyNorelyKeyword? relyOrNorely = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = HvEmit.Instance.CreateDisableOption(Disable, novalidate == null ? Novalidate : novalidate.Value ? (HvKeyword)Keyword.Novalidate : Option.Empty, relyOrNorely == null ? RelyOrNorely : (SqlRelyNorelyKeyword)relyOrNorely.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the optional ones included, goes through the replacer context, so
            // replacements below this node appear in the newly emitted node.
            return HvEmit.Instance.CreateDisableOption(ctx.Apply(Disable), ctx.Apply(Novalidate), ctx.Apply(RelyOrNorely));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<HvDisableOption, Builder>
        {
            protected override HvDisableOption CreateErrorNode(ref LocationInfo location)
            {
                return new HvDisableOption(ref location);
            }

            protected override HvDisableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvDisableOption(text);
            }

            public override Builder CreateBuilder(HvDisableOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvDisableOption>
        {
            public override long Key => HvDisableOption.uniqueKey;

            /// <summary>
            /// CreateObject reads the children back positionally, so this write order must match
            /// its read order.
            /// </summary>
            protected override void WriteChildren(HvDisableOption node, SerializerContext ctx)
            {
                ctx.Write(node.Disable);
                node.Novalidate.Serialize(ctx);
                node.RelyOrNorely.Serialize(ctx);
            }

            protected override HvDisableOption CreateObject(SerializerContext ctx)
            {
                return new HvDisableOption((HvKeyword)ctx.Read()!, Option<HvKeyword>.Read(ctx), Option<SqlRelyNorelyKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvDisableOption>
        {
            /// <summary>
            /// Null means the setting was not given. The constructor sets it to true when the
            /// origin has Novalidate and leaves it null otherwise, which Copy treats as keeping the
            /// origin's empty option.
            /// </summary>
            bool? novalidate;

            RelyNorelyKeyword? relyOrNorely;

            public Builder(HvDisableOption? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Novalidate.HasValue)
                    {
                        novalidate = origin.Novalidate.HasValue;
                    }
                    if (origin.RelyOrNorely.HasValue)
                    {
                        // The keyword's Kind is cast to the RelyNorelyKeyword enum so BuildImpl
                        // can hand it to Copy, which converts it back to a SqlRelyNorelyKeyword.
                        relyOrNorely = (RelyNorelyKeyword)origin.RelyOrNorely.Value.Kind;
                    }
                }
            }

            public override int TypeId => HvConstants.DisableOption;

            public bool? Novalidate
            {
                get => novalidate;
                // Each setter marks the builder modified, and assigning null returns the setting
                // to keeping the origin's value.
                set
                {
                    novalidate = value;
                    SetModified();
                }
            }

            public RelyNorelyKeyword? RelyOrNorely
            {
                get => relyOrNorely;
                set
                {
                    relyOrNorely = value;
                    SetModified();
                }
            }

            protected override HvDisableOption BuildImpl()
            {
                // With an origin, its Disable keyword is reused and only the two settings are
                // applied. Without one, HvEmit builds the node from the settings and the collected
                // Comments, and any ArgumentNullException it throws is rethrown through
                // GetMissingMemberException.
                if (Origin is not null)
                {
                    return Origin.Copy(novalidate, relyOrNorely, CopyTrackerToken);
                }
                try
                {
                    return HvEmit.Instance.DisableOption(novalidate, relyOrNorely, Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
