/*
 * Holds a DB2 typed-table option node with two optional children, a typed table hierarchy and a
 * typed element, each kept as an Option. Nodes come from the internal constructors, from the
 * Serializer, which writes and reads the two children in the same order, or from the Builder,
 * whose BuildImpl either copies an origin node or asks Db2Emit for a new one. GetSlot and
 * SlotCount expose the children by index to the base Compound. Copy and Replace make new nodes
 * through Db2Emit because both fields are readonly.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

namespace	Miberia.DB2.Sql.Ast
{
	public  class Db2TypedTableOption
         : Db2Compound
	{
		public  readonly Option<Db2TypedTableHierarchy> TableHierarchy;
		public  readonly Option<Db2TypedElement> TypedElement;

		/// <summary>
		/// Returned as the Key of the nested Serializer and not used anywhere else here.
		/// </summary>
		private const long uniqueKey = 639276723740503959L;

		[ExcludeFromCodeCoverage]

		private static bool MemberValidation()
		{
			string missing = null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2TypedTableOption must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		internal Db2TypedTableOption(Option<Db2TypedTableHierarchy> tableHierarchy, Option<Db2TypedElement> typedElement) : this(MemberValidation() ? tableHierarchy : default, typedElement, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2TypedTableOption(Option<Db2TypedTableHierarchy> tableHierarchy, Option<Db2TypedElement> typedElement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? tableHierarchy : default, typedElement) { }

		[ExcludeFromCodeCoverage]
		protected Db2TypedTableOption(Option<Db2TypedTableHierarchy> tableHierarchy,Option<Db2TypedElement> typedElement,int __filler)
			: base(0)
		{
			TableHierarchy = tableHierarchy;
			TypedElement = typedElement;
		}
		[ExcludeFromCodeCoverage]
		protected Db2TypedTableOption(ref LocationInfo locationInfo,Option<Db2TypedTableHierarchy> tableHierarchy,Option<Db2TypedElement> typedElement)
			: base(ref locationInfo, false)
		{
			TableHierarchy = tableHierarchy;
			TypedElement = typedElement;
		}
		[ExcludeFromCodeCoverage]
		protected Db2TypedTableOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2TypedTableOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Used by NodeFactory.CreateErrorNode for a location; passes true as isError, and both
		/// children keep their default Option values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2TypedTableOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2TypedTableOption(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.TypedTableOption; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0 : return TableHierarchy.Fill(ref slot);
			case 1 : return TypedElement.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}


		public const string NodeName = "TypedTableOption";
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2TypedTableOption, Db2TypedTableOption.Builder>
		{
			protected override Db2TypedTableOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TypedTableOption(ref location);
			}
			protected override Db2TypedTableOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TypedTableOption(text);
			}
			public override Builder CreateBuilder(Db2TypedTableOption node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2TypedTableOption, Db2TypedTableOption.Builder> Factory
		{
			// The factory is created on first access and that instance is returned on later calls.
			get { return factory ?? (factory = new Db2TypedTableOption.NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2TypedTableOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Children are written TableHierarchy first, then TypedElement, and CreateObject reads
			/// them back in that order through the filler constructor, which skips
			/// MemberValidation.
			/// </summary>
			protected override void WriteChildren(Db2TypedTableOption node, SerializerContext ctx)
			{
				node.TableHierarchy.Serialize(ctx);
				node.TypedElement.Serialize(ctx);
			}


			protected override Db2TypedTableOption CreateObject(SerializerContext ctx)
			{
				return new Db2TypedTableOption(Option<Db2TypedTableHierarchy>.Read(ctx), Option<Db2TypedElement>.Read(ctx), 0);
			}
		}


		/// <summary>
		/// A null argument keeps the current child, while a supplied Option replaces it, even one
		/// without a value; for example Copy(typedElement: x) reuses TableHierarchy and takes x.
		/// The new node is linked to this one through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public  Db2TypedTableOption Copy(Option<Db2TypedTableHierarchy>? tableHierarchy = null, Option<Db2TypedElement>? typedElement = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2TypedTableOption	result = Db2Emit.Instance.CreateTypedTableOption(tableHierarchy.HasValue ? tableHierarchy.Value : TableHierarchy, typedElement.HasValue ? typedElement.Value : TypedElement);
			TrackCopy(result, trackerTokenSource);
			return	result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateTypedTableOption(ctx.Apply<Db2TypedTableHierarchy>(this.TableHierarchy), ctx.Apply<Db2TypedElement>(this.TypedElement));
		}
		[ExcludeFromCodeCoverage]
		public new class Builder
		 : CompoundBuilder<Db2TypedTableOption>
		{
			/// <summary>
			/// Seeds the member slots from origin only for children that have a value, so an absent
			/// child leaves its slot unset.
			/// </summary>
			public Builder(Db2TypedTableOption origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.TableHierarchy.HasValue)
					{
						this.tableHierarchy.Value = origin.TableHierarchy.Value;
					}
					if (origin.TypedElement.HasValue)
					{
						this.typedElement.Value = origin.TypedElement.Value;
					}
				}
			}
			public override int TypeId { get { return Db2Constants.TypedTableOption; } }
			Member<Db2TypedTableHierarchy> tableHierarchy;
			public Db2TypedTableHierarchy TableHierarchy
			{
				get { return tableHierarchy.Value; }
				set { tableHierarchy.SetValue(value, this); }
			}

			public TBuilder	GetTableHierarchyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2TypedTableHierarchy where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by ref so the base GetBuilder can read and update this
				// builder's own tableHierarchy slot.
				return ((IBaseBuilder)this).GetBuilder<Db2TypedTableHierarchy, TNode, TBuilder>(factory, ref tableHierarchy);
			}
			public void	SetTableHierarchyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2TypedTableHierarchy
			{
				tableHierarchy.SetBuilder(builder, this);
			}
			public MemberProxy<Db2TypedTableHierarchy> GetTableHierarchySlot()
			{
				return CreateMemberProxy<Builder, Db2TypedTableHierarchy>(this, (Builder builder) => ref builder.tableHierarchy);
			}

			Member<Db2TypedElement> typedElement;
			public Db2TypedElement TypedElement
			{
				get { return typedElement.Value; }
				set { typedElement.SetValue(value, this); }
			}

			public TBuilder	GetTypedElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2TypedElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<Db2TypedElement, TNode, TBuilder>(factory, ref typedElement);
			}
			public void	SetTypedElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2TypedElement
			{
				typedElement.SetBuilder(builder, this);
			}
			public MemberProxy<Db2TypedElement> GetTypedElementSlot()
			{
				return CreateMemberProxy<Builder, Db2TypedElement>(this, (Builder builder) => ref builder.typedElement);
			}

			/// <summary>
			/// For each child a pending child builder wins over a directly set value. With an
			/// origin the result is a tracked Copy; otherwise Db2Emit builds a new node, and an
			/// ArgumentNullException from it is rethrown as a missing-member exception.
			/// </summary>
			protected override Db2TypedTableOption BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(Option.New<Db2TypedTableHierarchy>(tableHierarchy.Builder?.Build() ?? tableHierarchy.Value), Option.New<Db2TypedElement>(typedElement.Builder?.Build() ?? typedElement.Value), CopyTrackerToken);
				}
				else
				{
					try
					{
						return	Db2Emit.Instance.TypedTableOption(tableHierarchy.Builder?.Build() ?? tableHierarchy.Value, typedElement.Builder?.Build() ?? typedElement.Value);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
