
namespace Snowflake.SnowConvert.InfPc.AST
{
#pragma warning disable 109
   public class InfPcSessTransformationGroup :
      InfPcCompound
   {
      public readonly InfPcLiteral Group;
      public readonly Zenletia.Common.AST.Option<InfPcLiteral> PartitionType;

      public const string NodeName = "SessTransformationGroup";
      
      private static NodeFactory factory;

      private const long uniqueKey = 639276723730861420L;

      /// <summary>
      /// Reads the from.
      /// </summary>
      /// <param name="reader">The reader.</param>
      /// <returns></returns>
      public static InfPcSessTransformationGroup ReadFrom(System.Xml.XmlReader reader)
      {
         	InfPcLiteral group = null;
	InfPcLiteral partitionType = null;
	for (int i = 0; i < reader.AttributeCount; i++)
	{
		reader.MoveToAttribute(i);
		InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);
		switch (reader.Name)
		{
			case "GROUP":
				group = value;
				break;
			case "PARTITIONTYPE":
				partitionType = value;
				break;
			default:
				throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
		}
	}
	reader.MoveToElement();
	if (reader.IsEmptyElement)
	{
		reader.Read();
	}
	else
	{reader.ReadStartElement();
		reader.ReadEndElement();
	}
	Zenletia.Common.AST.Option<InfPcLiteral> _partitionType__ = (partitionType != null)
			? partitionType
			: Zenletia.Common.AST.Option<InfPcLiteral>.Empty;
	return InfPcEmit.Instance.CreateSessTransformationGroup(group, _partitionType__);
      }

#region INodeWithWriteTo Members

