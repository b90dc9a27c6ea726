/*
 * Defines an immutable syntax-tree node for a SET statement, holding a keyword and a
 * comma-separated sequence of set items. Nodes come from one of three sources: the constructors
 * that reject null members, the error-node constructors used by the nested factory, or the
 * Builder, which either copies an existing node with a new item sequence or emits a fresh one.
 * Slot access exposes the keyword at index 0 and the sequence at index 1. The serializer writes
 * the children in that same order and reads them back through the filler constructor.
 */
namespace Miberia.Hv.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Text;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Miberia.Assessment.AssessmentMode.Attributes;

	[GrammarElement("SET", true, false)]
	[Category("Statement", true, false)]
	public partial class HvSetStatement : SqlStat, ISqlTopLevelStatement, IHvAst
	{
		/// <summary>
		/// Every constructor reads this field and discards the value, so the static initializer
		/// that reads HvLanguageServices.InitToken has run before any node exists.
		/// </summary>
		private static readonly Nil InitToken = HvLanguageServices.InitToken;
		public readonly SqlKeyword Set;
		public readonly Sequence<HvSetItem, SqlComma> Value;

		public const string NodeName = "SetStatement";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key to tell this node type apart in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723729550537L;

		#region Constructors

		/// <summary>
		/// MemberValidation either returns true or throws, so the ternary always forwards the given
		/// keyword to the non-validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvSetStatement(SqlKeyword set, Sequence<HvSetItem, SqlComma> value)
			: this(MemberValidation(set, value) ? set : null, value, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set, Sequence<HvSetItem, SqlComma> value)
		{
			// Members are checked in declaration order, so if both are null only "Set" is
			// reported.
			String name = set == null ? "Set" : value == null ? "Value" : null;
			if (name != null)
			{
				throw new System.ArgumentNullException(name, "HvSetStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload from the validating one; nothing
		/// is null-checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvSetStatement(SqlKeyword set, Sequence<HvSetItem, SqlComma> value, int __filler)
		:
			base(0)
		{
			_ = InitToken;
			Set = set;
			Value = value;
		}

		/// <summary>
		/// Same validation as the first constructor, but the node also records the given source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvSetStatement(SqlKeyword set, Sequence<HvSetItem, SqlComma> value, ref LocationInfo locationInfo)
		:
			this(ref locationInfo, MemberValidation(set, value) ? set : null, value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvSetStatement(ref LocationInfo locationInfo, SqlKeyword set, Sequence<HvSetItem, SqlComma> value)
		:
			base(ref locationInfo, false)
		{
			_ = InitToken;
			Set = set;
			Value = value;
		}

		/// <summary>
		/// This and the following error-node constructors leave Set and Value null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvSetStatement(ref LocationInfo locationInfo, bool isError)
		:
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvSetStatement(Sequence<PlainAtom> text)
		:
			base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvSetStatement(ref LocationInfo locationInfo)
		:
			base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected HvSetStatement(PlainAtom node)
		:
			base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region Properties

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType => HvConstants.SetStatement;


		/// <summary>
		/// Index 0 yields the keyword and index 1 lets the sequence fill the slot itself; any index
		/// outside 0..SlotCount-1 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Set);

				case 1:
					return Value.Fill(ref slot);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 2;

		/// <summary>
		/// The factory is created on first access and then reused for later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvSetStatement, HvSetStatement.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Create a copy of the current node.
		/// Child nodes will be also copied.
		/// </summary>
		/// <param name="value">An optional argument to use in place of the current Value value.</param>
		/// <param name="trackerTokenSource">An optional tracker token source to handle any copy notification</param>
		[ExcludeFromCodeCoverage]
		public HvSetStatement Copy(Sequence<HvSetItem, SqlComma> value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Set is always taken from this node; a null value argument keeps the current Value.
			var __copy__ = HvEmit.Instance.CreateSetStatement(Set, value ?? Value);
			TrackCopy(__copy__, trackerTokenSource);
			return __copy__;
		}

		/// <summary>
		/// Recreate the current object replacing components included in the replacer context.
		/// This function is only invoked when the replacer context contains at least one item in 
		/// its collection.
		/// </summary>
		/// <param name="ctx">The replacer context containing replacement information</param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply, so only the members the context replaces differ
			// in the result.
			return HvEmit.Instance.CreateSetStatement(
				ctx.Apply(Set),
				ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		#endregion

		#region Nested classes

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvSetStatement, HvSetStatement.Builder>
		{
			protected override HvSetStatement CreateErrorNode(ref LocationInfo location)
			{
				return new HvSetStatement(ref location);
			}
			protected override HvSetStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvSetStatement(text);
			}

			public override Builder CreateBuilder(HvSetStatement node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Serializer class
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<HvSetStatement>
		{
			/// <summary>
			/// WriteChildren and CreateObject must use the same member order, keyword then
			/// sequence.
			/// </summary>
			public override Int64 Key => uniqueKey;
			protected override void WriteChildren(HvSetStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				node.Value.Serialize(ctx);
			}
			protected override HvSetStatement CreateObject(SerializerContext ctx)
			{
				// The filler constructor is used, so deserialized members are not null-checked.
				return new HvSetStatement(
					(SqlKeyword)ctx.Read(),
					Sequence<HvSetItem, SqlComma>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvSetStatement>
		{
			public Builder(HvSetStatement origin = null)
				:
					base(origin)
			{
				// Only the sequence is copied; the keyword is taken from Origin when Copy runs in
				// BuildImpl.
				if (origin != null)
				{
					this.value = origin.Value;
				}
			}
			public override Int32 TypeId => HvConstants.SetStatement;
	
			/// <summary>
			/// The builder is created lazily, seeded with the current sequence. Once it exists,
			/// BuildImpl uses its result instead of the stored value.
			/// </summary>
			public SequenceBuilder<HvSetItem, SqlComma> ValueBuilder => valueBuilder ?? (valueBuilder = CreateSequenceBuilder(value));
			public Sequence<HvSetItem, SqlComma> Value
			{
				get { return value; }
				set
				{
					// Dropping the sequence builder makes the assigned sequence win at build time.
					this.value = value;
					SetModified();
					valueBuilder = null;
				}
			}
			SequenceBuilder<HvSetItem, SqlComma> valueBuilder;
			Sequence<HvSetItem, SqlComma> value;

			protected override HvSetStatement BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.valueBuilder?.Build() ?? this.value, CopyTrackerToken);
				}
				else
				{
					try
					{
						// With no origin, a missing sequence surfaces as ArgumentNullException,
						// which is rethrown as the builder's missing-member exception.
						return HvEmit.Instance.SetStatement(this.valueBuilder?.Build() ?? this.value,  Comments);
					}
					catch (ArgumentNullException e)
					{
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
	}
}
