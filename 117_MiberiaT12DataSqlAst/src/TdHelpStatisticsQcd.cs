/*
 * An immutable syntax-tree node for a statement made of help and statistics keywords, a from
 * keyword and a required id, with optional current, on, name, for-query, sample-id and
 * using-modified parts. The internal constructors check the four required members with
 * MemberValidation and then chain to protected constructors that store the fields; the error
 * constructors build placeholder nodes instead. GetSlot exposes the ten children in one fixed
 * order, and the Serializer writes and reads them in that same order. Copy and Replace rebuild
 * nodes through TdEmit. Builder holds mutable state and either copies an Origin node or creates a
 * new one.
 */
namespace Miberia.T12Data.Sql.Ast
{
#pragma warning disable 108 // Some types inherit identifiers from outer ASTs

	/// <summary>
	/// Help, Current, Statistics and On are held by the base class, so this type adds six members,
	/// giving ten children in all.
	/// </summary>
	public class TdHelpStatisticsQcd : TdHelpStatisticsBase
	{
		#region Members

		/// <summary>
		/// Optional parts are Option values, so an absent part is an empty Option rather than a
		/// null reference.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> Name;
		/// <summary>
		/// From and Id are required: both internal constructors pass them through MemberValidation,
		/// which throws if either is null.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword From;
		public readonly Miberia.AnsiSql.AST.SqlName Id;
		public readonly Zenletia.Common.AST.Option<TdForQuery> ForQuery;
		public readonly Zenletia.Common.AST.Option<TdSampleId> SampleId;
		public readonly Zenletia.Common.AST.Option<TdUsingModified> UsingModified;

		public const string NodeName = "HelpStatisticsQcd";
		#endregion

		#region Constructors

		/// <summary>
		/// Validation runs inside the chained argument list because a constructor initializer
		/// cannot run statements before it chains. MemberValidation either throws or returns true,
		/// so the conditional always forwards help unchanged. The trailing 0 selects the protected
		/// overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpStatisticsQcd(
			TdKeyword help, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> current, 
			TdKeyword statistics, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> on, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name, 
			Miberia.AnsiSql.AST.SqlKeyword from, 
			Miberia.AnsiSql.AST.SqlName id, 
			Zenletia.Common.AST.Option<TdForQuery> forQuery, 
			Zenletia.Common.AST.Option<TdSampleId> sampleId, 
			Zenletia.Common.AST.Option<TdUsingModified> usingModified)
			: this(
				MemberValidation(help, statistics, from, id) ? help : null, 
				current, 
				statistics, 
				on, 
				name, 
				from, 
				id, 
				forQuery, 
				sampleId, 
				usingModified, 
				0)
		{
		}

