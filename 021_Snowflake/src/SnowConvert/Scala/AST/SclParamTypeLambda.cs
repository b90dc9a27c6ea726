/*
 * Defines an immutable AST node made of a right-arrow operator and a type, whose name is the
 * type's name with => in front, as in =>Int. Internal constructors run MemberValidation before
 * chaining to protected constructors that store both children. Error-node constructors back the
 * lazily created factory. Children are exposed as RightArrow then Type through GetSlot, and the
 * serializer writes and reads them in that same order. Copy and Replace rebuild nodes through
 * SclEmit. The nested Builder edits only the Type member and builds either by copying its origin
 * or by calling SclEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclParamTypeLambda : SclParamType
    {
        public readonly SclOperator RightArrow;
        public readonly SclType Type;
        public const string NodeName = "ParamTypeLambda";
        /// <summary>
        /// Uses Type alone, so a Type named Int gives =&gt;Int; it needs a node whose Type was set
        /// by a member constructor.
        /// </summary>
        public override string GetName()
        {
            return $"=>{Type.GetName()}";
        }


        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// rightArrow unchanged. The trailing 0 only selects the storing overload, whose parameter
        /// list would otherwise match this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclParamTypeLambda([NotNull] SclOperator rightArrow, [NotNull] SclType type) :
            this((MemberValidation(rightArrow, type)? rightArrow: null), type, 0) 



        {}

        /// <summary>
        /// Checks RightArrow before Type, so when both are null the exception names RightArrow.
        /// Returning a bool lets the check run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation([NotNull] SclOperator rightArrow, [NotNull] SclType type)
        {
            string childName = object.ReferenceEquals(rightArrow, null) ? "RightArrow": object.ReferenceEquals(type, null) ? "Type": null;
            if (childName != null) throw new ArgumentNullException(childName, "SclParamTypeLambda must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without any check; the serializer calls this overload directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclParamTypeLambda([NotNull] SclOperator rightArrow, [NotNull] SclType type, int __filler) : 
            base(0)

        
        {
            this.RightArrow = rightArrow;
            this.Type = type;
        }
        
        /// <summary>
        /// Validates like the overload above, and also hands locationInfo to the base constructor
        /// with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclParamTypeLambda(SclOperator rightArrow, SclType type, ref LocationInfo locationInfo) :
            this(ref locationInfo, (MemberValidation(rightArrow, type) ? rightArrow : null), type)



        { }

        [ExcludeFromCodeCoverage]
        protected SclParamTypeLambda(ref LocationInfo locationInfo, SclOperator rightArrow, SclType type) : 
            base(ref locationInfo, false)

        
        {
            this.RightArrow = rightArrow;
            this.Type = type;
        }
        
        [ExcludeFromCodeCoverage]
        protected SclParamTypeLambda(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SclParamTypeLambda(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
            base(text)
        
        { }

        /// <summary>
        /// Used by the factory for error nodes: it passes isError true and leaves both RightArrow
        /// and Type null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclParamTypeLambda(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        
        { }

        [ExcludeFromCodeCoverage]
        protected SclParamTypeLambda(PlainAtom node) : 
            base(node)
        
        { }

        /// <summary>
        /// All AST must return a type different than None.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.ParamTypeLambda;
            }
        }
        
        /// <summary>
        /// Index 0 is RightArrow and index 1 is Type, matching SlotCount of 2; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.RightArrow);
                case 1: return slot.Fill(this.Type);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Stays null until Factory is first read; the getter creates Factory233 only while this
        /// field is null and reuses it afterwards.
        /// </summary>
        private static Factory233 factory = null;
        [ExcludeFromCodeCoverage]
        public static new Factory<SclParamTypeLambda, Builder> Factory
        {
            get { return factory ?? (factory = new Factory233()); }
        }

        /// <summary>
        /// Makes error nodes from a location or from raw text, and makes builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory233 : Factory<SclParamTypeLambda, Builder>
        {
            protected override SclParamTypeLambda CreateErrorNode(ref LocationInfo location)
            {
                return new SclParamTypeLambda(ref location);
            }

            protected override SclParamTypeLambda CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SclParamTypeLambda(text);
            }
            public override Builder CreateBuilder(SclParamTypeLambda node) =>
            new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate and identified by uniqueKey. CreateObject must read
        /// in the order WriteChildren writes, RightArrow then Type, or each cast would receive the
        /// other child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclParamTypeLambda>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclParamTypeLambda node, SerializerContext ctx)
            {
                ctx.Write(node.RightArrow);
                ctx.Write(node.Type);
            }
            protected override SclParamTypeLambda CreateObject(SerializerContext ctx)
            {
                return new SclParamTypeLambda((SclOperator)ctx.Read(), (SclType)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 637642996725175195L;


        /// <summary>
        /// Only Type can be replaced, and RightArrow is always carried over. A null argument keeps
        /// the current Type, so Copy() with no arguments rebuilds the same children. The new node
        /// and the optional token source are then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclParamTypeLambda Copy(SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateParamTypeLambda(this.RightArrow, type ?? this.Type);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }



        /// <summary>
        /// Runs the replacer context over each child and builds a fresh node from the results,
        /// leaving this node untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreateParamTypeLambda(ctx.Apply(this.RightArrow), ctx.Apply(this.Type));

        /// <summary>
        /// Holds only a Type member. The origin path keeps the origin's RightArrow, and the other
        /// path passes just the type and comments to SclEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclParamTypeLambda>
        {
            Zenletia.Common.AST.BaseBuilder.Member<SclType> type;





            /// <summary>
            /// Seeds the member from origin, so building with no changes gives a copy that has the
            /// origin's Type.
            /// </summary>
            public Builder(SclParamTypeLambda origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.type.Value = origin.Type;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SclConstants.ParamTypeLambda;
                }
            }




            /// @raise ArgumentNullException if the Value to assign is null.
            public SclType Type
            {
                get
                {
                    return this.type.Value;
                }
                set
                {
                    this.type.SetValue(value ?? throw new ArgumentNullException(nameof(value),"Type value can't be null."), this);
                }
            }

            /// <summary>
            /// Passes the type field by reference, so GetBuilder can bind the nested builder made
            /// by factory to this builder's own member.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclType
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> =>
            this.GetBuilder<SclType, TNode, TBuilder>(factory, ref this.type);

            public void SetTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclType =>
            this.type.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's member rather than a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SclType> GetTypeSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.type);
            }

            /// <summary>
            /// With an origin, the result is a copy carrying the member's current value. Without
            /// one, an ArgumentNullException from building is rethrown as the base class's
            /// missing-member exception.
            /// </summary>
            protected override SclParamTypeLambda BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.type.GetValue(), base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SclEmit.Instance.ParamTypeLambda(this.type.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
