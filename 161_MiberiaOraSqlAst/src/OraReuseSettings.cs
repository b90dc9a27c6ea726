/*
 * Models the fixed phrase REUSE SETTINGS as a syntax node with two required keyword children,
 * REUSE in slot 0 and SETTINGS in slot 1. The internal constructors run MemberValidation inside
 * their constructor-chain arguments, so a null keyword throws before any field is set. Copy and
 * Replace rebuild the node through OraEmit, and the Serializer writes and reads both keywords in
 * slot order. The Builder has no editable members: it either copies its origin or asks the emitter
 * for a new node that carries only the builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Compound node for <c>REUSE SETTINGS</c>
    /// </summary>
    public class OraReuseSettings : SqlCompound
    {
        public readonly OraKeyword Reuse;
        public readonly OraKeyword Settings;

        public const string NodeName = "ReuseSettings";

        /// <summary>
        /// Set by the static constructor from OraLanguageServices.InitToken, so that class's static
        /// setup has run first; each instance constructor also reads it.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data, so it must
        /// stay fixed and distinct.
        /// </summary>
        private const long uniqueKey = 639276723778305952L;

        static OraReuseSettings()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>Constructs a new instance.</summary>
        [ExcludeFromCodeCoverage]
        internal OraReuseSettings(OraKeyword reuse, OraKeyword settings)
            : this(MemberValidation(reuse, settings) ? reuse : null, settings, 0)
        {
        }

        /// <summary>Validates not null of members.</summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(OraKeyword reuse, OraKeyword settings)
        {
            // Reuse is checked before Settings, so if both are null the exception names "Reuse".
            var paramName = reuse == null ? "Reuse" : settings == null ? "Settings" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "OraReuseSettings must not contain null members.");
            return true;
        }

        /// <summary>Constructs a new instance.</summary>
        [ExcludeFromCodeCoverage]
        protected OraReuseSettings(OraKeyword reuse, OraKeyword settings, Int32 __filler)
            : base(0)
        {
            // The Int32 overload takes no location and no null check; the callers that use it are
            // CreateObject and the validating constructor.
            var _ = InitToken;
            this.Reuse = reuse;
            this.Settings = settings;
        }

        /// <summary>Constructs a new instance.</summary>
        [ExcludeFromCodeCoverage]
        internal OraReuseSettings(OraKeyword reuse, OraKeyword settings, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(reuse, settings) ? reuse : null, settings)
        {
        }

        /// <summary>Constructs a new instance.</summary>
        [ExcludeFromCodeCoverage]
        protected OraReuseSettings(ref LocationInfo locationInfo, OraKeyword reuse, OraKeyword settings)
            : base(ref locationInfo, false)
        {
            var _ = InitToken;
            this.Reuse = reuse;
            this.Settings = settings;
        }

        /// <summary>Constructs a new error instance.</summary>
        [ExcludeFromCodeCoverage]
        protected OraReuseSettings(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        /// <summary>Constructs a new error instance.</summary>
        [ExcludeFromCodeCoverage]
        protected internal OraReuseSettings(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>Constructs a new missing instance.</summary>
        [ExcludeFromCodeCoverage]
        protected internal OraReuseSettings(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        /// <summary>Constructs a merge instance.</summary>
        [ExcludeFromCodeCoverage]
        protected OraReuseSettings(PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }

        /// <summary>Indexes the child node.</summary>
        /// <value>Number of total children nodes.</value>
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            // Two slots, matching GetSlot and the Serializer order: Reuse first, then Settings.
            get { return 2; }
        }

        /// <summary>Gets the node child by its slot number.</summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Reuse);
                case 1: return slot.Fill(this.Settings);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>Gets the AST type identification number for now.</summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return OraConstants.ReuseSettings; }
        }

        /// <summary>Gets a factory that contains only <see cref="OraReuseSettings"/> compounds.</summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraReuseSettings, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>Constructs a copy of the node.</summary>
        [ExcludeFromCodeCoverage]
        public OraReuseSettings Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy has no overrides, so it always rebuilds from the same two keyword nodes and
            // only adds tracking.
            var copy = OraEmit.Instance.CreateReuseSettings(
                Reuse,
                Settings
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>Constructs an equal node but with different children.</summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both keywords are passed through ctx.Apply, so a replacer can swap either one while
            // the node type stays the same.
            return OraEmit.Instance.CreateReuseSettings(
                ctx.Apply<OraKeyword>(this.Reuse),
                ctx.Apply<OraKeyword>(this.Settings)
            );
        }

        /// <summary>Gets the LanguageServices instance for this Language..</summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraReuseSettings, Builder>
        {
            protected override OraReuseSettings CreateErrorNode(ref LocationInfo location)
            {
                return new OraReuseSettings(ref location);
            }

            protected override OraReuseSettings CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraReuseSettings(text);
            }

            public override Builder CreateBuilder(OraReuseSettings node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraReuseSettings>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Reuse and then Settings; CreateObject reads them back in that order.
            /// </summary>
            protected override void WriteChildren(OraReuseSettings node, SerializerContext ctx)
            {
                ctx.Write(node.Reuse);
                ctx.Write(node.Settings);
            }

            protected override OraReuseSettings CreateObject(SerializerContext ctx)
            {
                var _Reuse = ((OraKeyword)ctx.Read());
                var _Settings = ((OraKeyword)ctx.Read());
                // Rebuilds through the overload without location info, so a deserialized node
                // carries none.
                return new OraReuseSettings(_Reuse, _Settings, 0);
            }
        }

        /// <summary>Builder for a <c>REUSE SETTINGS</c> compound.</summary>
		[ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraReuseSettings>
        {
            /// <summary>
            /// There is nothing to copy from the origin, because the builder has no editable
            /// values.
            /// </summary>
            public Builder(OraReuseSettings origin = null) : base(origin)
            {
            }

            public override Int32 TypeId
            {
                get { return OraConstants.ReuseSettings; }
            }

            protected override OraReuseSettings BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a tracked copy of it that reuses the same
                    // keyword nodes.
                    return this.Origin.Copy(
						base.CopyTrackerToken
                    );
                }
                try
                {
                    // Without an origin, only the builder's Comments go to the emitter; this call
                    // takes no keyword arguments.
                    return OraEmit.Instance.ReuseSettings(
                        
						Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
} // namespace Miberia.Ora.Sql.Ast
