/*
 * Defines an immutable syntax-tree node for one table property: a required table option,
 * optionally preceded by a comma punctuator, together with its factory, serializer and builder.
 * Nodes are created either through constructors that check the option is present or through
 * unvalidated ones that the serializer uses. GetSlot and the serializer share the same child
 * order, comma first and then the option. Copy and the builder treat the comma as a nullable flag
 * and produce new nodes through TdEmit.Instance instead of altering existing ones.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Zenletia.Common;
namespace Miberia.T12Data.Sql.Ast
{
  [ExcludeFromCodeCoverage]
	public class TdCreateTableProperty: TdCompound, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
	{
  	public readonly Option<SqlPunctuator> Comma;
  	/// <summary>
  	/// This child is required. The validating constructors and the builder setter both reject null.
  	/// </summary>
  	public readonly TdOption TableOption;
  	/// <summary>
  	/// Hides the inherited NodeName constant with this node's own name.
  	/// </summary>
  	public new const string NodeName = "CreateTableProperty";
  	private static readonly Nil InitToken;
		/// <summary>
		/// Copies the shared init token once, when the type is first used.
		/// </summary>
		static TdCreateTableProperty()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// Throws ArgumentNullException naming TableOption when it is null, and returns true
		/// otherwise. The internal constructors evaluate it inside their initializer expression.
		/// </summary>
		private static bool MemberValidation(TdOption tableOption)
		{
			string missingMember = null;
			if (tableOption == null)
				missingMember = "TableOption";
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "TdCreateTableProperty must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		internal TdCreateTableProperty(Option<SqlPunctuator> comma, TdOption tableOption) : this(MemberValidation(tableOption) ? comma : default, tableOption, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdCreateTableProperty(Option<SqlPunctuator> comma, TdOption tableOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableOption) ? comma : default, tableOption) { }

		/// <summary>
		/// Skips validation, and the serializer relies on this overload. The int parameter only
		/// separates it from the validating overload.
		/// </summary>
		protected TdCreateTableProperty(Option<SqlPunctuator> comma, TdOption tableOption, int __filler): base(0)
		{
			this.Comma = comma;
			this.TableOption = tableOption;
		}
		protected TdCreateTableProperty(ref LocationInfo locationInfo, Option<SqlPunctuator> comma, TdOption tableOption)
			  :base(ref locationInfo, false)
		{
			this.Comma = comma;
			this.TableOption = tableOption;
		}
		/// <summary>
		/// Error-node constructors leave both fields unassigned.
		/// </summary>
		protected TdCreateTableProperty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		protected internal TdCreateTableProperty(Sequence<PlainAtom> text) : base(text) { }
		protected internal TdCreateTableProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected TdCreateTableProperty(PlainAtom node): base(node) { }

		protected override int AstType { get { return TdConstants.CreateTableProperty; } }

		/// <summary>
		/// Comma is filled through Option.Fill because it may be absent, while TableOption is
		/// passed to slot.Fill directly. Any index of 2 or more throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
		  switch (index)
			{
			  case 0: return this.Comma.Fill(ref slot);
			  case 1: return slot.Fill(this.TableOption);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCreateTableProperty, Builder>
		{
			protected override TdCreateTableProperty CreateErrorNode(ref LocationInfo location) { return new TdCreateTableProperty(ref location); }
			protected override TdCreateTableProperty CreateErrorNode(Sequence<PlainAtom> text) { return new TdCreateTableProperty(text); }
			public override Builder CreateBuilder(TdCreateTableProperty node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCreateTableProperty>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the comma and then the option. CreateObject reads them in the same order and
			/// casts the second value to TdOption, so the two methods must stay in step.
			/// </summary>
			protected override void WriteChildren(TdCreateTableProperty node, SerializerContext ctx)
			{
				node.Comma.Serialize(ctx);
				ctx.Write(node.TableOption);
			}

			protected override TdCreateTableProperty CreateObject(SerializerContext ctx)
			{
				return new TdCreateTableProperty(Option<SqlPunctuator>.Read(ctx), (TdOption)ctx.Read(),0);
			}
		}

		private static NodeFactory factory;
		private const long uniqueKey = 639276723623496277;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdCreateTableProperty, Builder> Factory
		{
		  get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdCreateTableProperty Copy(bool? comma = null, TdOption tableOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The comma is a tri-state flag: null keeps the current Comma, true inserts a comma
			// punctuator and false removes it. For example, Copy(comma: false) on a node that has
			// a comma yields a node with an empty Comma, and TableOption is kept unless a non-null
			// one is passed.
			var copy = TdEmit.Instance.CreateCreateTableProperty((comma == null) ? Comma : (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty), tableOption ?? this.TableOption);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateCreateTableProperty(ctx.Apply(Comma), ctx.Apply(TableOption));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateTableProperty>
		{
			/// <summary>
			/// A null value means unspecified, and Copy then keeps the origin's comma as it is.
			/// </summary>
			bool? comma;
			Member<TdOption> tableOption;
			public Builder(TdCreateTableProperty origin = null): base(origin)
			{
				if (origin != null)
				{
					// When the origin has a comma, the flag becomes true. When it has none, the
					// flag stays null rather than false, and Copy treats null as keeping the
					// absent comma.
					if (origin.Comma.HasValue)
						comma = origin.Comma.HasValue;
					tableOption.Value = origin.TableOption;
				}
			}

			public override int TypeId { get { return TdConstants.CreateTableProperty; } }

			public bool? Comma
			{
				get { return comma; }
				set { comma = value; SetModified(); }
			}

			public TdOption TableOption
			{
				get { return tableOption.Value; }
				set {
#pragma warning disable 0618
				      // A null value is rejected as soon as it is set, instead of failing later at
				      // build time.
				      tableOption.SetValue(value ?? throw new ArgumentNullException("value", "TableOption value can't be null."), this);
#pragma warning restore 0618
				}
			}

			#pragma warning disable 0618
			public TBuilder GetTableOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdOption where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder(factory, ref tableOption);

			public void SetTableOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOption =>
				tableOption.SetBuilder(builder, this);

			public MemberProxy<TdOption> GetTableOptionSlot() => CreateMemberProxy(this, m => ref m.tableOption);
			#pragma warning restore 0618

			/// <summary>
			/// With an origin, the node is rebuilt via Copy using the flag and the current option.
			/// Otherwise TdEmit creates a new node that includes the builder's Comments, and an
			/// ArgumentNullException for a missing option becomes the missing-member exception.
			/// </summary>
			protected override TdCreateTableProperty BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(comma, tableOption.GetValue(), CopyTrackerToken);

				try
				{
					return TdEmit.Instance.CreateTableProperty(tableOption.GetValue(), comma, Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
