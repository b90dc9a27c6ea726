/*
 * Represents one PL/SQL parameter declaration as an immutable tree node with two children: an
 * optional name, held by the base class, and an optional parameter description. The accessor
 * overrides read the data type, mode and default value from the description. Copy, Replace and the
 * Builder produce new nodes through OraEmit, while the serializer and the error factory call the
 * constructors directly. Every child walk uses the same order, name first and then description:
 * GetSlot, the serializer's write and read, and the Builder's members.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// PL/SQL parameter definition
    /// </summary>
    public class OraPlParameterDeclaration : SqlParameterDeclaration, IOraAst
    {
        /// <summary>
        /// Intrinsic Fields
        /// </summary>
        public readonly Option<OraPlParameterDescription> ParameterDescription;

        public const string NodeName = "PlParameterDeclaration";

        #region Builtin Methods
        /// <summary>
        /// Get the Data Type of the Parameter
        /// </summary>
        public override ISqlDataType GetParameterType()
        {
            // When the description's data type is an OraPlDataTypeAttributeRef, the wrapped
            // DataType is returned instead of the reference itself. Any other type is returned as
            // it is, and null is returned when there is no description.
            if (!(this.ParameterDescription.Value?.DataType is OraPlDataTypeAttributeRef dataTypeAttributeRef))
            {
                return this.ParameterDescription.Value?.DataType ?? null;
            }
            return dataTypeAttributeRef.DataType;
        }
        public override bool IsDefaultValue()
        {
            // This is true only when a description is present and it carries a default expression.
            // An absent description yields false without reading its DefaultExpression.
            return this.ParameterDescription.HasValue ? this.ParameterDescription.Value.DefaultExpression.HasValue : false;
        }
        public override ParameterModeKind GetParameterMode()
        {
            // With no description this falls back to default(ParameterModeKind), which is the enum
            // member whose value is zero.
            return this.ParameterDescription.Value?.Mode ?? default(ParameterModeKind);
        }
        public override ISqlParameterDefaultValue GetDefaultValue()
        {
            // With no description the null-conditional makes the result null. Otherwise this
            // unwraps the description's DefaultExpression option.
            return this.ParameterDescription.Value?.DefaultExpression.Value;
        }
        public override ISqlParameterMode GetMode()
        {
            // The description object itself serves as the ISqlParameterMode, so mode details come
            // from the same node that holds the data type and default.
            return this.ParameterDescription.Value;
        }
        #endregion

        #region Copy/Replace/Serializer/Unparse/Factory/Builder/Visitor

        // Member validation & Constructors
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation()
        {
            { String invalidMember = null; if (invalidMember != null) throw new ArgumentNullException(invalidMember, "OraPlParameterDeclaration must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Every constructor reads this static field. The read makes the runtime run this class's
        /// static initialization, which copies OraLanguageServices.InitToken and so touches
        /// OraLanguageServices first.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;
        
        /// <summary>Initializing Constructor</summary>
        [ExcludeFromCodeCoverage]
        internal OraPlParameterDeclaration(Option<SqlName> name, Option<OraPlParameterDescription> parameterDescription) : this(name, parameterDescription, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlParameterDeclaration(Option<SqlName> name, Option<OraPlParameterDescription> parameterDescription, ref LocationInfo locationInfo) : this(ref locationInfo, name, parameterDescription) { }

        /// <summary>
        /// The unused int parameter only gives this constructor a signature separate from the
        /// internal initializing one. The serializer's CreateObject calls this overload with 0, and
        /// it passes 0 on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlParameterDeclaration(Option<SqlName> name, Option<OraPlParameterDescription> parameterDescription, int __filler)
            : base(name, 0)
        {
            var _ = InitToken;
            this.ParameterDescription = parameterDescription;
        }

        /// <summary>
        /// The source location is passed by ref to the base constructor, and the two children are
        /// then stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlParameterDeclaration(ref LocationInfo locationInfo, Option<SqlName> name, Option<OraPlParameterDescription> parameterDescription)
            : base(ref locationInfo, name)
        {
            var _ = InitToken;
            this.ParameterDescription = parameterDescription;
        }
        
        /// <summary>
        /// This builds a node flagged by isError and never assigns ParameterDescription, so the
        /// field keeps its default option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlParameterDeclaration(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }
        
            
        /// <summary>
        /// This creates an error node from raw atom text; NodeFactory uses it when parsing cannot
        /// build a proper declaration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlParameterDeclaration(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }
        
        /// <summary>
        /// This is a location-only error node: it always passes true as the base isError flag, and
        /// the description stays unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlParameterDeclaration(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }
        
        /// <summary>
        /// The node is built from a single PlainAtom by the base constructor, and the description
        /// is left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlParameterDeclaration(PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }
        
        /// <summary>Identifies the node type</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlParameterDeclaration; } }
        
        /// <summary>Fills the slot of the immediate child sub-tree at the given index</summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 fills the slot from Name and index 1 from ParameterDescription. This matches
            // SlotCount of 2, and any other index throws.
            switch (index)
            {
                case 0: return this.Name.Fill(ref slot);
                case 1: return this.ParameterDescription.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary>The node factory</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlParameterDeclaration, Builder> Factory
        {
            // The factory is created on first access and cached in the static field declared
            // below.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPlParameterDeclaration, Builder>
        {
            protected override OraPlParameterDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlParameterDeclaration(ref location);
            }
            protected override OraPlParameterDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlParameterDeclaration(text);
            }
            public override Builder CreateBuilder(OraPlParameterDeclaration node)
            {
                return new Builder(node);
            }
        }
        private static Factory<OraPlParameterDeclaration, Builder> factory;
        /// <summary>
        /// This copy passes null for the description, which means "keep this node's description",
        /// and forwards the name argument unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlParameterDeclaration CopyParameterDeclaration(
            Option<SqlName>? name,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return
                this.Copy(
                    name,
                    null,
                    trackerTokenSource);
        }


        /// <summary>
        /// Constructs a copy of the node with as many replaced portions as passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlParameterDeclaration Copy(
            Option<SqlName>? name = null,
            Option<OraPlParameterDescription>? parameterDescription = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For each argument, null means "keep the current child", while any supplied Option
            // replaces it. For example, Copy(name: an empty Option) yields a node with no name and
            // the same description.
            OraPlParameterDeclaration result =
                OraEmit.Instance.CreatePlParameterDeclaration(
                    name.HasValue ? name.Value : this.Name,
                    parameterDescription.HasValue ? parameterDescription.Value : this.ParameterDescription);
            // The new node is registered as a copy through the tracker token source, which may be
            // null when the default is used.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Checks wether the node should be replaced, and returns its equivalent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is always created
            // from the results.
            return
                OraEmit.Instance.CreatePlParameterDeclaration(
                    ctx.Apply(this.Name),
                    ctx.Apply(this.ParameterDescription)
                );
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export( typeof( Zenletia.Common.Serialization.ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraPlParameterDeclaration>
        {
            /// <summary>
            /// The serializer identifies this node type by the constant uniqueKey defined after
            /// this class.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraPlParameterDeclaration node, SerializerContext ctx)
            {
                // Children are written in the same order that CreateObject reads them back, name
                // first and then description. Changing one order without the other would mismatch
                // the stream.
                node.Name.Serialize(ctx);
                node.ParameterDescription.Serialize(ctx);

            }

            protected override OraPlParameterDeclaration CreateObject(SerializerContext ctx)
            {
                // This reads the two options in write order and calls the filler constructor, so
                // the node takes no location information.
                return new OraPlParameterDeclaration(
                    Option<SqlName>.Read(ctx),
                    Option<OraPlParameterDescription>.Read(ctx),
                    0);
            }

        }

        private const long uniqueKey = 639276723780422266L;
        
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlParameterDeclaration>
        {
            private Member<SqlName> name;
            private Member<OraPlParameterDescription> parameterDescription;
            /// <summary>
            /// Only children that are present are copied into the members. A missing name or
            /// description leaves the matching member unset.
            /// </summary>
            public Builder(OraPlParameterDeclaration origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Name.HasValue) name.Value = origin.Name.Value;
                    if (origin.ParameterDescription.HasValue) parameterDescription.Value = origin.ParameterDescription.Value;
                }
            }
            public override int TypeId { get { return OraConstants.PlParameterDeclaration; } }

            public SqlName Name
            {
                get { return this.name.Value; }
                set { this.name.SetValue(value, this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // This returns a child builder for the name slot from the given factory, working
                // on the name member by ref so the builder stays attached to this slot.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the name member through a ref-returning lambda, so reads and
            /// writes through it change this builder's own field.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(
                    this,
                    (Builder builder) => ref builder.name);
            }
            public OraPlParameterDescription ParameterDescription
            {
                get { return this.parameterDescription.Value; }
                set { this.parameterDescription.SetValue(value, this); }
            }

            public TBuilder GetParameterDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlParameterDescription
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.parameterDescription);
            }

            public void SetParameterDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlParameterDescription
            {
                this.parameterDescription.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlParameterDescription> GetParameterDescriptionSlot()
            {
                return CreateMemberProxy(
                    this,
                    (Builder builder) => ref builder.parameterDescription);
            }
            protected override OraPlParameterDeclaration BuildImpl()
            {
                // With an origin, the result goes through Copy so the origin's copy tracking and
                // the CopyTrackerToken apply. For each member, the output of an attached child
                // builder takes precedence over the stored value.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        Zenletia.Common.AST.Option.New<SqlName>((this.name.Builder as IBuilder<SqlName>)?.Build() ?? this.name.Value),
                        Zenletia.Common.AST.Option.New<OraPlParameterDescription>((this.parameterDescription.Builder as IBuilder<OraPlParameterDescription>)?.Build() ?? this.parameterDescription.Value),
                        this.CopyTrackerToken);
                }
                // Without an origin, the node is created through OraEmit.PlParameterDeclaration,
                // again preferring child builder output over stored values.
                try
                {

                    return OraEmit.Instance.PlParameterDeclaration(
                        (this.name.Builder as IBuilder<SqlName>)?.Build() ?? this.name.Value,
                        (this.parameterDescription.Builder as IBuilder<OraPlParameterDescription>)?.Build() ?? this.parameterDescription.Value
                    );
                }
                catch (System.ArgumentNullException exc)
                {
                    // An ArgumentNullException from creation is turned into the missing-member
                    // exception given by GetMissingMemberException.
                    throw GetMissingMemberException(exc);

                }
            }

        }
        #endregion
        #endregion

    }

}
