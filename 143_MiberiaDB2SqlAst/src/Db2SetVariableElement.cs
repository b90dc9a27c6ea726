/*
 * Represents a DB2 SET variable element (a target, an operator and a value) as an immutable syntax
 * node that also answers the ISqlSetBody and ISqlVariableAssignment queries. Construction follows
 * two steps: the internal constructors reject null members, then chain to protected constructors
 * that only assign fields. Error constructors produce placeholder nodes from a location or from
 * raw text. GetSlot, the serializer, Copy and Replace all handle the children in the fixed order
 * LeftValue, Equal, RightValue. The nested Builder holds the target and value in Member slots that
 * accept either a finished node or a child builder, and it builds either by copying an origin or
 * through Db2Emit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// SET_VARIABLE_ELEMENT
	/// </summary>
	public class Db2SetVariableElement : Db2Compound
		, ISqlSetBody
		, ISqlVariableAssignment
	{
		/// <summary>
		/// Slot 0; it counts as an assigned variable name only when it is also an ISqlName.
		/// </summary>
		public readonly ISqlSetTarget LeftValue;
		/// <summary>
		/// Slot 1; Copy and the Builder keep it as it is, and only Replace can swap it.
		/// </summary>
		public readonly SqlOperator Equal;
		public readonly ISqlVariableValue RightValue;

		public ISqlSetTarget GetTarget() => LeftValue;
		public ISqlVariableValue GetValue() => RightValue;
		/// <summary>
		/// Yields at most one name, and nothing when the target is some other kind of
		/// ISqlSetTarget.
		/// </summary>
		public IEnumerable<ISqlName> GetAssignedVariableNames()
		{
			if (LeftValue is ISqlName name)
			{
				yield return name;
			}
		}

		/// <summary>
		/// Likewise yields the value only when it is a SqlExpr, and otherwise returns an empty
		/// sequence.
		/// </summary>
		public IEnumerable<SqlExpr> GetAssignedValues()
		{
			if (RightValue is SqlExpr expr)
			{
				yield return expr;
			}
		}


		#region Node construction

		/// <summary>
		/// MemberValidation throws or returns true, so leftValue is always forwarded; the 0 picks
		/// the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SetVariableElement(ISqlSetTarget leftValue, SqlOperator equal, ISqlVariableValue rightValue)
			: this(MemberValidation(leftValue, equal, rightValue) ? leftValue : null, equal, rightValue, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlSetTarget leftValue, SqlOperator equal, ISqlVariableValue rightValue)
		{
			// The first null wins: if both Equal and RightValue are null, the exception names
			// Equal.
			string paramName =
				leftValue == null ? "LeftValue" :
				equal == null ? "Equal" :
				rightValue == null ? "RightValue" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "Db2SetVariableElement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// __filler only separates this overload from the validating one; no checks happen here,
		/// and the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SetVariableElement(ISqlSetTarget leftValue, SqlOperator equal, ISqlVariableValue rightValue, int __filler)
			: base(0)
		{
			this.LeftValue = leftValue;
			this.Equal = equal;
			this.RightValue = rightValue;
		}

		/// <summary>
		/// Validates the members, then records the location with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SetVariableElement(ISqlSetTarget leftValue, SqlOperator equal, ISqlVariableValue rightValue, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(leftValue, equal, rightValue) ? leftValue : null, equal, rightValue)
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2SetVariableElement(ref LocationInfo locationInfo, ISqlSetTarget leftValue, SqlOperator equal, ISqlVariableValue rightValue)
			: base(ref locationInfo, false)
		{
			this.LeftValue = leftValue;
			this.Equal = equal;
			this.RightValue = rightValue;
		}

		/// <summary>
		/// Lets derived types choose the error flag; the members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SetVariableElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal Db2SetVariableElement(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Error placeholder: isError is passed as true and no members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2SetVariableElement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }
		[ExcludeFromCodeCoverage]
		protected Db2SetVariableElement(PlainAtom node)
			: base(node)
		{ }

		#endregion Node construction

		#region IAst interface implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.SetVariableElement; } }

		/// <summary>
		/// The index order here matches WriteChildren and CreateObject; any index beyond 2 throws,
		/// in line with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.LeftValue);
				case 1: return slot.Fill(this.Equal);
				case 2: return slot.Fill(this.RightValue);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		#endregion IAst interface implementation

		#region Factory

		public const string NodeName = "SetVariableElement";
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723740755759L;
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2SetVariableElement, Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion Factory

		#region Serialization

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2SetVariableElement, Builder>
		{

			protected override Db2SetVariableElement CreateErrorNode(ref LocationInfo location)
			{ return new Db2SetVariableElement(ref location); }
			protected override Db2SetVariableElement CreateErrorNode(Sequence<PlainAtom> text)
			{ return new Db2SetVariableElement(text); }
			public override Builder CreateBuilder(Db2SetVariableElement node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2SetVariableElement>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(Db2SetVariableElement node, SerializerContext ctx)
			{
				ctx.Write(node.LeftValue);
				ctx.Write(node.Equal);
				ctx.Write(node.RightValue);
			}
			/// <summary>
			/// The casts assume the stream holds the three children in the order written above.
			/// </summary>
			protected override Db2SetVariableElement CreateObject(SerializerContext ctx)
			{ return new Db2SetVariableElement((ISqlSetTarget)ctx.Read(), (SqlOperator)ctx.Read(), (ISqlVariableValue)ctx.Read(), 0); }
		}

		#endregion

		#region Copy and replace methods

		/// <summary>
		/// Null arguments keep the current children, so Copy(null, newValue) changes only
		/// RightValue; Equal is always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SetVariableElement Copy
		(
			ISqlSetTarget leftValue = null,
			ISqlVariableValue rightValue = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var result = Db2Emit.Instance.CreateSetVariableElement
				(
					leftValue ?? this.LeftValue,
					Equal,
					rightValue ?? this.RightValue
				);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Every child, the operator included, goes through the replacer context, so a replacement
		/// can alter any of the three.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSetVariableElement
				(
					ctx.Apply<ISqlSetTarget>(this.LeftValue),
					ctx.Apply<SqlOperator>(this.Equal),
					ctx.Apply<ISqlVariableValue>(this.RightValue)
				);
		}

		#endregion Copy and replace methods

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2SetVariableElement>
		{
			/// <summary>
			/// Each Member slot holds either a node or a child builder, and BuildImpl reads both
			/// slots through GetValue.
			/// </summary>
			private Member<ISqlSetTarget> leftValue;
			private Member<ISqlVariableValue> rightValue;

			/// <summary>
			/// Seeding from the origin means an untouched builder rebuilds the same target and
			/// value.
			/// </summary>
			public Builder(Db2SetVariableElement origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.leftValue.Value = origin.LeftValue;
					this.rightValue.Value = origin.RightValue;
				}
			}
			public override int TypeId { get { return Db2Constants.SetVariableElement; } }
			public ISqlSetTarget LeftValue
			{
				get { return this.leftValue.Value; }
				set
				{
					// Null always throws here, even for a builder that has an origin; SetValue
					// also receives the builder itself.
					this.leftValue.SetValue(value ?? throw new ArgumentNullException(
						"value", "LeftValue value can't be null."), this);
				}
			}
			/// <summary>
			/// Obtains a child builder for the target through the base GetBuilder, passing the slot
			/// by reference so the helper works on the field in place.
			/// </summary>
			public TBuilder GetLeftValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISqlSetTarget
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.leftValue);
			}
			/// <summary>
			/// Stores a child builder in place of a finished target node.
			/// </summary>
			public void SetLeftValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : class, ISqlSetTarget
			{
				this.leftValue.SetBuilder(builder, this);
			}
			/// <summary>
			/// The ref-returning lambda gives the proxy access to the leftValue field itself.
			/// </summary>
			public MemberProxy<ISqlSetTarget> GetLeftValueSlot()
			{
				return CreateMemberProxy(this, b => ref b.leftValue);
			}

			public ISqlVariableValue RightValue
			{
				get { return this.rightValue.Value; }
				set
				{
					this.rightValue.SetValue(value ?? throw new ArgumentNullException(
						"value", "RightValue value can't be null."), this);
				}
			}
			/// <summary>
			/// Same pattern as the target: a child builder for the value, created through the slot
			/// passed by reference.
			/// </summary>
			public TBuilder GetRightValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISqlVariableValue
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.rightValue);
			}
			public void SetRightValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : class, ISqlVariableValue
			{
				this.rightValue.SetBuilder(builder, this);
			}
			public MemberProxy<ISqlVariableValue> GetRightValueSlot()
			{
				return CreateMemberProxy(this, b => ref b.rightValue);
			}

			/// <summary>
			/// With an origin, Copy keeps Equal and tracks the copy via CopyTrackerToken; without
			/// one, only the target, the value and Comments are passed to Db2Emit.
			/// </summary>
			protected override Db2SetVariableElement BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy
					(
						leftValue.GetValue(), 
						rightValue.GetValue(),
						CopyTrackerToken
					);
				}
				// An ArgumentNullException raised while emitting is rethrown as the exception
				// built by GetMissingMemberException.
				try
				{
					return Db2Emit.Instance.SetVariableElement
					(
						leftValue.GetValue(), 
						rightValue.GetValue(),
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

		}

		#endregion Builder
	}
}
