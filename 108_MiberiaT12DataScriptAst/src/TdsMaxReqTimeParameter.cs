/*
 * Models a MaxReqTime parameter node with a required keyword, a required literal and an optional
 * RC parameter. Internal constructors check the required children and then chain to protected
 * constructors that only store them, while the error constructors build placeholders from a
 * location or from raw text. Copy, Replace and the nested Builder make new nodes through TdsEmit
 * instead of changing this one. The nested Serializer stores the children in slot order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Represents MaxReqTime Parameter value for T12Data.  
	/// </summary>
	public class TdsMaxReqTimeParameter : TdsCompound
	{
		/// <summary>
		/// Represents "MaxReqTime" keyword for this parameter.
		/// </summary> 
		public TdsKeyword MaxReqTime;
		/// <summary>
		/// Represents "t" literal for this parameter.
		/// </summary> 
		public TdsLiteral T;
		/// <summary>
		/// Represents "n" RC Parameter for MaxReqTime parameter value.
		/// </summary> 
		public Option<TdsRCParameter> RCParameter;

		/// <summary>
		/// Name of the node. 
		/// </summary>
		public const string NodeName = "MaxReqTimeParameter";

		/// <summary>
		/// MemberValidation runs inside the argument list because nothing can come before the
		/// this(...) call. It throws on a null child and otherwise passes maxReqTime through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMaxReqTimeParameter(TdsKeyword maxReqTime, TdsLiteral t, Option<TdsRCParameter> rCParameter)
			: this(MemberValidation(maxReqTime, t) ? maxReqTime : default(TdsKeyword), t, rCParameter, 0) { }

		/// <summary>
		/// Only the first null required child is named, so if both are null the exception names
		/// MaxReqTime. The optional RC parameter is never checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword maxReqTime, TdsLiteral t)
		{
			var argumentName =
				maxReqTime == null ? "MaxReqTime" :
				t == null ? "T" :
				default(string);
			if (argumentName != null)
				throw new ArgumentNullException(argumentName, "TdsMaxReqTimeParameter must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only tells this unchecked overload apart from the validating one.
		/// Serializer.CreateObject uses it to rebuild nodes without validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected TdsMaxReqTimeParameter(TdsKeyword maxReqTime, TdsLiteral t, Option<TdsRCParameter> rCParameter, int __filler)
			: base(0)
		{
			MaxReqTime = maxReqTime;
			T = t;
			RCParameter = rCParameter;
		}

		[ExcludeFromCodeCoverage]
		internal TdsMaxReqTimeParameter(TdsKeyword maxReqTime, TdsLiteral t, Option<TdsRCParameter> rCParameter, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(maxReqTime, t) ? maxReqTime : default(TdsKeyword), t, rCParameter) { }

		[ExcludeFromCodeCoverage]
		protected TdsMaxReqTimeParameter(ref LocationInfo locationInfo, TdsKeyword maxReqTime, TdsLiteral t, Option<TdsRCParameter> rCParameter)
			: base(ref locationInfo, false)
		{
			MaxReqTime = maxReqTime;
			T = t;
			RCParameter = rCParameter;
		}

		[ExcludeFromCodeCoverage]
		
		protected TdsMaxReqTimeParameter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsMaxReqTimeParameter(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsMaxReqTimeParameter(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		
		protected TdsMaxReqTimeParameter(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.MaxReqTimeParameter;

		/// <summary>
		/// Indices follow declaration order: 0 is the keyword, 1 the literal and 2 the optional RC
		/// parameter. Any other index throws, which matches SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(MaxReqTime);
				case 1: return slot.Fill(T);
				case 2: return RCParameter.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		
		public static Factory<TdsMaxReqTimeParameter, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMaxReqTimeParameter, Builder>
		{
			protected override TdsMaxReqTimeParameter CreateErrorNode(ref LocationInfo location)
				=> new TdsMaxReqTimeParameter(ref location);
			protected override TdsMaxReqTimeParameter CreateErrorNode(Sequence<PlainAtom> text)
				=> new TdsMaxReqTimeParameter(text);
			
			public override Builder CreateBuilder(TdsMaxReqTimeParameter node)
				=> new Builder(node);
		}

		/// <summary>
		/// Returns a new node and leaves this one as it is. The keyword is always reused. A null t
		/// keeps the current literal and a null rCParameter keeps the current option, but any
		/// supplied option, even an empty one, replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsMaxReqTimeParameter Copy(TdsLiteral t = default, Option<TdsRCParameter>? rCParameter = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = TdsEmit.Instance.CreateMaxReqTimeParameter(
				MaxReqTime,
			(t == null ? T : t),
			(rCParameter ?? RCParameter));
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> TdsEmit.Instance.CreateMaxReqTimeParameter(
				ctx.Apply<TdsKeyword>(MaxReqTime),
				ctx.Apply<TdsLiteral>(T),
				ctx.Apply<TdsRCParameter>(RCParameter));

		/// <summary>
		/// Holds only the literal and the optional RC parameter. There is no MaxReqTime member, so
		/// the keyword comes from Origin on copy and is not passed to TdsEmit at all.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMaxReqTimeParameter>
		{
			private TdsLiteral t;
			private Member<TdsRCParameter> rCParameter;

			/// <summary>
			/// Seeding from origin lets an unchanged builder reproduce the same children. An absent
			/// RC parameter leaves the member unset.
			/// </summary>
			public Builder(TdsMaxReqTimeParameter origin = null) : base(origin)
			{
				if (origin != null)
				{
					t = origin.T;
					if (origin.RCParameter.HasValue)
						rCParameter.Value = origin.RCParameter.Value;
				}
			}

			public override int TypeId => TdsConstants.MaxReqTimeParameter;

			public TdsLiteral T
			{
				get { return t; }
				set 
				{ 
					// Null is rejected only for a builder without Origin. With an Origin, a null T
					// makes the Copy in BuildImpl keep the origin's literal.
					if (Origin == null && value == null) 
						throw new ArgumentNullException(nameof(value), "T value can't be null.");
					t = value;
					SetModified();
				}
			}

			public TdsRCParameter RCParameter
			{
				get { return rCParameter.Value; }
				set { rCParameter.SetValue(value, this); }
			}

			public TBuilder GetRCParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsRCParameter
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> (this as IBaseBuilder).GetBuilder(factory, ref rCParameter);
			public TdsRCParameter.Builder GetRCParameterBuilder()
				=> GetRCParameterBuilder(TdsRCParameter.Factory);
			public void SetRCParameterBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsRCParameter
				=> rCParameter.SetBuilder(builder, this);
			public MemberProxy<TdsRCParameter> GetRCParameterSlot()
				=> CreateMemberProxy(this, _ => ref _.rCParameter);
			/// <summary>
			/// A child builder for the RC parameter takes precedence over a plain value. With
			/// Origin the result goes through Copy and keeps the origin's keyword. Without it,
			/// TdsEmit builds a node with the collected comments, and any ArgumentNullException it
			/// throws is rethrown via GetMissingMemberException.
			/// </summary>
			protected override TdsMaxReqTimeParameter BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(t, (rCParameter.Builder?.Build() ?? rCParameter.Value), CopyTrackerToken);
				try
				{
					return TdsEmit.Instance.MaxReqTimeParameter(t, (rCParameter.Builder?.Build() ?? rCParameter.Value), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
		/// the same order of keyword, literal and optional RC parameter, or reading goes out of
		/// step.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMaxReqTimeParameter>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdsMaxReqTimeParameter node, SerializerContext ctx)
			{
				ctx.Write(node.MaxReqTime);
				ctx.Write(node.T);
				node.RCParameter.Serialize(ctx);
			}
			protected override TdsMaxReqTimeParameter CreateObject(SerializerContext ctx)
				=> new TdsMaxReqTimeParameter(
					(TdsKeyword)ctx.Read(),
					(TdsLiteral)ctx.Read(),
					Option<TdsRCParameter>.Read(ctx),
					0);
		}
		private const long uniqueKey = 639276723738657649;
	}
}
