/*
 * Defines the syntax-tree node for an Oracle DROP constraint clause: a required DROP keyword, a
 * required choice of primary key, constraint name or unique key list, and optional CASCADE,
 * keep/drop index and ONLINE parts. The internal constructors validate the required members and
 * then hand off to protected constructors that only store fields. Slot access, serialization and
 * Replace all walk the members in the same order: Drop, NameOrPrimaryOrUnique, Cascade,
 * KeepDropIndex, Online. The nested Builder edits either a new node or an existing one and
 * finishes through Copy or OraEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Class representing a DropConstraintClause node.
	/// </summary>
	public class OraDropConstraintClause : OraConstraintClauses
	{
		/// <summary>
		/// The first slot of a OraDropConstraintClause, indicates its atom type.
		/// </summary>
		public const String NodeName = "DropConstraintClause"; 

		
///<summary>The DROP keyword.</summary>
		public readonly SqlKeyword Drop;
		
///<summary>The []Constraint Name and Primary or Unique Key.</summary>
		public readonly Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> NameOrPrimaryOrUnique;
		
///<summary>The CASCADE keyword.</summary>
		public readonly Option<SqlKeyword> Cascade;
		
///<summary>The keep drop index keywords.</summary>
		public readonly Option<OraKeepDropIndex> KeepDropIndex;
		
///<summary>The ONLINE keyword.</summary>
		public readonly Option<OraKeyword> Online;
			#region Constructors

///<summary>
/// Creates a new OraDropConstraintClause instance.
/// </summary>
///  <param name="drop">The DROP keyword.</param>
///  <param name="nameOrPrimaryOrUnique">The []Constraint Name and Primary or Unique Key.</param>
///  <param name="cascade">The CASCADE keyword.</param>
///  <param name="keepDropIndex">The keep drop index keywords.</param>
///  <param name="online">The ONLINE keyword.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDropConstraintClause(SqlKeyword drop, Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> nameOrPrimaryOrUnique, Option<SqlKeyword> cascade, Option<OraKeepDropIndex> keepDropIndex, Option<OraKeyword> online)
			: this((MemberValidation(drop, nameOrPrimaryOrUnique) ? drop : null), nameOrPrimaryOrUnique, cascade, keepDropIndex, online,  0) 
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> nameOrPrimaryOrUnique)
		{
			// Drop is checked before the choice, so if both are missing the exception names
			// "Drop". A choice counts as missing when its held Value is null, whatever its kind.
			var nullMember = (drop == null )? "Drop" : (nameOrPrimaryOrUnique.Value == null )? "NameOrPrimaryOrUnique" : null; 
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "OraDropConstraintClause must not contain null members.");

			// Returning true lets the call sit inside a constructor initializer expression, so
			// validation runs before the chained constructor stores anything.
			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this constructor a signature different from the
		/// validating internal one. It stores the arguments unchecked, so callers such as
		/// deserialization skip MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDropConstraintClause(SqlKeyword drop, Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> nameOrPrimaryOrUnique, Option<SqlKeyword> cascade, Option<OraKeepDropIndex> keepDropIndex, Option<OraKeyword> online,  int __filler)
			:base(0)
		{
			
			this.Drop = drop;
			
			this.NameOrPrimaryOrUnique = nameOrPrimaryOrUnique;
			
			this.Cascade = cascade;
			
			this.KeepDropIndex = keepDropIndex;
			
			this.Online = online;
		}


 

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDropConstraintClause(SqlKeyword drop, Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> nameOrPrimaryOrUnique, Option<SqlKeyword> cascade, Option<OraKeepDropIndex> keepDropIndex, Option<OraKeyword> online, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(drop, nameOrPrimaryOrUnique) ? drop : null), nameOrPrimaryOrUnique, cascade, keepDropIndex, online)
		{ }

		/// <summary>
		/// Passing false to the base marks the node as a normal node carrying source location, as
		/// opposed to an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDropConstraintClause(ref LocationInfo locationInfo, SqlKeyword drop, Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> nameOrPrimaryOrUnique, Option<SqlKeyword> cascade, Option<OraKeepDropIndex> keepDropIndex, Option<OraKeyword> online)
			:base(ref locationInfo, false)
		{
			
			this.Drop = drop;
			
			this.NameOrPrimaryOrUnique = nameOrPrimaryOrUnique;
			
			this.Cascade = cascade;
			
			this.KeepDropIndex = keepDropIndex;
			
			this.Online = online;
		}


 

		#endregion
		#region Error node initialization

		/// <summary>
		/// Error-node constructors leave every member at its default, so Drop is null and each
		/// Option or Choice is in its default state.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDropConstraintClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraDropConstraintClause(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// The base receives true, so a node built from a location alone is always an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraDropConstraintClause(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDropConstraintClause(PlainAtom node)
			: base(node)
		{ }

		#endregion
		#region Compound impl

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DropConstraintClause; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Slot indexes follow member order, and SlotCount reports 5 to match. Optional members
			// and the choice fill the slot themselves, because they may be empty or hold one of
			// several types.
			switch (index)
			{
				
				case 0: return slot.Fill(this.Drop);
				
				case 1: return this.NameOrPrimaryOrUnique.Fill(ref slot);
				
				case 2: return this.Cascade.Fill(ref slot);
				
				case 3: return this.KeepDropIndex.Fill(ref slot);
				
				case 4: return this.Online.Fill(ref slot);
				// Any index outside 0 to 4 is rejected rather than read as an empty slot.
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Int32 SlotCount { get { return 5; } }

		#endregion
		#region Factory

		/// <summary>
		/// Created on first access to Factory and then reused for every later call.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Gets the factory for creating OraDropConstraintClause nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraDropConstraintClause, OraDropConstraintClause.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Simplified node factory used to create new nodes by providing null values to individual factory methods.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDropConstraintClause, OraDropConstraintClause.Builder> 
		{
			/// <summary>
			/// Creates a node instance of type OraDropConstraintClause with error information.
			/// </summary>
			protected override OraDropConstraintClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraDropConstraintClause(ref location);
			}

			/// <summary>
			/// Creates a node instance of type OraDropConstraintClause with error information and recovery text.
			/// </summary>
			protected override OraDropConstraintClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDropConstraintClause(text);
			}
			/// <summary>
			/// Creates a Builder instance mapping to the given node instance.
			/// </summary>
			public override OraDropConstraintClause.Builder CreateBuilder(OraDropConstraintClause node)
			{
				return new OraDropConstraintClause.Builder(node);
			}
		}

		#endregion
		#region Copy and replace

		/// <summary>
		/// Creates a copy of this node, replacing the members that are given.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraDropConstraintClause Copy(Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> nameOrPrimaryOrUnique = default(Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList>), Boolean? cascade = null, Option<OraKeepDropIndex>? keepDropIndex = null, Boolean? online = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Drop is always carried over from this node. A default choice (Kind 0) keeps the
			// current NameOrPrimaryOrUnique. For cascade and online, null keeps the current
			// option, true sets the keyword and false clears it. For example, Copy(cascade: false)
			// returns an identical clause without CASCADE.
			var copy = OraEmit.Instance.CreateDropConstraintClause(
				this.Drop,
				(nameOrPrimaryOrUnique.Kind == 0) ? this.NameOrPrimaryOrUnique : nameOrPrimaryOrUnique,
				cascade.HasValue ? (cascade.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Cascade : (Option<SqlKeyword>)Option.Empty) : this.Cascade,
				keepDropIndex.HasValue ? keepDropIndex.Value : this.KeepDropIndex,
				online.HasValue ? (online.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Online : (Option<OraKeyword>)Option.Empty) : this.Online);
			// Records the relation between this node and its copy through the optional tracker
			// token source.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member, including Drop, passes through the replacer context, and the results
			// are assembled into a fresh node.
			return OraEmit.Instance.CreateDropConstraintClause(
				ctx.Apply<SqlKeyword>(this.Drop),
				ctx.Apply<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList>(this.NameOrPrimaryOrUnique),
				ctx.Apply<SqlKeyword>(this.Cascade),
				ctx.Apply<OraKeepDropIndex>(this.KeepDropIndex),
				ctx.Apply<OraKeyword>(this.Online));
		}

		#endregion
		#region Serializer

		/// <summary>
		/// Identifies this node type in serialized data; it must stay unique among serializers and
		/// stable for data that has already been written.
		/// </summary>
		private const long uniqueKey = 639276723778230794L;

		/// <summary>
		/// Provides serialization and deserialization for all instances of OraDropConstraintClause nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraDropConstraintClause>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraDropConstraintClause node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject exactly. Swapping any
				// two members would make deserialization read the wrong type.
				ctx.Write(node.Drop);node.NameOrPrimaryOrUnique.Serialize(ctx);node.Cascade.Serialize(ctx);node.KeepDropIndex.Serialize(ctx);node.Online.Serialize(ctx);
			}

			protected override OraDropConstraintClause CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so a stream holding a null Drop produces a node
				// without raising ArgumentNullException.
				return new OraDropConstraintClause((SqlKeyword)ctx.Read(), Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<OraKeepDropIndex>.Read(ctx), Option<OraKeyword>.Read(ctx),  0);
			}

		}
 
		#endregion
		#region Builder

		/// <summary>
		/// Represents a builder class for OraDropConstraintClause nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropConstraintClause>
		{
			/// <summary>
			/// The choice value and its builder can both be set; if a builder exists, BuildImpl
			/// builds from it and the plain value is overwritten.
			/// </summary>
			private Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> nameOrPrimaryOrUnique;
			private ChoiceBuilder<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> nameOrPrimaryOrUniqueBuilder;
			/// <summary>
			/// Null means "not set". For an origin-based build this keeps the origin's member; for
			/// a new node the value is passed to OraEmit as is.
			/// </summary>
			private Boolean? cascade;
			private Member<OraKeepDropIndex> keepDropIndex;
			private Boolean? online;

			public Builder(OraDropConstraintClause origin = null) : base(origin) 
			{
				if(origin != null) 
				{
					this.nameOrPrimaryOrUnique = origin.NameOrPrimaryOrUnique;
					
					if(origin.Cascade.HasValue) 
					{
						// HasValue is true inside this branch, so cascade becomes true. If the
						// origin has no CASCADE, cascade stays null.
						this.cascade = origin.Cascade.HasValue;
					}
					if(origin.KeepDropIndex.HasValue)
					{
						this.keepDropIndex.Value = origin.KeepDropIndex.Value;
					}
					
					if(origin.Online.HasValue) 
					{
						this.online = origin.Online.HasValue;
					}
				}
			}

			public override Int32 TypeId { get { return OraConstants.DropConstraintClause; } }

			public ChoiceBuilder<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> NameOrPrimaryOrUniqueBuilder
			{
				// Created on first request and seeded with the current choice value. Setting
				// NameOrPrimaryOrUnique discards it.
				get { return nameOrPrimaryOrUniqueBuilder ?? (nameOrPrimaryOrUniqueBuilder = base.CreateChoiceBuilder<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList>(nameOrPrimaryOrUnique)); }
			}

			public Choice<SqlPrimaryKey,SqlConstraintNameDefinition,OraUniqueWithNameList> NameOrPrimaryOrUnique
			{
				get { return nameOrPrimaryOrUnique; }
				set
				{
					// Null is refused only for a builder without an origin. With an origin, the
					// value goes to Copy, which keeps the origin's member when the choice's Kind
					// is 0.
					if(this.Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "NameOrPrimaryOrUnique value can't be null.");
					nameOrPrimaryOrUnique = value;
					SetModified();
					// Dropping the cached builder stops BuildImpl from building the stale builder
					// and overwriting the value just set.
					nameOrPrimaryOrUniqueBuilder = null;
				}
			}
			
			public Boolean? Cascade
			{
				get { return cascade; }
				set { cascade = value;
					SetModified();
				}
			}

			public OraKeepDropIndex KeepDropIndex
			{
				get {
					// Returns only a directly set value; a builder attached through
					// SetKeepDropIndexBuilder is not reflected here.
					return keepDropIndex.Value;
				}

				set {				
					keepDropIndex.SetValue(value, this);
				}
				
			}

			public TBuilder GetKeepDropIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraKeepDropIndex where TBuilder : BaseBuilder, IAstBuilder<TNode >
			{
				// The field is passed by reference so GetBuilder can store the builder it creates
				// back into this member.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref keepDropIndex);
			}

			public void SetKeepDropIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraKeepDropIndex
			{
				keepDropIndex.SetBuilder(builder, this);
			}

			public MemberProxy<OraKeepDropIndex> GetKeepDropIndexSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own field
				// rather than a copy of the struct.
				return CreateMemberProxy<Builder, OraKeepDropIndex>(this, b => ref b.keepDropIndex);
			}
			
			public Boolean? Online
			{
				get { return online; }
				set { online = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the result is a Copy that keeps the origin's Drop and records a
			/// copy-tracker token. Without one, OraEmit builds a new node from the builder's values
			/// and comments.
			/// </summary>
			protected override OraDropConstraintClause BuildImpl()
			{
				
				if (this.Origin != null)
				{
					var that = this.Origin;
					// A built KeepDropIndex builder takes precedence over a directly set value,
					// and the result is wrapped as an Option for Copy.
					return that.Copy(
						((nameOrPrimaryOrUniqueBuilder != null) ? (nameOrPrimaryOrUnique = nameOrPrimaryOrUniqueBuilder.Build()) : nameOrPrimaryOrUnique),							
						cascade,							
						Option.New<OraKeepDropIndex>(keepDropIndex.Builder?.Build() ?? keepDropIndex.Value), 
						online, 
						base.CopyTrackerToken);
				}try
				{
					// A missing required member surfaces as ArgumentNullException, which the catch
					// turns into the builder's missing-member exception.
					return OraEmit.Instance.DropConstraintClause(
						((nameOrPrimaryOrUniqueBuilder != null) ? (nameOrPrimaryOrUnique = nameOrPrimaryOrUniqueBuilder.Build()) : nameOrPrimaryOrUnique), 
																																				cascade, 
						keepDropIndex.Builder?.Build() ?? keepDropIndex.Value, 
						online, 
														base.Comments);
				}
				catch (ArgumentNullException ex) { throw base.GetMissingMemberException(ex); }
			}
		}
        #endregion
	}
}
