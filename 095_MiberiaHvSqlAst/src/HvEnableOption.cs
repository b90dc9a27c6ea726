/*
 * Represents a parsed ENABLE column-definition option as an immutable syntax node with one
 * required Enable keyword. The validating internal constructors reject a null keyword before the
 * field-setting constructors run, and the other constructors produce error nodes for NodeFactory.
 * GetSlot exposes the keyword as slot 0, and the Serializer writes and reads just that child.
 * Copy, Replace and the nested Builder each create new nodes through HvEmit.
 */
namespace Miberia.Hv.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;

    public class HvEnableOption : HvEnableOrDisable
    {
        public readonly HvKeyword Enable;

        /// <summary>
        /// MemberValidation is evaluated within the chained call's arguments, so a null enable
        /// throws an ArgumentNullException naming Enable before the node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvEnableOption([AllowNull] HvKeyword enable) : this(MemberValidation(enable) ? enable! : null!, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation([NotNull] HvKeyword? enable)
        {
            if (enable is null)
            {
                throw new ArgumentNullException("Enable", $"{nameof(HvEnableOption)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked constructor from the validating one that
        /// takes a single keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvEnableOption(HvKeyword enable, int __filler) : base(0)
        {
            this.Enable = enable;
        }

        [ExcludeFromCodeCoverage]
        internal HvEnableOption([AllowNull] HvKeyword enable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(enable) ? enable! : null!)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvEnableOption(ref LocationInfo locationInfo, HvKeyword enable) : base(ref locationInfo, false)
        {
            this.Enable = enable;
        }

        [ExcludeFromCodeCoverage]
        protected HvEnableOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvEnableOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvEnableOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvEnableOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.EnableOption;

        /// <summary>
        /// Index 0 is the only valid slot, matching a SlotCount of 1, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Enable);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        public const string NodeName = "EnableOption";

        /// <summary>
        /// Created on the first read of Factory and then cached.
        /// </summary>
        private static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<HvEnableOption, Builder> Factory => HvEnableOption.factory ?? (HvEnableOption.factory = new NodeFactory());

        private const long uniqueKey = 639276723729372664L;

        /// <summary>
        /// Copy has nothing to override, so the copy is a fresh node around the same Enable
        /// keyword, passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvEnableOption Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = HvEmit.Instance.CreateEnableOption(Enable);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Enable passes through the replacer context, so a substituted keyword ends up in the
            // new node.
            return HvEmit.Instance.CreateEnableOption(ctx.Apply(Enable));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<HvEnableOption, Builder>
        {
            protected override HvEnableOption CreateErrorNode(ref LocationInfo location)
            {
                return new HvEnableOption(ref location);
            }

            protected override HvEnableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvEnableOption(text);
            }

            public override Builder CreateBuilder(HvEnableOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvEnableOption>
        {
            public override long Key => HvEnableOption.uniqueKey;

            protected override void WriteChildren(HvEnableOption node, SerializerContext ctx)
            {
                ctx.Write(node.Enable);
            }

            protected override HvEnableOption CreateObject(SerializerContext ctx)
            {
                // Reads back the single child that WriteChildren wrote. It goes through the
                // unchecked constructor, so MemberValidation is not applied here.
                return new HvEnableOption((HvKeyword)ctx.Read()!, 0);
            }
        }

        /// <summary>
        /// The builder has no settable members. With an origin it copies that origin; otherwise
        /// HvEmit.EnableOption builds the node from the collected Comments alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvEnableOption>
        {
            public Builder(HvEnableOption? origin = null) : base(origin)
            {
            }

            public override int TypeId => HvConstants.EnableOption;

            protected override HvEnableOption BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                // An ArgumentNullException raised by HvEmit is rethrown as the exception that
                // GetMissingMemberException returns.
                try
                {
                    return HvEmit.Instance.EnableOption(Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
