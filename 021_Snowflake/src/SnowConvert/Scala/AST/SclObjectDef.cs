/*
 * Holds an object definition in the Scala tree, made of a required SclIdent Id and an optional
 * class template, and reports Id.Text as the node's name. The internal constructors reject a null
 * Id and forward to protected ones, while the error-node constructors used by NodeFactory leave
 * both children unset. GetSlot, Replace and the Serializer visit Id first and then the optional
 * template. Copy and Replace create new nodes through SclEmit.Instance. The nested Builder
 * collects edits and, when it wraps an existing node, builds by calling Copy on that origin.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala;

// DO NOT MODIFY THIS FILE by hand: It was generated with the ASTree2 tool
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclObjectDef : SclCompound
    {
        // Children
        public readonly SclIdent Id;
        /// <summary>
        /// An absent template is an empty Option rather than null. GetSlot, the Serializer and Copy
        /// each go through the Option's Fill, Serialize or HasValue.
        /// </summary>
        public readonly Option<SclClassTemplateOpt> ClassTemplateOpt;

        public const string NodeName = "ObjectDef";

        private static NodeFactory factory;
        /// <summary>
        /// Value returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637638515957461985;
        /// <summary>
        /// Returns the text of the Id child as this node's name.
        /// </summary>
        public override string GetName()
        {
            return Id.Text;
        }

        /// <summary>
        /// Only Id is validated; classTemplateOpt is an Option and may be empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>
        /// Create a new instance of SclObjectDef that represents a valid snowscala program.
        /// </summary>
        internal SclObjectDef(SclIdent id, Option<SclClassTemplateOpt> classTemplateOpt) : this(MemberValidation(id) ? id : null, classTemplateOpt, 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclIdent id)
        {
            // Names the offending member so the exception's parameter name reads "Id".
            var nullMember = id == null ? "Id" : null;

            if(nullMember != null) {
                throw new System.ArgumentNullException(nullMember, "SclObjectDef must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter is never read. It only separates this unvalidated overload from the
        /// validated one with the same parameter types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclObjectDef(SclIdent id, Option<SclClassTemplateOpt> classTemplateOpt, int __filler) : base(0)
        {
            this.Id = id;
            this.ClassTemplateOpt = classTemplateOpt;
        }

        /// <summary>
        /// Same validation as above, keeping the source location and marking the node as non-error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclObjectDef(SclIdent id, Option<SclClassTemplateOpt> classTemplateOpt, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(id) ? id : null, classTemplateOpt)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclObjectDef(ref LocationInfo locationInfo, SclIdent id, Option<SclClassTemplateOpt> classTemplateOpt) : base(ref locationInfo, false)
        {
            this.Id = id;
            this.ClassTemplateOpt = classTemplateOpt;
        }

        /// <summary>
        /// The error-node constructors leave Id and ClassTemplateOpt unset. The LocationInfo-only
        /// form passes true as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclObjectDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclObjectDef(Sequence<PlainAtom> text) : base(text) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclObjectDef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclObjectDef(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ObjectDef; } }

        /// <summary>
        /// Index 0 is Id and index 1 the template. Option.Fill handles the slot when the template
        /// is empty, and the two cases must match SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
                case 0: return slot.Fill(Id);
                case 1: return this.ClassTemplateOpt.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SclObjectDef, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each argument falls back to the current child when left at default: a null id keeps
        /// this.Id. classTemplateOpt is a nullable Option, so null keeps the template while a
        /// supplied empty Option clears it. For example, Copy(id: otherIdent) gives a node with
        /// otherIdent and the same template.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclObjectDef Copy(
                                Snowflake.SnowConvert.Scala.AST.SclIdent id = default,
                                Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclClassTemplateOpt>? classTemplateOpt = default,
                                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateObjectDef(
                id is default(Snowflake.SnowConvert.Scala.AST.SclIdent) ? this.Id : id,
                classTemplateOpt.HasValue ? classTemplateOpt.Value : this.ClassTemplateOpt);
            TrackCopy(result, trackerTokenSource);
            return result;
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child, including the optional template, is mapped by ctx.Apply, and a new node
            // is created from the results.
            return SclEmit.Instance.CreateObjectDef(ctx.Apply(this.Id), ctx.Apply(this.ClassTemplateOpt));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclObjectDef, Builder>
        {
            protected override SclObjectDef CreateErrorNode(ref LocationInfo location)
            {
                return new SclObjectDef(ref location);
            }

            protected override SclObjectDef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclObjectDef(text);
            }

            public override Builder CreateBuilder(SclObjectDef node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// WriteChildren writes Id and then the Option, and CreateObject reads them back in that
        /// same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclObjectDef>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclObjectDef node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Id);
                node.ClassTemplateOpt.Serialize(ctx);
            }

            protected override SclObjectDef CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Uses the int-filler constructor, so reading back skips MemberValidation.
                return new SclObjectDef((SclIdent)ctx.Read(), Option<SclClassTemplateOpt>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Id is a plain field, so unlike the template it cannot hold a nested builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclObjectDef>
        {
            private SclIdent id;
            private Member<SclClassTemplateOpt> classTemplateOpt;

            /// <summary>
            /// Copies Id in every case, but copies the template only when the origin has one, so
            /// otherwise the member stays empty.
            /// </summary>
            public Builder(SclObjectDef origin = null) : base(origin)
            {
                if(origin != null) {
                    this.id = origin.Id;
                    if(origin.ClassTemplateOpt.HasValue) {
                        this.classTemplateOpt.Value = origin.ClassTemplateOpt.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return SclConstants.ObjectDef; }
            }

            public SclIdent Id
            {
                get { return id; }
                // Null is refused only for a fresh builder. With an origin, a null Id reaches
                // Copy, which then keeps the origin's Id. SetModified is called after every
                // assignment.
                set {
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException(nameof(value), "Id value can't be null.");
                    this.id = value;
                    SetModified();
                }
            }

            public SclClassTemplateOpt ClassTemplateOpt
            {
                get { return this.classTemplateOpt.Value; }
                set {
                    // Unlike Id, this setter has no null check.
                    this.classTemplateOpt.SetValue(value, this);
                }
            }

            public TBuilder GetClassTemplateOptBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclClassTemplateOpt
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {

                // Gets a builder for the template from the given factory through the IBaseBuilder
                // interface. The member is passed by ref so the result is stored in this builder's
                // field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclClassTemplateOpt, TNode, TBuilder>(factory, ref this.classTemplateOpt);
            }

            public void SetClassTemplateOptBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclClassTemplateOpt
            {
                this.classTemplateOpt.SetBuilder((IAstBuilder<SclClassTemplateOpt>)builder, this);
            }

            public MemberProxy<SclClassTemplateOpt> GetClassTemplateOptSlot()
            {
                // The ref-returning lambda lets the proxy reach this builder's own struct field
                // rather than a copy of it.
                return CreateMemberProxy(this, (builder => ref builder.classTemplateOpt));
            }

            /// <summary>
            /// With an origin, edits go through Copy, so an unset Id falls back to the origin's.
            /// The template comes from its nested builder if one was set and from the stored value
            /// otherwise. Only the fresh-build path runs inside the try, so only its
            /// ArgumentNullException, such as from a null id, is turned into a missing-member
            /// error.
            /// </summary>
            protected override SclObjectDef BuildImpl()
            {
                if(Origin != null) {
                    return Origin.Copy(
                        this.id,
                        ((IBuilder<SclClassTemplateOpt>)this.classTemplateOpt.Builder)?.Build() ?? this.classTemplateOpt.Value,
                        this.CopyTrackerToken
                    );
                }

                try {

                    return SclEmit.Instance.ObjectDef(
                        this.id,
                        ((IBuilder<SclClassTemplateOpt>)this.classTemplateOpt.Builder)?.Build() ?? this.classTemplateOpt.Value
                    );
                }
                catch (System.ArgumentNullException exc){
                    throw GetMissingMemberException(exc);
                }
            }
        }

    }
}
