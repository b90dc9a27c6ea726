/*
 * Holds a package clause in the Scala tree, made of a Package keyword, a qualified Id and an
 * optional trailing NewLine punctuator, and takes its name from the Id. The internal constructors
 * reject a null keyword or Id before forwarding to protected ones, while the error-node
 * constructors used by NodeFactory leave all three children unset. GetSlot, Replace and the
 * Serializer visit the children in the fixed order keyword, Id, NewLine. Copy and the nested
 * Builder treat the trailing newline as a three-state bool?: null keeps the current punctuator,
 * true sets Punctuator.NewLine and false removes it.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala;

// DO NOT MODIFY THIS FILE by hand: It was generated with the ASTree2 tool
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPackage : SclCompound
    {
        // Children
        public readonly SclKeyword Package;
        public readonly SclQualId Id;
        /// <summary>
        /// Empty Option when the clause has no trailing newline.
        /// </summary>
        public readonly Option<SclPunctuator> NewLine;

        public const string NodeName = "Package";

        private static NodeFactory factory;
        /// <summary>
        /// Value returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637612468355921713;
        /// <summary>
        /// Delegates to the qualified Id's own GetName.
        /// </summary>
        public override string GetName()
        {
            return Id.GetName();
        }

        /// <summary>
        /// The keyword and Id are both checked; newLine is optional and left unchecked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>
        /// Create a new instance of SclPackage that represents a valid snowscala program.
        /// </summary>
        internal SclPackage(SclKeyword package, SclQualId id, Option<SclPunctuator> newLine) : this(MemberValidation(package, id) ? package : null, id, newLine, 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword package, SclQualId id)
        {
            // Checks the keyword first, reporting it under NodeName ("Package"), and the Id second
            // as "Id". When both are null, only the keyword is named.
            var nullMember = package == null ? SclPackage.NodeName : id == null ? "Id" : null;

            if(nullMember != null) {
                throw new System.ArgumentNullException(nullMember, "SclPackage must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter is never read. It only separates this unvalidated overload from the
        /// validated one with the same parameter types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclPackage(SclKeyword package, SclQualId id, Option<SclPunctuator> newLine, int __filler) : base(0)
        {
            this.Package = package;
            this.Id = id;
            this.NewLine = newLine;
        }

        /// <summary>
        /// Same validation as above, keeping the source location and marking the node as non-error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclPackage(SclKeyword package, SclQualId id, Option<SclPunctuator> newLine, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(package, id) ? package : null, id, newLine)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclPackage(ref LocationInfo locationInfo, SclKeyword package, SclQualId id, Option<SclPunctuator> newLine) : base(ref locationInfo, false)
        {
            this.Package = package;
            this.Id = id;
            this.NewLine = newLine;
        }

        /// <summary>
        /// The error-node constructors leave Package, Id and NewLine unset. The LocationInfo-only
        /// form passes true as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclPackage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclPackage(Sequence<PlainAtom> text) : base(text) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclPackage(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclPackage(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Package; } }

        /// <summary>
        /// Slot 0 is the keyword, slot 1 the Id and slot 2 the optional NewLine filled through
        /// Option.Fill; the cases must match SlotCount of 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
                case 0: return slot.Fill(Package);
                case 1: return slot.Fill(Id);
                case 2: return this.NewLine.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SclPackage, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The keyword is always taken from this node, and a null id keeps this.Id. For newLine,
        /// null keeps the current punctuator, true gives Punctuator.NewLine and false gives
        /// Option.Empty. For example, Copy(newLine: false) on a package ending in a newline returns
        /// the same keyword and Id with NewLine empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclPackage Copy(
                                Snowflake.SnowConvert.Scala.AST.SclQualId id = default,
                                System.Nullable<bool> newLine = default,
                                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreatePackage(
                this.Package,
                id ?? this.Id,
                newLine.HasValue ? (newLine.Value ? (SclPunctuator)Punctuator.NewLine : Option.Empty) : this.NewLine);
            TrackCopy(result, trackerTokenSource);
            return result;
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All three children, including the optional NewLine, are mapped by ctx.Apply before a
            // new node is created.
            return SclEmit.Instance.CreatePackage(ctx.Apply(this.Package), ctx.Apply(this.Id), ctx.Apply(this.NewLine));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclPackage, Builder>
        {
            protected override SclPackage CreateErrorNode(ref LocationInfo location)
            {
                return new SclPackage(ref location);
            }

            protected override SclPackage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPackage(text);
            }

            public override Builder CreateBuilder(SclPackage node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// WriteChildren writes the keyword, the Id and then the NewLine Option, and CreateObject
        /// reads them back in that same order through the unvalidated int-filler constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPackage>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclPackage node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Package);
                ctx.Write(node.Id);
                node.NewLine.Serialize(ctx);
            }

            protected override SclPackage CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new SclPackage((SclKeyword)ctx.Read(), (SclQualId)ctx.Read(), Option<SclPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Only Id and the newline flag can be edited. The keyword is never stored, so an origin's
        /// keyword survives through Copy and the fresh-build path passes no keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPackage>
        {
            private Member<SclQualId> id;
            /// <summary>
            /// Null means no preference, so building from an origin keeps that origin's NewLine.
            /// </summary>
            private System.Nullable<bool> newLine;

            public Builder(SclPackage origin = null) : base(origin)
            {
                // The assignment runs only when the origin has a NewLine, so newLine ends up true
                // there and stays null otherwise.
                if(origin != null) {
                    this.id.Value = origin.Id;
                    if(origin.NewLine.HasValue) {
                        newLine = origin.NewLine.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return SclConstants.Package; }
            }

            public SclQualId Id
            {
                get { return this.id.Value; }
                set {
                    // Null is refused before SetValue, which also receives this builder.
                    this.id.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Id value can't be null."), this);
                }
            }

            public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclQualId
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {

                // Gets a builder for Id from the given factory through the IBaseBuilder interface.
                // The member is passed by ref so the result is stored in this builder's field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclQualId, TNode, TBuilder>(factory, ref this.id);
            }

            public SclQualId.Builder GetIdBuilder()
            {
                // Shortcut that uses SclQualId's own factory and builder type.
                return GetIdBuilder<SclQualId, SclQualId.Builder>(SclQualId.Factory);
            }

            public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclQualId
            {
                this.id.SetBuilder((IAstBuilder<SclQualId>)builder, this);
            }

            public MemberProxy<SclQualId> GetIdSlot()
            {
                // The ref-returning lambda lets the proxy reach this builder's own struct field
                // rather than a copy of it.
                return CreateMemberProxy(this, (builder => ref builder.id));
            }

            /// <summary>
            /// Setting false asks for the newline to be dropped on build, and setting null goes
            /// back to keeping whatever the origin had. Every set calls SetModified.
            /// </summary>
            public System.Nullable<bool> NewLine
            {
                get { return newLine; }
                set {
                    this.newLine = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, Copy applies the edits, reusing the origin's keyword and keeping its
            /// punctuator when newLine is null. The Id comes from its nested builder if one was
            /// set. Without an origin, the Id, the flag and this builder's Comments go to
            /// SclEmit.Instance.Package, and only that path turns ArgumentNullException into a
            /// missing-member error.
            /// </summary>
            protected override SclPackage BuildImpl()
            {
                if(Origin != null) {
                    return Origin.Copy(
                        ((IBuilder<SclQualId>)this.id.Builder)?.Build() ?? this.id.Value,
                        this.newLine,
                        this.CopyTrackerToken
                    );
                }

                try {

                    return SclEmit.Instance.Package(
                        ((IBuilder<SclQualId>)this.id.Builder)?.Build() ?? this.id.Value,
                        this.newLine,
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException exc){
                    throw GetMissingMemberException(exc);
                }
            }
        }

    }
}
