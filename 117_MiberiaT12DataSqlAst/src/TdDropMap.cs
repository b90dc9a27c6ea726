using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// <para><b>Grammar: DROP MAP</b></para>
	/// <para>Defines a class corresponding to the DropMap AST node.</para>
	/// <para>Supporting types exposed by this node: </para>
	/// <para /><para>This class is a compound element with 3 children:</para><para>  0: <see cref="Drop"/> (<see cref="SqlKeyword"/>!)</para><para>  1: <see cref="Map"/> (<see cref="SqlKeyword"/>!)</para><para>  2: <see cref="Name"/> (<see cref="SqlName"/>!)</para><para /><para><b>BNF:</b></para><blockquote><pre>DropMap ::= <i>t</i>DROP <i>t</i>MAP !SqlName</pre></blockquote>
	/// </summary>
	public class TdDropMap
		: SqlDataDefinitionLanguage
		, IT12DataAst
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Map;
		public readonly SqlName Name;

		public const string NodeName = "DropMap";

		private static readonly Nil InitToken;

		/// <summary>
		/// Initializes a new instance of the TdDropMap class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropMap(
			SqlKeyword drop,
			SqlKeyword map,
			SqlName name)
			: this(MemberValidation(drop, map, name) ? drop : null, map, name, 0)
		{
		}

		/// <summary>
		/// Runs inside the public constructors' chained call so that null members are rejected
		/// before the base constructor runs. It either throws or returns true, so the "? drop :
		/// null" branch passes drop through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword drop,
			SqlKeyword map,
			SqlName name)
		{
			// Reports only the first null member, in child order: Drop, then Map, then Name.
			string argumentName =
                 drop == null ? "Drop" :
                 map == null ? "Map" :
                 name == null ? "Name" :
				 null;

			if (argumentName != null)
			{
				throw new ArgumentNullException(argumentName, "TdDropMap must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropMap(
			SqlKeyword drop,
			SqlKeyword map,
			SqlName name,
			int __filler) : base(0)
		{
			// The read ties every constructor to the static field that the static constructor
			// assigns from TdLanguageServices.InitToken.
			_ = InitToken; // must not be removed

			// This constructor does no null check. The serializer reaches it directly, so
			// deserialized members are stored exactly as they were read.
			this.Drop = drop;
			this.Map = map;
			this.Name = name;
		}

		/// <summary>
		/// Initializes a new instance of the TdDropMap class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropMap(
			SqlKeyword drop,
			SqlKeyword map,
			SqlName name,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, map, name) ? drop : null, map, name)
		{
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropMap(
			ref LocationInfo locationInfo,
			SqlKeyword drop,
			SqlKeyword map,
			SqlName name) : base(ref locationInfo, false)
		{
			_ = InitToken; // must not be removed

			this.Drop = drop;
			this.Map = map;
			this.Name = name;
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropMap(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// Error and text constructors leave Drop, Map and Name null, so code that reads these
			// fields must allow for error nodes.
			_ = InitToken; // must not be removed
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdDropMap(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken; // must not be removed
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdDropMap(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken; // must not be removed
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropMap(PlainAtom node) : base(node)
		{
			_ = InitToken; // must not be removed
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DropMap;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The indices must follow the BNF child order and stay in step with SlotCount (3).
			switch (index)
			{
				case 0: return slot.Fill(this.Drop);
				case 1: return slot.Fill(this.Map);
				case 2: return slot.Fill(this.Name);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdDropMap, TdDropMap.Builder>
		{
			protected override TdDropMap CreateErrorNode(
				ref LocationInfo location)
			{
				return new TdDropMap(ref location);
			}

			protected override TdDropMap CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new TdDropMap(text);
			}

			public override TdDropMap.Builder CreateBuilder(TdDropMap node)
			{
				return new TdDropMap.Builder(node);
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdDropMap, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null name keeps this node's Name. Drop and Map are always carried over from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdDropMap Copy(
			SqlName name = default(SqlName),
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			TdDropMap copy = TdEmit.Instance.CreateDropMap(
				this.Drop,
				this.Map,
                 name != null ? name : this.Name);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer in slot order, and a new node is emitted
			// instead of this one being modified.
			return TdEmit.Instance.CreateDropMap(
                ctx.Apply<SqlKeyword>(this.Drop),
                ctx.Apply<SqlKeyword>(this.Map),
                ctx.Apply<SqlName>(this.Name));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<TdDropMap>
		{
			/// <summary>
			/// This key identifies the node type in serialized data, so changing it makes
			/// previously written data unreadable as TdDropMap.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(
				TdDropMap node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Drop);
				ctx.Write<SqlKeyword>(node.Map);
				ctx.Write<SqlName>(node.Name);
			}

			/// <summary>
			/// The reads must happen in the same order as the writes in WriteChildren: Drop, Map,
			/// Name.
			/// </summary>
			protected override TdDropMap CreateObject(SerializerContext ctx)
			{
				return new TdDropMap(
					(SqlKeyword) ctx.Read(),
					(SqlKeyword) ctx.Read(),
					(SqlName) ctx.Read(),
					0);
			}
		}

		private const long uniqueKey = 639276723624019932L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdDropMap>
		{
			/// <summary>
			/// Only Name can be edited through the builder. The keywords come from the origin or
			/// from TdEmit.
			/// </summary>
			private Member<SqlName> name;

			public Builder(TdDropMap origin = default(TdDropMap)) : base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
				}
			}

			public override int TypeId => TdConstants.DropMap;

			public SqlName Name
			{
				get => this.name.Value;
				set
				{
					this.name.SetValue(
						value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."),
						this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, _ => ref _.name);
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy so that the origin's keywords are
			/// kept and the copy is tracked.
			/// </summary>
			protected override TdDropMap BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.name.GetValue(),
						this.CopyTrackerToken);
				}

				try
				{
					return TdEmit.Instance.DropMap(
						this.name.GetValue(),
						this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}

		static TdDropMap()
		{
			InitToken = TdLanguageServices.InitToken;
		}
	}
}
