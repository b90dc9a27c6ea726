/*
 * Models one qualified join element of an ANSI SQL syntax tree: an optional partition clause, an
 * optional NATURAL keyword, an optional join type, the required JOIN keyword, a right-hand table
 * reference held by the SqlJoinElement base, a second optional partition clause and an optional
 * join specification. Nodes are immutable, so every change goes through Copy, Replace or the
 * nested Builder, and each of these produces the new node through SqlEmit.Instance. GetSlot,
 * Serializer.WriteChildren and Serializer.CreateObject all use the same fixed seven-member order,
 * so a change to one of them must be made in all three.
 */
using Miberia.Assessment.AssessmentMode.Model; 
namespace Miberia.AnsiSql.AST
{
	#region Base
	
	/// <summary>
	/// Besides being a join element, the node implements IPartialGrammarElement so that it can
	/// render its keyword prefix as text.
	/// </summary>
	public class SqlNaturalQualifiedJoin : SqlJoinElement, IPartialGrammarElement
	#endregion
	{
		#region Fields
		
		/// <summary>
		/// Compound.First and the After attributes fix the member order PartitionBy, Natural, Type,
		/// Join, TableReference2, PartitionBy2; this matches slot indexes 0 to 5.
		/// </summary>
		[global::Zenletia.Common.AST.Compound.First]
		public readonly global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> PartitionBy;
		
		[global::Zenletia.Common.AST.Compound.After("PartitionBy")]
		public readonly global::Zenletia.Common.AST.Option<SqlKeyword> Natural;
		
		[global::Zenletia.Common.AST.Compound.After("Natural")]
		public readonly global::Zenletia.Common.AST.Option<SqlJoinType> Type;
		
		[global::Zenletia.Common.AST.Compound.After("Type")]
		public readonly SqlKeyword Join;
		
		/// <summary>
		/// Ordered after TableReference2, which is declared on the base class and not in this
		/// class.
		/// </summary>
		[global::Zenletia.Common.AST.Compound.After("TableReference2")]
		public readonly global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> PartitionBy2;
		
		/// <summary>
		/// Carries no ordering attribute; GetSlot and the serializer still treat it as the last
		/// member, index 6.
		/// </summary>
		public readonly global::Zenletia.Common.AST.Option<SqlJoinSpecification> Specification;
		
		#endregion
		
		#region PartialGrammar
		
		/// <summary>
		/// Builds the text from the NATURAL flag and the join type only; the partition clauses,
		/// table reference and specification are never rendered, and the literal JOIN is used
		/// instead of the Join member.
		/// </summary>
		public string GetPartialGrammarElement(IElementsContext elementsContext)
		{
			// A trailing space is added only when the keyword is present, so the pieces join
			// without doubled or leading spaces.
			string naturalText = this.Natural.HasValue ? "NATURAL " : string.Empty;
			string typeText = this.Type.HasValue ? this.Type.Value.GetPartialGrammarElement(elementsContext) + " " : string.Empty;
			// For example, with Natural present and a Type that renders as LEFT, this yields
			// "NATURAL LEFT JOIN"; with neither present it yields just "JOIN".
			return naturalText + typeText + "JOIN";
		}
		
		#endregion
		
		#region NodeConstructor
		
		/// <summary>
		/// Public name of the node kind; AstType and Builder.TypeId identify the kind by the
		/// SqlConstants value instead.
		/// </summary>
		public const string NodeName = "NaturalQualifiedJoin";
		/// <summary>
		/// Starts out null and is filled on the first read of the Factory property, which then
		/// keeps returning the same instance.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key, which identifies this node type's serializer.
		/// </summary>
		const long uniqueKey = 639276723485847166;
		
		/// <summary>
		/// Join is the only member that is not wrapped in an Option, so it is the only member
		/// checked for null here.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword join)
		{
			string missingMember = join is null ? "Join" : null;
			if (missingMember != null) {
				// The parameter name passed is "Join", so the exception names the missing member;
				// Builder.BuildImpl catches this exception type and converts it through
				// GetMissingMemberException.
				throw new global::System.ArgumentNullException(missingMember, "SqlNaturalQualifiedJoin must not contain null members.");
			}
			// The method returns true or throws and never returns false, so callers can use it
			// inside a conditional expression in a constructor initializer.
			return true;
		}
		
		///<summary>Creates a new node of type <c>NaturalQualifiedJoin</c> including all its slots.</summary>
		internal SqlNaturalQualifiedJoin(global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> partitionBy, global::Zenletia.Common.AST.Option<SqlKeyword> natural, global::Zenletia.Common.AST.Option<SqlJoinType> type, SqlKeyword join, global::Zenletia.Common.AST.Option<SqlTableReference> tableReference2, global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> partitionBy2, global::Zenletia.Common.AST.Option<SqlJoinSpecification> specification) : this(MemberValidation(join) ? partitionBy : default, natural, type, join, tableReference2, partitionBy2, specification, 0) { }

		/// <summary>
		/// Like the constructor above it, this one calls MemberValidation inside the this(...)
		/// initializer so that the null check on Join runs before any base constructor. Since the
		/// check either throws or returns true, partitionBy is always passed through unchanged and
		/// the default branch is never taken.
		/// </summary>
		internal SqlNaturalQualifiedJoin(global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> partitionBy, global::Zenletia.Common.AST.Option<SqlKeyword> natural, global::Zenletia.Common.AST.Option<SqlJoinType> type, SqlKeyword join, global::Zenletia.Common.AST.Option<SqlTableReference> tableReference2, global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> partitionBy2, global::Zenletia.Common.AST.Option<SqlJoinSpecification> specification, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(join) ? partitionBy : default, natural, type, join, tableReference2, partitionBy2, specification) { }

		/// <summary>
		/// The unused int __filler only tells this overload apart from the validating one; calling
		/// it skips MemberValidation, and Serializer.CreateObject calls it this way by passing 0.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlNaturalQualifiedJoin(global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> partitionBy, global::Zenletia.Common.AST.Option<SqlKeyword> natural, global::Zenletia.Common.AST.Option<SqlJoinType> type, SqlKeyword join, global::Zenletia.Common.AST.Option<SqlTableReference> tableReference2, global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> partitionBy2, global::Zenletia.Common.AST.Option<SqlJoinSpecification> specification, int __filler)
		 : base(tableReference2, 0) {
			// The table reference is not stored here, because it goes to the base constructor.
			this.PartitionBy = partitionBy;
			this.Natural = natural;
			this.Type = type;
			this.Join = join;
			this.PartitionBy2 = partitionBy2;
			this.Specification = specification;
		}
		///<summary>Creates a new node of type <c>NaturalQualifiedJoin</c> including all its slots.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlNaturalQualifiedJoin(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> partitionBy, global::Zenletia.Common.AST.Option<SqlKeyword> natural, global::Zenletia.Common.AST.Option<SqlJoinType> type, SqlKeyword join, global::Zenletia.Common.AST.Option<SqlTableReference> tableReference2, global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable> partitionBy2, global::Zenletia.Common.AST.Option<SqlJoinSpecification> specification)
		 : base(ref locationInfo, tableReference2) {
			// Same assignments as the filler overload, but here the base constructor also receives
			// the location information by reference.
			this.PartitionBy = partitionBy;
			this.Natural = natural;
			this.Type = type;
			this.Join = join;
			this.PartitionBy2 = partitionBy2;
			this.Specification = specification;
		}
		
		///<summary>Creates a new error node.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlNaturalQualifiedJoin(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		 : base(ref locationInfo, isError) {
		}
		
