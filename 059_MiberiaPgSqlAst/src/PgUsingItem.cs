/*
 * Extends the base using item, whose Argument expression is required, with an optional correlation
 * name held in an Option. The internal constructors reject a null argument before base
 * construction, then defer to protected overloads that store the option; the correlation name
 * itself is never checked. Slots, Replace and the serializer all put Argument first and
 * CorrelationName second, and the option serializes itself. Every instance constructor reads
 * InitToken, which the static constructor copies from PgLanguageServices. The builder holds both
 * members and either copies an origin node or asks PgEmit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgUsingItem : SqlUsingItem
	{
		/// <summary>
		/// May be empty, so GetSlot, Copy and the serializer go through the option's own members
		/// instead of reading a value directly.
		/// </summary>
		public readonly Option<SqlAsCorrelationName> CorrelationName;
		public new const string NodeName = "UsingItem";
		/// <summary>
		/// Copied from PgLanguageServices in the static constructor; within this class it is only
		/// ever read, never used for its value.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// The argument check runs in the chained-call argument, and MemberValidation either
		/// returns true or throws, so the conditional always forwards argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgUsingItem(SqlExpr argument, Option<SqlAsCorrelationName> correlationName)
			: this(MemberValidation(argument) ? argument : null, correlationName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr argument)
		{
			string paramName = null;
			// Only Argument is checked; any correlation name, empty or not, is accepted as given.
			if (argument is null) paramName = "Argument";
			if (paramName != null) throw new ArgumentNullException(paramName, "PgUsingItem must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only separates this non-validating overload from the internal one, and
		/// the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgUsingItem(SqlExpr argument, Option<SqlAsCorrelationName> correlationName, int __filler)
			: base(argument, 0)
		{
			// Reading the static field ensures the static constructor, and with it the read of
			// PgLanguageServices.InitToken, has run before the instance is set up.
			_ = InitToken;
			CorrelationName = correlationName;
		}
		[ExcludeFromCodeCoverage]
		internal PgUsingItem(SqlExpr argument, Option<SqlAsCorrelationName> correlationName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(argument) ? argument : null, correlationName)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PgUsingItem(ref LocationInfo locationInfo, SqlExpr argument, Option<SqlAsCorrelationName> correlationName)
			: base(ref locationInfo, argument)
		{
			_ = InitToken;
			CorrelationName = correlationName;
		}

		/// <summary>
		/// The error and plain-text overloads set no correlation name, so the option keeps its
		/// default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgUsingItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected internal PgUsingItem(Sequence<PlainAtom> text)
			: base(text) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected internal PgUsingItem(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected PgUsingItem(PlainAtom node)
			: base(node) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.UsingItem;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0 : return slot.Fill(Argument);
				// The option fills the slot itself, which also covers the case where it is empty.
				case 1 : return CorrelationName.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Two slots: Argument at 0 and CorrelationName at 1, matching GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgUsingItem, Builder>
		{
			protected override PgUsingItem CreateErrorNode(ref LocationInfo location) { return new PgUsingItem(ref location); }
			protected override PgUsingItem CreateErrorNode(Sequence<PlainAtom> text) { return new PgUsingItem(text); }
			public override Builder CreateBuilder(PgUsingItem node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<PgUsingItem, Builder> Factory
		{
			[System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
			[SuppressMessage("Style", "IDE1005")]
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Null for either parameter keeps this node's value. Any Option that is passed replaces
		/// the correlation name, even one without a value, so passing an empty Option drops the
		/// name while passing null keeps it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgUsingItem Copy(SqlExpr argument = null, Option<SqlAsCorrelationName>? correlationName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var new_node = PgEmit.Instance.CreateUsingItem(argument ?? Argument, correlationName ?? CorrelationName); TrackCopy(new_node, trackerTokenSource); return new_node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return PgEmit.Instance.CreateUsingItem(ctx.Apply(Argument), ctx.Apply(CorrelationName)); }

		/// <summary>
		/// Reports PgLanguageServices as this node's language services.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

		/// <summary>
		/// Runs once, before the type is first used, and its read of PgLanguageServices.InitToken
		/// also forces that type to initialize.
		/// </summary>
		static PgUsingItem()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgUsingItem>
		{
			const long uniqueKey = 639276723732146314L;
			public override long Key => uniqueKey;
			protected override void WriteChildren(PgUsingItem node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Argument is written first, then the option serializes itself; CreateObject reads
				// them back in the same order through Option.Read and the non-validating
				// constructor.
				ctx.Write(node.Argument); node.CorrelationName.Serialize(ctx);
			}
			protected override PgUsingItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new PgUsingItem((SqlExpr) ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgUsingItem>
		{
			private Member<SqlExpr> argument;
			/// <summary>
			/// Holds either the correlation name's value or a nested builder for it, and stays
			/// unassigned when the origin's option is empty.
			/// </summary>
			private Member<SqlAsCorrelationName> correlationName;

			public Builder(PgUsingItem origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					argument.Value = origin.Argument;
					// An empty option on the origin leaves this member unassigned.
					if (origin.CorrelationName.HasValue)
						correlationName.Value = origin.CorrelationName.Value;
				}
			}
			public override int TypeId => PgConstants.UsingItem;

			public SqlExpr Argument
			{
				get { return argument.Value; }
				set { argument.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Argument value can't be null."), this); }
			}
			public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref argument); }
			public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{ argument.SetBuilder(builder, this); }
			public MemberProxy<SqlExpr> GetArgumentSlot() => CreateMemberProxy(this, static builder => ref builder.argument);
			public SqlAsCorrelationName CorrelationName
			{
				get { return correlationName.Value; }
				// Unlike Argument, this setter accepts null, because the correlation name is
				// optional.
				set { correlationName.SetValue(value, this); }
			}
			public TBuilder GetCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlAsCorrelationName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref correlationName); }
			public void SetCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlAsCorrelationName
			{ correlationName.SetBuilder(builder, this); }
			public MemberProxy<SqlAsCorrelationName> GetCorrelationNameSlot() => CreateMemberProxy(this, static builder => ref builder.correlationName);

			protected override PgUsingItem BuildImpl()
			{
				// With an origin, a nested correlation-name builder takes precedence over the
				// stored value. The result is wrapped by Option.New, so Copy always receives a
				// non-null option, and it is passed with the argument and the copy tracker token.
				if (Origin != null) 
					return Origin.Copy(argument.GetValue(), Option.New(correlationName.Builder?.Build() ?? correlationName.Value), CopyTrackerToken);
				try
				{
					// Without an origin, the same precedence applies and PgEmit builds a new item.
					// An ArgumentNullException for a missing member is rewritten by
					// GetMissingMemberException.
					return PgEmit.Instance.UsingItem(argument.GetValue(), correlationName.Builder?.Build() ?? correlationName.Value);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
