/*
 * Defines two immutable syntax-tree node types: one holds a via keyword, an operator keyword and
 * an operator specification, and the other holds an exit keyword, a name and an optional text
 * part. Each node exposes its children through numbered slots and rebuilds itself through TdsEmit
 * when copied or when a replacer walks the tree. Each also pairs with a nested factory, serializer
 * and builder. The internal constructors run a null check inside the constructor chain before
 * delegating to protected constructors that only assign fields. Builders either copy an origin
 * node with changed members or create a fresh node through TdsEmit, turning null-argument failures
 * into missing-member errors.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Node whose three children are all required; the internal constructors reject a null child,
    /// and slot, serializer and replacer order is Via, Operator, OperatorSpec.
    /// </summary>
    public class TdsTptViaOperator : TdsCompound, ITptAst
    {
        public readonly TdsKeyword Via;

        public readonly TdsKeyword Operator;

        public readonly TdsTptOperatorSpecification OperatorSpec;

        public const string NodeName = @"TptViaOperator";

        /// <summary>
        /// Filled on the first read of Factory and reused by every later read.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723739313906L;

        /// <summary>
        /// MemberValidation runs inside the this(...) initializer, so it throws before any field is
        /// assigned. The conditional always yields via, because validation returns true or throws.
        /// The trailing 0 selects the protected assigning constructor, whose extra int parameter
        /// keeps its signature distinct from this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptViaOperator(TdsKeyword via, TdsKeyword @operator, TdsTptOperatorSpecification operatorSpec) :
            this(MemberValidation(via, @operator, operatorSpec) ? via : null, @operator, operatorSpec, 0)
        {}

        /// <summary>
        /// Reports only the first null member in declaration order; for example, with via and
        /// operatorSpec both null the exception names Via.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword via, TdsKeyword @operator, TdsTptOperatorSpecification operatorSpec)
        {
            string paramName =
                via is null ? @"Via" :
                @operator is null ? @"Operator" :
                operatorSpec is null ? @"OperatorSpec" : null;

            if (paramName is not null)
                throw new ArgumentNullException(paramName, @"TdsTptViaOperator must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without any null check; the serializer calls it directly, so deserialized nodes
        /// skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptViaOperator(TdsKeyword via, TdsKeyword @operator, TdsTptOperatorSpecification operatorSpec, int __filler) : base(0)
        {
            Via = via;
            Operator = @operator;
            OperatorSpec = operatorSpec;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but the node also records the given
        /// source location and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptViaOperator(TdsKeyword via, TdsKeyword @operator, TdsTptOperatorSpecification operatorSpec, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(via, @operator, operatorSpec) ? via : null, @operator, operatorSpec)
        {}

        [ExcludeFromCodeCoverage]
        protected TdsTptViaOperator(ref LocationInfo locationInfo, TdsKeyword via, TdsKeyword @operator, TdsTptOperatorSpecification operatorSpec) : base(ref locationInfo, false)
        {
            Via = via;
            Operator = @operator;
            OperatorSpec = operatorSpec;
        }

        /// <summary>
        /// Lets derived types choose the error flag; the three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptViaOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// NodeFactory uses this to build error nodes from raw text, so Via, Operator and
        /// OperatorSpec stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptViaOperator(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Error node at a location: passes isError true to the base and assigns no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptViaOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected TdsTptViaOperator(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptViaOperator;

        /// <summary>
        /// Indices 0, 1 and 2 map to Via, Operator and OperatorSpec, matching SlotCount of 3; any
        /// other index throws. This order matches WriteChildren and CreateObject below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Via);
                case 1:
                    return slot.Fill(Operator);
                case 2:
                    return slot.Fill(OperatorSpec);
            }
            throw new ArgumentException(@"Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptViaOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only OperatorSpec can be swapped; Via and Operator are always taken from this node.
        /// Passing null keeps the current OperatorSpec, and the new node is registered through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptViaOperator Copy(TdsTptOperatorSpecification operatorSpec = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateTptViaOperator(Via, Operator, operatorSpec ?? OperatorSpec);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdsEmit.Instance.CreateTptViaOperator(ctx.Apply(Via), ctx.Apply(Operator), ctx.Apply(OperatorSpec));

        /// <summary>
        /// Supplies error nodes and builders for the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsTptViaOperator, Builder>
        {
            protected override TdsTptViaOperator CreateErrorNode(ref LocationInfo location) => new TdsTptViaOperator(ref location);

            protected override TdsTptViaOperator CreateErrorNode(Sequence<PlainAtom> text) => new TdsTptViaOperator(text);

            public override Builder CreateBuilder(TdsTptViaOperator node) => new Builder(node);
        }

        /// <summary>
        /// Exported for composition as a serializer delegate; children are written and read in the
        /// same order, Via, Operator, OperatorSpec.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptViaOperator>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTptViaOperator node, SerializerContext ctx)
            {
                ctx.Write(node.Via);
                ctx.Write(node.Operator);
                ctx.Write(node.OperatorSpec);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three reads consume the children in the
            /// order WriteChildren wrote them; a cast throws if the stream holds another type at
            /// that position.
            /// </summary>
            protected override TdsTptViaOperator CreateObject(SerializerContext ctx) =>
                new TdsTptViaOperator((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsTptOperatorSpecification)ctx.Read(), 0);
        }

        /// <summary>
        /// Exposes only OperatorSpec; the keywords come from the origin when copying and are not
        /// passed to TdsEmit when building fresh.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptViaOperator>
        {
            BaseBuilder.Member<TdsTptOperatorSpecification> operatorSpec;


            /// <summary>
            /// With an origin, the builder starts from its OperatorSpec, so an unchanged build
            /// reproduces the same members.
            /// </summary>
            public Builder(TdsTptViaOperator origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    operatorSpec.Value = origin.OperatorSpec;
                }
            }

            public override int TypeId => TdsConstants.TptViaOperator;

            public TdsTptOperatorSpecification OperatorSpec
            {
                get => operatorSpec.Value;
                // Null is rejected even when an origin exists, unlike the Exit and Name setters in
                // the TPumpExit builder.
                set => operatorSpec.SetValue(value ?? throw new ArgumentNullException(@"value", @"OperatorSpec value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for OperatorSpec, obtained through GetBuilder with the
            /// given factory.
            /// </summary>
            public TBuilder GetOperatorSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : TdsTptOperatorSpecification
                => GetBuilder(factory, ref operatorSpec);

            public void SetOperatorSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptOperatorSpecification
                => operatorSpec.SetBuilder(builder, this);

            public MemberProxy<TdsTptOperatorSpecification> GetOperatorSpecSlot() =>
                CreateMemberProxy(this, (Builder builder) => ref builder.operatorSpec);

            /// <summary>
            /// With an origin, the result is a tracked copy that changes only OperatorSpec. Without
            /// one, TdsEmit builds the node from the spec and the collected comments, and an
            /// ArgumentNullException from that call is replaced by the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TdsTptViaOperator BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(operatorSpec.GetValue(), CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.TptViaOperator(operatorSpec.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Node with a required Exit and Name and an optional Text; only Exit and Name are
    /// null-checked, and Text is held as an Option.
    /// </summary>
    public class TdsTPumpExit : TdsCompound, ITPump
    {
        public readonly TdsExitKeyword Exit;

        public readonly TdsIdent Name;

        public readonly Option<TdsTPumpText> Text;

        public const string NodeName = @"TPumpExit";

        static NodeFactory factory;

        const long uniqueKey = 639276723739316335L;

        [ExcludeFromCodeCoverage]
        internal TdsTPumpExit(TdsExitKeyword exit, TdsIdent name, Option<TdsTPumpText> text) :
            this(MemberValidation(exit, name) ? exit : null, name, text, 0)
        {}

        /// <summary>
        /// Text is not checked because it is an Option, so a node without text passes validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsExitKeyword exit, TdsIdent name)
        {
            string paramName =
                exit is null ? @"Exit" :
                name is null ? @"Name" : null;

            if (paramName is not null)
                throw new ArgumentNullException(paramName, @"TdsTPumpExit must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without any null check; used directly by the serializer, so deserialized nodes
        /// skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpExit(TdsExitKeyword exit, TdsIdent name, Option<TdsTPumpText> text, int __filler) : base(0)
        {
            Exit = exit;
            Name = name;
            Text = text;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpExit(TdsExitKeyword exit, TdsIdent name, Option<TdsTPumpText> text, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(exit, name) ? exit : null, name, text)
        {}

        [ExcludeFromCodeCoverage]
        protected TdsTPumpExit(ref LocationInfo locationInfo, TdsExitKeyword exit, TdsIdent name, Option<TdsTPumpText> text) : base(ref locationInfo, false)
        {
            Exit = exit;
            Name = name;
            Text = text;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpExit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpExit(Sequence<PlainAtom> text) : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpExit(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected TdsTPumpExit(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpExit;

        /// <summary>
        /// Slot 2 lets the Option fill the slot, so the absent-text case is handled by Option
        /// rather than here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Exit);
                case 1:
                    return slot.Fill(Name);
                case 2:
                    return Text.Fill(ref slot);
            }
            throw new ArgumentException(@"Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPumpExit, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each null argument keeps this node's member. Because text is a nullable Option, null
        /// keeps Text, while any supplied Option, even one without a value, replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpExit Copy(TdsExitKeyword exit = null, TdsIdent name = null, Option<TdsTPumpText>? text = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateTPumpExit(exit ?? Exit, name ?? Name, text ?? Text);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdsEmit.Instance.CreateTPumpExit(ctx.Apply(Exit), ctx.Apply(Name), ctx.Apply(Text));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsTPumpExit, Builder>
        {
            protected override TdsTPumpExit CreateErrorNode(ref LocationInfo location) => new TdsTPumpExit(ref location);

            protected override TdsTPumpExit CreateErrorNode(Sequence<PlainAtom> text) => new TdsTPumpExit(text);

            public override Builder CreateBuilder(TdsTPumpExit node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpExit>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTPumpExit node, SerializerContext ctx)
            {
                ctx.Write(node.Exit);
                ctx.Write(node.Name);
                // Text writes itself, so the optional case is encoded by Option; CreateObject
                // reads it back with Option<TdsTPumpText>.Read at the same position.
                node.Text.Serialize(ctx);
            }

            protected override TdsTPumpExit CreateObject(SerializerContext ctx) =>
                new TdsTPumpExit((TdsExitKeyword)ctx.Read(), (TdsIdent)ctx.Read(), Option<TdsTPumpText>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTPumpExit>
        {
            TdsExitKeyword exit;
            TdsIdent name;
            BaseBuilder.Member<TdsTPumpText> text;


            /// <summary>
            /// Copies Exit and Name from the origin, and Text only when the origin has one;
            /// otherwise the text member stays unset.
            /// </summary>
            public Builder(TdsTPumpExit origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    exit = origin.Exit;
                    name = origin.Name;
                    if (origin.Text.HasValue)
                    {
                        text.Value = origin.Text.Value;
                    }
                }
            }

            public override int TypeId => TdsConstants.TPumpExit;

            public TdsExitKeyword Exit
            {
                get => exit;
                // Null is accepted only when there is an origin: BuildImpl passes it to Copy,
                // where exit ?? Exit falls back to the origin's keyword. Without an origin,
                // MemberValidation would reject the null later, so it is refused here.
                set
                {
                    if (Origin is null && value is null)
                        throw new ArgumentNullException(@"value", @"Exit value can't be null.");
                    exit = value;
                    SetModified();
                }
            }

            public TdsIdent Name
            {
                get => name;
                // Same rule as Exit: with an origin, null means keep the origin's Name.
                set
                {
                    if (Origin is null && value is null)
                        throw new ArgumentNullException(@"value", @"Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }

            /// <summary>
            /// There is no null check here, unlike Exit and Name, since Text is optional.
            /// </summary>
            public TdsTPumpText Text
            {
                get => text.Value;
                set => text.SetValue(value, this);
            }

            public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : TdsTPumpText
                => GetBuilder(factory, ref text);

            public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTPumpText
                => text.SetBuilder(builder, this);

            public MemberProxy<TdsTPumpText> GetTextSlot() =>
                CreateMemberProxy(this, (Builder builder) => ref builder.text);

            /// <summary>
            /// A nested text builder, when set, takes priority over the stored value. With an
            /// origin, the result is wrapped by Option.New, so the Option handed to Copy is never
            /// null and always replaces the origin's Text, while a null Exit or Name falls back to
            /// the origin. Without an origin, an ArgumentNullException from TdsEmit is rethrown as
            /// a missing-member exception.
            /// </summary>
            protected override TdsTPumpExit BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(exit, name, Option.New(((IBuilder<TdsTPumpText>)text.Builder)?.Build() ?? text.Value), CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.TPumpExit(exit, name, ((IBuilder<TdsTPumpText>)text.Builder)?.Build() ?? text.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
