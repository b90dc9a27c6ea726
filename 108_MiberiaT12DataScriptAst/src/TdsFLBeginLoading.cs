using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// AST node for the FastLoad BEGIN LOADING statement
	/// </summary>
	[Category("Fast Load", true, false)]
	[GrammarElementAttribute("BEGIN LOADING", true, false)]
	public partial class TdsFLBeginLoading : TdsStat, IFLoadAst
	{
		#region Members
		#pragma warning disable 1591
		/// <summary>
		/// Begin AST slot
		/// </summary>
		public readonly TdsKeyword Begin;
		/// <summary>
		/// Loading AST slot
		/// </summary>
		public readonly TdsKeyword Loading;
		/// <summary>
		/// TableName AST slot
		/// </summary>
		public readonly TdsTableName TableName;
		/// <summary>
		/// ErrorFiles AST slot
		/// </summary>
		public readonly TdsKeyword ErrorFiles;
		/// <summary>
		/// ErrorTableName01 AST slot
		/// </summary>
		public readonly TdsTableName ErrorTableName01;
		/// <summary>
		/// Comma AST slot
		/// </summary>
		public readonly TdsComma Comma;
		/// <summary>
		/// ErrorTableName02 AST slot
		/// </summary>
		public readonly TdsTableName ErrorTableName02;
		/// <summary>
		/// NoDrop AST slot
		/// </summary>
		public readonly Option<TdsKeyword> NoDrop;
		public readonly Option<TdsFLCheckPointOrIndicators> CheckPointOrIndicadors;
		public readonly Option<TdsFLDataEncryption> DataEncryption;
		#pragma warning restore 1591
		#endregion

		#region Node info

		/// <summary>
		/// NodeName constant value
		/// </summary>
		public const string NodeName = "FLBeginLoading";
		static NodeFactory factory = null;
		/// <summary>
		/// This key identifies this node's serializer delegate. Data written under this key can
		/// only be read back by a delegate that returns the same value, so the number must not be
		/// changed or reused by another node type.
		/// </summary>
		private const long uniqueKey = 639276723738914879;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor building the node from a full slot collection, validating the mandatory members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLBeginLoading(TdsKeyword begin, TdsKeyword loading, TdsTableName tableName, TdsKeyword errorFiles, TdsTableName errorTableName01, TdsComma comma, TdsTableName errorTableName02, Option<TdsKeyword> noDrop, Option<TdsFLCheckPointOrIndicators> checkPointOrIndicadors, Option<TdsFLDataEncryption> dataEncryption)
			: this(MemberValidation( begin,loading,tableName,errorFiles,errorTableName01,comma,errorTableName02)?begin:null, loading, tableName, errorFiles, errorTableName01, comma, errorTableName02, noDrop, checkPointOrIndicadors, dataEncryption, 0)
		{

		}
		/// <summary>
		/// Validates the constructor members except for optional
		/// </summary>
		/// <returns><c>true</c> in all cases</returns>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword begin, TdsKeyword loading, TdsTableName tableName, TdsKeyword errorFiles, TdsTableName errorTableName01, TdsComma comma, TdsTableName errorTableName02)
		{
			// Checks the mandatory members in slot order and reports only the first null one. For
			// example, if both loading and comma are null, the exception names "Loading". The
			// three optional members are not checked, because Option carries their absence.
			string err = begin == null ? "Begin" : loading == null ? "Loading" : tableName == null ? "TableName" : errorFiles == null ? "ErrorFiles" : errorTableName01 == null ? "ErrorTableName01" : comma == null ? "Comma" : errorTableName02 == null ? "ErrorTableName02" : null;
	        if (err != null) {
	        	throw new ArgumentNullException(err, "TdsFLBeginLoading must not contain null members.");
	        }
			return true;
		}

		/// <summary>
		/// Internal constructor with all members optional, for the sole use of the <see cref="NodeFactory"/>
		/// </summary>
		/// <param name="filler">Dummy unused parameter, just to ensure an overload not allowed from user code</param>
		[ExcludeFromCodeCoverage]
		protected TdsFLBeginLoading(TdsKeyword begin, TdsKeyword loading, TdsTableName tableName, TdsKeyword errorFiles, TdsTableName errorTableName01, TdsComma comma, TdsTableName errorTableName02, Option<TdsKeyword> noDrop, Option<TdsFLCheckPointOrIndicators> checkPointOrIndicadors, Option<TdsFLDataEncryption> dataEncryption, int filler) : base(0)
		{
			Begin = begin;
			Loading = loading;
			TableName = tableName;
			ErrorFiles = errorFiles;
			ErrorTableName01 = errorTableName01;
			Comma = comma;
			ErrorTableName02 = errorTableName02;
			NoDrop = noDrop;
			CheckPointOrIndicadors = checkPointOrIndicadors;
			DataEncryption = dataEncryption;
		}
		/// <summary>
		/// Constructor building the node from a full slot collection and an existing <see cref="LocationInfo"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLBeginLoading(TdsKeyword begin, TdsKeyword loading, TdsTableName tableName, TdsKeyword errorFiles, TdsTableName errorTableName01, TdsComma comma, TdsTableName errorTableName02, Option<TdsKeyword> noDrop, Option<TdsFLCheckPointOrIndicators> checkPointOrIndicadors, Option<TdsFLDataEncryption> dataEncryption, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation( begin,loading,tableName,errorFiles,errorTableName01,comma,errorTableName02)?begin:null, loading, tableName, errorFiles, errorTableName01, comma, errorTableName02, noDrop, checkPointOrIndicadors, dataEncryption)
		{
		}
		/// <summary>
		/// Internal constructor with all members optional, for the sole use of the <see cref="NodeFactory"/> and the public constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLBeginLoading(ref LocationInfo locationInfo, TdsKeyword begin, TdsKeyword loading, TdsTableName tableName, TdsKeyword errorFiles, TdsTableName errorTableName01, TdsComma comma, TdsTableName errorTableName02, Option<TdsKeyword> noDrop, Option<TdsFLCheckPointOrIndicators> checkPointOrIndicadors, Option<TdsFLDataEncryption> dataEncryption) : base(ref locationInfo, false)
		{
			Begin = begin;
			Loading = loading;
			TableName = tableName;
			ErrorFiles = errorFiles;
			ErrorTableName01 = errorTableName01;
			Comma = comma;
			ErrorTableName02 = errorTableName02;
			NoDrop = noDrop;
			CheckPointOrIndicadors = checkPointOrIndicadors;
			DataEncryption = dataEncryption;
		}
		/// <summary>
		/// Internal constructor taking a location and an error flag
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLBeginLoading(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Internal constructor used for error
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLBeginLoading(Sequence<PlainAtom> text) : base(text)
		{

		}
		/// <summary>
		/// Internal constructor used for error nodes with an associated locationInfo
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLBeginLoading(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		/// <summary>
		/// Internal constructor building the node from an existing atom
		/// </summary>
		/// <param name="node">Node to copy for creating this one</param>
		[ExcludeFromCodeCoverage]
		protected TdsFLBeginLoading(PlainAtom node) : base(node)
		{

		}
		#endregion

		#region Methods

		/// <summary>
		/// Gets the node type ID
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.FLBeginLoading; } }

		/// <summary>
		/// <see cref="IAst.GetSlot"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot indexes 0 to 9 must stay in the same order as the writes in WriteChildren
			// and the reads in CreateObject. SlotCount must stay at 10. Reordering any one of
			// these without the others would misalign the slots or break deserialization.
			switch (index)
			{
				case 0: /* Begin Member */ return slot.Fill(Begin);
				case 1: /* Loading Member */ return slot.Fill(Loading);
				case 2: /* TableName Member */ return slot.Fill(TableName);
				case 3: /* ErrorFiles Member */ return slot.Fill(ErrorFiles);
				case 4: /* ErrorTableName01 Member */ return slot.Fill(ErrorTableName01);
				case 5: /* Comma Member */ return slot.Fill(Comma);
				case 6: /* ErrorTableName02 Member */ return slot.Fill(ErrorTableName02);
				// The optional members fill the slot through Option, so an absent value does not
				// call slot.Fill with the member itself.
				case 7: /* NoDrop Member */ return NoDrop.Fill(ref slot);
				case 8: /* CheckPointOrIndicators Member */ return CheckPointOrIndicadors.Fill(ref slot);
				case 9: /* DataEncryption Member */ return DataEncryption.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
        }
		/// <summary>
		/// Gets the number of slots
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 10; } }

		/// <summary>
		/// Gets the node factory singleton
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<TdsFLBeginLoading, Builder> Factory
		{
			get
			{
				// The factory is created on first access and cached in the static field after
				// that.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// <see cref="ITreeCopiable.Copy()"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		new public TdsFLBeginLoading Copy(TdsTableName tableName =  null, TdsTableName errorTableName01 =  null, TdsTableName errorTableName02 =  null, bool? noDrop =  null, Option<TdsFLCheckPointOrIndicators>? checkPointOrIndicadors=null, Option<TdsFLDataEncryption>? dataEncryption=null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var emmit=TdsEmit.Instance;
			// A null noDrop keeps the current NoDrop. A true value builds a fresh NO DROP keyword,
			// and a false value clears it to Option.Empty. For the other members, a null argument
			// keeps the existing child. Begin, Loading, ErrorFiles and Comma are always reused
			// from this node, because Copy has no parameters for them.
			TdsFLBeginLoading node=emmit.CreateFLBeginLoading(Begin, Loading, tableName??TableName, ErrorFiles, errorTableName01??ErrorTableName01, Comma, errorTableName02??ErrorTableName02, noDrop.HasValue?(noDrop.Value?(Option<TdsKeyword>)(TdsKeyword)Keyword.NoDrop:(Option<TdsKeyword>)Option.Empty):NoDrop, checkPointOrIndicadors??CheckPointOrIndicadors, dataEncryption??DataEncryption);
			// The new node is registered with the tracker token source, so the copy can be related
			// back to this node.
			TrackCopy(node,trackerTokenSource);
			return node;
		}

		/// <summary>
		/// <see cref="Compound.Replace(ReplacerContext)"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, including each optional one, goes through the replacer context. A new
			// node is then emitted from the results.
			return TdsEmit.Instance.CreateFLBeginLoading(ctx.Apply(Begin), ctx.Apply(Loading), ctx.Apply(TableName), ctx.Apply(ErrorFiles), ctx.Apply(ErrorTableName01), ctx.Apply(Comma), ctx.Apply(ErrorTableName02), ctx.Apply(NoDrop), ctx.Apply(CheckPointOrIndicadors), ctx.Apply(DataEncryption));
		}

		#endregion

		#region Factory
		/// <summary>
		/// The nested factory is the only code path that builds error nodes and builders for this
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsFLBeginLoading, Builder>
		{

			#region Node Factory Methods

			/// <summary>
			/// Creates an error instance of the <see cref="TdsFLBeginLoading"/> class using a <see cref="LocationInfo"/> object.
			/// </summary>
			/// <param name="location">Location used to initialize the new node.</param>
			/// <returns>New error instance of the <see cref="TdsFLBeginLoading"/> class.</returns>
			protected override TdsFLBeginLoading CreateErrorNode(ref LocationInfo location)
			{
				// Builds an error node at the given location, with every member left unset.
				return new TdsFLBeginLoading(ref location);
			}

			/// <summary>
			/// Creates a new error node.
			/// </summary>
			/// <param name="text">Sequence collection in which the error should be set.</param>
			/// <returns>New error node.</returns>
			protected override TdsFLBeginLoading CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLBeginLoading(text);
			}

			/// <summary>
			/// Creates a node builder
			/// </summary>
			/// <param name="node">Origin node for the builder. Can be null (default).</param>
			/// <returns>New concrete <see cref="Builder"/> instance.</returns>
			public override Builder CreateBuilder(TdsFLBeginLoading node)
			{
				return new Builder(node);
			}

			#endregion

		}
		#endregion

		#region Serializer
		/// <summary>
		/// a <see cref="ISerializerDelegate"/> for <see cref="TdsFLBeginLoading"/> instances
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsFLBeginLoading>
		{
			/// <summary>
			/// <see cref="ISerializerDelegate.Key"/>
			/// </summary>
			public override long Key
			{
				// Returns the per-type constant that pairs this delegate with the stored data.
				get { return uniqueKey; }
			}

			/// <summary>
			/// <see cref="Compound.CompoundSerializer{T}.WriteChildren"/>
			/// </summary>
			protected override void WriteChildren(TdsFLBeginLoading node, SerializerContext ctx)
			{
				ctx.Write(node.Begin);
				ctx.Write(node.Loading);
				ctx.Write(node.TableName);
				ctx.Write(node.ErrorFiles);
				ctx.Write(node.ErrorTableName01);
				ctx.Write(node.Comma);
				ctx.Write(node.ErrorTableName02);
				// The optional members serialize through Option. This keeps absent and present
				// values distinguishable when Option<T>.Read reads them back in the same order.
				node.NoDrop.Serialize(ctx);
				node.CheckPointOrIndicadors.Serialize(ctx);
				node.DataEncryption.Serialize(ctx);
			}
			/// <summary>
			/// <see cref="Compound.CompoundSerializer{T}.CreateObject"/>
			/// </summary>
			protected override TdsFLBeginLoading CreateObject(SerializerContext ctx)
			{
				// Reads the children back in exactly the order WriteChildren wrote them. This uses
				// the filler constructor, which skips MemberValidation and assigns the fields
				// directly.
				return new TdsFLBeginLoading((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsTableName)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsTableName)ctx.Read(), (TdsComma)ctx.Read(), (TdsTableName)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsFLCheckPointOrIndicators>.Read(ctx), Option<TdsFLDataEncryption>.Read(ctx), 0);
			}
		}
		#endregion Serializer
	}
	#region Partner Class
	#pragma warning disable 1591

	public partial class TdsFLBeginLoading
	{

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLBeginLoading>
		{
			#region Members
			private BaseBuilder.Member<TdsTableName> tableName;
			private BaseBuilder.Member<TdsTableName> errorTableName01;
			private BaseBuilder.Member<TdsTableName> errorTableName02;
			private bool? noDrop;
			private BaseBuilder.Member<TdsFLCheckPointOrIndicators> checkPointOrIndicadors;
			private BaseBuilder.Member<TdsFLDataEncryption> dataEncryption;
			#endregion

			#region Constructor

			/// <summary>
			/// Creates a new instance of the builder
			/// </summary>
			public Builder(TdsFLBeginLoading origin=null):base(origin)
			{
				// Without an origin, every member stays unset. BuildImpl then takes the emit path,
				// which needs the table names to be supplied.
				if (origin != null) {
					this.tableName.Value = origin.TableName;
					this.errorTableName01.Value = origin.ErrorTableName01;
					this.errorTableName02.Value = origin.ErrorTableName02;
					// NoDrop becomes true only when the origin has the keyword. Otherwise it stays
					// null, which BuildImpl passes to Copy as "keep the origin's value".
					if (origin.NoDrop.HasValue) {
						this.noDrop = origin.NoDrop.HasValue;
					}
					// The optional children are copied only when they are present, so an absent
					// origin value leaves the member unset.
					if (origin.CheckPointOrIndicadors.HasValue) {
						this.checkPointOrIndicadors.Value = origin.CheckPointOrIndicadors.Value;
					}
					if (origin.DataEncryption.HasValue) {
						this.dataEncryption.Value = origin.DataEncryption.Value;
					}
				}
			}

			#endregion

			public override int TypeId { get { return TdsConstants.FLBeginLoading; } }

				#region Properties

			/// <summary>
			/// Getter and setter for <see cref="TdsFLBeginLoading.TableName"/> in the builder
			/// </summary>
			public TdsTableName TableName
			{
				get { return this.tableName.Value; }
				// The table names are mandatory, so the setter rejects null right away instead of
				// failing later at build time.
				set { this.tableName.SetValue(value??throw new ArgumentNullException("value", "TableName value can't be null."), this); }
			}

			/// <summary>
			/// Gets the builder for <see cref="TableName"/>, creating it with a given factory if unset
			/// </summary>
			/// <typeparam name="TNode">Type of the builded node</typeparam>
			/// <typeparam name="TBuilder">Type of the builder</typeparam>
			/// <param name="factory">Factory to use if the builder is unset</param>
			/// <returns>Returns the builder instance for this member</returns>
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.tableName);
			}

			/// <summary>
			/// Sets the builder for <see cref="TableName"/>
			/// </summary>
			/// <typeparam name="TNode">Type of the built node</typeparam>
			/// <param name="builder">New builder instance to set</param>
			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName
			{
				// Assigning a child builder here defers creation of that member until BuildImpl
				// calls its Build.
				this.tableName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a member proxy for <see cref="TableName"/> slot 
			/// where you can <see cref="Replace"/>, or <see cref="Detach"/>
			/// </summary>
            /// <returns>Returns the member proxy for this member</returns>
			public MemberProxy<TdsTableName> GetTableNameSlot()
			{
				// The proxy works through a ref to the field, so Replace or Detach acts on the
				// builder's own member storage rather than on a copy of it.
				return CreateMemberProxy<Builder, TdsTableName>(this, member => ref member.tableName);
			}

			/// <summary>
			/// Getter and setter for <see cref="TdsFLBeginLoading.ErrorTableName01"/> in the builder
			/// </summary>
			public TdsTableName ErrorTableName01
			{
				get { return this.errorTableName01.Value; }
				set { this.errorTableName01.SetValue(value??throw new ArgumentNullException("value", "ErrorTableName01 value can't be null."), this); }
			}

			/// <summary>
			/// Gets the builder for <see cref="ErrorTableName01"/>, creating it with a given factory if unset
			/// </summary>
			/// <typeparam name="TNode">Type of the builded node</typeparam>
			/// <typeparam name="TBuilder">Type of the builder</typeparam>
			/// <param name="factory">Factory to use if the builder is unset</param>
			/// <returns>Returns the builder instance for this member</returns>
			public TBuilder GetErrorTableName01Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.errorTableName01);
			}

			/// <summary>
			/// Sets the builder for <see cref="ErrorTableName01"/>
			/// </summary>
			/// <typeparam name="TNode">Type of the built node</typeparam>
			/// <param name="builder">New builder instance to set</param>
			public void SetErrorTableName01Builder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName
			{
				this.errorTableName01.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a member proxy for <see cref="ErrorTableName01"/> slot 
			/// where you can <see cref="Replace"/>, or <see cref="Detach"/>
			/// </summary>
            /// <returns>Returns the member proxy for this member</returns>
			public MemberProxy<TdsTableName> GetErrorTableName01Slot()
			{
				return CreateMemberProxy<Builder, TdsTableName>(this, member => ref member.errorTableName01);
			}

			/// <summary>
			/// Getter and setter for <see cref="TdsFLBeginLoading.ErrorTableName02"/> in the builder
			/// </summary>
			public TdsTableName ErrorTableName02
			{
				get { return this.errorTableName02.Value; }
				set { this.errorTableName02.SetValue(value??throw new ArgumentNullException("value", "ErrorTableName02 value can't be null."), this); }
			}

			/// <summary>
			/// Gets the builder for <see cref="ErrorTableName02"/>, creating it with a given factory if unset
			/// </summary>
			/// <typeparam name="TNode">Type of the builded node</typeparam>
			/// <typeparam name="TBuilder">Type of the builder</typeparam>
			/// <param name="factory">Factory to use if the builder is unset</param>
			/// <returns>Returns the builder instance for this member</returns>
			public TBuilder GetErrorTableName02Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.errorTableName02);
			}

			/// <summary>
			/// Sets the builder for <see cref="ErrorTableName02"/>
			/// </summary>
			/// <typeparam name="TNode">Type of the built node</typeparam>
			/// <param name="builder">New builder instance to set</param>
			public void SetErrorTableName02Builder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName
			{
				this.errorTableName02.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a member proxy for <see cref="ErrorTableName02"/> slot 
			/// where you can <see cref="Replace"/>, or <see cref="Detach"/>
			/// </summary>
            /// <returns>Returns the member proxy for this member</returns>
			public MemberProxy<TdsTableName> GetErrorTableName02Slot()
			{
				return CreateMemberProxy<Builder, TdsTableName>(this, member => ref member.errorTableName02);
			}
			/// <summary>
			/// Getter and setter for <see cref="TdsFLBeginLoading.NoDrop"/> in the builder
			/// </summary>
			public bool? NoDrop
			{
				get { return this.noDrop;}
				// NoDrop is a plain field rather than a tracked member, so the change has to be
				// flagged by hand. Otherwise the builder would not see itself as modified.
				set { this.noDrop = value; base.SetModified();}
			}

			/// <summary>
			/// Getter and setter for <see cref="TdsFLBeginLoading.CheckPointOrIndicadors"/> in the builder
			/// </summary>
			public TdsFLCheckPointOrIndicators CheckPointOrIndicadors
			{
				get { return this.checkPointOrIndicadors.Value; }
				// The optional members accept null, which leaves them absent in the built node.
				set { this.checkPointOrIndicadors.SetValue(value, this); }
			}

			/// <summary>
			/// Gets the builder for <see cref="CheckPointOrIndicadors"/>, creating it with a given factory if unset
			/// </summary>
			/// <typeparam name="TNode">Type of the builded node</typeparam>
			/// <typeparam name="TBuilder">Type of the builder</typeparam>
			/// <param name="factory">Factory to use if the builder is unset</param>
			/// <returns>Returns the builder instance for this member</returns>
			public TBuilder GetCheckPointOrIndicadorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsFLCheckPointOrIndicators where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.checkPointOrIndicadors);
			}

			/// <summary>
            /// Gets the builder for <see cref="CheckPointOrIndicadors"/>
			/// </summary>
			/// <returns>Returns the builder instance for this member</returns>
			public TdsFLCheckPointOrIndicators.Builder GetCheckPointOrIndicadorsBuilder()
			{
				// This overload uses the node type's own factory, so callers do not need to supply
				// the generic arguments.
				return this.GetCheckPointOrIndicadorsBuilder<TdsFLCheckPointOrIndicators, TdsFLCheckPointOrIndicators.Builder>(TdsFLCheckPointOrIndicators.Factory);
			}
			/// <summary>
			/// Sets the builder for <see cref="CheckPointOrIndicadors"/>
			/// </summary>
			/// <typeparam name="TNode">Type of the built node</typeparam>
			/// <param name="builder">New builder instance to set</param>
			public void SetCheckPointOrIndicadorsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsFLCheckPointOrIndicators
			{
				this.checkPointOrIndicadors.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a member proxy for <see cref="CheckPointOrIndicadors"/> slot 
			/// where you can <see cref="Replace"/>, or <see cref="Detach"/>
			/// </summary>
            /// <returns>Returns the member proxy for this member</returns>
			public MemberProxy<TdsFLCheckPointOrIndicators> GetCheckPointOrIndicadorsSlot()
			{
				return CreateMemberProxy<Builder, TdsFLCheckPointOrIndicators>(this, member => ref member.checkPointOrIndicadors);
			}

			/// <summary>
			/// Getter and setter for <see cref="TdsFLBeginLoading.DataEncryption"/> in the builder
			/// </summary>
			public TdsFLDataEncryption DataEncryption
			{
				get { return this.dataEncryption.Value; }
				set { this.dataEncryption.SetValue(value, this); }
			}

			/// <summary>
			/// Gets the builder for <see cref="DataEncryption"/>, creating it with a given factory if unset
			/// </summary>
			/// <typeparam name="TNode">Type of the builded node</typeparam>
			/// <typeparam name="TBuilder">Type of the builder</typeparam>
			/// <param name="factory">Factory to use if the builder is unset</param>
			/// <returns>Returns the builder instance for this member</returns>
			public TBuilder GetDataEncryptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsFLDataEncryption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.dataEncryption);
			}
			/// <summary>
			/// Sets the builder for <see cref="DataEncryption"/>
			/// </summary>
			/// <typeparam name="TNode">Type of the built node</typeparam>
			/// <param name="builder">New builder instance to set</param>
			public void SetDataEncryptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsFLDataEncryption
			{
				this.dataEncryption.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a member proxy for <see cref="DataEncryption"/> slot 
			/// where you can <see cref="Replace"/>, or <see cref="Detach"/>
			/// </summary>
            /// <returns>Returns the member proxy for this member</returns>
			public MemberProxy<TdsFLDataEncryption> GetDataEncryptionSlot()
			{
				return CreateMemberProxy<Builder, TdsFLDataEncryption>(this, member => ref member.dataEncryption);
			}

			#endregion

			#region Build Methods

			/// <summary>
			/// <see cref="BaseBuilder.Build"/>
			/// </summary>
			protected override TdsFLBeginLoading BuildImpl()
			{
				if (this.Origin != null)
				{
					// Option.New always produces a non-null argument, so Copy's ?? fallback to the
					// origin's member never applies here. The builder's own value decides the
					// result instead. That value was seeded from the origin in the constructor, so
					// an untouched member still carries over. A pending child builder takes
					// precedence over a stored value.
					return this.Origin.Copy(tableName:this.tableName.GetValue(), errorTableName01:this.errorTableName01.GetValue(), errorTableName02:this.errorTableName02.GetValue(), noDrop:this.noDrop, checkPointOrIndicadors:Option.New<TdsFLCheckPointOrIndicators>(this.checkPointOrIndicadors.Builder?.Build()??this.checkPointOrIndicadors.Value), dataEncryption:Option.New<TdsFLDataEncryption>(this.dataEncryption.Builder?.Build()??this.dataEncryption.Value), trackerTokenSource:CopyTrackerToken);
				}
				else
				{
					// On this path no origin supplies the mandatory members, so an unset table
					// name shows up as an ArgumentNullException.
					try
					{
						// The builder's comments are passed only on this path. When there is an
						// origin, the copy takes them from the origin instead.
						return TdsEmit.Instance.FLBeginLoading(tableName:this.tableName.GetValue(), errorTableName01:this.errorTableName01.GetValue(), errorTableName02:this.errorTableName02.GetValue(), noDrop:this.noDrop, checkPointOrIndicadors:this.checkPointOrIndicadors.Builder?.Build()??this.checkPointOrIndicadors.Value, dataEncryption:this.dataEncryption.Builder?.Build()??this.dataEncryption.Value, comments:this.Comments);                    }
					catch (ArgumentNullException p)
					{
						// Converts the null-argument failure into the base builder's
						// missing-member exception, which relates the error to the member that was
						// not set.
						throw base.GetMissingMemberException(p);
					}
				}
			}

			#endregion
		}
	}
	#pragma warning restore 1591
	#endregion

}
