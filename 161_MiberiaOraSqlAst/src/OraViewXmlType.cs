/*
 * Immutable syntax-tree node for an Oracle view clause of the form OF XMLTYPE, an optional schema
 * spec, then WITH OBJECT ID and a keyword or expression, holding seven children. The internal
 * constructors validate members before storing them. GetSlot, Replace, the serializer and the
 * deserializing constructor all walk the children in the same fixed order. Copy and Replace build
 * new nodes through OraEmit.Instance.CreateViewXmlType. The nested Builder tracks edits to the
 * schema spec, Id and DefaultOrExpr only, and BuildImpl either copies its origin node or calls
 * OraEmit.Instance.ViewXmlType to create a new one.
 */
namespace Miberia.Ora.Sql.Ast {

	using static OraEmit;
	using global::Miberia.AnsiSql.AST;

	using AST = global::Zenletia.Common.AST;
	using Tools = global::Zenletia.Common.Tools;
	using Serialization = global::Zenletia.Common.Serialization;
	using ComponentModel = global::System.ComponentModel;

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Immutable;

	/// <summary>
	/// <para>
	/// Represents a <see cref="OraViewXmlType" /> node defined by the following syntax:
	/// <c>Of XMLType XMLSchema_spec? WITH OBJECT ID (id | default | expr)</c>
	/// </para>
	/// </summary>
	public class OraViewXmlType : OraCompound
	{
		
		public readonly SqlKeyword Of;
		public readonly OraKeyword XMLType;
		/// <summary>
		/// The only member that may be absent; MemberValidation never checks it.
		/// </summary>
		public readonly AST.Option<OraXMLSchemaSpec> XMLSchemaSpec;
		public readonly SqlKeyword With;
		public readonly SqlKeyword Object;
		public readonly OraIdentifierOrIdKeyword Id;
		/// <summary>
		/// Holds either a keyword or an expression; validation requires the choice's Value to be
		/// non-null.
		/// </summary>
		public readonly AST.Choice<SqlKeyword,SqlExpr> DefaultOrExpr;

		public const string NodeName = "ViewXmlType"; 
		private static NodeFactory factory = null;
		/// <summary>
		/// Serializer key returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723779108472L;
		
