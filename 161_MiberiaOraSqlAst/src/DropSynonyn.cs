/*
 * Defines syntax-tree nodes for the Oracle DROP SYNONYM statement and its FORCE option. The public
 * constructors check for null members and then chain to protected constructors that only assign
 * fields. GetSlot exposes the children in a fixed order, and the nested Serializer writes and
 * reads them in that same order. Copy and Replace rebuild nodes through OraEmit. Each nested
 * Builder collects edits and produces a new node, either by copying the node it started from or by
 * emitting a fresh one, and each lazily created NodeFactory supplies error nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
	#pragma warning disable CA1822
	#pragma warning disable CA2214
	#pragma warning disable 1591
	#pragma warning disable CS8019
	#pragma warning disable IDE0001
	#pragma warning disable IDE0004
	#pragma warning disable IDE0007
	#pragma warning disable IDE0009
	#pragma warning disable IDE0039
	#pragma warning disable IDE0044

	/// <summary>
	/// Extends the generic drop-synonym node with an optional PUBLIC keyword and a sequence of
	/// Oracle-specific options; the After attributes on these members agree with their slot
	/// positions 1 and 4 in GetSlot.
	/// </summary>
	[Assessment.AssessmentMode.Attributes.Category("DDL")]
	[GrammarElement("DROP SYNONYM")]
	public class OraDropSynonym : SqlDropSynonym, IOraAst
	{
		/// <summary>
		/// Holds no value when PUBLIC was not written; the Option wrapper stands in for an absent
		/// keyword instead of null.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("Drop")]
		public readonly Zenletia.Common.AST.Option<SqlKeyword> Public;
		[Zenletia.Common.AST.Compound.After("SynonymName")]
		public readonly Sequence<IOraDropSynonymOption> DropSynonymOptions;
		public new const string NodeName = "DropSynonym";
		#pragma warning disable 0414
		/// <summary>
		/// Its initializer reads OraLanguageServices.InitToken, and the discard reads in every
		/// constructor make sure that static initialization has run before an instance is used.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		#pragma warning restore 0414
		// Factory
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723779713134L;

		/// <summary>
		/// Validation runs inside the chained constructor's argument list, so a null member throws
		/// before any base constructor runs; Public is not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropSynonym(SqlKeyword drop, Zenletia.Common.AST.Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Sequence<IOraDropSynonymOption> dropSynonymOptions) :
			this(MemberValidation(drop, synonym, synonymName, dropSynonymOptions) ? drop : null, @public, synonym, synonymName, dropSynonymOptions, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword drop, SqlKeyword synonym, SqlName synonymName, Sequence<IOraDropSynonymOption> dropSynonymOptions)
		{
			// Checks members in order Drop, Synonym, SynonymName, DropSynonymOptions and reports
			// only the first null; if both synonym and synonymName are null, the parameter name is
			// "Synonym".
			string __msg__ = (drop is null) ? "Drop" : (synonym is null) ? "Synonym" : (synonymName is null) ? "SynonymName" : (dropSynonymOptions is null) ? "DropSynonymOptions" : null;
			if (__msg__ != null) throw new ArgumentNullException(__msg__, "OraDropSynonym must not contain null members.");
			// Returns true whenever it returns at all, so the caller's conditional passes drop
			// through unchanged.
			return true;
		}

		/// <summary>
		/// Does no validation; the int parameter only separates this signature from the validating
		/// one, and the deserializer calls this overload directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropSynonym(SqlKeyword drop, Zenletia.Common.AST.Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Sequence<IOraDropSynonymOption> dropSynonymOptions, int __filler) : base(drop, synonym, synonymName, 0)
		{
			_ = InitToken;
			this.Public = @public;
			this.DropSynonymOptions = dropSynonymOptions;
		}

		/// <summary>
		/// Same validation as the first constructor, but it also carries source location
		/// information to the base node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropSynonym(SqlKeyword drop, Zenletia.Common.AST.Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Sequence<IOraDropSynonymOption> dropSynonymOptions, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(drop, synonym, synonymName, dropSynonymOptions) ? drop : null, @public, synonym, synonymName, dropSynonymOptions)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraDropSynonym(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword drop, Zenletia.Common.AST.Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Sequence<IOraDropSynonymOption> dropSynonymOptions) :
			base(ref locationInfo, drop, synonym, synonymName)
		{
			_ = InitToken;
			this.Public = @public;
			this.DropSynonymOptions = dropSynonymOptions;
		}
		
		// Error Constructor

		[ExcludeFromCodeCoverage]
		protected OraDropSynonym(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text; only InitToken is touched and the Oracle members are
		/// left unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropSynonym(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Marks the node as an error by passing true to the base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropSynonym(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraDropSynonym(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DropSynonym; } }
		
		/// <summary>
		/// Slots run Drop, Public, Synonym, SynonymName, DropSynonymOptions; this order must match
		/// SlotCount and the order the Serializer writes and reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Drop);
				// Option and Sequence fill the slot themselves, so an empty Public or options list
				// is handled by those types.
				case 1: return this.Public.Fill(ref slot);
				case 2: return slot.Fill(this.Synonym);
				case 3: return slot.Fill(this.SynonymName);
				case 4: return this.DropSynonymOptions.Fill(ref slot);
				// Any index outside 0 to 4 throws.
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		
		[ExcludeFromCodeCoverage]
		public new static Factory<OraDropSynonym, OraDropSynonym.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		public OraDropSynonym Copy(bool? @public = null, SqlName synonymName = null, Sequence<IOraDropSynonymOption> dropSynonymOptions = null,  ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraDropSynonym node = OraEmit.Instance.CreateDropSynonym(this.Drop, @public.HasValue ? (@public.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Public : Zenletia.Common.AST.Option.Empty) : this.Public, this.Synonym, synonymName ?? this.SynonymName, dropSynonymOptions ?? this.DropSynonymOptions);
			// Links the new node to this one through the tracker token source, if one is given.
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to every child in slot order and emits a new node from the
			// results.
			return OraEmit.Instance.CreateDropSynonym(ctx.Apply(this.Drop), ctx.Apply(this.Public), ctx.Apply(this.Synonym), ctx.Apply(this.SynonymName), ctx.Apply(this.DropSynonymOptions));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraDropSynonym, OraDropSynonym.Builder>
		{
			protected override OraDropSynonym CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraDropSynonym(ref location);
			}
			
			protected override OraDropSynonym CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDropSynonym(text);
			}
			
			public override OraDropSynonym.Builder CreateBuilder(OraDropSynonym node)
			{
				return new OraDropSynonym.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropSynonym>
		{
			/// <summary>
			/// Must be unique among the registered serializer delegates so that reads dispatch back
			/// to this type.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Public and the options sequence serialize themselves, while keywords and the name go
			/// through ctx.Write; CreateObject must read them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(OraDropSynonym node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				node.Public.Serialize(ctx);
				ctx.Write(node.Synonym);
				ctx.Write(node.SynonymName);
				node.DropSynonymOptions.Serialize(ctx);
			}
			
			protected override OraDropSynonym CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads happen in the order they were
				// written; the filler overload skips null validation.
				return new OraDropSynonym((SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<IOraDropSynonymOption>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraDropSynonym>
		{
			/// <summary>
			/// Null means the origin's PUBLIC is kept when copying; true or false forces it on or
			/// off.
			/// </summary>
			bool? @public;
			Member<SqlName> synonymName;
			Sequence<IOraDropSynonymOption> dropSynonymOptions;
			SequenceBuilder<IOraDropSynonymOption> dropSynonymOptionsBuilder;
		
			public Builder(OraDropSynonym origin = null) : base(origin)
			{
				if (origin is not null)
				{
					// Set only when the origin has PUBLIC, so an origin without it leaves the
					// field null, which Copy also treats as no PUBLIC.
					if (origin.Public.HasValue) this.@public = origin.Public.HasValue;
					this.synonymName.Value = origin.SynonymName;
					this.dropSynonymOptions = origin.DropSynonymOptions;
					
				}
			}
			
			public override int TypeId { get { return OraConstants.DropSynonym; } }
		
			public bool? Public
			{
				get { return @public; }
				set { this.@public = value; base.SetModified(); }
			}

			public SqlName SynonymName
			{
				get { return synonymName.Value; }
				// Null is rejected, because SynonymName is a required member of the node.
				set { synonymName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SynonymName value can't be null."), this); }
			}

			public TBuilder GetSynonymNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref synonymName);
			}
			public void SetSynonymNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				synonymName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetSynonymNameSlot()
			{
				// The proxy reaches the member through a ref to the field, so edits made through
				// it land in this builder.
				return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.synonymName);
			}

			public SequenceBuilder<IOraDropSynonymOption> DropSynonymOptionsBuilder
			{
				// Created on first access from the current sequence; once it exists, its Build
				// result takes priority over dropSynonymOptions in BuildImpl.
				get { return dropSynonymOptionsBuilder ?? (dropSynonymOptionsBuilder = CreateSequenceBuilder(dropSynonymOptions)); }
			}

			public Sequence<IOraDropSynonymOption> DropSynonymOptions
			{
				get { return dropSynonymOptions; }
				set
				{
					this.dropSynonymOptions = value;
					base.SetModified();
					// Dropping the pending sequence builder makes BuildImpl use the newly assigned
					// sequence instead of stale edits.
					dropSynonymOptionsBuilder = null;
				}
			}

			protected override OraDropSynonym BuildImpl()
			{
				// With an origin, unchanged members come from the origin via Copy, and the copy is
				// linked through CopyTrackerToken.
				if (this.Origin is not null)
				{
					return this.Origin.Copy(this.@public, this.synonymName.GetValue(), dropSynonymOptionsBuilder?.Build() ?? dropSynonymOptions, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, the node is emitted from the collected members plus
						// the builder's comments.
						return OraEmit.Instance.DropSynonym(this.synonymName.GetValue(), this.@public, dropSynonymOptionsBuilder?.Build() ?? dropSynonymOptions, this.Comments);
					}
					catch (ArgumentNullException e)
					{
						// Turns a null-member failure from OraEmit into the builder's
						// missing-member exception.
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Node for the FORCE keyword, one of the options that can follow the synonym name.
	/// </summary>
	public class OraDropSynonymForceOption : OraCompound, IOraDropSynonymOption
	{
		public readonly SqlKeyword Force;
		public new const string NodeName = "DropSynonymForceOption";
		// Factory
		private static NodeFactory factory = null;
		private const long uniqueKey = 639276723779715206L;

		[ExcludeFromCodeCoverage]
		internal OraDropSynonymForceOption(SqlKeyword force) :
			this(MemberValidation(force) ? force : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword force)
		{
			// Force is the only member, so it is the only possible null.
			string __msg__ = (force is null) ? "Force" : null;
			if (__msg__ != null) throw new ArgumentNullException(__msg__, "OraDropSynonymForceOption must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraDropSynonymForceOption(SqlKeyword force, int __filler) : base(0)
		{
			this.Force = force;
		}

		[ExcludeFromCodeCoverage]
		internal OraDropSynonymForceOption(SqlKeyword force, ref Zenletia.Common.AST.LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(force) ? force : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraDropSynonymForceOption(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword force) :
			base(ref locationInfo, false)
		{
			this.Force = force;
		}
		
		// Error Constructor

		[ExcludeFromCodeCoverage]
		protected OraDropSynonymForceOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDropSynonymForceOption(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDropSynonymForceOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraDropSynonymForceOption(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DropSynonymForceOption; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// The single slot holds Force; SlotCount is 1 to match.
				case 0: return slot.Fill(this.Force);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		[ExcludeFromCodeCoverage]
		public new static Factory<OraDropSynonymForceOption, OraDropSynonymForceOption.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		public OraDropSynonymForceOption Copy( ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Reuses the same Force keyword, since there is nothing else to change.
			OraDropSynonymForceOption node = OraEmit.Instance.CreateDropSynonymForceOption(this.Force);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer may substitute the Force keyword.
			return OraEmit.Instance.CreateDropSynonymForceOption(ctx.Apply(this.Force));
		}
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraDropSynonymForceOption, OraDropSynonymForceOption.Builder>
		{
			protected override OraDropSynonymForceOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraDropSynonymForceOption(ref location);
			}
			
			protected override OraDropSynonymForceOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDropSynonymForceOption(text);
			}
			
			public override OraDropSynonymForceOption.Builder CreateBuilder(OraDropSynonymForceOption node)
			{
				return new OraDropSynonymForceOption.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropSynonymForceOption>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraDropSynonymForceOption node, SerializerContext ctx)
			{
				// Force is the only child written, and CreateObject reads back exactly one child.
				ctx.Write(node.Force);
			}
			
			protected override OraDropSynonymForceOption CreateObject(SerializerContext ctx)
			{
				return new OraDropSynonymForceOption((SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraDropSynonymForceOption>
		{
			
			/// <summary>
			/// Has no editable members; the node is fully defined by its type.
			/// </summary>
			public Builder(OraDropSynonymForceOption origin = null) : base(origin)
			{
			}
			
			public override int TypeId { get { return OraConstants.DropSynonymForceOption; } }
		
			protected override OraDropSynonymForceOption BuildImpl()
			{
				if (this.Origin is not null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Takes only the builder's comments, so OraEmit must supply the Force
						// keyword itself.
						return OraEmit.Instance.DropSynonymForceOption(this.Comments);
					}
					catch (ArgumentNullException e)
					{
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
