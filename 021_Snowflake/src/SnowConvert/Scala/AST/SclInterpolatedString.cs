/*
 * Interpolation item that holds a single literal value and renders as that literal's text. The
 * internal constructors reject a null literal. The filler constructor used for deserialization and
 * the error constructors used by the factory skip that check. LiteralValue is readonly, so Copy,
 * Replace and the Builder always produce a new node through SclEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
	[ExcludeFromCodeCoverage]
	public class SclInterpolatedString : SclInterpolationItem
	{
		public readonly SclLiteralValue LiteralValue;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, before the base constructor,
		/// so a null literal throws ArgumentNullException naming LiteralValue. When it returns, the
		/// ternary always passes the literal through.
		/// </summary>
		internal SclInterpolatedString(SclLiteralValue literalValue)
#pragma warning disable IDE0009
			: this(MemberValidation(literalValue) ? literalValue : null, default(int))
#pragma warning restore
		{
		}
		private static bool MemberValidation(SclLiteralValue literalValue)
		{
			var nullObject = literalValue == null ? "LiteralValue" : null;
			if(nullObject != null)
			{
				throw new ArgumentNullException(nullObject, "SclInterpolatedString must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated path; the int argument only selects this overload, and
		/// Serializer.CreateObject uses it.
		/// </summary>
		protected SclInterpolatedString(SclLiteralValue literalValue, int __filler) : base(default(int))
		{
			this.LiteralValue = literalValue;
		}
		internal SclInterpolatedString(SclLiteralValue literalValue, ref LocationInfo locationInfo)
#pragma warning disable IDE0009
			: this(ref locationInfo, MemberValidation(literalValue) ? literalValue : null)
#pragma warning restore
		{
		}
		protected SclInterpolatedString(ref LocationInfo locationInfo, SclLiteralValue literalValue) : base(ref locationInfo, false)
		{
			this.LiteralValue = literalValue;
		}
		/// <summary>
		/// This constructor and the three after it leave LiteralValue null. The factory creates
		/// error nodes through the location and text forms.
		/// </summary>
		protected SclInterpolatedString(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		protected internal SclInterpolatedString(Sequence<PlainAtom> text) : base(text)
		{
		}
		protected internal SclInterpolatedString(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		protected SclInterpolatedString(PlainAtom node) : base(node)
		{
		}
		protected override int AstType
		{
			get { return SclConstants.InterpolatedString; }
		}
		/// <summary>
		/// Slot 0 is the literal, and any other index throws, in line with a SlotCount of 1.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.LiteralValue);
			}
			throw new ArgumentException("Index out of bounds");
		}
		protected override int SlotCount
		{
			get { return 1; }
		}
		public override string GetLiteralExpression()
		{
			return LiteralValue.Text;
		}

		private static Factory<SclInterpolatedString, Builder> factory;
		public static Factory<SclInterpolatedString, Builder> Factory
		{
			// Created on first access and then cached in the static field.
			get { return factory ?? (factory = new Factory185()); }
		}
		private class Factory185 : Factory<SclInterpolatedString, Builder>
		{
			protected override SclInterpolatedString CreateErrorNode(ref LocationInfo location)
			{
				return new SclInterpolatedString(ref location);
			}
			protected override SclInterpolatedString CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclInterpolatedString(text);
			}
			public override Builder CreateBuilder(SclInterpolatedString node)
			{
				return new Builder(node);

			}
		}
		/// <summary>
		/// A null argument keeps the current literal, so Copy cannot clear it. TrackCopy then links
		/// the new node to this one through the token source.
		/// </summary>
		public SclInterpolatedString Copy(SclLiteralValue literalValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SclEmit.Instance.CreateInterpolatedString(literalValue == null ? this.LiteralValue : literalValue);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Rebuilds the node from whatever the context maps the literal to.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateInterpolatedString((SclLiteralValue)ctx.Apply(this.LiteralValue));
		}

		private const long uniqueKey = 637904582956605043L;

		public const string NodeName = "InterpolatedString";

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. The single child is written and read
		/// back in the same position, and the node is rebuilt through the unvalidated constructor.
		/// </summary>
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclInterpolatedString>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(SclInterpolatedString node, SerializerContext ctx)
			{
				ctx.Write(node.LiteralValue);
			}
			protected override SclInterpolatedString CreateObject(SerializerContext ctx)
			{
				return new SclInterpolatedString((SclLiteralValue)ctx.Read(), default(int));
			}
		}
		public class Builder : CompoundBuilder<SclInterpolatedString>
		{
			public Builder(SclInterpolatedString origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.literalValue = origin.LiteralValue;
				}
			}
			public override int TypeId
			{
				get { return SclConstants.InterpolatedString; }
			}
			private SclLiteralValue literalValue;
			public SclLiteralValue LiteralValue
			{
				get { return this.literalValue; }
				set { 
					// Null is refused only on a fresh builder. With an Origin, null reaches Copy,
					// which keeps the origin's literal.
					if(Origin == null && value == null) { throw new ArgumentNullException("value", "LiteralValue value can't be null."); }
					this.literalValue = value; 
					SetModified();
				}
			}
			/// <summary>
			/// With an Origin the result is a tracked copy. Otherwise a new node comes from
			/// SclEmit, and any ArgumentNullException from that call is rethrown as the exception
			/// GetMissingMemberException builds from it.
			/// </summary>
			protected override SclInterpolatedString BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(literalValue, CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.InterpolatedString(literalValue);
				}
#pragma warning disable 168
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
#pragma warning restore
			}
		}
	}
}