		/// <summary>
		/// Validation runs inside the constructor-chain arguments, so it happens before any field
		/// is assigned; MemberValidation either returns true, so `of` is passed unchanged, or
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraViewXmlType(Miberia.AnsiSql.AST.SqlKeyword of, OraKeyword xMLType, AST.Option<OraXMLSchemaSpec> xMLSchemaSpec, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @object, OraIdentifierOrIdKeyword id, AST.Choice<SqlKeyword,SqlExpr> defaultOrExpr):
				this(MemberValidation(of, xMLType, with, @object, id, defaultOrExpr) ? of : null, xMLType, xMLSchemaSpec, with, @object, id, defaultOrExpr,0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword of, OraKeyword xMLType, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @object, OraIdentifierOrIdKeyword id, AST.Choice<SqlKeyword,SqlExpr> defaultOrExpr)
		{
			// Members are checked in declaration order, so only the first null is reported; with
			// both With and Id null, the exception names "With".
			string nullParamName =
				of == null ? "Of" :
				xMLType == null ? "XMLType" :
				with == null ? "With" :
				@object == null ? "Object" :
				id == null ? "Id" :
				defaultOrExpr.Value == null ? "DefaultOrExpr" :
				null;

			if (nullParamName != null)
				throw new ArgumentNullException(nullParamName, $"OraViewXmlType must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload; it skips validation and is the
		/// one CreateObject calls when deserializing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraViewXmlType(Miberia.AnsiSql.AST.SqlKeyword of, OraKeyword xMLType, AST.Option<OraXMLSchemaSpec> xMLSchemaSpec, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @object, OraIdentifierOrIdKeyword id, AST.Choice<SqlKeyword,SqlExpr> defaultOrExpr, int __filler) : base(0)
		{			
			this.Of = of;
			this.XMLType = xMLType;
			this.XMLSchemaSpec = xMLSchemaSpec;
			this.With = with;
			this.Object = @object;
			this.Id = id;
			this.DefaultOrExpr = defaultOrExpr;
			
		}

		/// <summary>
		/// Same validation as the first constructor, but keeps the supplied source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraViewXmlType(Miberia.AnsiSql.AST.SqlKeyword of, OraKeyword xMLType, AST.Option<OraXMLSchemaSpec> xMLSchemaSpec, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @object, OraIdentifierOrIdKeyword id, AST.Choice<SqlKeyword,SqlExpr> defaultOrExpr, ref AST.LocationInfo locationInfo):
				this(ref locationInfo, MemberValidation(of, xMLType, with, @object, id, defaultOrExpr) ? of : null, xMLType, xMLSchemaSpec, with, @object, id, defaultOrExpr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraViewXmlType(ref AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword of, OraKeyword xMLType, AST.Option<OraXMLSchemaSpec> xMLSchemaSpec, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword @object, OraIdentifierOrIdKeyword id, AST.Choice<SqlKeyword,SqlExpr> defaultOrExpr) : base(ref locationInfo, false)
		{
			this.Of = of;
			this.XMLType = xMLType;
			this.XMLSchemaSpec = xMLSchemaSpec;
			this.With = with;
			this.Object = @object;
			this.Id = id;
			this.DefaultOrExpr = defaultOrExpr;
		}

		/// <summary>
		/// Leaves all members null; isError marks the node as an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraViewXmlType(ref AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal OraViewXmlType(AST.Sequence<AST.PlainAtom> text) : base(text)
		{ }

		/// <summary>
		/// Error-node constructor used by NodeFactory.CreateErrorNode for a location; members stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraViewXmlType(ref AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		[ExcludeFromCodeCoverage]
		protected OraViewXmlType(AST.PlainAtom node) : base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ViewXmlType; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref AST.Slot slot)
		{
			// Slot indexes 0 to 6 follow the constructor order; the Option and Choice members fill
			// the slot themselves, and any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(Of); 
				case 1: return slot.Fill(XMLType); 
				case 2: return XMLSchemaSpec.Fill(ref slot); 
				case 3: return slot.Fill(With); 
				case 4: return slot.Fill(Object); 
				case 5: return slot.Fill(Id); 
				case 6: return DefaultOrExpr.Fill(ref slot); 
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 7; } }

		[ExcludeFromCodeCoverage]
		public static new AST.Factory<OraViewXmlType, Builder> Factory => factory ??= new NodeFactory();

		[ExcludeFromCodeCoverage]
		public OraViewXmlType Copy(AST.Option<OraXMLSchemaSpec>? xMLSchemaSpec = null, OraIdentifierOrIdKeyword id = null, AST.Choice<SqlKeyword,SqlExpr> defaultOrExpr = default, Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null or default argument keeps this node's current value; for the schema spec,
			// null keeps it, while a supplied Option replaces it. The keyword members are always
			// taken from this node.
			var result = OraEmit.Instance.CreateViewXmlType(Of, XMLType, xMLSchemaSpec == null ? XMLSchemaSpec : xMLSchemaSpec.Value, With, Object, id == null ? Id : id, defaultOrExpr.Kind == AST.ChoiceKind.Null ? DefaultOrExpr : defaultOrExpr);
			// Records the new node as a copy of this one, using the optional tracker token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override AST.Compound Replace(Tools.ReplacerContext ctx) =>
			OraEmit.Instance.CreateViewXmlType(ctx.Apply(Of), ctx.Apply(XMLType), ctx.Apply(XMLSchemaSpec), ctx.Apply(With), ctx.Apply(Object), ctx.Apply(Id), ctx.Apply(DefaultOrExpr));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : AST.Factory<OraViewXmlType, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override OraViewXmlType CreateErrorNode(ref AST.LocationInfo location) => new OraViewXmlType(ref location);
			[ExcludeFromCodeCoverage]
			protected override OraViewXmlType CreateErrorNode(AST.Sequence<AST.PlainAtom> text) => new OraViewXmlType(text);
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraViewXmlType node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
		internal class Serializer : AST.Compound.CompoundSerializer<OraViewXmlType>
		{
			[ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(OraViewXmlType node, Serialization.SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject, or the children would
				// be cast to the wrong types.
				ctx.Write(node.Of);
				ctx.Write(node.XMLType);
				node.XMLSchemaSpec.Serialize(ctx);
				ctx.Write(node.With);
				ctx.Write(node.Object);
				ctx.Write(node.Id);
				node.DefaultOrExpr.Serialize(ctx);
			}

			[ExcludeFromCodeCoverage]
			protected override OraViewXmlType CreateObject(Serialization.SerializerContext ctx) =>
				new OraViewXmlType((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), AST.Option<OraXMLSchemaSpec>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (OraIdentifierOrIdKeyword)ctx.Read(), AST.Choice<SqlKeyword,SqlExpr>.Read(ctx),0);
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : AST.CompoundBuilder<OraViewXmlType>
		{
			AST.BaseBuilder.Member<OraXMLSchemaSpec> xMLSchemaSpec;
			OraIdentifierOrIdKeyword id;
			AST.Choice<SqlKeyword,SqlExpr> defaultOrExpr;
		    AST.ChoiceBuilder<SqlKeyword,SqlExpr> defaultOrExprBuilder;

			/// <summary>
			/// When editing an existing node, the builder starts from its values; the schema spec
			/// is copied only when the origin has one.
			/// </summary>
			public Builder(OraViewXmlType origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.XMLSchemaSpec.HasValue)
					{
						xMLSchemaSpec.Value = origin.XMLSchemaSpec.Value;
					}

					this.id = origin.Id;
					this.defaultOrExpr = origin.DefaultOrExpr;
				}
			}
			[ExcludeFromCodeCoverage]
			public override int TypeId => OraConstants.ViewXmlType;

			public OraXMLSchemaSpec XMLSchemaSpec
			{
				get { return xMLSchemaSpec.Value; }
				set { xMLSchemaSpec.SetValue(value, this); }
			}

			public TBuilder GetXMLSchemaSpecBuilder<TNode, TBuilder>(AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraXMLSchemaSpec where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode>
				=> GetBuilder(factory, ref xMLSchemaSpec);

			public void SetXMLSchemaSpecBuilder<TNode>(AST.IAstBuilder<TNode> builder)
				where TNode : OraXMLSchemaSpec
				=>  xMLSchemaSpec.SetBuilder(builder, this);
			[ExcludeFromCodeCoverage]
			public AST.MemberProxy<OraXMLSchemaSpec> GetXMLSchemaSpecSlot() => 
				CreateMemberProxy( this, static b => ref b.xMLSchemaSpec);

			public OraIdentifierOrIdKeyword Id
			{
				get { return id; }
				set
				{
					// A null Id is rejected only for a new node; with an origin, a null Id makes
					// Copy keep the origin's Id.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "Id value can't be null.");
					}

					id = value;
					SetModified();
				}
			}
			public AST.ChoiceBuilder<SqlKeyword,SqlExpr> DefaultOrExprBuilder
				=> defaultOrExprBuilder ??= base.CreateChoiceBuilder(defaultOrExpr);

			/// <summary>
			/// Sets the value of this choice, discarding any pending changes made through <see cref="DefaultOrExprBuilder" />.
			/// </summary>
			/// <seealso cref="DefaultOrExprBuilder" />
			public AST.Choice<SqlKeyword,SqlExpr> DefaultOrExpr
			{
				get { return defaultOrExpr; }
				set
				{
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException(nameof(value), "DefaultOrExpr value can't be null.");
					}

					defaultOrExpr = value;
					SetModified();
	// Drops the choice builder so that its pending edits cannot override the value just assigned
	// when BuildImpl runs.
	defaultOrExprBuilder = null;
				}
			}

			[ExcludeFromCodeCoverage]
			protected override OraViewXmlType BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					// A built schema-spec builder wins over a stored value. If there is no schema
					// spec value, null is passed and Copy keeps the origin's spec. A null id or a
					// default choice likewise keeps the origin's members.
					return (origin.Copy(xMLSchemaSpec.Value is null ? (AST.Option<OraXMLSchemaSpec>?)null : AST.Option.New(xMLSchemaSpec.Builder?.Build() ?? xMLSchemaSpec.Value), id, defaultOrExprBuilder?.Build() ?? defaultOrExpr, CopyTrackerToken));
				}
				else
				{

					try
					{
						var emit = OraEmit.Instance;
						// Only the Id, the choice, the schema spec and the builder's Comments are
						// passed; the keyword members are not supplied by this builder.
						return emit.ViewXmlType(id, defaultOrExprBuilder?.Build() ?? defaultOrExpr, xMLSchemaSpec.Builder?.Build() ?? xMLSchemaSpec.Value, Comments);
					}
					catch (ArgumentNullException ex)
					{
						// A null member reported by the emitter is rethrown as the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}

				}
			}
		}
	}
}
