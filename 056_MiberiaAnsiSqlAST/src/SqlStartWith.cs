using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Generated AST node class for the StartWith grammar rule
	/// </summary>	
	[CategoryAttribute("Query", true, false)]
	[GrammarElement("START WITH", true, false)]
	public class SqlStartWith : SqlHierarchicalQueryClauseItem
	{
		/// <summary>
		/// The START from this SqlStartWith.
		/// </summary>
		public readonly SqlKeyword Startt;

		/// <summary>
		/// The WITH from this SqlStartWith.
		/// </summary>
		public readonly SqlKeyword With;

		/// <summary>
		/// The expression denoting the condition that a result row must satisfy to be returned by a query.
		/// </summary>
		public readonly SqlExpr Condition;

		/// <summary>
		/// Name for the StartWith node used in grammars.
		/// </summary>
		public const string NodeName = "StartWith";

		/// <summary>
		/// All three members are required; the first null found, in the order Startt, With,
		/// Condition, is the one named in the ArgumentNullException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlStartWith(SqlKeyword startt, SqlKeyword @with, SqlExpr condition)
		:
			this
			(
				MemberValidation(startt, @with, condition) ? startt : null,
				@with,
				condition,
				0
			)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword startt, SqlKeyword @with, SqlExpr condition)
		{
			var nullMember = startt == null ? "Startt" : @with == null ? "With" : condition == null ? "Condition" : null;
			if( nullMember != null )
			{
				throw new ArgumentNullException(nullMember, "SqlStartWith must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Skips validation, for the serializer only; the int only tells this overload apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlStartWith(SqlKeyword startt, SqlKeyword @with, SqlExpr condition, int __filler)
		:
			base(0)
		{
			this.Startt = startt;
			this.With = @with;
			this.Condition = condition;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlStartWith(SqlKeyword startt, SqlKeyword @with, SqlExpr condition, ref LocationInfo locationInfo)
		:
			this
			(
				ref locationInfo,
				MemberValidation(startt, @with, condition) ? startt : null,
				@with,
				condition
			)
		{}

		[ExcludeFromCodeCoverage]
		protected SqlStartWith(ref LocationInfo locationInfo, SqlKeyword startt, SqlKeyword @with, SqlExpr condition)
		:
			base(ref locationInfo, false)
		{
			this.Startt = startt;
			this.With = @with;
			this.Condition = condition;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlStartWith(ref LocationInfo locationInfo, bool isError)
		:
			base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal SqlStartWith(Sequence<PlainAtom> text)
		:
			base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlStartWith(ref LocationInfo locationInfo)
		:
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlStartWith(PlainAtom node)
		:
			base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.StartWith; } }

		/// <summary>
		/// Slots follow source order: START, WITH, then the condition. The serializer writes and
		/// reads in this same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Startt);
				case 1:
					return slot.Fill(this.With);
				case 2:
					return slot.Fill(this.Condition);
				default:
					throw new ArgumentException("Index out of bounds");
				}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		private static NodeFactory factory;

		/// <summary>
		/// Gets  a factory object that can be used to create new nodes or to create node builders for this type of node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlStartWith, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlStartWith, Builder>
		{
			protected override SqlStartWith CreateErrorNode(ref LocationInfo location)
			{
				return new SqlStartWith(ref location);
			}
			
			protected override SqlStartWith CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlStartWith(text);
			}

			public override Builder CreateBuilder(SqlStartWith node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Type key for serialized data; it must stay fixed so stored trees can be read back.
		/// </summary>
		private const long uniqueKey = 639276723485931725L;

		/// <summary>
		/// Creates a copy of this SqlStartWith optionally replacing some of its members.
		/// </summary>
		/// <param name="condition">Value to replace the Condition for the new node instance.
		/// If null original member is copied.</param>
		/// <returns>The new node instance.</returns>
		[ExcludeFromCodeCoverage]
		public SqlStartWith Copy(SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only Condition can be replaced. Both keywords always come from this node, so their
			// text and location carry over into the copy.
			var node = SqlEmit.Instance.CreateStartWith(this.Startt, this.With, condition ?? this.Condition);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateStartWith(
				ctx.Apply(this.Startt),
				ctx.Apply(this.With),
				ctx.Apply(this.Condition));
		}

		/// <summary>
		/// SqlStartWith mutable builder class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlStartWith>
		{
			/// <summary>
			/// Creates a new builder instance.
			/// </summary>
			/// <param name="origin">Existing node used to initialize built values or null for a builder that creates a new node object.</param>
			public Builder(SqlStartWith origin = null) : base(origin)
			{
				// The builder tracks only Condition. Keywords are taken from Origin when copying,
				// or made by SqlEmit for a new node.
				if(origin != null)
				{
					this.condition.Value = origin.Condition;
				}
			}

			/// <summary>
			/// See BaseBuilder.TypeId
			/// </summary>
			public override int TypeId { get { return SqlConstants.StartWith; } }

			private BaseBuilder.Member<SqlExpr> condition;
			/// <summary>
			/// Gets or sets the value for the Condition in this SqlStartWith node.
			/// </summary>
			public SqlExpr Condition { get {return this.condition.Value;} set{this.condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this);} }

			/// <summary>
			/// Gets the builder that is used to edit the Condition member of this SqlStartWith 
			/// </summary>
			/// <typeparam name="TNode">Type of the node to edit. Must inherit from type of Condition</typeparam>
			/// <typeparam name="TBuilder">Type of the builder that will be used to edit the Condition node.</typeparam>
			/// <param name="factory">Factory object used to create builder instance when it's not created yet.</param>
			/// <returns>Builder instance that can be used to edit the member.</returns>
			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.condition); }

			/// <summary>
			/// Sets the builder to use to edit Condition member in this SqlStartWith.
			/// </summary>
			/// <typeparam name="TNode">Type of the node to edit by the builder. Must inherit from type of Condition.</typeparam>
			/// <param name="builder">Builder used to edit the member.</param>
			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { this.condition.SetBuilder(builder, this); }
			/// <summary>
			/// Gets a member proxy object that can be used to edit the value of this member in the builder.
			/// If the member is composed, the proxy will contain the full tree node as member, but if the full composition is edited (including copy of parents) the proxy will be released and you should again ask for a member proxy.
			/// </summary>
			/// <returns>The member proxy object for the Condition in this SqlStartWith</returns>
			public MemberProxy<SqlExpr> GetConditionSlot()
			{
				// The proxy points at the condition field by ref, so edits made through it change
				// this builder directly.
				return CreateMemberProxy(this, (l) => ref l.condition);
			}

			protected override SqlStartWith BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy( this.condition.GetValue() , this.CopyTrackerToken);
				}
				try
				{
					// With no Origin, only the condition and comments are passed on. If the
					// condition was never set, the ArgumentNullException is turned into a
					// missing-member error.
					return SqlEmit.Instance.StartWith( this.condition.GetValue(), Comments );
				}
				catch(ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}

		}

		/// <summary>
		/// Defines how to serialize an AST of this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlStartWith>
		{
			public override long Key { get { return SqlStartWith.uniqueKey; } }

			protected override void WriteChildren(SqlStartWith node, SerializerContext ctx)
			{
				ctx.Write(node.Startt);
				ctx.Write(node.With);
				ctx.Write(node.Condition);
			}

			protected override SqlStartWith CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three reads match the order START,
				// WITH, condition that WriteChildren used.
				return new SqlStartWith((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}
	}
}
