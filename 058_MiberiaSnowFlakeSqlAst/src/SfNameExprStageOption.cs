/*
 * Defines a syntax tree node that wraps one name-and-expression value, typed as both a stage
 * option and a create-table option. Construction checks that the value is present, the serializer
 * stores it as the single child, and Copy and Replace rebuild the node through SfEmit.Instance.
 * The nested builder keeps the value in a member that can hold either a finished node or a child
 * builder, seeds that member from an origin node, and resolves it into a node when built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
#pragma warning disable CS0162
	/// <summary>
	/// The node implements both the create-table option and stage option interfaces, and its single
	/// slot is Value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SfNameExprStageOption : SqlCompound, ISqlCreateTableOption, ISfStageOption
	{
		public readonly SqlNameExprValue Value;
		public const string NodeName = "NameExprStageOption";
		/// <summary>
		/// A null value throws ArgumentNullException naming "Value" before the chained constructor
		/// runs, so a node built through this path always holds a value.
		/// </summary>
		internal SfNameExprStageOption(SqlNameExprValue value) : this(MemberValidation(value) ? value : null, 0) { }
		static bool MemberValidation(SqlNameExprValue value)
		{
			var name = value == null ? "Value" : null;
			if(name != null) throw new System.ArgumentNullException(name, "SfNameExprStageOption must not contain null members.");
			return true;
		}
		/// <summary>
		/// This unvalidated overload is told apart by the unused int; the serializer's CreateObject
		/// uses it, so a value read from a stream is assigned without the null check.
		/// </summary>
		protected SfNameExprStageOption(SqlNameExprValue value, int __filler) : base(0) { var initToken = InitToken; 
			Value = value; 
		}

		internal SfNameExprStageOption(SqlNameExprValue value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null) { }
		protected SfNameExprStageOption(ref LocationInfo locationInfo, SqlNameExprValue value) : base(ref locationInfo, false) { var initToken = InitToken; 
			Value = value; 
		}
		protected SfNameExprStageOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { var initToken = InitToken; }

		protected internal SfNameExprStageOption(Sequence<PlainAtom> text) : base(text) { var initToken = InitToken; }
		/// <summary>
		/// Creates an error node tied to a source location; the base receives true as its error
		/// flag.
		/// </summary>
		protected internal SfNameExprStageOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var initToken = InitToken; }
		protected SfNameExprStageOption(PlainAtom node) : base(node) { var initToken = InitToken; }
		protected override int AstType => SfConstants.NameExprStageOption;

		/// <summary>
		/// Index 0 is Value, the only slot, and any other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) 
		{
			if(index == 0) return slot.Fill(Value);
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 1;


		static NodeFactory factory;
		const long uniqueKey = 639276724022774436L;
		public static AST.Factory<SfNameExprStageOption, Builder> Factory => factory ?? (factory = new NodeFactory());
		class NodeFactory : AST.Factory<SfNameExprStageOption, Builder>
		{
			protected override SfNameExprStageOption CreateErrorNode(ref LocationInfo location) { return new SfNameExprStageOption(ref location); }
			protected override SfNameExprStageOption CreateErrorNode(Sequence<PlainAtom> text) { return new SfNameExprStageOption(text); }
			public override Builder CreateBuilder(SfNameExprStageOption node) { return new Builder(node); }
		}

		/// <summary>
		/// Forwards the three overrides and the tracker source to Value.Copy, wraps the result in a
		/// new option node, and records that node as a copy of this one; with no arguments,
		/// Value.Copy receives all nulls.
		/// </summary>
		public SfNameExprStageOption Copy(SqlName name = null, bool? equal = null, Option<SqlExpr>? value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = SfEmit.Instance.CreateNameExprStageOption(Value.Copy(name, equal, value, trackerTokenSource));
			TrackCopy(replacement, trackerTokenSource); 
			return replacement;
		}

		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
		{
			return SfEmit.Instance.CreateNameExprStageOption(
				ctx.Apply(Value)
			);
		}

		public override Zenletia.Common.AST.LanguageServices Services => Miberia.SnowFlake.Sql.Ast.SfLanguageServices.Instance;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfNameExprStageOption>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes exactly one child, which CreateObject reads back and casts to
			/// SqlNameExprValue.
			/// </summary>
			protected override void WriteChildren(SfNameExprStageOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Value);
			}

			protected override SfNameExprStageOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SfNameExprStageOption((SqlNameExprValue)ctx.Read(), 0);
			}
		}

		static SfNameExprStageOption()
		{
			InitToken = SfLanguageServices.InitToken;
		}
		static readonly Zenletia.Common.Nil InitToken;
		
		[ExcludeFromCodeCoverage]
		public class Builder : AST.CompoundBuilder<SfNameExprStageOption>
		{
			/// <summary>
			/// Starting from an origin seeds the value member with the origin's Value, so building
			/// without changes reproduces the same value.
			/// </summary>
			public Builder(SfNameExprStageOption origin = null) : base(origin) 
			{
				if(origin != null) 
				{value.Value = origin.Value;
				}
			}
			public override int TypeId => SfConstants.NameExprStageOption;

			/// <summary>
			/// Setting null throws at once instead of failing later in BuildImpl; the setter passes
			/// this builder to the member along with the new value.
			/// </summary>
			public SqlNameExprValue Value { get => value.Value; set => this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this); }
			/// <summary>
			/// Obtains a typed child builder for the value slot from the given factory, working on
			/// the member by reference.
			/// </summary>
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameExprValue where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<SqlNameExprValue, TNode, TBuilder>(factory, ref value);
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode :SqlNameExprValue => value.SetBuilder(builder, this);
			/// <summary>
			/// The proxy reaches the value member by reference through the lambda, so its reads and
			/// writes act on this builder's field.
			/// </summary>
			public AST.MemberProxy<SqlNameExprValue> GetValueSlot() => CreateMemberProxy(this, _ => ref _.value);
			Member<SqlNameExprValue> value;

			protected override SfNameExprStageOption BuildImpl() 
			{
				try
				{
					// GetValue resolves the member into a node before emitting, and any
					// ArgumentNullException from this call is rethrown as the builder's
					// missing-member exception.
					return SfEmit.Instance.NameExprStageOption(value.GetValue());
				} catch(System.ArgumentNullException x) { throw GetMissingMemberException(x); }
			}
		}
	}
#pragma warning restore CS0162
}
