/*
 * Models a Scala single expression holding only a `new` keyword, as an immutable syntax node with
 * one child slot. The internal constructors check that the keyword is present, then chain to
 * protected constructors that store it. The error constructors build placeholder nodes from a
 * location or raw text instead. Copy, Replace and the Builder build new nodes through
 * SclEmit.Instance rather than changing this one, and the nested Serializer writes and reads the
 * single child.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>Class representing productions of type SclSingleExprNew.</summary>
	public class SclSingleExprNew : SclSingleExpr
	{
		/// <summary>
		/// Keyword child exposed as slot 0 by GetSlot; it is readonly, so any change goes through
		/// Copy or Replace and yields a new node.
		/// </summary>
		[Compound.First]
		public readonly SclKeyword New;
		public const string NodeName = "SingleExprNew";
		private static Factory175 factory;
		/// <summary>
		/// Returned as the Serializer's Key; the class-template subclass declares its own separate
		/// value.
		/// </summary>
		private const long uniqueKey = 637673033176428031L;
		
		/// <summary>Initializes a new instance of SclSingleExprNew.</summary>
		[ExcludeFromCodeCoverage()]
		internal SclSingleExprNew(SclKeyword @new)
			: this(
			MemberValidation(@new) ? @new : default,
			default)
		{ }
		
		/// <summary>
		/// Runs inside the constructor initializer, where statements cannot appear, so it returns
		/// true and the caller's ternary always passes the argument through; a null keyword throws
		/// ArgumentNullException naming New before any base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(SclKeyword @new)
		{
			var memberName =
				@new is null ? nameof(New) :
				null
			;
			if ((memberName is not null))
			{
				throw new ArgumentNullException(memberName, "SclSingleExprNew must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The unused int only separates this overload from the validating internal one; the
		/// Serializer calls it with 0, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SclSingleExprNew(
			SclKeyword @new,
			int __filler)
			: base(0)
		{
			this.New = @new;
		}
		
		[ExcludeFromCodeCoverage()]
		internal SclSingleExprNew(
			SclKeyword @new,
			ref LocationInfo locationInfo)
			: this(
			ref locationInfo,
			MemberValidation(@new) ? @new : default)
		{ }
		
		[ExcludeFromCodeCoverage()]
		protected SclSingleExprNew(
			ref LocationInfo locationInfo,
			SclKeyword @new)
			: base(ref locationInfo, isError: false)
		{
			this.New = @new;
		}
		
		[ExcludeFromCodeCoverage()]
		protected SclSingleExprNew(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected internal SclSingleExprNew(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		/// <summary>
		/// Error-node constructor used by the factory: it passes isError: true and never assigns
		/// New, which stays null.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal SclSingleExprNew(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected SclSingleExprNew(PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType => SclConstants.SingleExprNew;
		
		/// <summary>
		/// Index 0 is the keyword and any other index throws, in step with SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.New);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int SlotCount => 1;
		
		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public static Factory<SclSingleExprNew, Builder> Factory => factory ?? (factory = new Factory175());
		
		/// <summary>Gets a copy of this node. Additional members can be initialized if provided as optional arguments.</summary>
		[ExcludeFromCodeCoverage()]
		public SclSingleExprNew Copy(ICopyTrackerTokenSource trackerTokenSource = default)
		{
			return CopySingleExprNew(trackerTokenSource);
		}
		
		/// <summary>
		/// Virtual so that Copy called through this type reaches the subclass override, which
		/// returns a class-template node rather than a keyword-only one.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected virtual SclSingleExprNew CopySingleExprNew(ICopyTrackerTokenSource trackerTokenSource)
		{
			var copy = SclEmit.Instance.CreateSingleExprNew(this.New);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from the replaced keyword, leaving this instance unchanged.
			return SclEmit.Instance.CreateSingleExprNew(ctx.Apply(this.New));
		}
		
		/// <summary>Provides a factory for instances of SclSingleExprNew.</summary>
		[ExcludeFromCodeCoverage()]
		private class Factory175 : Factory<SclSingleExprNew, Builder>
		{
			protected override SclSingleExprNew CreateErrorNode(ref LocationInfo location)
			{
				return new SclSingleExprNew(ref location);
			}
			
			protected override SclSingleExprNew CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclSingleExprNew(text);
			}
			
			public override Builder CreateBuilder(SclSingleExprNew node)
			{
				return new Builder(node);
			}
			
		}
		
		[ExcludeFromCodeCoverage()][Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclSingleExprNew>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(SclSingleExprNew node, SerializerContext ctx)
			{
				ctx.Write(node.New);
			}
			
			protected override SclSingleExprNew CreateObject(SerializerContext ctx)
			{
				return new SclSingleExprNew((SclKeyword)ctx.Read(), 0);
			}
			
		}
		
		/// <summary>Provides a builder for instances of SclSingleExprNew.</summary>
		[ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<SclSingleExprNew>
		{
			
			public Builder(SclSingleExprNew origin = default)
				: base(origin)
			{
			}
			
			public override int TypeId => SclConstants.SingleExprNew;
			
			/// <summary>
			/// With an origin the builder returns a copy of it; otherwise the emitter receives only
			/// the collected comments, and a null-argument failure is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override SclSingleExprNew BuildImpl()
			{
				if ((Origin is not null))
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.SingleExprNew(comments: Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