		/// <summary>
		/// Checks the required members in the order Help, Statistics, From, Id and reports only the
		/// first null one. For example, if statistics and id are both null, the exception's
		/// parameter name is "Statistics". Optional members are not checked, since an empty Option
		/// is a valid value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TdKeyword help, 
			TdKeyword statistics, 
			Miberia.AnsiSql.AST.SqlKeyword from, 
			Miberia.AnsiSql.AST.SqlName id)
		{
			string memberName =
				help is null ? "Help" :
				statistics is null ? "Statistics" :
				from is null ? "From" :
				id is null ? "Id" :
				null;

			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "TdHelpStatisticsQcd must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores the members without validation. The unused __filler parameter only gives this
		/// overload a signature distinct from the internal one. The serializer's CreateObject calls
		/// this overload, so deserialized nodes skip MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdHelpStatisticsQcd(
			TdKeyword help, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> current, 
			TdKeyword statistics, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> on, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name, 
			Miberia.AnsiSql.AST.SqlKeyword from, 
			Miberia.AnsiSql.AST.SqlName id, 
			Zenletia.Common.AST.Option<TdForQuery> forQuery, 
			Zenletia.Common.AST.Option<TdSampleId> sampleId, 
			Zenletia.Common.AST.Option<TdUsingModified> usingModified, 
			int __filler)
			: base(help, 
				current, 
				statistics, 
				on, 
				0)
		{
			this.Name = name;
			this.From = from;
			this.Id = id;
			this.ForQuery = forQuery;
			this.SampleId = sampleId;
			this.UsingModified = usingModified;
		}
		#endregion

		#region Extended Constructors

		/// <summary>
		/// Same validation as the plain internal constructor, but the location is passed by ref
		/// through to the base constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpStatisticsQcd(
			TdKeyword help, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> current, 
			TdKeyword statistics, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> on, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name, 
			Miberia.AnsiSql.AST.SqlKeyword from, 
			Miberia.AnsiSql.AST.SqlName id, 
			Zenletia.Common.AST.Option<TdForQuery> forQuery, 
			Zenletia.Common.AST.Option<TdSampleId> sampleId, 
			Zenletia.Common.AST.Option<TdUsingModified> usingModified, 
			ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, 
				MemberValidation(help, statistics, from, id) ? help : null, 
				current, 
				statistics, 
				on, 
				name, 
				from, 
				id, 
				forQuery, 
				sampleId, 
				usingModified)
		{
		}

		/// <summary>
		/// Unvalidated counterpart that carries location info; the validating internal constructor
		/// above delegates here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdHelpStatisticsQcd(
			ref Zenletia.Common.AST.LocationInfo locationInfo,
			TdKeyword help, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> current, 
			TdKeyword statistics, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> on, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name, 
			Miberia.AnsiSql.AST.SqlKeyword from, 
			Miberia.AnsiSql.AST.SqlName id, 
			Zenletia.Common.AST.Option<TdForQuery> forQuery, 
			Zenletia.Common.AST.Option<TdSampleId> sampleId, 
			Zenletia.Common.AST.Option<TdUsingModified> usingModified)
			: base(ref locationInfo,
				help, 
				current, 
				statistics, 
				on)
		{
			this.Name = name;
			this.From = from;
			this.Id = id;
			this.ForQuery = forQuery;
			this.SampleId = sampleId;
			this.UsingModified = usingModified;
		}

		/// <summary>
		/// Leaves every member of this type unassigned and lets the base constructor record the
		/// location and error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdHelpStatisticsQcd(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}
		#endregion

		#region Error Constructors

		/// <summary>
		/// Error node built from raw text, used by NodeFactory when it cannot produce a proper
		/// node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdHelpStatisticsQcd(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node for a location; it always passes true as the base error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdHelpStatisticsQcd(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}


		#endregion

		#region Deprecated Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdHelpStatisticsQcd(Zenletia.Common.AST.PlainAtom node) 
			: base(node)
		{
		}
		#endregion

		#region ASTNode implementation

		/// <summary>
		/// The same TdConstants value is returned by Builder.TypeId, which ties the builder to this
		/// node type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.HelpStatisticsQcd; } }

		/// <summary>
		/// Index order follows the constructor parameter order: 0 Help, 1 Current, 2 Statistics, 3
		/// On, 4 Name, 5 From, 6 Id, 7 ForQuery, 8 SampleId, 9 UsingModified. Required members fill
		/// the slot directly; Help, Statistics and From are cast to Atom and Id to ICompound.
		/// Optional members delegate to their Option's Fill.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Zenletia.Common.AST.Atom)this.Help);
				case 1:
					return this.Current.Fill(ref slot);
				case 2:
					return slot.Fill((Zenletia.Common.AST.Atom)this.Statistics);
				case 3:
					return this.On.Fill(ref slot);
				case 4:
					return this.Name.Fill(ref slot);
				case 5:
					return slot.Fill((Zenletia.Common.AST.Atom)this.From);
				case 6:
					return slot.Fill((Zenletia.Common.AST.ICompound)this.Id);
				case 7:
					return this.ForQuery.Fill(ref slot);
				case 8:
					return this.SampleId.Fill(ref slot);
				case 9:
					return this.UsingModified.Fill(ref slot);
				default:
					// Any index outside 0 to 9 ends here, so SlotCount and the case list must
					// change together.
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled by GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 10; } }
		#endregion

		#region Factory

		/// <summary>
		/// Created on first access to Factory and then reused.
		/// </summary>
		private static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdHelpStatisticsQcd, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Supplies the two error-node paths and wraps an existing node in a Builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdHelpStatisticsQcd, Builder>
		{
			protected override TdHelpStatisticsQcd CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TdHelpStatisticsQcd(ref location);
			}

			protected override TdHelpStatisticsQcd CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdHelpStatisticsQcd(text);
			}

			public override Builder CreateBuilder(TdHelpStatisticsQcd node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer

		/// <summary>
		/// Returned as Key by the Serializer to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723624285282L;

		/// <summary>
		/// The ExportAttribute registers this class as an ISerializerDelegate with the
		/// System.ComponentModel.Composition container.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdHelpStatisticsQcd>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject exactly. Required members
			/// use ctx.Write, while optional members serialize through their Option so that absence
			/// is recorded.
			/// </summary>
			protected override void WriteChildren(TdHelpStatisticsQcd node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Help);
				node.Current.Serialize(ctx);
				ctx.Write(node.Statistics);
				node.On.Serialize(ctx);
				node.Name.Serialize(ctx);
				ctx.Write(node.From);
				ctx.Write(node.Id);
				node.ForQuery.Serialize(ctx);
				node.SampleId.Serialize(ctx);
				node.UsingModified.Serialize(ctx);
			}

			protected override TdHelpStatisticsQcd CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads the members back in write order and passes 0 to reach the unvalidated
				// protected constructor.
				return new TdHelpStatisticsQcd(
					(TdKeyword)ctx.Read(), 
					Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 
					(TdKeyword)ctx.Read(), 
					Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 
					Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx), 
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
					(Miberia.AnsiSql.AST.SqlName)ctx.Read(), 
					Zenletia.Common.AST.Option<TdForQuery>.Read(ctx), 
					Zenletia.Common.AST.Option<TdSampleId>.Read(ctx), 
					Zenletia.Common.AST.Option<TdUsingModified>.Read(ctx), 
					0);
			}
		}
		#endregion

		#region Copy

		/// <summary>
		/// Lets callers that only know the base type copy this node while changing just the current
		/// and on flags.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TdHelpStatisticsBase CopyHelpStatisticsBase(
			bool? current, 
			bool? on, 
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(
				current: current, 
				on: on, 
				trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps the existing value. For current and on, true inserts a new keyword
		/// and false drops it, so Copy(current: false) removes CURRENT and leaves the rest. The
		/// Option parameters replace the member whenever they are non-null, so passing an empty
		/// Option clears that part. Id can be replaced but not removed, because null keeps this.Id.
		/// Help, Statistics and From are always reused.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpStatisticsQcd Copy(
			bool? current = null, 
			bool? on = null, 
			Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>? name = null, 
			Miberia.AnsiSql.AST.SqlName id = null, 
			Zenletia.Common.AST.Option<TdForQuery>? forQuery = null, 
			Zenletia.Common.AST.Option<TdSampleId>? sampleId = null, 
			Zenletia.Common.AST.Option<TdUsingModified>? usingModified = null, 
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateHelpStatisticsQcd(
				this.Help, 
				current == null ? this.Current : current.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Current : Zenletia.Common.AST.Option.Empty, 
				this.Statistics, 
				on == null ? this.On : on.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.On : Zenletia.Common.AST.Option.Empty, 
				name != null ? name.Value : this.Name, 
				this.From, 
				id ?? this.Id, 
				forQuery != null ? forQuery.Value : this.ForQuery, 
				sampleId != null ? sampleId.Value : this.SampleId, 
				usingModified != null ? usingModified.Value : this.UsingModified);

			// Records the link between the original node and its copy, using the supplied token
			// source.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

		#region Replace

		/// <summary>
		/// Applies the replacer to every child in slot order and builds a new node through TdEmit
		/// from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateHelpStatisticsQcd(
				ctx.Apply(this.Help), 
				ctx.Apply(this.Current), 
				ctx.Apply(this.Statistics), 
				ctx.Apply(this.On), 
				ctx.Apply(this.Name),
				ctx.Apply(this.From), 
				ctx.Apply(this.Id), 
				ctx.Apply(this.ForQuery), 
				ctx.Apply(this.SampleId), 
				ctx.Apply(this.UsingModified));
		}
		#endregion

		#region Builder

		/// <summary>
		/// Mutable counterpart of the node. When it is made from an origin node, its fields are
		/// seeded from that node; otherwise every field starts unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdHelpStatisticsQcd>
		{
			#region Attributes 
			/// <summary>
			/// A null flag means no change is requested. When an Origin exists, BuildImpl passes
			/// the flag to Copy, where null keeps the origin's keyword.
			/// </summary>
			bool? current;
			bool? on;
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> id;
			Zenletia.Common.AST.BaseBuilder.Member<TdForQuery> forQuery;
			Zenletia.Common.AST.BaseBuilder.Member<TdSampleId> sampleId;
			Zenletia.Common.AST.BaseBuilder.Member<TdUsingModified> usingModified;
			#endregion Attributes 

			#region Constructors
			public Builder(TdHelpStatisticsQcd origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Current.HasValue)
					{
						// Only true is ever stored here. An absent keyword leaves the flag null,
						// which Copy also treats as "keep the origin's value", so the outcome is
						// the same.
						this.current = origin.Current.HasValue;
					}
					if (origin.On.HasValue)
					{
						this.on = origin.On.HasValue;
					}
					if (origin.Name.HasValue)
					{
						this.name.Value = origin.Name.Value;
					}
					// Id is required on every node, so it is copied without a HasValue check.
					this.id.Value = origin.Id;
					if (origin.ForQuery.HasValue)
					{
						this.forQuery.Value = origin.ForQuery.Value;
					}
					if (origin.SampleId.HasValue)
					{
						this.sampleId.Value = origin.SampleId.Value;
					}
					if (origin.UsingModified.HasValue)
					{
						this.usingModified.Value = origin.UsingModified.Value;
					}
				}
			}
			#endregion Constructors

			#region Members 

			public override int TypeId { get { return TdConstants.HelpStatisticsQcd; } }
			#region Current
			public bool? Current
			{
				get { return current; }

				set
				{
					current = value;
					// Marks the builder as changed after every assignment, including assigning the
					// same value again.
					this.SetModified();
				}
			}
			#endregion

			#region On
			public bool? On
			{
				get { return on; }

				set
				{
					on = value;
					this.SetModified();
				}
			}
			#endregion

			#region Name
			public Miberia.AnsiSql.AST.SqlName Name
			{
				get { return name.Value; }
				// Unlike Id, Name accepts null through SetValue.
				set { name.SetValue(value, this); }
			}

			/// <summary>
			/// Returns a nested builder for the name member. At build time a nested builder takes
			/// precedence over a plain value, because BuildImpl uses Builder?.Build() before Value.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				name.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
			{
				// The selector returns the field by reference, so the proxy works on this
				// builder's own member and not on a copy.
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (builder) => ref builder.name);
			}
			#endregion

			#region Id
			public Miberia.AnsiSql.AST.SqlName Id
			{
				get { return id.Value; }
				// Id is required, so null is rejected here before it can reach the member.
				set { id.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Id value can't be null."), this); }
			}

			public TBuilder GetIdBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref id);
			}

			public void SetIdBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				id.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetIdSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (builder) => ref builder.id);
			}
			#endregion

			#region ForQuery
			public TdForQuery ForQuery
			{
				get { return forQuery.Value; }
				set { forQuery.SetValue(value, this); }
			}

			public TBuilder GetForQueryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdForQuery
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref forQuery);
			}

			public void SetForQueryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : TdForQuery
			{
				forQuery.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<TdForQuery> GetForQuerySlot()
			{
				return CreateMemberProxy<Builder, TdForQuery>(this, (builder) => ref builder.forQuery);
			}
			#endregion

			#region SampleId
			public TdSampleId SampleId
			{
				get { return sampleId.Value; }
				set { sampleId.SetValue(value, this); }
			}

			public TBuilder GetSampleIdBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdSampleId
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref sampleId);
			}

			public void SetSampleIdBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : TdSampleId
			{
				sampleId.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<TdSampleId> GetSampleIdSlot()
			{
				return CreateMemberProxy<Builder, TdSampleId>(this, (builder) => ref builder.sampleId);
			}
			#endregion

			#region UsingModified
			public TdUsingModified UsingModified
			{
				get { return usingModified.Value; }
				set { usingModified.SetValue(value, this); }
			}

			public TBuilder GetUsingModifiedBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdUsingModified
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref usingModified);
			}

			public void SetUsingModifiedBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : TdUsingModified
			{
				usingModified.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<TdUsingModified> GetUsingModifiedSlot()
			{
				return CreateMemberProxy<Builder, TdUsingModified>(this, (builder) => ref builder.usingModified);
			}
			#endregion
			#endregion Members

			/// <summary>
			/// Takes one of two paths. With an Origin it calls Origin.Copy with the collected
			/// overrides and the builder's CopyTrackerToken. Without one it creates a new node
			/// through TdEmit and passes the builder's Comments. In both paths, an optional member
			/// built from a nested builder wins over one set directly.
			/// </summary>
			protected override TdHelpStatisticsQcd BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						current: current, 
						on: on, 
						name: name.Builder?.Build() ?? name.Value, 
						id: id.GetValue(), 
						forQuery: forQuery.Builder?.Build() ?? forQuery.Value, 
						sampleId: sampleId.Builder?.Build() ?? sampleId.Value, 
						usingModified: usingModified.Builder?.Build() ?? usingModified.Value, 
						trackerTokenSource: this.CopyTrackerToken);
				}

				// An ArgumentNullException raised while the new node is created is not passed on
				// directly; it is converted into the exception produced by
				// GetMissingMemberException.
				try
				{
					// Id comes first in this call, and Help, Statistics and From are not supplied
					// by the builder.
					return TdEmit.Instance.HelpStatisticsQcd(
						id.GetValue(), 
						current, 
						on, 
						name.Builder?.Build() ?? name.Value, 
						forQuery.Builder?.Build() ?? forQuery.Value, 
						sampleId.Builder?.Build() ?? sampleId.Value, 
						usingModified.Builder?.Build() ?? usingModified.Value, 
						comments: Comments
						);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
#pragma warning restore 108
}
