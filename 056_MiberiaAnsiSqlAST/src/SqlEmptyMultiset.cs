/*
 * Models an AST node made of a keyword followed by a left and a right punctuator, and supplies its
 * validation, child-slot access, factory, serializer, copy and builder support. The internal
 * constructors check all three children for null and then delegate to protected constructors that
 * only store them. The error-node constructors leave the children null. GetSlot exposes the
 * children in the fixed order keyword, left, right, and the serializer writes and reads them in
 * that same order. Copy, Replace and the Builder never change this node, since every child field
 * is readonly; each of them produces a new node through SqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{	
	/// <summary>
	/// Represents the 'EmptyMultiset' reference node.
	/// </summary>	
	public class SqlEmptyMultiset : SqlCompound
	{
		/// <summary>
		/// First child, at slot 0. The Builder keeps no member for it, so Copy and a builder
		/// started from an origin both carry it over unchanged.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Multiset;
		/// <summary>
		/// Slot 1; it can be replaced through Copy or the Builder.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlLbOrLbT LeftPunctuator;
		/// <summary>
		/// Slot 2; it can be replaced through Copy or the Builder.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlRbOrRbT RightPunctuator;
		
		#region Public members

		/// <summary>
		/// MemberValidation runs inside the constructor-initializer argument list, so a null child
		/// throws before the base constructor runs. It either returns true or throws, so the
		/// conditional always forwards multiset itself. The trailing 0 selects the storing
		/// overload, whose first three parameter types are the same as this one's.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in MemberValidation")]
		[ExcludeFromCodeCoverage]
		internal SqlEmptyMultiset(Miberia.AnsiSql.AST.SqlKeyword multiset,Miberia.AnsiSql.AST.SqlLbOrLbT leftPunctuator,Miberia.AnsiSql.AST.SqlRbOrRbT rightPunctuator) : this(MemberValidation(multiset, leftPunctuator, rightPunctuator) ? multiset : null,leftPunctuator,rightPunctuator, 0) {}

		/// <summary>
		/// Only the first null child is reported, checked in the order Multiset, LeftPunctuator,
		/// RightPunctuator. For example, when both punctuators are null the exception names
		/// LeftPunctuator. The bool result exists only so the check can sit inside a constructor
		/// initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword multiset,Miberia.AnsiSql.AST.SqlLbOrLbT leftPunctuator,Miberia.AnsiSql.AST.SqlRbOrRbT rightPunctuator)
		{
			string missingArg = multiset == null ? "Multiset" : leftPunctuator == null ? "LeftPunctuator" : rightPunctuator == null ? "RightPunctuator" : null;
			if (missingArg != null) throw new ArgumentNullException(missingArg, "SqlEmptyMultiset must not contain null members.");
			return true;
		}
		#endregion
		#region Protected members

		/// <summary>
		/// Stores the children without any checks and passes 0 to the base. The int parameter
		/// carries no value and only keeps this signature apart from the validated internal
		/// constructor. The deserializer calls this constructor directly, so children read back are
		/// not null-checked.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptyMultiset(Miberia.AnsiSql.AST.SqlKeyword multiset,Miberia.AnsiSql.AST.SqlLbOrLbT leftPunctuator,Miberia.AnsiSql.AST.SqlRbOrRbT rightPunctuator,int __filler) : base(0)
		{
			Multiset = multiset;
			LeftPunctuator = leftPunctuator;
			RightPunctuator = rightPunctuator;
		}
		
		/// <summary>
		/// Applies the same validation as the other internal constructor and also forwards a source
		/// location to the storing constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in MemberValidation")]
		[ExcludeFromCodeCoverage]
		internal SqlEmptyMultiset(Miberia.AnsiSql.AST.SqlKeyword multiset,Miberia.AnsiSql.AST.SqlLbOrLbT leftPunctuator,Miberia.AnsiSql.AST.SqlRbOrRbT rightPunctuator, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(multiset, leftPunctuator, rightPunctuator) ? multiset : null,leftPunctuator,rightPunctuator) {}

		/// <summary>
		/// Stores the children and marks the node as not an error by passing false to the base.
		/// </summary>
		[SuppressMessage("Microsoft.Language", "CSE0003:Use expression-bodied members", Justification = "Generated code.")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptyMultiset(ref Zenletia.Common.AST.LocationInfo locationInfo,Miberia.AnsiSql.AST.SqlKeyword multiset,Miberia.AnsiSql.AST.SqlLbOrLbT leftPunctuator,Miberia.AnsiSql.AST.SqlRbOrRbT rightPunctuator) : base(ref locationInfo, false)
		{
			Multiset = multiset;
			LeftPunctuator = leftPunctuator;
			RightPunctuator = rightPunctuator;
		}

		/// <summary>
		/// Lets a subclass choose the error flag itself. No children are stored here, so all three
		/// stay null.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptyMultiset(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	
		/// <summary>
		/// Builds an error node from a sequence of raw atoms; all three child fields stay null.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptyMultiset(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}

		/// <summary>
		/// Builds an error node that has only a location, as the factory's CreateErrorNode does.
		/// The children stay null.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptyMultiset(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {}

		/// <summary>
		/// Wraps a single atom through the base; no children are stored.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptyMultiset(PlainAtom node): base(node) {}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{ 
			// Uses the same constant as Builder.TypeId, so the node and its builder report the
			// same type.
			get { return SqlConstants.EmptyMultiset; }
		}
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 2 map to the children in declaration order. This must agree with
			// SlotCount and with the serializer's write order. Any other index throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Multiset);
				case 1: return slot.Fill(LeftPunctuator);
				case 2: return slot.Fill(RightPunctuator);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the number of indices that GetSlot accepts.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		#endregion
		#region Factory
		/// <summary>
		/// Cached factory, created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SqlEmptyMultiset, SqlEmptyMultiset.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlEmptyMultiset, SqlEmptyMultiset.Builder>
		{
			/// <summary>
			/// Produces the location-only error node, whose children are all null.
			/// </summary>
			protected override SqlEmptyMultiset CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) 
			{ 
				return new SqlEmptyMultiset(ref location); 
			}

			[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Object")]
			protected override SqlEmptyMultiset CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlEmptyMultiset(text);
			}

			/// <summary>
			/// Returns a builder seeded from node, so its punctuators start with node's values.
			/// </summary>
			public override SqlEmptyMultiset.Builder CreateBuilder(SqlEmptyMultiset node)
			{
				return new SqlEmptyMultiset.Builder(node);
			}
		}
		#endregion
		#region Serializer
		/// <summary>
		/// The Export attribute lets a MEF container discover this class as an ISerializerDelegate.
		/// Key returns uniqueKey to identify this node type in serialized data.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SqlEmptyMultiset>
		{
			public override long Key { get { return uniqueKey; } }

			[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Object")]
			protected override void WriteChildren(SqlEmptyMultiset node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject: keyword, then left,
				// then right.
				ctx.Write(node.Multiset);
				ctx.Write(node.LeftPunctuator);
				ctx.Write(node.RightPunctuator);
			}

			[SuppressMessage("Microsoft.Branches.Analysis", "CA1303:Do not pass literals as localized parameters", MessageId = "Microsoft.Branches.Analysis.Core.ResultMessage.ProjectResultMessage.#ProjectLevel")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForLambdaExpressionsChecker", Justification = "Serializer Factory")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Serializer")]
			protected override SqlEmptyMultiset CreateObject(SerializerContext ctx)
			{
				// Reads the children back in write order and builds the node through the filler
				// constructor, which skips null validation. Each cast goes through object, so a
				// value of the wrong type fails at run time.
				return new SqlEmptyMultiset
				(
					(Miberia.AnsiSql.AST.SqlKeyword)(object)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlLbOrLbT)(object)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlRbOrRbT)(object)ctx.Read(),
					0
				);
			}
		}
		#endregion
		#region Factory Support
		public new const string NodeName = "EmptyMultiset";
		/// <summary>
		/// The value that Serializer.Key returns.
		/// </summary>
		private const long uniqueKey = 639276723486268691;
		#endregion
		#region Copy
		/// <summary>
		/// A null argument means "keep the current value", so a punctuator cannot be cleared
		/// through Copy, and the keyword is always kept. For example, Copy(leftPunctuator: p)
		/// yields Multiset, p and the existing RightPunctuator. The new node comes from SqlEmit and
		/// is passed to TrackCopy with trackerTokenSource before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlEmptyMultiset Copy(Miberia.AnsiSql.AST.SqlLbOrLbT leftPunctuator = null,Miberia.AnsiSql.AST.SqlRbOrRbT rightPunctuator = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateEmptyMultiset(Multiset, leftPunctuator ?? LeftPunctuator, rightPunctuator ?? RightPunctuator);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Passes each child through ctx.Apply in slot order and emits a new node from the results;
		/// this node stays unchanged.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument validated in builders")]
		[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Generated code using anemit type")]
		[SuppressMessage("Microsoft.CodeQuality", "CA1801:ReviewUnusedParameters")]
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateEmptyMultiset(ctx.Apply(Multiset), ctx.Apply(LeftPunctuator), ctx.Apply(RightPunctuator));
		}

		#endregion
		#region Builder
		/// <summary>
		/// Mutable staging area for a new or edited node. It holds only the two punctuators, so the
		/// keyword is available only by copying an Origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlEmptyMultiset>
		{
			/// <summary>
			/// Each Member can be filled either with a value or with a child builder, through the
			/// Get/Set builder methods below.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlLbOrLbT> leftPunctuator;
			private Member<Miberia.AnsiSql.AST.SqlRbOrRbT> rightPunctuator;
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument 'origin' cannot be null here")]
			public Builder(SqlEmptyMultiset origin = null) : base(origin)
			{
				// Seeding from origin lets unchanged punctuators pass through to the Copy call in
				// BuildImpl.
				if(origin != null)
				{
					leftPunctuator.Value = origin.LeftPunctuator;
					rightPunctuator.Value = origin.RightPunctuator;
				}
			}
			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return SqlConstants.EmptyMultiset; } }
			public Miberia.AnsiSql.AST.SqlLbOrLbT LeftPunctuator 
			{ 
				get
				{
					return leftPunctuator.Value;
				}
				set
				{
					// A null value is refused here even when an Origin exists.
					leftPunctuator.SetValue(value ?? throw new ArgumentNullException("value", "LeftPunctuator value can't be null."), this);
				} 
			}
			/// <summary>
			/// Passes the field by ref, so GetBuilder works on this builder's own member rather
			/// than on a copy of it.
			/// </summary>
			public TBuilder GetLeftPunctuatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlLbOrLbT where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref leftPunctuator);
			}
			public void SetLeftPunctuatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlLbOrLbT
			{
				leftPunctuator.SetBuilder(builder, this);
			}
			/// <summary>
			/// The ref-returning lambda gives the proxy the field itself, so reads and writes
			/// through the proxy reach this builder.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlLbOrLbT> GetLeftPunctuatorSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlLbOrLbT>(this, builder => ref builder.leftPunctuator);
			}
			public Miberia.AnsiSql.AST.SqlRbOrRbT RightPunctuator 
			{ 
				get
				{
					return rightPunctuator.Value;
				}
				set
				{
					// Follows the same rule as LeftPunctuator: a null value throws.
					rightPunctuator.SetValue(value ?? throw new ArgumentNullException("value", "RightPunctuator value can't be null."), this);
				} 
			}
			public TBuilder GetRightPunctuatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlRbOrRbT where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref rightPunctuator);
			}
			public void SetRightPunctuatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlRbOrRbT
			{
				rightPunctuator.SetBuilder(builder, this);
			}
			/// <summary>
			/// Works like GetLeftPunctuatorSlot, but for the right punctuator field.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlRbOrRbT> GetRightPunctuatorSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlRbOrRbT>(this, builder => ref builder.rightPunctuator);
			}
			
			#region Build
			/// <summary>
			/// With an Origin, the result is a copy of it with the current punctuators, keeping its
			/// keyword and passing CopyTrackerToken. Without an Origin, SqlEmit builds the node
			/// from the two punctuators and Comments. An ArgumentNullException raised there is
			/// replaced by the exception that GetMissingMemberException returns.
			/// </summary>
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Argument 'comments' Validated in SqlCompoundFactory")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument 'origin' cannot be null here")]
			[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Generated code using compoundbuilder type")]
			[ExcludeFromCodeCoverage]
			protected override SqlEmptyMultiset BuildImpl()
			{
				if(Origin != null) return Origin.Copy(leftPunctuator.GetValue(), rightPunctuator.GetValue(), CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.EmptyMultiset(leftPunctuator.GetValue(), rightPunctuator.GetValue(), Comments);
				}
				catch(ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
			#endregion
		}
	}
	#endregion
}
