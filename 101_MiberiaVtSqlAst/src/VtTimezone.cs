/*
 * Models a time zone option node that holds one keyword and nothing else. ToString prints the
 * keyword's text and falls back to the base implementation when the keyword is null. The
 * validating constructors reject a null keyword; the Serializer's constructor and the error-node
 * constructors do not check it. Copy, Replace and the Builder all create new nodes through VtEmit.
 * The Builder has no members of its own, so it can only copy its origin or call VtEmit.Timezone
 * with the collected comments.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    public class VtTimezone : SqlTimeZoneOption
    {
        /// <summary>
        /// The only child, in slot 0; error nodes leave it null.
        /// </summary>
        public readonly VtKeyword Timezone;
        public const string NodeName = "Timezone";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730664390L;

        /// <summary>
        /// Error-node constructors never assign the keyword, so the null test lets such nodes print
        /// through the base class without dereferencing null.
        /// </summary>
        public override string ToString()
        {
            return Timezone is null ? base.ToString() : Timezone.Text;
        }

        [ExcludeFromCodeCoverage]
        internal VtTimezone(VtKeyword timezone)
            : this(MemberValidation(timezone) ? timezone : null, 0)
        {
        }

        /// <summary>
        /// Uses NodeName as the parameter name; its value, Timezone, matches the field name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword timezone)
        {
            string missing = timezone is null ? NodeName : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "VtTimezone must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor does no validation; the int only selects the overload.
        /// Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtTimezone(VtKeyword timezone, int __filler)
            : base(0)
        {
            _ = InitToken;
            Timezone = timezone;
        }

        [ExcludeFromCodeCoverage]
        internal VtTimezone(VtKeyword timezone, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(timezone) ? timezone : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtTimezone(ref LocationInfo locationInfo, VtKeyword timezone)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Timezone = timezone;
        }

        [ExcludeFromCodeCoverage]
        protected VtTimezone(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtTimezone(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node for a source span: isError is fixed at true and the keyword stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtTimezone(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtTimezone(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Reading VtLanguageServices.InitToken makes that type initialize before this one finishes
        /// initializing.
        /// </summary>
        static VtTimezone()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return VtConstants.Timezone; }
        }

        /// <summary>
        /// The single slot holds the keyword. SlotCount returns 1, so any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Timezone);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<VtTimezone, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// There is no member to substitute, so the copy is rebuilt with the same keyword and then
        /// passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtTimezone Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtTimezone copy = VtEmit.Instance.CreateTimezone(Timezone);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Only the keyword goes through the context before VtEmit creates the replacement node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateTimezone(ctx.Apply<VtKeyword>(Timezone));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtTimezone, Builder>
        {
            protected override VtTimezone CreateErrorNode(ref LocationInfo location)
            {
                return new VtTimezone(ref location);
            }

            protected override VtTimezone CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtTimezone(text);
            }

            public override Builder CreateBuilder(VtTimezone node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtTimezone>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the single child; CreateObject reads it back with the non-validating
            /// constructor.
            /// </summary>
            protected override void WriteChildren(VtTimezone node, SerializerContext ctx)
            {
                ctx.Write<VtKeyword>(node.Timezone);
            }

            protected override VtTimezone CreateObject(SerializerContext ctx)
            {
                return new VtTimezone((VtKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds no member fields. Building from an origin copies it unchanged; otherwise
        /// VtEmit.Timezone receives only the collected comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtTimezone>
        {
            public Builder(VtTimezone origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return VtConstants.Timezone; }
            }

            /// <summary>
            /// The origin path is outside the try, so only an ArgumentNullException raised by
            /// VtEmit.Timezone goes through GetMissingMemberException.
            /// </summary>
            protected override VtTimezone BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.Timezone(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
