/* GENERATED SOURCE. DO NOT MODIFY. */


using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common;


namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Syntax-tree node for a table source of the shape keyword, "(", provider literal, ",",
	/// init-string literal, ")", ".", name, followed by the table-factor options held by the base
	/// class. The eight token and child fields are readonly, so a node is immutable after
	/// construction; changes go through Copy, Replace or the nested Builder, each of which produces
	/// a new node.
	/// </summary>
	public class TSqlOpenDataSourceTableFactor : SqlTableFactor, ITSqlAst
	{		
		#region PublicConstFields
		
		/// <summary>
		/// Node name constant for this node kind; AstType and Builder.TypeId use
		/// TSqlConstants.OpenDataSourceTableFactor instead.
		/// </summary>
		public const string NodeName = "OpenDataSourceTableFactor";
		#endregion PublicConstFields
		
		#region PublicReadOnlyProperties

		/// <summary>
		/// The First/After attributes chain the eight members into one fixed order, Opendatasource
		/// through ObjectName. GetSlot indexes 0 to 7 and the serializer's write and read sequences
		/// follow the same order, so a reordering here must be applied in all three places.
		/// </summary>
		[Zenletia.Common.AST.Compound.First]
		public readonly TSqlKeyword Opendatasource;
		[Zenletia.Common.AST.Compound.After("Opendatasource")]
		public readonly SqlPunctuator Lpar;
		[Zenletia.Common.AST.Compound.After("Lpar")]
		public readonly SqlLiteralExpr ProviderName;
		[Zenletia.Common.AST.Compound.After("ProviderName")]
		public readonly SqlPunctuator Comma;
		[Zenletia.Common.AST.Compound.After("Comma")]
		public readonly SqlLiteralExpr InitString;
		[Zenletia.Common.AST.Compound.After("InitString")]
		public readonly SqlPunctuator Rpar;
		[Zenletia.Common.AST.Compound.After("Rpar")]
		public readonly SqlOperator Dot;
		[Zenletia.Common.AST.Compound.After("Dot")]
		public readonly SqlName ObjectName;
		#endregion PublicReadOnlyProperties
		
		#region InternalConstructors
		/// <summary>
		/// Checked entry point: the ternary makes MemberValidation run before the protected
		/// constructor is chained to. Because the check either throws or returns true, the value
		/// passed on is always opendatasource itself. The trailing 0 only selects the overload that
		/// takes an int.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlOpenDataSourceTableFactor(TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName objectName, Sequence<ISqlTableFactorOption> options)
			: this(MemberValidation(opendatasource, lpar, providerName, comma, initString, rpar, dot, objectName, options)? opendatasource: default, lpar, providerName, comma, initString, rpar, dot, objectName, options, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming the first null argument, checking in member order
		/// with options last. Otherwise it returns true. It is a bool so it can run inside a
		/// constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName objectName, Sequence<ISqlTableFactorOption> options)
		{
			if (opendatasource == null) { throw new System.ArgumentNullException("Opendatasource", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			if (lpar == null) { throw new System.ArgumentNullException("Lpar", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			if (providerName == null) { throw new System.ArgumentNullException("ProviderName", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			if (comma == null) { throw new System.ArgumentNullException("Comma", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			if (initString == null) { throw new System.ArgumentNullException("InitString", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			if (rpar == null) { throw new System.ArgumentNullException("Rpar", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			if (dot == null) { throw new System.ArgumentNullException("Dot", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			if (objectName == null) { throw new System.ArgumentNullException("ObjectName", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			if (options == null) { throw new System.ArgumentNullException("Options", "TSqlOpenDataSourceTableFactor must not contain null members."); }
			
			return true;
		}
		#endregion InternalConstructors

		#region ProtectedConstructors

		/// <summary>
		/// Unchecked constructor that assigns the fields as given. The deserializer calls it
		/// directly, so nodes read back from a stream do not pass through MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlOpenDataSourceTableFactor(TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName objectName, Sequence<ISqlTableFactorOption> options, int __filler)
			: base(options, default)
		{
			Opendatasource = opendatasource;
			Lpar = lpar;
			ProviderName = providerName;
			Comma = comma;
			InitString = initString;
			Rpar = rpar;
			Dot = dot;
			ObjectName = objectName;
			if (InitToken != null) { }
		}

		/// <summary>
		/// Same null checks as the first internal constructor, but the node also receives the
		/// caller's LocationInfo, passed by ref to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlOpenDataSourceTableFactor(TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName objectName, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(opendatasource, lpar, providerName, comma, initString, rpar, dot, objectName, options)? opendatasource: default, lpar, providerName, comma, initString, rpar, dot, objectName, options)
		{
		}
		#endregion ProtectedConstructors
		
		#region ProtectedConstructors

		/// <summary>
		/// Unchecked counterpart of the LocationInfo constructor above; the ref parameter comes
		/// first so its signature differs from the int-filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlOpenDataSourceTableFactor(ref LocationInfo locationInfo, TSqlKeyword opendatasource, SqlPunctuator lpar, SqlLiteralExpr providerName, SqlPunctuator comma, SqlLiteralExpr initString, SqlPunctuator rpar, SqlOperator dot, SqlName objectName, Sequence<ISqlTableFactorOption> options)
			: base(ref locationInfo, options)
		{
			Opendatasource = opendatasource;
			Lpar = lpar;
			ProviderName = providerName;
			Comma = comma;
			InitString = initString;
			Rpar = rpar;
			Dot = dot;
			ObjectName = objectName;
			if (InitToken != null) { }
		}

		/// <summary>
		/// Builds a node with no members set, passing only location and the isError flag to the
		/// base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlOpenDataSourceTableFactor(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			if (InitToken != null) { }
		}

		/// <summary>
		/// Error-node constructor from raw atoms; NodeFactory.CreateErrorNode uses it when no
		/// location is available.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlOpenDataSourceTableFactor(Sequence<PlainAtom> text)
			: base(text)
		{
			if (InitToken != null) { }
		}

		/// <summary>
		/// Error-node constructor that always passes true as the base class's error flag;
		/// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlOpenDataSourceTableFactor(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			if (InitToken != null) { }
		}

		/// <summary>
		/// Builds the node from a single PlainAtom through the base class, leaving the eight
		/// members unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlOpenDataSourceTableFactor(PlainAtom node)
			: base(node)
		{
			if (InitToken != null) { }
		}
		#endregion ProtectedConstructors

		#region ProtectedProperties

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Same constant the Builder reports as TypeId, so a node and its builder identify as
			// the same kind.
			get { return TSqlConstants.OpenDataSourceTableFactor; }
		}
		#endregion ProtectedProperties

		#region ProtectedMethods

		/// <summary>
		/// Exposes the children by position. Indexes 0 to 7 are the single members in declaration
		/// order; index 8 hands the slot to the options sequence. Any other index throws, which is
		/// why SlotCount is 9.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Opendatasource);
				case 1: return slot.Fill(Lpar);
				case 2: return slot.Fill(ProviderName);
				case 3: return slot.Fill(Comma);
				case 4: return slot.Fill(InitString);
				case 5: return slot.Fill(Rpar);
				case 6: return slot.Fill(Dot);
				case 7: return slot.Fill(ObjectName);
				// Options delegates to the sequence's own Fill instead of slot.Fill, because it
				// holds a sequence rather than a single node.
				case 8: return Options.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 9; }
		}


		/// <summary>
		/// Factory that the base infrastructure uses to create error nodes and builders for this
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlOpenDataSourceTableFactor, TSqlOpenDataSourceTableFactor.Builder>
		{
			protected override TSqlOpenDataSourceTableFactor CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlOpenDataSourceTableFactor(ref location);
			}
			
			protected override TSqlOpenDataSourceTableFactor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlOpenDataSourceTableFactor(text);
			}
			
			public override TSqlOpenDataSourceTableFactor.Builder CreateBuilder(TSqlOpenDataSourceTableFactor node)
			{
				return new TSqlOpenDataSourceTableFactor.Builder(node);
			}
		}
		/// <summary>
		/// Filled lazily by the Factory property on first read and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

		/// <summary>
		/// Returned as the serializer's Key; it identifies this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723842528335L;
		
		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlOpenDataSourceTableFactor, TSqlOpenDataSourceTableFactor.Builder> Factory
		{
			// Creates the NodeFactory on first access and caches it in the static field.
			get { return factory ?? (factory = new TSqlOpenDataSourceTableFactor.NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlOpenDataSourceTableFactor>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the eight members in slot order, then the options sequence. CreateObject
			/// reads back in exactly this order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(TSqlOpenDataSourceTableFactor node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Opendatasource);
				ctx.Write(node.Lpar);
				ctx.Write(node.ProviderName);
				ctx.Write(node.Comma);
				ctx.Write(node.InitString);
				ctx.Write(node.Rpar);
				ctx.Write(node.Dot);
				ctx.Write(node.ObjectName);
				node.Options.Serialize(ctx);
			}

			protected override TSqlOpenDataSourceTableFactor CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The casts fail with InvalidCastException if the stream's order does not match
				// WriteChildren. The final 0 selects the unchecked constructor.
				return new TSqlOpenDataSourceTableFactor(
					(TSqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(SqlLiteralExpr)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(SqlLiteralExpr)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(SqlOperator)ctx.Read(),
					(SqlName)ctx.Read(),
					Sequence<ISqlTableFactorOption>.Read(ctx),
					0);
			}
		}
		#endregion ProtectedMethods

		#region PublicMethods
		/// <summary>
		/// Lets base-class code that only knows SqlTableFactor swap the options. All other members
		/// are kept by delegating to Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(options: options, trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// A null or omitted argument keeps the current value because of the ?? fallbacks, so Copy
		/// cannot clear a member. The keyword, parentheses, comma and dot are always reused from
		/// this node. For example, Copy(objectName: n) yields a node equal to this one except that
		/// ObjectName is n. The result is passed to TrackCopy with the token source before it is
		/// returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlOpenDataSourceTableFactor Copy(SqlLiteralExpr providerName = default, SqlLiteralExpr initString = default, SqlName objectName = default, Sequence<ISqlTableFactorOption> options = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var result = TSqlEmit.Instance.CreateOpenDataSourceTableFactor(this.Opendatasource, this.Lpar, providerName ?? this.ProviderName, this.Comma, initString ?? this.InitString, this.Rpar, this.Dot, objectName ?? this.ObjectName, options ?? this.Options);
			TrackCopy(result, trackerTokenSource);
			return result;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Unlike Copy, this runs every member through ctx.Apply, tokens and options included,
			// and builds the new node from the results.
			return TSqlEmit.Instance.CreateOpenDataSourceTableFactor(ctx.Apply(this.Opendatasource), ctx.Apply(this.Lpar), ctx.Apply(this.ProviderName), ctx.Apply(this.Comma), ctx.Apply(this.InitString), ctx.Apply(this.Rpar), ctx.Apply(this.Dot), ctx.Apply(this.ObjectName), ctx.Apply(this.Options));
		}
		#endregion PublicMethods
		#region PublicProperties

		[ExcludeFromCodeCoverage]
		public sealed override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}
		#endregion PublicProperties
		#region Builder
		/// <summary>
		/// Mutable builder covering only ProviderName, InitString, ObjectName and Options; the
		/// fixed tokens are not exposed. Build results depend on whether an origin node was
		/// supplied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlOpenDataSourceTableFactor>
		{
			public Builder(TSqlOpenDataSourceTableFactor origin = null)
				: base(origin)
			{
				// Seeds the editable members from the origin. Without an origin they stay unset
				// until assigned.
				if (origin != null)
				{
					this.providerName.Value = origin.ProviderName;
					this.initString.Value = origin.InitString;
					this.objectName.Value = origin.ObjectName;
					this.options = origin.Options;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.OpenDataSourceTableFactor; }
			}
			

			#region Nodes
			#region ProviderName
			/// <summary>
			/// The setter rejects null with ArgumentNullException; SetValue also receives the
			/// builder itself.
			/// </summary>
			public SqlLiteralExpr ProviderName { get { return this.providerName.Value; } set { this.providerName.SetValue(value ?? throw new System.ArgumentNullException("value", "ProviderName value can't be null."), this); } }
			
			/// <summary>
			/// Returns a nested builder for this child, created through the given factory and
			/// stored in the providerName member.
			/// </summary>
			public TBuilder GetProviderNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref this.providerName);
			
			public void SetProviderNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
				=> this.providerName.SetBuilder(builder, this);
			/// <summary>
			/// Creates the accessor delegate once and caches it in the static field for later
			/// calls.
			/// </summary>
			private static MemberAccessor<SqlLiteralExpr, Builder> GetProviderNameAccessor() => _getProviderNameAccessor ?? (_getProviderNameAccessor = GetProviderName);
			private static MemberAccessor<SqlLiteralExpr, Builder> _getProviderNameAccessor;
			
			private static ref Member<SqlLiteralExpr> GetProviderName(Builder builder) => ref builder.providerName;
			
			/// <summary>
			/// Returns a proxy over the providerName member, obtained through the cached static
			/// accessor.
			/// </summary>
			public MemberProxy<SqlLiteralExpr> GetProviderNameSlot() => CreateMemberProxy(this, GetProviderNameAccessor());			
			#endregion ProviderName			
			#region InitString
			/// <summary>
			/// Same null rule as ProviderName.
			/// </summary>
			public SqlLiteralExpr InitString { get { return this.initString.Value; } set { this.initString.SetValue(value ?? throw new System.ArgumentNullException("value", "InitString value can't be null."), this); } }
			
			public TBuilder GetInitStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref this.initString);
			
			public void SetInitStringBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
				=> this.initString.SetBuilder(builder, this);
			/// <summary>
			/// Cached in the static field below like the ProviderName accessor.
			/// </summary>
			private static MemberAccessor<SqlLiteralExpr, Builder> GetInitStringAccessor() => _getInitStringAccessor ?? (_getInitStringAccessor = GetInitString);
			private static MemberAccessor<SqlLiteralExpr, Builder> _getInitStringAccessor;
			
			private static ref Member<SqlLiteralExpr> GetInitString(Builder builder) => ref builder.initString;
			
			public MemberProxy<SqlLiteralExpr> GetInitStringSlot() => CreateMemberProxy(this, GetInitStringAccessor());			
			#endregion InitString			
			#region ObjectName
			/// <summary>
			/// Same null rule as ProviderName.
			/// </summary>
			public SqlName ObjectName { get { return this.objectName.Value; } set { this.objectName.SetValue(value ?? throw new System.ArgumentNullException("value", "ObjectName value can't be null."), this); } }
			
			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref this.objectName);
			
			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
				=> this.objectName.SetBuilder(builder, this);
			/// <summary>
			/// Cached in the static field below like the ProviderName accessor.
			/// </summary>
			private static MemberAccessor<SqlName, Builder> GetObjectNameAccessor() => _getObjectNameAccessor ?? (_getObjectNameAccessor = GetObjectName);
			private static MemberAccessor<SqlName, Builder> _getObjectNameAccessor;
			
			private static ref Member<SqlName> GetObjectName(Builder builder) => ref builder.objectName;
			
			public MemberProxy<SqlName> GetObjectNameSlot() => CreateMemberProxy(this, GetObjectNameAccessor());			
			#endregion ObjectName			
			#endregion Nodes			
			#region SequencesBuilders
			#region Options
			public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
			{
				get
				{
					// Created on first access from the current options. Once it exists, BuildImpl
					// uses its Build() result instead of the options field.
					return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
				}
			}

			public Sequence<ISqlTableFactorOption> Options
			{
				get { return this.options; }
				// Clears optionsBuilder so an older sequence builder does not override the newly
				// assigned sequence when BuildImpl prefers optionsBuilder over options.
				set { this.options = value; this.SetModified(); this.optionsBuilder = null; }
			}
			#endregion Options
			#endregion SequencesBuilders
			#region FieldsAndProperties

			#region NodesFields
			private Member<SqlLiteralExpr> providerName;
			private Member<SqlLiteralExpr> initString;
			private Member<SqlName> objectName;
			#endregion NodesFields			
			#region SequencesFields
			
			private Sequence<ISqlTableFactorOption> options;
			#endregion SequencesFields			
			#region SequencesBuildersFields
			
			private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
			#endregion SequencesBuildersFields
			#endregion FieldsAndProperties
			#region Methods

			/// <summary>
			/// With an origin, the builder's values go to Origin.Copy, so any null value falls back
			/// to the origin's member. Without one, a new node is emitted together with the
			/// builder's comments.
			/// </summary>
			protected override TSqlOpenDataSourceTableFactor BuildImpl()
			{
				if (Origin != null)
				{
					// The copy is tracked through CopyTrackerToken, and the origin's tokens are
					// reused unchanged.
					return Origin.Copy(providerName: this.providerName.GetValue(), initString: this.initString.GetValue(), objectName: this.objectName.GetValue(), options: this.optionsBuilder?.Build() ?? this.options, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TSqlEmit.Instance.OpenDataSourceTableFactor(providerName: this.providerName.GetValue(), initString: this.initString.GetValue(), objectName: this.objectName.GetValue(), options: this.optionsBuilder?.Build() ?? this.options, comments: this.Comments);
					}
					catch(System.ArgumentNullException e)
					{
						// A missing member surfaces as ArgumentNullException from the emitter; it
						// is converted through GetMissingMemberException before being rethrown.
						throw this.GetMissingMemberException(e);
					}
				}
			}
			#endregion Methods
		}
		#endregion
	}
}
