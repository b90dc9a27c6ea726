/*
 * Defines a syntax-tree node that holds one case-specific phrase as a data type attribute, plus
 * the helpers that create, copy, rewrite, serialize and build it. The validating constructors
 * reject a null phrase. The serializer and the error-node paths use constructors that skip that
 * check. Copy and Replace never change this node; they return new nodes made through
 * TdEmit.Instance. The nested Builder collects the phrase and hands it to TdEmit.Instance in
 * BuildImpl, and GetSlot with SlotCount expose the phrase as the node's single child.
 */
using System;

using Zenletia.Common.AST;

using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCaseSpecificAttribute : TdDataTypeAttribute
    {
        /// <summary>
        /// The node's only child; it stays null in nodes made by the constructors that set no
        /// phrase, such as the error-node ones.
        /// </summary>
        public readonly TdCaseSpecificPhrase CaseSpecificPhrase;

        public const string NodeName = "CaseSpecificAttribute";

        /// <summary>
        /// Starts null and is filled on the first read of Factory, then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723623542475L;

        /// <summary>
        /// MemberValidation runs inside the chained call, so the check happens before the field is
        /// set. Because it either throws or returns true, the ternary always forwards the given
        /// phrase, and the literal 0 selects the overload without a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCaseSpecificAttribute(TdCaseSpecificPhrase caseSpecificPhrase) : 
                this(MemberValidation(caseSpecificPhrase)? caseSpecificPhrase : null, 0) {}
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdCaseSpecificPhrase caseSpecificPhrase)
        {
            string message =
                    caseSpecificPhrase == null? "CaseSpecificPhrase":
                null;
            if(message != null) throw new ArgumentNullException(message, "TdCaseSpecificAttribute must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the phrase with no validation and no location. The int argument is not read; it
        /// only picks this overload, which the serializer's CreateObject reaches.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificAttribute(TdCaseSpecificPhrase caseSpecificPhrase, int previousError)
            : base(0)
        {
            CaseSpecificPhrase = caseSpecificPhrase;
        }

        /// <summary>
        /// Validates the phrase, then forwards the location to the overload that passes false, so
        /// the node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCaseSpecificAttribute(TdCaseSpecificPhrase caseSpecificPhrase, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(caseSpecificPhrase)? caseSpecificPhrase : null)
        { }

        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificAttribute(ref LocationInfo locationInfo, TdCaseSpecificPhrase caseSpecificPhrase)
            : base(ref locationInfo, false)
        {
            CaseSpecificPhrase = caseSpecificPhrase;
        }

        /// <summary>
        /// Leaves CaseSpecificPhrase null and forwards isError to the base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificAttribute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, as NodeFactory does; the phrase stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCaseSpecificAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives true, and the phrase stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCaseSpecificAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificAttribute(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.CaseSpecificAttribute; } }

        /// <summary>
        /// Index 0 is the phrase, and any other index throws ArgumentException, so callers must
        /// stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(CaseSpecificPhrase);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdCaseSpecificAttribute, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds a new attribute around a copy of the phrase. The not, keyword and
        /// trackerTokenSource arguments all go to CaseSpecificPhrase.Copy, so left at their
        /// defaults they keep whatever that Copy keeps. The new attribute is then recorded through
        /// TrackCopy with the same token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCaseSpecificAttribute Copy(
                Option<Miberia.AnsiSql.AST.SqlNotKeywordBase>? not = default(Option<Miberia.AnsiSql.AST.SqlNotKeywordBase>?),
                TdCaseSpecificKeywordAbstract keyword = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdCaseSpecificAttribute result = TdEmit.Instance.CreateCaseSpecificAttribute(
                CaseSpecificPhrase.Copy(not, keyword, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the phrase through ctx.Apply and wraps the result in a new node, leaving this node
        /// as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance
                .CreateCaseSpecificAttribute(ctx.Apply(CaseSpecificPhrase));
        }

        /// <summary>
        /// Supplies error nodes for a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdCaseSpecificAttribute, Builder>
        {
            protected override TdCaseSpecificAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new TdCaseSpecificAttribute(ref location);
            }

            protected override TdCaseSpecificAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCaseSpecificAttribute(text);
            }

            public override Builder CreateBuilder(TdCaseSpecificAttribute node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through the MEF Export attribute. CreateObject must
        /// read the child in the same order WriteChildren writes it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCaseSpecificAttribute>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdCaseSpecificAttribute node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.CaseSpecificPhrase);
            }

            protected override TdCaseSpecificAttribute CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a null read back is kept rather than
                // rejected.
                return new TdCaseSpecificAttribute(
                        (TdCaseSpecificPhrase)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCaseSpecificAttribute>
        {
            /// <summary>
            /// Holds the phrase or a nested builder for it. Base helpers receive it by ref so they
            /// update this field itself.
            /// </summary>
            private Member<TdCaseSpecificPhrase> caseSpecificPhrase;

            public Builder(TdCaseSpecificAttribute origin = null)
                    : base(origin)
            {
                // With an origin the builder starts from that node's phrase; without one the
                // member stays unset until assigned.
                if (origin != null)
                {
                    caseSpecificPhrase.Value = origin.CaseSpecificPhrase;
                }
            }

            public override int TypeId { get { return TdConstants.CaseSpecificAttribute; } }

            public TdCaseSpecificPhrase CaseSpecificPhrase
            {
                get { return caseSpecificPhrase.Value; }
                set
                {
                    // The throw expression rejects null at once, before SetValue runs.
                    caseSpecificPhrase.SetValue(value ?? 
                        throw new System.ArgumentNullException("value", "CaseSpecificPhrase value can't be null."), this);
                }
            }

            public TBuilder GetCaseSpecificPhraseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TdCaseSpecificPhrase
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by ref so the nested builder GetBuilder returns is attached
                // to this member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref caseSpecificPhrase);
            }

            public void SetCaseSpecificPhraseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdCaseSpecificPhrase
            {
                caseSpecificPhrase.SetBuilder((IAstBuilder<TdCaseSpecificPhrase>)builder, this);
            }

            public MemberProxy<TdCaseSpecificPhrase> GetCaseSpecificPhraseSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own field
                // rather than a copy of it.
                return CreateMemberProxy<Builder, TdCaseSpecificPhrase>(this, member => ref member.caseSpecificPhrase);
            }

            /// <summary>
            /// Always makes a new node through TdEmit, even when an origin exists. Any
            /// ArgumentNullException thrown while reading the member or creating the node, such as
            /// for a phrase never set, is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdCaseSpecificAttribute BuildImpl()
            {
                try
                {
                    return TdEmit.Instance.CaseSpecificAttribute(caseSpecificPhrase.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
