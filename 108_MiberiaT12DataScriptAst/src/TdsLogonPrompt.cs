/*
 * Holds one syntax node made of four parts in source order: an optional leading operator, an
 * optional Set keyword, a required LogonPrompt keyword and an optional on/off keyword. It exposes
 * these parts to generic tree code as four numbered slots. Nodes come from the validating internal
 * constructors, from the serializer (which reads children back in the order it wrote them), or
 * from Copy, Replace and the nested Builder, which all produce a fresh node through
 * TdsEmit.Instance. Copy and the Builder describe each optional part with a nullable flag: true
 * inserts a new token, false removes the part and null keeps what the node already has.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [Category("BTEQ", true, false)]
    [GrammarElement("LOGONPROMPT", true, false)]
    public class TdsLogonPrompt : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
    {
        [AfterAttribute("Set")]
        public TdsKeyword LogonPrompt;

        public const string NodeName = "LogonPrompt";
        private const long uniqueKey = 639276723738653006;

        /// <summary>
        /// Throws ArgumentNullException with NodeName as the parameter name when the required
        /// keyword is null, and otherwise returns true. Returning a bool lets the check sit inside
        /// a constructor initializer's conditional, so it runs before any base constructor and then
        /// passes point through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword logonPrompt)
        {
            if (logonPrompt == null) throw new global::System.ArgumentNullException(NodeName, "TdsLogonPrompt must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validated entry point: once MemberValidation passes, the trailing 0 selects the
        /// unvalidated overload that stores the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLogonPrompt(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword logonPrompt, Option<TdsKeyword> onOrOff) : this(MemberValidation(logonPrompt) ? point : default, set, logonPrompt, onOrOff, 0) { }

        /// <summary>
        /// Same check as the overload above, but the caller's source location is forwarded to the
        /// location-taking base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLogonPrompt(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword logonPrompt, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logonPrompt) ? point : default, set, logonPrompt, onOrOff) { }

        /// <summary>
        /// Skips MemberValidation, so a null LogonPrompt is stored as given; the serializer reaches
        /// this overload by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsLogonPrompt(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword logonPrompt, Option<TdsKeyword> onOrOff, int __filler)
            : base(point, set, onOrOff, 0)
        {
            this.LogonPrompt = logonPrompt;
        }

        [ExcludeFromCodeCoverage]
        protected TdsLogonPrompt(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword logonPrompt, Option<TdsKeyword> onOrOff)
            : base(ref locationInfo, point, set, onOrOff)
        {
            this.LogonPrompt = logonPrompt;
        }

        /// <summary>
        /// The error and raw-text constructors assign no members. The location-only overload marks
        /// the node as an error by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsLogonPrompt(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLogonPrompt(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLogonPrompt(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsLogonPrompt(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.LogonPrompt; } }

        /// <summary>
        /// Slot order must match the serializer's write order, and the four cases must match
        /// SlotCount. Optional parts fill the slot through their Option, while the required keyword
        /// fills it directly. Any index outside 0 to 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Point.Fill(ref slot);
                case 1:
                    return this.Set.Fill(ref slot);
                case 2:
                    return slot.Fill(this.LogonPrompt);
                case 3:
                    return this.OnOrOff.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Built on the first read of Factory and returned from the cached field afterwards.
        /// </summary>
        private static Factory<TdsLogonPrompt, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsLogonPrompt, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsLogonPrompt, Builder>
        {
            protected override TdsLogonPrompt CreateErrorNode(ref LocationInfo location) { return new TdsLogonPrompt(ref location); }
            protected override TdsLogonPrompt CreateErrorNode(Sequence<PlainAtom> text) { return new TdsLogonPrompt(text); }
            public override Builder CreateBuilder(TdsLogonPrompt node) { return new Builder(node); }
        }

        /// <summary>
        /// The Export attribute lets a MEF composition container discover this class as an
        /// ISerializerDelegate. CreateObject must read the children in exactly the order
        /// WriteChildren writes them: operator, Set, keyword, on/off.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsLogonPrompt>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdsLogonPrompt node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.LogonPrompt);
                node.OnOrOff.Serialize(ctx);
            }

            protected override TdsLogonPrompt CreateObject(SerializerContext ctx)
            {
                return new TdsLogonPrompt(
                    Option<TdsOperator>.Read(ctx),
                    Option<TdsKeyword>.Read(ctx),
                    (TdsKeyword) ctx.Read(),
                    Option<TdsKeyword>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// The three Copy overrides let copy requests made through the base types reach Copy. Each
        /// passes null for the flags its base type does not know, which keeps those parts
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point, set, onOrOff, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point, set, default(bool?), trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point, default(bool?), default(bool?), trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdsLogonPrompt Copy(bool? point = default, bool? set = default, bool? onOrOff = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Each optional part is decided by its flag, while the LogonPrompt keyword is always
            // taken from this node. For example, Copy(point: false, set: true) yields no leading
            // operator, a new Set keyword, the same LogonPrompt keyword and the existing on/off
            // keyword.
            var newNode = TdsEmit.Instance.CreateLogonPrompt(
                point: point == true ? (Option<TdsOperator>)(TdsOperator)Operator.Point : point == false ? (Option<TdsOperator>)Option.Empty : this.Point,
                set: set == true ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : set == false ? (Option<TdsKeyword>)Option.Empty : this.Set,
                logonPrompt: this.LogonPrompt,
                onOrOff: onOrOff == true ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : onOrOff == false ? (Option<TdsKeyword>)Option.Empty : this.OnOrOff
            );
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs every child, the required keyword included, through the replacer context and
            // rebuilds a node of this type from the results.
            return TdsEmit.Instance.CreateLogonPrompt(
                point: ctx.Apply(this.Point),
                set: ctx.Apply(this.Set),
                logonPrompt: ctx.Apply(this.LogonPrompt),
                onOrOff: ctx.Apply(this.OnOrOff)
            );
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsLogonPrompt>
        {
            private bool? point;
            private bool? set;
            private bool? onOrOff;

            public Builder(TdsLogonPrompt origin = null)
                : base(origin)
            {
                // Only parts the origin actually has are set to true here; absent parts leave
                // their flag null. An unchanged builder therefore copies the origin as it is.
                if (origin != null)
                {
                    if (origin.Point.HasValue) this.point = origin.Point.HasValue;
                    if (origin.Set.HasValue) this.set = origin.Set.HasValue;
                    if (origin.OnOrOff.HasValue) this.onOrOff = origin.OnOrOff.HasValue;
                }
            }

            public override int TypeId { get { return TdsConstants.LogonPrompt; } }

            public bool? Point
            {
                get { return point; }
                set { point = value; SetModified(); }
            }

            public bool? Set
            {
                get { return set; }
                set { set = value; SetModified(); }
            }

            public bool? OnOrOff
            {
                get { return onOrOff; }
                set { onOrOff = value; SetModified(); }
            }

            protected override TdsLogonPrompt BuildImpl()
            {
                // With an origin, building is a Copy. Null flags keep the origin's parts, and the
                // LogonPrompt keyword always comes from the origin.
                if (Origin != null)
                {
                    return Origin.Copy(
                        point: point,
                        set: set,
                        onOrOff: onOrOff,
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                // Without an origin, the node is emitted from the flags and the builder's
                // comments. An ArgumentNullException raised there is turned into the exception
                // returned by GetMissingMemberException.
                try
                {
                    return TdsEmit.Instance.LogonPrompt(
                        point: point,
                        set: set,
                        onOrOff: onOrOff,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
