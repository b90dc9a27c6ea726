/*
 * A syntax-tree node for a column constraint made of a required case-specific phrase and an
 * optional constraint name, together with its abstract base. Nodes come from the validating
 * internal constructors, from the Builder (which either copies an origin node or emits a new one
 * through TdEmit), from the Serializer, or from Copy and Replace, which both go through
 * TdEmit.Instance.CreateCaseSpecificColumnConstraint. The slots, the serializer and the builder
 * all handle the name first and the phrase second. The base class ties every node to
 * TdLanguageServices through a static token that is read during construction.
 */
using System;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast { 
#line 96 "T12Grammar.glrgen1"

        public class TdCaseSpecificColumnConstraint : TdCaseSpecificColumnConstraintBase { 	
            /// <summary>
            /// The validating internal constructors and the Builder setter reject a null phrase,
            /// while the protected constructors and the deserialization path assign whatever value
            /// they are given.
            /// </summary>
            public readonly TdCaseSpecificPhrase CaseSpecificPhrase;

            public const string NodeName = "CaseSpecificColumnConstraint";
            /// <summary>
            /// Created on the first read of the Factory property and reused after that.
            /// </summary>
            private static NodeFactory factory;
            /// <summary>
            /// Returned as the Serializer's Key, which the serialization layer uses to tie stored
            /// data to this node type, so changing it changes that identifier.
            /// </summary>
            private const long uniqueKey = 639276723623436251L;

            [ExcludeFromCodeCoverage]
            private static bool MemberValidation(TdCaseSpecificPhrase caseSpecificPhrase) {
                var memberName = caseSpecificPhrase == null ? "CaseSpecificPhrase" : null;

                if (memberName != null) {
                    throw new ArgumentNullException(memberName, "TdCaseSpecificColumnConstraint must not contain null members.");
                }

                return true;
            }

            [ExcludeFromCodeCoverage]
            internal TdCaseSpecificColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCaseSpecificPhrase caseSpecificPhrase) : this(MemberValidation(caseSpecificPhrase) ? nameDefinition : default, caseSpecificPhrase, 0) { }

            [ExcludeFromCodeCoverage]
            internal TdCaseSpecificColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCaseSpecificPhrase caseSpecificPhrase, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(caseSpecificPhrase) ? nameDefinition : default, caseSpecificPhrase) { }

            [ExcludeFromCodeCoverage]
            protected TdCaseSpecificColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCaseSpecificPhrase caseSpecificPhrase, int __filler) : base(nameDefinition, 0) {
                CaseSpecificPhrase = caseSpecificPhrase;
            }

            [ExcludeFromCodeCoverage]
            protected TdCaseSpecificColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, TdCaseSpecificPhrase caseSpecificPhrase) : base(ref locationInfo, nameDefinition) {
                CaseSpecificPhrase = caseSpecificPhrase;
            }

            [ExcludeFromCodeCoverage]
            protected TdCaseSpecificColumnConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            }

            [ExcludeFromCodeCoverage]
            protected internal TdCaseSpecificColumnConstraint(Sequence<PlainAtom> text) : base(text) {
            }

            [ExcludeFromCodeCoverage]
            protected internal TdCaseSpecificColumnConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            }

            [ExcludeFromCodeCoverage]
            protected TdCaseSpecificColumnConstraint(PlainAtom node) : base(node) {
            }

            [ExcludeFromCodeCoverage]
            protected override int AstType { get { return TdConstants.CaseSpecificColumnConstraint; } }

            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot) {
                if (index == 0) return NameDefinition.Fill(ref slot);
                else if (index == 1) return slot.Fill(CaseSpecificPhrase);
                else throw new ArgumentException("Index out of bounds");
            }

            [ExcludeFromCodeCoverage]
            protected override int SlotCount { get { return 2; } }

            [ExcludeFromCodeCoverage]
            public static Factory<TdCaseSpecificColumnConstraint, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
            [ExcludeFromCodeCoverage]
            private class NodeFactory : Factory<TdCaseSpecificColumnConstraint, Builder> {
                /// <summary>
                /// Error nodes made here have no phrase, unlike nodes from the validating
                /// constructors.
                /// </summary>
                protected override TdCaseSpecificColumnConstraint CreateErrorNode(ref LocationInfo location) {
                    return new TdCaseSpecificColumnConstraint(ref location);
                }

                protected override TdCaseSpecificColumnConstraint CreateErrorNode(Sequence<PlainAtom> text) {
                    return new TdCaseSpecificColumnConstraint(text);
                }

                /// <summary>
                /// The returned Builder starts with the members of the given node.
                /// </summary>
                public override Builder CreateBuilder(TdCaseSpecificColumnConstraint node) {
                    return new Builder(node);
                }
            }

            [ExcludeFromCodeCoverage]
            [Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<TdCaseSpecificColumnConstraint> {
                public override long Key {
                    get {
                        return uniqueKey;
                    }
                }

                /// <summary>
                /// Writes the name before the phrase; CreateObject reads them back in the same
                /// order, so the two methods must change together.
                /// </summary>
                protected override void WriteChildren(TdCaseSpecificColumnConstraint node, SerializerContext ctx) {
                    node.NameDefinition.Serialize(ctx);
                    ctx.Write(node.CaseSpecificPhrase);
                }

                protected override TdCaseSpecificColumnConstraint CreateObject(SerializerContext ctx) {
                    // Uses the unchecked constructor, so a deserialized phrase is not
                    // null-checked; the cast throws if the next object read is not a
                    // TdCaseSpecificPhrase.
                    return new TdCaseSpecificColumnConstraint(Option<SqlConstraintNameDefinition>.Read(ctx), (TdCaseSpecificPhrase) ctx.Read(), 0);
                }
            }

            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<TdCaseSpecificColumnConstraint> {
                private Member<SqlConstraintNameDefinition> nameDefinition;
                private Member<TdCaseSpecificPhrase> caseSpecificPhrase;

                /// <summary>
                /// When the origin has no name, the name member is left unset rather than given an
                /// empty value; the phrase is copied as it is.
                /// </summary>
                public Builder(TdCaseSpecificColumnConstraint origin = null) : base(origin) {
                    if (origin != null) {
                        if (origin.NameDefinition.HasValue) nameDefinition.Value = origin.NameDefinition.Value;
                        caseSpecificPhrase.Value = origin.CaseSpecificPhrase;
                    }
                }

                public override int TypeId {
                    get {
                        return TdConstants.CaseSpecificColumnConstraint;
                    }
                }
                /// <summary>
                /// The setter passes the builder along with the value, so the member can record
                /// which builder owns it.
                /// </summary>
                public  SqlConstraintNameDefinition NameDefinition { get { return nameDefinition.Value; } set { nameDefinition.SetValue(value, this); } }
                public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                    return GetBuilder(factory, ref nameDefinition);
                }
                public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition {
                    nameDefinition.SetBuilder(builder, this);
                }
                public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot() {
                    // The proxy reaches the field by reference, so changes through it affect this
                    // builder directly.
                    return CreateMemberProxy(this, builder => ref builder.nameDefinition);
                }
                /// <summary>
                /// A null phrase is rejected when it is set, not when Build is called.
                /// </summary>
                public  TdCaseSpecificPhrase CaseSpecificPhrase { get { return caseSpecificPhrase.Value; } set { caseSpecificPhrase.SetValue(value ?? throw new ArgumentNullException("value", "CaseSpecificPhrase value can't be null."), this); } }
                public TBuilder GetCaseSpecificPhraseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCaseSpecificPhrase where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                    return GetBuilder(factory, ref caseSpecificPhrase);
                }
                public void SetCaseSpecificPhraseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCaseSpecificPhrase {
                    caseSpecificPhrase.SetBuilder(builder, this);
                }
                public MemberProxy<TdCaseSpecificPhrase> GetCaseSpecificPhraseSlot() {
                    return CreateMemberProxy(this, builder => ref builder.caseSpecificPhrase);
                }
                protected override TdCaseSpecificColumnConstraint BuildImpl() {
                    if (Origin != null) {
                        // A nested name builder takes precedence over a value that was set
                        // directly. The result comes from Origin.Copy, so the new node is produced
                        // by copying the origin node.
                        return Origin.Copy(Option.New(nameDefinition.Builder?.Build() ?? nameDefinition.Value), caseSpecificPhrase.GetValue(), CopyTrackerToken);
                    } else {
                        try {
                            // TdEmit is called with the phrase first and the name second, the
                            // reverse of the constructor order. A null member surfaces as an
                            // ArgumentNullException, which is turned into the builder's
                            // missing-member exception.
                            return TdEmit.Instance.CaseSpecificColumnConstraint(caseSpecificPhrase.GetValue(), nameDefinition.Builder?.Build() ?? nameDefinition.Value);
                        } catch (ArgumentNullException e) { 
                            throw GetMissingMemberException(e);
                        }
                    }
                }
            }

            /// <summary>
            /// Marks this node for code that checks the constraint kind instead of the node type.
            /// </summary>
            public override SqlConstraintType GetConstraintType() { 
                 return SqlConstraintType.CaseSpecific; 
            } 
            [ExcludeFromCodeCoverage]
            protected override TdCaseSpecificColumnConstraintBase CopyCaseSpecificColumnConstraintBase(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource) {
                // Passing null for the phrase makes Copy keep the current phrase, so only the name
                // can change through this path.
                return Copy(nameDefinition, null, trackerTokenSource);
            }
            [ExcludeFromCodeCoverage]
            protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource) {
                // Same as the override above, reached through the SqlColumnConstraint copy hook.
                return Copy(nameDefinition, null, trackerTokenSource);
            }
            ///<summary>
            ///Create a new node with the new version of each member that is not null.
            ///</summary>
            ///<param name="nameDefinition">A new value for NameDefinition. A null value is interpreted as no change.</param>
            ///<param name="caseSpecificPhrase">A new value for CaseSpecificPhrase. A null value is interpreted as no change.</param>
            ///<returns>A copy of this node with the new value substitutions or a this node if all of they are the same as the nullable parameters.</returns>
            [ExcludeFromCodeCoverage]
            public TdCaseSpecificColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = null, TdCaseSpecificPhrase caseSpecificPhrase = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                // A nullable Option separates "keep the name" from "clear the name". For example,
                // Copy() keeps both members, while Copy(nameDefinition: an empty Option) passes
                // the empty Option on and removes the name. A null phrase keeps the current one.
                TdCaseSpecificColumnConstraint node = TdEmit.Instance.CreateCaseSpecificColumnConstraint(nameDefinition.HasValue ? nameDefinition.Value : this.NameDefinition, caseSpecificPhrase ?? this.CaseSpecificPhrase);
                // Records the new node against the tracker token source given by the caller, which
                // may be null.
                TrackCopy(node, trackerTokenSource);
                return node;
            }

            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx) {
                // Applies the replacer context to each member and builds a new node from the
                // results, in the same name-then-phrase order.
                var result = TdEmit.Instance.CreateCaseSpecificColumnConstraint(ctx.Apply(this.NameDefinition), ctx.Apply(this.CaseSpecificPhrase));
                
                return result;
            }

        }
