/*
 * Defines a script-statement node made of an exclamation punctuator, a keyword and an assignment
 * statement. The punctuator is handed to the SfsScriptStatement base rather than stored here.
 * GetSlot, the serializer and Replace therefore read it through the inherited ExclamationMark.
 * Construction, slot access, serialization and error nodes follow the same pattern as the
 * assignment node. However, Copy and the Builder can change only the assignment child, which the
 * Builder keeps in a Member field shared by its value property and its child-builder methods.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
namespace Miberia.SnowFlake.Script.Ast {
    public class SfsDefine: SfsScriptStatement {
        public readonly SfsKeyword Define;
        public readonly SfsAssignmentStatement Satement;
        public const string NodeName = "Define";
        /// <summary>
        /// Validates all three members before chaining; the punctuator is the argument routed
        /// through the ternary, so the check runs first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfsDefine(SfsPunctuator exclamationMark, SfsKeyword define, SfsAssignmentStatement satement):this(
                MemberValidation(exclamationMark, define, satement) ? exclamationMark : null, define, satement, 0)
            {}
        /// <summary>
        /// Checks ExclamationMark, Define and Satement in that order, and names the first null one
        /// in the thrown ArgumentNullException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SfsPunctuator exclamationMark, SfsKeyword define, SfsAssignmentStatement satement)
        {
            string paramName;
            if (null != (paramName =
                    null == exclamationMark ? "ExclamationMark" :
                     null == define ? "Define" :
                     null == satement ? "Satement" :
                    null))
                throw new ArgumentNullException(paramName,
                    "SfsDefine must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unchecked storing constructor used by deserialization. The int only distinguishes the
        /// overload, and the base receives the punctuator together with a 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsDefine(SfsPunctuator exclamationMark, SfsKeyword define, SfsAssignmentStatement satement, int __filler):
            base(exclamationMark, 0)
            {
                this.Define = define;
                this.Satement = satement;
            }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfsDefine(SfsPunctuator exclamationMark, SfsKeyword define, SfsAssignmentStatement satement,
            ref LocationInfo locationInfo):this(ref locationInfo,
                MemberValidation(exclamationMark, define, satement) ? exclamationMark : null, define, satement)
            {}
        /// <summary>
        /// Location-aware variant; the base receives both the location and the punctuator, and this
        /// class stores the other two.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsDefine(ref LocationInfo locationInfo,
                SfsPunctuator exclamationMark, SfsKeyword define, SfsAssignmentStatement satement):base(ref locationInfo, exclamationMark)
            {
                this.Define = define;
                this.Satement = satement;
            }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsDefine(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
            {}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal
        SfsDefine(Sequence<PlainAtom> text):base(text){}
        /// <summary>
        /// Error node: the base gets true as the error flag, and Define and Satement stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfsDefine(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
            {
            }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfsDefine(PlainAtom node):base(node){}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfsConstants.Define;} }
        /// <summary>
        /// Slot 0 is the punctuator held by the base, 1 the keyword and 2 the assignment. SlotCount
        /// is 3, and any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override
        int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(ExclamationMark);
                case 1: return slot.Fill(Define);
                case 2: return slot.Fill(Satement);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {get {return 3;}}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfsDefine> {
            public override long Key { get {return uniqueKey;}}
            /// <summary>
            /// Writes three single nodes; CreateObject reads and casts them back in the same order,
            /// so reordering either side breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(SfsDefine node,
                    SerializerContext ctx)
            {
                ctx.Write(node.ExclamationMark );
                ctx.Write(node.Define );
                ctx.Write(node.Satement );
            }
            protected override SfsDefine
                CreateObject(SerializerContext ctx) {
                return new SfsDefine((SfsPunctuator)ctx.Read(), (SfsKeyword)ctx.Read(), (SfsAssignmentStatement)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfsDefine, Builder> Factory {
            get {return factory ?? (factory = new NodeFactory());}
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfsDefine, Builder> {
            protected override SfsDefine
                CreateErrorNode(ref LocationInfo location) {
                return new SfsDefine(ref location);
            }
            protected override SfsDefine
                CreateErrorNode(Sequence<PlainAtom> text)
            {
                    return new SfsDefine(text);
            }
            public override Builder
                CreateBuilder(SfsDefine node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        const long uniqueKey = 639276724058060464L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SfsScriptStatement CopyScriptStatement(
           ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfsDefine Copy(
                SfsAssignmentStatement satement = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var news = SfsEmit.Instance.CreateDefine(
                    ExclamationMark, Define,
                    satement ?? Satement
                );
            TrackCopy(news, trackerTokenSource);
            return news;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SfsEmit.Instance.CreateDefine(
                    ctx.Apply(ExclamationMark),
                    ctx.Apply(Define),
                    ctx.Apply(Satement));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfsDefine>
        {

            /// <summary>
            /// Only the assignment child is seeded from the origin; the builder holds no field for
            /// the punctuator or the keyword.
            /// </summary>
            public Builder(SfsDefine origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.satement.Value = origin.Satement;
                }
            }
            public override int TypeId { get { return SfsConstants.Define;}}

            /// <summary>
            ///  Gets or sets the value of 
            ///  <see cref="SfsDefine.Satement">this.Satement</see> child.
            /// </summary>
            public SfsAssignmentStatement Satement {
                get {return satement.Value;}
                // Null is always rejected here, with or without an Origin, unlike the assignment
                // node's target setter. The builder itself is passed to SetValue along with the
                // value.
                set
                {
                    satement.SetValue(value ??
                            throw new ArgumentNullException("value",
                                "Satement value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a child builder for the assignment, created through the given factory. It
            /// works on the same satement member that the Satement property reads and writes.
            /// </summary>
            public TBuilder GetSatementBuilder<TNode, TBuilder>(
                        IBuilderFactory<TNode, TBuilder> factory
                    )
                    where TNode: SfsAssignmentStatement
                    where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SfsAssignmentStatement, TNode, TBuilder>(factory, ref satement);
            }
            /// <summary>
            /// Shortcut that uses the assignment node's own factory and Builder type.
            /// </summary>
            public SfsAssignmentStatement.Builder
                    GetSatementBuilder()
            {
                return GetSatementBuilder<SfsAssignmentStatement, SfsAssignmentStatement.Builder>(SfsAssignmentStatement.Factory);
            }
            /// <summary>
            /// Attaches an existing builder to the assignment member in place of a value.
            /// </summary>
            public void SetSatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfsAssignmentStatement
            {
                SetBuilder(builder, ref satement);
            }
            /// <summary>
            /// The proxy reaches the field by reference through the lambda, so writes through it
            /// land in this builder's member.
            /// </summary>
            public MemberProxy<SfsAssignmentStatement> GetSatementSlot() {
                return CreateMemberProxy<Builder, SfsAssignmentStatement>(this,
                    (Builder builder) => ref builder.satement);
            }
            BaseBuilder.Member<SfsAssignmentStatement> satement;
            
            /// <summary>
            /// With an Origin, Copy keeps the origin's punctuator and keyword. Without one,
            /// SfsEmit.Define receives only the assignment and Comments, and a missing assignment
            /// surfaces as a missing-member exception.
            /// </summary>
            protected override SfsDefine BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                            satement.GetValue(),
                        CopyTrackerToken
                    );
                }
                try {
                    return SfsEmit.Instance.Define(
                            satement.GetValue(),
                            Comments
                        );
                }
                catch(ArgumentNullException missing) {
                    throw GetMissingMemberException(missing);
                }
            }
        }
    }
}
