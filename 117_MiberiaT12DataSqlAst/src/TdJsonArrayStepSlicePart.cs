/*
 * Holds one colon-and-integer piece as an immutable node with two required children;
 * TdJsonArrayStepSlice uses it for its stop and step parts. The internal constructors check both
 * children and then chain to constructors that only assign fields. The serializer and the error
 * paths reach those protected constructors directly. GetSlot exposes the children as Colon then
 * Integer, the same order the serializer writes and reads them. Copy, Replace and the nested
 * Builder all rebuild through TdEmit. Only Integer can be changed through Copy or the Builder,
 * because Copy always keeps this.Colon and the Builder has no Colon member.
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
    public class TdJsonArrayStepSlicePart : TdCompound
    {
        /// <summary>
        /// Required punctuator. Copy always carries it over; only Replace can substitute it.
        /// </summary>
        public readonly SqlPunctuator Colon;
        /// <summary>
        /// Required literal, and the only member that Copy and the Builder can change.
        /// </summary>
        public readonly SqlLiteralExpr Integer;

        public const string NodeName = "JsonArrayStepSlicePart";

        static TdJsonArrayStepSlicePart.NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        static readonly long uniqueKey = 639276723623724667;

        [ExcludeFromCodeCoverage]
        internal TdJsonArrayStepSlicePart(SqlPunctuator colon, SqlLiteralExpr integer)
        : this((MemberValidation(colon, integer) ? colon : null), integer, 0)

        {
	
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator colon, SqlLiteralExpr integer)
        {
            {
                // Colon is checked first, so when both are null the exception names only Colon.
                string memberName = (colon == null ? "Colon" : (integer == null ? "Integer" : null));
                if (memberName != null)
                {
                    throw new ArgumentNullException(memberName, "TdJsonArrayStepSlicePart must not contain null members.");
                }
            }
            return true;
        }

  
        /// <summary>
        /// The int parameter is never read; it only separates this unvalidated overload from the
        /// validating one. CreateObject passes 0 here, so deserialized children skip the null
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepSlicePart(SqlPunctuator colon, SqlLiteralExpr integer, int __filler)
        :
            base(0)
        {
            this.Colon = colon;
            this.Integer = integer;
        }

        /// <summary>
        /// Runs the same null checks as the first internal constructor, then chains to the
        /// location-recording constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdJsonArrayStepSlicePart(SqlPunctuator colon, SqlLiteralExpr integer, ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(colon, integer) ? colon : null), integer)

        {
	
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepSlicePart(ref LocationInfo locationInfo, SqlPunctuator colon, SqlLiteralExpr integer)
        :
            base(ref locationInfo, false)
        {
            this.Colon = colon;
            this.Integer = integer;
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepSlicePart(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdJsonArrayStepSlicePart (Sequence<PlainAtom> text)
        : base(text)
        { }

        /// <summary>
        /// Passes true as isError, which gives an error node with neither child set. NodeFactory
        /// uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdJsonArrayStepSlicePart(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
        { }
		
        [ExcludeFromCodeCoverage]
        protected TdJsonArrayStepSlicePart(PlainAtom node)
        : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { 
                return TdConstants.JsonArrayStepSlicePart;
            }
        }
		/// <summary>
		/// Index 0 is Colon and 1 is Integer; any other index throws, which matches a SlotCount of
		/// 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Colon);
                case 1:
                    return slot.Fill(Integer);
            }
            throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2;} }


        [ExcludeFromCodeCoverage]
        public static AST.Factory<TdJsonArrayStepSlicePart, TdJsonArrayStepSlicePart.Builder> Factory
        {
            get {
                // Creates the NodeFactory on first access and returns the cached instance after
                // that.
                return factory ?? (factory = new TdJsonArrayStepSlicePart.NodeFactory());
            }
        }

		
        /// <summary>
        /// A null integer keeps the current one, and the colon is always reused. TrackCopy links
        /// the new node back to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJsonArrayStepSlicePart Copy(SqlLiteralExpr integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateJsonArrayStepSlicePart(this.Colon, integer ?? this.Integer);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children pass through the replacer context, so unlike Copy this path can swap
			// the colon too.
			return TdEmit.Instance.CreateJsonArrayStepSlicePart(ctx.Apply(this.Colon),ctx.Apply(this.Integer));
		}

        [ExcludeFromCodeCoverage]
        class NodeFactory : AST.Factory<TdJsonArrayStepSlicePart, TdJsonArrayStepSlicePart.Builder>
        {
            protected override TdJsonArrayStepSlicePart CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonArrayStepSlicePart(ref location);
            }

            protected override TdJsonArrayStepSlicePart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonArrayStepSlicePart(text);
            }

            public override TdJsonArrayStepSlicePart.Builder CreateBuilder ( TdJsonArrayStepSlicePart node )
            {
                return new TdJsonArrayStepSlicePart.Builder ( node );
            }
        }

        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdJsonArrayStepSlicePart>
        {
            public override long Key { get { return TdJsonArrayStepSlicePart.uniqueKey; } }

			/// <summary>
			/// The write order must match CreateObject, which reads Colon first and then Integer.
			/// </summary>
			protected override void WriteChildren(TdJsonArrayStepSlicePart node, SerializerContext ctx)
			{
				ctx.Write(node.Colon);
				ctx.Write(node.Integer);
			}

            protected override TdJsonArrayStepSlicePart CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order and uses the filler constructor, so loaded
                // members are not null-checked.
                return new TdJsonArrayStepSlicePart((SqlPunctuator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdJsonArrayStepSlicePart>
        {
            private BaseBuilder.Member<SqlLiteralExpr> integer;

            public Builder(TdJsonArrayStepSlicePart origin = null)
              : base(origin)
            {
            // Only Integer is seeded from the origin, because the Builder keeps no Colon member.
            if (origin != null)
            {
                this.integer.Value = origin.Integer;
            }
            }
			
            public override int TypeId
            {
                get { return TdConstants.JsonArrayStepSlicePart; }
            }
            public SqlLiteralExpr Integer
            {
                get { return integer.Value; }
                // Throws ArgumentNullException on null, so the required member cannot be cleared
                // through the Builder.
                set { integer.SetValue(value ?? throw new ArgumentNullException ("value", "Integer value can't be null."), this); }
            }
            public TBuilder GetIntegerBuilder<TNode, TBuilder> ( AST.IBuilderFactory <TNode, TBuilder> factory)
				 where TNode : SqlLiteralExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
        		return GetBuilder<SqlLiteralExpr, TNode, TBuilder>( factory, ref integer);
            }
		
            public void SetIntegerBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                integer.SetBuilder(builder, this);
            }
            public AST.MemberProxy<SqlLiteralExpr> GetIntegerSlot()
            {
                return CreateMemberProxy(this, u => ref u.integer);
            }
			

            /// <summary>
            /// With an origin, it copies the origin using the builder's integer and copy-tracking
            /// token. Without one, it creates the node through TdEmit from the integer and the
            /// builder's Comments. An ArgumentNullException from a missing integer is turned into
            /// the builder's missing-member exception.
            /// </summary>
            protected override TdJsonArrayStepSlicePart BuildImpl ()
            {
            if (this.Origin != null)
            {
                return Origin.Copy(integer: integer.GetValue(), trackerTokenSource: this.CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.JsonArrayStepSlicePart(integer: integer.GetValue(), comments: this.Comments);
            }
            catch (ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
            }
        }

    }
  
}
