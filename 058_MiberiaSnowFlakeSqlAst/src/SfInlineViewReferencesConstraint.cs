/*
 * Models a Snowflake inline view constraint of the form REFERENCES table, with an optional
 * parenthesized column name and optional constraint properties, as an immutable syntax-tree node.
 * The leading optional CONSTRAINT keyword and constraint name are held by the base
 * SfInlineViewConstraint. Nodes come from SfEmit, from the nested Builder, from Copy and Replace,
 * or from the Serializer. The internal constructors reject a null REFERENCES keyword or table name
 * before any field is set. The member order set by the After attributes is repeated in GetSlot,
 * Replace, WriteChildren and CreateObject, so those four must change together. Error nodes come
 * from NodeFactory and carry only a location or raw text.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfInlineViewReferencesConstraint : global::Miberia.SnowFlake.Sql.Ast.SfInlineViewConstraint 
	{
		/// <summary>
		/// Each After attribute names the member that comes just before this one. Together they
		/// chain ConstraintName, References, TableName, Lpar, ColumnName, Rpar and Properties into
		/// the order in which the clause is written.
		/// </summary>
		[global::Zenletia.Common.AST.Compound.AfterAttribute("ConstraintName")]
		public readonly global::Miberia.AnsiSql.AST.SqlKeyword References;
		[global::Zenletia.Common.AST.Compound.AfterAttribute("References")]
		public readonly global::Miberia.AnsiSql.AST.SqlName TableName;
		[global::Zenletia.Common.AST.Compound.AfterAttribute("TableName")]
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
		[global::Zenletia.Common.AST.Compound.AfterAttribute("Lpar")]
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> ColumnName;
		[global::Zenletia.Common.AST.Compound.AfterAttribute("ColumnName")]
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlPunctuator> Rpar;
		[global::Zenletia.Common.AST.Compound.AfterAttribute("Rpar")]
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties> Properties;

		/// <summary>
		/// Returned by Serializer.Key as the identifier of this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276724022847975L;

		/// <summary>
		/// Returns true or throws, which lets it sit inside a constructor-initializer expression
		/// and run before the chained constructor assigns anything. References is checked before
		/// tableName, so when both are null the exception names References.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Miberia.AnsiSql.AST.SqlKeyword references,
			Miberia.AnsiSql.AST.SqlName tableName)
		{
			// The chained conditional stops at the first null member, leaving name null only when
			// both mandatory members are present.
			var name =
                 references == null ? nameof(References) :
                 tableName == null ? nameof(TableName) :
                 null;
			if (name != null)
				throw new global::System.ArgumentNullException(name, "SfInlineViewReferencesConstraint must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfInlineViewReferencesConstraint(global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> constraint, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> constraintName, Miberia.AnsiSql.AST.SqlKeyword references, Miberia.AnsiSql.AST.SqlName tableName, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> columnName, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, global::Zenletia.Common.AST.Option<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties> properties) : this(MemberValidation(references, tableName) ? constraint : default, constraintName, references, tableName, lpar, columnName, rpar, properties, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfInlineViewReferencesConstraint(global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> constraint, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> constraintName, Miberia.AnsiSql.AST.SqlKeyword references, Miberia.AnsiSql.AST.SqlName tableName, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> columnName, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, global::Zenletia.Common.AST.Option<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties> properties, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(references, tableName) ? constraint : default, constraintName, references, tableName, lpar, columnName, rpar, properties) { }

		/// <summary>
		/// Assigns members with no null checks of its own. It is reached from the first internal
		/// constructor after validation, and directly from Serializer.CreateObject.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfInlineViewReferencesConstraint(
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> constraint, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> constraintName, 
			Miberia.AnsiSql.AST.SqlKeyword references, 
			Miberia.AnsiSql.AST.SqlName tableName, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> columnName, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, 
			global::Zenletia.Common.AST.Option<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties> properties, int __filler)
			:base(constraint, constraintName, 0)
		{

		    this.References = references;
		    this.TableName = tableName;
		    this.Lpar = lpar;
		    this.ColumnName = columnName;
		    this.Rpar = rpar;
		    this.Properties = properties;
		}

		/// <summary>
		/// Does the same member assignment as the __filler overload, but hands the source location
		/// to the base along with the keyword and the name.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfInlineViewReferencesConstraint(
			ref global::Zenletia.Common.AST.LocationInfo locationInfo, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> constraint, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> constraintName, 
			Miberia.AnsiSql.AST.SqlKeyword references, 
			Miberia.AnsiSql.AST.SqlName tableName, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> columnName, 
			global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, 
			global::Zenletia.Common.AST.Option<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties> properties)
			:base(ref locationInfo, constraint, constraintName)
		{

		    this.References = references;
		    this.TableName = tableName;
		    this.Lpar = lpar;
		    this.ColumnName = columnName;
		    this.Rpar = rpar;
		    this.Properties = properties;
		}

		/// <summary>
		/// Builds an error node. Its own members keep their defaults: null for References and
		/// TableName, and default Option values for the rest.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfInlineViewReferencesConstraint(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{

		}

		/// <summary>
		/// Builds an error node from a run of raw text atoms. NodeFactory uses it when content
		/// could not be parsed into this shape.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfInlineViewReferencesConstraint(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			:base(text)
		{

		}

		/// <summary>
		/// Builds an error node at a location, with the error flag passed to the base as true.
		/// NodeFactory.CreateErrorNode(ref location) calls it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfInlineViewReferencesConstraint(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{

		}

		/// <summary>
		/// Wraps a single plain atom through the base. Like the other error constructors, it leaves
		/// this class's members at their defaults.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfInlineViewReferencesConstraint(global::Zenletia.Common.AST.PlainAtom node)
			:base(node)
		{

		}

		/// <inheritdoc cref="Zenletia.Common.AST.IAstNode.AstType" />
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// The same constant that Builder.TypeId returns, so a node and its builder report one
			// type id.
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			get { return global::Miberia.SnowFlake.Sql.Ast.SfConstants.InlineViewReferencesConstraint; }
		}

		/// <inheritdoc />
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			// Maps child indexes 0 to 7 to members in the order they are written. For example,
			// index 3 yields TableName and index 7 yields Properties. Option members fill the slot
			// themselves, so an absent one can report that nothing is there. Mandatory members go
			// through slot.Fill directly.
			switch (index)
			{
				case 0: return this.Constraint.Fill(ref slot);
				case 1: return this.ConstraintName.Fill(ref slot);
				case 2: return slot.Fill(this.References);
				// The cast to ICompound decides which overload of slot.Fill the call resolves to.
				case 3: return slot.Fill((global::Zenletia.Common.AST.ICompound)this.TableName);
				case 4: return this.Lpar.Fill(ref slot);
				case 5: return this.ColumnName.Fill(ref slot);
				case 6: return this.Rpar.Fill(ref slot);
				case 7: return this.Properties.Fill(ref slot);
				// Any index outside 0 to 7, including a negative one, ends here.
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		/// <inheritdoc />
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases handled in GetSlot. Adding a member means changing
			// both.
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			get { return 8; }
		}

		public const string NodeName = "InlineViewReferencesConstraint";

		/// <summary>
		/// Cache behind the Factory property, filled on first access.
		/// </summary>
		private static SfInlineViewReferencesConstraint.NodeFactory factory;

		/// <inheritdoc cref="Zenletia.Common.AST.IAstNode.Factory" />
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new global::Zenletia.Common.AST.Factory<SfInlineViewReferencesConstraint, SfInlineViewReferencesConstraint.Builder> Factory
		{
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			get { return factory ?? (factory = new SfInlineViewReferencesConstraint.NodeFactory()); }
		}

		/// <summary>
		/// Implements the base-level copy hook. Only the base members can be changed through it,
		/// and every REFERENCES-specific member is carried over from this node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SfInlineViewConstraint CopyInlineViewConstraint(bool? constraint = null,
			global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>? constraintName = null,
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return this.Copy(
				constraint: constraint,
				constraintName: constraintName,
				trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps the current value. The bool? parameters for Constraint, Lpar and
		/// Rpar mean something else: true inserts a fresh token and false removes it. References
		/// cannot be passed in and is always reused. A null tableName keeps the existing table, so
		/// the table can never be cleared.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfInlineViewReferencesConstraint Copy(
			bool? constraint = null,
			global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>? constraintName = null,
			Miberia.AnsiSql.AST.SqlName tableName = null,
			bool? lpar = null,
			global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>? columnName = null,
			bool? rpar = null,
			global::Zenletia.Common.AST.Option<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties>? properties = null, 
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Worked case: Copy(lpar: false, columnName: an empty option, rpar: false) drops the
			// parenthesized column. The table, the properties and the CONSTRAINT part stay as they
			// were.
			var copiedNode = SfEmit.Instance.CreateInlineViewReferencesConstraint((constraint == null) ? this.Constraint : (constraint.Value ? (Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Constraint : global::Zenletia.Common.AST.Option.Empty), constraintName ?? this.ConstraintName, this.References, tableName ?? this.TableName, (lpar == null) ? this.Lpar : (lpar.Value ? (Miberia.AnsiSql.AST.SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Lpar : global::Zenletia.Common.AST.Option.Empty), columnName ?? this.ColumnName, (rpar == null) ? this.Rpar : (rpar.Value ? (Miberia.AnsiSql.AST.SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Rpar : global::Zenletia.Common.AST.Option.Empty), properties ?? this.Properties);
			// The new node and the optional token source are handed to TrackCopy before the copy
			// is returned. The token source defaults to null.
			this.TrackCopy(copiedNode, trackerTokenSource);
			return copiedNode;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each member passes through ctx.Apply in slot order, and SfEmit builds a fresh node
			// from the results. Unlike Copy, References also goes through the context, so a
			// replacer can swap that keyword too.
			return SfEmit.Instance.CreateInlineViewReferencesConstraint(
				ctx.Apply(this.Constraint)
				, ctx.Apply(this.ConstraintName)
				, ctx.Apply(this.References)
				, ctx.Apply(this.TableName)
				, ctx.Apply(this.Lpar)
				, ctx.Apply(this.ColumnName)
				, ctx.Apply(this.Rpar)
				, ctx.Apply(this.Properties)
			);
		}


		/// <summary>
		/// Gives the generic Factory base its error nodes and its builders for this node type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<SfInlineViewReferencesConstraint, SfInlineViewReferencesConstraint.Builder>
		{
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override SfInlineViewReferencesConstraint CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
				// Uses the location constructor, which marks the node as an error.
				return new SfInlineViewReferencesConstraint(ref location);
			}

			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override SfInlineViewReferencesConstraint CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				// Keeps the unparsed text inside the error node.
				return new SfInlineViewReferencesConstraint(text);
			}

			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override SfInlineViewReferencesConstraint.Builder CreateBuilder(SfInlineViewReferencesConstraint node)
			{
				// The builder starts from the given node's state. A null node gives an empty
				// builder.
				return new SfInlineViewReferencesConstraint.Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute registers this type as an ISerializerDelegate, so a composition
		/// container can find it without a direct reference.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SfInlineViewReferencesConstraint>
		{
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override long Key
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return uniqueKey; }
			}

			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override void WriteChildren(SfInlineViewReferencesConstraint node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{

				// The write order must match the read order in CreateObject. Options serialize
				// themselves. References and TableName are written as plain required nodes.
				node.Constraint.Serialize(ctx);
				node.ConstraintName.Serialize(ctx);
				ctx.Write(node.References);
				ctx.Write(node.TableName);
				node.Lpar.Serialize(ctx);
				node.ColumnName.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.Properties.Serialize(ctx);

			}

			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override SfInlineViewReferencesConstraint CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads back in exactly the order WriteChildren wrote, casting the two required
				// nodes. The trailing 0 selects the __filler constructor, so MemberValidation is
				// not run on this path.
				return new SfInlineViewReferencesConstraint(
					global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 
					global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>.Read(ctx), 
					(global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
					(global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), 
					global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 
					global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>.Read(ctx), 
					global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 
					global::Zenletia.Common.AST.Option<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties>.Read(ctx), 
					0);
			}
		}

		/// <summary>
		/// A mutable builder. It either starts empty or is seeded from an origin node. BuildImpl
		/// then copies the origin with the changes applied, or emits a brand-new node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]			
		public class Builder:global::Zenletia.Common.AST.CompoundBuilder<SfInlineViewReferencesConstraint> 
		{
			/// <summary>
			/// Constraint, Lpar and Rpar are stored as bool? flags with the same meaning as in
			/// Copy. Null means unchanged, true means insert the token, and false means remove it.
			/// </summary>
			private bool? constraint;
			/// <summary>
			/// Each Member field holds either a finished node value or a nested builder. In
			/// BuildImpl the nested builder wins over the stored value.
			/// </summary>
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> constraintName;
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> tableName;
			private bool? lpar;
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> columnName;
			private bool? rpar;
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties> properties;

			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public Builder(SfInlineViewReferencesConstraint origin = null)
				: base(origin)
			{
				// Flags are set only when the origin has the token. An absent token therefore
				// stays null rather than false, and BuildImpl's Copy call then keeps the origin's
				// absent value.
				if (origin != null)
				{
					if (origin.Constraint.HasValue)
						this.constraint = origin.Constraint.HasValue;
					if (origin.ConstraintName.HasValue)
						this.constraintName.Value = origin.ConstraintName.Value;
					// TableName is copied unconditionally because it is mandatory and is never
					// absent on a valid origin.
					this.tableName.Value = origin.TableName;
					if (origin.Lpar.HasValue)
						this.lpar = origin.Lpar.HasValue;
					if (origin.ColumnName.HasValue)
						this.columnName.Value = origin.ColumnName.Value;
					if (origin.Rpar.HasValue)
						this.rpar = origin.Rpar.HasValue;
					if (origin.Properties.HasValue)
						this.properties.Value = origin.Properties.Value;
				}
			}

			/// <inheritdoc cref="Zenletia.Common.AST.Builders.IAstNodeBuilder.TypeId" />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return SfConstants.InlineViewReferencesConstraint; }
			}

			/// <summary>
			///  Gets or sets the value of <see cref="SfInlineViewReferencesConstraint.Constraint" />.
			///  <para/>
			///  If the node under construction is initialized using another node, this field will be populated following the state of the current value in <see cref="SfInlineViewReferencesConstraint.Constraint" />.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public bool? Constraint
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return this.constraint; }
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set
				{
					this.constraint = value;
					// Marks the builder as changed after the flag is stored.
					this.SetModified();
				}
			}

			/// <summary>
			///  Gets or sets the value of <see cref="SfInlineViewReferencesConstraint.ConstraintName" />.
			///  <para/>
			///  If the node under construction is initialized using another node, this field will be populated following the state of the current value in <see cref="SfInlineViewReferencesConstraint.ConstraintName" />.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Miberia.AnsiSql.AST.SqlName ConstraintName
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return this.constraintName.Value; }
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set { this.constraintName.SetValue(value, this); }
			}

			/// <summary>
			///  Returns the builder from the current value in <see cref="SfInlineViewReferencesConstraint.ConstraintName" /> of <see cref="SfInlineViewReferencesConstraint.Builder.ConstraintName" />.
			/// </summary>
			public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode :global::Miberia.AnsiSql.AST.SqlName
				where TBuilder :global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Passes the field by ref so that a builder created from the current value can be
				// stored back into the member.
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.constraintName);
			}

			/// <summary>
			///  Sets the value of <see cref="SfInlineViewReferencesConstraint.Builder.ConstraintName" /> in the current builder.
			/// </summary>
			public void SetConstraintNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				// Stores a nested builder in the member. BuildImpl builds it later and prefers its
				// result over any plain value.
				this.constraintName.SetBuilder(builder, this);
			}

			/// <summary>
			///  Returns a <see cref="global::Zenletia.Common.AST.MemberProxy{T}" /> that provides access to the member <see cref="SfInlineViewReferencesConstraint.ConstraintName" />.
			/// </summary>
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetConstraintNameSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's field in
				// place instead of working on a copy.
				return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.constraintName);
			}

			/// <summary>
			///  Gets or sets the value of <see cref="SfInlineViewReferencesConstraint.TableName" />.
			///  <para/>
			///  If the node under construction is initialized using another node, this field will be populated following the state of the current value in <see cref="SfInlineViewReferencesConstraint.TableName" />.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Miberia.AnsiSql.AST.SqlName TableName
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return this.tableName.Value; }
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set
				{ 
					// Null is rejected at once, with the property name in the message. The
					// ConstraintName, ColumnName and Properties setters accept null.
					this.tableName.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), nameof(TableName) + " value can't be null."), this); 
				}
			}

			/// <summary>
			///  Returns the builder from the current value in <see cref="SfInlineViewReferencesConstraint.TableName" /> of <see cref="SfInlineViewReferencesConstraint.Builder.TableName" />.
			/// </summary>
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode :global::Miberia.AnsiSql.AST.SqlName
				where TBuilder :global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Works like the other Get…Builder methods, but on the mandatory table name field.
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.tableName);
			}

			/// <summary>
			///  Sets the value of <see cref="SfInlineViewReferencesConstraint.Builder.TableName" /> in the current builder.
			/// </summary>
			public void SetTableNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				this.tableName.SetBuilder(builder, this);
			}

			/// <summary>
			///  Returns a <see cref="global::Zenletia.Common.AST.MemberProxy{T}" /> that provides access to the member <see cref="SfInlineViewReferencesConstraint.TableName" />.
			/// </summary>
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetTableNameSlot()
			{
				// Gives slot-style access to the table name field through the same ref-returning
				// lambda pattern.
				return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.tableName);
			}

			/// <summary>
			///  Gets or sets the value of <see cref="SfInlineViewReferencesConstraint.Lpar" />.
			///  <para/>
			///  If the node under construction is initialized using another node, this field will be populated following the state of the current value in <see cref="SfInlineViewReferencesConstraint.Lpar" />.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public bool? Lpar
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return this.lpar; }
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set
				{
					// Null here means unchanged, not removed. Assign false to drop the
					// parenthesis.
					this.lpar = value;
					this.SetModified();
				}
			}

			/// <summary>
			///  Gets or sets the value of <see cref="SfInlineViewReferencesConstraint.ColumnName" />.
			///  <para/>
			///  If the node under construction is initialized using another node, this field will be populated following the state of the current value in <see cref="SfInlineViewReferencesConstraint.ColumnName" />.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Miberia.AnsiSql.AST.SqlName ColumnName
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return this.columnName.Value; }
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set { this.columnName.SetValue(value, this); }
			}

			/// <summary>
			///  Returns the builder from the current value in <see cref="SfInlineViewReferencesConstraint.ColumnName" /> of <see cref="SfInlineViewReferencesConstraint.Builder.ColumnName" />.
			/// </summary>
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode :global::Miberia.AnsiSql.AST.SqlName
				where TBuilder :global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Returns a nested builder for the optional column name, stored back through the
				// ref field.
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.columnName);
			}

			/// <summary>
			///  Sets the value of <see cref="SfInlineViewReferencesConstraint.Builder.ColumnName" /> in the current builder.
			/// </summary>
			public void SetColumnNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				this.columnName.SetBuilder(builder, this);
			}

			/// <summary>
			///  Returns a <see cref="global::Zenletia.Common.AST.MemberProxy{T}" /> that provides access to the member <see cref="SfInlineViewReferencesConstraint.ColumnName" />.
			/// </summary>
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot()
			{
				// Proxy over the optional column name field.
				return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.columnName);
			}

			/// <summary>
			///  Gets or sets the value of <see cref="SfInlineViewReferencesConstraint.Rpar" />.
			///  <para/>
			///  If the node under construction is initialized using another node, this field will be populated following the state of the current value in <see cref="SfInlineViewReferencesConstraint.Rpar" />.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public bool? Rpar
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return this.rpar; }
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set
				{
					// Null keeps whatever the origin had. False removes the closing parenthesis.
					this.rpar = value;
					this.SetModified();
				}
			}

			/// <summary>
			///  Gets or sets the value of <see cref="SfInlineViewReferencesConstraint.Properties" />.
			///  <para/>
			///  If the node under construction is initialized using another node, this field will be populated following the state of the current value in <see cref="SfInlineViewReferencesConstraint.Properties" />.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties Properties
			{
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				get { return this.properties.Value; }
				[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
				set { this.properties.SetValue(value, this); }
			}

			/// <summary>
			///  Returns the builder from the current value in <see cref="SfInlineViewReferencesConstraint.Properties" /> of <see cref="SfInlineViewReferencesConstraint.Builder.Properties" />.
			/// </summary>
			public TBuilder GetPropertiesBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode :global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties
				where TBuilder :global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Returns a nested builder for the optional properties node.
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.properties);
			}

			/// <summary>
			///  Sets the value of <see cref="SfInlineViewReferencesConstraint.Builder.Properties" /> in the current builder.
			/// </summary>
			public void SetPropertiesBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties
			{
				this.properties.SetBuilder(builder, this);
			}

			/// <summary>
			///  Returns a <see cref="global::Zenletia.Common.AST.MemberProxy{T}" /> that provides access to the member <see cref="SfInlineViewReferencesConstraint.Properties" />.
			/// </summary>
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties> GetPropertiesSlot()
			{
				// Proxy over the optional properties field.
				return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.properties);
			}

			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override SfInlineViewReferencesConstraint BuildImpl()
			{
				// With an origin, the result is produced by Copy, so null flags and unchanged
				// members keep the origin's values.
				if (this.Origin != null)
				{
					// For each Member field, a nested builder's result takes priority over the
					// stored value. CopyTrackerToken is passed so that TrackCopy sees this copy.
					return this.Origin.Copy(this.constraint, ((this.constraintName.Builder)?.Build()) ?? this.constraintName.Value, this.tableName.GetValue(), this.lpar, ((this.columnName.Builder)?.Build()) ?? this.columnName.Value, this.rpar, ((this.properties.Builder)?.Build()) ?? this.properties.Value, CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin the emitter is called with the table name first, then
						// the remaining members, then the builder's Comments. No References
						// argument is passed, since the builder has no member for it.
						return SfEmit.Instance.InlineViewReferencesConstraint(this.tableName.GetValue(), this.constraint, ((this.constraintName.Builder)?.Build()) ?? this.constraintName.Value, this.lpar, ((this.columnName.Builder)?.Build()) ?? this.columnName.Value, this.rpar, ((this.properties.Builder)?.Build()) ?? this.properties.Value, Comments);
					}
					catch ( global::System.ArgumentNullException innerException)
					{
						// An ArgumentNullException raised while building is turned into the
						// builder's missing-member exception, with the original exception passed
						// along.
						throw this.GetMissingMemberException(innerException);
					}
				}
			}
		}
	}
}
