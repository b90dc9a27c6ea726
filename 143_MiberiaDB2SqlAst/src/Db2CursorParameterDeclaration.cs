namespace Miberia.DB2.Sql.Ast
{
    using static Db2Constants;

	using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;

	
	/// <summary>
	/// The abstract syntax tree node for cursor formal parameter declaration.
	/// </summary>
	
	public class Db2CursorParameterDeclaration
		: Db2Compound
	{
		/// <summary>
		/// The name of the parameter.
		/// </summary>
		public readonly SqlName ParameterName;
		/// <summary>
		/// The data type of the parameter.
		/// </summary>
		public readonly SqlDataType Type;
		/// <summary>
		/// The name of this node.
		/// </summary>
		public const string NodeName = "CursorParameterDeclaration";
		/// <summary>
		/// Filled lazily by the Factory property.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// The unique key for this class..
		/// </summary>
		private const long uniqueKey = 639276723740854699L;
		/// <summary>
		/// Constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal Db2CursorParameterDeclaration(
				SqlName parameterName,
				SqlDataType type)
			: this(MemberValidation(parameterName, type)? parameterName : default(SqlName),
				type, 0)
		{
		}
		
		/// <summary>
		/// Validates that no member is null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private static bool MemberValidation(
				SqlName parameterName,
				SqlDataType type)
		{
			// Name is checked before type, so when both are null the exception names
			// "ParameterName" only.
			string nullMemberName = parameterName == null ? "ParameterName":
				type == null ? "Type" :
				default(string);

			if (nullMemberName != null)
			{
				throw new System.ArgumentNullException(nullMemberName, "Db2CursorParameterDeclaration must not contain null members."
					);
			}

			// Always true when it returns; the bool result lets the check run inside the
			// constructor chain before the protected constructor assigns fields.
			return true;
		}

		/// <summary>
		/// Protected constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2CursorParameterDeclaration(
				SqlName parameterName,
				SqlDataType type,
				int __filler):
				base(0)
		{
			// No null check on this path; callers such as the serializer can store null members.
			this.ParameterName = parameterName;
			this.Type = type;
		}

		
		/// <summary>
		/// Constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal Db2CursorParameterDeclaration(
				SqlName parameterName,
				SqlDataType type,
				ref Zenletia.Common.AST.LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(parameterName, type)? parameterName : default(SqlName),
				type)
		{
		}
		
		/// <summary>
		/// Protected constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2CursorParameterDeclaration(
				ref LocationInfo locationInfo,
				SqlName parameterName,
				SqlDataType type):
				base(ref locationInfo, false)
		{
			// No null check on this path; the public route gets it from MemberValidation first.
			this.ParameterName = parameterName;
			this.Type = type;
		}

		/// <summary>
		/// Protected constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2CursorParameterDeclaration(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}


		/// <summary>
		/// Protected constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal Db2CursorParameterDeclaration(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Protected constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal Db2CursorParameterDeclaration(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		
		/// <summary>
		/// Protected constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2CursorParameterDeclaration(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// See <see cref="Compound.AstType"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			// Must match the builder's TypeId so built and parsed nodes report the same type.
			get { return CursorParameterDeclaration; }
		}
		
		/// <summary>
		/// See <see cref="Compound.GetSlot"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the name and slot 1 the type; this order matches SlotCount and the
			// serializer's write order.
			if (index == 0)
			{
				return slot.Fill(ParameterName);
			}
			if (index == 1)
			{
				return slot.Fill(Type);
			}
			// Only indexes 0 and 1 are valid; any other index, negative included, throws.
			throw new ArgumentException("Index out of bounds");
		}
		
		/// <summary>
		/// See <see cref="Compound.SlotCount"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			// Must stay equal to the number of indexes GetSlot accepts.
			get { return 2; }
		}
		
		/// <summary>
		/// The factory instance of the current node type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public static Zenletia.Common.AST.Factory<Db2CursorParameterDeclaration, Db2CursorParameterDeclaration.Builder> Factory
		{
			get
			{
				// Created on first use. Two threads racing here may each create a factory, and the
				// last assignment wins.
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Clones the current node but replacing the specified member values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public Db2CursorParameterDeclaration Copy(
				SqlName parameterName = null,
				SqlDataType type = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means "keep the current value", so Copy can never clear a member;
			// the new node goes through the emitter, not this instance's constructors.
			var result = Db2Emit.Instance.CreateCursorParameterDeclaration(
					parameterName ?? this.ParameterName,
					type ?? this.Type
				);
			// Links the copy to this node, using the caller's token source when one is given.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		
		/// <summary>
		/// See <see cref="Compound.Replace"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member is passed through the replacer context, and a new node is always built
			// even when neither member changes.
			return Db2Emit.Instance.CreateCursorParameterDeclaration(
					ctx.Apply<SqlName>(this.ParameterName),
					ctx.Apply<SqlDataType>(this.Type)
				);
		}
		
		
		/// <summary>
		/// The node factory of Db2CursorParameterDeclaration
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private class NodeFactory
			: Zenletia.Common.AST.Factory<Db2CursorParameterDeclaration, Db2CursorParameterDeclaration.Builder>
		{
			/// <summary>
			/// See <see cref="Factory{T,TB}.CreateErrorNode(ref LocationInfo)"/>.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			protected override Db2CursorParameterDeclaration CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				// The location-only constructor passes true for the base error flag, so this
				// yields an error node with both members null.
				return new Db2CursorParameterDeclaration(ref location);
			}
			
			/// <summary>
			/// See <see cref="Factory{T}.CreateErrorNode(Sequence{PlainAtom})"/>.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			protected override Db2CursorParameterDeclaration CreateErrorNode(
					Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				// Error node built from raw text; both members stay null.
				return new Db2CursorParameterDeclaration(text);
			}

			/// <summary>
			/// See <see cref="Factory{T,TB}.CreateBuilder(T)"/>.
			/// </summary>
			public override Db2CursorParameterDeclaration.Builder CreateBuilder(Db2CursorParameterDeclaration node)
			{
				return new Db2CursorParameterDeclaration.Builder(node);
			}

		}
		
		/// <summary>
		/// The serializer of Db2CursorParameterDeclaration
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Zenletia.Common.AST.Compound.CompoundSerializer<Db2CursorParameterDeclaration>
		{
			/// <summary>
			/// See <see cref="ISerializerDelegate.Key"/>.
			/// </summary>
			public override long Key
			{
				// Identifies this node type in serialized data. Changing it would break reading
				// data written with the old key.
				get { return Db2CursorParameterDeclaration.uniqueKey; }
			}
			
			/// <summary>
			/// See <see cref="ISerializerDelegate.WriteChildren"/>.
			/// </summary>
			protected override void WriteChildren(Db2CursorParameterDeclaration node, SerializerContext ctx)
			{
				// Name is written before type; CreateObject reads them back in this order.
				ctx.Write<SqlName>(node.ParameterName);
				ctx.Write<SqlDataType>(node.Type);
			}

			/// <summary>
			/// See <see cref="ISerializerDelegate.Get(SerializerContext, Type)"/>.
			/// </summary>
			protected override Db2CursorParameterDeclaration CreateObject(SerializerContext ctx)
			{
				// Reads run in the order WriteChildren wrote them, name first and then type.
				// Reordering either method alone swaps the members on load. This path skips
				// MemberValidation, so a null read back is stored as is.
				return new Db2CursorParameterDeclaration((SqlName)ctx.Read(), (SqlDataType)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Builder class for Db2CursorParameterDeclaration.
		/// </summary>
		/// <remarks>
		/// In the builder all the members can be null. 
		/// Only when calling <see cref="Build" /> will 
		/// the actual object instance be created.
		/// Alternatively, you can call <see cref="Builder.BuildLazy"/> 
		/// to have the actual instance lazily evaluated.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2CursorParameterDeclaration>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<SqlName> parameterName;
			private Zenletia.Common.AST.BaseBuilder.Member<SqlDataType> type;

			/// <summary>
			/// Constructor.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public Builder(Db2CursorParameterDeclaration origin = null): base(origin)
			{
				// A builder made from an existing node starts with that node's members, and
				// BuildImpl then copies the origin.
				if (origin != null)
				{
					this.parameterName.Value = origin.ParameterName;
					this.type.Value = origin.Type;
				}
			}

			/// <summary>
			/// See <see cref="AstBuilder.TypeId"/>
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public override int TypeId
			{
				// Must match AstType on the node.
				get { return Db2Constants.CursorParameterDeclaration; }
			}

			/// <summary>
			/// A builder for setting the <see cref="SqlName"/> value of <see cref="ParameterName"/>
			/// </summary>
			/// <remarks>
			/// See <see cref="BaseBuilder.GetBuilder{T,TBuilder}(IBuilderFactory{T,TBuilder},ref Member{T})"/>.
			/// </remarks>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public SqlName ParameterName
			{
				get { return this.parameterName.Value; }
				set {
					// Null is refused here, so a member can be cleared only by never setting it.
					this.parameterName.SetValue(
						value ?? throw new System.ArgumentNullException("value", "ParameterName value can't be null."),
						this
					);
				}
			}
			
			/// <summary>
			/// See <see cref="BaseBuilder.GetBuilder{T,TBuilder}(IBuilderFactory{T,TBuilder},ref Member{T})"/>.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public TBuilder GetParameterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Creates or reuses a child builder for the name member, so the name can be built
				// later in place.
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.parameterName);
			}
			
			/// <summary>
			/// See <see cref="BaseBuilder.SetBuilder{T}"/>.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public void SetParameterNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				// Replaces any value already set for the name with a builder that is evaluated
				// when this builder builds.
				this.parameterName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the <see cref="Zenletia.Common.AST.MemberProxy{T}"/> of <see cref="Miberia.AnsiSql.AST.SqlName"/> for <see cref="Db2CursorParameterDeclaration.ParameterName" />.
			/// </summary>
			/// <remarks>
			/// See <see cref="BaseBuilder.GetMemberProxy{T}(MemberAccessor{T}, string)"/>.
			/// </remarks>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetParameterNameSlot()
			{
				// The proxy reads and writes the name field by reference, so changes through it
				// affect this builder directly.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this,
						v => ref v.parameterName);
			}
			
			/// <summary>
			/// A builder for setting the <see cref="SqlDataType"/> value of <see cref="Type"/>
			/// </summary>
			/// <remarks>
			/// See <see cref="BaseBuilder.GetBuilder{T,TBuilder}(IBuilderFactory{T,TBuilder},ref Member{T})"/>.
			/// </remarks>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public SqlDataType Type
			{
				get { return this.type.Value; }
				set {
					// Same null rule as ParameterName.
					this.type.SetValue(
						value ?? throw new System.ArgumentNullException("value", "Type value can't be null."),
						this
					);
				}
			}
			
			/// <summary>
			/// See <see cref="BaseBuilder.GetBuilder{T,TBuilder}(IBuilderFactory{T,TBuilder},ref Member{T})"/>.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Works like GetParameterNameBuilder, but for the type member.
				return GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.type);
			}
			
			/// <summary>
			/// See <see cref="BaseBuilder.SetBuilder{T}"/>.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlDataType
			{
				// Replaces any value already set for the type with a builder that is evaluated
				// when this builder builds.
				this.type.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the <see cref="Zenletia.Common.AST.MemberProxy{T}"/> of <see cref="Miberia.AnsiSql.AST.SqlDataType"/> for <see cref="Db2CursorParameterDeclaration.Type" />.
			/// </summary>
			/// <remarks>
			/// See <see cref="BaseBuilder.GetMemberProxy{T}(MemberAccessor{T}, string)"/>.
			/// </remarks>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlDataType> GetTypeSlot()
			{
				// The proxy reads and writes the type field by reference, so changes through it
				// affect this builder directly.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this,
						v => ref v.type);
			}
			
			/// <summary>
			/// See <see cref="AstBuilder.BuildImpl"/>.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			protected override Db2CursorParameterDeclaration BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, the origin is copied rather than built fresh. Copy treats a
					// null argument as "keep the origin's value", so a member left unset keeps the
					// origin's value instead of raising a missing-member error.
					return this.Origin.Copy(parameterName.GetValue(), type.GetValue(), this.CopyTrackerToken);
				}
				
				try
				{
				// Without an origin, a member that was never set reaches the factory as null. The
				// resulting ArgumentNullException is turned into the builder's missing-member
				// exception, so callers see which part was not supplied.
				return Db2Emit.Instance.CursorParameterDeclaration(parameterName.GetValue(),
						type.GetValue()
					);
				}
				catch (System.ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
