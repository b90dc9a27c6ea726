/*
 * Defines an immutable AST node made of a type followed by a multiply operator, whose name wraps
 * the type name as _Seq*[T], for example _Seq*[Int]. Internal constructors run MemberValidation
 * first, then chain to protected constructors that store both children. Error-node constructors
 * back a lazily created factory. Children are exposed as Type then Multiply through GetSlot, and
 * the serializer writes and reads them in the same order. Copy and Replace rebuild nodes through
 * SclEmit. The nested Builder edits only Type and builds either by copying its origin or by
 * calling SclEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclParamTypeTypeAsterix : SclParamType
    {
        public readonly SclType Type;
        public readonly SclOperator Multiply;
        public const string NodeName = "ParamTypeTypeAsterix";
        /// <summary>
        /// Only Type contributes: a Type named String gives _Seq*[String]. Type must be set, which
        /// the error-node constructors do not do.
        /// </summary>
        public override string GetName()
        {
            return $"_Seq*[{Type.GetName()}]";
        }


        /// <summary>
        /// The check throws or returns true, so type always passes through unchanged. The trailing
        /// 0 only separates the storing overload from this one, which has the same child
        /// parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclParamTypeTypeAsterix([NotNull] SclType type, [NotNull] SclOperator multiply) :
            this((MemberValidation(type, multiply)? type: null), multiply, 0) 



        {}

        /// <summary>
        /// Checks Type before Multiply, so when both are null the exception names Type. Returning
        /// true allows the call inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation([NotNull] SclType type, [NotNull] SclOperator multiply)
        {
            string childName = object.ReferenceEquals(type, null) ? "Type": object.ReferenceEquals(multiply, null) ? "Multiply": null;
            if (childName != null) throw new ArgumentNullException(childName, "SclParamTypeTypeAsterix must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores both children without checking; the serializer uses this overload, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclParamTypeTypeAsterix([NotNull] SclType type, [NotNull] SclOperator multiply, int __filler) : 
            base(0)

        
        {
            this.Type = type;
            this.Multiply = multiply;
        }
        
        /// <summary>
        /// Same validation as above, plus locationInfo given to the base constructor with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclParamTypeTypeAsterix(SclType type, SclOperator multiply, ref LocationInfo locationInfo) :
            this(ref locationInfo, (MemberValidation(type, multiply) ? type : null), multiply)



        { }

        [ExcludeFromCodeCoverage]
        protected SclParamTypeTypeAsterix(ref LocationInfo locationInfo, SclType type, SclOperator multiply) : 
            base(ref locationInfo, false)

        
        {
            this.Type = type;
            this.Multiply = multiply;
        }
        
        [ExcludeFromCodeCoverage]
        protected SclParamTypeTypeAsterix(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        
        { }
        
        [ExcludeFromCodeCoverage]
        protected internal SclParamTypeTypeAsterix(Zenletia.Common.AST.Sequence<PlainAtom> text) : 
            base(text)
        
        { }

        /// <summary>
        /// Error-node constructor used by the factory: isError is true and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclParamTypeTypeAsterix(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        
        { }

        [ExcludeFromCodeCoverage]
        protected SclParamTypeTypeAsterix(PlainAtom node) : 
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
                return SclConstants.ParamTypeTypeAsterix;
            }
        }
        
        /// <summary>
        /// Slot 0 is Type and slot 1 is Multiply, the reverse of the arrow node's order. This must
        /// agree with SlotCount of 2, and other indices throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Type);
                case 1: return slot.Fill(this.Multiply);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Null until Factory is first read; the getter then creates Factory235 once and keeps
        /// returning it.
        /// </summary>
        private static Factory235 factory = null;
        [ExcludeFromCodeCoverage]
        public static new Factory<SclParamTypeTypeAsterix, Builder> Factory
        {
            get { return factory ?? (factory = new Factory235()); }
        }

        /// <summary>
        /// Produces error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory235 : Factory<SclParamTypeTypeAsterix, Builder>
        {
            protected override SclParamTypeTypeAsterix CreateErrorNode(ref LocationInfo location)
            {
                return new SclParamTypeTypeAsterix(ref location);
            }

            protected override SclParamTypeTypeAsterix CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SclParamTypeTypeAsterix(text);
            }
            public override Builder CreateBuilder(SclParamTypeTypeAsterix node) =>
            new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate keyed by uniqueKey. Reads must mirror writes, Type
        /// then Multiply, since CreateObject casts the first value read to SclType and the second
        /// to SclOperator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclParamTypeTypeAsterix>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclParamTypeTypeAsterix node, SerializerContext ctx)
            {
                ctx.Write(node.Type);
                ctx.Write(node.Multiply);
            }
            protected override SclParamTypeTypeAsterix CreateObject(SerializerContext ctx)
            {
                return new SclParamTypeTypeAsterix((SclType)ctx.Read(), (SclOperator)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 637642996725185197L;


        /// <summary>
        /// Only Type is replaceable, and Multiply is always kept. Passing null keeps the current
        /// Type, so Copy() with no arguments rebuilds the same children. The result and the
        /// optional token source go to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclParamTypeTypeAsterix Copy(SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateParamTypeTypeAsterix(type ?? this.Type, this.Multiply);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }



        /// <summary>
        /// Applies the replacer context to both children and returns a new node built from the
        /// results; the original is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreateParamTypeTypeAsterix(ctx.Apply(this.Type), ctx.Apply(this.Multiply));

        /// <summary>
        /// Holds only a Type member. The origin path keeps the origin's Multiply, and the other
        /// path hands just the type and comments to SclEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclParamTypeTypeAsterix>
        {
            Zenletia.Common.AST.BaseBuilder.Member<SclType> type;




            /// <summary>
            /// Seeds the member from origin.Type, so an unchanged build yields a copy with the same
            /// child.
            /// </summary>
            public Builder(SclParamTypeTypeAsterix origin = null) : base(origin)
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
                    return SclConstants.ParamTypeTypeAsterix;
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
            /// The type field is passed by reference, so GetBuilder can bind the nested builder
            /// made by factory to this builder's own member.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclType
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> =>
            this.GetBuilder<SclType, TNode, TBuilder>(factory, ref this.type);

            /// <summary>
            /// Replaces a fixed value in the type member with a child builder attached to this
            /// builder.
            /// </summary>
            public void SetTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclType =>
            this.type.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes the live
            /// member rather than a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SclType> GetTypeSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.type);
            }

            /// <summary>
            /// With an origin, Copy gets the member's current value and the copy tracker token.
            /// Without one, SclEmit.ParamTypeTypeAsterix gets the value and comments, and any
            /// ArgumentNullException it raises is rethrown as the base class's missing-member
            /// exception.
            /// </summary>
            protected override SclParamTypeTypeAsterix BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.type.GetValue(), base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SclEmit.Instance.ParamTypeTypeAsterix(this.type.GetValue(), this.Comments);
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