		///<summary>Creates a new error node from text.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlNaturalQualifiedJoin(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
		 : base(text) {
		}
		
		///<summary>Creates a new error node.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlNaturalQualifiedJoin(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		 : base(ref locationInfo, true) {
		}
		
		///<summary>Partial constructor for generating classes that add new slots.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlNaturalQualifiedJoin(global::Zenletia.Common.AST.PlainAtom node)
		 : base(node) {
		}
		
		///<summary>Gets the type of this node.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			// Matches Builder.TypeId, so a node and its builder report the same type identifier.
			get { return SqlConstants.NaturalQualifiedJoin; }
		}
		///<summary>Gets the nth slot of this node.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			// The index runs from 0 to 6 in declaration order and must stay in step with SlotCount
			// and with the serializer order; any other index throws.
			switch (index) {
				// Option members fill the slot themselves, and their return value is passed
				// straight back to the caller.
				case 0: return this.PartitionBy.Fill (ref slot);
				case 1: return this.Natural.Fill (ref slot);
				case 2: return this.Type.Fill (ref slot);
				// Join is a plain reference and not an Option, so the slot is filled with it
				// directly.
				case 3: return slot.Fill (this.Join);
				// TableReference2 comes from the SqlJoinElement base but is still exposed as slot
				// 4 of this node.
				case 4: return this.TableReference2.Fill (ref slot);
				case 5: return this.PartitionBy2.Fill (ref slot);
				case 6: return this.Specification.Fill (ref slot);
				default: throw new global::System.ArgumentException ("Index out of bounds");	
			}
		}
		///<summary>Gets the number of slots of this node.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			// Must equal the number of cases handled in GetSlot; raising this count without adding
			// a case would make callers reach the exception branch.
			get { return 7; }
		}
		
		#endregion
		
		#region Factory
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<SqlNaturalQualifiedJoin, SqlNaturalQualifiedJoin.Builder> Factory
		{
			// Created on first access and cached in the static field.
			get { return SqlNaturalQualifiedJoin.factory ?? (SqlNaturalQualifiedJoin.factory = new NodeFactory ()); }
		}
		
		/// <summary>
		/// Supplies the shared Factory with error nodes and with builders for this node type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<SqlNaturalQualifiedJoin, Builder>
		{
			protected override SqlNaturalQualifiedJoin CreateErrorNode (ref global::Zenletia.Common.AST.LocationInfo location)
			{
				// Uses the location constructor, which passes true to the base error constructor,
				// so the node is marked as an error with no members set.
				return new SqlNaturalQualifiedJoin (ref location);
			}
			protected override SqlNaturalQualifiedJoin CreateErrorNode (global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				// Builds an error node from raw text atoms; none of the join members are set.
				return new SqlNaturalQualifiedJoin (text);
			}
			
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(SqlNaturalQualifiedJoin node)
			{
				// The new builder starts from the given node, so its present members are copied in
				// by the Builder constructor.
				return new SqlNaturalQualifiedJoin.Builder (node);
			}
		}
		#endregion
		
		#region Build
		
		///<summary>Creates a copy of this node, optionally replacing any of its members.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SqlJoinElement CopyJoinElement(global::System.Nullable<global::Zenletia.Common.AST.Option<SqlTableReference>> tableReference2, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			// Implements the base copy hook, which only knows about the table reference; every
			// other member is passed as null so that Copy keeps the current value.
			global::System.Nullable<global::Zenletia.Common.AST.Option<SqlTableReference>> tableReference2Local = tableReference2;
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSourceLocal = trackerTokenSource;
			// The order of arguments must match the parameters of Copy; the second default is a
			// nullable bool for the NATURAL flag, not an Option.
			return this.Copy (
				default(global::System.Nullable<global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable>>), default(global::System.Nullable<bool>), default(global::System.Nullable<global::Zenletia.Common.AST.Option<SqlJoinType>>), tableReference2Local, default(global::System.Nullable<global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable>>), default(global::System.Nullable<global::Zenletia.Common.AST.Option<SqlJoinSpecification>>), trackerTokenSourceLocal
			);
		}
		
		
		///<summary>Creates a copy of this node, optionally replacing any of its members.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlNaturalQualifiedJoin Copy(global::System.Nullable<global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable>> partitionBy = default, global::System.Nullable<bool> natural = default, global::System.Nullable<global::Zenletia.Common.AST.Option<SqlJoinType>> type = default, global::System.Nullable<global::Zenletia.Common.AST.Option<SqlTableReference>> tableReference2 = default, global::System.Nullable<global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable>> partitionBy2 = default, global::System.Nullable<global::Zenletia.Common.AST.Option<SqlJoinSpecification>> specification = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each null argument means "keep this node's value". natural works as a flag: true
			// builds an Option holding Keyword.Natural cast to SqlKeyword, false gives an empty
			// Option, and null keeps the current Natural. Join cannot be replaced through Copy and
			// is always reused from this node. For example, Copy(natural: false) returns the same
			// join without NATURAL.
			var result = SqlEmit.Instance.CreateNaturalQualifiedJoin(partitionBy.HasValue ? partitionBy.Value : this.PartitionBy, natural.HasValue ? (natural.Value ? ((global::Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Keyword.Natural) : global::Zenletia.Common.AST.Option.Empty) : this.Natural, type.HasValue ? type.Value : this.Type, this.Join, tableReference2.HasValue ? tableReference2.Value : this.TableReference2, partitionBy2.HasValue ? partitionBy2.Value : this.PartitionBy2, specification.HasValue ? specification.Value : this.Specification);
			// Registers the new node as a copy of this one using the optional token source, which
			// may be null.
			this.TrackCopy (result, trackerTokenSource);
			return result;
		}
		///<summary>Recursively creates a copy of this node, optionally replacing any of its members.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Unlike Copy, every member is passed through the replacer context, including Join, so
			// a replacement can reach the JOIN keyword too.
			return SqlEmit.Instance.CreateNaturalQualifiedJoin(ctx.Apply(this.PartitionBy), ctx.Apply(this.Natural), ctx.Apply(this.Type), ctx.Apply(this.Join), ctx.Apply(this.TableReference2), ctx.Apply(this.PartitionBy2), ctx.Apply(this.Specification));
		}

		#endregion
		
		#region Serializer
		
		/// <summary>
		/// The MEF Export attribute publishes this class as an ISerializerDelegate, so a
		/// composition container can find it without an explicit registration.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export (typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlNaturalQualifiedJoin>
		{
			/// <summary>
			/// Returns the node's uniqueKey constant to identify this serializer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes members in slot order; CreateObject reads them back in exactly this order, so
			/// the two methods must always be changed together.
			/// </summary>
			protected override void WriteChildren (SqlNaturalQualifiedJoin node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.PartitionBy.Serialize (ctx);
				node.Natural.Serialize (ctx);
				node.Type.Serialize (ctx);
				// Join is written as a plain object, while all other members use Option
				// serialization, which records whether a value is present.
				ctx.Write (node.Join);
				node.TableReference2.Serialize (ctx);
				node.PartitionBy2.Serialize (ctx);
				node.Specification.Serialize (ctx);
			}
			/// <summary>
			/// Reads the seven members in write order and passes 0 so the filler constructor is
			/// used; this path does not run MemberValidation on the Join that is read back.
			/// </summary>
			protected override SqlNaturalQualifiedJoin CreateObject (global::Zenletia.Common.Serialization.SerializerContext ctx)
			{ return new SqlNaturalQualifiedJoin ((global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable>)global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable>.Read (ctx), (global::Zenletia.Common.AST.Option<SqlKeyword>)global::Zenletia.Common.AST.Option<SqlKeyword>.Read (ctx), (global::Zenletia.Common.AST.Option<SqlJoinType>)global::Zenletia.Common.AST.Option<SqlJoinType>.Read (ctx), (SqlKeyword)ctx.Read (), (global::Zenletia.Common.AST.Option<SqlTableReference>)global::Zenletia.Common.AST.Option<SqlTableReference>.Read (ctx), (global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable>)global::Zenletia.Common.AST.Option<SqlPartitionedJoinTable>.Read (ctx), (global::Zenletia.Common.AST.Option<SqlJoinSpecification>)global::Zenletia.Common.AST.Option<SqlJoinSpecification>.Read (ctx), 0); }
		}
		#endregion
		#region Builder
		
		///<summary>Builder for <see cref="SqlNaturalQualifiedJoin" />.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SqlNaturalQualifiedJoin>
		{
			#region Constructors
			/// <summary>
			/// With no origin, every member starts empty and natural is null. With an origin, only
			/// members that are present are copied in, and Join is not held by the builder at all.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public Builder(SqlNaturalQualifiedJoin origin = null)
			 : base(origin) {
				if (origin != null) {
				if (origin.PartitionBy.HasValue) {
				this.partitionBy.Value = origin.PartitionBy.Value;
				}
				if (origin.Natural.HasValue) {
				// This stores true whenever the origin has the keyword; when it is absent, natural
				// stays null, which tells BuildImpl to keep the origin's value.
				this.natural = origin.Natural.HasValue;
				}
				if (origin.Type.HasValue) {
				this.type.Value = origin.Type.Value;
				}
				if (origin.TableReference2.HasValue) {
				this.tableReference2.Value = origin.TableReference2.Value;
				}
				if (origin.PartitionBy2.HasValue) {
				this.partitionBy2.Value = origin.PartitionBy2.Value;
				}
				if (origin.Specification.HasValue) {
				this.specification.Value = origin.Specification.Value;
				}
				}
			}

			#endregion
			
			#region Factory
			/// <summary>
			/// Reports the same SqlConstants value as the node's AstType.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId { get { return SqlConstants.NaturalQualifiedJoin; } }
			
			#endregion
			
			#region Fields
			/// <summary>
			/// Holds either a finished child node or a nested builder for it; BuildImpl prefers the
			/// nested builder when one is set.
			/// </summary>
			global::Zenletia.Common.AST.BaseBuilder.Member<SqlPartitionedJoinTable> partitionBy;
			///<summary>Gets or sets the node that is a child of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlPartitionedJoinTable PartitionBy {
				get { return this.partitionBy.Value; }
				// Setting through the Member passes this builder as the owner, so the change is
				// recorded on it.
				set { this.partitionBy.SetValue(value, this); }
			}
			///<summary>Obtains the builder of the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetPartitionByBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPartitionedJoinTable
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{ return this.GetBuilder(factory, ref this.partitionBy); }
			///<summary>Obtains the builder of the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlPartitionedJoinTable.Builder GetPartitionByBuilder()
			{ return this.GetPartitionByBuilder<SqlPartitionedJoinTable, SqlPartitionedJoinTable.Builder>((global::Zenletia.Common.AST.IBuilderFactory<SqlPartitionedJoinTable, SqlPartitionedJoinTable.Builder>)SqlPartitionedJoinTable.Factory); }
			///<summary>Sets the buider for the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetPartitionByBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlPartitionedJoinTable
			{ this.partitionBy.SetBuilder(builder, this); }
			///<summary>Creates a member proxy for the slot that contains the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Zenletia.Common.AST.MemberProxy<SqlPartitionedJoinTable> GetPartitionBySlot()
			{ return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlPartitionedJoinTable, SqlNaturalQualifiedJoin.Builder>)(builder => ref builder.partitionBy)); }
			/// <summary>
			/// Unlike the other members, this is a nullable bool rather than a Member, since only
			/// the presence of the keyword matters.
			/// </summary>
			global::System.Nullable<bool> natural;
			///<summary>Gets or sets whether the NATURAL keyword is present.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::System.Nullable<bool> Natural {
				get { return this.natural; }
				// SetModified is called by hand because a plain nullable field has no Member to
				// record the change.
				set { this.natural = value; this.SetModified (); }
			}
			/// <summary>
			/// Like partitionBy, this can hold a node or a nested builder for the join type.
			/// </summary>
			global::Zenletia.Common.AST.BaseBuilder.Member<SqlJoinType> type;
			///<summary>Gets or sets the node that is a child of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlJoinType Type {
				get { return this.type.Value; }
				set { this.type.SetValue(value, this); }
			}
			///<summary>Obtains the builder of the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetTypeBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlJoinType
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{ return this.GetBuilder(factory, ref this.type); }
			///<summary>Sets the buider for the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetTypeBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlJoinType
			{ this.type.SetBuilder(builder, this); }
			///<summary>Creates a member proxy for the slot that contains the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Zenletia.Common.AST.MemberProxy<SqlJoinType> GetTypeSlot()
			{ return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlJoinType, SqlNaturalQualifiedJoin.Builder>)(builder => ref builder.type)); }
			/// <summary>
			/// Mirrors the base node's TableReference2 so that a builder can replace the right-hand
			/// table.
			/// </summary>
			global::Zenletia.Common.AST.BaseBuilder.Member<SqlTableReference> tableReference2;
			///<summary>Gets or sets the node that is a child of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlTableReference TableReference2 {
				get { return this.tableReference2.Value; }
				set { this.tableReference2.SetValue(value, this); }
			}
			///<summary>Obtains the builder of the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetTableReference2Builder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTableReference
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{ return this.GetBuilder(factory, ref this.tableReference2); }
			///<summary>Sets the buider for the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetTableReference2Builder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlTableReference
			{ this.tableReference2.SetBuilder(builder, this); }
			///<summary>Creates a member proxy for the slot that contains the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Zenletia.Common.AST.MemberProxy<SqlTableReference> GetTableReference2Slot()
			{ return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlTableReference, SqlNaturalQualifiedJoin.Builder>)(builder => ref builder.tableReference2)); }
			/// <summary>
			/// Second partition clause, handled the same way as partitionBy.
			/// </summary>
			global::Zenletia.Common.AST.BaseBuilder.Member<SqlPartitionedJoinTable> partitionBy2;
			///<summary>Gets or sets the node that is a child of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlPartitionedJoinTable PartitionBy2 {
				get { return this.partitionBy2.Value; }
				set { this.partitionBy2.SetValue(value, this); }
			}
			///<summary>Obtains the builder of the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetPartitionBy2Builder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPartitionedJoinTable
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{ return this.GetBuilder(factory, ref this.partitionBy2); }
			///<summary>Obtains the builder of the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlPartitionedJoinTable.Builder GetPartitionBy2Builder()
			{ return this.GetPartitionBy2Builder<SqlPartitionedJoinTable, SqlPartitionedJoinTable.Builder>((global::Zenletia.Common.AST.IBuilderFactory<SqlPartitionedJoinTable, SqlPartitionedJoinTable.Builder>)SqlPartitionedJoinTable.Factory); }
			///<summary>Sets the buider for the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetPartitionBy2Builder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlPartitionedJoinTable
			{ this.partitionBy2.SetBuilder(builder, this); }
			///<summary>Creates a member proxy for the slot that contains the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Zenletia.Common.AST.MemberProxy<SqlPartitionedJoinTable> GetPartitionBy2Slot()
			{ return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlPartitionedJoinTable, SqlNaturalQualifiedJoin.Builder>)(builder => ref builder.partitionBy2)); }
			/// <summary>
			/// Join specification slot; like the other Member fields it can hold a finished node or
			/// a nested builder.
			/// </summary>
			global::Zenletia.Common.AST.BaseBuilder.Member<SqlJoinSpecification> specification;
			///<summary>Gets or sets the node that is a child of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlJoinSpecification Specification {
				get { return this.specification.Value; }
				set { this.specification.SetValue(value, this); }
			}
			///<summary>Obtains the builder of the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetSpecificationBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlJoinSpecification
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{ return this.GetBuilder(factory, ref this.specification); }
			///<summary>Sets the buider for the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public void SetSpecificationBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlJoinSpecification
			{ this.specification.SetBuilder(builder, this); }
			///<summary>Creates a member proxy for the slot that contains the node that is a member of this node.</summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public global::Zenletia.Common.AST.MemberProxy<SqlJoinSpecification> GetSpecificationSlot()
			{ return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlJoinSpecification, SqlNaturalQualifiedJoin.Builder>)(builder => ref builder.specification)); }

			#endregion
			
			#region Build
			/// <summary>
			/// Every Member field is resolved the same way: a nested builder is built if one is
			/// set, otherwise the stored value is used.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override SqlNaturalQualifiedJoin BuildImpl ()
			{
				if (this.Origin != null) {
					// When an origin exists, the result is a Copy of it. Each resolved value is
					// wrapped with Option.New, and natural is passed as it is, so null keeps the
					// origin's NATURAL keyword. CopyTrackerToken links the new node to its origin.
					return this.Origin.Copy(global::Zenletia.Common.AST.Option.New<SqlPartitionedJoinTable>((this.partitionBy.Builder == null) ? this.partitionBy.Value : this.partitionBy.Builder.Build()), natural, global::Zenletia.Common.AST.Option.New<SqlJoinType>((this.type.Builder == null) ? this.type.Value : this.type.Builder.Build()), global::Zenletia.Common.AST.Option.New<SqlTableReference>((this.tableReference2.Builder == null) ? this.tableReference2.Value : this.tableReference2.Builder.Build()), global::Zenletia.Common.AST.Option.New<SqlPartitionedJoinTable>((this.partitionBy2.Builder == null) ? this.partitionBy2.Value : this.partitionBy2.Builder.Build()), global::Zenletia.Common.AST.Option.New<SqlJoinSpecification>((this.specification.Builder == null) ? this.specification.Value : this.specification.Builder.Build()), CopyTrackerToken);
					}
				try {
					// Without an origin, a new node is made from the resolved members and the
					// builder's Comments; natural is passed as the nullable flag and no Join is
					// supplied here.
					return SqlEmit.Instance.NaturalQualifiedJoin((this.partitionBy.Builder == null) ? this.partitionBy.Value : this.partitionBy.Builder.Build(), natural, (this.type.Builder == null) ? this.type.Value : this.type.Builder.Build(), (this.tableReference2.Builder == null) ? this.tableReference2.Value : this.tableReference2.Builder.Build(), (this.partitionBy2.Builder == null) ? this.partitionBy2.Value : this.partitionBy2.Builder.Build(), (this.specification.Builder == null) ? this.specification.Value : this.specification.Builder.Build(), Comments);
				} catch (global::System.ArgumentNullException ex) {
					// A null-argument failure is turned into the builder's missing-member
					// exception, so callers see which required member was not set.
					throw this.GetMissingMemberException (ex);
				}
			}
			#endregion
		}
		#endregion
	}
}
