/*
 * Represents a locked table reference as a required SqlName plus an optional partition or
 * database-link suffix, and exposes that name through ISqlReferencedElement. The internal
 * constructors reject a null name, while the Serializer restores a node through an unvalidated
 * overload, reading children in the order it wrote them. GetSlot and SlotCount present the two
 * children by position for generic traversal. Copy, Replace and the nested Builder all return new
 * nodes through OraEmit and never modify an existing one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	public class OraLockTableName : OraCompound, ISqlReferencedElement {
		public const string NodeName = "LockTableName";
		private static OraLockTableName.NodeFactory factory;

		/// <summary>
		/// Required on the validated construction paths; GetName returns it typed as ISqlName.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlName Name;

		/// <summary>
		/// An empty Option means the reference has no partition or link suffix.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.Ora.Sql.Ast.OraArrobaDblinkOrPartition> PartitionOrDblink;

		/// <summary>
		/// Tags this node type in serialized data; the Serializer returns it as its Key.
		/// </summary>
		private const long uniqueKey = 639276723780210526L;

		public Miberia.AnsiSql.AST.ISqlName GetName() { return this.Name; }

		/// <summary>
		/// The validation call sits inside the chained constructor's arguments, so a null name
		/// throws ArgumentNullException naming "Name" before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLockTableName(SqlName name,Option<OraArrobaDblinkOrPartition> partitionOrDblink)
			: this(MemberValidation(name)?name:default, partitionOrDblink,0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName name) {
			string __p = (name) == null?
				"Name" :
				default;
			if (__p != default) {
				throw new global::System.ArgumentNullException(__p, "OraLockTableName must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only distinguishes this overload, which stores the arguments
		/// unchecked; Serializer.CreateObject depends on that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLockTableName(SqlName name,Option<OraArrobaDblinkOrPartition> partitionOrDblink,int __filler)
			: base(0) {
			Name=name;
			PartitionOrDblink=partitionOrDblink;
		}

		[ExcludeFromCodeCoverage]
		internal OraLockTableName(SqlName name,Option<OraArrobaDblinkOrPartition> partitionOrDblink,ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name)?name:default, partitionOrDblink) {
		}

		/// <summary>
		/// Passes isError false to the base, marking this as a normal located node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLockTableName(ref LocationInfo locationInfo,SqlName name,Option<OraArrobaDblinkOrPartition> partitionOrDblink)
			: base(ref locationInfo,false) {
			Name=name;
			PartitionOrDblink=partitionOrDblink;
		}

		/// <summary>
		/// The error-node constructors below set no children; NodeFactory uses them for unparsable
		/// input.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLockTableName(ref LocationInfo locationInfo,bool isError)
			: base(ref locationInfo,isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLockTableName(Sequence<PlainAtom> text)
			: base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLockTableName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraLockTableName(PlainAtom node)
			: base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get {
			return OraConstants.LockTableName;
		} }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index,ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.Name);
				case 1: return this.PartitionOrDblink.Fill(ref slot);
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get {
			// Kept equal to the number of cases handled in GetSlot.
			return 2;
		} }

		[ExcludeFromCodeCoverage]
		public static Factory<OraLockTableName, Builder> Factory { get {
			return OraLockTableName.factory ?? (OraLockTableName.factory = new OraLockTableName.NodeFactory());
		} }

		[ExcludeFromCodeCoverage]
		public OraLockTableName Copy(SqlName name=default, Option<OraArrobaDblinkOrPartition>? partitionOrDblink=default, ICopyTrackerTokenSource trackerTokenSource=default) {
			var copy = OraEmit.Instance.CreateLockTableName(name??this.Name, partitionOrDblink??this.PartitionOrDblink);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return OraEmit.Instance.CreateLockTableName(ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.Name), ctx.Apply<Miberia.Ora.Sql.Ast.OraArrobaDblinkOrPartition>(this.PartitionOrDblink));
		}

		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<OraLockTableName, Builder> {
			protected override OraLockTableName CreateErrorNode(ref LocationInfo location) {
				return new OraLockTableName(ref location);
			}

			protected override OraLockTableName CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraLockTableName(text);
			}

			public override Builder CreateBuilder(OraLockTableName node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<OraLockTableName> {
			public override long Key { get {
				return OraLockTableName.uniqueKey;
			} }

			protected override void WriteChildren(OraLockTableName node,SerializerContext ctx) {
				// The Name is written first and the Option second, and CreateObject reads them
				// back in that same order.
				ctx.Write(node.Name);
				node.PartitionOrDblink.Serialize(ctx);
			}

			protected override OraLockTableName CreateObject(SerializerContext ctx) {
				// Skips name validation by calling the constructor that takes the filler argument.
				return new OraLockTableName(
					(Miberia.AnsiSql.AST.SqlName) ctx.Read(),
					Option<Miberia.Ora.Sql.Ast.OraArrobaDblinkOrPartition>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLockTableName> {
			/// <summary>
			/// Copies the origin's name, and the suffix only when present, so an absent suffix
			/// stays unset in the builder.
			/// </summary>
			public Builder(OraLockTableName origin=default) : base(origin) {
				if (origin!=default) {
					this.name.Value = origin.Name;
					if (origin.PartitionOrDblink.HasValue) this.partitionOrDblink.Value = origin.PartitionOrDblink.Value;
				}
			}

			public override int TypeId { get {
				return OraConstants.LockTableName;
			} }

			Member<Miberia.AnsiSql.AST.SqlName> name;
			public Miberia.AnsiSql.AST.SqlName Name {
				get { return this.name.Value; }
				// Rejects null because the name is required; the suffix setter below accepts null.
				set { this.name.SetValue(value??throw new System.ArgumentNullException("value", $"{nameof(Name)} value can't be null."),this); }
			}

			public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:Miberia.AnsiSql.AST.SqlName where TBuilder:BaseBuilder,IAstBuilder<TNode> {
				return ((IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlName,TNode,TBuilder>(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:Miberia.AnsiSql.AST.SqlName {
				this.name.SetBuilder(builder,this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot() {
				// The proxy reaches the name member through a ref-returning static lambda, so
				// edits made through the proxy land in this builder.
				return CreateMemberProxy<Builder,Miberia.AnsiSql.AST.SqlName>(this,static (builder) => ref builder.name);
			}

			Member<OraArrobaDblinkOrPartition> partitionOrDblink;
			public OraArrobaDblinkOrPartition PartitionOrDblink {
				get { return this.partitionOrDblink.Value; }
				set { this.partitionOrDblink.SetValue(value,this); }
			}

			public TBuilder GetPartitionOrDblinkBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:OraArrobaDblinkOrPartition where TBuilder:BaseBuilder,IAstBuilder<TNode> {
				return ((IBaseBuilder) this).GetBuilder<OraArrobaDblinkOrPartition,TNode,TBuilder>(factory, ref this.partitionOrDblink);
			}

			/// <summary>
			/// Convenience overload that uses the suffix type's own factory to create the nested
			/// builder.
			/// </summary>
			public OraArrobaDblinkOrPartition.Builder GetPartitionOrDblinkBuilder() {
				return this.GetPartitionOrDblinkBuilder<OraArrobaDblinkOrPartition,OraArrobaDblinkOrPartition.Builder>(OraArrobaDblinkOrPartition.Factory);
			}

			public void SetPartitionOrDblinkBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:OraArrobaDblinkOrPartition {
				this.partitionOrDblink.SetBuilder(builder,this);
			}

			public MemberProxy<OraArrobaDblinkOrPartition> GetPartitionOrDblinkSlot() {
				return CreateMemberProxy<Builder,OraArrobaDblinkOrPartition>(this,static (builder) => ref builder.partitionOrDblink);
			}

			protected override OraLockTableName BuildImpl() {
				// With an origin, a nested suffix builder wins over a stored suffix value; the
				// result is wrapped with Option.New and passed to Copy along with the current name
				// and CopyTrackerToken.
				if (Origin!=default)
					return Origin.Copy(name.GetValue(), Option.New(partitionOrDblink.Builder?.Build()??partitionOrDblink.Value), CopyTrackerToken);
				// Without an origin, the node comes from OraEmit, and an ArgumentNullException,
				// such as one raised for a missing name, is turned into the framework's
				// missing-member exception.
				try {
					return OraEmit.Instance.LockTableName(name.GetValue(), partitionOrDblink.Builder?.Build()??partitionOrDblink.Value);
				} catch(global::System.ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
