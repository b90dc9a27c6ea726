/*
 * Defines two syntax-tree node types for an attribute assignment in a script language. The list
 * node holds a keyword, two punctuators and a comma-separated sequence of declaration nodes, and
 * each declaration node holds one name access. The internal constructors run MemberValidation,
 * which throws ArgumentNullException naming the first null member, and then chain to a protected
 * constructor that stores the read-only fields. Both nodes expose their children by index through
 * GetSlot and SlotCount, are rebuilt through TdsEmit.Instance by Copy, Replace or a nested
 * Builder, and are written and read in a fixed child order by a nested Serializer exported for
 * composition.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    #region TptAttributeAssignmentList
    /// <summary>
    /// Node for an attribute keyword followed by a parenthesised, comma-separated list of attribute
    /// declarations; its four children are exposed in source order as slots 0 to 3.
    /// </summary>
    public class TdsTptAttributeAssignmentList : TdsCompound, ITptAst
    {
    public readonly TdsAttrOrAttributesKeyword Attribute;
    public readonly TdsPunctuator Lpar;
    /// <summary>
    /// Each declaration is paired with its comma separators, and GetSlot fills the whole sequence
    /// into one slot.
    /// </summary>
    public readonly Sequence<TdsTptAttributeDeclarationType, TdsComma> AttributesList;
    public readonly TdsPunctuator Rpar;

    [ExcludeFromCodeCoverage]
        internal TdsTptAttributeAssignmentList(TdsAttrOrAttributesKeyword attribute, TdsPunctuator lpar, Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList, TdsPunctuator rpar)
            : this(MemberValidation(attribute, lpar, attributesList, rpar) ? attribute : default(TdsAttrOrAttributesKeyword), lpar, attributesList, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsAttrOrAttributesKeyword attribute, TdsPunctuator lpar, Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList, TdsPunctuator rpar)
        {
            // Members are checked in declaration order and only the first null one is reported; if
            // both lpar and rpar are null, the exception's parameter name is "Lpar".
            var name =
             attribute == null ? "Attribute" :
             lpar == null ? "Lpar" :
             attributesList == null ? "AttributesList" :
             rpar == null ? "Rpar" :
             default(String);

            if (name != null)
            {
                throw new ArgumentNullException(name, "TdsTptAttributeAssignmentList must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptAttributeAssignmentList(TdsAttrOrAttributesKeyword attribute, TdsPunctuator lpar, Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList, TdsPunctuator rpar, Int32 __filler) 
            : base(0)
        {
        
            this.Attribute = attribute;
            this.Lpar = lpar;
            this.AttributesList = attributesList;
            this.Rpar = rpar;

        }

      [ExcludeFromCodeCoverage]
        internal TdsTptAttributeAssignmentList(TdsAttrOrAttributesKeyword attribute, TdsPunctuator lpar, Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList, TdsPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(attribute, lpar, attributesList, rpar) ? attribute : default(TdsAttrOrAttributesKeyword), lpar, attributesList, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptAttributeAssignmentList(ref LocationInfo locationInfo, TdsAttrOrAttributesKeyword attribute, TdsPunctuator lpar, Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList, TdsPunctuator rpar) 
            : base(ref locationInfo, false)
        {
        
            this.Attribute = attribute;
            this.Lpar = lpar;
            this.AttributesList = attributesList;
            this.Rpar = rpar;

        }

        [ExcludeFromCodeCoverage]
        protected TdsTptAttributeAssignmentList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }        
        [ExcludeFromCodeCoverage]
        protected internal TdsTptAttributeAssignmentList(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptAttributeAssignmentList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptAttributeAssignmentList(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return TdsConstants.TptAttributeAssignmentList; } }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch(index) 
            {
                case 0: return slot.Fill(Attribute);
                case 1: return slot.Fill(Lpar);
                case 2: return AttributesList.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 4; } }

        private static Factory<TdsTptAttributeAssignmentList, TdsTptAttributeAssignmentList.Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptAttributeAssignmentList, TdsTptAttributeAssignmentList.Builder> Factory
        {
            get
            {
                // The factory is created on the first read of the property and then reused from
                // the static field.
                return
                    factory ??
                    (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdsTptAttributeAssignmentList Copy(TdsAttrOrAttributesKeyword attribute = default, Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList = default(Sequence<TdsTptAttributeDeclarationType, TdsComma>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
        
            TdsTptAttributeAssignmentList copy;
            copy = TdsEmit.Instance.CreateTptAttributeAssignmentList(
            (Object)attribute == null ? this.Attribute : attribute, 
            this.Lpar, 
            attributesList ?? this.AttributesList, 
            this.Rpar);
            // The new node and the tracker source are handed to TrackCopy before the copy is
            // returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order, and the sequence uses the
            // generic overload; the result is a new node built by TdsEmit.
            return TdsEmit.Instance.CreateTptAttributeAssignmentList(
            ctx.Apply(this.Attribute), 
            ctx.Apply(this.Lpar), 
            ctx.Apply<TdsTptAttributeDeclarationType, TdsComma>(this.AttributesList), 
            ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptAttributeAssignmentList,TdsTptAttributeAssignmentList.Builder>
        {
            protected override TdsTptAttributeAssignmentList CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptAttributeAssignmentList(ref location);
            }

            protected override TdsTptAttributeAssignmentList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptAttributeAssignmentList(text);
            }
        
            public override TdsTptAttributeAssignmentList.Builder CreateBuilder(TdsTptAttributeAssignmentList node)
            {
                return new TdsTptAttributeAssignmentList.Builder(node);
            }
        }

        public const String NodeName = "TptAttributeAssignmentList";

        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<TdsTptAttributeAssignmentList>
        {
            public Builder(TdsTptAttributeAssignmentList origin  = null):base(origin)
            {
                if(origin != null)
                {
                    this.attribute  = origin.Attribute;
                    this.attributesList  = origin.AttributesList;
                }
            }

            public override Int32 TypeId { get { return TdsConstants.TptAttributeAssignmentList; } }
            
            private TdsAttrOrAttributesKeyword attribute;
            public TdsAttrOrAttributesKeyword Attribute
            {
                get
                { 
                    return attribute;
                }
                set
                {
                    // Null is rejected only when there is no origin node; with an origin, a null
                    // keyword is allowed because Copy then keeps the origin's Attribute.
                    if (value == null && Origin == null)
                    {
                        throw new ArgumentNullException("value", "Attribute value can't be null.");
                    }
                    attribute = value;
                    SetModified();
                    
                }
            }

            private Sequence<TdsTptAttributeDeclarationType, TdsComma> attributesList;  
            /// <summary>
            /// The list is held either as a finished sequence or as a builder that is created
            /// lazily from that sequence; when both are present, the builder's result wins at build
            /// time.
            /// </summary>
            private SequenceBuilder<TdsTptAttributeDeclarationType, TdsComma> attributesListBuilder;        
            public SequenceBuilder<TdsTptAttributeDeclarationType, TdsComma> AttributesListBuilder
            { 
                get
                {
                    return attributesListBuilder ??
                        (attributesListBuilder = CreateSequenceBuilder<TdsTptAttributeDeclarationType, TdsComma>(attributesList));
                }
            }
            public Sequence<TdsTptAttributeDeclarationType, TdsComma> AttributesList
            {
                get
                {
                    return attributesList;
                }
                set
                {
                    attributesList = value;
                    SetModified();
                    // Dropping the builder stops a stale builder from overriding the new value in
                    // BuildImpl.
                    attributesListBuilder = null;
                }
            }

            protected override TdsTptAttributeAssignmentList BuildImpl()
            {
                // When there is an origin, the node is rebuilt through Copy, so any member that is
                // null falls back to the origin's value. Without an origin, a fresh node is
                // emitted together with the collected Comments.
                if((Object)this.Origin != null)
                    return Origin.Copy(
                        this.attribute, 
                        this.attributesListBuilder?.Build() ?? this.attributesList, CopyTrackerToken);
                else
                    try
                    {
                    return TdsEmit.Instance.TptAttributeAssignmentList(
                        this.attribute, 
                        this.attributesListBuilder?.Build() ?? this.attributesList,
                        Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException raised for a missing member is turned into the
                        // builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
            }
        }

        #region TptAttributeAssignmentList Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer:CompoundSerializer<TdsTptAttributeAssignmentList>
        {
            public override Int64 Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(TdsTptAttributeAssignmentList node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in
                // exactly this order.
                ctx.Write(node.Attribute);
                ctx.Write(node.Lpar);
                SequenceExt.Serialize(node.AttributesList, ctx);
                ctx.Write(node.Rpar);
            }
            protected override TdsTptAttributeAssignmentList CreateObject(SerializerContext ctx)
            {
                // Uses the __filler constructor, so a deserialized node is not checked for null
                // members.
                return new TdsTptAttributeAssignmentList((TdsAttrOrAttributesKeyword)ctx.Read(),(TdsPunctuator)ctx.Read(),Sequence<TdsTptAttributeDeclarationType, TdsComma>.Read(ctx),(TdsPunctuator)ctx.Read(),0);
            }

        }

        private const Int64 uniqueKey = 639276723739129777L;
        #endregion
}
    #endregion

    #region TptAttributeDeclarationType
    /// <summary>
    /// Node holding a single name access as its only child, exposed as slot 0.
    /// </summary>
    public class TdsTptAttributeDeclarationType : TdsCompound, ITptAst
    {
    public readonly TdsSingleAccess AttributeName;

    [ExcludeFromCodeCoverage]
        public TdsTptAttributeDeclarationType Copy(TdsIdent name = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy delegates to a virtual method so derived node types can supply their own
            // copying.
            return CopyTptAttributeDeclarationType(name, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual TdsTptAttributeDeclarationType CopyTptAttributeDeclarationType(TdsIdent name, ICopyTrackerTokenSource trackerTokenSource)
        {
        
            TdsTptAttributeDeclarationType copy;
            // The new name is applied by copying the AttributeName child with name rather than by
            // replacing the child, so the access node keeps everything except its name.
            copy = TdsEmit.Instance.CreateTptAttributeDeclarationType(this.AttributeName.Copy(name, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptAttributeDeclarationType(TdsSingleAccess attributeName)
            : this(MemberValidation(attributeName) ? attributeName : default(TdsSingleAccess), 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsSingleAccess attributeName)
        {
            // There is only one member, so the reported parameter name is always "AttributeName".
            var name =
             attributeName == null ? "AttributeName" :
             default(String);

            if (name != null)
            {
                throw new ArgumentNullException(name, "TdsTptAttributeDeclarationType must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptAttributeDeclarationType(TdsSingleAccess attributeName, Int32 __filler) 
            : base(0)
        {
        
            this.AttributeName = attributeName;

        }

      [ExcludeFromCodeCoverage]
        internal TdsTptAttributeDeclarationType(TdsSingleAccess attributeName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(attributeName) ? attributeName : default(TdsSingleAccess))
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptAttributeDeclarationType(ref LocationInfo locationInfo, TdsSingleAccess attributeName) 
            : base(ref locationInfo, false)
        {
        
            this.AttributeName = attributeName;

        }

        [ExcludeFromCodeCoverage]
        protected TdsTptAttributeDeclarationType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }        
        [ExcludeFromCodeCoverage]
        protected internal TdsTptAttributeDeclarationType(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptAttributeDeclarationType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptAttributeDeclarationType(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return TdsConstants.TptAttributeDeclarationType; } }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch(index) 
            {
                case 0: return slot.Fill(AttributeName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 1; } }

        private static Factory<TdsTptAttributeDeclarationType, TdsTptAttributeDeclarationType.Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptAttributeDeclarationType, TdsTptAttributeDeclarationType.Builder> Factory
        {
            get
            {
                // The factory is created on the first read of the property and then kept in the
                // static field.
                return
                    factory ??
                    (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The single child is passed through ctx.Apply and the node is rebuilt by TdsEmit.
            return TdsEmit.Instance.CreateTptAttributeDeclarationType(
            ctx.Apply(this.AttributeName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptAttributeDeclarationType,TdsTptAttributeDeclarationType.Builder>
        {
            protected override TdsTptAttributeDeclarationType CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptAttributeDeclarationType(ref location);
            }

            protected override TdsTptAttributeDeclarationType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptAttributeDeclarationType(text);
            }
        
            public override TdsTptAttributeDeclarationType.Builder CreateBuilder(TdsTptAttributeDeclarationType node)
            {
                return new TdsTptAttributeDeclarationType.Builder(node);
            }
        }

        public const String NodeName = "TptAttributeDeclarationType";

        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<TdsTptAttributeDeclarationType>
        {
            public Builder(TdsTptAttributeDeclarationType origin  = null):base(origin)
            {
                if(origin != null)
                {
                    // Seeds the member wrapper from the origin node; with no origin, the wrapper
                    // keeps its default state until a value or a builder is set.
                    this.attributeName.Value  = origin.AttributeName;
                }
            }

            public override Int32 TypeId { get { return TdsConstants.TptAttributeDeclarationType; } }
            
            private Member<TdsSingleAccess> attributeName;
            public TdsSingleAccess AttributeName
            {
                get
                { 
                    return attributeName.Value;
                }
                set
                {
                    // Null is always rejected; the throw expression runs before SetValue, so the
                    // stored member is left untouched on failure.
                    attributeName.SetValue(value ?? throw new ArgumentNullException("value", "AttributeName value can't be null."), this);
                }
            }

            public TBuilder GetAttributeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains a child builder from the given factory through the member slot, passed
                // by ref so the slot can record the builder.
                return GetBuilder(factory, ref this.attributeName);
            }

            public void SetAttributeNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsSingleAccess
            {
                // Attaches an external builder to the member slot, with this builder as the owner.
                this.attributeName.SetBuilder(builder, this);
            }

            public MemberProxy<TdsSingleAccess> GetAttributeNameSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the attributeName
                // field in place, not to a copy of it.
                return CreateMemberProxy<Builder, TdsSingleAccess>(this, (Builder builder) => ref builder.attributeName);
            }

            protected override TdsTptAttributeDeclarationType BuildImpl()
            {
                try
                {
                    // GetValue supplies the member for the new node; a missing member surfaces as
                    // ArgumentNullException and is turned into the missing-member exception below.
                    return TdsEmit.Instance.TptAttributeDeclarationType(
                        this.attributeName.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #region TptAttributeDeclarationType Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer:CompoundSerializer<TdsTptAttributeDeclarationType>
        {
            public override Int64 Key { get { return uniqueKey; } }
            
            /// <summary>
            /// The single child is written, and CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(TdsTptAttributeDeclarationType node, SerializerContext ctx)
            {
                ctx.Write(node.AttributeName);
            }
            protected override TdsTptAttributeDeclarationType CreateObject(SerializerContext ctx)
            {
                // Uses the __filler constructor, so no null validation is done during
                // deserialization.
                return new TdsTptAttributeDeclarationType((TdsSingleAccess)ctx.Read(),0);
            }

        }

        private const Int64 uniqueKey = 639276723739131483L;
        #endregion
}
    #endregion
}
