// Added: the first commit uses this node class (HvEmit.CreateLocalVariableSetParen, HvConstants.LocalVariableSetParen, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// SET (names) = (expressions): one item of a SET statement assigning several variables at once.
	/// </summary>
	public class HvLocalVariableSetParen : HvSetItem
	{
		/// <summary>
		/// Optional opening parenthesis before the name list. Copy and the Builder handle it, like
		/// Rpar, Lpar2 and Rpar2, as a present-or-absent flag, not as a token.
		/// </summary>
		public readonly Option<SqlPunctuator> Lpar;
		/// <summary>
		/// Required. MemberValidation rejects null, and the Builder setter throws on null.
		/// </summary>
		public readonly SqlNameList VariablesNames;
		public readonly Option<SqlPunctuator> Rpar;
		/// <summary>
		/// Required, and the only member that neither Copy nor the Builder can change. Only
		/// Replace, through ctx.Apply, can give a new node a different operator.
		/// </summary>
		public readonly SqlOperator Assign;
		public readonly Option<SqlPunctuator> Lpar2;
		/// <summary>
		/// MemberValidation does not check this member for null, unlike VariablesNames and Assign.
		/// </summary>
		public readonly Sequence<SqlExpr, SqlComma> VariablesExpre;
		public readonly Option<SqlPunctuator> Rpar2;

		public const string NodeName = "LocalVariableSetParen";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data for this node to this
		/// class.
		/// </summary>
		private const long uniqueKey = 639276723799000026L;

		/// <summary>
		/// MemberValidation runs inside the argument list, so it throws before any field is set.
		/// Its false branch (default) is never taken, because the method either throws or returns
		/// true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator assign, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2)
			: this(MemberValidation(variablesNames, assign) ? lpar : default, variablesNames, rpar, assign, lpar2, variablesExpre, rpar2, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlNameList variablesNames, SqlOperator assign)
		{
			// Both nulls are checked in one chain. For example, with VariablesNames set and Assign
			// null, missing becomes "Assign"; with both null it becomes "VariablesNames".
			string missing =
				variablesNames == null ? "VariablesNames" :
				assign == null ? "Assign" :
				null;
			if (missing != null)
			{
				// The member name becomes ParamName. Builder.BuildImpl catches
				// ArgumentNullException and hands it to GetMissingMemberException.
				throw new ArgumentNullException(missing, "HvLocalVariableSetParen must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int only sets this overload apart from the validating one. No member is
		/// checked here, which Serializer.CreateObject relies on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator assign, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2, int __filler)
			: base(0)
		{
			Lpar = lpar;
			VariablesNames = variablesNames;
			Rpar = rpar;
			Assign = assign;
			Lpar2 = lpar2;
			VariablesExpre = variablesExpre;
			Rpar2 = rpar2;
		}

		/// <summary>
		/// Same validation as the first constructor, then chains to the location-aware constructor,
		/// which passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator assign, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(variablesNames, assign) ? lpar : default, variablesNames, rpar, assign, lpar2, variablesExpre, rpar2)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvLocalVariableSetParen(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator assign, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			VariablesNames = variablesNames;
			Rpar = rpar;
			Assign = assign;
			Lpar2 = lpar2;
			VariablesExpre = variablesExpre;
			Rpar2 = rpar2;
		}

		/// <summary>
		/// Assigns no members, so every readonly field keeps its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvLocalVariableSetParen(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by NodeFactory to make an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvLocalVariableSetParen(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Used by NodeFactory for an error node at a location; isError is always true here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvLocalVariableSetParen(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvLocalVariableSetParen(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.LocalVariableSetParen;

		/// <summary>
		/// Indexes run in source order: 0 Lpar, 1 VariablesNames, 2 Rpar, 3 Assign, 4 Lpar2, 5
		/// VariablesExpre, 6 Rpar2. Optional members and the sequence fill the slot themselves,
		/// while required nodes go through slot.Fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 7.
			switch (index)
			{
				case 0:
					return Lpar.Fill(ref slot);
				case 1:
					return slot.Fill(VariablesNames);
				case 2:
					return Rpar.Fill(ref slot);
				case 3:
					return slot.Fill(Assign);
				case 4:
					return Lpar2.Fill(ref slot);
				case 5:
					return VariablesExpre.Fill(ref slot);
				case 6:
					return Rpar2.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		/// <summary>
		/// Built on first use without a lock, so concurrent first calls can each create a
		/// NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvLocalVariableSetParen, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvLocalVariableSetParen Copy(bool? lpar = null, SqlNameList variablesNames = null, bool? rpar = null, bool? lpar2 = null, Sequence<SqlExpr, SqlComma> variablesExpre = null, bool? rpar2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each bool? is three-way: null reuses the current Option, true emits a new Lpar or
			// Rpar punctuator, and false gives Option.Empty. For example, Copy(lpar: false, rpar:
			// false) drops both name-list parentheses and keeps the rest. Lpar2 and Rpar2 reuse
			// the same Lpar and Rpar punctuator kinds.
			var copy = HvEmit.Instance.CreateLocalVariableSetParen(lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar) : Option<SqlPunctuator>.Empty : Lpar, variablesNames ?? VariablesNames, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar) : Option<SqlPunctuator>.Empty : Rpar, Assign, lpar2.HasValue ? lpar2.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar) : Option<SqlPunctuator>.Empty : Lpar2, variablesExpre ?? VariablesExpre, rpar2.HasValue ? rpar2.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar) : Option<SqlPunctuator>.Empty : Rpar2);
			// Records the copy against this node through trackerTokenSource before returning it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every member, Assign included, passes through the replacer.
			return HvEmit.Instance.CreateLocalVariableSetParen(ctx.Apply(Lpar), ctx.Apply(VariablesNames), ctx.Apply(Rpar), ctx.Apply(Assign), ctx.Apply(Lpar2), ctx.Apply(VariablesExpre), ctx.Apply(Rpar2));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvLocalVariableSetParen, Builder>
		{
			protected override HvLocalVariableSetParen CreateErrorNode(ref LocationInfo location)
			{
				return new HvLocalVariableSetParen(ref location);
			}

			protected override HvLocalVariableSetParen CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvLocalVariableSetParen(text);
			}

			public override Builder CreateBuilder(HvLocalVariableSetParen node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvLocalVariableSetParen>
		{
			/// <summary>
			/// Returns uniqueKey, the value this serializer is registered under.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvLocalVariableSetParen node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.Lpar.Serialize(ctx);
				// Required nodes go through ctx.Write, while Options and the sequence serialize
				// themselves. Changing any step here breaks reading of data already written.
				ctx.Write(node.VariablesNames);
				node.Rpar.Serialize(ctx);
				ctx.Write(node.Assign);
				node.Lpar2.Serialize(ctx);
				node.VariablesExpre.Serialize(ctx);
				node.Rpar2.Serialize(ctx);
			}

			/// <summary>
			/// Reads in the same seven-step order that WriteChildren writes.
			/// </summary>
			protected override HvLocalVariableSetParen CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvLocalVariableSetParen(Option<SqlPunctuator>.Read(ctx), (SqlNameList)ctx.Read(), Option<SqlPunctuator>.Read(ctx), (SqlOperator)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvLocalVariableSetParen>
		{
			/// <summary>
			/// The parenthesis fields use the same three-way bool? as Copy; null means unchanged.
			/// Assign has no builder field.
			/// </summary>
			private bool? lpar;
			private Member<SqlNameList> variablesNames;
			private bool? rpar;
			private bool? lpar2;
			private Sequence<SqlExpr, SqlComma> variablesExpre;
			private bool? rpar2;

			public Builder(HvLocalVariableSetParen origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Built from an origin, each flag is true or false, never null. On rebuild,
					// Copy therefore emits new punctuators for the present parentheses instead of
					// reusing the origin's tokens.
					lpar = origin.Lpar.HasValue;
					variablesNames.Value = origin.VariablesNames;
					rpar = origin.Rpar.HasValue;
					lpar2 = origin.Lpar2.HasValue;
					variablesExpre = origin.VariablesExpre;
					rpar2 = origin.Rpar2.HasValue;
				}
			}

			public override int TypeId => HvConstants.LocalVariableSetParen;

			public bool? Lpar
			{
				get => lpar;
				set
				{
					lpar = value;
					SetModified();
				}
			}

			public SqlNameList VariablesNames
			{
				get => variablesNames.Value;
				// Null is rejected at once, not left for BuildImpl.
				set => variablesNames.SetValue(value ?? throw new ArgumentNullException("value", "VariablesNames value can't be null."), this);
			}

			/// <summary>
			/// Hands out a nested builder for the name list, created or reused through the given
			/// factory.
			/// </summary>
			public TBuilder GetVariablesNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref variablesNames);
			}

			public void SetVariablesNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
				variablesNames.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNameList> GetVariablesNamesSlot()
			{
				// The lambda returns the field by ref, so the proxy reads and writes this
				// builder's own member.
				return CreateMemberProxy(this, builder => ref builder.variablesNames);
			}

			public bool? Rpar
			{
				get => rpar;
				set
				{
					rpar = value;
					SetModified();
				}
			}

			public bool? Lpar2
			{
				get => lpar2;
				set
				{
					lpar2 = value;
					SetModified();
				}
			}

			public Sequence<SqlExpr, SqlComma> VariablesExpre
			{
				get => variablesExpre;
				set
				{
					variablesExpre = value;
					SetModified();
				}
			}

			public bool? Rpar2
			{
				get => rpar2;
				set
				{
					rpar2 = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, changes go through Copy, which carries Assign over and tracks the
			/// copy. Without one, HvEmit gets only the builder's fields and Comments; Assign is not
			/// passed.
			/// </summary>
			protected override HvLocalVariableSetParen BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(lpar, variablesNames.GetValue(), rpar, lpar2, variablesExpre, rpar2, CopyTrackerToken);
				}
				try
				{
					return HvEmit.Instance.LocalVariableSetParen(lpar, variablesNames.GetValue(), rpar, lpar2, variablesExpre, rpar2, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// A null member raised by the emitter becomes the builder's missing-member
					// error.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
