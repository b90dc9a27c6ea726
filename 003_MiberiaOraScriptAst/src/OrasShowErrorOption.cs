/*
 * Represents the ERRORS option of a SHOW command as an immutable syntax node holding a required
 * keyword and two optional children, an argument and a literal name. Normal nodes come from
 * constructors that reject a null keyword, while the error nodes made by the nested factory carry
 * only a location or raw text. Tree walkers read the three children through a fixed slot order,
 * Replace and Copy rebuild the node through OrasEmit, and the nested serializer writes and reads
 * the same three children in that same order. The Builder collects the optional children, either
 * as values or as child builders, and produces a node either by copying an origin node or by
 * calling OrasEmit.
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
    /// <para><strong>ShowErrorOption</strong> is a compound node of Miberia.Ora.Script.Ast, 
    /// inheriting from <see cref="OrasShowOption"/>. It represents the ERRORS option of a SHOW command, 
    /// with an optional argument and an optional argument name.<br />
    /// <see cref="Miberia.Ora.Script.Ast.OrasShowErrorOption"/> can be instantiated from its <see cref="Factory"/>, which is  
    /// available as a static singleton instance property of this class, or built with its <see cref="Builder"/>.
    /// </para>
    /// </summary>
    /// <seealso cref="OrasShowOption"/>
    public class OrasShowErrorOption : OrasShowOption
    {
        /// <summary>
        /// Required child that the validating constructors reject when null; Copy and the Builder
        /// always keep it from the source node, and only Replace can change it through ctx.Apply.
        /// </summary>
        public readonly OrasKeyword Errors;
        /// <summary>
        /// Both optional children are Option wrappers, so absence is an empty Option rather than
        /// null, and the Builder constructor tests HasValue before reading Value.
        /// </summary>
        public readonly Option<OrasShowErrorOptionArgument> ErrorArgument;
        public readonly Option<OrasLiteralExpr> ArgumentName;
        public const string NodeName = "ShowErrorOption";
        private static NodeFactory factory;
        /// <summary>
        /// Key the nested Serializer reports to tag this node type in saved data; it differs from
        /// the key of the parameter option so the two types stay apart.
        /// </summary>
        private const long uniqueKey = 639276724018048472L;


        /// <summary>
        /// The conditional in the chained call runs MemberValidation before any base constructor,
        /// so a null keyword throws ArgumentNullException naming Errors and no node is built; the
        /// default branch is never reached because validation either returns true or throws. The
        /// trailing 0 selects the unvalidated protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OrasShowErrorOption(OrasKeyword errors, Option<OrasShowErrorOptionArgument> errorArgument, Option<OrasLiteralExpr> argumentName) : this(MemberValidation(errors)? errors: default, errorArgument, argumentName, 0)
        {
        }

        /// <summary>
        /// Returns true only so it can sit inside a constructor-chain expression; its real effect
        /// is the throw, whose parameter name tells callers which member was missing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword errors)
        {
            string member = errors == null? "Errors": null;
            if (member != null)
            {
                throw new ArgumentNullException(member, "OrasShowErrorOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasShowErrorOption"/> class.
        /// </summary>
        /// <param name="errors">The ERRORS keyword.</param>
        /// <param name="errorArgument">The optional argument of the option.</param>
        /// <param name="argumentName">The optional name given with the argument.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOption(OrasKeyword errors, Option<OrasShowErrorOptionArgument> errorArgument, Option<OrasLiteralExpr> argumentName, int __filler) : base(0)
        {
            // No null check here: both the serializer's CreateObject and the validating overload
            // arrive at this constructor, and only the latter has checked the keyword.
            this.Errors = errors;
            this.ErrorArgument = errorArgument;
            this.ArgumentName = argumentName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrasShowErrorOption"/> class.
        /// </summary>
        /// <param name="errors">The ERRORS keyword.</param>
        /// <param name="errorArgument">The optional argument of the option.</param>
        /// <param name="argumentName">The optional name given with the argument.</param>
        /// <param name="locationInfo">Token location information used for errors.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OrasShowErrorOption(OrasKeyword errors, Option<OrasShowErrorOptionArgument> errorArgument, Option<OrasLiteralExpr> argumentName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(errors)? errors: default, errorArgument, argumentName)
        {
        }
        /// <summary>
        /// Keeps the token location; reached after validation from the internal overload that takes
        /// a ref LocationInfo, and passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOption(ref LocationInfo locationInfo, OrasKeyword errors, Option<OrasShowErrorOptionArgument> errorArgument, Option<OrasLiteralExpr> argumentName) : base(ref locationInfo, isError: false)
        {
            this.Errors = errors;
            this.ErrorArgument = errorArgument;
            this.ArgumentName = argumentName;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; the members stay at their default
        /// values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; Errors stays null and the Option fields keep their
        /// default values, so code walking slots on such nodes must expect that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OrasShowErrorOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with isError true; NodeFactory uses this and the text overload
        /// for CreateErrorNode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OrasShowErrorOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Wraps a single atom; the members stay at their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOption(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Same constant as Builder.TypeId, so the node and its builder report one type tag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.ShowErrorOption; }
        }

        /// <summary>
        /// Maps child positions to members in a fixed order: 0 is Errors, 1 the argument, 2 the
        /// name, with the optional ones filling the slot through their Option. Any other index,
        /// negatives included, throws ArgumentException, so the valid range is 0 to SlotCount minus
        /// 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill( Errors);
                case 1: return ErrorArgument.Fill(ref slot);
                case 2: return ArgumentName.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a member means changing both.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// A node factory that creates instances of OrasShowErrorOption.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OrasShowErrorOption, OrasShowErrorOption.Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns a copy of this OrasShowErrorOption.
        /// </summary>
        /// <param name="trackerTokenSource">Optional token that can be use to track the copying.</param>
        /// <param name="errorArgument">The optional argument of the option.</param>
        /// <param name="argumentName">The optional name given with the argument.</param>
        /// <returns>The copy.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OrasShowErrorOption Copy(Option<OrasShowErrorOptionArgument>? errorArgument = null, Option<OrasLiteralExpr>? argumentName = null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            // A null nullable argument means keep the current child, while any supplied Option,
            // even an empty one, replaces it; for example Copy(argumentName: Option.New(name))
            // keeps ErrorArgument and swaps only the name. Errors is always taken from this node.
            var copy = OrasEmit.Instance.CreateShowErrorOption(this.Errors, errorArgument.HasValue ? errorArgument.Value :this.ErrorArgument, argumentName.HasValue? argumentName.Value :this.ArgumentName);
            // Records the copy against the optional tracker source before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child, the keyword included, through the replacer context and builds a
            // fresh node from the results.
            return OrasEmit.Instance.CreateShowErrorOption(ctx.Apply(this.Errors), ctx.Apply(this.ErrorArgument), ctx.Apply(this.ArgumentName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasShowErrorOption, OrasShowErrorOption.Builder>
        {
            /// <summary>
            /// Error nodes are made through the location-only and raw-text constructors, so they
            /// carry no children.
            /// </summary>
            protected override OrasShowErrorOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasShowErrorOption(ref location);
            }
            protected override OrasShowErrorOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasShowErrorOption(text);
            }

            /// <summary>
            /// The returned builder starts from the given node, so building it later goes through
            /// Copy.
            /// </summary>
            public override OrasShowErrorOption.Builder CreateBuilder(OrasShowErrorOption node)
            {
                return new OrasShowErrorOption.Builder(node);
            }
        }

        ///<summary>
        /// Node serializer responsible of save and load purposes.
        ///</summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OrasShowErrorOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OrasShowErrorOption node, SerializerContext ctx)
            {
                // Writes the keyword, then the argument, then the name; CreateObject reads in
                // exactly this order, so changing one without the other breaks loading saved data.
                ctx.Write(node.Errors);
                node.ErrorArgument.Serialize(ctx);
                node.ArgumentName.Serialize(ctx);
            }

            protected override OrasShowErrorOption CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips the null check on the keyword, so a
                // loaded node keeps whatever was read.
                return new OrasShowErrorOption((OrasKeyword)ctx.Read(), Option<OrasShowErrorOptionArgument>.Read(ctx), Option<OrasLiteralExpr>.Read(ctx), 0);
            }
        }


        /// <summary>
        /// Serves as a builder for instances of <see cref="OrasShowErrorOption"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasShowErrorOption>
        {

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">The instance of <see cref="OrasShowErrorOption"/>
            /// from which the building process starts.</param>
            public Builder(OrasShowErrorOption origin = null) : base(origin)
            {
                // Only present optional children are copied in; the keyword is not stored in the
                // builder at all, because BuildImpl takes it from the origin through Copy.
                if (origin != null)
                {
                    if (origin.ErrorArgument.HasValue)
                    {
                        this.errorArgument.Value = origin.ErrorArgument.Value;
                    }
                    if (origin.ArgumentName.HasValue)
                    {
                        this.argumentName.Value = origin.ArgumentName.Value;
                    }
                }
            }


            public override int TypeId
            {
                get { return OrasConstants.ShowErrorOption; }
            }

            /// <summary>
            /// Holds either a direct value or a child builder; BuildImpl prefers the builder's
            /// result and falls back to the value when there is no builder or it builds null.
            /// </summary>
            private Member<OrasShowErrorOptionArgument> errorArgument;
            public OrasShowErrorOptionArgument ErrorArgument
            {
                get { return errorArgument.Value; }
                set { this.errorArgument.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the argument's child builder through the given factory, working on this field
            /// by reference so what it stores stays in this builder.
            /// </summary>
            public TBuilder  GetErrorArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OrasShowErrorOptionArgument where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OrasShowErrorOptionArgument, TNode, TBuilder>(factory, ref this.errorArgument);
            }

            /// <summary>
            /// Attaches an existing builder for the argument; at build time its result takes
            /// precedence over a value set through the property.
            /// </summary>
            public void SetErrorArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasShowErrorOptionArgument
            {
                this.errorArgument.SetBuilder(builder, this);
            }

            public MemberProxy<OrasShowErrorOptionArgument> GetErrorArgumentSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own member rather than a copy.
                return CreateMemberProxy<OrasShowErrorOption.Builder, OrasShowErrorOptionArgument>(this, member => ref member.errorArgument);
            }

            /// <summary>
            /// Same value-or-builder arrangement as errorArgument, here for the literal name.
            /// </summary>
            private Member<OrasLiteralExpr> argumentName;
            public OrasLiteralExpr ArgumentName
            {
                get { return argumentName.Value; }
                set { this.argumentName.SetValue(value, this); }
            }

            public TBuilder  GetArgumentNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OrasLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref this.argumentName);
            }

            public void SetArgumentNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasLiteralExpr
            {
                this.argumentName.SetBuilder(builder, this);
            }

            public MemberProxy<OrasLiteralExpr> GetArgumentNameSlot()
            {
                return CreateMemberProxy<OrasShowErrorOption.Builder, OrasLiteralExpr>(this, member => ref member.argumentName);
            }

            /// <summary>
            /// With an origin the result is a Copy of it, so the keyword and the tracker token come
            /// from there; without one the node is created through OrasEmit from the collected
            /// children and the builder's comments.
            /// </summary>
            protected override OrasShowErrorOption BuildImpl()
            {
                if ((object)this.Origin != null)
                {
                    // Both children are wrapped with Option.New, so the copy always replaces them
                    // with the builder's current state, even when neither was changed.
                    return this.Origin.Copy(Option.New(this.errorArgument.Builder?.Build() ?? this.errorArgument.Value), Option.New(this.argumentName.Builder?.Build() ?? this.argumentName.Value), this.CopyTrackerToken);
                }

                try
                {
                    return OrasEmit.Instance.ShowErrorOption(
                        this.errorArgument.Builder?.Build() ?? this.errorArgument.Value, 
                        this.argumentName.Builder?.Build() ?? this.argumentName.Value, 
                        this.Comments);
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
