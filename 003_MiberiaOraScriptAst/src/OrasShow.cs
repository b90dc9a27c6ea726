/*
 * Models a SQL*Plus SHOW command as an immutable AST node that holds the SHOW keyword and a
 * sequence of options, with generated code for construction, slot traversal, copying, replacement,
 * serialization and builder-based editing. The internal constructors validate members before
 * assigning them, while the serializer reuses an unchecked protected overload. GetSlot and
 * SlotCount expose the two children in a fixed order, and the serializer follows the same order.
 * The Builder edits only the option sequence: it either copies an existing node, which keeps that
 * node's keyword, or asks OrasEmit to create a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    //*** Grammar:

    //show
    //	: 'SHOW' ~(SEMI )* SEMI?
    //	;

    [Category("SQL*Plus", true, false)]
    [GrammarElement("SHOW", true, false)]
    public class OrasShow : OrasScriptTopLevelCommand
    {
        public readonly OrasKeyword Show;
        /// <summary>
        /// The internal constructors reject null here but accept an empty sequence. Error-node
        /// constructors leave this field unassigned.
        /// </summary>
        public readonly Sequence<OrasShowOption> Options;

        /// <summary>
        /// Always reports ElementKind.Show, whatever the options hold.
        /// </summary>
        public override Miberia.AnsiSql.AST.ElementKind GetElementKind()
        {
            return Miberia.AnsiSql.AST.ElementKind.Show;
        }

        public const string NodeName = "Show";

        //**** generated code ****//

        #region OrasShow generated code

        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, which ties that serializer to this node type.
        /// </summary>
        private const long uniqueKey = 639276724018035121L;
        /// <summary>
        /// Validation runs inside the this(...) argument list, so a null member throws before any
        /// base constructor executes. The ternary always yields show, because MemberValidation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasShow(
            	OrasKeyword show,
            	Sequence<OrasShowOption> options
            )
            : this(MemberValidation(show, options) ? show : null, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OrasKeyword show, Sequence<OrasShowOption> options)
        {
            // The parameter name reported here is NodeName, which is "Show" and matches the field
            // name.
            if (show == null) throw new ArgumentNullException(NodeName, "OrasShow must not contain null members.");
            if (options == null) throw new ArgumentNullException("Options", "OrasShow must not contain null members.");
            return true;
        }        [ExcludeFromCodeCoverage]
        protected OrasShow(
            	OrasKeyword show,
            	Sequence<OrasShowOption> options, int __filler) : base(0)
        {

            // This overload assigns members without checks, so only callers that already hold
            // valid children should use it.
            Show = show;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        internal OrasShow(
            	OrasKeyword show,
            	Sequence<OrasShowOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(show, options) ? show : null,
                options
            )
        {
        }

        /// <summary>
        /// Passing isError false marks a well-formed node at locationInfo. The error constructors
        /// below pass true and assign neither Show nor Options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasShow(ref LocationInfo locationInfo,
            	OrasKeyword show,
            	Sequence<OrasShowOption> options)
        : base(ref locationInfo, false)
        {

            Show = show;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected OrasShow(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw atoms. NodeFactory.CreateErrorNode creates it this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasShow(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasShow(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OrasShow(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.Show;

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the option sequence. Any index outside 0..SlotCount-1
        /// throws, so SlotCount must change together with this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Show);
                case 1: return Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Gets the node factory for OrasShow
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OrasShow, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the options can be replaced; the Show keyword always carries over from this node.
        /// Passing null (the default) keeps the current Options, so Copy() yields a node with the
        /// same keyword and options, and TrackCopy registers it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasShow Copy(
            	Sequence<OrasShowOption> options = default(Sequence<OrasShowOption>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var res = OrasEmit.Instance.CreateShow(
                                Show,
                                                    options ?? Options
                              );
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Each child is mapped through ctx.Apply, and a new node is created from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateShow(ctx.Apply(Show), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasShow, Builder>
        {
            protected override OrasShow CreateErrorNode(ref LocationInfo location)
            {
                return new OrasShow(ref location);
            }

            protected override OrasShow CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasShow(text);
            }

            public override Builder CreateBuilder(OrasShow node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OrasShow>
        {
            public override long Key => OrasShow.uniqueKey;

            /// <summary>
            /// Writes the keyword and then the options, which must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(OrasShow node, SerializerContext ctx)
            {
                ctx.Write(node.Show);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Uses the __filler overload, so deserialized children skip MemberValidation.
            /// </summary>
            protected override OrasShow CreateObject(SerializerContext ctx)
            {
                return new OrasShow(
                                                    (OrasKeyword)ctx.Read(),
                                                                        Sequence<OrasShowOption>.Read(ctx),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasShow>
        {
            /// <summary>
            /// Holds the starting or assigned sequence. When optionsBuilder exists, BuildImpl uses
            /// it instead of this field.
            /// </summary>
            Sequence<OrasShowOption> options;
            SequenceBuilder<OrasShowOption> optionsBuilder;

            public Builder(OrasShow origin = default(OrasShow)) : base(origin)
            {
                if (origin != null)
                {
                    options = origin.Options;
                }
            }

            public override int TypeId => OrasConstants.Show;

            /// <summary>
            /// Created on first access from the current options, so edits made through it build on
            /// that sequence.
            /// </summary>
            public SequenceBuilder<OrasShowOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
            public Sequence<OrasShowOption> Options
            {
                get => options;
                set
                {
                    options = value;
                    SetModified();
                    // Discards the old sequence builder so it cannot override the newly assigned
                    // sequence at build time.
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is copied, so the original keyword is kept. Otherwise
            /// OrasEmit creates a fresh node with the builder's comments. An ArgumentNullException
            /// from that call is rethrown as the exception GetMissingMemberException produces.
            /// </summary>
            protected override OrasShow BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(optionsBuilder?.Build() ?? options, CopyTrackerToken);

                try
                {
                    return OrasEmit.Instance.Show(
                        optionsBuilder?.Build() ?? options, Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

    }
}
