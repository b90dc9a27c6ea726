/*
 * Defines an immutable syntax-tree node with three children: two keywords followed by a name. The
 * internal constructors reject null children. The children are exposed as three numbered slots,
 * and the serializer writes and reads them in that same order under a fixed key. Copies and
 * replacements are built through TdEmit rather than by calling constructors directly. The nested
 * builder can change only the name, and when built it returns either a copy of its origin node or
 * a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
	public class TdHelpTrigger : SqlDataDefinitionLanguage, IT12DataAst
	{
		public readonly TdKeyword Help;
		public readonly SqlKeyword Trigger;
		public readonly SqlName Name;
		public const string NodeName = "HelpTrigger";
		#region Construction

		/// <summary>
		/// Every constructor reads this field so that its initializer, which reads
		/// TdLanguageServices.InitToken, has run before any node is used.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key, which tags serialized records of this node type.
		/// </summary>
		private const long uniqueKey = 639276723624364446L;

		[ExcludeFromCodeCoverage]
		internal TdHelpTrigger(TdKeyword help, SqlKeyword trigger, SqlName name)
			: this(MemberValidation(help, trigger, name) ? help : null, trigger, name, 0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword help, SqlKeyword trigger, SqlName name)
		{
			var nullArgument = help is null ? nameof(Help) : trigger is null ? nameof(Trigger) : name is null ? nameof(Name) : null;
			if (nullArgument is not null) throw new ArgumentNullException(nullArgument, $"{nameof(TdHelpTrigger)} must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdHelpTrigger(TdKeyword help, SqlKeyword trigger, SqlName name, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Help = help;
			this.Trigger = trigger;
			this.Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal TdHelpTrigger(TdKeyword help, SqlKeyword trigger, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(help, trigger, name) ? help : null, trigger, name) { }

		[ExcludeFromCodeCoverage]
		protected TdHelpTrigger(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword trigger, SqlName name)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Help = help;
			this.Trigger = trigger;
			this.Name = name;
		}
		[ExcludeFromCodeCoverage]
		protected TdHelpTrigger(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) => _ = InitToken;

		[ExcludeFromCodeCoverage]
		protected internal TdHelpTrigger(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TdHelpTrigger(ref LocationInfo locationInfo) : base(ref locationInfo, true) => _ = InitToken;
		[ExcludeFromCodeCoverage]
		protected TdHelpTrigger(PlainAtom node) : base(node) => _ = InitToken;
		#endregion
		#region Properties
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.HelpTrigger;
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => slot.Fill(this.Help),
			1 => slot.Fill(this.Trigger),
			2 => slot.Fill(this.Name),
			_ => throw new ArgumentException("Index out of bounds"),
		};
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		#endregion
		#region Factory projection
		[ExcludeFromCodeCoverage]
		public static Factory<TdHelpTrigger, Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion
		#region Node pipeline
		[ExcludeFromCodeCoverage]
		public TdHelpTrigger Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateHelpTrigger(this.Help, this.Trigger, name ?? this.Name);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateHelpTrigger(ctx.Apply(Help), ctx.Apply(Trigger), ctx.Apply(Name));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;
		#endregion
		#region Multiplicity implementation

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdHelpTrigger, Builder>
		{
			protected override TdHelpTrigger CreateErrorNode(ref LocationInfo location) => new TdHelpTrigger(ref location);
			protected override TdHelpTrigger CreateErrorNode(Sequence<PlainAtom> text) => new TdHelpTrigger(text);
			public override Builder CreateBuilder(TdHelpTrigger node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdHelpTrigger>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdHelpTrigger node, SerializerContext ctx)
			{
				ctx.Write(node.Help);
				ctx.Write(node.Trigger);
				ctx.Write(node.Name);
			}
			protected override TdHelpTrigger CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them. A record laid out
				// differently would fail on these casts.
				return new TdHelpTrigger((TdKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), (SqlName)(ctx.Read()), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdHelpTrigger>
		{
			/// <summary>
			/// Only Name is taken from the origin, because the keywords cannot be changed through
			/// the builder.
			/// </summary>
			public Builder(TdHelpTrigger origin = null) : base(origin)
			{
				if (origin is not null)
				{
					this.name.Value = origin.Name;
				}
			}
			public override int TypeId => TdConstants.HelpTrigger;

			private Member<SqlName> name;
			public SqlName Name
			{
				get => this.name.Value;
				set
				{
					// Null is rejected here, so a missing name can only happen when Name was never
					// assigned.
					if (value is null) throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null.");
					this.name.SetValue(value, this);
				}
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
			protected override TdHelpTrigger BuildImpl()
			{
				if (this.Origin is not null)
				{
					return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
				}

				try
				{
					return TdEmit.Instance.HelpTrigger(this.name.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
}
