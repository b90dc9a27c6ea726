/*
 * Models a physical-properties organization body as an immutable syntax-tree node with two
 * children: an External keyword followed by an external table clause. Nodes come from the
 * validating internal constructors, from Copy and Replace through OraEmit, or from the Builder,
 * and the cached NodeFactory supplies error nodes. Generic traversal reads the children through
 * SlotCount and GetSlot in a fixed order, and the nested Serializer writes and reads them in that
 * same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
	#region OraPhysicalPropertiesOrgExternal

	/// <summary>
	/// Represents a node PhysicalPropertiesOrgExternal of type OraPhysicalPropertiesOrgExternal
	/// </summary>
	public class OraPhysicalPropertiesOrgExternal : OraPhysicalPropertyOrganizationBody
	{
		/// <summary>
		/// Child Child External
		/// </summary>
		public readonly SqlKeyword External;
		/// <summary>
		/// Child Child OrgExternalTableClause
		/// </summary>
		public readonly OraExternalTableClause OrgExternalTableClause;

		/// <summary>
		/// The production name
		/// </summary>
		public const string NodeName = "PhysicalPropertiesOrgExternal";

		
		/// <summary>
		/// Created by the Factory getter on its first access and returned again on every later
		/// access.
		/// </summary>
		private static NodeFactory factory = null;

		private const long uniqueKey = 639276723778769663L;

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the chained-call argument list, so both null checks finish
		/// before any field is assigned; it either returns true or throws, so the ternary always
		/// forwards external unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesOrgExternal(SqlKeyword external, OraExternalTableClause orgExternalTableClause) : this(MemberValidation(external, orgExternalTableClause) ? external : default, orgExternalTableClause, 0) { }
		//Auxiliary constructor to avoid ambiguity at parameter ordering
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword external, OraExternalTableClause orgExternalTableClause)
		{
			if (external == null) throw new ArgumentNullException("External", "OraPhysicalPropertiesOrgExternal must not contain null members.");
			if (orgExternalTableClause == null) throw new ArgumentNullException("OrgExternalTableClause", "OraPhysicalPropertiesOrgExternal must not contain null members.");
            return true;
		}
		
		/// <summary>
		/// Assigns without any null check, which is why the Serializer's CreateObject can call it;
		/// the unused int only gives it a signature distinct from the two-argument internal
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesOrgExternal(SqlKeyword external, OraExternalTableClause orgExternalTableClause, int __filler) : base(0)
		{
			External = external;
			OrgExternalTableClause = orgExternalTableClause;
		}

		/// <summary>
		/// Validates like the two-argument constructor, then forwards with the location first; base
		/// receives isError false, so the node records its position as a regular node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesOrgExternal(SqlKeyword external, OraExternalTableClause orgExternalTableClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(external, orgExternalTableClause) ? external : default, orgExternalTableClause) { }
		//Auxiliary constructor to avoid ambiguity at parameter ordering

		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesOrgExternal(ref LocationInfo locationInfo, SqlKeyword external, OraExternalTableClause orgExternalTableClause) : base(ref locationInfo, false)
		{
			External = external;
			OrgExternalTableClause = orgExternalTableClause;
		}

		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesOrgExternal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// The text and location-only constructors back NodeFactory.CreateErrorNode; they assign
		/// neither readonly child, so both stay null, and the location form passes isError true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPhysicalPropertiesOrgExternal(Sequence<PlainAtom> text) : base(text) {	}

		[ExcludeFromCodeCoverage]
		protected internal OraPhysicalPropertiesOrgExternal(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesOrgExternal(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get  
			{ 
				return OraConstants.PhysicalPropertiesOrgExternal;
			} 
		}
		/// <summary>
		/// Slot 0 holds External and slot 1 the clause, matching SlotCount of 2; any other index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(External);
				case 1: return slot.Fill(OrgExternalTableClause);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ 
			get 
			{
				return 2;
			} 
		}
		
		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPhysicalPropertiesOrgExternal, Builder>
		{
			protected override OraPhysicalPropertiesOrgExternal CreateErrorNode(ref LocationInfo location)
			{
				return new OraPhysicalPropertiesOrgExternal(ref location);
			}

			protected override OraPhysicalPropertiesOrgExternal CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPhysicalPropertiesOrgExternal(text);
			}

			public override Builder CreateBuilder(OraPhysicalPropertiesOrgExternal node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraPhysicalPropertiesOrgExternal, Builder> Factory
		{
			get
			{
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}

		#endregion

		#region Copy
		
		/// <summary>
		/// Copies the current node.		/// 
		/// </summary>
		/// <returns>A new copy of the node.</returns>
		[ExcludeFromCodeCoverage]
		public OraPhysicalPropertiesOrgExternal Copy(
			OraExternalTableClause orgExternalTableClause = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// External is always taken from this node; a null orgExternalTableClause, which is
			// also the default, keeps the current clause, so Copy can replace the clause but never
			// clear it.
			var res = OraEmit.Instance.CreatePhysicalPropertiesOrgExternal(
				this.External,
				orgExternalTableClause ?? this.OrgExternalTableClause);
			TrackCopy(res, trackerTokenSource);
			return res;
		}
		
		#endregion
		
		#region Serialization
		
		/// <summary>
		/// Exported to MEF under ISerializerDelegate; WriteChildren and CreateObject must keep the
		/// same order, External first and the clause second.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPhysicalPropertiesOrgExternal>
		{
			public override long Key
			{
				get
				{ 
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraPhysicalPropertiesOrgExternal node, SerializerContext ctx)
			{
				ctx.Write(node.External);
				ctx.Write(node.OrgExternalTableClause);
			}

#pragma warning disable 0219
			protected override OraPhysicalPropertiesOrgExternal CreateObject(SerializerContext ctx)
			{
				// Reads back in write order through the filler constructor, so MemberValidation is
				// skipped on deserialization.
				return new OraPhysicalPropertiesOrgExternal(
					(SqlKeyword)ctx.Read(),
					 (OraExternalTableClause)ctx.Read(), 0);
			}
#pragma warning restore 0219
		}
		#endregion
		
		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Ast.OraEmit.Instance.CreatePhysicalPropertiesOrgExternal(
				ctx.Apply(this.External),
				ctx.Apply(this.OrgExternalTableClause));
		}
		#endregion
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPhysicalPropertiesOrgExternal>
		{
			public Builder (OraPhysicalPropertiesOrgExternal origin = default) : base(origin) 
			{
				if(origin != null)
				{
					// The builder tracks only the clause; it has no member for External, so a node
					// built from an origin takes that keyword from the origin through Copy.
					this.orgExternalTableClause.Value = origin.OrgExternalTableClause;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return OraConstants.PhysicalPropertiesOrgExternal;
				}
			}

			Member<OraExternalTableClause> orgExternalTableClause;
			public OraExternalTableClause OrgExternalTableClause
			{
				get { return this.orgExternalTableClause.Value; }
				// A null clause is rejected when it is set, not later at build time.
				set { this.orgExternalTableClause.SetValue(value ?? throw new ArgumentNullException("value", "OrgExternalTableClause value can't be null."), this); }
			}

			public TBuilder GetOrgExternalTableClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraExternalTableClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The returned child builder takes priority in BuildImpl, where its Build result
				// is used instead of the stored Value.
				return this.GetBuilder(factory, ref this.orgExternalTableClause);
			}
			public void SetOrgExternalTableClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraExternalTableClause
			{
				this.orgExternalTableClause.SetBuilder(builder, this);
			}

			
			public MemberProxy<OraExternalTableClause> GetOrgExternalTableClauseSlot()
			{
				return CreateMemberProxy<Builder, OraExternalTableClause>(this, builder => ref builder.orgExternalTableClause);
			}
			protected override OraPhysicalPropertiesOrgExternal BuildImpl()
			{
				// With an origin, the result is a Copy of that origin using the same copy tracker
				// token; the clause comes from the child builder if one was set, otherwise from
				// the stored Value.
				if(this.Origin != default)
				{
					return this.Origin.Copy(
					this.orgExternalTableClause.Builder?.Build() ?? this.orgExternalTableClause.Value, this.CopyTrackerToken);
				}
				else
				{
					// Without an origin, only the clause and the collected Comments reach OraEmit;
					// any ArgumentNullException from that call is rethrown as the exception
					// GetMissingMemberException builds.
					try
					{
						return OraEmit.Instance.PhysicalPropertiesOrgExternal(
			this.orgExternalTableClause.Builder?.Build() ?? this.orgExternalTableClause.Value, this.Comments);
					}
					catch (ArgumentNullException exn)
					{
						throw GetMissingMemberException(exn);
					}
				}
			}
		}
	}
	#endregion
}
