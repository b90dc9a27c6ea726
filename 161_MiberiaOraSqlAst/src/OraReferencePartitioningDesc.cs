/*
 * Holds one reference-partitioning descriptor of an Oracle SQL syntax tree: a required Partition
 * keyword plus an optional partition name and an optional table partition description, all in
 * readonly fields. Instances come from the validating internal constructors, from the nested
 * NodeFactory when an error node is needed, or from Serializer, which writes and reads the three
 * children in slot order. Copy, Replace and the nested Builder never change an existing node; each
 * produces a new one through OraEmit.Instance. GetSlot and SlotCount expose the children to
 * generic tree walkers in the fixed order Partition, PartitionName, TablePartitionDescription.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	///	
	///     Attributes:
	///     <para><see cref="Partition"/></para>
	///     <para><see cref="PartitionName"/></para>
	///     <para><see cref="TablePartitionDescription"/></para>
	/// </summary>
	public class OraReferencePartitioningDesc : OraCompound
	{
		
		/// <summary>
		///	Contains the literal name of the ReferencePartitioningDesc node type.
		/// </summary>
		public new const string NodeName = "ReferencePartitioningDesc";
		
		/// <summary>
		///	
		///	Attribute:
		///     <para><c>Partition</c>: The ReferencePartitioningDesc class must contain this member.</para>
		/// </summary>
		public readonly OraKeyword Partition;
		
		/// <summary>
		///	
		///	Attribute:
		///     <para><c>PartitionName</c>: The ReferencePartitioningDesc class must contain this member.</para>
		/// </summary>
		public readonly Option<Miberia.AnsiSql.AST.SqlName> PartitionName;
		
		/// <summary>
		///	
		///	Attribute:
		///     <para><c>TablePartitionDescription</c>: The ReferencePartitioningDesc class must contain this member.</para>
		/// </summary>
		public readonly Option<OraTablePartitionDescription> TablePartitionDescription;
		
		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always yields partition.
		/// It exists only to run the null check inside the constructor initializer, before any
		/// field is assigned. The trailing 0 selects the protected overload that stores the values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraReferencePartitioningDesc(OraKeyword partition, Option<Miberia.AnsiSql.AST.SqlName> partitionName, Option<OraTablePartitionDescription> tablePartitionDescription)
			: this(MemberValidation(partition) ? partition : null, partitionName, tablePartitionDescription, 0)
		{
		}
		/// <summary>
		/// Only Partition is checked; the two Option members are not. A null partition throws
		/// ArgumentNullException whose parameter name is "Partition".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword partition)
		{
			string nullString = partition == null ? "Partition" : null;
			if (nullString != null)
			{
				throw new ArgumentNullException(nullString, "OraReferencePartitioningDesc must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The int parameter only tells this overload apart from the internal one and is ignored.
		/// The fields are stored without any null check, which is what Serializer.CreateObject and
		/// the validating constructor rely on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReferencePartitioningDesc(OraKeyword partition, Option<Miberia.AnsiSql.AST.SqlName> partitionName, Option<OraTablePartitionDescription> tablePartitionDescription, int __filler)
			: base(0)
		{
			Partition = partition;
			PartitionName = partitionName;
			TablePartitionDescription = tablePartitionDescription;
		}
		/// <summary>
		/// Same validation as the location-free constructor, but the resulting node also carries
		/// the given source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraReferencePartitioningDesc(OraKeyword partition, Option<Miberia.AnsiSql.AST.SqlName> partitionName, Option<OraTablePartitionDescription> tablePartitionDescription, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(partition) ? partition : null, partitionName, tablePartitionDescription)
		{
		}
		/// <summary>
		/// Passes false as the error flag, so this is a normal node with a location and all three
		/// members set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReferencePartitioningDesc(ref LocationInfo locationInfo, OraKeyword partition, Option<Miberia.AnsiSql.AST.SqlName> partitionName, Option<OraTablePartitionDescription> tablePartitionDescription)
			: base(ref locationInfo, false)
		{
			Partition = partition;
			PartitionName = partitionName;
			TablePartitionDescription = tablePartitionDescription;
		}
		/// <summary>
		/// Leaves all three members at their defaults; only the location and the given error flag
		/// reach the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReferencePartitioningDesc(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Error node built from raw text, with no members set; NodeFactory uses it for text-based
		/// error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraReferencePartitioningDesc(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		/// <summary>
		/// Passes true as the error flag, giving an error node with a location and no members;
		/// NodeFactory uses it for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraReferencePartitioningDesc(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraReferencePartitioningDesc(PlainAtom node)
			: base(node)
		{
		}
		/// <summary>
		/// The same constant is returned by Builder.TypeId, which ties a builder to this node kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ReferencePartitioningDesc; } }
		/// <summary>
		/// Index 0 is filled directly, while the two Option members fill the slot themselves. Any
		/// index outside 0..2, including a negative one, throws ArgumentException. The order
		/// matches SlotCount and the order Serializer writes in.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{ 
			switch (index)
			{
				case 0: return slot.Fill(Partition);
				case 1: return PartitionName.Fill(ref slot);
				case 2: return TablePartitionDescription.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }



		/// <summary>
		/// Created on first access to Factory and then reused for every later call.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraReferencePartitioningDesc, Builder> Factory
		{
			get
			{
				return OraReferencePartitioningDesc.factory ?? (OraReferencePartitioningDesc.factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Error nodes are built through the constructors that set no members, and each builder is
		/// created with the given node as its origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraReferencePartitioningDesc, Builder>
		{
			protected override OraReferencePartitioningDesc CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraReferencePartitioningDesc(ref location);
			}
			protected override OraReferencePartitioningDesc CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new OraReferencePartitioningDesc(text);
			}
			public override Builder CreateBuilder(OraReferencePartitioningDesc node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		///			Used to create a copy of this node.
		///			It inherits the location and the errors.
		///			Allows to introduce changes in the members, which is impossible with node types (read-only).
		///			Accepts null values for immutable member.
		///		<para>See <see cref="OraReferencePartitioningDesc.PartitionName"/></para>
		///		<para>See <see cref="OraReferencePartitioningDesc.TablePartitionDescription"/></para>
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraReferencePartitioningDesc Copy
			( Option<Miberia.AnsiSql.AST.SqlName>? partitionName = null
			, Option<OraTablePartitionDescription>? tablePartitionDescription = null
			, ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// Partition is always carried over unchanged. For each optional member, a null
			// argument keeps the current value, while a supplied argument replaces it. TrackCopy
			// then links the new node to this one, using the optional token source.
			var replaceCopy = OraEmit.Instance.CreateReferencePartitioningDesc(Partition, partitionName.HasValue ? partitionName.Value: PartitionName, tablePartitionDescription.HasValue ? tablePartitionDescription.Value: TablePartitionDescription);
			TrackCopy(replaceCopy, trackerTokenSource);
			return replaceCopy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
		{
			// The context is applied to every child, including Partition, and the node is rebuilt
			// through OraEmit rather than modified in place.
			return OraEmit.Instance.CreateReferencePartitioningDesc(ctx.Apply(Partition), ctx.Apply(PartitionName), ctx.Apply(TablePartitionDescription));
		}

		/// <summary>
		/// Returned as Serializer.Key to identify this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723778853844L;

		/// <summary>
		/// Exported as ISerializerDelegate so composition can discover it without an explicit
		/// registration.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraReferencePartitioningDesc>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must stay identical to the read order in CreateObject; reordering
			/// only one of the two would misassign the children.
			/// </summary>
			protected override void WriteChildren(OraReferencePartitioningDesc node, SerializerContext ctx)
			{
				ctx.Write(node.Partition);
				node.PartitionName.Serialize(ctx);
				node.TablePartitionDescription.Serialize(ctx);
			}

			protected override OraReferencePartitioningDesc CreateObject(SerializerContext ctx)
			{
				// Goes through the non-validating filler overload, so a stored null Partition is
				// accepted. A stored object that is not an OraKeyword fails the cast with
				// InvalidCastException.
				return new OraReferencePartitioningDesc((OraKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx), Option<OraTablePartitionDescription>.Read(ctx), 0);
			}
		}
		
		/// <summary>
		///	This class redefines some parts of the behavior of it's
		///	parent class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraReferencePartitioningDesc>
		{
			/// <summary>
			/// Each member holds either a plain value or a nested builder. Partition has no field
			/// here and cannot be set through the builder.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlName> partitionName;
			private Member<OraTablePartitionDescription> tablePartitionDescription;




			/// <summary>
			/// Only option values that are present on the origin are copied in; an empty option
			/// leaves the member unset.
			/// </summary>
			public Builder(OraReferencePartitioningDesc origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.PartitionName.HasValue)
					{
						partitionName.Value = origin.PartitionName.Value;
					}
					if (origin.TablePartitionDescription.HasValue)
					{
						tablePartitionDescription.Value = origin.TablePartitionDescription.Value;
					}
				}
			}		

			public override int TypeId
			{
				get { return OraConstants.ReferencePartitioningDesc; }
			}

			public Miberia.AnsiSql.AST.SqlName PartitionName
			{
				get { return partitionName.Value; }
				set { partitionName.SetValue(value, this); }
			}

			/// <summary>
			/// Returns the nested builder for the name, creating it through the given factory. At
			/// build time its result takes precedence over a value set through PartitionName.
			/// </summary>
			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref partitionName);
			}
			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.partitionName.SetBuilder(builder, this);
			}
            
			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the builder's own field
			/// rather than a copy of it.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetPartitionNameSlot()
			{
				return CreateMemberProxy(this, x => ref x.partitionName);
			}

			public OraTablePartitionDescription TablePartitionDescription
			{
				get { return tablePartitionDescription.Value; }
				set { tablePartitionDescription.SetValue(value, this); }
			}

			public TBuilder GetTablePartitionDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTablePartitionDescription where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<OraTablePartitionDescription, TNode, TBuilder>(factory, ref tablePartitionDescription);
			}
			/// <summary>
			/// Convenience overload that supplies OraTablePartitionDescription.Factory as the
			/// factory.
			/// </summary>
			public OraTablePartitionDescription.Builder GetTablePartitionDescriptionBuilder()
			{
				return this.GetTablePartitionDescriptionBuilder<OraTablePartitionDescription, OraTablePartitionDescription.Builder>(OraTablePartitionDescription.Factory);
			}
			public void SetTablePartitionDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTablePartitionDescription
			{
				this.tablePartitionDescription.SetBuilder(builder, this);
			}
            
			public MemberProxy<OraTablePartitionDescription> GetTablePartitionDescriptionSlot()
			{
				return CreateMemberProxy(this, x => ref x.tablePartitionDescription);
			}

			/// <summary>
			/// For each member, a nested builder's Build result is used; if there is no builder or
			/// it returns null, the stored value is used instead. With an origin, both members are
			/// passed to Copy as non-null arguments, so both replace the origin's values while
			/// Partition, location and errors come from the origin. Without an origin, the node is
			/// emitted with the builder's comments, and any ArgumentNullException is turned into a
			/// missing-member exception.
			/// </summary>
			protected override OraReferencePartitioningDesc BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy( Option.New<Miberia.AnsiSql.AST.SqlName>(
										((IBuilder<Miberia.AnsiSql.AST.SqlName>)partitionName.Builder)?.Build()??partitionName.Value),
										Option.New<OraTablePartitionDescription>(
										((IBuilder<OraTablePartitionDescription>)tablePartitionDescription.Builder)?.Build()??tablePartitionDescription.Value),
						CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return OraEmit.Instance.ReferencePartitioningDesc(((IBuilder<Miberia.AnsiSql.AST.SqlName>)partitionName.Builder)?.Build()??partitionName.Value, ((IBuilder<OraTablePartitionDescription>)tablePartitionDescription.Builder)?.Build()??tablePartitionDescription.Value, this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
