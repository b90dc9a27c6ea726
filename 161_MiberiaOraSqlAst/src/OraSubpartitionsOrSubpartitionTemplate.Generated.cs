/*
 * Defines an immutable syntax-tree node whose single child is a two-way Choice between an
 * OraSubpartitionByHashSubpartitions and an OraSubpartitionTemplate. The internal constructors
 * reject a choice with no value and then chain to protected constructors that store it. Other
 * constructors produce error or raw-text nodes through the base class. The Choice handles its own
 * slot filling and serialization, so the node just forwards to it. The Builder keeps both the
 * choice and an optional ChoiceBuilder, and at build time the ChoiceBuilder's result, when
 * present, takes the place of the stored choice.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

using SqlCompound = Miberia.AnsiSql.AST.SqlCompound;


namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the AST portion of the <see cref="OraSubpartitionsOrSubpartitionTemplate"/> syntax node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OraSubpartitionsOrSubpartitionTemplate
        : OraCompound
    {
        public const string NodeName = "SubpartitionsOrSubpartitionTemplate";
        private static NodeFactory factory;
        /// <summary>
        /// The selected alternative; validation treats a choice whose Value is null as missing.
        /// </summary>
        public readonly Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> SubpartitionByHashOptions;
        /// <summary>
        /// Verifies that all a node's non optional members are present.
        /// Note that it also anticipates that the compiler takes this as a restriction so single "return true" finalizes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions)
        {
            // With only one member, the name is either SubpartitionByHashOptions or null.
            string memberName = 
                subpartitionByHashOptions.Value == null ? "SubpartitionByHashOptions" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraSubpartitionsOrSubpartitionTemplate must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The validation call runs before chaining, so a choice without a value throws here. The
        /// default branch is never taken, because MemberValidation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSubpartitionsOrSubpartitionTemplate(Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions) : this(MemberValidation(subpartitionByHashOptions) ? subpartitionByHashOptions : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraSubpartitionsOrSubpartitionTemplate(Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(subpartitionByHashOptions) ? subpartitionByHashOptions : default) { }

        /// <summary>
        /// The __filler argument only separates this non-validating overload from the validating
        /// one; the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubpartitionsOrSubpartitionTemplate(
                Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions, int __filler)
            : base(0)
        {
            SubpartitionByHashOptions = subpartitionByHashOptions;
        }
        /// <summary>
        /// Stores the choice with a location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubpartitionsOrSubpartitionTemplate(
                ref LocationInfo locationInfo, Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions)
            : base(ref locationInfo, false)
        {
            SubpartitionByHashOptions = subpartitionByHashOptions;
        }
        [ExcludeFromCodeCoverage]
        protected OraSubpartitionsOrSubpartitionTemplate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal OraSubpartitionsOrSubpartitionTemplate(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error-node constructor: the base receives true for the error flag, and the choice field
        /// keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSubpartitionsOrSubpartitionTemplate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected OraSubpartitionsOrSubpartitionTemplate(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.SubpartitionsOrSubpartitionTemplate;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) 
            {
                // The Choice fills the slot itself, so one slot covers whichever alternative is
                // selected; SlotCount must stay 1 to match.
                case 0: return SubpartitionByHashOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        [ExcludeFromCodeCoverage]
        public new static Factory<OraSubpartitionsOrSubpartitionTemplate, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public OraSubpartitionsOrSubpartitionTemplate Copy(Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // When the argument's Kind is None, the current choice is kept; any other Kind
            // replaces it, so passing a choice holding a template swaps that alternative in. The
            // result is then registered with TrackCopy.
            var result = OraEmit.Instance.CreateSubpartitionsOrSubpartitionTemplate(subpartitionByHashOptions.Kind == ChoiceKind.None ? SubpartitionByHashOptions : subpartitionByHashOptions);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to the Choice as a whole, and OraEmit builds the new node
            // from the result.
            return OraEmit.Instance.CreateSubpartitionsOrSubpartitionTemplate(
                ctx.Apply(SubpartitionByHashOptions));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSubpartitionsOrSubpartitionTemplate, Builder>
        {
            protected override OraSubpartitionsOrSubpartitionTemplate CreateErrorNode(ref LocationInfo location)
            {
                return new OraSubpartitionsOrSubpartitionTemplate(ref location);
            }
            protected override OraSubpartitionsOrSubpartitionTemplate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSubpartitionsOrSubpartitionTemplate(text);
            }
            public override Builder CreateBuilder(OraSubpartitionsOrSubpartitionTemplate node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can find it; its Key is
        /// the class's private uniqueKey constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSubpartitionsOrSubpartitionTemplate>
        {
			public override long Key => OraSubpartitionsOrSubpartitionTemplate.uniqueKey;
            protected override void WriteChildren(OraSubpartitionsOrSubpartitionTemplate node, SerializerContext ctx)
            {
                // The Choice writes itself, and CreateObject reads it back with the matching
                // Choice.Read, so both sides must stay symmetric.
                node.SubpartitionByHashOptions.Serialize(ctx);
            }

            protected override OraSubpartitionsOrSubpartitionTemplate CreateObject(SerializerContext ctx)
            {
                 // Uses the non-validating constructor, so the choice that is read back is stored
                 // without the null-value check.
                 return new OraSubpartitionsOrSubpartitionTemplate(
                     subpartitionByHashOptions: Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate>.Read(ctx),
                    __filler: 0);
            }
        }
        private const long uniqueKey = 639276723778912190L;
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<OraSubpartitionsOrSubpartitionTemplate>
        {
            /// <summary>
            /// Copies the origin's choice into the field; no ChoiceBuilder exists until
            /// SubpartitionByHashOptionsBuilder is first read.
            /// </summary>
            public Builder(OraSubpartitionsOrSubpartitionTemplate origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    subpartitionByHashOptions = origin.SubpartitionByHashOptions;
                }
                    
            }
            public override int TypeId => OraConstants.SubpartitionsOrSubpartitionTemplate;
            /// <summary>
            /// Created lazily from the current choice on first access and then cached; later edits
            /// go through this builder until the setter discards it.
            /// </summary>
            public ChoiceBuilder<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> SubpartitionByHashOptionsBuilder => 
                    subpartitionByHashOptionsBuilder ?? (subpartitionByHashOptionsBuilder = CreateChoiceBuilder(subpartitionByHashOptions));

            public Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> SubpartitionByHashOptions 
            { 
                get { return subpartitionByHashOptions; } 
                set
                {
                    // A null value is rejected only for a builder without an origin. With an
                    // origin the value is accepted, and BuildImpl's Copy then keeps the origin's
                    // choice if the value's Kind is None.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "SubpartitionByHashOptions value can't be null.");
                    }
                    subpartitionByHashOptions = value;
                    // Marks the builder as changed, then drops any ChoiceBuilder so that a stale
                    // nested builder cannot override the assigned value at build time.
                    SetModified();
            
                    subpartitionByHashOptionsBuilder = null;
                }
            }
            
            protected override OraSubpartitionsOrSubpartitionTemplate BuildImpl()
            {
                if (Origin != null)
                {
                    // If a ChoiceBuilder exists, its result is built, written back into the field
                    // and used; otherwise the stored choice is used. Copy still keeps the origin's
                    // choice when that value's Kind is None.
                    return Origin.Copy(
                        subpartitionByHashOptions:
                            subpartitionByHashOptionsBuilder != null ? 
                            (subpartitionByHashOptions = subpartitionByHashOptionsBuilder.Build()) : subpartitionByHashOptions,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the same selection is passed to OraEmit, and an
                    // ArgumentNullException is rethrown through GetMissingMemberException.
                    return OraEmit.Instance.SubpartitionsOrSubpartitionTemplate(
                            subpartitionByHashOptions: subpartitionByHashOptionsBuilder != null ? (subpartitionByHashOptions = subpartitionByHashOptionsBuilder.Build()) : subpartitionByHashOptions);
                }
                catch (ArgumentNullException ex) 
                {
                    throw GetMissingMemberException(ex);
                }
            }
            /// <summary>
            /// Current choice; it can be out of date while a ChoiceBuilder exists, because only
            /// BuildImpl writes the built result back here.
            /// </summary>
            private Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions;
            /// <summary>
            /// Null until SubpartitionByHashOptionsBuilder is first read, and set back to null by
            /// the setter.
            /// </summary>
            private ChoiceBuilder<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptionsBuilder;
        }
    }
}
