/*
 * Represents a SET data type in the syntax tree as the SET keyword, a required
 * VtComplexTypeDefinition and an optional size. The validating constructors reject a missing
 * keyword or definition but accept an empty size, while the error nodes built from a location or
 * from text leave every child unset. GetSlot and the Serializer both visit the children in the
 * order keyword, definition, size. Copy, Replace and the Builder return new nodes through
 * VtEmit.Instance, and the Builder holds the definition and size as members that can carry either
 * a node or a nested builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Vt.Sql.Ast
{
    public class VtSetType : Miberia.AnsiSql.AST.SqlDataType
    {
        /// <summary>
        /// Set and SetDefinition are required, while Size is an Option that may be empty;
        /// MemberValidation checks only the first two.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Set;
        public readonly VtComplexTypeDefinition SetDefinition;
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> Size;
        public const string NodeName = "SetType";
        /// <summary>
        /// Assigned in the static constructor from VtLanguageServices.InitToken, which makes
        /// VtLanguageServices run its static initialization before this type is used; the instance
        /// constructors only read it.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Filled lazily by the Factory property and reused afterwards.
        /// </summary>
        private static VtSetType.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the key of this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723730660374L;

        static VtSetType()
        {
            VtSetType.InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// Ignores the format argument and returns the keyword text for every format.
        /// </summary>
        public override string GetName(Miberia.AnsiSql.AST.NameFormat format)
        {
            return "SET";
        }

        /// <summary>
        /// Throws ArgumentNullException if Set or SetDefinition is null; an empty Size is accepted.
        /// The trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtSetType(Miberia.AnsiSql.AST.SqlKeyword @set, VtComplexTypeDefinition setDefinition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> size)
          : this(MemberValidation(@set, setDefinition) ? @set : null, setDefinition, size, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @set, VtComplexTypeDefinition setDefinition)
        {
            string name;
            if (@set == null)
                name = "Set";
            else if (setDefinition == null)
                name = "SetDefinition";
            else
                name = null;
            if (name != null)
                throw new ArgumentNullException(name, "VtSetType must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without checks; the int only tells this overload apart from the
        /// validating one. The deserializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtSetType(Miberia.AnsiSql.AST.SqlKeyword @set, VtComplexTypeDefinition setDefinition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> size, int __filler)
          : base(0)
        {
            _ = VtSetType.InitToken;
            this.Set = @set;
            this.SetDefinition = setDefinition;
            this.Size = size;
        }

        /// <summary>
        /// Runs the same validation as the three-argument constructor and also records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtSetType(Miberia.AnsiSql.AST.SqlKeyword @set, VtComplexTypeDefinition setDefinition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> size, ref Zenletia.Common.AST.LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(@set, setDefinition) ? @set : null, setDefinition, size)
        {
        }

        /// <summary>
        /// Stores the children with a location and passes false to the base, so the node is not
        /// flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtSetType(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @set, VtComplexTypeDefinition setDefinition, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> size)
          : base(ref locationInfo, false)
        {
            _ = VtSetType.InitToken;
            this.Set = @set;
            this.SetDefinition = setDefinition;
            this.Size = size;
        }

        /// <summary>
        /// Sets no child field; isError decides whether the node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtSetType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = VtSetType.InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text; no child field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtSetType(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
            _ = VtSetType.InitToken;
        }

        /// <summary>
        /// Error node for a location: passes true as the error flag and sets no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtSetType(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = VtSetType.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtSetType(PlainAtom node) : base(node)
        {
            _ = VtSetType.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.SetType;

        /// <summary>
        /// Positions are 0 for the keyword, 1 for the definition passed as a compound, and 2 for
        /// the size, which the Option fills itself so an empty size needs no case here. Any other
        /// index throws ArgumentException, and SlotCount must stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.Atom)((Miberia.AnsiSql.AST.SqlKeyword)this.Set));
                case 1:
                    return slot.Fill((Zenletia.Common.AST.ICompound)this.SetDefinition);
                case 2:
                    return this.Size.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<VtSetType, VtSetType.Builder> Factory
        {
            get
            {
                return VtSetType.factory ?? (VtSetType.factory = new VtSetType.NodeFactory());
            }
        }

        /// <summary>
        /// A null setDefinition keeps the current one. Size is a nullable Option so that "not
        /// given" differs from "empty": a null size keeps the current size, while passing an empty
        /// Option gives a copy with no size. The SET keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtSetType Copy(VtComplexTypeDefinition setDefinition = null, Option<Miberia.AnsiSql.AST.SqlDataTypeSize>? size = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtSetType node = VtEmit.Instance.CreateSetType(this.Set, setDefinition ?? this.SetDefinition, size.HasValue ? size.Value : this.Size);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes the keyword, definition and optional size through the replacer context and builds
        /// a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateSetType(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Set), ctx.Apply<VtComplexTypeDefinition>(this.SetDefinition), ctx.Apply<Miberia.AnsiSql.AST.SqlDataTypeSize>(this.Size));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtSetType, VtSetType.Builder>
        {
            protected override VtSetType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new VtSetType(ref location);
            }

            protected override VtSetType CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new VtSetType(text);
            }

            public override VtSetType.Builder CreateBuilder(VtSetType node)
            {
                return new VtSetType.Builder(node);
            }
        }

        /// <summary>
        /// Found through the Export attribute. Write and read order must match (keyword,
        /// definition, size), or stored nodes would be misread.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtSetType>
        {
            public override long Key => VtSetType.uniqueKey;

            protected override void WriteChildren(VtSetType node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Set);
                ctx.Write<VtComplexTypeDefinition>(node.SetDefinition);
                // The size is written through its Option, so an empty size also takes its position
                // in the stream, and CreateObject reads it back there with Option.Read.
                node.Size.Serialize(ctx);
            }

            protected override VtSetType CreateObject(SerializerContext ctx)
            {
                // Reads in write order through the non-validating constructor, so null children
                // from the stream are not rejected here.
                return new VtSetType((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (VtComplexTypeDefinition)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtSetType>
        {
            private BaseBuilder.Member<VtComplexTypeDefinition> setDefinition;
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlDataTypeSize> size;

            /// <summary>
            /// Copies the origin's definition, and copies its size only when one is present, so an
            /// origin without a size leaves the size member empty.
            /// </summary>
            public Builder(VtSetType origin = null) : base(origin)
            {
                if (origin == null)
                    return;
                this.setDefinition.Value = origin.SetDefinition;
                if (!origin.Size.HasValue)
                    return;
                this.size.Value = origin.Size.Value;
            }

            public override int TypeId => VtConstants.SetType;

            /// <summary>
            /// The setter rejects null, so the definition can't be cleared through this property.
            /// </summary>
            public VtComplexTypeDefinition SetDefinition
            {
                get => this.setDefinition.Value;
                set
                {
                    this.setDefinition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetDefinition value can't be null."), this);
                }
            }

            /// <summary>
            /// Asks the shared base GetBuilder for a builder of the definition member, passing that
            /// member by reference so the result is tied to this builder's field.
            /// </summary>
            public TBuilder GetSetDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : VtComplexTypeDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<VtComplexTypeDefinition, TNode, TBuilder>(factory, ref this.setDefinition);
            }

            public void SetSetDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : VtComplexTypeDefinition
            {
                this.setDefinition.SetBuilder((IAstBuilder<VtComplexTypeDefinition>)builder, this);
            }

            /// <summary>
            /// The proxy reaches the definition member through a by-reference accessor, so changes
            /// made through it land in this builder's field and not in a copy.
            /// </summary>
            public MemberProxy<VtComplexTypeDefinition> GetSetDefinitionSlot()
            {
                return BaseBuilder.CreateMemberProxy<VtSetType.Builder, VtComplexTypeDefinition>(this, (VtSetType.Builder builder) => ref builder.setDefinition);
            }

            /// <summary>
            /// Unlike SetDefinition, the setter passes the value on without a null check.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlDataTypeSize Size
            {
                get => this.size.Value;
                set
                {
                    this.size.SetValue(value, this);
                }
            }

            public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlDataTypeSize, TNode, TBuilder>(factory, ref this.size);
            }

            public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlDataTypeSize
            {
                this.size.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlDataTypeSize>)builder, (BaseBuilder)this);
            }

            /// <summary>
            /// Same by-reference proxy as GetSetDefinitionSlot, but for the size member.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlDataTypeSize> GetSizeSlot()
            {
                return BaseBuilder.CreateMemberProxy<VtSetType.Builder, Miberia.AnsiSql.AST.SqlDataTypeSize>(this, (BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlDataTypeSize, VtSetType.Builder>)((VtSetType.Builder builder) => ref builder.size));
            }

            /// <summary>
            /// With an origin, the size given to Copy is always wrapped as a value, built from a
            /// size builder if there is one or else taken from the stored size. Copy therefore
            /// never falls back to the origin's own size, and the builder's size state decides the
            /// result. Without an origin, VtEmit.Instance.SetType makes the node from the
            /// definition, size and comments, and any ArgumentNullException becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override VtSetType BuildImpl()
            {
                if ((object)this.Origin != null)
                    return this.Origin.Copy(this.setDefinition.GetValue(), (Option<Miberia.AnsiSql.AST.SqlDataTypeSize>?)Option.New<Miberia.AnsiSql.AST.SqlDataTypeSize>(this.size.Builder?.Build() ?? this.size.Value), this.CopyTrackerToken);
                try
                {
                    return VtEmit.Instance.SetType(this.setDefinition.GetValue(), this.size.Builder?.Build() ?? this.size.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
