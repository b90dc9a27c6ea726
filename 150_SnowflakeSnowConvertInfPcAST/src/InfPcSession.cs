/*
 * Reads a SESSION XML element into an immutable AST node, writes it back, and supports copying,
 * rewriting, serializing and building that node. ReadFrom collects attributes and child elements
 * into locals and hands them to InfPcEmit.Instance.Session, and WriteTo emits them in a fixed
 * order. The seventeen members are shared in one order by GetSlot, Copy, Replace, the nested
 * Serializer and the nested Builder. The constructors that validate route through
 * MemberValidation, so the required Name, Reusable, MappingName and the sequences cannot be null
 * there. The node factory is created lazily in a static field and is shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcSession : InfPcCompound
	{
		/// <summary>
		/// Required literal; ReadFrom reads it from the NAME attribute, and WriteTo writes it
		/// unconditionally, so it must be set on any node that is written.
		/// </summary>
		public readonly InfPcLiteral Name;
		/// <summary>
		/// Optional literal; WriteTo emits the DESCRIPTION attribute only when this holds a value.
		/// </summary>
		public readonly Option<InfPcLiteral> Description;
		public readonly InfPcLiteral Reusable;
		public readonly Option<InfPcLiteral> IsValid;
		public readonly InfPcLiteral MappingName;
		public readonly Option<InfPcLiteral> MappingVersion;
		public readonly Option<InfPcLiteral> SortOrder;
		public readonly Option<InfPcLiteral> Parent;
		public readonly Option<InfPcLiteral> ParentType;
		public readonly Option<InfPcLiteral> VersionNumber;
		/// <summary>
		/// Child collections hold elements in the order they were read within each kind. WriteTo
		/// emits them grouped by kind, so for example ATTRIBUTE, TASK, ATTRIBUTE in the input comes
		/// out as TASK, ATTRIBUTE, ATTRIBUTE.
		/// </summary>
		public readonly Sequence<InfPcTask> Tasks;
		public readonly Sequence<InfPcSessTransformationInst> SessTransformationInsts;
		/// <summary>
		/// Only one config reference is kept; if the input has several CONFIGREFERENCE elements,
		/// the last one read wins.
		/// </summary>
		public readonly Option<InfPcConfigReference> ConfigReference;
		public readonly Sequence<InfPcSessionComponent> SessionComponents;
		public readonly Sequence<InfPcSessionExtension> SessionExtensions;
		public readonly Sequence<InfPcAttribute> Attributes;
		public readonly Sequence<InfPcMetadataExtension> MetadataExtensions;

		/// <summary>
		/// Expects the reader to be positioned on the SESSION start element, since it walks that
		/// element's attributes. It returns with the reader on the node after the matching end
		/// element, or after the self-closing tag. Note that InfPcEmit.Instance.Session takes the
		/// required Name, Reusable and MappingName first, ahead of the optional literals, which
		/// differs from the field order.
		/// </summary>
		public static InfPcSession ReadFrom(XmlReader reader)
		{
			InfPcLiteral Name_ = null;
			InfPcLiteral Description_ = null;
			InfPcLiteral Reusable_ = null;
			InfPcLiteral IsValid_ = null;
			InfPcLiteral MappingName_ = null;
			InfPcLiteral MappingVersion_ = null;
			InfPcLiteral SortOrder_ = null;
			InfPcLiteral Parent_ = null;
			InfPcLiteral ParentType_ = null;
			InfPcLiteral VersionNumber_ = null;
			var Tasks_ = new List<InfPcTask>();
			var SessTransformationInsts_ = new List<InfPcSessTransformationInst>();
			InfPcConfigReference ConfigReference_ = null;
			var SessionComponents_ = new List<InfPcSessionComponent>();
			var SessionExtensions_ = new List<InfPcSessionExtension>();
			var Attributes_ = new List<InfPcAttribute>();
			var MetadataExtensions_ = new List<InfPcMetadataExtension>();

			// Attribute names are matched case-sensitively. Every recognised attribute overwrites
			// its local, and attributes that are absent leave their local null.
			for (int i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToAttribute(i);
				// The value is turned into a literal before the switch, so an unknown attribute is
				// also converted before the switch throws on it.
				var literalValue = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "NAME":
						Name_ = literalValue;
						break;
					case "DESCRIPTION":
						Description_ = literalValue;
						break;
					case "REUSABLE":
						Reusable_ = literalValue;
						break;
					case "ISVALID":
						IsValid_ = literalValue;
						break;
					case "MAPPINGNAME":
						MappingName_ = literalValue;
						break;
					case "MAPPINGVERSION":
						MappingVersion_ = literalValue;
						break;
					case "SORTORDER":
						SortOrder_ = literalValue;
						break;
					case "PARENT":
						Parent_ = literalValue;
						break;
					case "PARENTTYPE":
						ParentType_ = literalValue;
						break;
					case "VERSIONNUMBER":
						VersionNumber_ = literalValue;
						break;
					default:
						// Any attribute outside the ten known names aborts parsing with
						// InvalidOperationException instead of being ignored.
						throw new System.InvalidOperationException($"Unexpected attribute {reader.Name}");
				}
			}
			// Returns the reader from the last attribute to the element node, so that
			// IsEmptyElement and the following Read act on SESSION itself.
			reader.MoveToElement();

			// A self-closing SESSION has no end tag. Without this branch, the loop below would
			// read on into sibling content looking for one. The node is built with every
			// collection empty and no config reference.
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return InfPcEmit.Instance.Session(Name_, Reusable_, MappingName_, Description_, IsValid_, MappingVersion_, SortOrder_, Parent_, ParentType_, VersionNumber_, Tasks_.ToArray(), SessTransformationInsts_.ToArray(), ConfigReference_, SessionComponents_.ToArray(), SessionExtensions_.ToArray(), Attributes_.ToArray(), MetadataExtensions_.ToArray());
			}

			// Steps from the start tag to its first child node, so the loop starts inside the
			// element.
			reader.Read();

			// Runs until the closing SESSION tag. Each recognised child must be fully consumed by
			// its ReadFrom, or the loop would see the same node again.
			while (!(reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.LocalName == "SESSION"))
			{
				// Only element nodes are dispatched. Each case uses continue because the child
				// reader has already advanced, and falling through to the else branch would skip a
				// node.
				if (reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					switch (reader.LocalName)
					{
						case "TASK":
							Tasks_.Add(InfPcTask.ReadFrom(reader));
							continue;
						case "SESSTRANSFORMATIONINST":
							SessTransformationInsts_.Add(InfPcSessTransformationInst.ReadFrom(reader));
							continue;
						case "CONFIGREFERENCE":
							ConfigReference_ = InfPcConfigReference.ReadFrom(reader);
							continue;
						case "SESSIONCOMPONENT":
							SessionComponents_.Add(InfPcSessionComponent.ReadFrom(reader));
							continue;
						case "SESSIONEXTENSION":
							SessionExtensions_.Add(InfPcSessionExtension.ReadFrom(reader));
							continue;
						case "ATTRIBUTE":
							Attributes_.Add(InfPcAttribute.ReadFrom(reader));
							continue;
						case "METADATAEXTENSION":
							MetadataExtensions_.Add(InfPcMetadataExtension.ReadFrom(reader));
							continue;
						// Resource reference elements are skipped together with their whole
						// subtree and kept in no member, so WriteTo does not reproduce them.
						case "RESOURCEREFERENCE":
							reader.Skip();
							continue;
						case "TRANSFORMRESOURCEREF":
							reader.Skip();
							continue;
						default:
							// Any other child element name aborts with InvalidOperationException
							// naming the element.
							throw new System.InvalidOperationException($"Unexpected element {reader.LocalName}");
					}
				}
				else
				{
					// Text, whitespace, comments and other non-element nodes between children are
					// stepped over one at a time.
					reader.Read();
				}
			}

			// Consumes the SESSION end tag, so the caller's loop sees the next sibling and not
			// this element again.
			reader.Read();
			return InfPcEmit.Instance.Session(Name_, Reusable_, MappingName_, Description_, IsValid_, MappingVersion_, SortOrder_, Parent_, ParentType_, VersionNumber_, Tasks_.ToArray(), SessTransformationInsts_.ToArray(), ConfigReference_, SessionComponents_.ToArray(), SessionExtensions_.ToArray(), Attributes_.ToArray(), MetadataExtensions_.ToArray());
		}

		/// <summary>
		/// Emits one SESSION element. Required attributes are written through Value.AsString()
		/// without a check, and optional ones only when present. The children are written kind by
		/// kind in a fixed order, not in the order they were read.
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("SESSION");
			writer.WriteAttributeString("NAME", this.Name.Value.AsString());
			Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
			writer.WriteAttributeString("REUSABLE", this.Reusable.Value.AsString());
			IsValid.IfSome(isValid => writer.WriteAttributeString("ISVALID", isValid.Value.AsString()));
			writer.WriteAttributeString("MAPPINGNAME", this.MappingName.Value.AsString());
			MappingVersion.IfSome(mappingVersion => writer.WriteAttributeString("MAPPINGVERSION", mappingVersion.Value.AsString()));
			SortOrder.IfSome(sortOrder => writer.WriteAttributeString("SORTORDER", sortOrder.Value.AsString()));
			Parent.IfSome(parent => writer.WriteAttributeString("PARENT", parent.Value.AsString()));
			ParentType.IfSome(parentType => writer.WriteAttributeString("PARENTTYPE", parentType.Value.AsString()));
			VersionNumber.IfSome(versionNumber => writer.WriteAttributeString("VERSIONNUMBER", versionNumber.Value.AsString()));
			// Child order here is tasks, transformation instances, config reference, components,
			// extensions, attributes, then metadata extensions, and every element of a kind is
			// written before the next kind starts.
			foreach (var item in Tasks)
			{
				item.WriteTo(writer);
			}
			foreach (var item in SessTransformationInsts)
			{
				item.WriteTo(writer);
			}
			ConfigReference.IfSome(configRef => configRef.WriteTo(writer));
			foreach (var item in SessionComponents)
			{
				item.WriteTo(writer);
			}
			foreach (var item in SessionExtensions)
			{
				item.WriteTo(writer);
			}
			foreach (var item in Attributes)
			{
				item.WriteTo(writer);
			}
			foreach (var item in MetadataExtensions)
			{
				item.WriteTo(writer);
			}
			writer.WriteEndElement();
		}
		#region Generated AST Members
		/// <summary>
		/// Validates the required members, then chains to the protected constructor. The ternary
		/// lets MemberValidation run inside the constructor initializer. It either throws or
		/// returns true, so name is passed on unchanged. The trailing default selects the overload
		/// that takes the int filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSession(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> isValid, InfPcLiteral mappingName, Option<InfPcLiteral> mappingVersion, Option<InfPcLiteral> sortOrder, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Sequence<InfPcTask> tasks, Sequence<InfPcSessTransformationInst> sessTransformationInsts, Option<InfPcConfigReference> configReference, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcAttribute> attributes, Sequence<InfPcMetadataExtension> metadataExtensions):
			this(MemberValidation(name, reusable, mappingName, tasks, sessTransformationInsts, sessionComponents, sessionExtensions, attributes, metadataExtensions) ? name : null, description, reusable, isValid, mappingName, mappingVersion, sortOrder, parent, parentType, versionNumber, tasks, sessTransformationInsts, configReference, sessionComponents, sessionExtensions, attributes, metadataExtensions, default)
		{
		}

		/// <summary>
		/// Checks the required members in a fixed order and reports only the first null one, as the
		/// exception's parameter name. For example, if both name and tasks are null, the ParamName
		/// is "Name". Optional members are not checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPcLiteral name, InfPcLiteral reusable, InfPcLiteral mappingName, Sequence<InfPcTask> tasks, Sequence<InfPcSessTransformationInst> sessTransformationInsts, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcAttribute> attributes, Sequence<InfPcMetadataExtension> metadataExtensions)
		{
			string memberError =
				name is null ? "Name" :
				reusable is null ? "Reusable" :
				mappingName is null ? "MappingName" :
				tasks is null ? "Tasks" :
				sessTransformationInsts is null ? "SessTransformationInsts" :
				sessionComponents is null ? "SessionComponents" :
				sessionExtensions is null ? "SessionExtensions" :
				attributes is null ? "Attributes" :
				metadataExtensions is null ? "MetadataExtensions" :
				null;
			if (memberError != null)
				throw new System.ArgumentNullException(memberError, "InfPcSession must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members without any validation and passes 0 to the base. The serializer's
		/// CreateObject reaches this overload, because its final default argument cannot match the
		/// ref LocationInfo parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSession(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> isValid, InfPcLiteral mappingName, Option<InfPcLiteral> mappingVersion, Option<InfPcLiteral> sortOrder, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Sequence<InfPcTask> tasks, Sequence<InfPcSessTransformationInst> sessTransformationInsts, Option<InfPcConfigReference> configReference, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcAttribute> attributes, Sequence<InfPcMetadataExtension> metadataExtensions, int __filler): base(0)
		{
			this.Name = name;
			this.Description = description;
			this.Reusable = reusable;
			this.IsValid = isValid;
			this.MappingName = mappingName;
			this.MappingVersion = mappingVersion;
			this.SortOrder = sortOrder;
			this.Parent = parent;
			this.ParentType = parentType;
			this.VersionNumber = versionNumber;
			this.Tasks = tasks;
			this.SessTransformationInsts = sessTransformationInsts;
			this.ConfigReference = configReference;
			this.SessionComponents = sessionComponents;
			this.SessionExtensions = sessionExtensions;
			this.Attributes = attributes;
			this.MetadataExtensions = metadataExtensions;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but it carries source location info
		/// through to the located constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSession(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> isValid, InfPcLiteral mappingName, Option<InfPcLiteral> mappingVersion, Option<InfPcLiteral> sortOrder, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Sequence<InfPcTask> tasks, Sequence<InfPcSessTransformationInst> sessTransformationInsts, Option<InfPcConfigReference> configReference, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcAttribute> attributes, Sequence<InfPcMetadataExtension> metadataExtensions, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(name, reusable, mappingName, tasks, sessTransformationInsts, sessionComponents, sessionExtensions, attributes, metadataExtensions) ? name : null, description, reusable, isValid, mappingName, mappingVersion, sortOrder, parent, parentType, versionNumber, tasks, sessTransformationInsts, configReference, sessionComponents, sessionExtensions, attributes, metadataExtensions)
		{
		}

		/// <summary>
		/// Assigns every member and tells the base that this node is not an error node by passing
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSession(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> isValid, InfPcLiteral mappingName, Option<InfPcLiteral> mappingVersion, Option<InfPcLiteral> sortOrder, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Sequence<InfPcTask> tasks, Sequence<InfPcSessTransformationInst> sessTransformationInsts, Option<InfPcConfigReference> configReference, Sequence<InfPcSessionComponent> sessionComponents, Sequence<InfPcSessionExtension> sessionExtensions, Sequence<InfPcAttribute> attributes, Sequence<InfPcMetadataExtension> metadataExtensions): base(ref locationInfo, false)
		{
			this.Name = name;
			this.Description = description;
			this.Reusable = reusable;
			this.IsValid = isValid;
			this.MappingName = mappingName;
			this.MappingVersion = mappingVersion;
			this.SortOrder = sortOrder;
			this.Parent = parent;
			this.ParentType = parentType;
			this.VersionNumber = versionNumber;
			this.Tasks = tasks;
			this.SessTransformationInsts = sessTransformationInsts;
			this.ConfigReference = configReference;
			this.SessionComponents = sessionComponents;
			this.SessionExtensions = sessionExtensions;
			this.Attributes = attributes;
			this.MetadataExtensions = metadataExtensions;
		}

		/// <summary>
		/// Builds a member-less node with the error flag chosen by the caller. The member fields
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSession(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text atoms. NodeFactory uses this overload for text-based
		/// error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcSession(Sequence<PlainAtom> text): base(text)
		{
		}

		/// <summary>
		/// Builds a member-less node with the error flag fixed to true. NodeFactory uses it to
		/// create location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcSession(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcSession(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => InfPcConstants.Session;

		/// <summary>
		/// Maps slot indexes 0 to 16 onto the members in declaration order. Required literals are
		/// filled through slot.Fill, while Options and Sequences fill the slot themselves. Any
		/// index outside 0 to 16 throws ArgumentException, so SlotCount must stay equal to the
		/// number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Name);
				case 1: return this.Description.Fill(ref slot);
				case 2: return slot.Fill(this.Reusable);
				case 3: return this.IsValid.Fill(ref slot);
				case 4: return slot.Fill(this.MappingName);
				case 5: return this.MappingVersion.Fill(ref slot);
				case 6: return this.SortOrder.Fill(ref slot);
				case 7: return this.Parent.Fill(ref slot);
				case 8: return this.ParentType.Fill(ref slot);
				case 9: return this.VersionNumber.Fill(ref slot);
				case 10: return this.Tasks.Fill(ref slot);
				case 11: return this.SessTransformationInsts.Fill(ref slot);
				case 12: return this.ConfigReference.Fill(ref slot);
				case 13: return this.SessionComponents.Fill(ref slot);
				case 14: return this.SessionExtensions.Fill(ref slot);
				case 15: return this.Attributes.Fill(ref slot);
				case 16: return this.MetadataExtensions.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 17;

		/// <summary>
		/// The factory is created on first access and then reused from the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<InfPcSession, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Every parameter left at its default keeps this node's current value. For example,
		/// Copy(name: n) returns a node with the new Name and every other member taken from this
		/// node. The result comes from InfPcEmit.Instance.CreateSession, and TrackCopy links it to
		/// the original using the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfPcSession Copy(InfPcLiteral name = default, Option<InfPcLiteral>? description = default, InfPcLiteral reusable = default, Option<InfPcLiteral>? isValid = default, InfPcLiteral mappingName = default, Option<InfPcLiteral>? mappingVersion = default, Option<InfPcLiteral>? sortOrder = default, Option<InfPcLiteral>? parent = default, Option<InfPcLiteral>? parentType = default, Option<InfPcLiteral>? versionNumber = default, Sequence<InfPcTask> tasks = default, Sequence<InfPcSessTransformationInst> sessTransformationInsts = default, Option<InfPcConfigReference>? configReference = default, Sequence<InfPcSessionComponent> sessionComponents = default, Sequence<InfPcSessionExtension> sessionExtensions = default, Sequence<InfPcAttribute> attributes = default, Sequence<InfPcMetadataExtension> metadataExtensions = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = InfPcEmit.Instance.CreateSession(name ?? this.Name, description ?? this.Description, reusable ?? this.Reusable, isValid ?? this.IsValid, mappingName ?? this.MappingName, mappingVersion ?? this.MappingVersion, sortOrder ?? this.SortOrder, parent ?? this.Parent, parentType ?? this.ParentType, versionNumber ?? this.VersionNumber, tasks ?? this.Tasks, sessTransformationInsts ?? this.SessTransformationInsts, configReference ?? this.ConfigReference, sessionComponents ?? this.SessionComponents, sessionExtensions ?? this.SessionExtensions, attributes ?? this.Attributes, metadataExtensions ?? this.MetadataExtensions);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Runs every member through the replacer context, in the same order as the slots, and
		/// builds a new session from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateSession(ctx.Apply<InfPcLiteral>(this.Name), ctx.Apply<InfPcLiteral>(this.Description), ctx.Apply<InfPcLiteral>(this.Reusable), ctx.Apply<InfPcLiteral>(this.IsValid), ctx.Apply<InfPcLiteral>(this.MappingName), ctx.Apply<InfPcLiteral>(this.MappingVersion), ctx.Apply<InfPcLiteral>(this.SortOrder), ctx.Apply<InfPcLiteral>(this.Parent), ctx.Apply<InfPcLiteral>(this.ParentType), ctx.Apply<InfPcLiteral>(this.VersionNumber), ctx.Apply<InfPcTask>(this.Tasks), ctx.Apply<InfPcSessTransformationInst>(this.SessTransformationInsts), ctx.Apply<InfPcConfigReference>(this.ConfigReference), ctx.Apply<InfPcSessionComponent>(this.SessionComponents), ctx.Apply<InfPcSessionExtension>(this.SessionExtensions), ctx.Apply<InfPcAttribute>(this.Attributes), ctx.Apply<InfPcMetadataExtension>(this.MetadataExtensions));
		}

		/// <summary>
		/// Supplies error nodes and builders for the static Factory. Both CreateErrorNode overloads
		/// produce member-less sessions.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcSession, Builder>
		{
			protected override InfPcSession CreateErrorNode(ref LocationInfo location)
			{
				return new InfPcSession(ref location);
			}

			protected override InfPcSession CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcSession(text);
			}

			public override Builder CreateBuilder(InfPcSession node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so that it can be discovered through composition. Key
		/// returns uniqueKey, which identifies this node type in a serialized stream.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<InfPcSession>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject exactly. Moving a
			/// single member on one side misaligns every member after it when reading back.
			/// </summary>
			protected override void WriteChildren(InfPcSession node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				node.Description.Serialize(ctx);
				ctx.Write(node.Reusable);
				node.IsValid.Serialize(ctx);
				ctx.Write(node.MappingName);
				node.MappingVersion.Serialize(ctx);
				node.SortOrder.Serialize(ctx);
				node.Parent.Serialize(ctx);
				node.ParentType.Serialize(ctx);
				node.VersionNumber.Serialize(ctx);
				node.Tasks.Serialize(ctx);
				node.SessTransformationInsts.Serialize(ctx);
				node.ConfigReference.Serialize(ctx);
				node.SessionComponents.Serialize(ctx);
				node.SessionExtensions.Serialize(ctx);
				node.Attributes.Serialize(ctx);
				node.MetadataExtensions.Serialize(ctx);
			}

			/// <summary>
			/// Reads the members back in the order WriteChildren wrote them. The final default
			/// selects the non-validating constructor, so null required members are not rejected
			/// during deserialization.
			/// </summary>
			protected override InfPcSession CreateObject(SerializerContext ctx)
			{
				return new InfPcSession(
					(InfPcLiteral)ctx.Read(),
					Option<InfPcLiteral>.Read(ctx),
					(InfPcLiteral)ctx.Read(),
					Option<InfPcLiteral>.Read(ctx),
					(InfPcLiteral)ctx.Read(),
					Option<InfPcLiteral>.Read(ctx),
					Option<InfPcLiteral>.Read(ctx),
					Option<InfPcLiteral>.Read(ctx),
					Option<InfPcLiteral>.Read(ctx),
					Option<InfPcLiteral>.Read(ctx),
					Sequence<InfPcTask>.Read(ctx),
					Sequence<InfPcSessTransformationInst>.Read(ctx),
					Option<InfPcConfigReference>.Read(ctx),
					Sequence<InfPcSessionComponent>.Read(ctx),
					Sequence<InfPcSessionExtension>.Read(ctx),
					Sequence<InfPcAttribute>.Read(ctx),
					Sequence<InfPcMetadataExtension>.Read(ctx),
					default);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node. Single members are held in Member wrappers that carry
		/// either a value or a nested builder. Each sequence keeps its current value plus an
		/// optional SequenceBuilder that takes precedence in BuildImpl.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcSession>
		{
			private BaseBuilder.Member<InfPcLiteral> name;
			private BaseBuilder.Member<InfPcLiteral> description;
			private BaseBuilder.Member<InfPcLiteral> reusable;
			private BaseBuilder.Member<InfPcLiteral> isValid;
			private BaseBuilder.Member<InfPcLiteral> mappingName;
			private BaseBuilder.Member<InfPcLiteral> mappingVersion;
			private BaseBuilder.Member<InfPcLiteral> sortOrder;
			private BaseBuilder.Member<InfPcLiteral> parent;
			private BaseBuilder.Member<InfPcLiteral> parentType;
			private BaseBuilder.Member<InfPcLiteral> versionNumber;
			private Sequence<InfPcTask> tasks;
			private SequenceBuilder<InfPcTask> tasksBuilder;
			private Sequence<InfPcSessTransformationInst> sessTransformationInsts;
			private SequenceBuilder<InfPcSessTransformationInst> sessTransformationInstsBuilder;
			private BaseBuilder.Member<InfPcConfigReference> configReference;
			private Sequence<InfPcSessionComponent> sessionComponents;
			private SequenceBuilder<InfPcSessionComponent> sessionComponentsBuilder;
			private Sequence<InfPcSessionExtension> sessionExtensions;
			private SequenceBuilder<InfPcSessionExtension> sessionExtensionsBuilder;
			private Sequence<InfPcAttribute> attributes;
			private SequenceBuilder<InfPcAttribute> attributesBuilder;
			private Sequence<InfPcMetadataExtension> metadataExtensions;
			private SequenceBuilder<InfPcMetadataExtension> metadataExtensionsBuilder;

			/// <summary>
			/// When an origin is given, its members are copied in. Optional members are copied only
			/// when they hold a value, so absent options stay unset here too.
			/// </summary>
			public Builder(InfPcSession origin = null) : base(origin)
			{
				if (origin is not null)
				{
					name.Value = origin.Name;
					if (origin.Description.HasValue)
					{
						description.Value = origin.Description.Value;
					}
					reusable.Value = origin.Reusable;
					if (origin.IsValid.HasValue)
					{
						isValid.Value = origin.IsValid.Value;
					}
					mappingName.Value = origin.MappingName;
					if (origin.MappingVersion.HasValue)
					{
						mappingVersion.Value = origin.MappingVersion.Value;
					}
					if (origin.SortOrder.HasValue)
					{
						sortOrder.Value = origin.SortOrder.Value;
					}
					if (origin.Parent.HasValue)
					{
						parent.Value = origin.Parent.Value;
					}
					if (origin.ParentType.HasValue)
					{
						parentType.Value = origin.ParentType.Value;
					}
					if (origin.VersionNumber.HasValue)
					{
						versionNumber.Value = origin.VersionNumber.Value;
					}
					tasks = origin.Tasks;
					sessTransformationInsts = origin.SessTransformationInsts;
					if (origin.ConfigReference.HasValue)
					{
						configReference.Value = origin.ConfigReference.Value;
					}
					sessionComponents = origin.SessionComponents;
					sessionExtensions = origin.SessionExtensions;
					attributes = origin.Attributes;
					metadataExtensions = origin.MetadataExtensions;
				}
			}

			public override int TypeId => InfPcConstants.Session;

			public InfPcLiteral Name
			{
				get => name.Value;
				// Required members reject null with ArgumentNullException. The optional members'
				// setters below accept null.
				set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"Name value can't be null."), this);
			}

			/// <summary>
			/// Obtains a nested builder for Name from the given factory and keeps it in the name
			/// member, where BuildImpl later builds it.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref name);
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => name.SetBuilder(builder, this);
			/// <summary>
			/// The proxy reaches the builder's name field by reference, so changes made through it
			/// act on this builder's own member.
			/// </summary>
			public MemberProxy<InfPcLiteral> GetNameSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.name);

			public InfPcLiteral Description
			{
				get => description.Value;
				set => description.SetValue(value, this);
			}

			public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref description);
			public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => description.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetDescriptionSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.description);

			public InfPcLiteral Reusable
			{
				get => reusable.Value;
				set => reusable.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"Reusable value can't be null."), this);
			}

			public TBuilder GetReusableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref reusable);
			public void SetReusableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => reusable.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetReusableSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.reusable);

			public InfPcLiteral IsValid
			{
				get => isValid.Value;
				set => isValid.SetValue(value, this);
			}

			public TBuilder GetIsValidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref isValid);
			public void SetIsValidBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => isValid.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetIsValidSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.isValid);

			public InfPcLiteral MappingName
			{
				get => mappingName.Value;
				set => mappingName.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"MappingName value can't be null."), this);
			}

			public TBuilder GetMappingNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref mappingName);
			public void SetMappingNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => mappingName.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetMappingNameSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.mappingName);

			public InfPcLiteral MappingVersion
			{
				get => mappingVersion.Value;
				set => mappingVersion.SetValue(value, this);
			}

			public TBuilder GetMappingVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref mappingVersion);
			public void SetMappingVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => mappingVersion.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetMappingVersionSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.mappingVersion);

			public InfPcLiteral SortOrder
			{
				get => sortOrder.Value;
				set => sortOrder.SetValue(value, this);
			}

			public TBuilder GetSortOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref sortOrder);
			public void SetSortOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => sortOrder.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetSortOrderSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.sortOrder);

			public InfPcLiteral Parent
			{
				get => parent.Value;
				set => parent.SetValue(value, this);
			}

			public TBuilder GetParentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref parent);
			public void SetParentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => parent.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetParentSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.parent);

			public InfPcLiteral ParentType
			{
				get => parentType.Value;
				set => parentType.SetValue(value, this);
			}

			public TBuilder GetParentTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref parentType);
			public void SetParentTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => parentType.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetParentTypeSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.parentType);

			public InfPcLiteral VersionNumber
			{
				get => versionNumber.Value;
				set => versionNumber.SetValue(value, this);
			}

			public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref versionNumber);
			public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => versionNumber.SetBuilder(builder, this);
			public MemberProxy<InfPcLiteral> GetVersionNumberSlot() => CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.versionNumber);

			/// <summary>
			/// Created lazily from the current tasks value on first access. Reading this property
			/// and then assigning Tasks discards the builder together with any edits made through
			/// it.
			/// </summary>
			public SequenceBuilder<InfPcTask> TasksBuilder
			{
				get => tasksBuilder ?? (tasksBuilder = CreateSequenceBuilder(tasks));
			}

			public Sequence<InfPcTask> Tasks
			{
				get => tasks;
				// Assigning the sequence marks the builder as modified and drops any existing
				// sequence builder, so BuildImpl uses the new value.
				set
				{
					tasks = value;
					SetModified();
					tasksBuilder = null;
				}
			}

			public SequenceBuilder<InfPcSessTransformationInst> SessTransformationInstsBuilder
			{
				get => sessTransformationInstsBuilder ?? (sessTransformationInstsBuilder = CreateSequenceBuilder(sessTransformationInsts));
			}

			public Sequence<InfPcSessTransformationInst> SessTransformationInsts
			{
				get => sessTransformationInsts;
				set
				{
					sessTransformationInsts = value;
					SetModified();
					sessTransformationInstsBuilder = null;
				}
			}

			public InfPcConfigReference ConfigReference
			{
				get => configReference.Value;
				set => configReference.SetValue(value, this);
			}

			public TBuilder GetConfigReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcConfigReference where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref configReference);
			/// <summary>
			/// Convenience overload that uses the config reference's own factory and builder type.
			/// </summary>
			public InfPcConfigReference.Builder GetConfigReferenceBuilder() => GetConfigReferenceBuilder<InfPcConfigReference, InfPcConfigReference.Builder>(InfPcConfigReference.Factory);
			public void SetConfigReferenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcConfigReference => configReference.SetBuilder(builder, this);
			public MemberProxy<InfPcConfigReference> GetConfigReferenceSlot() => CreateMemberProxy<Builder, InfPcConfigReference>(this, builder => ref builder.configReference);

			public SequenceBuilder<InfPcSessionComponent> SessionComponentsBuilder
			{
				get => sessionComponentsBuilder ?? (sessionComponentsBuilder = CreateSequenceBuilder(sessionComponents));
			}

			public Sequence<InfPcSessionComponent> SessionComponents
			{
				get => sessionComponents;
				set
				{
					sessionComponents = value;
					SetModified();
					sessionComponentsBuilder = null;
				}
			}

			public SequenceBuilder<InfPcSessionExtension> SessionExtensionsBuilder
			{
				get => sessionExtensionsBuilder ?? (sessionExtensionsBuilder = CreateSequenceBuilder(sessionExtensions));
			}

			public Sequence<InfPcSessionExtension> SessionExtensions
			{
				get => sessionExtensions;
				set
				{
					sessionExtensions = value;
					SetModified();
					sessionExtensionsBuilder = null;
				}
			}

			public SequenceBuilder<InfPcAttribute> AttributesBuilder
			{
				get => attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes));
			}

			public Sequence<InfPcAttribute> Attributes
			{
				get => attributes;
				set
				{
					attributes = value;
					SetModified();
					attributesBuilder = null;
				}
			}

			public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder
			{
				get => metadataExtensionsBuilder ?? (metadataExtensionsBuilder = CreateSequenceBuilder(metadataExtensions));
			}

			public Sequence<InfPcMetadataExtension> MetadataExtensions
			{
				get => metadataExtensions;
				set
				{
					metadataExtensions = value;
					SetModified();
					metadataExtensionsBuilder = null;
				}
			}

			/// <summary>
			/// Each member is resolved as its nested builder's Build result if a builder is set,
			/// otherwise the stored value. With an origin, the node is produced through Origin.Copy
			/// with optionals wrapped by Option.New, and the copy tracker token is passed along.
			/// Without an origin, the node is created through Emit.
			/// </summary>
			protected override InfPcSession BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(name.GetValue(), Option.New(((IBuilder<InfPcLiteral>)description.Builder)?.Build() ?? description.Value), reusable.GetValue(), Option.New(((IBuilder<InfPcLiteral>)isValid.Builder)?.Build() ?? isValid.Value), mappingName.GetValue(), Option.New(((IBuilder<InfPcLiteral>)mappingVersion.Builder)?.Build() ?? mappingVersion.Value), Option.New(((IBuilder<InfPcLiteral>)sortOrder.Builder)?.Build() ?? sortOrder.Value), Option.New(((IBuilder<InfPcLiteral>)parent.Builder)?.Build() ?? parent.Value), Option.New(((IBuilder<InfPcLiteral>)parentType.Builder)?.Build() ?? parentType.Value), Option.New(((IBuilder<InfPcLiteral>)versionNumber.Builder)?.Build() ?? versionNumber.Value), tasksBuilder?.Build() ?? tasks, sessTransformationInstsBuilder?.Build() ?? sessTransformationInsts, Option.New(((IBuilder<InfPcConfigReference>)configReference.Builder)?.Build() ?? configReference.Value), sessionComponentsBuilder?.Build() ?? sessionComponents, sessionExtensionsBuilder?.Build() ?? sessionExtensions, attributesBuilder?.Build() ?? attributes, metadataExtensionsBuilder?.Build() ?? metadataExtensions, CopyTrackerToken);
				}
				// An ArgumentNullException from Session, meaning a required member was never set,
				// is converted by GetMissingMemberException into the builder's missing-member
				// error.
				try
				{
					return InfPcEmit.Instance.Session(name.GetValue(), reusable.GetValue(), mappingName.GetValue(), ((IBuilder<InfPcLiteral>)description.Builder)?.Build() ?? description.Value, ((IBuilder<InfPcLiteral>)isValid.Builder)?.Build() ?? isValid.Value, ((IBuilder<InfPcLiteral>)mappingVersion.Builder)?.Build() ?? mappingVersion.Value, ((IBuilder<InfPcLiteral>)sortOrder.Builder)?.Build() ?? sortOrder.Value, ((IBuilder<InfPcLiteral>)parent.Builder)?.Build() ?? parent.Value, ((IBuilder<InfPcLiteral>)parentType.Builder)?.Build() ?? parentType.Value, ((IBuilder<InfPcLiteral>)versionNumber.Builder)?.Build() ?? versionNumber.Value, tasksBuilder?.Build() ?? tasks, sessTransformationInstsBuilder?.Build() ?? sessTransformationInsts, ((IBuilder<InfPcConfigReference>)configReference.Builder)?.Build() ?? configReference.Value, sessionComponentsBuilder?.Build() ?? sessionComponents, sessionExtensionsBuilder?.Build() ?? sessionExtensions, attributesBuilder?.Build() ?? attributes, metadataExtensionsBuilder?.Build() ?? metadataExtensions);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion Generated AST Members
		/// <summary>
		/// Serializer key returned by Serializer.Key. It must stay distinct from the keys of other
		/// node types so that the right serializer is chosen when reading.
		/// </summary>
		private const long uniqueKey = 639276723730853885L;

		/// <summary>
		/// Name constant for this node kind.
		/// </summary>
		public const string NodeName = "Session";

		/// <summary>
		/// Backing field for the lazily created Factory property. It stays null until that property
		/// is first read.
		/// </summary>
		private static NodeFactory factory;
	}
}
