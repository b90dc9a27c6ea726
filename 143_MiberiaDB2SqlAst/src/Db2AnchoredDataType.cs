/*
 * Defines an immutable syntax-tree node made of a required keyword, five optional keywords and a
 * required name, along with a nested builder for it. The node exposes its seven children as
 * ordered slots, rebuilds itself through Db2Emit when copied or replaced, and serializes its
 * children in the same order that they are read back. The builder records each optional keyword as
 * a nullable flag and the name as a member. It then either copies an origin node with those
 * overrides or emits a fresh node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using ThisNodeType = Miberia.DB2.Sql.Ast.Db2AnchoredDataType;
using BaseNodeType = Miberia.AnsiSql.AST.SqlDataType;



namespace Miberia.DB2.Sql.Ast
{
	[SuppressMessage("ReSharper", "JoinNullCheckWithUsage")]
	public partial class Db2AnchoredDataType : BaseNodeType 
	{
		/// <summary>
		/// ANCHOR and Name are required, and the internal constructors reject null for them; the
		/// five Option fields below may be empty.
		/// </summary>
		public readonly Db2Keyword ANCHOR;
		public readonly Option<SqlKeyword> Data;
		public readonly Option<SqlKeyword> Type;
		public readonly Option<SqlKeyword> To;
		public readonly Option<SqlKeyword> Row;
		public readonly Option<SqlKeyword> Of;
		public readonly SqlName Name;

		public const string NodeName = "AnchoredDataType";

		/// <summary>
		/// The static constructor reads Db2LanguageServices.InitToken, which forces that class's
		/// static initialization before any node of this type exists; each constructor reads this
		/// field as well.
		/// </summary>
		private static readonly Nil InitToken;

		static Db2AnchoredDataType()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// Every anchored type reports UserDefined, whatever name it refers to.
		/// </summary>
		public override SqlType Value
		{
			get { return SqlType.UserDefined; }
		}

		public override string GetName(NameFormat format)
		{
			// The format argument is ignored: the referenced name is always rendered in full form
			// after the literal "ANCHOR ", and the optional keywords never appear in the result.
			return "ANCHOR " + Name.GetName(NameFormat.Fullname);
		}

		#region Constructors

		/// <summary>
		/// Internal constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// <para>Thrown when one or more required arguments are null.</para>
		/// </exception>
		[ExcludeFromCodeCoverage]
		internal Db2AnchoredDataType(Db2Keyword aNCHOR, Option<SqlKeyword> data, Option<SqlKeyword> type, Option<SqlKeyword> to, Option<SqlKeyword> row, Option<SqlKeyword> of, SqlName name)
			: this(MemberValidation(aNCHOR, name) ? aNCHOR : null, data, type, to, row, of, name, 0)
		{
		}
		
		/// <summary>
		/// This either throws or returns true, so calling it in the constructor initializer
		/// validates the arguments before delegating; the null branch of that conditional is never
		/// taken. ANCHOR is checked first, so when both arguments are null the exception names
		/// ANCHOR.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword aNCHOR, SqlName name)
		{
			var entryValidation = 
				aNCHOR == null ? nameof(ANCHOR) : 
				name == null ? nameof(Name) : 
				null;
			if (entryValidation != null)
			{
				throw new ArgumentNullException(entryValidation, $"{nameof(Db2AnchoredDataType)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AnchoredDataType(Db2Keyword aNCHOR, Option<SqlKeyword> data, Option<SqlKeyword> type, Option<SqlKeyword> to, Option<SqlKeyword> row, Option<SqlKeyword> of, SqlName name, int __filler)
										   : base(0)
		{
			_ = InitToken;
			// This constructor assigns members without any null check; the serializer's
			// CreateObject uses it, so deserialized nodes bypass MemberValidation.
			ANCHOR = aNCHOR;
			Data = data;
			Type = type;
			To = to;
			Row = row;
			Of = of;
			Name = name;
		}
		
		/// <summary>
		/// Internal constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// <para>Thrown when one or more required arguments are null.</para>
		/// </exception>
		[ExcludeFromCodeCoverage]
		internal Db2AnchoredDataType(Db2Keyword aNCHOR, Option<SqlKeyword> data, Option<SqlKeyword> type, Option<SqlKeyword> to, Option<SqlKeyword> row, Option<SqlKeyword> of, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(aNCHOR, name) ? aNCHOR : null, data, type, to, row, of, name)
		{
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AnchoredDataType(ref LocationInfo locationInfo, Db2Keyword aNCHOR, Option<SqlKeyword> data, Option<SqlKeyword> type, Option<SqlKeyword> to, Option<SqlKeyword> row, Option<SqlKeyword> of, SqlName name)
										   : base(ref locationInfo, isError: false)
		{
			// Same assignments as the filler constructor, but the base receives the source
			// location and is marked as not an error.
			_ = InitToken;
			ANCHOR = aNCHOR;
			Data = data;
			Type = type;
			To = to;
			Row = row;
			Of = of;
			Name = name;
		}
		
		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AnchoredDataType(ref LocationInfo locationInfo, bool isError)
										   : base(ref locationInfo, isError)
		{
			// Error-node constructors assign no members, so ANCHOR and Name remain null on such
			// nodes.
			_ = InitToken;
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AnchoredDataType(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AnchoredDataType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Passing true to the base marks this location-only node as an error node.
			_ = InitToken;
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AnchoredDataType(PlainAtom node)
										   : base(node)
		{
			_ = InitToken;
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets the node type identifier for the current node instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.AnchoredDataType; }
		}
		#endregion
		
		/// <summary>
		/// Maps slot indices to children in source order: 0 ANCHOR, 1 to 5 the optional keywords,
		/// and 6 Name. Optional members fill the slot through Option.Fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(ANCHOR);
				case 1: return Data.Fill(ref slot);
				case 2: return Type.Fill(ref slot);
				case 3: return To.Fill(ref slot);
				case 4: return Row.Fill(ref slot);
				case 5: return Of.Fill(ref slot);
				case 6: return slot.Fill(Name);
				// Any index outside 0 to 6 throws.
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must stay equal to the number of cases handled by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 7; } } 
		
		#region Node Factory
		
		/// <summary>
		/// Creates error nodes from either a location or raw text, and creates builders seeded from
		/// an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<ThisNodeType, ThisNodeType.Builder>
		{
			protected override ThisNodeType CreateErrorNode(ref LocationInfo location)
			{
				return new ThisNodeType(ref location);
			}

			protected override ThisNodeType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new ThisNodeType(text);
			}
			
			public override ThisNodeType.Builder CreateBuilder(ThisNodeType node)
			{
				return new ThisNodeType.Builder(node);
			}
		}

		private static ThisNodeType.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<ThisNodeType, ThisNodeType.Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		#endregion

		#region Copying

		/// <summary>
		/// Returns a deep copy of this node.
		/// </summary>
		/// <returns>A deep copy of this node that does not have any parent.</returns>
		[ExcludeFromCodeCoverage]
		public ThisNodeType Copy(bool? data = null, bool? type = null, bool? to = null, bool? row = null, bool? of = null, SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For each bool? argument, null keeps the current keyword, true substitutes the
			// standard keyword, and false empties it. For example, Copy(row: false) on a node that
			// has ROW yields a node without ROW and with the other members unchanged. ANCHOR is
			// always reused, and a null name keeps Name.
			var copy = Db2Emit.Instance.CreateAnchoredDataType(ANCHOR, data.HasValue ? data.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Data : Option.Empty : Data, type.HasValue ? type.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Type : Option.Empty : Type, to.HasValue ? to.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.To : Option.Empty : To, row.HasValue ? row.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Row : Option.Empty : Row, of.HasValue ? of.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Of : Option.Empty : Of, name ?? Name);
			// Registers the new node with the tracker token source so that the copy can be related
			// back to this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the required ones, passes through the replacer context before
			// the node is re-emitted.
			return Db2Emit.Instance.CreateAnchoredDataType(ctx.Apply(this.ANCHOR), ctx.Apply(this.Data), ctx.Apply(this.Type), ctx.Apply(this.To), ctx.Apply(this.Row), ctx.Apply(this.Of), ctx.Apply(this.Name));
		}
		#endregion

		#region Language Services

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return Db2LanguageServices.Instance; }
		}
		#endregion
		
		#region Serialization
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, and identified by uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<ThisNodeType>
		{
			/// <summary>
			/// Gets the unique key identifier that identifies the serialized data of this node serializer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here (ANCHOR, Data, Type, To, Row, Of, Name) must match the read
			/// order in CreateObject.
			/// </summary>
			protected override void WriteChildren(ThisNodeType node, SerializerContext ctx)
			{
				ctx.Write(node.ANCHOR);
				node.Data.Serialize(ctx);
				node.Type.Serialize(ctx);
				node.To.Serialize(ctx);
				node.Row.Serialize(ctx);
				node.Of.Serialize(ctx);
				ctx.Write(node.Name);
			}
			
			protected override ThisNodeType CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order they were written and uses the filler
				// constructor, so no null validation runs.
				return new ThisNodeType((Db2Keyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Provides the unique identification key for this class.
		/// </summary>
		private const long uniqueKey = 639276723740268809L;
		#endregion
	}

	/// <summary>The builder class for <see cref="ThisNodeType" />.</summary>
	public partial class Db2AnchoredDataType
	{
		/// <summary>Builder for creating <see cref="Db2AnchoredDataType" /> nodes.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AnchoredDataType>
		{
			/// <summary>
			/// The flags are passed unchanged to Copy or Emit. Null means no override, true means
			/// include the keyword, and false means omit it.
			/// </summary>
			private bool? data;
			private bool? type;
			private bool? to;
			private bool? row;
			private bool? of;
			private Member<SqlName> name;

			public Builder(Db2AnchoredDataType origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only keywords that are present are recorded, as true. An absent keyword
					// leaves its flag null rather than false, and Copy then keeps the origin's
					// empty Option, so the result is the same.
					if (origin.Data.HasValue) {
						data = origin.Data.HasValue;
					}
					if (origin.Type.HasValue) {
						type = origin.Type.HasValue;
					}
					if (origin.To.HasValue) {
						to = origin.To.HasValue;
					}
					if (origin.Row.HasValue) {
						row = origin.Row.HasValue;
					}
					if (origin.Of.HasValue) {
						of = origin.Of.HasValue;
					}
					// The origin's name is stored directly without going through the Name setter.
					name.Value = origin.Name; 
				}
			}
			
			public override int TypeId { get { return Db2Constants.AnchoredDataType; } }

			public bool? Data
			{
				get { return data; }
				set 
				{ 
					data = value;
					// Each setter marks the builder as modified after storing the flag.
					SetModified();
				}
			}

			public bool? Type
			{
				get { return type; }
				set 
				{ 
					type = value;
					SetModified();
				}
			}

			public bool? To
			{
				get { return to; }
				set 
				{ 
					to = value;
					SetModified();
				}
			}

			public bool? Row
			{
				get { return row; }
				set 
				{ 
					row = value;
					SetModified();
				}
			}

			public bool? Of
			{
				get { return of; }
				set 
				{ 
					of = value;
					SetModified();
				}
			}

			

			public SqlName Name
			{
				get { return name.Value; }
				// Null is rejected eagerly here, instead of waiting for BuildImpl to fail.
				set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
			
			#region Member Builder Methods
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				// Obtains or creates a sub-builder for the name through the given factory, working
				// on the name field by reference.
				return GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName 
			{
				// Replaces the name member with a nested builder that is resolved when this
				// builder builds.
				this.name.SetBuilder(builder, this);
			}

			/// <summary>
			/// Creates a proxy object that encapsulates the child node assigned to <see cref="Name"/>.
			/// </summary>
			/// <returns>
			/// The child node assigned to the <see cref="Name"/>, if any, encapsulated in a proxy object, or <b>null</b> if 
			/// there's no child assigned.
			/// </returns>
			public MemberProxy<SqlName> GetNameSlot() 
			{
				// The ref-returning lambda lets the proxy read and write this builder's name field
				// directly.
				return CreateMemberProxy<ThisNodeType.Builder, SqlName>(this, builder => ref builder.name);
			}
			#endregion
					
			protected override ThisNodeType BuildImpl()
			{
				// When an origin exists, the node is rebuilt by Copy, so unset flags keep the
				// origin's keywords and ANCHOR is taken from the origin.
				if (Origin != null)
					return Origin.Copy(	
							data: data, 
							type: type, 
							to: to, 
							row: row, 
							of: of, 
							name: name.GetValue(), 
							trackerTokenSource: CopyTrackerToken);
				try
				{
					// Without an origin, a new node is emitted from the name and flags, and the
					// builder's comments are attached.
					return Db2Emit.Instance.AnchoredDataType(name.GetValue(), data, type, to, row, of, comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException here signals a required member that was never set,
					// such as the name; it is converted into the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
