/*
 * Represents a character-set clause as an immutable syntax node holding two keywords and a name.
 * The node has validating constructors, a factory created on first use, a serializer and a
 * builder. Copy, Replace and Builder.BuildImpl all produce new nodes through SqlEmit, while the
 * serializer rebuilds nodes through the unvalidated filler constructor. The three children keep
 * one order, Character, Set, Name, in GetSlot, WriteChildren and CreateObject, so any reordering
 * must be made in all three places.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public class SqlCharacterSet :
		SqlCompound,
		ISqlColumnDefinitionOption,
		ISqlOrderSensitiveOption
	{
		public readonly SqlKeyword Character;
		public readonly SqlKeyword Set;
		public readonly SqlName Name;

		public const string NodeName = "CharacterSet";

		private static SqlCharacterSet.NodeFactory factory;
		private const long uniqueKey = 639276723486223723L;

		/// <summary>
		/// A constructor initializer cannot contain statements, so MemberValidation runs inside the
		/// conditional. It either throws or returns true, which means character is always passed on
		/// unchanged to the filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCharacterSet(SqlKeyword character, SqlKeyword @set, SqlName name)
			: this((!SqlCharacterSet.MemberValidation(character, @set, name)) ? null : character, @set, name, 0)
		{
		}

		/// <summary>
		/// Checks the members in the order Character, Set, Name and throws ArgumentNullException
		/// named after the first null one. For example, if both character and name are null, the
		/// reported parameter is Character.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword character, SqlKeyword @set, SqlName name)
		{
			string text = (object)character == null ? "Character" : ((object)@set == null ? "Set" : ((object)name == null ? "Name" : null));
			if (text != null)
			{
				throw new ArgumentNullException(text, "SqlCharacterSet must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores the members without any null check. The unused int only separates this overload
		/// from the validating one, and base(0) gives the node no source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCharacterSet(SqlKeyword character, SqlKeyword @set, SqlName name, int __filler)
			: base(0)
		{
			this.Character = character;
			this.Set = @set;
			this.Name = name;
		}

		/// <summary>
		/// Runs the same validation as the plain constructor, then records the given source
		/// location through the base constructor with isError set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCharacterSet(SqlKeyword character, SqlKeyword @set, SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, (!SqlCharacterSet.MemberValidation(character, @set, name)) ? null : character, @set, name)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCharacterSet(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword character, SqlKeyword @set, SqlName name)
			: base(ref locationInfo, false)
		{
			this.Character = character;
			this.Set = @set;
			this.Name = name;
		}

		[ExcludeFromCodeCoverage]
		protected SqlCharacterSet(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text atoms. Character, Set and Name are never assigned
		/// here and stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCharacterSet(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Marks the node as an error at the given location. The member fields stay null, so code
		/// that reads them on an error node must expect null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCharacterSet(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCharacterSet(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

			[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.CharacterSet;
			}
		}

			/// <summary>
			/// Maps positions to children: 0 is Character, 1 is Set and 2 is Name. Any other index,
			/// including a negative one, throws ArgumentException. SlotCount must equal the number
			/// of cases.
			/// </summary>
			[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
			case 0:
								return slot.Fill(this.Character);
			case 1:
								return slot.Fill(this.Set);
			case 2:
								return slot.Fill(this.Name);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

			[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

			/// <summary>
			/// Creates the NodeFactory on first access and returns the cached instance on every
			/// later access.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlCharacterSet, SqlCharacterSet.Builder> Factory
		{
			get
			{
				return SqlCharacterSet.factory ?? (SqlCharacterSet.factory = new SqlCharacterSet.NodeFactory());
			}
		}

			/// <summary>
			/// Emits a new node that keeps Character and Set. A null name keeps the current Name,
			/// so Copy() duplicates the node and Copy(n) replaces only the name. TrackCopy then
			/// links the copy to this node using the optional token source.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public SqlCharacterSet Copy(SqlName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlCharacterSet sqlCharacterSet = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCharacterSet(this.Character, this.Set, name ?? this.Name);
			base.TrackCopy(sqlCharacterSet, trackerTokenSource);
			return sqlCharacterSet;
		}

			/// <summary>
			/// Runs the replacer context over each child in slot order and emits a new node from
			/// the results.
			/// </summary>
			[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCharacterSet(ctx.Apply<SqlKeyword>(this.Character), ctx.Apply<SqlKeyword>(this.Set), ctx.Apply<SqlName>(this.Name));
		}
		/// <summary>
		/// Supplies Factory with error nodes, built through the location or text constructors, and
		/// with builders seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private new class NodeFactory : Zenletia.Common.AST.Factory<SqlCharacterSet, SqlCharacterSet.Builder>
		{
			protected override SqlCharacterSet CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlCharacterSet(ref location);
			}

			protected override SqlCharacterSet CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlCharacterSet(text);
			}

			public override SqlCharacterSet.Builder CreateBuilder(SqlCharacterSet node)
			{
				return new SqlCharacterSet.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCharacterSet>
		{
			public override long Key
			{
				get
				{
					return 639276723486223723L;
				}
			}

			/// <summary>
			/// Writes the children in slot order. CreateObject reads them back in the same order
			/// because C# evaluates arguments left to right.
			/// </summary>
			protected override void WriteChildren(SqlCharacterSet node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Character);
				ctx.Write<SqlKeyword>(node.Set);
				ctx.Write<SqlName>(node.Name);
			}

			/// <summary>
			/// Uses the filler constructor, so a deserialized node is not checked for null members.
			/// </summary>
			protected override SqlCharacterSet CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlCharacterSet((SqlKeyword)((object)ctx.Read()), (SqlKeyword)((object)ctx.Read()), (SqlName)((object)ctx.Read()), 0);
			}
		}
		/// <summary>
		/// Only Name is editable. Character and Set are not builder members and are never set here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCharacterSet>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;

			public Builder(SqlCharacterSet origin = null)
				: base(origin)
			{
				// With an origin, Name starts from the origin's value and BuildImpl later copies
				// the origin instead of emitting a fresh node.
				if ((object)origin != null)
				{
					this.name.Value = origin.Name;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.CharacterSet;
				}
			}

			public SqlName Name
			{
				get
				{
					return this.name.Value;
				}
				set
				{
					// A null value throws before the member is touched.
					this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Passes the name field by reference, so the returned builder is bound to this
				// member.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
			{
				// The delegate returns a reference to the name field, letting the proxy read and
				// write the member in place.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlCharacterSet.Builder, SqlName>(this, delegate(SqlCharacterSet.Builder builder)
				{
					return ref builder.name;
				});
			}

			/// <summary>
			/// With an origin, the result is Origin.Copy with the current name value and
			/// copy-tracker token. Otherwise SqlEmit builds the node from the name and the
			/// collected comments, and an ArgumentNullException from that call is rethrown as the
			/// missing-member exception from the base builder.
			/// </summary>
			protected override SqlCharacterSet BuildImpl()
			{
				if ((object)base.Origin != null)
				{
					return base.Origin.Copy(this.name.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return Miberia.AnsiSql.AST.SqlEmit.Instance.CharacterSet(this.name.GetValue(), base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
