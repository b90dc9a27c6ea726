using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public class OraAddAttributeClusteringClause : OraAlterTableProperties
	{
		public readonly SqlKeyword Add;
		public readonly OraAttributeClusteringClause Attribute;
		public new const string NodeName = "AddAttributeClusteringClause";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778218640;

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal OraAddAttributeClusteringClause(SqlKeyword add, OraAttributeClusteringClause attribute)
			:this(MemberValidation(add,attribute)
				? add
				: null,
				attribute,
				0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword add, OraAttributeClusteringClause attribute)
		{
			
			string __missingMember
				= add == null ? "Add"
				: attribute == null ? "Attribute"
				: null;
			if (__missingMember != null) throw new System.ArgumentNullException(__missingMember, "OraAddAttributeClusteringClause must not contain null members.");
			
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraAddAttributeClusteringClause(SqlKeyword add, OraAttributeClusteringClause attribute, int __filler)
			:base(0)
		{
			
			Add = add;
			Attribute = attribute;
		}

		[ExcludeFromCodeCoverage]
		internal OraAddAttributeClusteringClause(SqlKeyword add, OraAttributeClusteringClause attribute, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(add,attribute)
				? add
				: null,
				attribute)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraAddAttributeClusteringClause(ref LocationInfo locationInfo, SqlKeyword add, OraAttributeClusteringClause attribute)
			:base(ref locationInfo, false)
		{
			Add = add;
			Attribute = attribute;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraAddAttributeClusteringClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal OraAddAttributeClusteringClause(Sequence<PlainAtom> text)
			: base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal OraAddAttributeClusteringClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraAddAttributeClusteringClause(PlainAtom node)
			: base(node)
		{ }

		#endregion Constructors

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AddAttributeClusteringClause;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Add);
				case 1:
					return slot.Fill(Attribute);

				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		
		#region Factory / Builder

		/// <summary>
		///  Auto generated factory instance for OraAddAttributeClusteringClause node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraAddAttributeClusteringClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraAddAttributeClusteringClause Copy(OraAttributeClusteringClause attribute = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAddAttributeClusteringClause res = OraEmit.Instance.CreateAddAttributeClusteringClause(this.Add,attribute ?? this.Attribute);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> OraEmit.Instance.CreateAddAttributeClusteringClause(ctx.Apply(Add),ctx.Apply(Attribute));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAddAttributeClusteringClause, Builder>
		{
			protected override OraAddAttributeClusteringClause CreateErrorNode(ref LocationInfo location)
				=> new OraAddAttributeClusteringClause(ref location);
			
			protected override OraAddAttributeClusteringClause CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraAddAttributeClusteringClause(text);

			public override Builder CreateBuilder(OraAddAttributeClusteringClause node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraAddAttributeClusteringClause>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(OraAddAttributeClusteringClause node, SerializerContext ctx)
			{
				ctx.Write(node.Add);
				ctx.Write(node.Attribute);
			}
			protected override OraAddAttributeClusteringClause CreateObject(SerializerContext ctx)
				=> new OraAddAttributeClusteringClause((SqlKeyword)ctx.Read(),(OraAttributeClusteringClause)ctx.Read(),0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAddAttributeClusteringClause>
		{
			Member<OraAttributeClusteringClause> attribute;

			public Builder(OraAddAttributeClusteringClause origin = null)
				: base(origin)
			{

				if (origin != null)
				{
					attribute.Value = origin.Attribute;
				}
			
			}

			public override int TypeId => OraConstants.AddAttributeClusteringClause;
			public OraAttributeClusteringClause Attribute
			{
				get => attribute.Value;
				set => attribute.SetValue(value ?? throw new System.ArgumentNullException("value", "Attribute value can't be null."), this);
			}

			public TBuilder GetAttributeBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraAttributeClusteringClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref attribute);

			public void SetAttributeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraAttributeClusteringClause
				=> attribute.SetBuilder(builder, this);
			
			public MemberProxy<OraAttributeClusteringClause> GetAttributeSlot()
				=> CreateMemberProxy(this, static s => ref s.attribute);

			protected override OraAddAttributeClusteringClause BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(attribute.GetValue(),CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.AddAttributeClusteringClause(attribute.GetValue(),Comments);
				}
				catch (ArgumentNullException nx)
				{
					throw GetMissingMemberException(nx);
				}
			}
		}

		#endregion
	}
}
