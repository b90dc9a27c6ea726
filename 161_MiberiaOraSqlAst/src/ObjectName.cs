/*
 * Defines three syntax-tree node types for Oracle SQL, each with a nested factory, serializer and
 * builder. The node types are an object keyword paired with a name, a privilege target holding
 * only that keyword, and a mining-model clause holding two keywords and a name. Each node exposes
 * its children as numbered slots, and the serializer writes and reads them in that same order. The
 * internal constructors reject null members before delegating to protected ones that only assign.
 * Copies, replacements and builder results are produced through OraEmit rather than by calling
 * constructors directly.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Node pairing an object keyword with the name that follows it, and reporting the keyword text
	/// as its comment type.
	/// </summary>
	public class OraObjectName : OraCompound, ISqlCommentType
	{
		public readonly OraObjectNameKeyword Object;
		public readonly SqlName ObjectName;
		public const string NodeName = "ObjectName";
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by the nested Serializer's Key so serialized data can be matched back to this
		/// node type; it differs from the keys of the other two types here.
		/// </summary>
		private const long uniqueKey = 639276723779699492L;

		#region ISqlCommentType implementation

		/// <summary>
		/// Returns an empty string rather than throwing when Object is null, which is the case for
		/// error nodes built by the text or location constructors since they never assign members.
		/// </summary>
		public string GetCommentType()
		{
			return this.Object?.Text ?? "";
		}

		#endregion

		/// <summary>
		/// MemberValidation runs inside the initializer, so a null member throws before the base
		/// constructor runs; the trailing 0 selects the assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraObjectName(OraObjectNameKeyword @object, SqlName objectName)
			: this(MemberValidation(@object, objectName) ? @object : null, objectName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraObjectNameKeyword @object, SqlName objectName)
		{
			string missing = @object is null ? "Object" : objectName is null ? "ObjectName" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "OraObjectName must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraObjectName(OraObjectNameKeyword @object, SqlName objectName, int __filler)
			: base(0)
		{
			Object = @object;
			ObjectName = objectName;
		}

		[ExcludeFromCodeCoverage]
		internal OraObjectName(OraObjectNameKeyword @object, SqlName objectName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@object, objectName) ? @object : null, objectName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraObjectName(ref LocationInfo locationInfo, OraObjectNameKeyword @object, SqlName objectName)
			: base(ref locationInfo, false)
		{
			Object = @object;
			ObjectName = objectName;
		}

		[ExcludeFromCodeCoverage]
		protected OraObjectName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraObjectName(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraObjectName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraObjectName(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.ObjectName;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Object);
			}
			if (index == 1)
			{
				return slot.Fill(ObjectName);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraObjectName, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public OraObjectName Copy(OraObjectNameKeyword @object = null, SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraObjectName copy = OraEmit.Instance.CreateObjectName(@object is null ? Object : @object, objectName ?? ObjectName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateObjectName(ctx.Apply<OraObjectNameKeyword>(Object), ctx.Apply<SqlName>(ObjectName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraObjectName, Builder>
		{
			protected override OraObjectName CreateErrorNode(ref LocationInfo location)
			{
				return new OraObjectName(ref location);
			}

			protected override OraObjectName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraObjectName(text);
			}

			public override Builder CreateBuilder(OraObjectName node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraObjectName>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraObjectName node, SerializerContext ctx)
			{
				ctx.Write<OraObjectNameKeyword>(node.Object);
				ctx.Write<SqlName>(node.ObjectName);
			}

			protected override OraObjectName CreateObject(SerializerContext ctx)
			{
				return new OraObjectName((OraObjectNameKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraObjectName>
		{
			/// <summary>
			/// Plain field, unlike objectName, whose Member wrapper can hold either a finished
			/// value or a nested builder.
			/// </summary>
			private OraObjectNameKeyword @object;
			private BaseBuilder.Member<SqlName> objectName;

			public Builder(OraObjectName origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					@object = origin.Object;
					objectName.Value = origin.ObjectName;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.ObjectName;
				}
			}

			/// <summary>
			/// Null is accepted only when an origin exists, because Copy then treats null as "keep
			/// the origin's keyword".
			/// </summary>
			public OraObjectNameKeyword Object
			{
				get
				{
					return @object;
				}
				set
				{
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "Object value can't be null.");
					}
					@object = value;
					SetModified();
				}
			}

			public SqlName ObjectName
			{
				get
				{
					return objectName.Value;
				}
				// Always rejects null, even with an origin, and records the change on this
				// builder.
				set
				{
					objectName.SetValue(value ?? throw new ArgumentNullException("value", "ObjectName value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns the builder behind the ObjectName member, created through the given factory
			/// and stored in the same member.
			/// </summary>
			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref objectName);
			}

			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetObjectNameSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's objectName
				// member in place.
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.objectName);
			}

			protected override OraObjectName BuildImpl()
			{
				// With an origin, Copy falls back to the origin's members for any null value.
				if (Origin is not null)
				{
					return Origin.Copy(@object, objectName.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, a member that was never set reaches OraEmit as null. The
					// resulting ArgumentNullException is rethrown as the builder's missing-member
					// exception.
					return OraEmit.Instance.ObjectName(@object, objectName.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Node holding only an object keyword, used as a privileged-object target.
	/// </summary>
	public class OraObjectPrivilege : OraCompound, ISqlPrivilegedObjectType
	{
		public readonly OraObjectNameKeyword Object;
		public const string NodeName = "ObjectPrivilege";
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639276723779701481L;

		[ExcludeFromCodeCoverage]
		internal OraObjectPrivilege(OraObjectNameKeyword @object)
			: this(MemberValidation(@object) ? @object : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraObjectNameKeyword @object)
		{
			string missing = @object is null ? "Object" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "OraObjectPrivilege must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraObjectPrivilege(OraObjectNameKeyword @object, int __filler)
			: base(0)
		{
			Object = @object;
		}

		[ExcludeFromCodeCoverage]
		internal OraObjectPrivilege(OraObjectNameKeyword @object, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@object) ? @object : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraObjectPrivilege(ref LocationInfo locationInfo, OraObjectNameKeyword @object)
			: base(ref locationInfo, false)
		{
			Object = @object;
		}

		[ExcludeFromCodeCoverage]
		protected OraObjectPrivilege(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraObjectPrivilege(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraObjectPrivilege(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraObjectPrivilege(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.ObjectPrivilege;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Object);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraObjectPrivilege, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public OraObjectPrivilege Copy(OraObjectNameKeyword @object = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraObjectPrivilege copy = OraEmit.Instance.CreateObjectPrivilege(@object is null ? Object : @object);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateObjectPrivilege(ctx.Apply<OraObjectNameKeyword>(Object));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraObjectPrivilege, Builder>
		{
			protected override OraObjectPrivilege CreateErrorNode(ref LocationInfo location)
			{
				return new OraObjectPrivilege(ref location);
			}

			protected override OraObjectPrivilege CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraObjectPrivilege(text);
			}

			public override Builder CreateBuilder(OraObjectPrivilege node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraObjectPrivilege>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraObjectPrivilege node, SerializerContext ctx)
			{
				ctx.Write<OraObjectNameKeyword>(node.Object);
			}

			protected override OraObjectPrivilege CreateObject(SerializerContext ctx)
			{
				return new OraObjectPrivilege((OraObjectNameKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraObjectPrivilege>
		{
			private OraObjectNameKeyword @object;

			public Builder(OraObjectPrivilege origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					@object = origin.Object;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.ObjectPrivilege;
				}
			}

			public OraObjectNameKeyword Object
			{
				get
				{
					return @object;
				}
				set
				{
					// Null is allowed only with an origin, where Copy keeps the origin's keyword.
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "Object value can't be null.");
					}
					@object = value;
					SetModified();
				}
			}

			protected override OraObjectPrivilege BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(@object, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.ObjectPrivilege(@object);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Node for a mining-model clause made of two keywords and the model's name; it serves both as
	/// a privilege target and as a comment type.
	/// </summary>
	public class OraOnMiningClause : OraCompound, ISqlPrivilegedObjectType, ISqlCommentType
	{
		public readonly OraKeyword Mining;
		public readonly OraKeyword Model;
		public readonly SqlName ObjectName;
		public const string NodeName = "OnMiningClause";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723779703690L;

		#region ISqlCommentType implementation

		public string GetCommentType()
		{
			return this.Mining.Text + " " + this.Model.Text;
		}

		#endregion

		[ExcludeFromCodeCoverage]
		internal OraOnMiningClause(OraKeyword mining, OraKeyword model, SqlName objectName)
			: this(MemberValidation(mining, model, objectName) ? mining : null, model, objectName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword mining, OraKeyword model, SqlName objectName)
		{
			// Reports the first null in order Mining, Model, ObjectName; for example, with only
			// Model and ObjectName null it names "Model".
			string missing = mining is null ? "Mining" : model is null ? "Model" : objectName is null ? "ObjectName" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "OraOnMiningClause must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraOnMiningClause(OraKeyword mining, OraKeyword model, SqlName objectName, int __filler)
			: base(0)
		{
			Mining = mining;
			Model = model;
			ObjectName = objectName;
		}

		[ExcludeFromCodeCoverage]
		internal OraOnMiningClause(OraKeyword mining, OraKeyword model, SqlName objectName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(mining, model, objectName) ? mining : null, model, objectName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraOnMiningClause(ref LocationInfo locationInfo, OraKeyword mining, OraKeyword model, SqlName objectName)
			: base(ref locationInfo, false)
		{
			Mining = mining;
			Model = model;
			ObjectName = objectName;
		}

		[ExcludeFromCodeCoverage]
		protected OraOnMiningClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraOnMiningClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraOnMiningClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraOnMiningClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.OnMiningClause;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow declaration order: 0 Mining, 1 Model, 2 ObjectName; other indexes
			// throw.
			switch (index)
			{
				case 0:
					return slot.Fill(Mining);
				case 1:
					return slot.Fill(Model);
				case 2:
					return slot.Fill(ObjectName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraOnMiningClause, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public OraOnMiningClause Copy(SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraOnMiningClause copy = OraEmit.Instance.CreateOnMiningClause(Mining, Model, objectName ?? ObjectName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, including both keywords, passes through the replacer context.
			return OraEmit.Instance.CreateOnMiningClause(ctx.Apply<OraKeyword>(Mining), ctx.Apply<OraKeyword>(Model), ctx.Apply<SqlName>(ObjectName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraOnMiningClause, Builder>
		{
			protected override OraOnMiningClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraOnMiningClause(ref location);
			}

			protected override OraOnMiningClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOnMiningClause(text);
			}

			public override Builder CreateBuilder(OraOnMiningClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraOnMiningClause>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraOnMiningClause node, SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Mining);
				ctx.Write<OraKeyword>(node.Model);
				ctx.Write<SqlName>(node.ObjectName);
			}

			protected override OraOnMiningClause CreateObject(SerializerContext ctx)
			{
				return new OraOnMiningClause((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOnMiningClause>
		{
			private BaseBuilder.Member<SqlName> objectName;

			public Builder(OraOnMiningClause origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					objectName.Value = origin.ObjectName;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.OnMiningClause;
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
					// Always rejects null and records the change on this builder.
					objectName.SetValue(value ?? throw new ArgumentNullException("value", "ObjectName value can't be null."), this);
				}
			}

			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref objectName);
			}

			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetObjectNameSlot()
			{
				// Proxy reads and writes objectName in place through the ref-returning lambda.
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.objectName);
			}

			protected override OraOnMiningClause BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(objectName.GetValue(), CopyTrackerToken);
				}
				try
				{
					// A name never set reaches OraEmit as null and is rethrown as the builder's
					// missing-member exception.
					return OraEmit.Instance.OnMiningClause(objectName.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
