/*
 * Models a magic command that holds Scala code in a Jupyter syntax tree: a node with readonly
 * children for the percentage punctuator, a Scala keyword and a parsed Scala unit. A node is made
 * by the validating constructors, by the serializer, or by the Copy, Replace and Builder paths
 * through JupyterEmit. GetSlot, the serializer and the constructors all rely on the same child
 * order, Percentage then Keyword then Unit, so those places must change together. Only Keyword and
 * Unit can be edited through the Builder.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    public class JupyterMagicScalaCommand : JupyterCompound
    {
        /// <summary>
        /// Copy and the Builder keep this child as is; a different Percentage can only come from
        /// Replace applying its context.
        /// </summary>
        public readonly JupyterPunctuator Percentage;
        public readonly JupyterScalaKeyword Keyword;
        public readonly SclUnit Unit;

        new public const string NodeName = "MagicScalaCommand";
        new const long uniqueKey = 638339852554826690;

        /// <summary>
        /// MemberValidation is evaluated as a constructor argument, so a null member throws before
        /// the protected constructor assigns anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JupyterMagicScalaCommand(JupyterPunctuator percentage, JupyterScalaKeyword keyword, SclUnit unit) : this(MemberValidation(percentage, keyword, unit) ? percentage : default, keyword, unit, 0) { }

        /// <summary>
        /// Tests Percentage, then Keyword, then Unit, and reports just the first null; with only
        /// unit null, ParamName is Unit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JupyterPunctuator percentage, JupyterScalaKeyword keyword, SclUnit unit)
        {
            var argumentType = default(string);
            if(percentage == null) argumentType = nameof(Percentage);
            else if(keyword == null) argumentType = nameof(Keyword);
            else if(unit == null) argumentType = nameof(Unit);
            else return true;
            throw new ArgumentNullException(argumentType, string.Format("{0} must not contain null members.", nameof(JupyterMagicScalaCommand)));
        }

        /// <summary>
        /// The int parameter only gives this constructor a distinct signature. No nulls are
        /// checked, which lets CreateObject restore whatever the stream held.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JupyterMagicScalaCommand(JupyterPunctuator percentage, JupyterScalaKeyword keyword, SclUnit unit, int __filler) : base(0)
        {
            this.Percentage = percentage;
            this.Keyword = keyword;
            this.Unit = unit;
        }

        /// <summary>
        /// Applies the same validation as the location-free constructor, then records the source
        /// location through the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JupyterMagicScalaCommand(JupyterPunctuator percentage, JupyterScalaKeyword keyword, SclUnit unit, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(percentage, keyword, unit) ? percentage : default, keyword, unit) { }

        [ExcludeFromCodeCoverage]
        protected JupyterMagicScalaCommand(ref LocationInfo locationInfo, JupyterPunctuator percentage, JupyterScalaKeyword keyword, SclUnit unit) : base(ref locationInfo, false)
        {
            this.Percentage = percentage;
            this.Keyword = keyword;
            this.Unit = unit;
        }

        [ExcludeFromCodeCoverage]
        protected JupyterMagicScalaCommand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Factory559 uses this constructor and the location-only one below to create error nodes
        /// from raw text or a bare location; the location-only form passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JupyterMagicScalaCommand(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal JupyterMagicScalaCommand(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JupyterMagicScalaCommand(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JupyterConstants.MagicScalaCommand; }
        }

        /// <summary>
        /// Slot indexes follow the child order shared with the serializer, and any index outside 0
        /// to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Percentage);
                case 1: return slot.Fill(this.Keyword);
                case 2: return slot.Fill(this.Unit);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        private class Factory559 : Factory<JupyterMagicScalaCommand, Builder>
        {
            protected override JupyterMagicScalaCommand CreateErrorNode(ref LocationInfo location)
            {
                return new JupyterMagicScalaCommand(ref location);
            }
            protected override JupyterMagicScalaCommand CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JupyterMagicScalaCommand(text);
            }
            public override Builder CreateBuilder(JupyterMagicScalaCommand node)
            {
                return new Builder(node);
            }
        }

        new static Factory<JupyterMagicScalaCommand, Builder> factory;
        [ExcludeFromCodeCoverage]
        new public static Factory<JupyterMagicScalaCommand, Builder> Factory
        {
            get
            {
                // Creates Factory559 on the first read and returns the cached instance afterwards.
                return JupyterMagicScalaCommand.factory != null ? JupyterMagicScalaCommand.factory : (JupyterMagicScalaCommand.factory = new Factory559());
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JupyterMagicScalaCommand>
        {
            public override long Key
            {
                get { return JupyterMagicScalaCommand.uniqueKey; }
            }
            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in this same
            /// order or its casts receive the wrong values.
            /// </summary>
            protected override void WriteChildren(JupyterMagicScalaCommand node, SerializerContext ctx)
            {
                ctx.Write(node.Percentage);
                ctx.Write(node.Keyword);
                ctx.Write(node.Unit);
            }
            protected override JupyterMagicScalaCommand CreateObject(SerializerContext ctx)
            {
                return new JupyterMagicScalaCommand((JupyterPunctuator)ctx.Read(), (JupyterScalaKeyword)ctx.Read(), (SclUnit)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// An omitted or null keyword or unit keeps this node's value. For example, Copy(keyword:
        /// k) yields a node with the same Percentage and Unit and the new Keyword. TrackCopy
        /// records the relation using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public JupyterMagicScalaCommand Copy(JupyterScalaKeyword keyword = default, SclUnit unit = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = JupyterEmit.Instance.CreateMagicScalaCommand(this.Percentage, keyword ?? this.Keyword, unit ?? this.Unit);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Every child, Percentage included, passes through ctx.Apply before the new node is
        /// created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JupyterEmit.Instance.CreateMagicScalaCommand(ctx.Apply(this.Percentage), ctx.Apply(this.Keyword), ctx.Apply(this.Unit));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JupyterMagicScalaCommand>
        {
            /// <summary>
            /// Keyword is a plain field, while unit is a Member slot that may hold a finished
            /// SclUnit or a nested builder.
            /// </summary>
            private JupyterScalaKeyword keyword;
            private Member<SclUnit> unit;

            /// <summary>
            /// A null origin starts an empty builder, whose keyword and unit stay unset until
            /// assigned.
            /// </summary>
            public Builder(JupyterMagicScalaCommand origin = default) : base(origin)
            {
                if(origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.unit.Value = origin.Unit;
                }
            }

            public override int TypeId
            {
                get { return JupyterConstants.MagicScalaCommand; }
            }

            new public JupyterScalaKeyword Keyword
            {
                get 
                {
                    return this.keyword;
                }
                set
                {
                    // With an origin, null is allowed because BuildImpl passes it to Copy, which
                    // substitutes the origin's Keyword. A builder without an origin has no such
                    // fallback, so null is rejected there. SetModified records the change.
                    if(this.Origin == null && value == null)
                         throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    this.keyword = value;
                    SetModified();
                }
            }
            new public SclUnit Unit
            {
                get 
                {
                    return this.unit.Value;
                }
                set
                {
                    // Rejects null in every case, whether or not there is an origin.
                    this.unit.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Unit value can't be null."), this);
                }
            }

            /// <summary>
            /// Delegates to the base GetBuilder with the unit field passed by reference, so the
            /// call works on the slot itself.
            /// </summary>
            new public TBuilder GetUnitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SclUnit where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.unit);
            }
            /// <summary>
            /// Uses SclUnit.Factory as the builder factory.
            /// </summary>
            new public SclUnit.Builder GetUnitBuilder()
            {
                return GetUnitBuilder(SclUnit.Factory);
            }
            new public void SetUnitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SclUnit
            {
                this.unit.SetBuilder(builder, this);
            }
            new public MemberProxy<SclUnit> GetUnitSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's unit
                // field.
                return CreateMemberProxy<Builder, SclUnit>(this, builder => ref builder.unit);
            }

            /// <summary>
            /// A nested unit builder, if set, is built and takes precedence over the stored value.
            /// The origin branch goes through Copy with CopyTrackerToken; the other goes through
            /// JupyterEmit with the builder's Comments.
            /// </summary>
            protected override JupyterMagicScalaCommand BuildImpl()
            {
                if(this.Origin != null)
                {
                    return Origin.Copy(
                        this.keyword,
                        this.unit.Builder?.Build() ?? this.unit.Value,
                        CopyTrackerToken
                    );
                }
                else try
                {
                    return JupyterEmit.Instance.MagicScalaCommand(
                        this.keyword,
                        this.unit.Builder?.Build() ?? this.unit.Value,
                        Comments
                    );
                }
                catch (ArgumentNullException exception)
                {
                    // Turns an ArgumentNullException thrown while creating the node into the
                    // exception GetMissingMemberException returns; keyword and unit still hold
                    // null here if they were never assigned.
                    throw GetMissingMemberException(exception);
                }
            }

        }
    }
}
