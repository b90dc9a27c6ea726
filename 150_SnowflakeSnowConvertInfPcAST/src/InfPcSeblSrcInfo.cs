/*
 * Defines a syntax-tree node that holds four ordered sequences of child nodes (joins, links, MV
 * links and MV link relations), with XML reading and writing, validating constructors, slot
 * access, copying, binary serialization and a mutable builder. ReadFrom sorts the child elements
 * into four lists by tag name and hands them to InfPcEmit to make the node. WriteTo emits the
 * lists back in a fixed member order. Everything that walks the members must use the same order:
 * slots, Replace, the Serializer and the Builder all go Joins, Links, MvLinks, MvLinkRels.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcSeblSrcInfo : InfPcCompound
	{
		public readonly Zenletia.Common.AST.Sequence<InfPcSeblJoin> Joins;

		public readonly Zenletia.Common.AST.Sequence<InfPcSeblLink> Links;

		public readonly Zenletia.Common.AST.Sequence<InfPcSeblMvLink> MvLinks;

		public readonly Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> MvLinkRels;

		public const string NodeName = "SeblSrcInfo";

		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key; the number is used as it stands.
		/// </summary>
		private const long uniqueKey = 639276723730849572L;

		public static new InfPcSeblSrcInfo ReadFrom(XmlReader reader)
		{
			// MoveToElement brings the reader back to the element node if it sits on an attribute,
			// so the IsEmptyElement check below refers to the element itself.
			reader.MoveToElement();
			// This flag must be captured before Read, because after Read the reader is on the next
			// node and the flag no longer describes this element.
			bool isEmptyElement = reader.IsEmptyElement;
			reader.Read();
			// A self-closing element has no children and no end tag, so it yields four empty
			// arrays and must not reach ReadEndElement.
			if (isEmptyElement)
			{
				return InfPcEmit.Instance.SeblSrcInfo(new InfPcSeblJoin[0], new InfPcSeblLink[0], new InfPcSeblMvLink[0], new InfPcSeblMvLinkRel[0]);
			}
			System.Collections.Generic.List<InfPcSeblJoin> list = new System.Collections.Generic.List<InfPcSeblJoin>();
			System.Collections.Generic.List<InfPcSeblLink> list2 = new System.Collections.Generic.List<InfPcSeblLink>();
			System.Collections.Generic.List<InfPcSeblMvLink> list3 = new System.Collections.Generic.List<InfPcSeblMvLink>();
			System.Collections.Generic.List<InfPcSeblMvLinkRel> list4 = new System.Collections.Generic.List<InfPcSeblMvLinkRel>();
			// Each child ReadFrom must leave the reader past its own element, or this loop would
			// keep seeing the same element. Children accumulate per kind, so JOIN, LINK, JOIN
			// gives two joins and one link, and the mixed order between kinds is lost.
			while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					switch (reader.Name)
					{
					case "JOIN":
						list.Add(InfPcSeblJoin.ReadFrom(reader));
						break;
					case "LINK":
						list2.Add(InfPcSeblLink.ReadFrom(reader));
						break;
					case "MVLINK":
						list3.Add(InfPcSeblMvLink.ReadFrom(reader));
						break;
					case "MVLINKREL":
						list4.Add(InfPcSeblMvLinkRel.ReadFrom(reader));
						break;
					default:
						throw new System.InvalidOperationException("Unexpected element " + reader.Name);
					}
				}
				else
				{
					// Non-element nodes such as whitespace, text or comments are skipped one at a
					// time.
					reader.Read();
				}
			}
			// Consumes the closing tag that stopped the loop.
			reader.ReadEndElement();
			return InfPcEmit.Instance.SeblSrcInfo(list.ToArray(), list2.ToArray(), list3.ToArray(), list4.ToArray());
		}

		public override void WriteTo(XmlWriter writer)
		{
			// Members are written grouped by kind in the fixed order Joins, Links, MvLinks,
			// MvLinkRels, whatever order they were read in.
			writer.WriteStartElement("SRCINFO");
			foreach (InfPcSeblJoin item in Joins)
			{
				item.WriteTo(writer);
			}
			foreach (InfPcSeblLink item2 in Links)
			{
				item2.WriteTo(writer);
			}
			foreach (InfPcSeblMvLink item3 in MvLinks)
			{
				item3.WriteTo(writer);
			}
			foreach (InfPcSeblMvLinkRel item4 in MvLinkRels)
			{
				item4.WriteTo(writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Validation runs inside the this(...) argument, so it happens before any base
		/// constructor. MemberValidation either returns true or throws, so the conditional always
		/// passes joins through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSeblSrcInfo(Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins, Zenletia.Common.AST.Sequence<InfPcSeblLink> links, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels)
			: this(MemberValidation(joins, links, mvLinks, mvLinkRels) ? joins : null, links, mvLinks, mvLinkRels, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins, Zenletia.Common.AST.Sequence<InfPcSeblLink> links, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels)
		{
			// Only the first null member in declaration order is reported. For example, if links
			// and mvLinks are both null, the exception names "Links".
			string name = ((joins is null) ? "Joins" : ((links is null) ? "Links" : ((mvLinks is null) ? "MvLinks" : ((mvLinkRels is null) ? "MvLinkRels" : null))));
			if (name != null)
			{
				throw new System.ArgumentNullException(name, "InfPcSeblSrcInfo must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this unvalidated overload a different signature from
		/// the validated internal one. The Serializer builds nodes through it, so deserialized
		/// members are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSeblSrcInfo(Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins, Zenletia.Common.AST.Sequence<InfPcSeblLink> links, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels, int __filler)
			: base(0)
		{
			Joins = joins;
			Links = links;
			MvLinks = mvLinks;
			MvLinkRels = mvLinkRels;
		}

		// Added: InfPcEmit passes a new LocationInfo by value (not in the first commit).
		internal InfPcSeblSrcInfo(Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins, Zenletia.Common.AST.Sequence<InfPcSeblLink> links, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels, Zenletia.Common.AST.LocationInfo locationInfo) : this(joins, links, mvLinks, mvLinkRels, ref locationInfo) { }

		/// <summary>
		/// This is the validated path that takes a location. It checks the members the same way
		/// before passing the location on to the protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSeblSrcInfo(Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins, Zenletia.Common.AST.Sequence<InfPcSeblLink> links, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(joins, links, mvLinks, mvLinkRels) ? joins : null, links, mvLinks, mvLinkRels)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcSeblSrcInfo(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins, Zenletia.Common.AST.Sequence<InfPcSeblLink> links, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels)
			: base(ref locationInfo, isError: false)
		{
			Joins = joins;
			Links = links;
			MvLinks = mvLinks;
			MvLinkRels = mvLinkRels;
		}

		[ExcludeFromCodeCoverage]
		protected InfPcSeblSrcInfo(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal InfPcSeblSrcInfo(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node from a location. No members are assigned, so all four stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcSeblSrcInfo(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcSeblSrcInfo(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => InfPcConstants.SeblSrcInfo;

		/// <summary>
		/// Indexes 0 to 3 follow member order and must agree with SlotCount. Any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			return index switch
			{
				0 => Joins.Fill(ref slot), 
				1 => Links.Fill(ref slot), 
				2 => MvLinks.Fill(ref slot), 
				3 => MvLinkRels.Fill(ref slot), 
				_ => throw new System.ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<InfPcSeblSrcInfo, Builder> Factory
		{
			get
			{
				// The factory is created on first access and cached in the static field.
				if (factory == null)
				{
					return factory = new NodeFactory();
				}
				return factory;
			}
		}

		[ExcludeFromCodeCoverage]
		public InfPcSeblSrcInfo Copy(Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins = null, Zenletia.Common.AST.Sequence<InfPcSeblLink> links = null, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks = null, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means "keep the current member". Because of that, Copy cannot set a
			// member to null. TrackCopy then links the new node to this one through the optional
			// token source.
			InfPcSeblSrcInfo infPcSeblSrcInfo = InfPcEmit.Instance.CreateSeblSrcInfo(joins ?? Joins, links ?? Links, mvLinks ?? MvLinks, mvLinkRels ?? MvLinkRels);
			TrackCopy(infPcSeblSrcInfo, trackerTokenSource);
			return infPcSeblSrcInfo;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each sequence goes through the replacer context, and a new node is created from the
			// results.
			return InfPcEmit.Instance.CreateSeblSrcInfo(ctx.Apply(Joins), ctx.Apply(Links), ctx.Apply(MvLinks), ctx.Apply(MvLinkRels));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<InfPcSeblSrcInfo, Builder>
		{
			protected override InfPcSeblSrcInfo CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new InfPcSeblSrcInfo(ref location);
			}

			protected override InfPcSeblSrcInfo CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new InfPcSeblSrcInfo(text);
			}

			public override Builder CreateBuilder(InfPcSeblSrcInfo node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcSeblSrcInfo>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(InfPcSeblSrcInfo node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject, because the
				// sequences are read back by position.
				Zenletia.Common.AST.SequenceExt.Serialize(node.Joins, ctx);
				Zenletia.Common.AST.SequenceExt.Serialize(node.Links, ctx);
				Zenletia.Common.AST.SequenceExt.Serialize(node.MvLinks, ctx);
				Zenletia.Common.AST.SequenceExt.Serialize(node.MvLinkRels, ctx);
			}

			protected override InfPcSeblSrcInfo CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new InfPcSeblSrcInfo(Zenletia.Common.AST.Sequence<InfPcSeblJoin>.Read(ctx), Zenletia.Common.AST.Sequence<InfPcSeblLink>.Read(ctx), Zenletia.Common.AST.Sequence<InfPcSeblMvLink>.Read(ctx), Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcSeblSrcInfo>
		{
			/// <summary>
			/// Each member keeps a plain value plus a sequence builder that is created on first
			/// use. When the builder exists, it takes precedence at build time.
			/// </summary>
			private Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins;

			private Zenletia.Common.AST.SequenceBuilder<InfPcSeblJoin> joinsBuilder;

			private Zenletia.Common.AST.Sequence<InfPcSeblLink> links;

			private Zenletia.Common.AST.SequenceBuilder<InfPcSeblLink> linksBuilder;

			private Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks;

			private Zenletia.Common.AST.SequenceBuilder<InfPcSeblMvLink> mvLinksBuilder;

			private Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels;

			private Zenletia.Common.AST.SequenceBuilder<InfPcSeblMvLinkRel> mvLinkRelsBuilder;

			public override int TypeId => InfPcConstants.SeblSrcInfo;

			/// <summary>
			/// The sequence builder is seeded from the member's current value the first time it is
			/// requested.
			/// </summary>
			public Zenletia.Common.AST.SequenceBuilder<InfPcSeblJoin> JoinsBuilder => joinsBuilder ?? (joinsBuilder = base.CreateSequenceBuilder(joins));

			public Zenletia.Common.AST.Sequence<InfPcSeblJoin> Joins
			{
				get
				{
					return joins;
				}
				set
				{
					joins = value;
					// Assigning a value marks the builder as modified and discards any sequence
					// builder. Otherwise a stale builder would override the new value in
					// BuildImpl.
					base.SetModified();
					joinsBuilder = null;
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<InfPcSeblLink> LinksBuilder => linksBuilder ?? (linksBuilder = base.CreateSequenceBuilder(links));

			public Zenletia.Common.AST.Sequence<InfPcSeblLink> Links
			{
				get
				{
					return links;
				}
				set
				{
					links = value;
					base.SetModified();
					linksBuilder = null;
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<InfPcSeblMvLink> MvLinksBuilder => mvLinksBuilder ?? (mvLinksBuilder = base.CreateSequenceBuilder(mvLinks));

			public Zenletia.Common.AST.Sequence<InfPcSeblMvLink> MvLinks
			{
				get
				{
					return mvLinks;
				}
				set
				{
					mvLinks = value;
					base.SetModified();
					mvLinksBuilder = null;
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<InfPcSeblMvLinkRel> MvLinkRelsBuilder => mvLinkRelsBuilder ?? (mvLinkRelsBuilder = base.CreateSequenceBuilder(mvLinkRels));

			public Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> MvLinkRels
			{
				get
				{
					return mvLinkRels;
				}
				set
				{
					mvLinkRels = value;
					base.SetModified();
					mvLinkRelsBuilder = null;
				}
			}

			public Builder(InfPcSeblSrcInfo origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					// Copying the origin's members lets sequence builders created later start from
					// the existing contents.
					joins = origin.Joins;
					links = origin.Links;
					mvLinks = origin.MvLinks;
					mvLinkRels = origin.MvLinkRels;
				}
			}

			protected override InfPcSeblSrcInfo BuildImpl()
			{
				if (base.Origin is not null)
				{
					// With an origin, any member still null after builder and value falls back to
					// the origin's value inside Copy. For example, if only LinksBuilder was
					// touched, the other three come from the origin unchanged.
					return base.Origin.Copy(((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<InfPcSeblJoin>>)joinsBuilder)?.Build() ?? joins, ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<InfPcSeblLink>>)linksBuilder)?.Build() ?? links, ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<InfPcSeblMvLink>>)mvLinksBuilder)?.Build() ?? mvLinks, ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel>>)mvLinkRelsBuilder)?.Build() ?? mvLinkRels, base.CopyTrackerToken);
				}
				try
				{
					// Without an origin, a member that was never set stays null, and creation can
					// then raise ArgumentNullException.
					return InfPcEmit.Instance.SeblSrcInfo(((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<InfPcSeblJoin>>)joinsBuilder)?.Build() ?? joins, ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<InfPcSeblLink>>)linksBuilder)?.Build() ?? links, ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<InfPcSeblMvLink>>)mvLinksBuilder)?.Build() ?? mvLinks, ((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel>>)mvLinkRelsBuilder)?.Build() ?? mvLinkRels);
				}
				catch (System.ArgumentNullException innerException)
				{
					// The null-member error is wrapped by the base builder's missing-member
					// exception, with the original attached as the inner exception.
					throw base.GetMissingMemberException(innerException);
				}
			}
		}
	}
}
