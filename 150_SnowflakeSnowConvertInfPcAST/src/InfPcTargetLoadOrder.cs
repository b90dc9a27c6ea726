/*
 * Models one target-load-order entry as an immutable syntax node with a required TargetInstance
 * literal and an optional Order literal. ReadFrom builds a node from the TARGETINSTANCE and ORDER
 * attributes of the current XML element, and WriteTo writes those two attributes back, leaving out
 * ORDER when it is empty. Nodes are made through InfPcEmit, duplicated by Copy, rebuilt by
 * Replace, and shown to tree walkers as two slots: TargetInstance, then Order. The nested
 * Serializer and Builder give a binary round trip and a mutable way to assemble or edit a node,
 * and both follow that member order.
 */
#nullable enable
using System;
using System.Xml;
using Zenletia.Common.AST;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.InfPc.AST
{
     public class InfPcTargetLoadOrder : InfPcCompound
     {
          public readonly InfPcLiteral TargetInstance;
          public readonly Option<InfPcLiteral> Order;

          public const string NodeName = "TargetLoadOrder";
          private static Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder.NodeFactory? factory;
          /// <summary>
          /// The nested Serializer returns this constant as its Key.
          /// </summary>
          private const long uniqueKey = 639276723730892816L;

          /// <summary>
          /// Expects the reader to be on the start tag of the element. When it returns, the reader
          /// is on the node after that element, whether the element was self-closed or written as a
          /// tag pair.
          /// </summary>
          public static Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder ReadFrom(XmlReader reader)
          {
               // Init temporal properties
               Snowflake.SnowConvert.InfPc.AST.InfPcLiteral? targetInstance = default;
               // Both locals stay null until their attribute is seen. If TARGETINSTANCE is absent,
               // null reaches the create call below, because the ! there only silences the
               // nullable warning.
               Snowflake.SnowConvert.InfPc.AST.InfPcLiteral? order = default;

               // Every attribute is converted through LiteralFromString before its name is
               // checked, so an unknown name is still converted and then rejected.
               for (int  attrIndex = 0, attrCount = reader.AttributeCount; attrIndex < attrCount; attrIndex++)
               { // Loop attributes
                    reader.MoveToAttribute(attrIndex);
                    Snowflake.SnowConvert.InfPc.AST.InfPcLiteral propertyvalue = Snowflake.SnowConvert.InfPc.AST.InfPcEmit.Instance.LiteralFromString(reader.Value);
                    switch (reader.Name)
                    {
                         // Names are matched exactly, so a lowercase "targetinstance" falls
                         // through to the default case.
                         case "TARGETINSTANCE":
                              {
                                   targetInstance = propertyvalue;
                                   break;
                              }
                         case "ORDER":
                              {
                                   order = propertyvalue;
                                   break;
                              }
                         default:
                              // Any attribute other than these two stops the whole read.
                              throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                    }
               }
     
               // Parse from element as self-closed node tag
               reader.MoveToElement();
               // IsEmptyElement is only meaningful on the element node, which is why MoveToElement
               // has to run after the attribute loop.
               if (reader.IsEmptyElement)
               {
                    // Moves past the self-closed tag, so the reader ends up in the same place as
                    // on the tag-pair path.
                    reader.Read();
                    return Snowflake.SnowConvert.InfPc.AST.InfPcEmit.Instance.CreateTargetLoadOrder(targetInstance!, order is null ? Option<InfPcLiteral>.Empty : order);
               }

               // Parse from element as expanded tag pair
               reader.ReadStartElement();
                // ReadEndElement expects the end tag right after the start tag, so content such as
                // a child element is not accepted.
                reader.ReadEndElement();
               return Snowflake.SnowConvert.InfPc.AST.InfPcEmit.Instance.CreateTargetLoadOrder(targetInstance!, order is null ? Option<InfPcLiteral>.Empty : order);
          }

          /// <summary>
          /// Writes the uppercase element name TARGETLOADORDER, not NodeName. TargetInstance is
          /// always written, while the ORDER attribute appears only when Order has a value.
          /// </summary>
          public override void WriteTo(XmlWriter writer)
          {
               writer.WriteStartElement("TARGETLOADORDER");

               // Write required member
               writer.WriteAttributeString("TARGETINSTANCE", this.TargetInstance.Value.AsString());
               // Write non required member
               this.Order.IfSome(order =>
               {
                    writer.WriteAttributeString("ORDER", order.Value.AsString());
               });

               writer.WriteEndElement();
          }

          [ExcludeFromCodeCoverage]
          internal InfPcTargetLoadOrder(InfPcLiteral targetInstance, Option<InfPcLiteral> order) : this(MemberValidation(targetInstance) ? targetInstance : null!, order, 0)
          {
          }

          [ExcludeFromCodeCoverage]
          static private bool MemberValidation(InfPcLiteral targetInstance)
          {
               if (targetInstance is null) throw new ArgumentNullException(nameof(TargetInstance), "InfPcTargetLoadOrder must not contain null members.");

               return true;
          }

          [ExcludeFromCodeCoverage]
          protected InfPcTargetLoadOrder(InfPcLiteral targetInstance, Option<InfPcLiteral> order, int __filler) : base(0)
          {
               this.TargetInstance = targetInstance;
               this.Order = order;
          }

          [ExcludeFromCodeCoverage]
          internal InfPcTargetLoadOrder(InfPcLiteral targetInstance, Option<InfPcLiteral> order, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(targetInstance) ? targetInstance : null!, order)
          {
          }

          [ExcludeFromCodeCoverage]
          protected InfPcTargetLoadOrder(ref LocationInfo locationInfo, InfPcLiteral targetInstance, Option<InfPcLiteral> order) : base(ref locationInfo, false)
          {
               this.TargetInstance = targetInstance;
               this.Order = order;
          }

          [ExcludeFromCodeCoverage]
          protected InfPcTargetLoadOrder(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
          {
               
          }

          [ExcludeFromCodeCoverage]
          protected internal InfPcTargetLoadOrder(Sequence<PlainAtom> text) : base(text)
          {
              
          }

          [ExcludeFromCodeCoverage]
          protected internal InfPcTargetLoadOrder(ref LocationInfo locationInfo) : base(ref locationInfo, true)
          {
          }

          [ExcludeFromCodeCoverage]
          protected InfPcTargetLoadOrder(PlainAtom node) : base(node)
          {
          }

          [ExcludeFromCodeCoverage]
          protected override int AstType => Snowflake.SnowConvert.InfPc.AST.InfPcConstants.TargetLoadOrder
;

          [ExcludeFromCodeCoverage]
          protected override int GetSlot(int index, ref Slot slot)
          {
               switch (index)
               {
                    case 0: return slot.Fill(this.TargetInstance);
                    case 1: return this.Order.Fill(ref slot);
               }
               throw new ArgumentException("Index out of bounds");
          }

          [ExcludeFromCodeCoverage]
          protected override int SlotCount => 2;

          [ExcludeFromCodeCoverage]
          public static Factory<Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder, Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder.Builder> Factory
          {
               get
               {
                    // The factory is created on first access and then cached in the static field.
                    return Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder.factory ?? (Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder.factory = new Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder.NodeFactory());
               }
          }

          /// <summary>
          /// Only a null argument keeps the current member. Any non-null argument, including an
          /// empty option, replaces it. The new node is linked to this one through TrackCopy.
          /// </summary>
          [ExcludeFromCodeCoverage]
          public Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder Copy(InfPcLiteral? targetInstance = null, Option<InfPcLiteral>? order = null, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
          {
               var result = Snowflake.SnowConvert.InfPc.AST.InfPcEmit.Instance.CreateTargetLoadOrder(targetInstance ?? this.TargetInstance, order ?? this.Order);
               this.TrackCopy(result, trackerTokenSource);
               return result;
          }

          [ExcludeFromCodeCoverage]
          protected override Compound Replace(ReplacerContext ctx)
          {
               // Runs the replacer context over each member and builds a new node from the
               // results. This node is left unchanged.
               return Snowflake.SnowConvert.InfPc.AST.InfPcEmit.Instance.CreateTargetLoadOrder(ctx.Apply(this.TargetInstance), ctx.Apply(this.Order));
          }


          [ExcludeFromCodeCoverage]
          private class NodeFactory : Factory<InfPcTargetLoadOrder, InfPcTargetLoadOrder.Builder>
          {
               /// <summary>
               /// Both error overloads go to constructors that fill no members.
               /// </summary>
               protected override InfPcTargetLoadOrder CreateErrorNode(ref LocationInfo location) => new InfPcTargetLoadOrder(ref location);
               protected override InfPcTargetLoadOrder CreateErrorNode(Sequence<PlainAtom> text) => new InfPcTargetLoadOrder(text);
               public override InfPcTargetLoadOrder.Builder CreateBuilder(InfPcTargetLoadOrder node) => new InfPcTargetLoadOrder.Builder(node);
          }

          [ExcludeFromCodeCoverage]
          [Export(typeof(ISerializerDelegate))]
          internal class Serializer : CompoundSerializer<Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder>
          {
               public override long Key => Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder.uniqueKey;

               /// <summary>
               /// Writes TargetInstance first and Order second. CreateObject reads them back in
               /// that same order, so the two methods must change together.
               /// </summary>
               protected override void WriteChildren(InfPcTargetLoadOrder node, SerializerContext ctx)
               {
                    ctx.Write(node.TargetInstance);
                    node.Order.Serialize(ctx);
               }

               /// <summary>
               /// Uses the unvalidated filler constructor, so a null read for TargetInstance is not
               /// rejected here.
               /// </summary>
               protected override InfPcTargetLoadOrder CreateObject(SerializerContext ctx) => new InfPcTargetLoadOrder((Snowflake.SnowConvert.InfPc.AST.InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), 0);
          }

          [ExcludeFromCodeCoverage]
          public class Builder : CompoundBuilder<Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder>
          {
               private BaseBuilder.Member<InfPcLiteral> targetInstance;
               private BaseBuilder.Member<InfPcLiteral> order;

               /// <summary>
               /// With an origin, the builder starts from that node's members. Order is copied only
               /// when the origin's option has a value, so otherwise it stays unset.
               /// </summary>
               public Builder(InfPcTargetLoadOrder? origin = null) : base(origin)
               {
                    if (origin is not null)
                    {
                         this.targetInstance.Value = origin.TargetInstance;
                         if (origin.Order.HasValue)
                         {
                              this.order.Value = origin.Order.Value;
                         }
                    }
               }
     
               public override int TypeId => Snowflake.SnowConvert.InfPc.AST.InfPcConstants.TargetLoadOrder
;
     
               public Snowflake.SnowConvert.InfPc.AST.InfPcLiteral TargetInstance
               {
                    get => this.targetInstance.Value;
                    // TargetInstance is required, so null is refused here, while the Order setter
                    // below accepts null.
                    set => this.targetInstance.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TargetInstance value can't be null."), this);
               }
     
               public TBuilder GetTargetInstanceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.InfPc.AST.InfPcLiteral where TBuilder:
 BaseBuilder, IAstBuilder<TNode>
               {
                    // Hands back a child builder bound to the targetInstance member. During
                    // BuildImpl, TargetInstance is read through GetValue.
                    return ((IBaseBuilder)this).GetBuilder(factory, ref this.targetInstance);
               }

               public void SetTargetInstanceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                    => this.targetInstance.SetBuilder(builder, this);

               /// <summary>
               /// Returns a proxy bound by reference to the builder's targetInstance field, so
               /// edits made through the proxy change this builder directly.
               /// </summary>
               public MemberProxy<Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> GetTargetInstanceSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.targetInstance);
               public Snowflake.SnowConvert.InfPc.AST.InfPcLiteral? Order
               {
                    get => this.order.Value;
                    set => this.order.SetValue(value, this);
               }
     
               public TBuilder GetOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.InfPc.AST.InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode>
               {
                    // A child builder attached to Order is built in BuildImpl and takes priority
                    // over a plain Order value.
                    return ((IBaseBuilder)this).GetBuilder(factory, ref this.order);
               }

               public void SetOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
                    => this.order.SetBuilder(builder, this);

               public MemberProxy<Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> GetOrderSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.order);

               /// <summary>
               /// With an origin, the node is produced through Copy, so copy tracking uses
               /// CopyTrackerToken. Without one, a new node is emitted, and an
               /// ArgumentNullException from a missing member is turned into the builder's
               /// missing-member exception.
               /// </summary>
               protected override InfPcTargetLoadOrder BuildImpl()
               {
                    if (this.Origin is not null)
                    {
                         return this.Origin.Copy(this.targetInstance.GetValue(), Option.New(this.order.Builder?.Build() ?? order.Value), this.CopyTrackerToken);
                    }
     
                    try
                    {
                         return InfPcEmit.Instance.TargetLoadOrder(this.targetInstance.GetValue(), this.order.Builder?.Build() ?? order.Value);
                    }
                    catch (ArgumentNullException ex)
                    {
                         throw this.GetMissingMemberException(ex);
                    }
               }
          }

     }
}
