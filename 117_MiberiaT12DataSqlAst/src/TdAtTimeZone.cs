/*
 * Immutable tree node with two children, a keyword and a TdAtTimeZoneValue, exposed to generic
 * traversal through two slots. The internal constructors reject null children before the protected
 * ones assign the fields. The other protected constructors create error nodes or nodes backed by
 * text or an atom for the NodeFactory. Copy, Replace and the Builder never change a node; each
 * produces a new one through TdEmit.Instance. The Serializer writes the two children in slot order
 * and reads them back in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
using Sequence = Zenletia.Common.AST.Sequence;

namespace Miberia.T12Data.Sql.Ast
{
	
	public class TdAtTimeZone : TdCompound
	{
		public const string NodeName = "AtTimeZone";
		
		/// <summary>
		/// Set only by the constructors that take children; the error, text and atom constructors
		/// leave it null, and Copy has no parameter for it, so every copy keeps this keyword.
		/// </summary>
		public readonly SqlKeyword At;
		
		public readonly TdAtTimeZoneValue AtTimeZoneValue;
		
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723623417946L;

		/// <summary>
		/// MemberValidation runs inside the chained call, so null children are rejected before any
		/// field is assigned; the conditional always yields at, because validation either returns
		/// true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdAtTimeZone(
			SqlKeyword at,
			TdAtTimeZoneValue atTimeZoneValue) : this(MemberValidation(at, atTimeZoneValue) ? at : null, atTimeZoneValue, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword at,
			TdAtTimeZoneValue atTimeZoneValue) {
			// At is checked first, so when both children are null the exception names At.
			string param = at == null ? "At" :
				atTimeZoneValue == null ? "AtTimeZoneValue" : null;
			if (param != null)
				throw new ArgumentNullException(param, string.Format("{0} must not contain null members.", "TdAtTimeZone"));
			return true;
		}

		/// <summary>
		/// The unused int only tells this overload apart from the validating one with the same
		/// children; it skips validation and is the constructor the Serializer calls after reading
		/// both children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZone(
			SqlKeyword at,
			TdAtTimeZoneValue atTimeZoneValue, int __filler) : base(0)
		{
			this.At = at;
			this.AtTimeZoneValue = atTimeZoneValue;
		}

		/// <summary>
		/// Same null check as the plain internal constructor, but the node also records a source
		/// location and is marked as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdAtTimeZone(
			SqlKeyword at,
			TdAtTimeZoneValue atTimeZoneValue, ref LocationInfo locationInfo) : 
            this(ref locationInfo,
            MemberValidation(at, atTimeZoneValue) ? at : null, atTimeZoneValue) { }
			
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZone(
			ref LocationInfo locationInfo,
			SqlKeyword at,
			TdAtTimeZoneValue atTimeZoneValue) : base(ref locationInfo, false)
		{
			this.At = at;
			this.AtTimeZoneValue = atTimeZoneValue;
		}
		
		/// <summary>
		/// Leaves both children null; only the error flag and location are passed to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZone(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
			
			
		/// <summary>
		/// Error node built from raw text, with no children set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAtTimeZone(Sequence<PlainAtom> text) 
			: base(text) 
		{
		}
		
		/// <summary>
		/// Always passes true to the base, so the result is an error node carrying only a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAtTimeZone(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZone(PlainAtom node) : base(node) 
		{
		}


		protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get { return TdConstants.AtTimeZone; }
		}

		/// <summary>
		/// Slot 0 is At and slot 1 is AtTimeZoneValue, matching SlotCount and the order in which
		/// the Serializer writes the children; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(At);
			if(index == 1)
				return slot.Fill(AtTimeZoneValue);

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<TdAtTimeZone, Builder> Factory
		{
			get
			{
				return factory ??
				    (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Passing null for the value keeps the current one, so a copy cannot clear it; for example
		/// Copy(v) gives a node with the same At and v, and TrackCopy then links it to this node,
		/// using the token source if one is given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdAtTimeZone Copy(
			TdAtTimeZoneValue atTimeZoneValue = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreateAtTimeZone(
		    	At,
			    atTimeZoneValue ?? AtTimeZoneValue);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Runs the replacer over each child and builds a fresh node from the results, even when
		/// neither child changes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAtTimeZone(
			    ctx.Apply(At),
			    ctx.Apply(AtTimeZoneValue));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdAtTimeZone, Builder>
		{
			protected override TdAtTimeZone CreateErrorNode(
				ref LocationInfo location)
			{
				return new TdAtTimeZone(ref location);
			}


			protected override TdAtTimeZone CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TdAtTimeZone(text); }

			public override Builder CreateBuilder(TdAtTimeZone node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdAtTimeZone>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the read order in CreateObject: keyword first, then the
			/// value.
			/// </summary>
			protected override void WriteChildren(TdAtTimeZone node, SerializerContext ctx)
			{
				ctx.Write(node.At);
				ctx.Write(node.AtTimeZoneValue);
			}

			/// <summary>
			/// Reads the children back in write order and uses the non-validating constructor, so
			/// null children read here are not rejected.
			/// </summary>
			protected override TdAtTimeZone 
			CreateObject(SerializerContext ctx)
			{
				return new TdAtTimeZone((SqlKeyword)ctx.Read(),
				((TdAtTimeZoneValue)ctx.Read()), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAtTimeZone>
		{
			/// <summary>
			/// Only the value is taken from the origin; the builder holds no keyword member.
			/// </summary>
			public Builder(TdAtTimeZone origin = null) : base(origin)
			{
				if (origin != null)
				{
					atTimeZoneValue.Value = origin.AtTimeZoneValue;
				}
			}

			public override int TypeId
			{ get { return TdConstants.AtTimeZone; } }


			Member<TdAtTimeZoneValue> atTimeZoneValue;
			public TdAtTimeZoneValue AtTimeZoneValue
			{
				get
				{
					return atTimeZoneValue.Value;
				}
				set
				{
					atTimeZoneValue.SetValue(value ?? 
					    throw new ArgumentNullException("value", "AtTimeZoneValue value can't be null."), this);
				}
			}
			
			public TBuilder GetAtTimeZoneValueBuilder 
			<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdAtTimeZoneValue
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref atTimeZoneValue);
			}
			
			/// <summary>
			/// Sets an open builder which will be evaluated to get the 
			/// appropriate AST node.
			/// </summary>
			/// <param name="builder"> A open builder which evaluates to 
			/// an AST node that satisfies the conditions of the member</param>
			public void SetAtTimeZoneValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdAtTimeZoneValue
			{
				this.atTimeZoneValue.SetBuilder(builder, this);
			}



			/// <summary>
			/// Returns a memeber proxy to the slot's builder. Where you can
			/// use it as a regular node builder with all the functionallity
			/// inherited from <see cref="BaseBuilder"/> but it also manages
			/// the parenting process. 
			/// 
			/// If no builder is created will automatically create an open builder
			/// aswell as find and replace the slot.
			/// </summary>
			public MemberProxy<TdAtTimeZoneValue> GetAtTimeZoneValueSlot()
			{
				return CreateMemberProxy<Builder, TdAtTimeZoneValue>(this, (Builder builder) => ref builder.atTimeZoneValue);
			}
			

			/// <summary>
			/// With an origin, the node is built by Copy, so the keyword comes from the origin.
			/// Without one, TdEmit.Instance.AtTimeZone gets the value and the builder's Comments,
			/// and an ArgumentNullException from a missing member is turned into the exception from
			/// GetMissingMemberException.
			/// </summary>
			protected override TdAtTimeZone BuildImpl()
			{
				if (Origin != null)
				{
				    return Origin.Copy(
				    atTimeZoneValue.GetValue(),
				        CopyTrackerToken);
				}
				try
				{
				    return TdEmit.Instance.AtTimeZone(
				    atTimeZoneValue.GetValue(), 
				        Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		
	}

}
