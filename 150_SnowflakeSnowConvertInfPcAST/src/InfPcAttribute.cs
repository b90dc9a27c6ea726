/*
 * Represents an XML element that carries a required name literal, a required value literal and an
 * optional partition-name literal. The node is read from XML by ReadFrom and written back by
 * WriteTo. In binary form it goes through the nested Serializer, which is identified by a constant
 * key. It is rebuilt through the nested Builder, which either copies an origin node or creates a
 * new one through InfPcEmit. The generic tree code sees the children as three slots in a fixed
 * order: name, value, partition name. The internal constructors run MemberValidation before any
 * field is set, so a null name or value throws ArgumentNullException there.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Xml;

using Zenletia.Common.Serialization;
using Zenletia.Common;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcAttribute : InfPcCompound
    {
        public const string NodeName = "Attribute";
        
        public readonly InfPcLiteral Name;
        
        public readonly InfPcLiteral Value;
        
        /// <summary>
        /// An Option is used so that an absent partition name stays distinct from a literal.
        /// WriteTo leaves out PARTITIONNAME when this is empty.
        /// </summary>
        public readonly Option<InfPcLiteral> PartitionName;

        /// <summary>
        /// Created lazily on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723730715846L;

        /// <summary>
        /// Expects the reader to be positioned on the element. Attribute names are matched
        /// case-sensitively, and any name other than NAME, VALUE or PARTITIONNAME throws
        /// InvalidOperationException.
        /// </summary>
        public static InfPcAttribute ReadFrom(XmlReader reader) 
        {
            InfPcLiteral name = null;
            InfPcLiteral value = null;
            InfPcLiteral partitionName = null;

            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                
                // Each value is turned into a literal before the switch, so an unknown attribute
                // is converted first and only then rejected.
                var attribute_value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                
                switch (reader.Name)
                {
                    case "NAME":
                        name = attribute_value;
                        break;
                    case "VALUE":
                        value = attribute_value;
                        break;
                    case "PARTITIONNAME":
                        partitionName = attribute_value;
                        break;

                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            
            // Moves back from the last attribute to the element node, so that the following Read
            // advances from the element. For an empty element such as <ATTRIBUTE NAME="a"
            // VALUE="b"/>, that single Read leaves the reader past it.
            reader.MoveToElement();

            reader.Read();
            
            // A missing PARTITIONNAME is mapped to Option.Empty, never to an Option that holds
            // null.
            return InfPcEmit.Instance.CreateAttribute(name, value, partitionName != null ? (Option<InfPcLiteral>) partitionName : Option<InfPcLiteral>.Empty);
        }

        /// <summary>
        /// Always writes NAME and then VALUE, and writes PARTITIONNAME last and only when present.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("ATTRIBUTE");
            
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("VALUE", Value.Value.AsString());
            
            PartitionName.IfSome(partitionName => writer.WriteAttributeString("PARTITIONNAME", partitionName.Value.AsString()));

            writer.WriteEndElement();
        }


        /// <summary>
        /// The trailing 0 picks the protected four-argument overload. Validation runs inside the
        /// initializer's argument list, so it happens before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcAttribute(InfPcLiteral name, InfPcLiteral value, Option<InfPcLiteral> partitionName)
          : this(
        MemberValidation(name, value) ? name : null, value, partitionName,
              0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(InfPcLiteral name, InfPcLiteral value)
        {
            String missingMemberName = null;

            if (name == null)
                missingMemberName = nameof(Name);
            else if (value == null)
                missingMemberName = nameof(Value);

            if (missingMemberName != null)
                throw new ArgumentNullException(missingMemberName, $"{nameof(InfPcAttribute)} must not contain null members.");

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcAttribute(InfPcLiteral name, InfPcLiteral value, Option<InfPcLiteral> partitionName, int __filler)
          : base(0)
        {
            Name = name;
            Value = value;
            PartitionName = partitionName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcAttribute(InfPcLiteral name, InfPcLiteral value, Option<InfPcLiteral> partitionName, ref LocationInfo locationInfo)
          : this(
        ref locationInfo,
        MemberValidation(name, value) ? name : null, value, partitionName)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcAttribute(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral value, Option<InfPcLiteral> partitionName)
          : base(ref locationInfo, false)
        {
            Name = name;
            Value = value;
            PartitionName = partitionName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcAttribute(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcAttribute(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcAttribute(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcAttribute(PlainAtom node)
          : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => InfPcConstants.Attribute;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          switch (index)
          {
            case 0:
              return slot.Fill((ICompound) this.Name);
            case 1:
              return slot.Fill((ICompound) this.Value);
            case 2:
              return this.PartitionName.Fill<InfPcLiteral>(ref slot);
            default:
              throw new ArgumentException("Index out of bounds");
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<InfPcAttribute, InfPcAttribute.Builder> Factory
        {
          get
          {
            return InfPcAttribute.factory ?? (InfPcAttribute.factory = new InfPcAttribute.NodeFactory());
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcAttribute Copy(InfPcLiteral name = null, InfPcLiteral value = null, Option<InfPcLiteral>? partitionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
          InfPcAttribute node = InfPcEmit.Instance.CreateAttribute(name ?? this.Name, value ?? this.Value, partitionName ?? this.PartitionName);
          // Links the new node to this one through the copy-tracking mechanism, using the optional
          // token source.
          this.TrackCopy(node, trackerTokenSource);
          return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          // Applies the replacer context to each child, including the optional partition name, and
          // builds a new node from the results.
          return InfPcEmit.Instance.CreateAttribute(ctx.Apply<InfPcLiteral>(this.Name), ctx.Apply<InfPcLiteral>(this.Value), ctx.Apply<InfPcLiteral>(this.PartitionName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<InfPcAttribute, InfPcAttribute.Builder>
        {
            protected override InfPcAttribute CreateErrorNode(ref LocationInfo location)
            {
              return new InfPcAttribute(ref location);
            }

            protected override InfPcAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
              return new InfPcAttribute(text);
            }

            public override InfPcAttribute.Builder CreateBuilder(InfPcAttribute node)
            {
              return new InfPcAttribute.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcAttribute>
        {
            public override long Key => InfPcAttribute.uniqueKey;

            /// <summary>
            /// The write order must stay Name, Value, PartitionName. CreateObject reads back
            /// positionally, and C# evaluates its three ctx reads left to right in that same order.
            /// </summary>
            protected override void WriteChildren(InfPcAttribute node, SerializerContext ctx)
            {
              ctx.Write<InfPcLiteral>(node.Name);
              ctx.Write<InfPcLiteral>(node.Value);
              node.PartitionName.Serialize(ctx);
            }

            protected override InfPcAttribute CreateObject(SerializerContext ctx)
            {
              // Uses the unvalidated overload, so a deserialized node is not re-checked for null
              // members.
              var dssAttribute = new InfPcAttribute((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), 0);

              return dssAttribute;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcAttribute>
        {            
            /// <summary>
            /// With an origin, seeds the members from it. The partition member is set only when the
            /// origin has one, so otherwise it stays unset.
            /// </summary>
            public Builder(InfPcAttribute origin = null)
              : base(origin)
            {
              if (origin == null)
                  return;

              this.name.Value = origin.Name;
              this.value.Value = origin.Value;
              
              if (!origin.PartitionName.HasValue) return;
              
              this.partitionName.Value = origin.PartitionName.Value;
            }

            public override int TypeId => InfPcConstants.Attribute;

            Member<InfPcLiteral> name;

            public InfPcLiteral Name
            {
                get => this.name.Value;
                // Rejects null right away, whereas the PartitionName setter below accepts null.
                set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder) this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.name.SetBuilder((IAstBuilder<InfPcLiteral>) builder, this);
            
            /// <summary>
            /// The accessor delegate is created on first use and cached in a static field shared by
            /// all Builder instances.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot() => BaseBuilder.CreateMemberProxy<InfPcAttribute.Builder, InfPcLiteral>(this, InfPcAttribute.Builder.MemberAccessors.NameAccessor ?? (InfPcAttribute.Builder.MemberAccessors.NameAccessor = builder => ref builder.name));
            
            Member<InfPcLiteral> value;

            public InfPcLiteral Value
            {
                get => this.value.Value;
                set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Value value can't be null."), this);
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder) this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.value);

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.value.SetBuilder((IAstBuilder<InfPcLiteral>) builder, this);
            
            public MemberProxy<InfPcLiteral> GetValueSlot() => BaseBuilder.CreateMemberProxy<InfPcAttribute.Builder, InfPcLiteral>(this, InfPcAttribute.Builder.MemberAccessors.ValueAccessor ?? (InfPcAttribute.Builder.MemberAccessors.ValueAccessor = builder => ref builder.value));
            
            Member<InfPcLiteral> partitionName;

            public InfPcLiteral PartitionName
            {
                get => this.partitionName.Value;
                set => this.partitionName.SetValue(value, this);
            }

            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder) this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.partitionName);

            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.partitionName.SetBuilder((IAstBuilder<InfPcLiteral>) builder, this);
            
            public MemberProxy<InfPcLiteral> GetPartitionNameSlot() => BaseBuilder.CreateMemberProxy<InfPcAttribute.Builder, InfPcLiteral>(this, InfPcAttribute.Builder.MemberAccessors.PartitionNameAccessor ?? (InfPcAttribute.Builder.MemberAccessors.PartitionNameAccessor = builder => ref builder.partitionName));

            /// <summary>
            /// With an origin, builds through Copy, which keeps copy tracking. For the partition
            /// name, a nested builder, if one is set, takes precedence over a stored value.
            /// </summary>
            protected override InfPcAttribute BuildImpl()
            {
              if (this.Origin != null)
                return this.Origin.Copy(this.name.GetValue(), this.value.GetValue(), Option.New<InfPcLiteral>((this.partitionName.Builder as IBuilder<InfPcLiteral>)?.Build() ?? this.partitionName.Value), this.CopyTrackerToken);

              try
              {
                // Without an origin, creates a fresh node. An ArgumentNullException from a missing
                // member is turned into the builder's missing-member exception.
                return InfPcEmit.Instance.Attribute(this.name.GetValue(), this.value.GetValue(), (this.partitionName.Builder as IBuilder<InfPcLiteral>)?.Build() ?? this.partitionName.Value);
              }
              catch (ArgumentNullException ex)
              {
                throw this.GetMissingMemberException(ex);
              }
            }

            /// <summary>
            /// Holds one cached accessor per member, filled lazily by the matching Get...Slot
            /// method.
            /// </summary>
            static class MemberAccessors
            {
                public static BaseBuilder.MemberAccessor<InfPcLiteral, InfPcAttribute.Builder> NameAccessor;

                public static BaseBuilder.MemberAccessor<InfPcLiteral, InfPcAttribute.Builder> ValueAccessor;

                public static BaseBuilder.MemberAccessor<InfPcLiteral, InfPcAttribute.Builder> PartitionNameAccessor;
            }
        }
    }
}
