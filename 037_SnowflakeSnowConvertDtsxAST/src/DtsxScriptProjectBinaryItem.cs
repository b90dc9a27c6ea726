/*
 * Models one binary item of a script project as an AST node: required text content and an optional
 * Name attribute. ReadFrom builds a node from an XElement through DtsxEmit, and WriteTo writes the
 * same data back out as a "BinaryItem" element. The internal constructors check TextContents for
 * null before handing off to protected constructors that only assign fields. The Serializer, the
 * Builder and Copy/Replace each rebuild nodes from these two members, and GetSlot exposes them by
 * index (0 = TextContents, 1 = Name).
 */
using Zenletia.Common;
using System;
using System.Xml;
using System.Xml.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    // ScriptProjectBinaryItem
    public class DtsxScriptProjectBinaryItem : DtsxCompound
    {
        /// <summary>
        /// Required member: both internal constructors reject null here through MemberValidation,
        /// and the Builder setter refuses null as well.
        /// </summary>
        public readonly DtsxLiteral TextContents;
        /// <summary>
        /// Optional member; ReadFrom leaves it without a value when the source element has no Name
        /// attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> Name;
        public const string NodeName = "ScriptProjectBinaryItem";
        /// <summary>
        /// Returned as the Serializer's Key, so serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723910342059L;

        #region Static creation methods
        public static DtsxScriptProjectBinaryItem ReadFrom(XElement element)
        {
            // XElement.Value joins the text of all descendant text nodes, so any child markup
            // inside the element is flattened into one string.
            var TextContents = DtsxEmit.Instance.LiteralString(element.Value);
            // Passes null as the name when the element carries no Name attribute.
            var Name = element.Attribute("Name") is XAttribute a ? DtsxEmit.Instance.LiteralString(a.Value) : null;
            return DtsxEmit.Instance.ScriptProjectBinaryItem(TextContents, Name);
        }
        #endregion
        #region IWriter implementation
        // writes XML node
        public override void WriteTo(XmlWriter writer)
        {
            // The element is written as "BinaryItem", not under NodeName.
            writer.WriteStartElement("BinaryItem");
            // The attribute is written only when Name has a value, and it must come before
            // WriteString because XmlWriter does not accept attributes once content has started.
            Name.IfSome((val) => writer.WriteAttributeString("Name", val.Value.AsString()));
            // XmlWriter.WriteString escapes characters such as < and &, so the text round-trips as
            // character data.
            writer.WriteString(TextContents.Value.AsString());
            writer.WriteEndElement();
        }
        #endregion

        /// <summary>
        /// The validation call in the chained argument runs before the protected constructor, so a
        /// null textContents throws ArgumentNullException naming "TextContents" before any field is
        /// set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxScriptProjectBinaryItem(DtsxLiteral textContents, Option<DtsxLiteral> name)
        : this(MemberValidation(textContents) ? textContents : null, name, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral textContents)
        {
            // The parameter name picked here is reported as the exception's ParamName.
            string nullMemberName =
            textContents == null ? "TextContents" :
            null;
            if (nullMemberName != null) {
                throw new System.ArgumentNullException(nullMemberName, "DtsxScriptProjectBinaryItem must not contain null members.");
            }

            // This method either returns true or throws, so the conditional in the calling
            // constructors always passes textContents through unchanged.
            return true;
        }

        /// <summary>
        /// Assigns fields without validation; the extra int parameter only separates this signature
        /// from the internal one. The Serializer calls this constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxScriptProjectBinaryItem(DtsxLiteral textContents, Option<DtsxLiteral> name, int __filler) : base(0)
        {
            TextContents = textContents;
            Name = name;
        }

        /// <summary>
        /// Same null check as the plain internal constructor, but it also records source location
        /// information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxScriptProjectBinaryItem(DtsxLiteral textContents, Option<DtsxLiteral> name, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(textContents) ? textContents : null, name)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxScriptProjectBinaryItem(ref LocationInfo locationInfo, DtsxLiteral textContents, Option<DtsxLiteral> name)
        : base(ref locationInfo, false)
        {
            TextContents = textContents;
            Name = name;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxScriptProjectBinaryItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text; TextContents and Name are not assigned here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxScriptProjectBinaryItem(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxScriptProjectBinaryItem(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxScriptProjectBinaryItem(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return DtsxConstants.ScriptProjectBinaryItem; } }
        /// <summary>
        /// Index 0 maps to TextContents and 1 to Name, matching SlotCount = 2; any other index
        /// throws ArgumentException. Name fills the slot through its own Fill so that an absent
        /// value is handled.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(TextContents),
                1 => Name.Fill(ref slot),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #region Node
        /// <summary>
        /// Created on first access to Factory and cached in this static field afterwards.
        /// </summary>
        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<DtsxScriptProjectBinaryItem, Builder> Factory =>
            factory is null ? (factory = new NodeFactory()) : factory;

        /// <summary>
        /// A null or default argument keeps the current value. For example, Copy(name: someOption)
        /// replaces only Name. Because null means "keep", TextContents cannot be cleared through
        /// Copy. TrackCopy then records the result against the source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DtsxScriptProjectBinaryItem Copy(DtsxLiteral textContents = null, Option<DtsxLiteral>? name = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DtsxEmit.Instance.CreateScriptProjectBinaryItem(textContents ?? TextContents, name ?? Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each member and emits a new node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => DtsxEmit.Instance.CreateScriptProjectBinaryItem(
            ctx.Apply(TextContents), ctx.Apply(Name));


        #region serialization

        /// <summary>
        /// Exported as ISerializerDelegate so it can be discovered through MEF composition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxScriptProjectBinaryItem>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(DtsxScriptProjectBinaryItem node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: TextContents first,
                // then Name.
                ctx.Write(node.TextContents);
                node.Name.Serialize(ctx);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DtsxScriptProjectBinaryItem CreateObject(SerializerContext ctx) => new DtsxScriptProjectBinaryItem
            (
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    0
            );
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxScriptProjectBinaryItem>
        {
            #region Members
            BaseBuilder.Member<DtsxLiteral> textContents;
            BaseBuilder.Member<DtsxLiteral> name;
            #endregion

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(DtsxScriptProjectBinaryItem origin = null) : base(origin)
            {
                // Starts from the origin's values; name stays unset when the origin's Name has no
                // value.
                if (!(origin is null))
                {
                    textContents.Value = origin.TextContents;
                    if (origin.Name.HasValue)
                    {
                        name.Value = origin.Name.Value;
                    }
                }
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId => DtsxConstants.ScriptProjectBinaryItem;


            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public DtsxLiteral TextContents
            {
                get
                {
                    return textContents.Value;
                }

                set
                {
                    // Rejects null at assignment, unlike the Name setter, which accepts null to
                    // mean no name.
                    textContents.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(TextContents)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder bound to the textContents member, so the literal can be
            /// built in place.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetTextContentsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.textContents);

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetTextContentsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral => textContents.SetBuilder(builder, this);

            /// <summary>
            /// The static ref lambda lets the proxy read and write the builder's own member
            /// storage.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetTextContentsSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder self) => ref self.textContents);

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public DtsxLiteral Name
            {
                get
                {
                    return name.Value;
                }

                set
                {
                    name.SetValue(value, this);
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.name);

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral => name.SetBuilder(builder, this);

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetNameSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, static (Builder self) => ref self.name);



            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DtsxScriptProjectBinaryItem BuildImpl()
            {
                if (!(Origin is null))
                {
                    // With an origin, the node is rebuilt through Copy. A pending nested builder
                    // for name takes priority over the stored value, and the result is wrapped
                    // with Option.New.
                    return Origin.Copy(
                        textContents.GetValue(),
                        Option.New(((Zenletia.Common.AST.IBuilder<DtsxLiteral>)name.Builder)?.Build() ?? this.name.Value),
                        this.CopyTrackerToken);
                }
                // Without an origin, a missing TextContents surfaces as ArgumentNullException from
                // validation.
                try
                {
                    return DtsxEmit.Instance.ScriptProjectBinaryItem(
                        textContents.GetValue(),
                        ((Zenletia.Common.AST.IBuilder<DtsxLiteral>)name.Builder)?.Build() ?? this.name.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    // The null-argument error is converted into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxScriptProjectBinaryItem, Builder>
        {
            /// <summary>
            /// Error nodes come from the location-only and text-only constructors, which leave both
            /// members unassigned.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DtsxScriptProjectBinaryItem CreateErrorNode(ref LocationInfo location) => new DtsxScriptProjectBinaryItem(ref location);
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DtsxScriptProjectBinaryItem CreateErrorNode(Sequence<PlainAtom> text) => new DtsxScriptProjectBinaryItem(text);
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(DtsxScriptProjectBinaryItem node) => new Builder(node);
        }
        #endregion
    };
}
