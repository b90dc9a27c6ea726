/*
 * Defines two immutable syntax-tree nodes for SQL*Plus script commands (ATTRIBUTE and BREAK), each
 * with a cached factory, a serializer and a mutable builder. Internal constructors check the
 * required keyword and sequence members for null before storing them. Protected constructors skip
 * that check and serve deserialization and error recovery. Generic walkers reach children through
 * numbered slots, and the serializer writes them in the same order. Copy and Replace rebuild nodes
 * through OrasEmit.Instance, and each Builder either copies its origin with changed members or
 * emits a fresh node.
 */
#nullable disable
namespace Miberia.Ora.Script.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;

    /// <summary>
    /// A node to represent the 'ATTRIBUTE' command. Sets format options for a REF CURSOR returned variable in SQL*Plus.
    /// </summary>
    [GrammarElement("ATTRIBUTE")]
    [Category("SQL*Plus")]
    public class OrasAttribute : OrasScriptTopLevelCommand
    {
        /// <summary>
        /// Leading keyword token. The validating constructors reject null here, but the error-node
        /// constructors never assign it, so on error nodes it stays null.
        /// </summary>
        public readonly OrasKeyword Attribute;
        /// <summary>
        /// Optional name, never checked by MemberValidation, so an empty Option is accepted.
        /// </summary>
        public readonly Option<OrasLiteralExpr> AttributeName;
        /// <summary>
        /// Required option list; MemberValidation rejects null.
        /// </summary>
        public readonly Sequence<OrasAttributeOption> Options;
        public const string NodeName = "Attribute";
        /// <summary>
        /// Filled on first read of the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276724018002024L;

        /// <inheritdoc/>
        public override ElementKind GetElementKind() => ElementKind.Attribute;

        [ExcludeFromCodeCoverage]
        internal OrasAttribute(OrasKeyword attribute, Option<OrasLiteralExpr> attributeName, Sequence<OrasAttributeOption> options)
            : this(MemberValidation(attribute, options) ? attribute : null, attributeName, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword attribute, Sequence<OrasAttributeOption> options)
        {
            // Attribute is tested before Options, so when both are null the exception names
            // "Attribute".
            string missing = attribute == null ? "Attribute" : options == null ? "Options" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OrasAttribute must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a different signature from the validating one;
        /// it stores members without checks and is what the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasAttribute(OrasKeyword attribute, Option<OrasLiteralExpr> attributeName, Sequence<OrasAttributeOption> options, int __filler)
            : base(0)
        {
            Attribute = attribute;
            AttributeName = attributeName;
            Options = options;
        }

        /// <summary>
        /// Same null check as the first internal constructor, but it records a source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasAttribute(OrasKeyword attribute, Option<OrasLiteralExpr> attributeName, Sequence<OrasAttributeOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(attribute, options) ? attribute : null, attributeName, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasAttribute(ref LocationInfo locationInfo, OrasKeyword attribute, Option<OrasLiteralExpr> attributeName, Sequence<OrasAttributeOption> options)
            : base(ref locationInfo, false)
        {
            Attribute = attribute;
            AttributeName = attributeName;
            Options = options;
        }

        /// <summary>
        /// Leaves every member unassigned; the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasAttribute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it when parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; it always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasAttribute(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.Attribute;

        /// <summary>
        /// Slot 0 is the keyword, 1 the optional name and 2 the options. This order must match
        /// SlotCount (3) and the serializer's write order. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Attribute);
                case 1:
                    return AttributeName.Fill(ref slot);
                case 2:
                    return Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Creates the NodeFactory on the first call and returns the cached one after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OrasAttribute, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The keyword is always taken from this node. A null attributeName (the Nullable default)
        /// keeps the current name, while an explicit empty Option clears it. A null options keeps
        /// the current list, so a copy can never set Options to null. Example: Copy(options: x)
        /// keeps Attribute and AttributeName and swaps only the list. The copy is then registered
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasAttribute Copy(Option<OrasLiteralExpr>? attributeName = default, Sequence<OrasAttributeOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OrasAttribute copy = OrasEmit.Instance.CreateAttribute(Attribute, attributeName.HasValue ? attributeName.Value : AttributeName, options ?? Options);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the keyword included, goes through the replacer context before the node
            // is rebuilt.
            return OrasEmit.Instance.CreateAttribute(ctx.Apply<OrasKeyword>(Attribute), ctx.Apply<OrasLiteralExpr>(AttributeName), ctx.Apply<OrasAttributeOption>(Options));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasAttribute, Builder>
        {
            /// <summary>
            /// The factory's two error-node paths map to the location and raw-text constructors.
            /// </summary>
            protected override OrasAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new OrasAttribute(ref location);
            }

            protected override OrasAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasAttribute(text);
            }

            public override Builder CreateBuilder(OrasAttribute node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasAttribute>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order is keyword, name, options; CreateObject must read in exactly this order.
            /// </summary>
            protected override void WriteChildren(OrasAttribute node, SerializerContext ctx)
            {
                ctx.Write<OrasKeyword>(node.Attribute);
                node.AttributeName.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            protected override OrasAttribute CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads follow the write order.
                // The filler constructor skips null validation for deserialized data.
                return new OrasAttribute((OrasKeyword)ctx.Read(), Option<OrasLiteralExpr>.Read(ctx), Sequence<OrasAttributeOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasAttribute>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for the name.
            /// </summary>
            private BaseBuilder.Member<OrasLiteralExpr> attributeName;
            private Sequence<OrasAttributeOption> options;
            private SequenceBuilder<OrasAttributeOption> optionsBuilder;

            public Builder(OrasAttribute origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The name member is only seeded when the origin has one, so an absent name
                    // stays unset.
                    if (origin.AttributeName.HasValue)
                    {
                        attributeName.Value = origin.AttributeName.Value;
                    }
                    options = origin.Options;
                }
            }

            public override int TypeId => OrasConstants.Attribute;

            public OrasLiteralExpr AttributeName
            {
                get => attributeName.Value;
                set => attributeName.SetValue(value, this);
            }

            public TBuilder GetAttributeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref attributeName);
            }

            public void SetAttributeNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OrasLiteralExpr
            {
                attributeName.SetBuilder((IAstBuilder<OrasLiteralExpr>)builder, this);
            }

            public MemberProxy<OrasLiteralExpr> GetAttributeNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, OrasLiteralExpr>(this, builder => ref builder.attributeName);
            }

            /// <summary>
            /// Created on demand from the current options list and reused until Options is
            /// assigned.
            /// </summary>
            public SequenceBuilder<OrasAttributeOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<OrasAttributeOption>(options));

            public Sequence<OrasAttributeOption> Options
            {
                get => options;
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned list take effect,
                    // because BuildImpl prefers the builder's output over the stored list.
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// A nested builder's result takes precedence over a stored value for both the name and
            /// the options.
            /// </summary>
            protected override OrasAttribute BuildImpl()
            {
                if (Origin != null)
                {
                    // The name is always wrapped in Option.New, so it replaces the origin's name
                    // rather than falling back to it. The keyword comes from the origin through
                    // Copy.
                    return Origin.Copy(Option.New<OrasLiteralExpr>(((IBuilder<OrasLiteralExpr>)attributeName.Builder)?.Build() ?? attributeName.Value), optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                try
                {
                    // No keyword is passed here; the node is created from the name, the options
                    // and the builder's comments.
                    return OrasEmit.Instance.Attribute(((IBuilder<OrasLiteralExpr>)attributeName.Builder)?.Build() ?? attributeName.Value, optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Null-member failures from node creation are turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// A node to represent the 'BREAK' command. Turns on simple formatting of SQL*Plus data displayed.
    /// </summary>
    [GrammarElement("BREAK")]
    [Category("SQL*Plus")]
    public class OrasBreak : OrasScriptTopLevelCommand
    {
        /// <summary>
        /// Leading keyword token; on error nodes it is left null.
        /// </summary>
        public readonly OrasKeyword Break;
        public readonly Sequence<OrasBreakAction> Actions;
        public const string NodeName = "Break";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key that identifies this node type.
        /// </summary>
        private const long uniqueKey = 639276724018003506L;

        /// <inheritdoc/>
        public override ElementKind GetElementKind() => ElementKind.Break;

        /// <summary>
        /// Same validate-then-chain pattern as OrasAttribute: the check throws or returns true, and
        /// the 0 selects the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasBreak(OrasKeyword @break, Sequence<OrasBreakAction> actions)
            : this(MemberValidation(@break, actions) ? @break : null, actions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword @break, Sequence<OrasBreakAction> actions)
        {
            // Break is tested before Actions, so that name is reported when both are null.
            string missing = @break == null ? "Break" : actions == null ? "Actions" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OrasBreak must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by deserialization; the int only tells the two signatures
        /// apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBreak(OrasKeyword @break, Sequence<OrasBreakAction> actions, int __filler)
            : base(0)
        {
            Break = @break;
            Actions = actions;
        }

        /// <summary>
        /// Validating constructor that also records a location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasBreak(OrasKeyword @break, Sequence<OrasBreakAction> actions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@break, actions) ? @break : null, actions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasBreak(ref LocationInfo locationInfo, OrasKeyword @break, Sequence<OrasBreakAction> actions)
            : base(ref locationInfo, false)
        {
            Break = @break;
            Actions = actions;
        }

        [ExcludeFromCodeCoverage]
        protected OrasBreak(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OrasBreak(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OrasBreak(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasBreak(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.Break;

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the actions, matching SlotCount 2 and the serializer
        /// order. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Break);
            }
            if (index == 1)
            {
                return Actions.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<OrasBreak, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The keyword is always kept. A null actions keeps the current list, so Copy() with no
        /// arguments gives an equal node that is also tracked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasBreak Copy(Sequence<OrasBreakAction> actions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OrasBreak copy = OrasEmit.Instance.CreateBreak(Break, actions ?? Actions);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both the keyword and the action list go through the replacer before the node is
            // rebuilt.
            return OrasEmit.Instance.CreateBreak(ctx.Apply<OrasKeyword>(Break), ctx.Apply<OrasBreakAction>(Actions));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasBreak, Builder>
        {
            /// <summary>
            /// Error nodes come from a location or from raw text, as for OrasAttribute.
            /// </summary>
            protected override OrasBreak CreateErrorNode(ref LocationInfo location)
            {
                return new OrasBreak(ref location);
            }

            protected override OrasBreak CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasBreak(text);
            }

            public override Builder CreateBuilder(OrasBreak node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasBreak>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Keyword first, then actions; CreateObject reads them back in this order.
            /// </summary>
            protected override void WriteChildren(OrasBreak node, SerializerContext ctx)
            {
                ctx.Write<OrasKeyword>(node.Break);
                node.Actions.Serialize(ctx);
            }

            protected override OrasBreak CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so deserialized nodes skip the null check.
                return new OrasBreak((OrasKeyword)ctx.Read(), Sequence<OrasBreakAction>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasBreak>
        {
            private Sequence<OrasBreakAction> actions;
            private SequenceBuilder<OrasBreakAction> actionsBuilder;

            /// <summary>
            /// Copies only the action list from the origin; the keyword is not held by the builder.
            /// </summary>
            public Builder(OrasBreak origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    actions = origin.Actions;
                }
            }

            public override int TypeId => OrasConstants.Break;

            /// <summary>
            /// Lazily seeded from the current list; reset whenever Actions is assigned.
            /// </summary>
            public SequenceBuilder<OrasBreakAction> ActionsBuilder => actionsBuilder ?? (actionsBuilder = CreateSequenceBuilder<OrasBreakAction>(actions));

            public Sequence<OrasBreakAction> Actions
            {
                get => actions;
                set
                {
                    actions = value;
                    SetModified();
                    // Without this reset, a stale sequence builder would override the assigned
                    // list in BuildImpl.
                    actionsBuilder = null;
                }
            }

            /// <summary>
            /// Builder output wins over the stored list. With an origin the node is copied, keeping
            /// its keyword; otherwise a new node is emitted with the builder's comments.
            /// </summary>
            protected override OrasBreak BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(actionsBuilder?.Build() ?? actions, CopyTrackerToken);
                }
                try
                {
                    return OrasEmit.Instance.Break(actionsBuilder?.Build() ?? actions, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null actions list surfaces here as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
