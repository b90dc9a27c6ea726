using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// SemiStructured Access Expression
	/// <para>SqlExpr : expression COLON SqlSimpleName</para>
	/// </summary>
	public class SfSemiStructuredAccessExpression : SqlExprName
	{
		/// <summary>
		/// 'expression' member of SfSemiStructuredAccessExpression
		/// </summary>
		public readonly SqlExpr Expression;
		/// <summary>
		/// 'colon' member of SfSemiStructuredAccessExpression
		/// </summary>
		public readonly SqlPunctuator Colon;
		/// <summary>
		/// 'memberName' member of SfSemiStructuredAccessExpression
		/// </summary>
		public readonly SqlSimpleName MemberName;

		/// <summary>
		/// Auxiliary property with the corresponding AstType Name of SfSemiStructuredAccessExpression Ast Nodes
		/// </summary>
		public const string NodeName = "SemiStructuredAccessExpression";

		/// <summary> Gets the description of the current name (Expression.MemberName)
		/// </summary>
		/// <param name="format">The name format</param>
		/// <returns>Name description</returns>
		public override string GetName(NameFormat format)
		{
			// The regular format works the same way
			if ((format & NameFormat.Simple) == 0)
				return MemberName.GetName((format & NameFormat.Qualified) != 0 ? format | NameFormat.Simple : format);

			// In the code name format, the dot is always used
			if ((format & NameFormat.Qualified) != 0)
			{
				// In the code name format the delimitation characters are removed
				string namesbefore = default;
				// Only the code format reaches this point, so the prefix is built from the
				// Expression's own name when it has one; for a.b:c this yields "a.b" + "." + "c",
				// and a non-name Expression leaves the prefix default, giving ".c".
				Expression.TryGetName(format, out namesbefore);
				return namesbefore + "." + MemberName.GetName(format);
			}
			// Otherwise output the name normally
			return MemberName.GetName(format);
		}

		/// <summary> Gets the all the Sql Names that make up this name (Expression.MemberName)
		/// </summary>
		public override IEnumerable<string> Names
		{
			// The sequence is lazy: Expression is inspected on each enumeration, not when the node
			// is built.
			get
			{
				// Only IDENTIFIERs names are considered by this component
				if (Expression is ISqlName name)
				{
					// Prefix names come first, so for a:b:c the result is "a", "b", "c" in source
					// order, ending with MemberName in Regular format.
					foreach (var nameName in name.Names)
						yield return nameName;
				}
				yield return MemberName.GetName(NameFormat.Simple);
			}
		}

		/// <summary>
		/// Operator Precedence Value
		/// </summary>
		protected override Precedence Precedence => Precedence.Primary;

		#region Constructors and factory

		/// <summary>
		/// Checked constructor of SfSemiStructuredAccessExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfSemiStructuredAccessExpression(SqlExpr expression, SqlPunctuator colon, SqlSimpleName memberName)
			: this(MemberValidation(expression, colon, memberName) ? expression : default, colon, memberName, 0) { } [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expression, SqlPunctuator colon, SqlSimpleName memberName)
		{
			// Checks run in declaration order, so when several members are null the exception
			// names only the first of Expression, Colon and MemberName.
			var missing = expression == null ? nameof(Expression) : colon == null ? nameof(Colon) : memberName == null ? nameof(MemberName) : default;
			if (missing != null)
				throw new ArgumentNullException(missing, "SfSemiStructuredAccessExpression must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked constructor of SfSemiStructuredAccessExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfSemiStructuredAccessExpression(SqlExpr expression, SqlPunctuator colon, SqlSimpleName memberName, int __filler)
			: base(0)
		{
			// Reading InitToken forces the static constructor, and through it SfLanguageServices,
			// to run before any instance field is set.
			GC.KeepAlive(InitToken);
			Expression = expression;
			Colon = colon;
			MemberName = memberName;
		}

		/// <summary>
		/// Checked constructor of SfSemiStructuredAccessExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfSemiStructuredAccessExpression(SqlExpr expression, SqlPunctuator colon, SqlSimpleName memberName
			, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression, colon, memberName) ? expression : default
				, colon, memberName) { }

		/// <summary>
		/// Unchecked constructor of SfSemiStructuredAccessExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfSemiStructuredAccessExpression(ref LocationInfo locationInfo, SqlExpr expression, SqlPunctuator colon, SqlSimpleName memberName)
			: base(ref locationInfo, false)
		{
			// Same initialization ordering as the unchecked constructor without location; the
			// token must be touched before members are assigned.
			GC.KeepAlive(InitToken);
			Expression = expression;
			Colon = colon;
			MemberName = memberName;
		}

		/// <summary>
		/// Error Newtralizer Constructor of SfSemiStructuredAccessExpression instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfSemiStructuredAccessExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			// Error nodes keep all three members null, so code that walks them must not assume the
			// non-null rule of the checked constructors.
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Deserialization Constructor
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfSemiStructuredAccessExpression(Sequence<PlainAtom> text) : base(text)
		{
			// Deserialized error text leaves Expression, Colon and MemberName null; only the base
			// holds the raw atoms.
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Deserialization Value Type Constructor
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfSemiStructuredAccessExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Passes true to the base as the error flag, so this shape is an error node with null
			// members.
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Constructor of Default instances
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfSemiStructuredAccessExpression(PlainAtom node) : base(node)
		{
			GC.KeepAlive(InitToken);
		}

		#endregion
		#region AST Compound Members

		/// <summary>
		/// Returns the corresponding AstType id number
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.SemiStructuredAccessExpression;

				/// <summary>
		/// Returns the child slot
		/// </summary>
		/// <param name="index">index of the child slot</param>
		/// <param name="slot">slot parameter for filling th child slot</param>
		/// <returns>assigned slot number to save the child</returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Get the current child instance given its index
			switch (index)
			{
				// Slot order must match WriteChildren and CreateObject in Serializer and the
				// argument order of Replace; reordering one breaks round trips.
				case 0:
					return slot.Fill(Expression);
				case 1:
					return slot.Fill(Colon);
				case 2:
					return slot.Fill(MemberName);
			}
			// Any index outside 0..2, including negative ones, is rejected here; SlotCount must
			// stay at 3 while three cases exist.
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		#endregion
		#region Factory and Copy Constructor

		/// <summary>
		/// Auxiliary property with the factory object to construct instances of this class
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfSemiStructuredAccessExpression, Builder> Factory =>
			factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Returns a copy of SfSemiStructuredAccessExpression instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfSemiStructuredAccessExpression Copy(SqlExpr expression = default, SqlSimpleName memberName = default
			, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Colon is never replaced on copy; null arguments keep the current Expression and
			// MemberName, so a copy cannot clear a member.
			var result = SfEmit.Instance.CreateSemiStructuredAccessExpression(expression ?? Expression, Colon, memberName ?? MemberName);
			// The copy is registered against this node so trackers can map originals to copies; a
			// default token source is passed through as is.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#endregion
		#region Fluent API

		/// <summary>
		/// Replaces the members of this instance with clones of or via replacement chains
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
			SfEmit.Instance.CreateSemiStructuredAccessExpression(ctx.Apply(Expression), ctx.Apply(Colon), ctx.Apply(MemberName));

		/// <summary>
		/// Programming language services property IoC implementation
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion

		/// <summary>
		/// Private initialization token
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter")]
		private static readonly Zenletia.Common.Nil InitToken;
		/// <summary>
		/// Lazily created without locking; concurrent first access may create more than one
		/// NodeFactory, and the last write wins.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Identifies this node's serializer; changing it makes previously serialized data
		/// unreadable by this Serializer.
		/// </summary>
		private const long uniqueKey = 639276724022911071L;
		static SfSemiStructuredAccessExpression()
		{
			// Ties this type's initialization to SfLanguageServices, so constructors reading
			// InitToken trigger that setup first.
			InitToken = SfLanguageServices.InitToken;
		}
		#region Nested classes and node factory support

		/// <summary>
		/// Nested internal factory class
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfSemiStructuredAccessExpression, Builder>
		{
			/// <summary>
			/// Factory error nodes go through the location-only constructor, which marks the node
			/// as an error.
			/// </summary>
			protected override SfSemiStructuredAccessExpression CreateErrorNode(ref LocationInfo location)
				=> new SfSemiStructuredAccessExpression(ref location);

			protected override SfSemiStructuredAccessExpression CreateErrorNode(Sequence<PlainAtom> text)
				=> new SfSemiStructuredAccessExpression(text);

			public override Builder CreateBuilder(SfSemiStructuredAccessExpression node)
				=> new Builder(node);
		}

		/// <summary>
		/// Nested Node Serializer class (MEF exported)
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfSemiStructuredAccessExpression>
		{
			/// <summary>
			/// Specific unique key number of the serializer of SfSemiStructuredAccessExpression nodes
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// Writer of the children of SfSemiStructuredAccessExpression
			/// </summary>
			protected override void WriteChildren(SfSemiStructuredAccessExpression node
				, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Write order is the read order in CreateObject; both must also follow the slot
				// order in GetSlot.
				ctx.Write(node.Expression);
				ctx.Write(node.Colon);
				ctx.Write(node.MemberName);
			}

			/// <summary>
			/// Object constructor of SfSemiStructuredAccessExpression to deserialize nodes
			/// </summary>
			protected override SfSemiStructuredAccessExpression CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
				=> new SfSemiStructuredAccessExpression((SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read()
					, (SqlSimpleName)ctx.Read(), 0);
		}

		#endregion
		#region Builder class and logic

		/// <summary>
		/// Builder of SfSemiStructuredAccessExpression nodes
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfSemiStructuredAccessExpression>
		{
			/// <summary>
			/// Colon has no builder member: a build from scratch leaves it to SfEmit, and a build
			/// from an origin keeps the origin's Colon.
			/// </summary>
			Member<SqlExpr> expression;
			Member<SqlSimpleName> memberName;
			public Builder(SfSemiStructuredAccessExpression origin = null) : base(origin)
			{
				// Without an origin both members start unset, and BuildImpl then reports whichever
				// is missing.
				if (origin != null)
				{
					expression.Value = origin.Expression;
					memberName.Value = origin.MemberName;
				}
			}

			/// <summary>
			/// TypeId, value defining the actual subclass of this component on the current Builder
			/// </summary>
			public override int TypeId => SfConstants.SemiStructuredAccessExpression;

			/// <summary>
			/// Expression member, expression
			/// </summary>
			public SqlExpr Expression
			{
				get => expression.Value;
				// Null is rejected at assignment, so an unset member can only come from never
				// assigning it.
				set => expression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value)
						, "Expression value can't be null."), this);
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
				=> expression.SetBuilder(builder, this);

			/// <summary>
			/// Member slot, it is activated when building to access the Expression member of a fluent expression state.
			/// </summary>
			public MemberProxy<SqlExpr> GetExpressionSlot()
				=> CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.expression);

			/// <summary>
			/// MemberName member, memberName
			/// </summary>
			public SqlSimpleName MemberName
			{
				get => memberName.Value;
				set => memberName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value)
						, "MemberName value can't be null."), this);
			}

			public TBuilder GetMemberNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSimpleName where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSimpleName, TNode, TBuilder>(factory, ref memberName);

			public void SetMemberNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSimpleName
				=> memberName.SetBuilder(builder, this);

			/// <summary>
			/// Member slot, it is activated when building to access the MemberName member of a fluent expression state.
			/// </summary>
			public MemberProxy<SqlSimpleName> GetMemberNameSlot()
				=> CreateMemberProxy<Builder, SqlSimpleName>(this, static builder => ref builder.memberName);

			protected override SfSemiStructuredAccessExpression BuildImpl()
			{
				// With an origin, unset members come back as null from GetValue and Copy then
				// keeps the origin's values.
				if (Origin != null)
					return Origin.Copy(expression.GetValue(), memberName.GetValue(), CopyTrackerToken);
				try
				{
					// Only this path can see a missing member; SfEmit's ArgumentNullException is
					// converted into the builder's missing-member error.
					return SfEmit.Instance.SemiStructuredAccessExpression(expression.GetValue(), memberName.GetValue()
						, Comments);
				}
				catch (System.ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
		#endregion
	}
}
