/*
 * Represents an empty statement as a syntax-tree node whose only child is an optional semicolon
 * punctuator. Construction, the lazily created NodeFactory, the Serializer and the Builder follow
 * the same pattern as HvsCommandOption. The difference is that the child is an Option, so a
 * missing semicolon is a valid state. Copy and the Builder describe the semicolon as a three-state
 * bool?: null keeps the current value, true supplies Punctuator.Semicolon and false removes it.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Script.Ast
{
    public class HvsEmtpyStat : HvsStat
    {
        
        
        /// <summary>
        /// May be empty, and an empty option is a valid node state rather than an error.
        /// </summary>
        public readonly Option<HvsPunctuator> Semicolon;
        
        public const string NodeName = "EmtpyStat";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723763138598L;

        /// <summary>
        /// Semicolon is optional, so there is nothing to check: name stays null and the method
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string name = null;
            if(name != null)
                throw new ArgumentNullException(name, "HvsEmtpyStat must not contain null members.");
            return true;
        }

        /// <summary>
        /// Neither internal constructor rejects its argument, and an empty Option is stored as
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvsEmtpyStat(Option<HvsPunctuator> semicolon) : this(MemberValidation() ? semicolon : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal HvsEmtpyStat(Option<HvsPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? semicolon : default) { }

        /// <summary>
        /// The int parameter only separates this overload from the internal one. The Serializer
        /// uses it when reading nodes back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvsEmtpyStat(Option<HvsPunctuator> semicolon, int __filler)
            : base(0)
        {
            Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        protected HvsEmtpyStat(ref LocationInfo locationInfo, Option<HvsPunctuator> semicolon)
            : base(ref locationInfo, false)
        {
            Semicolon = semicolon;
        }

        /// <summary>
        /// Error-node constructors leave Semicolon at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvsEmtpyStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvsEmtpyStat(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal HvsEmtpyStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected HvsEmtpyStat(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvsConstants.EmtpyStat; } }
        
        /// <summary>
        /// Slot 0 is filled through the option's own Fill. Any other index throws, matching
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
                return Semicolon.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
      
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<HvsEmtpyStat, HvsEmtpyStat.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Maps the bool? onto the option. For example, Copy() keeps the existing Semicolon,
        /// Copy(true) stores Punctuator.Semicolon and Copy(false) stores Option.Empty. The copy is
        /// then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvsEmtpyStat Copy(bool? semicolon = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = HvsEmit.Instance.CreateEmtpyStat((semicolon.HasValue ? semicolon.Value ? (Option<HvsPunctuator>)(HvsPunctuator)Punctuator.Semicolon : (Option<HvsPunctuator>)Option.Empty : Semicolon));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvsEmit.Instance.CreateEmtpyStat(
                ctx.Apply(this.Semicolon));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvsEmtpyStat, Builder>
        {
            protected override HvsEmtpyStat CreateErrorNode(ref LocationInfo location)
            {
                return new HvsEmtpyStat(ref location);
            }

            protected override HvsEmtpyStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvsEmtpyStat(text);
            }
            
            public override Builder CreateBuilder(HvsEmtpyStat node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvsEmtpyStat>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The option is written with Serialize and read back with
            /// Option&lt;HvsPunctuator&gt;.Read, so the two must stay symmetric.
            /// </summary>
            protected override void WriteChildren(HvsEmtpyStat node, SerializerContext ctx)
            {
                node.Semicolon.Serialize(ctx);
            }

            protected override HvsEmtpyStat CreateObject(SerializerContext ctx)
            {
                return new HvsEmtpyStat(Option<HvsPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvsEmtpyStat>
        {
            /// <summary>
            /// Only the presence of a semicolon is copied. An origin with a semicolon sets the
            /// field to true, and an origin without one leaves it null, which Copy treats as
            /// keeping the origin's value.
            /// </summary>
            public Builder(HvsEmtpyStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Semicolon.HasValue)
                        semicolon = origin.Semicolon.HasValue;
                }
            }

            public override int TypeId { get { return HvsConstants.EmtpyStat; } }
            
            /// <summary>
            /// Null means unspecified, true means add a semicolon and false means drop it, matching
            /// how Copy reads the value.
            /// </summary>
            private bool? semicolon;
            
            public bool? Semicolon
            {
                get
                {
                    return semicolon;
                }
                set
                {
                    semicolon = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the bool? is passed straight to Copy. Without one, HvsEmit.EmtpyStat
            /// receives it together with the builder's Comments, and any ArgumentNullException is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override HvsEmtpyStat BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(semicolon, CopyTrackerToken);
                try
                {
                    return HvsEmit.Instance.EmtpyStat(this.Semicolon, Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
