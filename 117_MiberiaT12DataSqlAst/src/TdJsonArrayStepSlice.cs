/*
 * Holds a JSON array slice step as an immutable syntax node with a required start literal, a
 * required stop part and an optional step part. It also provides the code to create, walk,
 * rewrite, serialize and build that node. The internal constructors check the two required members
 * and then chain to protected constructors that only assign fields. The serializer and the error
 * paths call those protected constructors directly. GetSlot exposes the children in the fixed
 * order start, stop, step, and the serializer writes and reads them in the same order. The nested
 * Builder collects members or sub-builders and produces a node, either by copying its origin or
 * through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using AST = Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdJsonArrayStepSlice : TdJsonArrayStepElement
    {
        /// <summary>
        /// Required member: MemberValidation in the validating constructors rejects null here, and
        /// so does the Builder setter.
        /// </summary>
        public readonly SqlLiteralExpr IntegerStart;
        public readonly TdJsonArrayStepSlicePart StopPart;
        /// <summary>
        /// Optional third child, which no constructor checks. GetSlot, WriteChildren and the
        /// Builder each go through Option members such as Fill, Serialize and HasValue instead of
        /// reading a raw value.
        /// </summary>
        public readonly Option<TdJsonArrayStepSlicePart> StepPart;

        public const string NodeName = "JsonArrayStepSlice";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static TdJsonArrayStepSlice.NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        static readonly long uniqueKey = 639276723623723627;

        [ExcludeFromCodeCoverage]
        internal TdJsonArrayStepSlice(SqlLiteralExpr integerStart, TdJsonArrayStepSlicePart stopPart, Option<TdJsonArrayStepSlicePart> stepPart)
        : this((MemberValidation(integerStart, stopPart) ? integerStart : null), stopPart, stepPart, 0)

        {
	
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlLiteralExpr integerStart, TdJsonArrayStepSlicePart stopPart)
        {
            {
                // IntegerStart is checked first, so when both are null the exception names only
                // IntegerStart. StepPart is not checked because it is an Option.
                string memberName = (integerStart == null ? "IntegerStart" : (stopPart == null ? "StopPart" : null));
                if (memberName != null)
                {
                    throw new ArgumentNullException(memberName, "TdJsonArrayStepSlice must not contain null members.");
                }
            }
            return true;
        }

  
        /// <summary>
        /// The int parameter is never read; it only separates this unvalidated overload from the
        /// validating one with the same member types. CreateObject calls it with 0, so members
        /// loaded from serialized data are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepSlice(SqlLiteralExpr integerStart, TdJsonArrayStepSlicePart stopPart, Option<TdJsonArrayStepSlicePart> stepPart, int __filler)
        :
            base(0)
        {
            this.IntegerStart = integerStart;
            this.StopPart = stopPart;
            this.StepPart = stepPart;
        }

        /// <summary>
        /// Runs the same null checks as the first internal constructor, then chains to the
        /// location-recording protected constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdJsonArrayStepSlice(SqlLiteralExpr integerStart, TdJsonArrayStepSlicePart stopPart, Option<TdJsonArrayStepSlicePart> stepPart, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(integerStart, stopPart) ? integerStart : null), stopPart, stepPart)

        {
	
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepSlice(ref LocationInfo locationInfo, SqlLiteralExpr integerStart, TdJsonArrayStepSlicePart stopPart, Option<TdJsonArrayStepSlicePart> stepPart)
        :
            base(ref locationInfo, false)
        {
            this.IntegerStart = integerStart;
            this.StopPart = stopPart;
            this.StepPart = stepPart;
        }

        /// <summary>
        /// The caller picks the error flag, and no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepSlice(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdJsonArrayStepSlice (Sequence<PlainAtom> text)
        : base(text)
        { }

        /// <summary>
        /// Passes true as isError, which gives an error node with no members set. NodeFactory uses
        /// it for error nodes at a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdJsonArrayStepSlice(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
        { }
		
        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepSlice(PlainAtom node)
        : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { 
                return TdConstants.JsonArrayStepSlice;
            }
        }
		/// <summary>
		/// Index 0 is IntegerStart, 1 is StopPart and 2 is StepPart; any other index throws. This
		/// switch and SlotCount must change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(IntegerStart);
                case 1:
                    return slot.Fill(StopPart);
                case 2:
                    // Handed to the Option's own Fill because the member may hold no value.
                    return StepPart.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
		}

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3;} }


        [ExcludeFromCodeCoverage]
        public static AST.Factory<TdJsonArrayStepSlice, TdJsonArrayStepSlice.Builder> Factory
        {
            get {
                // The null-coalescing assignment creates the NodeFactory on first access and
                // returns the cached one after that.
                return factory ?? (factory = new TdJsonArrayStepSlice.NodeFactory());
            }
        }

		
        /// <summary>
        /// Each null argument keeps the current member. For stepPart, a null Option? means keep, so
        /// the caller must pass an Option value to replace it. The new node is made through TdEmit
        /// and linked to this one by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJsonArrayStepSlice Copy(SqlLiteralExpr integerStart = null, TdJsonArrayStepSlicePart stopPart = null, Option<TdJsonArrayStepSlicePart>? stepPart = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateJsonArrayStepSlice(integerStart ?? this.IntegerStart, stopPart ?? this.StopPart, stepPart ?? this.StepPart);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs each child through the replacer context in slot order and creates a new node
			// from the results.
			return TdEmit.Instance.CreateJsonArrayStepSlice(ctx.Apply(this.IntegerStart),ctx.Apply(this.StopPart),ctx.Apply(this.StepPart));
		}

        [ExcludeFromCodeCoverage]
        class NodeFactory : AST.Factory<TdJsonArrayStepSlice, TdJsonArrayStepSlice.Builder>
        {
            protected override TdJsonArrayStepSlice CreateErrorNode(ref LocationInfo location)
            {
                // Uses the location-only constructor, which marks the node as an error.
                return new TdJsonArrayStepSlice(ref location);
            }

            protected override TdJsonArrayStepSlice CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonArrayStepSlice(text);
            }

            public override TdJsonArrayStepSlice.Builder CreateBuilder ( TdJsonArrayStepSlice node )
            {
                return new TdJsonArrayStepSlice.Builder ( node );
            }
        }

        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdJsonArrayStepSlice>
        {
            public override long Key { get { return TdJsonArrayStepSlice.uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject: start, stop, then step.
			/// </summary>
			protected override void WriteChildren(TdJsonArrayStepSlice node, SerializerContext ctx)
			{
				ctx.Write(node.IntegerStart);
				ctx.Write(node.StopPart);
				// The Option serializes itself, and Option.Read restores it in CreateObject.
				node.StepPart.Serialize(ctx);
			}

            protected override TdJsonArrayStepSlice CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and uses the filler
                // constructor, so they are not validated again.
                return new TdJsonArrayStepSlice((SqlLiteralExpr)ctx.Read(), (TdJsonArrayStepSlicePart)ctx.Read(), Option<TdJsonArrayStepSlicePart>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdJsonArrayStepSlice>
        {
            private BaseBuilder.Member<SqlLiteralExpr> integerStart;
            private BaseBuilder.Member<TdJsonArrayStepSlicePart> stopPart;
            private BaseBuilder.Member<TdJsonArrayStepSlicePart> stepPart;

            public Builder(TdJsonArrayStepSlice origin = null)
              : base(origin)
            {
            // Seeds the members from an existing node so that BuildImpl can copy it. StepPart is
            // copied only when it has a value; otherwise that member keeps its default.
            if (origin != null)
            {
                this.integerStart.Value = origin.IntegerStart;
                this.stopPart.Value = origin.StopPart;
                if (origin.StepPart.HasValue)
                {
                    this.stepPart.Value = origin.StepPart.Value;
                }
            }
            }
			
            public override int TypeId
            {
                get { return TdConstants.JsonArrayStepSlice; }
            }
            public SqlLiteralExpr IntegerStart
            {
                get { return integerStart.Value; }
                // Throws ArgumentNullException on null, unlike the StepPart setter.
                set { integerStart.SetValue(value ?? throw new ArgumentNullException ("value", "IntegerStart value can't be null."), this); }
            }
            public TBuilder GetIntegerStartBuilder<TNode, TBuilder> ( AST.IBuilderFactory <TNode, TBuilder> factory)
				 where TNode : SqlLiteralExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
        		// Hands back a sub-builder for this member, created through the given factory by
        		// the base GetBuilder.
        		return GetBuilder<SqlLiteralExpr, TNode, TBuilder>( factory, ref integerStart);
            }
		
            public void SetIntegerStartBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                integerStart.SetBuilder(builder, this);
            }
            public AST.MemberProxy<SqlLiteralExpr> GetIntegerStartSlot()
            {
                // The by-ref accessor lets the proxy read and write this builder's own member
                // field.
                return CreateMemberProxy(this, u => ref u.integerStart);
            }
            public TdJsonArrayStepSlicePart StopPart
            {
                get { return stopPart.Value; }
                set { stopPart.SetValue(value ?? throw new ArgumentNullException ("value", "StopPart value can't be null."), this); }
            }
            public TBuilder GetStopPartBuilder<TNode, TBuilder> ( AST.IBuilderFactory <TNode, TBuilder> factory)
				 where TNode : TdJsonArrayStepSlicePart where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
        		return GetBuilder<TdJsonArrayStepSlicePart, TNode, TBuilder>( factory, ref stopPart);
            }
		
            public void SetStopPartBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : TdJsonArrayStepSlicePart
            {
                stopPart.SetBuilder(builder, this);
            }
            public AST.MemberProxy<TdJsonArrayStepSlicePart> GetStopPartSlot()
            {
                return CreateMemberProxy(this, u => ref u.stopPart);
            }
            public TdJsonArrayStepSlicePart StepPart
            {
                get { return stepPart.Value; }
                // Accepts null because the step part is optional.
                set { stepPart.SetValue(value, this); }
            }
            public TBuilder GetStepPartBuilder<TNode, TBuilder> ( AST.IBuilderFactory <TNode, TBuilder> factory)
				 where TNode : TdJsonArrayStepSlicePart where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
        		return GetBuilder<TdJsonArrayStepSlicePart, TNode, TBuilder>( factory, ref stepPart);
            }
		
            public void SetStepPartBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : TdJsonArrayStepSlicePart
            {
                stepPart.SetBuilder(builder, this);
            }
            public AST.MemberProxy<TdJsonArrayStepSlicePart> GetStepPartSlot()
            {
                return CreateMemberProxy(this, u => ref u.stepPart);
            }
			

            /// <summary>
            /// With an origin, it copies the origin using the builder's values. For the step, a
            /// pending sub-builder's result wins over a plain value, and the result is wrapped with
            /// Option.New. Without an origin, the node is made through TdEmit, and an
            /// ArgumentNullException from a missing required member is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdJsonArrayStepSlice BuildImpl ()
            {
            if (this.Origin != null)
            {
                return Origin.Copy(integerStart: integerStart.GetValue(), stopPart: stopPart.GetValue(), stepPart: Option.New(stepPart.Builder?.Build() ?? stepPart.Value), trackerTokenSource: this.CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.JsonArrayStepSlice(integerStart: integerStart.GetValue(), stopPart: stopPart.GetValue(), stepPart: stepPart.Builder?.Build() ?? stepPart.Value);
            }
            catch (ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
            }
        }

    }
  
}
