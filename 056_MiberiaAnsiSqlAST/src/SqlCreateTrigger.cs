/*
 * Represents a CREATE TRIGGER statement as a syntax tree node with a trigger start node and a
 * sequence of trigger clauses. The validating constructors reject null children before the base
 * constructor runs, while the error constructors build nodes with no children. GetSlot exposes the
 * children as TriggerStart then Body, and Serializer writes and reads them in that same order.
 * Copy, Replace and Builder.BuildImpl create new nodes through SqlEmit.Instance instead of
 * changing this one. A Builder either starts from an existing node, whose Copy it then calls, or
 * starts empty and asks SqlEmit for a fresh node.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;

	using Zenletia.Common.Serialization;

	using Miberia.Assessment.AssessmentMode.Attributes;

	using System;

	using System.ComponentModel.Composition;


	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Class with the properties of a Create Trigger AST
	/// </summary>
	[CategoryAttribute("DDL", true, false), GrammarElementAttribute("CREATE TRIGGER", true, false)]
	public class SqlCreateTrigger : SqlDataDefinitionLanguage, ISqlTopLevelObject, ISqlOutOfScopeTopLevelCodeUnit
	{
		/// <summary>
		/// Set by the validating constructors, which make it non-null, and read by GetName; the
		/// error constructors leave it null.
		/// </summary>
		public readonly SqlTriggerStart TriggerStart;
		
		/// <summary>
		/// Clause sequence, exposed as slot 1 and written to the stream after TriggerStart.
		/// </summary>
		public readonly Sequence<ISqlTriggerClause> Body;
		
		///<summary>
		/// Unique key of serialization
		///</summary>
		private const long uniqueKey = 639276723486508906L;

		public const string NodeName = "CreateTrigger";

		public string CodeUnitCategory
		{
			get { return "OUT OF SCOPE"; }
		}

		/// <summary>
		/// Reads the name through TriggerStart, so it needs a node that has one; on error nodes
		/// TriggerStart is null and this throws NullReferenceException.
		/// </summary>
		public ISqlName GetName()
		{
			return this.TriggerStart.Name;
		}

		public ElementKind GetElementKind()
		{
			return ElementKind.CreateTrigger;
		}

		/// <summary>
		/// MemberValidation runs inside the chained call's argument list, so a null child throws
		/// before any base constructor runs; it returns true or throws, so the ternary always
		/// passes triggerStart through, and the trailing default picks the overload with the filler
		/// parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateTrigger(SqlTriggerStart triggerStart, Zenletia.Common.AST.Sequence<ISqlTriggerClause> body): this(MemberValidation(triggerStart, body)? triggerStart: null, body, default)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlTriggerStart triggerStart, Zenletia.Common.AST.Sequence<ISqlTriggerClause> body)
		{
			// Members are checked in order, so only the first missing one is reported: if both are
			// null the parameter name is "TriggerStart".
			var missingMemberName = triggerStart is null? "TriggerStart": body is null? "Body": null;
			if (missingMemberName != null) throw new System.ArgumentNullException(missingMemberName, "SqlCreateTrigger must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only gives this overload its own signature; this overload skips
		/// validation and passes 0 to the base with no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateTrigger(SqlTriggerStart triggerStart, Zenletia.Common.AST.Sequence<ISqlTriggerClause> body, int __filler) : base(0)
		{
			this.TriggerStart = triggerStart;
			this.Body = body;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlCreateTrigger(SqlTriggerStart triggerStart, Zenletia.Common.AST.Sequence<ISqlTriggerClause> body, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(triggerStart, body)? triggerStart: null, body)
		{
		}
		
		/// <summary>
		/// Passes false for the error flag, marking this node as a normal, non-error node with
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateTrigger(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlTriggerStart triggerStart, Zenletia.Common.AST.Sequence<ISqlTriggerClause> body) : base(ref locationInfo, false)
		{
			this.TriggerStart = triggerStart;
			this.Body = body;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlCreateTrigger(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateTrigger(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error node built from a location only: the error flag is true and both children stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateTrigger(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlCreateTrigger(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.CreateTrigger; } }


		/// <summary>
		/// Index 0 fills the slot with TriggerStart, and index 1 lets the sequence fill it; any
		/// other index throws, so callers must stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.TriggerStart);
				case 1:
					return this.Body.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// Used through the shared Factory property: error nodes come from a location or from raw
		/// text atoms, and builders start from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlCreateTrigger, SqlCreateTrigger.Builder>
		{
			protected override SqlCreateTrigger CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlCreateTrigger(ref location);
			}

			protected override SqlCreateTrigger CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlCreateTrigger(text);
			}

			public override SqlCreateTrigger.Builder CreateBuilder(SqlCreateTrigger node)
			{
				return new SqlCreateTrigger.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlCreateTrigger, SqlCreateTrigger.Builder> Factory
		{
			get
			{
				// Created on first access and reused after that.
				return SqlCreateTrigger.factory ?? (SqlCreateTrigger.factory = new SqlCreateTrigger.NodeFactory());
			}
		}

		private static NodeFactory factory;
		
		/// <summary>
		/// A null argument keeps the current member, so Copy can replace members but never clear
		/// them; TrackCopy then records the new node against the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlCreateTrigger Copy(SqlTriggerStart triggerStart = default, Zenletia.Common.AST.Sequence<ISqlTriggerClause> body = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var result = SqlEmit.Instance.CreateCreateTrigger((triggerStart ?? TriggerStart), (body ?? Body));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through the replacer context and the parent is rebuilt from the
			// results, so replacements deep in the tree produce a new node.
			return SqlEmit.Instance.CreateCreateTrigger(ctx.Apply(this.TriggerStart), ctx.Apply(this.Body));
		}
		
		/// <summary>
		/// The stream Key ties serialized data to this type, and children are read back in the
		/// order they were written: TriggerStart, then Body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlCreateTrigger>
		{
			///<inheritdoc/>
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			///<inheritdoc/>
			protected override void WriteChildren(SqlCreateTrigger node, SerializerContext ctx)
			{
				ctx.Write(node.TriggerStart);
				node.Body.Serialize(ctx);
			}

			///<inheritdoc/>
			protected override SqlCreateTrigger CreateObject(SerializerContext ctx)
			{
				// Uses the constructor with the filler parameter, which skips MemberValidation, so
				// children read from the stream are stored without null checks and without
				// location info.
				return new SqlCreateTrigger(
				(SqlTriggerStart)ctx.Read(),
				Zenletia.Common.AST.Sequence<ISqlTriggerClause>.Read(ctx),
				0
				);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCreateTrigger>
		{
			/// <summary>
			/// Holds either a plain value or a nested builder for the trigger start, set through
			/// the TriggerStart setter or SetTriggerStartBuilder.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlTriggerStart> triggerStart;

			/// <summary>
			/// Plain body value, seeded from the origin; BuildImpl ignores it once bodyBuilder
			/// exists.
			/// </summary>
			private Zenletia.Common.AST.Sequence<ISqlTriggerClause> body;

			/// <summary>
			/// Created from body on first use of BodyBuilder; when present, its Build result wins
			/// over body in BuildImpl.
			/// </summary>
			private Zenletia.Common.AST.SequenceBuilder<ISqlTriggerClause> bodyBuilder;

			///<inheritdoc/>
			public Builder(SqlCreateTrigger origin = default): base(origin)
			{
				// Seeding from the origin lets a builder that changes nothing rebuild an
				// equivalent node.
				if (!(origin is null))
				{
					triggerStart.Value = origin.TriggerStart;
					body = origin.Body;
				}
			}

			///<inheritdoc/>
			public override int TypeId => SqlConstants.CreateTrigger;
			
			/// <summary>
			/// Gets or sets the value of <see cref="SqlCreateTrigger.TriggerStart"/>
			/// </summary>
			public SqlTriggerStart TriggerStart
			{
				get
				{
					return this.triggerStart.Value;
				}
				set
				{
					// Null is rejected here, so the member can only be cleared by never setting
					// it.
					this.triggerStart.SetValue(value ?? throw new System.ArgumentNullException("value", "TriggerStart value can't be null."), this);
				}
			}
			
			/// <summary>
			/// Gets the builder for the property <see cref="SqlCreateTrigger.TriggerStart"/>, or creates it if it doesn't exist.
			/// </summary>
			public TBuilder GetTriggerStartBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlTriggerStart
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTriggerStart, TNode, TBuilder>(factory, ref this.triggerStart);
			}

			/// <summary>
			/// Sets a builder for the property <see cref="SqlCreateTrigger.TriggerStart"/>
			/// </summary>
			public void SetTriggerStartBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlTriggerStart
			{
				this.triggerStart.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlTriggerStart>)builder, this);
			}
			
			/// <summary>
			/// Gets a <see cref="Zenletia.Common.AST.MemberProxy{TChild}"/> that represents the member <see cref="Zenletia.Common.AST.BaseBuilder.Member{TNode}"/>.<see cref="Zenletia.Common.AST.BaseBuilder.Member{TNode}.Value"/>
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<SqlTriggerStart> GetTriggerStartSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlCreateTrigger.Builder, SqlTriggerStart>(this, builder => ref builder.triggerStart);
			}

			/// <summary>
			/// Gets the builder for the property <see cref="SqlCreateTrigger.Body"/>, or creates it if it doesn't exist.
			/// </summary>
			public Zenletia.Common.AST.SequenceBuilder<ISqlTriggerClause> BodyBuilder => bodyBuilder ?? (bodyBuilder = base.CreateSequenceBuilder<ISqlTriggerClause>(body));
			
			/// <summary>
			/// Gets or sets the value of <see cref="SqlCreateTrigger.Body"/>
			/// </summary>
			public Zenletia.Common.AST.Sequence<ISqlTriggerClause> Body
			{
				get
				{
					return this.body;
				}
				set
				{
					// Assigning Body marks the builder modified and drops bodyBuilder, so edits
					// made through an older sequence builder are not applied over the new value.
					this.body = value;
					SetModified();
					this.bodyBuilder = null;
				}
			}

			///<inheritdoc/>
			protected override SqlCreateTrigger BuildImpl()
			{
				// With an origin the result goes through Copy, where null arguments keep the
				// origin's members, so members that were never set fall back to the origin's
				// values.
				if (!(Origin is null))
				{
					return Origin.Copy(triggerStart.GetValue(), bodyBuilder?.Build() ?? body, CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.CreateTrigger(
					triggerStart.GetValue(),
					bodyBuilder?.Build() ?? body
					);
				}
				catch (System.ArgumentNullException ex)
				{
					// A null member surfaces from SqlEmit as ArgumentNullException and is rethrown
					// through GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
