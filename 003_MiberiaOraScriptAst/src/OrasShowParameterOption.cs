/*
 * Represents the parameter option of a SHOW command as an immutable syntax node with a required
 * parameter kind and an optional literal name. Validating constructors reject a null kind, the
 * error constructors used by the nested factory record only a location or raw text, and GetSlot
 * exposes the two children in a fixed order that the serializer also follows. Copy and Replace
 * rebuild the node through OrasEmit. Unlike the errors option builder, the Builder stores the kind
 * itself and checks it against null only when it has no origin node.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// <para><strong>ShowParameterOption</strong> is a compound node of Miberia.Ora.Script.Ast, 
    /// inheriting from <see cref="OrasShowOption"/>. It represents the parameter option of a SHOW command, 
    /// made of a parameter kind and an optional parameter name.<br />
    /// <see cref="Miberia.Ora.Script.Ast.OrasShowParameterOption"/> can be instantiated from its <see cref="Factory"/>, which is  
    /// available as a static singleton instance property of this class, or built with its <see cref="Builder"/>.
    /// </para>
    /// </summary>
    /// <seealso cref="OrasShowOption"/>
    public class OrasShowParameterOption : OrasShowOption
    {
        /// <summary>
        /// Required child; the validating constructors reject a null kind, while a null passed to
        /// Copy, or set on a Builder that has an origin, means keep the existing kind.
        /// </summary>
        public readonly OrasParameterKind ParameterKind;
        public readonly Option<OrasLiteralExpr> ParameterName;
        public const string NodeName = "ShowParameterOption";
        private static NodeFactory factory;
        /// <summary>
        /// Key the nested Serializer reports; it differs from the key of the errors option so the
        /// two node types stay apart in saved data.
        /// </summary>
        private const long uniqueKey = 639276724018050306L;


        /// <summary>
        /// The conditional runs MemberValidation before the chained constructor, so a null kind
        /// throws ArgumentNullException naming ParameterKind; the trailing 0 picks the unvalidated
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OrasShowParameterOption(OrasParameterKind parameterKind, Option<OrasLiteralExpr> parameterName) : this(MemberValidation(parameterKind)? parameterKind: default, parameterName, 0)
        {
        }

        /// <summary>
        /// Returns true only so it can be used inside the constructor chain; its effect is the
        /// throw.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasParameterKind parameterKind)
        {
            string member = parameterKind == null? "ParameterKind": null;
            if (member != null)
            {
                throw new ArgumentNullException(member, "OrasShowParameterOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasShowParameterOption"/> class.
        /// </summary>
        /// <param name="parameterKind">The kind of the parameter.</param>
        /// <param name="parameterName">The optional name of the parameter.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowParameterOption(OrasParameterKind parameterKind, Option<OrasLiteralExpr> parameterName, int __filler) : base(0)
        {
            // No check here; the serializer reaches this constructor directly, bypassing
            // MemberValidation.
            this.ParameterKind = parameterKind;
            this.ParameterName = parameterName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasShowParameterOption"/> class.
        /// </summary>
        /// <param name="parameterKind">The kind of the parameter.</param>
        /// <param name="parameterName">The optional name of the parameter.</param>
        /// <param name="locationInfo">Token location information used for errors.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OrasShowParameterOption(OrasParameterKind parameterKind, Option<OrasLiteralExpr> parameterName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameterKind)? parameterKind: default, parameterName)
        {
        }
        /// <summary>
        /// Reached from the location-taking internal overload after validation; passes isError
        /// false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowParameterOption(ref LocationInfo locationInfo, OrasParameterKind parameterKind, Option<OrasLiteralExpr> parameterName) : base(ref locationInfo, isError: false)
        {
            this.ParameterKind = parameterKind;
            this.ParameterName = parameterName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowParameterOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text; ParameterKind stays null and ParameterName keeps its default
        /// value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OrasShowParameterOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with isError true, used together with the text overload by
        /// NodeFactory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OrasShowParameterOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowParameterOption(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Same constant as Builder.TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.ShowParameterOption; }
        }

        /// <summary>
        /// Index 0 is the kind and 1 the optional name; any other index throws, so valid indexes
        /// run from 0 to SlotCount minus 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill( ParameterKind);
                case 1: return ParameterName.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Kept equal to the number of cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// A node factory that creates instances of OrasShowParameterOption.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OrasShowParameterOption, OrasShowParameterOption.Builder> Factory
        {
            // Built on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns a copy of this OrasShowParameterOption.
        /// </summary>
        /// <param name="parameterKind">The kind of the parameter.</param>
        /// <param name="trackerTokenSource">Optional token that can be use to track the copying.</param>
        /// <param name="parameterName">The optional name of the parameter.</param>
        /// <returns>The copy.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OrasShowParameterOption Copy(OrasParameterKind parameterKind = null, Option<OrasLiteralExpr>? parameterName = null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            // Both arguments default to keep: a null kind keeps this node's kind, and a null
            // nullable name keeps the current name, while a supplied Option, even an empty one,
            // replaces it. For example Copy(newKind) yields the new kind with the old name.
            var copy = OrasEmit.Instance.CreateShowParameterOption(parameterKind == null? this.ParameterKind: parameterKind, parameterName.HasValue? parameterName.Value :this.ParameterName);
            // Registers the copy with the optional tracker source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children and builds a new node from the results.
            return OrasEmit.Instance.CreateShowParameterOption(ctx.Apply(this.ParameterKind), ctx.Apply(this.ParameterName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasShowParameterOption, OrasShowParameterOption.Builder>
        {
            protected override OrasShowParameterOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasShowParameterOption(ref location);
            }
            protected override OrasShowParameterOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasShowParameterOption(text);
            }

            /// <summary>
            /// Builders made here start from the node, so building them goes through Copy.
            /// </summary>
            public override OrasShowParameterOption.Builder CreateBuilder(OrasShowParameterOption node)
            {
                return new OrasShowParameterOption.Builder(node);
            }
        }

        ///<summary>
        /// Node serializer responsible of save and load purposes.
        ///</summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OrasShowParameterOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OrasShowParameterOption node, SerializerContext ctx)
            {
                // Kind first, then name; CreateObject reads in the same order, so both must change
                // together.
                ctx.Write(node.ParameterKind);
                node.ParameterName.Serialize(ctx);
            }

            protected override OrasShowParameterOption CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so loading does not run the null check on
                // the kind.
                return new OrasShowParameterOption((OrasParameterKind)ctx.Read(), Option<OrasLiteralExpr>.Read(ctx), 0);
            }
        }


        /// <summary>
        /// Serves as a builder for instances of <see cref="OrasShowParameterOption"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasShowParameterOption>
        {

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">The instance of <see cref="OrasShowParameterOption"/>
            /// from which the building process starts.</param>
            public Builder(OrasShowParameterOption origin = null) : base(origin)
            {
                // Seeds the builder from the origin: the kind is copied unconditionally, the name
                // only when present.
                if (origin != null)
                {
                    this.parameterKind = origin.ParameterKind;
                    if (origin.ParameterName.HasValue)
                    {
                        this.parameterName.Value = origin.ParameterName.Value;
                    }
                }
            }


            public override int TypeId
            {
                get { return OrasConstants.ShowParameterOption; }
            }

            /// <summary>
            /// Stored as a plain field rather than a Member, so the kind cannot be supplied as a
            /// child builder.
            /// </summary>
            private OrasParameterKind parameterKind;
            public OrasParameterKind ParameterKind
            {
                get { return this.parameterKind; }
                set { 
                          // Null is refused only for a builder without an origin; with an origin a
                          // null kind is accepted and BuildImpl passes it to Copy, which then
                          // keeps the origin's kind. For example, setting null on a builder made
                          // from a node of kind K still builds a node of kind K.
                          if ((object)this.Origin == null && (object)value == null)
                          {
                              throw new ArgumentNullException(nameof(value), "ParameterKind value can't be null.");
                          }

                          this.parameterKind = value; 
                          // Marks the builder as changed after every accepted assignment.
                          this.SetModified();
                          }
            }

            /// <summary>
            /// Value-or-builder member for the optional name; at build time a child builder's
            /// result wins over the value, which is used when there is no builder or it returns
            /// null.
            /// </summary>
            private Member<OrasLiteralExpr> parameterName;
            public OrasLiteralExpr ParameterName
            {
                get { return parameterName.Value; }
                set { this.parameterName.SetValue(value, this); }
            }

            /// <summary>
            /// Obtains the name's child builder through the factory, working on the field by
            /// reference so it stays attached to this builder.
            /// </summary>
            public TBuilder  GetParameterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OrasLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref this.parameterName);
            }

            public void SetParameterNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasLiteralExpr
            {
                this.parameterName.SetBuilder(builder, this);
            }

            public MemberProxy<OrasLiteralExpr> GetParameterNameSlot()
            {
                // The ref-returning lambda lets the proxy reach this builder's own field instead
                // of a copy.
                return CreateMemberProxy<OrasShowParameterOption.Builder, OrasLiteralExpr>(this, member => ref member.parameterName);
            }

            /// <summary>
            /// With an origin the result is a Copy carrying the builder's kind, its name wrapped in
            /// Option.New and the copy tracker token; otherwise the node is created through
            /// OrasEmit from the kind and the name.
            /// </summary>
            protected override OrasShowParameterOption BuildImpl()
            {
                if ((object)this.Origin != null)
                {
                    return this.Origin.Copy(this.parameterKind, Option.New(this.parameterName.Builder?.Build() ?? this.parameterName.Value), this.CopyTrackerToken);
                }

                try
                {
                    return OrasEmit.Instance.ShowParameterOption(
                        this.parameterKind, 
                        this.parameterName.Builder?.Build() ?? this.parameterName.Value);
                }
                catch (ArgumentNullException missingMemberException)
                {
                    // An ArgumentNullException raised during creation is rethrown as the builder's
                    // missing-member exception, so callers learn which member was not set.
                    throw this.GetMissingMemberException(missingMemberException);
                }
            }
        }
    }
}