#line default
#line 396 "T12Grammar.glrgen1"
/// <summary>
/// The abstract base that gives every case-specific column constraint its language services and a
/// copy entry point that only takes the name.
/// </summary>
public abstract class TdCaseSpecificColumnConstraintBase : SqlColumnConstraint, IT12DataAst {
       /// <summary>
       /// Set from TdLanguageServices.InitToken in the static constructor; each instance
       /// constructor reads it, so creating a node first runs that initialization.
       /// </summary>
       private static readonly Nil InitToken;
       public new const string NodeName = "CaseSpecificColumnConstraintBase";
       [ExcludeFromCodeCoverage]
       protected abstract TdCaseSpecificColumnConstraintBase CopyCaseSpecificColumnConstraintBase(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource);
       ///<summary>
       ///Create a new node with the new version of each member that is not null.
       ///</summary>
       ///<param name="nameDefinition">A new value for NameDefinition. A null value is interpreted as no change.</param>
       ///<returns>A copy of this node with the new value substitutions or a this node if all of they are the same as the nullable parameters.</returns>
       [ExcludeFromCodeCoverage]
       public TdCaseSpecificColumnConstraintBase Copy(Option<SqlConstraintNameDefinition>? nameDefinition = null, ICopyTrackerTokenSource trackerTokenSource = null)
       {
           // Forwards to the subclass override, which keeps the existing phrase.
           return CopyCaseSpecificColumnConstraintBase(nameDefinition, trackerTokenSource);
       }
       [ExcludeFromCodeCoverage]
       protected TdCaseSpecificColumnConstraintBase(Option<SqlConstraintNameDefinition> nameDefinition, int __filler) : base(nameDefinition, 0){ _ = InitToken; }
       [ExcludeFromCodeCoverage]
       protected TdCaseSpecificColumnConstraintBase(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition) : base(ref locationInfo, nameDefinition){ _ = InitToken; }
       [ExcludeFromCodeCoverage]
       protected TdCaseSpecificColumnConstraintBase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){ _ = InitToken; }
       [ExcludeFromCodeCoverage]
       protected TdCaseSpecificColumnConstraintBase(Sequence<PlainAtom> text) : base(text){ _ = InitToken; }
       [ExcludeFromCodeCoverage]
       protected TdCaseSpecificColumnConstraintBase(ref LocationInfo locationInfo) : base(ref locationInfo, true){ _ = InitToken; }
       [ExcludeFromCodeCoverage]
       protected TdCaseSpecificColumnConstraintBase(PlainAtom node) : base(node){ _ = InitToken; }
       [ExcludeFromCodeCoverage]
       public override LanguageServices Services { get { return TdLanguageServices.Instance; } }       
       static TdCaseSpecificColumnConstraintBase() {
           // Reading TdLanguageServices.InitToken here forces TdLanguageServices to initialize
           // before any node of this type exists.
           InitToken = TdLanguageServices.InitToken;
       }
   }
#line default
}
