/*
 * Models a PL iterator made of a required iterand declarator, an optional comma, an optional
 * second declarator, an In keyword, and a sequence of qualified iteration controls separated by
 * SqlComma. These are kept as five slots in that order. The validating constructors reject null
 * only for the declarator, the keyword and the sequence. The comma and the second declarator are
 * Option values, which are value types and are not checked. GetSlot, the Serializer and Replace
 * walk the five members in the same order, and the Option and Sequence members fill and serialize
 * themselves. The Builder tracks the comma as a nullable bool and the control sequence either as a
 * stored value or through a lazily created sequence builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// All members are readonly, so changes are made by producing a new node through Copy, Replace
    /// or the Builder.
    /// </summary>
    public class OraPlIterator : OraCompound
    {
        public new const string NodeName = "PlIterator";

        // Members
        public readonly OraPlIterandDeclarator IterandDecl;
        /// <summary>
        /// Copy and the Builder do not take a punctuator for this member; they take a nullable bool
        /// that keeps, adds or removes it.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;
        /// <summary>
        /// Nothing in the constructors ties this member to Comma, so either can be present without
        /// the other.
        /// </summary>
        public readonly Option<OraPlIterandDeclarator> IterandDecl2;
        public readonly SqlKeyword In;
        /// <summary>
        /// Items are OraPlQualIterationCtl nodes with SqlComma separators between them.
        /// </summary>
        public readonly Sequence<OraPlQualIterationCtl, SqlComma> IterationCtlSeq;

        // Constructor
        /// <summary>
        /// Creates an instance of the OraPlIterator.
        /// All specified members must not be null.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Occurs if one of the specified members is null.</exception>
        [ExcludeFromCodeCoverage]
        internal OraPlIterator(OraPlIterandDeclarator iterandDecl, Option<SqlPunctuator> comma, Option<OraPlIterandDeclarator> iterandDecl2, SqlKeyword @in, Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq)
            : this(MemberValidation(iterandDecl, @in, iterationCtlSeq) ? iterandDecl : null
            , comma
            , iterandDecl2
            , @in
            , iterationCtlSeq
            , 0) { }

        /// <summary>
        /// Checks only the reference-typed members, in order IterandDecl, In, IterationCtlSeq, so
        /// the first null one is named. The Option members are value types, as the nullable Option
        /// parameter of Copy shows, and need no check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPlIterandDeclarator iterandDecl, SqlKeyword @in, Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq)
        {
            var argument =
                  (iterandDecl == null) ? "IterandDecl" :
                  (@in == null) ? "In" :
                  (iterationCtlSeq == null) ? "IterationCtlSeq" :
                  null;
            if (argument != null) throw new ArgumentNullException(argument, "OraPlIterator must not contain null members.");
            // Always true, so the constructor's conditional passes iterandDecl through unchanged.
            return true;
        }

        /// <summary>
        /// The int filler only selects this overload, which stores members without validation;
        /// Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlIterator(OraPlIterandDeclarator iterandDecl, Option<SqlPunctuator> comma, Option<OraPlIterandDeclarator> iterandDecl2, SqlKeyword @in, Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq, int __filler)
            : base(0)
        {
            this.IterandDecl = iterandDecl;
            this.Comma = comma;
            this.IterandDecl2 = iterandDecl2;
            this.In = @in;
            this.IterationCtlSeq = iterationCtlSeq;
        }

        // LocationInfo passing constructor
        /// <summary>
        /// Creates an instance of the OraPlIterator.
        /// All specified members must not be null.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Occurs if one of the specified members is null.</exception>
        [ExcludeFromCodeCoverage]
        internal OraPlIterator(OraPlIterandDeclarator iterandDecl, Option<SqlPunctuator> comma, Option<OraPlIterandDeclarator> iterandDecl2, SqlKeyword @in, Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(iterandDecl, @in, iterationCtlSeq) ? iterandDecl : null
            , comma
            , iterandDecl2
            , @in
            , iterationCtlSeq) { }

        /// <summary>
        /// Stores members together with location info, passing false as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlIterator(ref LocationInfo locationInfo, OraPlIterandDeclarator iterandDecl, Option<SqlPunctuator> comma, Option<OraPlIterandDeclarator> iterandDecl2, SqlKeyword @in, Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq)
            : base(ref locationInfo, false)
        {
            this.IterandDecl = iterandDecl;
            this.Comma = comma;
            this.IterandDecl2 = iterandDecl2;
            this.In = @in;
            this.IterationCtlSeq = iterationCtlSeq;
        }

        // Error constructors
        [ExcludeFromCodeCoverage]
        protected OraPlIterator(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node from raw text; all members stay at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlIterator(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location, passing true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlIterator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Error node wrapping a single atom through the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlIterator(PlainAtom node)
            : base(node) { }


        /// <summary>
        /// Builder.TypeId returns the same constant and must stay equal to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlIterator;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 IterandDecl, 1 Comma, 2 IterandDecl2, 3 In, 4 IterationCtlSeq,
            // matching the Serializer and Replace.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.IterandDecl);
                case 1:
                    // The Option and Sequence members fill the slot through their own Fill method
                    // rather than slot.Fill.
                    return this.Comma.Fill(ref slot);
                case 2:
                    return this.IterandDecl2.Fill(ref slot);
                case 3:
                    return slot.Fill(this.In);
                case 4:
                    return this.IterationCtlSeq.Fill(ref slot);
                default:
                    // Reached for any index outside 0 to 4.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 5; }
        }

        /// <summary>
        /// Lets generic code that only knows the Factory base type create error nodes and builders
        /// for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlIterator, Builder>
        {
            protected override OraPlIterator CreateErrorNode(ref LocationInfo location)
                => new OraPlIterator(ref location);
            protected override OraPlIterator CreateErrorNode(Sequence<PlainAtom> text)
                => new OraPlIterator(text);

            public override Builder CreateBuilder(OraPlIterator node)
                => new Builder(node);
        }

        /// <summary>
        /// Gets an instance of the factory class for creating new AST nodes of type OraPlIterator when needed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlIterator, Builder> Factory
            => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Filled on first access of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serialized form.
        /// </summary>
        const long uniqueKey = 639276723780525057L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlIterator>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes members in slot order, with the Option and Sequence members serializing
            /// themselves. CreateObject must use matching Read calls in exactly this order.
            /// </summary>
            protected override void WriteChildren(OraPlIterator node, SerializerContext ctx)
            {
                ctx.Write(node.IterandDecl);
                node.Comma.Serialize(ctx);
                node.IterandDecl2.Serialize(ctx);
                ctx.Write(node.In);
                node.IterationCtlSeq.Serialize(ctx);
            }

            protected override OraPlIterator CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members skip MemberValidation.
                return new OraPlIterator((OraPlIterandDeclarator)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<OraPlIterandDeclarator>.Read(ctx), (SqlKeyword)ctx.Read(), Sequence<OraPlQualIterationCtl, SqlComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A null argument keeps the current value. For comma, true inserts a new comma punctuator,
        /// false empties it and null keeps it. iterandDecl2 is a nullable Option, so an empty
        /// Option clears the second declarator while null keeps it. The In keyword is always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterator Copy(OraPlIterandDeclarator iterandDecl = null, bool? comma = null, Option<OraPlIterandDeclarator>? iterandDecl2 = null, Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Take a node with a comma and a second declarator. Copy(comma: false) gives an empty
            // Comma but still keeps IterandDecl2 from this node; dropping both needs comma false
            // and an empty Option for iterandDecl2.
            OraPlIterator node_ = OraEmit.Instance.CreatePlIterator(iterandDecl ?? this.IterandDecl, comma.HasValue ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Comma : (Option<SqlPunctuator>)Option.Empty) : this.Comma, iterandDecl2.HasValue ? iterandDecl2.Value : this.IterandDecl2, this.In, iterationCtlSeq ?? this.IterationCtlSeq);
            // Records the new node as a copy of this one through the given token source.
            this.TrackCopy(node_, trackerTokenSource);

            return node_;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every member, including the Option and Sequence ones, goes through ctx.Apply before
            // the node is recreated through OraEmit.
            return OraEmit.Instance.CreatePlIterator(ctx.Apply(IterandDecl), ctx.Apply(Comma), ctx.Apply(IterandDecl2), ctx.Apply(In), ctx.Apply(IterationCtlSeq));
        }

        /// <summary>
        /// The OraPlIterator's builder class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlIterator>
        {
            /// <summary>
            /// With an origin, copies its declarator and sequence. The comma flag and the second
            /// declarator are set only when the origin has them, otherwise they stay null. No
            /// sequence builder is created yet.
            /// </summary>
            public Builder(OraPlIterator origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.iterandDecl.Value = origin.IterandDecl;
                    // Inside this check HasValue is true, so comma always becomes true. When the
                    // origin has no comma it stays null, which Copy treats as keeping the origin's
                    // empty comma.
                    if (origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
                    if (origin.IterandDecl2.HasValue) this.iterandDecl2.Value = origin.IterandDecl2.Value;
                    this.iterationCtlSeq = origin.IterationCtlSeq;
                }
            }

            /// <summary>
            /// Must equal the node's AstType constant.
            /// </summary>
            public override int TypeId
            {
                get { return OraConstants.PlIterator; }
            }



            Member<OraPlIterandDeclarator> iterandDecl;
            public OraPlIterandDeclarator IterandDecl
            {
                get { return this.iterandDecl.Value; }
                // Required, so null is rejected on assignment.
                set { this.iterandDecl.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IterandDecl value can't be null."), this); }
            }
            public TBuilder GetIterandDeclBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlIterandDeclarator
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.iterandDecl);
            }

            public void SetIterandDeclBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlIterandDeclarator
            {
                this.iterandDecl.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlIterandDeclarator> GetIterandDeclSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, OraPlIterandDeclarator>(this, (builder) => ref builder.iterandDecl);
            }


            /// <summary>
            /// Null keeps whatever the origin has, true adds a fresh comma, and false removes it.
            /// Without an origin the same value is passed straight to OraEmit.PlIterator.
            /// </summary>
            bool? comma;
            public bool? Comma
            {
                get { return this.comma; }
                // A plain field, so the setter marks the builder modified itself.
                set { this.comma = value; base.SetModified(); }
            }



            Member<OraPlIterandDeclarator> iterandDecl2;
            public OraPlIterandDeclarator IterandDecl2
            {
                get { return this.iterandDecl2.Value; }
                // Accepts null, unlike IterandDecl, because this declarator is optional.
                set { this.iterandDecl2.SetValue(value, this); }
            }
            public TBuilder GetIterandDecl2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlIterandDeclarator
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.iterandDecl2);
            }

            public void SetIterandDecl2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlIterandDeclarator
            {
                this.iterandDecl2.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlIterandDeclarator> GetIterandDecl2Slot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, OraPlIterandDeclarator>(this, (builder) => ref builder.iterandDecl2);
            }


            SequenceBuilder<OraPlQualIterationCtl, SqlComma> iterationCtlSeqBuilder;
            /// <summary>
            /// Created on first access from the current iterationCtlSeq. Once it exists, BuildImpl
            /// builds the sequence from it and ignores the stored value.
            /// </summary>
            public SequenceBuilder<OraPlQualIterationCtl, SqlComma> IterationCtlSeqBuilder
            {
                get { return this.iterationCtlSeqBuilder ?? (this.iterationCtlSeqBuilder = base.CreateSequenceBuilder(this.iterationCtlSeq)); }
            }

            Sequence<OraPlQualIterationCtl, SqlComma> iterationCtlSeq;
            public Sequence<OraPlQualIterationCtl, SqlComma> IterationCtlSeq
            {
                get { return this.iterationCtlSeq; }
                // Discards the sequence builder so that building uses the newly set sequence. For
                // example, an item added through IterationCtlSeqBuilder before this assignment is
                // lost.
                set { this.iterationCtlSeq = value; base.SetModified(); this.iterationCtlSeqBuilder = null; }
            }

            /// <summary>
            /// For the second declarator and the control sequence, a nested builder's Build result
            /// wins when one exists; otherwise the stored value is used.
            /// </summary>
            protected override OraPlIterator BuildImpl()
            {
                if (base.Origin != null)
                {
                    // The second declarator is wrapped in Option.New and passed as a non-null
                    // nullable Option. Copy therefore always takes the builder's value rather than
                    // falling back to the origin's, while In comes from the origin.
                    return base.Origin.Copy(iterandDecl.GetValue(), comma, (Option<OraPlIterandDeclarator>)Option.New(((Zenletia.Common.AST.IBuilder<OraPlIterandDeclarator>)this.iterandDecl2.Builder)?.Build() ?? this.iterandDecl2.Value), ((Zenletia.Common.AST.IBuilder<Sequence<OraPlQualIterationCtl, SqlComma>>)this.iterationCtlSeqBuilder)?.Build() ?? this.iterationCtlSeq, base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the second declarator is passed bare and no In
                        // keyword is supplied; OraEmit.PlIterator receives only these members and
                        // the builder's comments.
                        return OraEmit.Instance.PlIterator(iterandDecl.GetValue(), comma, ((Zenletia.Common.AST.IBuilder<OraPlIterandDeclarator>)this.iterandDecl2.Builder)?.Build() ?? this.iterandDecl2.Value, ((Zenletia.Common.AST.IBuilder<Sequence<OraPlQualIterationCtl, SqlComma>>)this.iterationCtlSeqBuilder)?.Build() ?? this.iterationCtlSeq, base.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException from node creation is rethrown as the base
                        // builder's missing-member exception, built from the original.
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
