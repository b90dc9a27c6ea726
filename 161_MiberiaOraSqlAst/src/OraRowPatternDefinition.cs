/*
 * Represents one row-pattern definition as a syntax-tree node holding a name, an AS keyword and a
 * condition expression. Null members are rejected by the internal constructors. The protected ones
 * assign the fields directly or build error nodes. Slots, serialization and Replace all handle the
 * children in the order Name, Aas, Condition. The Builder lets callers edit only Name and
 * Condition, each through a Member slot that holds either a value or a nested builder. The AS
 * keyword is always carried over from the origin node by Copy.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// <para>Represents the &quot;item&quot; rule.</para>
	/// <para>ItemList corresponds to the &quot; RowPatternDefine &quot; rule</para>
	/// <para>Node declaration: </para>
	/// <c>
	/// itemList:
	///		NAME    AS     condition   #OraRowPatternDefinition ;
	/// </c>
	/// </summary>
	public partial class OraRowPatternDefinition : OraCompound
	{
        [First]
        public readonly Miberia.AnsiSql.AST.SqlName Name;
        [After("Name")]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;
        [After("Aas")]
        public readonly Miberia.AnsiSql.AST.SqlExpr Condition;
		public const string NodeName =  "RowPatternDefinition" ;
		private static OraRowPatternDefinition.NodeFactory factory ;
		private const long uniqueKey = 639276723780815926L;

		/// <summary>
		/// Validation runs inside the chained constructor's arguments, so it happens before any
		/// field is assigned. It returns true or throws, so name is always passed through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRowPatternDefinition (Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr condition)
			: this(MemberValidation(name, aas, condition)?name:null, aas, condition, 0)
        {
		}

		/// <summary>
		/// Members are checked in declaration order. For example, if both aas and condition are
		/// null, the exception names "Aas" and condition is never inspected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr condition)
		{
			var paramName =
				name is null? "Name" :
				aas is null? "Aas" :
				condition is null? "Condition" :
				null;
			if (paramName is object)
			{
				throw new ArgumentNullException(paramName, "OraRowPatternDefinition must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns all three members without any check. The serializer uses this overload, passing
		/// 0 for the filler parameter so that the validating overload is not chosen.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRowPatternDefinition (Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr condition, int __filler)
			: base(0)
        {
            this.Name = name;
            this.Aas = aas;
            this.Condition = condition;
		}

		[ExcludeFromCodeCoverage]
		internal OraRowPatternDefinition (Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr condition, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name, aas, condition)? name: null, aas, condition)
        {
		}

		/// <summary>
		/// Sets location data and marks the node as not an error, without validating. The internal
		/// overload above runs the check first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRowPatternDefinition (ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr condition)
			: base (ref locationInfo, false)
		{
            this.Name = name;
            this.Aas = aas;
            this.Condition = condition;
		}

		/// <summary>
		/// Base for error nodes. The three members are left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRowPatternDefinition (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRowPatternDefinition (Zenletia.Common.AST.Sequence<PlainAtom> text)
			: base(text)
        {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRowPatternDefinition (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
		}

		[ExcludeFromCodeCoverage]
		protected OraRowPatternDefinition (PlainAtom node)
			: base(node)
        {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.RowPatternDefinition ;
			}
		}

		/// <summary>
		/// The slot indexes follow source order: 0 is Name, 1 is Aas and 2 is Condition. Any other
		/// index throws, which keeps the valid range in line with SlotCount's 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill (this.Name);
			case 1:
				return slot.Fill (this.Aas);
			case 2:
				return slot.Fill (this.Condition);
			}
			throw new System.ArgumentException("Index out of bounds") ;
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3 ;
			}
		}

		[ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<OraRowPatternDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null name or condition keeps the current member. Aas is always reused from this node,
		/// so the keyword cannot be replaced through Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRowPatternDefinition Copy(Miberia.AnsiSql.AST.SqlName name = default, Miberia.AnsiSql.AST.SqlExpr condition = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraRowPatternDefinition newNode = OraEmit.Instance.CreateRowPatternDefinition (name ?? this.Name, this.Aas, condition ?? this.Condition);
			this.TrackCopy (newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Unlike Copy, Replace passes all three members through the context, including the AS
		/// keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateRowPatternDefinition (ctx.Apply (this.Name), ctx.Apply (this.Aas), ctx.Apply (this.Condition));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraRowPatternDefinition, Builder>
		{
			protected override OraRowPatternDefinition CreateErrorNode (ref LocationInfo location)
			{
				return new OraRowPatternDefinition (ref location);
			}

			protected override OraRowPatternDefinition CreateErrorNode (Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new OraRowPatternDefinition (text);
			}

			public override Builder CreateBuilder (OraRowPatternDefinition node)
			{
				return new Builder(node) ;
			}
		}

		/// <summary>
		/// CreateObject reads the three children in the order WriteChildren writes them and casts
		/// each one to its member type. It rebuilds the node without validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRowPatternDefinition>
		{
			public override long Key => uniqueKey ;

			protected override void WriteChildren (OraRowPatternDefinition node, SerializerContext ctx)
			{
				ctx.Write (node.Name);
				ctx.Write (node.Aas);
				ctx.Write (node.Condition);
			}

			protected override OraRowPatternDefinition CreateObject (SerializerContext ctx)
			{
				return new OraRowPatternDefinition ((Miberia.AnsiSql.AST.SqlName)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraRowPatternDefinition>
		{
			/// <summary>
			/// Only the two editable members have Member slots. The AS keyword comes from the
			/// origin when a node is built through Copy.
			/// </summary>
			Member<Miberia.AnsiSql.AST.SqlName> name;
			Member<Miberia.AnsiSql.AST.SqlExpr> condition;

			/// <summary>
			/// An origin seeds both slots with its current values, so building without changes
			/// gives a copy with the same members.
			/// </summary>
			public Builder(OraRowPatternDefinition origin = null)
				: base(origin)
			{
				if (origin is object)
				{
					this.name.Value = origin.Name;
					this.condition.Value = origin.Condition;
				}
			}

			public override int TypeId => OraConstants.RowPatternDefinition ;
			public Miberia.AnsiSql.AST.SqlName Name
			{
				get { return this.name.Value ; }
				// Null is rejected at assignment rather than at build time.
				set { this.name.SetValue( value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);}
			}
			
			/// <summary>
			/// Returns a nested builder for the name slot, created through the given factory by the
			/// base GetBuilder.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder(factory, ref this.name);
			}

			/// <summary>
			/// Attaches a nested builder to the name slot. GetValue in BuildImpl then resolves the
			/// slot.
			/// </summary>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reaches the name field by reference, so writes through it change this
			/// builder's own slot.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot() => CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, n => ref n.name);

			public Miberia.AnsiSql.AST.SqlExpr Condition
			{
				get { return this.condition.Value ; }
				set { this.condition.SetValue( value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."), this);}
			}
			
			/// <summary>
			/// Returns a nested builder for the condition slot, created through the given factory,
			/// just as GetNameBuilder does for the name.
			/// </summary>
			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.AnsiSql.AST.SqlExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder(factory, ref this.condition);
			}

			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlExpr
			{
				this.condition.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetConditionSlot() => CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, n => ref n.condition);

			/// <summary>
			/// GetValue resolves each slot, whether it holds a value or a builder. With an origin,
			/// the result goes through Copy. Without one, OraEmit.RowPatternDefinition receives
			/// only the name, the condition and the Comments, and an ArgumentNullException from
			/// that call is replaced by the exception GetMissingMemberException returns.
			/// </summary>
			protected override OraRowPatternDefinition BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						name.GetValue(),
						condition.GetValue(), 
						CopyTrackerToken);
				}
				try
				{
				  return OraEmit.Instance.RowPatternDefinition (
						name.GetValue(),
						condition.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex) ;
				}
			}
		}

	}
}