      /// <summary>
      /// Writes to.
      /// </summary>
      /// <param name="writer">The writer.</param>
      public override void WriteTo(System.Xml.XmlWriter writer)
      {
         writer.WriteStartElement("SESSTRANSFORMATIONGROUP");
	writer.WriteAttributeString("GROUP", Group.Value.AsString());
	PartitionType.IfSome((partitionType) =>
	{
	writer.WriteAttributeString("PARTITIONTYPE", partitionType.Value.AsString());
	});
	writer.WriteEndElement();
      }

#endregion

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal InfPcSessTransformationGroup(InfPcLiteral group, Zenletia.Common.AST.Option<InfPcLiteral> partitionType)
         : this(MemberValidation(group) ? group : null, partitionType, 0) { }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private static bool MemberValidation(InfPcLiteral group)
      {
         string memberName = (group == null) ? "Group" : null;
         if (memberName != null)
            throw new System.ArgumentNullException(memberName, "InfPcSessTransformationGroup must not contain null members.");
         return true;
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected InfPcSessTransformationGroup(InfPcLiteral group, Zenletia.Common.AST.Option<InfPcLiteral> partitionType, int __filler)
         :base(0)
      {
         this.Group = group;
         this.PartitionType = partitionType;
      }
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal InfPcSessTransformationGroup(
         InfPcLiteral group, Zenletia.Common.AST.Option<InfPcLiteral> partitionType, 
         ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(group) ? group : null, partitionType) { }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected InfPcSessTransformationGroup(
         ref Zenletia.Common.AST.LocationInfo locationInfo,
         InfPcLiteral group, Zenletia.Common.AST.Option<InfPcLiteral> partitionType)
         :base(ref locationInfo, false)
      {
         this.Group = group;
         this.PartitionType = partitionType;
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected InfPcSessTransformationGroup(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal InfPcSessTransformationGroup(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal InfPcSessTransformationGroup(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected InfPcSessTransformationGroup(Zenletia.Common.AST.PlainAtom node) : base(node) { }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType
      {
         get { return InfPcConstants.SessTransformationGroup; }
      }
      /// <summary>
      /// Gets the slot.
      /// </summary>
      /// <param name="index">The index.</param>
      /// <param name="slot">The slot.</param>
      /// <returns></returns>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
      {
         if (index == 0) return slot.Fill(Group);
	if (index == 1) return PartitionType.Fill(ref slot);
	throw new System.ArgumentException("Index out of bounds");
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
         get { return 2; }
      }

      /// <summary>
      /// Gets the factory.
      /// </summary>
      /// <value>
      /// The factory.
      /// </value>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<InfPcSessTransformationGroup, InfPcSessTransformationGroup.Builder> Factory
      {
         get { return factory ?? (factory = new NodeFactory()); }
      }
      /// <summary>
      /// Copies the specified group.
      /// </summary>
      /// <param name="group">The group.</param>
      /// <param name="partitionType">Type of the partition.</param>
      /// <returns></returns>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [System.Diagnostics.CodeAnalysis.SuppressMessage(
          "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
      public InfPcSessTransformationGroup Copy(
		InfPcLiteral group = null, 
		System.Nullable<Zenletia.Common.AST.Option<InfPcLiteral>> partitionType = null, 
		Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var node = InfPcEmit.Instance.CreateSessTransformationGroup((group) ?? this.Group, (partitionType != null)? (Zenletia.Common.AST.Option<InfPcLiteral>)partitionType: this.PartitionType);
         this.TrackCopy(node, trackerTokenSource);
         return node;
      }
      /// <summary>
      /// Replace implementation.
      /// </summary>
      /// <param name="ctx">The context.</param>
      /// <returns>The node for the given ctx</returns>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
         return InfPcEmit.Instance.CreateSessTransformationGroup(
				ctx.Apply(this.Group), 
				ctx.Apply(this.PartitionType));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private class NodeFactory : Zenletia.Common.AST.Factory<InfPcSessTransformationGroup, InfPcSessTransformationGroup.Builder>
      {
         /// <summary>
         /// Creates the error node.
         /// </summary>
         /// <param name="location">The location.</param>
         /// <returns></returns>
         protected override InfPcSessTransformationGroup CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
         {
            return new InfPcSessTransformationGroup(ref location);
         }
         /// <summary>
         /// Creates the error node.
         /// </summary>
         /// <param name="text">The text.</param>
         /// <returns></returns>
         protected override InfPcSessTransformationGroup CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
         {
            return new InfPcSessTransformationGroup(text);
         }
         /// <summary>
         /// Creates the builder.
         /// </summary>
         /// <param name="node">The node.</param>
         /// <returns></returns>
         public override InfPcSessTransformationGroup.Builder CreateBuilder(InfPcSessTransformationGroup node)
         {
            return new InfPcSessTransformationGroup.Builder(node);
         }
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcSessTransformationGroup>
      {
         /// <summary>
         /// Gets the key.
         /// </summary>
         /// <value>
         /// The key.
         /// </value>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", MessageId = "0")]
         public override long Key
         {
            get { return InfPcSessTransformationGroup.uniqueKey; }
         }
         /// <summary>
         /// Writes the children.
         /// </summary>
         /// <param name="node">The node.</param>
         /// <param name="ctx">The CTX.</param>
         protected override void WriteChildren(InfPcSessTransformationGroup node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            ctx.Write(node.Group);
            node.PartitionType.Serialize(ctx);
         }
         /// <summary>
         /// Creates the object.
         /// </summary>
         /// <param name="ctx">The CTX.</param>
         /// <returns></returns>
         protected override InfPcSessTransformationGroup CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            return new InfPcSessTransformationGroup(
			(InfPcLiteral)ctx.Read(),			Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
			0);
         }
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcSessTransformationGroup>
      {
         /// <summary>
         /// Initializes a new instance of the <see cref="Builder"/> class.
         /// </summary>
         /// <param name="origin">The origin.</param>
         public Builder(InfPcSessTransformationGroup origin = null) : base(origin)
         {
            if (origin != null)
            {
               this.group.Value = origin.Group;
	      if (origin.PartitionType.HasValue)
	      {
	         this.partitionType.Value = origin.PartitionType.Value;
	      }
            }
         }
         public override int TypeId
         {
            get { return InfPcConstants.SessTransformationGroup; }
         }

         /// <summary>
         /// Gets or sets the group.
         /// </summary>
         /// <value>
         /// The group.
         /// </value>
         public InfPcLiteral Group
         {
            get { return this.group.Value; }
            set
            {
               this.group.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Group value can't be null."), this);
            }
         }
         /// <summary>
         /// Gets the group member builder.
         /// </summary>
         /// <typeparam name="TNode">The type of the node.</typeparam>
         /// <typeparam name="TBuilder">The type of the builder.</typeparam>
         /// <param name="factory">The factory.</param>
         /// <returns></returns>
         public TBuilder GetGroupBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
         {
            return GetBuilder(factory, ref this.group);
         }
         /// <summary>
         /// Sets the group member builder.
         /// </summary>
         /// <typeparam name="TNode">The type of the node.</typeparam>
         /// <param name="builder">The builder.</param>
         public void SetGroupBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcLiteral
         {
            this.group.SetBuilder(builder, this);
         }
         /// <summary>
         /// Gets the proxy to the Group member.
         /// </summary>
         /// <returns></returns>
         public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetGroupSlot()
         {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.group);
         }
         /// <summary>
         /// Gets or sets the type of the partition.
         /// </summary>
         /// <value>
         /// The type of the partition.
         /// </value>
         public InfPcLiteral PartitionType
         {
            get { return this.partitionType.Value; }
            set
            {
               this.partitionType.SetValue(value, this);
            }
         }
         /// <summary>
         /// Gets the partitionType member builder.
         /// </summary>
         /// <typeparam name="TNode">The type of the node.</typeparam>
         /// <typeparam name="TBuilder">The type of the builder.</typeparam>
         /// <param name="factory">The factory.</param>
         /// <returns></returns>
         public TBuilder GetPartitionTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
         {
            return GetBuilder(factory, ref this.partitionType);
         }
         /// <summary>
         /// Sets the PartitionType member builder.
         /// </summary>
         /// <typeparam name="TNode">The type of the node.</typeparam>
         /// <param name="builder">The builder.</param>
         public void SetPartitionTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcLiteral
         {
            this.partitionType.SetBuilder(builder, this);
         }
         /// <summary>
         /// Gets the proxy to the PartitionType member.
         /// </summary>
         /// <returns></returns>
         public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetPartitionTypeSlot()
         {
            return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.partitionType);
         }

         /// <summary>
         /// Builds this instance.
         /// </summary>
         /// <returns></returns>
         protected override InfPcSessTransformationGroup BuildImpl()
         {
            if (this.Origin != null)
            {
               return this.Origin.Copy(
				group.GetValue(), 
				Zenletia.Common.AST.Option.New(this.partitionType.Builder?.Build() ?? this.partitionType.Value),
				this.CopyTrackerToken); 
            }
            else 
            {
                try
                {
                    return InfPcEmit.Instance.SessTransformationGroup(
						group.GetValue(),
						this.partitionType.Builder?.Build() ?? this.partitionType.Value);
                 }
                catch (System.ArgumentNullException e)
                {
                   throw GetMissingMemberException(e);
                }
            }
         }

         Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> group;
	Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> partitionType;
      }
   }
#pragma warning restore 109
}
