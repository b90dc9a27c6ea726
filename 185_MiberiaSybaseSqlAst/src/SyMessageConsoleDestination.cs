/*
 * Models a syntax-tree node with one child, the SyKeyword Console, and implements
 * ISyMessageDestinationType so it can appear wherever that interface is expected. Nodes are built
 * in one of three ways: a validating path that rejects a null Console, an unchecked path used by
 * the serializer, or error-node paths used by the factory. Slot access, Copy, Replace,
 * serialization and the builder all treat Console as the single child at index 0. Copy, Replace
 * and the builder create new instances through SyEmit.Instance.
 */
namespace Miberia.Sybase.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class SyMessageConsoleDestination : SyCompound, ISyMessageDestinationType
    {
        public readonly SyKeyword Console;

        /// <summary>
        /// MemberValidation runs in the initializer and either throws or returns true, so the
        /// ternary passes console through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyMessageConsoleDestination(SyKeyword console)
            : this(MemberValidation(console) ? console : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (SyKeyword console)
        {
            // Only one member is checked, so the exception's parameter name is always "Console".
            string memberName = console == null ? "Console" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SyMessageConsoleDestination must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The filler int separates this unchecked overload from the internal one-argument
        /// constructor. Deserialization calls it and so bypasses the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyMessageConsoleDestination(SyKeyword console, int __filler)
            : base(0)
        {
            this.Console = console;
        }

        [ExcludeFromCodeCoverage]
        internal SyMessageConsoleDestination(SyKeyword console, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(console) ? console : null)
        {
        }

        /// <summary>
        /// Passing false marks a normal node, while the location-only constructor further down
        /// passes true and leaves Console null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyMessageConsoleDestination(ref LocationInfo locationInfo, SyKeyword console)
            : base(ref locationInfo, false)
        {
            this.Console = console;
        }

        [ExcludeFromCodeCoverage]
        protected SyMessageConsoleDestination(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SyMessageConsoleDestination(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SyMessageConsoleDestination(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyMessageConsoleDestination(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.MessageConsoleDestination; } } 

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1, and any other index throws.
            switch(index)
            {
            case 0: return slot.Fill(this.Console);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        private static Factory<SyMessageConsoleDestination, SyMessageConsoleDestination.Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SyMessageConsoleDestination, SyMessageConsoleDestination.Builder> Factory
        {
            get
            {
                // The factory is built lazily on first use and kept in the static field for later
                // calls.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// There is no replacement argument, so the copy always reuses this node's Console before
        /// TrackCopy links it to the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyMessageConsoleDestination Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result=SyEmit.Instance.CreateMessageConsoleDestination(Console);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The rebuilt node holds whatever ctx.Apply returns for Console.
            return SyEmit.Instance.CreateMessageConsoleDestination(ctx.Apply(this.Console));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyMessageConsoleDestination, SyMessageConsoleDestination.Builder>
        {
            protected override SyMessageConsoleDestination CreateErrorNode(ref LocationInfo location)
            {
                return new SyMessageConsoleDestination(ref location);
            }

            protected override SyMessageConsoleDestination CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyMessageConsoleDestination(text);
            }

            public override SyMessageConsoleDestination.Builder CreateBuilder(SyMessageConsoleDestination node)
            {
                return new SyMessageConsoleDestination.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyMessageConsoleDestination>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SyMessageConsoleDestination node, SerializerContext ctx)
            {
                // The single child written here is the single value CreateObject reads back, so
                // the two must stay paired.
                ctx.Write(node.Console);
            }

            protected override SyMessageConsoleDestination CreateObject(SerializerContext ctx)
            {
                return new SyMessageConsoleDestination(
                        (SyKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723919717976L;
        public const string NodeName = "MessageConsoleDestination";

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyMessageConsoleDestination>
        {
            /// <summary>
            /// Nothing is taken from origin, because this builder exposes no settable member
            /// properties.
            /// </summary>
            public Builder(SyMessageConsoleDestination origin=null) : base(origin)
            {
            }

            public override int TypeId { get { return SyConstants.MessageConsoleDestination; } }

            /// <summary>
            /// With an origin, the result is a plain copy tagged with the builder's copy-tracker
            /// token. Without one, only the comments reach
            /// SyEmit.Instance.MessageConsoleDestination, and any ArgumentNullException it throws
            /// becomes the builder's missing-member exception.
            /// </summary>
            protected override SyMessageConsoleDestination BuildImpl()
            {
                if (Origin != null)
                {   return Origin.Copy(CopyTrackerToken); }
                else try 
                {   return SyEmit.Instance.MessageConsoleDestination(this.Comments); }
                catch(System.ArgumentNullException ex)
                { throw this.GetMissingMemberException(ex); }
            }
        }
    }
}
