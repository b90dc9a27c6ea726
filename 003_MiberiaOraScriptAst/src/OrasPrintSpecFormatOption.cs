/*
 * Defines an immutable AST node with three children: a required OrasPrintSpecKeyword, an optional
 * OrasLiteralExpr precision held in an Option, and a Sequence of OrasLiteralExpr text entries.
 * MemberValidation rejects a null keyword or a null sequence before the base constructor runs;
 * precision is not checked. The three children appear in the same order everywhere: slots 0 to 2,
 * the serializer's writes and reads, Copy's parameters and Replace's arguments. The nested Builder
 * keeps precision in a member that can hold either a node or a child builder, and text either as a
 * sequence or through a lazily created sequence builder. BuildImpl prefers the child builders'
 * results over the stored values.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using XTable = System.Collections.Generic.List<Zenletia.Common.AST.PlainAtom>;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Compound AST node that represents print spec format
    /// </summary>
    public class OrasPrintSpecFormatOption : OrasCompound
    {
        /// <summary>
        /// Required child. The validating constructors never store null here, while error-node
        /// constructors never assign it.
        /// </summary>
        public readonly OrasPrintSpecKeyword PrintSpec; // OrasPrintSpecFormatOption_PrintSpec
        /// <summary>
        /// Optional child, wrapped in Option. No validation checks it.
        /// </summary>
        public readonly Option<OrasLiteralExpr> Precision; // OrasPrintSpecFormatOption_Precision
        /// <summary>
        /// Required sequence. It may be empty, but the validating constructors reject null.
        /// </summary>
        public readonly Sequence<OrasLiteralExpr> Text; // OrasPrintSpecFormatOption_Text

        public const string NodeName = "PrintSpecFormatOption";
        private static NodeFactory factory;
        /// <summary>
        /// Used only as the value of Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276724018027877L;

        #region Constructor

        /// <summary>
        /// MemberValidation runs in the argument list before the filler constructor and base(0).
        /// The ternary always yields printSpec, because validation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasPrintSpecFormatOption(
            OrasPrintSpecKeyword printSpec
            , Option<OrasLiteralExpr> precision
            , Sequence<OrasLiteralExpr> text)
            : this(
                  MemberValidation(printSpec, text) ? printSpec : null,
                  precision,
                  text,
                  0)
        {
        }

        /// <summary>
        /// Checks printSpec first, then text. If both are null, the exception names "PrintSpec".
        /// Precision is not a parameter, so no null check applies to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OrasPrintSpecKeyword printSpec,
            Sequence<OrasLiteralExpr> text)
        {
            string __memberName =
                (printSpec == null) ? "PrintSpec" :
                (text == null) ? "Text" :
                null;
            if (__memberName != null)
            {
                throw new ArgumentNullException(__memberName, "OrasPrintSpecFormatOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only makes this signature differ from the validating constructor's and
        /// is never read. All three values are stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasPrintSpecFormatOption(
            OrasPrintSpecKeyword printSpec
            , Option<OrasLiteralExpr> precision
            , Sequence<OrasLiteralExpr> text
            , int __filler)
             : base(0)
        {
            this.PrintSpec = printSpec;
            this.Precision = precision;
            this.Text = text;
        }


        #endregion

        #region Locationned Constructor
        /// <summary>
        /// Runs the same validation, then passes the location to the located base constructor with
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasPrintSpecFormatOption(
            OrasPrintSpecKeyword printSpec
            , Option<OrasLiteralExpr> precision
            , Sequence<OrasLiteralExpr> text
            , ref LocationInfo locationInfo)
            : this(
                   ref locationInfo,
                   MemberValidation(printSpec, text) ? printSpec : null,
                   precision,
                   text
                   )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasPrintSpecFormatOption(
            ref LocationInfo locationInfo
            , OrasPrintSpecKeyword printSpec
            , Option<OrasLiteralExpr> precision
            , Sequence<OrasLiteralExpr> text
            ) : base(ref locationInfo, false)
        {
            this.PrintSpec = printSpec;
            this.Precision = precision;
            this.Text = text;
        }
        #endregion

        #region ErrorNode support
        /// <summary>
        /// The error-node constructors below leave all three children at their defaults. This one
        /// lets a subclass set isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasPrintSpecFormatOption(
            ref LocationInfo locationInfo
            , bool isError
            ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms.
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasPrintSpecFormatOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError true. NodeFactory.CreateErrorNode(ref
        /// LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasPrintSpecFormatOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasPrintSpecFormatOption(PlainAtom node)
            : base(node)
        {
        }

        #endregion
        #region Slot Support

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OrasConstants.PrintSpecFormatOption; } }

        /// <summary>
        /// Maps index 0 to the keyword, 1 to precision and 2 to text, matching SlotCount of 3. The
        /// keyword is filled through slot.Fill, while the Option and the Sequence fill the slot
        /// themselves. Any other index falls out of the switch and throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index){
            case 0 : return slot.Fill(this.PrintSpec);
            case 1 : return this.Precision.Fill(ref slot);
            case 2 : return this.Text.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion
        #region NodeFactory Support


        [ExcludeFromCodeCoverage]
        public static Factory<OrasPrintSpecFormatOption,OrasPrintSpecFormatOption.Builder> Factory
        {
            // The factory is created on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasPrintSpecFormatOption,OrasPrintSpecFormatOption.Builder>
        {
            protected override OrasPrintSpecFormatOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasPrintSpecFormatOption(ref location);
            }
            protected override OrasPrintSpecFormatOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasPrintSpecFormatOption(text);
            }

            public override OrasPrintSpecFormatOption.Builder CreateBuilder(OrasPrintSpecFormatOption node)
            {
                return new OrasPrintSpecFormatOption.Builder(node);
            }
        }
        #endregion

        #region Copy and Replacement support
        /// <summary>
        /// Each argument left null keeps the node's current child through ??. For example,
        /// Copy(text: s) keeps PrintSpec and Precision and swaps in s. Because precision is typed
        /// Option&lt;OrasLiteralExpr&gt;?, passing null means "keep", while passing an Option value
        /// replaces the current precision. TrackCopy then receives the copy and the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasPrintSpecFormatOption Copy(
            OrasPrintSpecKeyword printSpec = null
            , Option<OrasLiteralExpr>? precision = null
            , Sequence<OrasLiteralExpr> text = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __copy = OrasEmit.Instance.CreatePrintSpecFormatOption(printSpec ?? PrintSpec, precision ?? Precision, text ?? Text);
            TrackCopy(__copy,trackerTokenSource);
            return __copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to each child in slot order, and a new node is emitted from
            // the results.
            return OrasEmit.Instance.CreatePrintSpecFormatOption(ctx.Apply(this.PrintSpec), ctx.Apply(this.Precision), ctx.Apply(this.Text));
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasPrintSpecFormatOption>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order is keyword, precision, then text. CreateObject depends on this exact
            /// order.
            /// </summary>
            protected override void WriteChildren(OrasPrintSpecFormatOption node, SerializerContext ctx)
            {
                ctx.Write(node.PrintSpec);
                node.Precision.Serialize(ctx);
                node.Text.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three reads happen in the order
            /// WriteChildren wrote them. The filler constructor skips MemberValidation on this
            /// path.
            /// </summary>
            protected override OrasPrintSpecFormatOption CreateObject(SerializerContext ctx)
            {
                return new OrasPrintSpecFormatOption((OrasPrintSpecKeyword)ctx.Read(),
                Option<OrasLiteralExpr>.Read(ctx),
                Sequence<OrasLiteralExpr>.Read(ctx),
                0);
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasPrintSpecFormatOption>
        {
            private OrasPrintSpecKeyword printSpec;
            /// <summary>
            /// Holds either a precision node or a child builder. BuildImpl uses the builder's
            /// result whenever a builder is set.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<OrasLiteralExpr> precision;
            private Sequence<OrasLiteralExpr> text;
            /// <summary>
            /// Created on demand by TextBuilder. When present, its built sequence takes precedence
            /// over text.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<OrasLiteralExpr> textBuilder;

            /// <summary>
            /// From an origin, the builder copies the keyword and text, and copies precision only
            /// when the origin's Option has a value. An empty origin precision leaves the member at
            /// its default.
            /// </summary>
            public Builder(OrasPrintSpecFormatOption origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.printSpec = origin.PrintSpec;
                    if (origin.Precision.HasValue) this.precision.Value = origin.Precision.Value;
                    this.text = origin.Text;
                }
            }

            public override int TypeId { get { return OrasConstants.PrintSpecFormatOption; } }

// Builder
public OrasPrintSpecKeyword PrintSpec
{
    get { return printSpec; } 
    set
    {
        // Null is rejected only without an origin. With an origin, a null keyword reaches
        // Origin.Copy, where printSpec ?? PrintSpec keeps the origin's keyword. Every accepted
        // assignment calls SetModified.
        if (this.Origin == null && value == null)
        {
            throw new ArgumentNullException("value", "PrintSpec value can't be null.");
        }
        printSpec = value;
        SetModified();
    }
}
public OrasLiteralExpr Precision
{
    get { return precision.Value; }
    // The member and this builder are passed to SetValue, so storing and modification handling
    // happen there.
    set { precision.SetValue(value, this); }
}

public TBuilder GetPrecisionBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
where TNode : OrasLiteralExpr
where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
{
    // Passes the precision member by ref so the shared helper can read and store a child builder
    // directly in this builder's field.
    return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref this.precision);
}

public void SetPrecisionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
where TNode : OrasLiteralExpr
{
    // The builder is stored in the precision member. BuildImpl later builds it and uses the result
    // in place of precision.Value.
    precision.SetBuilder(builder, this);
}

public Zenletia.Common.AST.MemberProxy<OrasLiteralExpr> GetPrecisionSlot()
{
    // The accessor lambda returns a ref to builder.precision, so the proxy reads and writes this
    // builder's field itself rather than a copy.
    return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this,
        new Zenletia.Common.AST.BaseBuilder.MemberAccessor<OrasLiteralExpr, OrasPrintSpecFormatOption.Builder>((OrasPrintSpecFormatOption.Builder builder) => ref builder.precision));
}

public Zenletia.Common.AST.SequenceBuilder<OrasLiteralExpr> TextBuilder
{
    // The sequence builder starts from text as it is at first access and is kept until Text is
    // assigned again.
    get { return textBuilder ?? (textBuilder = CreateSequenceBuilder(this.text)); }
}
public Sequence<OrasLiteralExpr> Text
{
    get { return text; } 
    // Unlike PrintSpec, this setter has no null check.
    set
    {
        text = value;
        SetModified();
        // Dropping the builder is required: BuildImpl prefers textBuilder's result, so a stale
        // builder would otherwise override the value just assigned.
        textBuilder = null;
    }
}

            /// <summary>
            /// For each child, the value is chosen in the same way on both paths. Precision prefers
            /// its child builder's Build over its stored value, and text prefers textBuilder's
            /// Build over the text field. If textBuilder is null, or does not implement
            /// IBuilder&lt;Sequence&lt;OrasLiteralExpr&gt;&gt;, the as cast yields null and text is
            /// used.
            /// </summary>
            protected override OrasPrintSpecFormatOption BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy takes an Option for precision, so the chosen value is wrapped with
                    // Option.New. A null printSpec or text falls back to the origin's values
                    // inside Copy. CopyTrackerToken goes to TrackCopy.
                    return Origin.Copy(
                                this.printSpec,
                                Option.New<OrasLiteralExpr>(this.precision.Builder?.Build() ?? this.precision.Value),
                                (this.textBuilder as Zenletia.Common.AST.IBuilder<Sequence<OrasLiteralExpr>>)?.Build() ?? this.text
                                , CopyTrackerToken);
                }
                // Without an origin, any ArgumentNullException from
                // OrasEmit.Instance.PrintSpecFormatOption is rethrown as the exception
                // GetMissingMemberException builds.
                try
                {
                    return OrasEmit.Instance.PrintSpecFormatOption(this.printSpec,
                                this.precision.Builder?.Build() ?? this.precision.Value,
                                (this.textBuilder as Zenletia.Common.AST.IBuilder<Sequence<OrasLiteralExpr>>)?.Build() ?? this.text
                                );
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
