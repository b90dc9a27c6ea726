/*
 * Models a T-SQL index reference: a required index name, an optional ON keyword, an optional
 * object name and an optional WITH index option. It adds the WITH option to the ANSI SQL base
 * node. Nodes are immutable. Changed versions come from Copy, Replace or the nested Builder, and
 * each of these creates the new node through TSqlEmit. The slot order 0 to 3 (IndexName, On,
 * ObjectName, WithIndexOption) is shared by GetSlot, Replace and the Serializer, which writes and
 * reads children in that order. NodeFactory supplies error nodes and builders through the static
 * Factory property.
 */
namespace Miberia.Transact.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Immutable;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;

	public class TSqlIndexOnObject : SqlIndexOnObject
	{
		/// <summary>
		/// Fourth child (slot 3). It may be an empty Option when the statement has no WITH clause.
		/// </summary>
		public readonly Option<TSqlWithIndexOption> WithIndexOption;
		public const string NodeName = "IndexOnObject";
		/// <summary>
		/// Assigned once in the static constructor from TSqlLanguageServices, then read by every
		/// instance constructor.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723842279670L;

		public override ISqlName GetName()
		{
			return GetNameScopeTable();
		}
		
		/// <summary>
		/// Uses the explicit object name when there is one. Otherwise it takes the left part of a
		/// qualified index name, so "t.ix" with no ON object gives "t". A plain "ix" with no object
		/// name gives null.
		/// </summary>
		public override ISqlName GetNameScopeTable()
		{
			if (this.ObjectName.HasValue)
				return this.ObjectName.Value;

			return this.IndexName is ISqlQualifiedName qualifiedIndexName
				? qualifiedIndexName.GetLeftPart()
				: null;
		}

		/// <summary>
		/// Complements GetNameScopeTable. With no object name, a qualified "t.ix" yields "ix". When
		/// ObjectName is present, the whole IndexName is returned unchanged, even if it is
		/// qualified.
		/// </summary>
		public override ISqlName GetScopedIndexName()
		{
			return !this.ObjectName.HasValue && this.IndexName is ISqlQualifiedName qualifiedIndexName
				? qualifiedIndexName.GetRightPart()
				: this.IndexName;
		}
		
		/// <summary>
		/// Placing the null check inside the constructor initializer makes it run before the base
		/// constructor. The trailing 0 only selects the protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlIndexOnObject(
			SqlName indexName, 
			Option<SqlKeyword> on, 
			Option<SqlName> objectName, 
			Option<TSqlWithIndexOption> withIndexOption)
			: this((MemberValidation(indexName) ? indexName : null), on, objectName, withIndexOption,  0)
		{
		}
		
		/// <summary>
		/// Throws ArgumentNullException naming "IndexName" when the index name is null. Returning
		/// true lets the check sit inside a conditional expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName indexName)
		{
			string message = 
				(indexName == null)? "IndexName": null;
			
			if (message != null)
				throw new System.ArgumentNullException(message, "TSqlIndexOnObject must not contain null members.");
				
			return true;
		}
		
		/// <summary>
		/// The __filler argument only separates this signature from the internal one. This path
		/// does no null check, and the Serializer uses it for that reason.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlIndexOnObject(
			SqlName indexName, 
			Option<SqlKeyword> on, 
			Option<SqlName> objectName, 
			Option<TSqlWithIndexOption> withIndexOption, 
			int __filler)
			: base(indexName, on, objectName,  0)
		{

			{
				object temp = InitToken;
			}

			this.WithIndexOption = withIndexOption;
		}
		
		[ExcludeFromCodeCoverage]
		internal TSqlIndexOnObject(
			SqlName indexName, 
			Option<SqlKeyword> on, 
			Option<SqlName> objectName, 
			Option<TSqlWithIndexOption> withIndexOption, 
			ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(indexName)? indexName: null), on, objectName, withIndexOption)
		{
		}
		
		/// <summary>
		/// Target of the validating location-aware constructor; it stores the WITH option after the
		/// base sets the other three children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlIndexOnObject(
			ref LocationInfo locationInfo, 
			SqlName indexName, 
			Option<SqlKeyword> on, 
			Option<SqlName> objectName, 
			Option<TSqlWithIndexOption> withIndexOption)
			: base(ref locationInfo, indexName, on, objectName)
		{

			{
				object temp = InitToken;
			}

			this.WithIndexOption = withIndexOption;
		}
		
		/// <summary>
		/// Builds a node from a location and an error flag, leaving all children unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlIndexOnObject(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{

			{
				object temp = InitToken;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlIndexOnObject(Sequence<PlainAtom> text)
			: base(text)
		{

			{
				object temp = InitToken;
			}
		}
		
		/// <summary>
		/// Always passes true as the error flag. NodeFactory uses this overload for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlIndexOnObject(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

			{
				object temp = InitToken;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlIndexOnObject(PlainAtom node)
			: base(node)
		{

			{
				object temp = InitToken;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.IndexOnObject;
			}

		}
		
		/// <summary>
		/// Maps slot indexes 0 to 3 to the children in the same order as the Serializer. Any index
		/// outside that range throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.IndexName);
				case 1:
					{
						Option<SqlKeyword> temp = this.On;
						return temp.Fill(ref slot);
					}

				case 2:
					{
						Option<SqlName> temp = this.ObjectName;
						return temp.Fill(ref slot);
					}

				case 3:
					return this.WithIndexOption.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}

		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}

		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlIndexOnObject, Builder> Factory
		{
			get
			{
				return (factory ?? (factory = new NodeFactory()));
			}

		}
		
		/// <summary>
		/// A null argument keeps the current value. For on, true yields the ON keyword, false
		/// yields an empty Option, and null keeps this.On. objectName and withIndexOption are
		/// nullable Options, so passing an empty Option clears the member while null keeps it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlIndexOnObject Copy(
			SqlName indexName = null, 
			bool? on = null, 
			Option<SqlName>? objectName = null, 
			Option<TSqlWithIndexOption>? withIndexOption = null, 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreateIndexOnObject(
					((indexName != null)?indexName: this.IndexName), 
					((on != null)? ( ((bool)on)?((Option<SqlKeyword>)(SqlKeyword)((Miberia.AnsiSql.AST.Keyword.On))): (Option<SqlKeyword>)Option.Empty): this.On), 
					(((objectName != null))? ((Option<SqlName>)objectName): this.ObjectName), 
					(((withIndexOption != null))? ((Option<TSqlWithIndexOption>)withIndexOption): this.WithIndexOption));
			
			// Registers the new node as a copy of this one, using the given tracker token source.
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from each child after the context has been applied, in slot order.
			return TSqlEmit.Instance.CreateIndexOnObject(ctx.Apply(this.IndexName), ctx.Apply(this.On), ctx.Apply(this.ObjectName), ctx.Apply(this.WithIndexOption));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return TSqlLanguageServices.Instance;
			}

		}
		
		/// <summary>
		/// Used through the static Factory property to make error nodes and builders for this node
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlIndexOnObject, Builder>
		{
			protected override TSqlIndexOnObject CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlIndexOnObject(ref location);
			}

			protected override TSqlIndexOnObject CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlIndexOnObject(text);
			}

			public override Builder CreateBuilder(TSqlIndexOnObject node)
			{
				return new Builder(node);
			}

		}
		
		/// <summary>
		/// The Export attribute makes this serializer discoverable through MEF as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TSqlIndexOnObject>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}

			}
			
			protected override void WriteChildren(TSqlIndexOnObject node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.IndexName);
				node.On.Serialize(ctx);
				node.ObjectName.Serialize(ctx);
				node.WithIndexOption.Serialize(ctx);
			}
			
			protected override TSqlIndexOnObject CreateObject(SerializerContext ctx)
			{
				// Goes through the __filler constructor, so a null IndexName read here is not
				// rejected.
				return new TSqlIndexOnObject(((SqlName)ctx.Read()), Option<SqlKeyword>.Read(ctx), Option<SqlName>.Read(ctx), Option<TSqlWithIndexOption>.Read(ctx),  0);
			}

		}

		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<TSqlIndexOnObject>
		{
			private Member<SqlName> indexName;
			/// <summary>
			/// Stored as a flag rather than a keyword. When copying an origin, it is set to true
			/// only if the origin has ON; otherwise it stays null, which Copy treats as keeping the
			/// origin's value.
			/// </summary>
			private bool? @on;
			private Member<SqlName> objectName;
			private Member<TSqlWithIndexOption> withIndexOption;

			/// <summary>
			/// Seeds the members from origin so that building without changes reproduces an
			/// equivalent node.
			/// </summary>
			public Builder(TSqlIndexOnObject origin = null): base(origin)
			{


				if (origin != null)
				{
					indexName.Value = origin.IndexName;
					{
						Option<SqlKeyword> temp = origin.On;
						if (temp.HasValue)
							@on = origin.On.HasValue;
					}

					{
						Option<SqlName> temp = origin.ObjectName;
						if (temp.HasValue)
							objectName.Value = origin.ObjectName.Value;
					}

					if (origin.WithIndexOption.HasValue)
					{
						{
							withIndexOption.Value = origin.WithIndexOption.Value;
						}

					}

				}

			}

			public override int TypeId
			{
				get
				{
					return TSqlConstants.IndexOnObject;
				}

			}

			public SqlName IndexName
			{
				get
				{
					return indexName.Value;
				}

				set
				{
					// IndexName is required, so null is rejected at assignment.
					indexName.SetValue(value ?? throw new ArgumentNullException("value", "IndexName value can't be null."), this);
				}

			}
			
			public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.indexName);
			}
			
			public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlName
			{
				indexName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}
			
			public MemberProxy<SqlName> GetIndexNameSlot()
			{
				// The accessor is created on the first call and cached in a static field shared by
				// all builders.
				return (CreateMemberProxy<Builder, SqlName>(this, ((indexNameFieldAccessor ?? (indexNameFieldAccessor = new MemberAccessor<SqlName, Builder>((Builder obj) => ref obj.indexName))))));
			}
			
			public bool? On
			{
				get
				{
					return @on;
				}

				set
				{
					this.@on = value;
					// @on is a plain field rather than a Member, so the modification has to be
					// recorded explicitly.
					SetModified();
				}

			}

			public SqlName ObjectName
			{
				get
				{
					return objectName.Value;
				}

				set
				{
					objectName.SetValue(value, this);
				}

			}
			
			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.objectName);
			}
			
			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlName
			{
				objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}
			
			public MemberProxy<SqlName> GetObjectNameSlot()
			{
				return (CreateMemberProxy<Builder, SqlName>(this, ((objectNameFieldAccessor ?? (objectNameFieldAccessor = new MemberAccessor<SqlName, Builder>((Builder obj) => ref obj.objectName))))));
			}
			
			public TSqlWithIndexOption WithIndexOption
			{
				get
				{
					return withIndexOption.Value;
				}

				set
				{
					withIndexOption.SetValue(value, this);
				}

			}
			
			public TBuilder GetWithIndexOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: TSqlWithIndexOption
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TSqlWithIndexOption, TNode, TBuilder>(factory, ref this.withIndexOption);
			}
			public TSqlWithIndexOption.Builder GetWithIndexOptionBuilder()
			{
				return GetWithIndexOptionBuilder<TSqlWithIndexOption, TSqlWithIndexOption.Builder>(TSqlWithIndexOption.Factory);
			}
			
			public void SetWithIndexOptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: TSqlWithIndexOption
			{
				withIndexOption.SetBuilder((IAstBuilder<TSqlWithIndexOption>)builder, this);
			}
			
			public MemberProxy<TSqlWithIndexOption> GetWithIndexOptionSlot()
			{
				return (CreateMemberProxy<Builder, TSqlWithIndexOption>(this, ((withIndexOptionFieldAccessor ?? (withIndexOptionFieldAccessor = new MemberAccessor<TSqlWithIndexOption, Builder>((Builder obj) => ref obj.withIndexOption))))));
			}

			/// <summary>
			/// For each optional child, a pending child builder takes precedence over a stored
			/// value. With an origin, the node goes through Copy so the copy tracker token is kept.
			/// Without an origin, a missing required member surfaces as ArgumentNullException from
			/// the emitter, which is translated into the builder's missing-member exception.
			/// </summary>
			protected override TSqlIndexOnObject BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy((indexName.GetValue()), @on, (Option.New((objectName.Builder?.Build()) ?? objectName.Value)), (Option.New((withIndexOption.Builder?.Build()) ?? withIndexOption.Value)), base.CopyTrackerToken);
				}

				try
				{
					return TSqlEmit.Instance.IndexOnObject((indexName.GetValue()), @on, (objectName.Builder?.Build()) ?? objectName.Value, (withIndexOption.Builder?.Build()) ?? withIndexOption.Value, base.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}

			}
			
			private static MemberAccessor<SqlName, Builder> indexNameFieldAccessor;
			private static MemberAccessor<SqlName, Builder> objectNameFieldAccessor;
			private static MemberAccessor<TSqlWithIndexOption, Builder> withIndexOptionFieldAccessor;
		}

		static TSqlIndexOnObject()
		{
			// Runs before any instance constructor, so InitToken is set whenever a constructor
			// reads it.
			InitToken = TSqlLanguageServices.InitToken;
		}

	}

}
