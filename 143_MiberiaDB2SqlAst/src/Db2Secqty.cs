/*
 * Models the SECQTY element of a DB2 USING STOGROUP clause as an immutable syntax-tree node: the
 * SECQTY keyword followed by an SqlExpr value. Construction either validates both members or,
 * through protected overloads, stores them unchecked for deserialization and error nodes. The
 * nested Builder edits only the expression, and it can hold a plain value or a nested builder for
 * it, so trees can be built up incrementally before BuildImpl emits or copies the node.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2Secqty : Db2UsingStogroupElement
	{
		public readonly Db2Keyword SECQTY;
		
		public readonly SqlExpr IntegerValue;

		public const string NodeName = "Secqty";

		/// <summary>
		/// The null check has to run inside the chained-constructor argument list, because a
		/// this(...) call allows no statements before it. The check returns true or throws, so
		/// sECQTY is always the value that gets passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Secqty(Db2Keyword sECQTY, SqlExpr integerValue)
			: this(MemberValidation(sECQTY, integerValue)? sECQTY: null
				                  , integerValue, 0)
		{
		}

		/// <summary>
		/// Checks SECQTY before IntegerValue. If both are null, only SECQTY appears in the
		/// exception.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword sECQTY, SqlExpr integerValue) {
			var invalidArg =
				(sECQTY==null)? "SECQTY" :
				(integerValue==null)? "IntegerValue" :
				null;
			if(invalidArg != null)
				throw new ArgumentNullException(invalidArg, "Db2Secqty must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler int only separates this unvalidated overload from the validating one.
		/// CreateObject below depends on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Secqty(Db2Keyword sECQTY, SqlExpr integerValue, int __filler) : base(0)
		{
			SECQTY = sECQTY;
			IntegerValue = integerValue;
		}

		[ExcludeFromCodeCoverage]
		internal Db2Secqty(Db2Keyword sECQTY, SqlExpr integerValue, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(sECQTY, integerValue)? sECQTY : null
				                   , integerValue)
		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2Secqty(ref LocationInfo locationInfo, Db2Keyword sECQTY, SqlExpr integerValue) : base(ref locationInfo, false)
		{
			SECQTY = sECQTY;
			IntegerValue = integerValue;
		}

		/// <summary>
		/// These constructors leave SECQTY and IntegerValue null and exist for error nodes built
		/// from a location or from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Secqty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2Secqty(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
		{ }
		[ExcludeFromCodeCoverage]
		protected internal Db2Secqty(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ }
		[ExcludeFromCodeCoverage]
		protected Db2Secqty(PlainAtom node) : base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.Secqty; } }
		/// <summary>
		/// Slot 0 is the keyword and slot 1 the expression. Adding a member means extending this
		/// switch, SlotCount, the Serializer and Replace together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(SECQTY);
				case 1:
					return slot.Fill(IntegerValue);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		static Factory<Db2Secqty, Db2Secqty.Builder> factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2Secqty, Db2Secqty.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2Secqty, Db2Secqty.Builder>
		{
			protected override Db2Secqty CreateErrorNode(ref LocationInfo location)
			{
				return new Db2Secqty(ref location);
			}
			protected override Db2Secqty CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new Db2Secqty(text);
			}
			public override Db2Secqty.Builder CreateBuilder(Db2Secqty node)
			{
				return new Db2Secqty.Builder(node);
			}
		}

		/// <summary>
		/// Serves as the Serializer's Key, which ties serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723740071093L;
		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2Secqty>
		{
			public override long Key { get { return Db2Secqty.uniqueKey; } }

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Db2Secqty node, SerializerContext ctx)
			{
				ctx.Write<Db2Keyword>(node.SECQTY);
				ctx.Write<SqlExpr>(node.IntegerValue);
			}

			/// <summary>
			/// Must read in the same order WriteChildren writes: keyword first, then expression.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override Db2Secqty CreateObject(SerializerContext ctx)
			{
				return new Db2Secqty((Db2Keyword)ctx.Read(),
					(SqlExpr)ctx.Read(),
				0
				);
			}
		}
		
		/// <summary>
		/// A null integerValue keeps the existing expression. The SECQTY keyword is always carried
		/// over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2Secqty Copy(
			SqlExpr integerValue = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2Secqty result = Db2Emit.Instance.CreateSecqty(SECQTY, integerValue ?? IntegerValue);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Both children go through ctx.Apply, so a replacer can substitute the keyword as well as
		/// the expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSecqty(
				ctx.Apply<Db2Keyword>(SECQTY),
				ctx.Apply<SqlExpr>(IntegerValue));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2Secqty>
		{
			/// <summary>
			/// Member&lt;SqlExpr&gt; holds either a finished expression or a child builder, and
			/// GetValue resolves whichever is set.
			/// </summary>
			Member<SqlExpr> integerValue;
			
			public Builder(Db2Secqty origin = null) : base(origin)
			{
				if(origin != null)
				{
					integerValue.Value = origin.IntegerValue;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return Db2Constants.Secqty; } }

			public SqlExpr IntegerValue { 
				get { return integerValue.Value; }
				set
				{
					// Unlike some builders, this one rejects null even when an Origin exists.
					integerValue.SetValue(value ?? throw new System.ArgumentNullException("value", "IntegerValue value can't be null."), this);
				}
			}
			/// <summary>
			/// Gets or creates a typed child builder for the expression slot, using the given
			/// factory.
			/// </summary>
			public TBuilder GetIntegerValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : SqlExpr
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref integerValue);
			}
			
			public void SetIntegerValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				integerValue.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the integerValue field in
			/// place, not a copy of the struct.
			/// </summary>
			public MemberProxy<SqlExpr> GetIntegerValueSlot()
			{
				return CreateMemberProxy(this, (b) => ref b.integerValue);
			}

			[ExcludeFromCodeCoverage]
			protected override Db2Secqty BuildImpl()
			{
				// With an Origin, the node is copied using the resolved expression, and a null
				// from GetValue falls back to the origin's IntegerValue. Otherwise it is emitted
				// fresh, and a missing member turns into the exception from
				// GetMissingMemberException.
				if(Origin != null)
					return Origin.Copy(integerValue.GetValue(), CopyTrackerToken);

				try
				{
					return Db2Emit.Instance.Secqty(
						integerValue.GetValue()
				, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
