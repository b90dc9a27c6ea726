/*
 * Models a five-token clause, a left parenthesis, a keyword, an equals operator, a file group name
 * and a right parenthesis, as an immutable syntax node. The internal constructors check that no
 * member is null and then hand off to protected constructors that store the fields, while the text
 * and location-only constructors produce error nodes with no members. GetSlot, the serializer and
 * Replace all visit the children in the same source order, and SlotCount fixes that order at five
 * positions. Builder lets only FileGroupName change: with an origin node it rebuilds through Copy,
 * otherwise through TSqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
	using Sql = Miberia.AnsiSql.AST;

	public class TSqlPersistentVersion : TSqlCompound
	{
		public readonly Sql.SqlPunctuator Lpar;
		public readonly TSqlKeyword Persistent_Version_Store_Filegroup;
		public readonly Sql.SqlOperator Equal;
		public readonly Sql.SqlName FileGroupName;
		public readonly Sql.SqlPunctuator Rpar;
		public const string NodeName = "PersistentVersion";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		#region Constructors
		/// <summary>
		/// MemberValidation runs inside the constructor-initializer argument list, so a null member
		/// throws before any field is set. It returns true on success, so lpar passes through
		/// unchanged. The trailing 0 selects the protected overload that only stores the fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlPersistentVersion(
			Sql.SqlPunctuator lpar,
			TSqlKeyword persistent_Version_Store_Filegroup,
			Sql.SqlOperator equal,
			Sql.SqlName fileGroupName,
			Sql.SqlPunctuator rpar)
			: this(
				MemberValidation(
					lpar,
					persistent_Version_Store_Filegroup,
					equal,
					fileGroupName,
					rpar) ? lpar : default, // To prevent an infinite loop of missing members validations
				persistent_Version_Store_Filegroup,
				equal,
				fileGroupName,
				rpar,
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Sql.SqlPunctuator lpar,
			TSqlKeyword persistent_Version_Store_Filegroup,
			Sql.SqlOperator equal,
			Sql.SqlName fileGroupName,
			Sql.SqlPunctuator rpar)
		{
			// Only the first null member, taken in source order, is reported. For example,
			// non-null lpar and keyword with a null equal yields "Equal", even if rpar is also
			// null.
			var missingMemberName =
				lpar is null ? "Lpar" :
				persistent_Version_Store_Filegroup is null ? "Persistent_Version_Store_Filegroup" :
				equal is null ? "Equal" :
				fileGroupName is null ? "FileGroupName" :
				rpar is null ? "Rpar" : default;

			if (missingMemberName is object)
				throw new ArgumentNullException(missingMemberName, $"{nameof(TSqlPersistentVersion)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// __filler only gives this overload a signature distinct from the validating internal one.
		/// It performs no null check, so callers such as Serializer.CreateObject must supply
		/// complete members themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlPersistentVersion(
			Sql.SqlPunctuator lpar,
			TSqlKeyword persistent_Version_Store_Filegroup,
			Sql.SqlOperator equal,
			Sql.SqlName fileGroupName,
			Sql.SqlPunctuator rpar,
			int __filler)
			: base(0)
		{
			this.Lpar = lpar;
			this.Persistent_Version_Store_Filegroup = persistent_Version_Store_Filegroup;
			this.Equal = equal;
			this.FileGroupName = fileGroupName;
			this.Rpar = rpar;
		}

		#region Constructors with LocationInfo
		/// <summary>
		/// Same validation as the plain constructor, but it keeps the caller's location and reaches
		/// the protected overload below, which marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlPersistentVersion(
			Sql.SqlPunctuator lpar,
			TSqlKeyword persistent_Version_Store_Filegroup,
			Sql.SqlOperator equal,
			Sql.SqlName fileGroupName,
			Sql.SqlPunctuator rpar,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(
					lpar,
					persistent_Version_Store_Filegroup,
					equal,
					fileGroupName,
					rpar) ? lpar : default, // To prevent an infinite loop of missing members validations
				persistent_Version_Store_Filegroup,
				equal,
				fileGroupName,
				rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlPersistentVersion(
			ref LocationInfo locationInfo,
			Sql.SqlPunctuator lpar,
			TSqlKeyword persistent_Version_Store_Filegroup,
			Sql.SqlOperator equal,
			Sql.SqlName fileGroupName,
			Sql.SqlPunctuator rpar)
			: base(
				ref locationInfo,
				isError: false)
		{
			this.Lpar = lpar;
			this.Persistent_Version_Store_Filegroup = persistent_Version_Store_Filegroup;
			this.Equal = equal;
			this.FileGroupName = fileGroupName;
			this.Rpar = rpar;
		}
		#endregion

		/// <summary>
		/// Sets only the location and error flag; all five member fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlPersistentVersion(
			ref LocationInfo locationInfo,
			bool isError)
			: base(
				ref locationInfo,
				isError)
		{
		}
		#endregion

		/// <summary>
		/// Error node built from raw text; NodeFactory uses it and all member fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlPersistentVersion(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Location-only error node (isError true) with null members; NodeFactory returns it for
		/// unparsable input.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlPersistentVersion(
			ref LocationInfo locationInfo)
			: base(
				ref locationInfo,
				isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlPersistentVersion(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.PersistentVersion; }
		}

		/// <summary>
		/// Index 0 to 4 maps to the children in source order, and any other index throws. This
		/// mapping must stay in step with SlotCount and with the serializer's write order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Lpar);
				case 1: return slot.Fill(Persistent_Version_Store_Filegroup);
				case 2: return slot.Fill(Equal);
				case 3: return slot.Fill(FileGroupName);
				case 4: return slot.Fill(Rpar);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlPersistentVersion, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only FileGroupName can be replaced, and a null argument keeps the current one, so a copy
		/// can never clear it. The new node comes from TSqlEmit, and TrackCopy then links it to
		/// this node through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlPersistentVersion Copy(
			Sql.SqlName fileGroupName = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = TSqlEmit.Instance.CreatePersistentVersion(
				Lpar,
				Persistent_Version_Store_Filegroup,
				Equal,
				fileGroupName ?? FileGroupName,
				Rpar);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each child passes through ctx.Apply in source order, and the results are assembled into
		/// a fresh node rather than mutating this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreatePersistentVersion(
				ctx.Apply(Lpar),
				ctx.Apply(Persistent_Version_Store_Filegroup),
				ctx.Apply(Equal),
				ctx.Apply(FileGroupName),
				ctx.Apply(Rpar));
		}

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlPersistentVersion, Builder>
		{
			protected override TSqlPersistentVersion CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlPersistentVersion(ref location);
			}
			
			protected override TSqlPersistentVersion CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlPersistentVersion(text);
			}

			public override Builder CreateBuilder(TSqlPersistentVersion node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlPersistentVersion>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order here must match the read order in CreateObject exactly.
			/// </summary>
			protected override void WriteChildren(
				TSqlPersistentVersion node,
				SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.Persistent_Version_Store_Filegroup);
				ctx.Write(node.Equal);
				ctx.Write(node.FileGroupName);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized members are neither null-checked nor
			/// given a location.
			/// </summary>
			protected override TSqlPersistentVersion CreateObject(SerializerContext ctx)
			{
				return new TSqlPersistentVersion(
					(Sql.SqlPunctuator)ctx.Read(),
					(TSqlKeyword)ctx.Read(),
					(Sql.SqlOperator)ctx.Read(),
					(Sql.SqlName)ctx.Read(),
					(Sql.SqlPunctuator)ctx.Read(),
					0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlPersistentVersion>
		{
			/// <summary>
			/// Holds either a direct value or a nested builder for the file group name.
			/// </summary>
			private BaseBuilder.Member<Sql.SqlName> fileGroupName;

			/// <summary>
			/// Only FileGroupName is copied from the origin; the other tokens are taken from the
			/// origin later, when Copy runs.
			/// </summary>
			public Builder(TSqlPersistentVersion origin = default)
				: base(origin)
			{
				if (origin is object)
				{
					fileGroupName.Value = origin.FileGroupName;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.PersistentVersion; }
			}

			public Sql.SqlName FileGroupName
			{
				get { return fileGroupName.Value; }
				set { fileGroupName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FileGroupName value can't be null."), this); }
			}

			public TBuilder GetFileGroupNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Sql.SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Sql.SqlName, TNode, TBuilder>(factory, ref fileGroupName);
			}

			public void SetFileGroupNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Sql.SqlName
			{
				fileGroupName.SetBuilder((IAstBuilder<Sql.SqlName>)builder, this);
			}

			public MemberProxy<Sql.SqlName> GetFileGroupNameSlot()
			{
				return CreateMemberProxy<Builder, Sql.SqlName>(this, builder => ref builder.fileGroupName);
			}

			/// <summary>
			/// With an origin, Copy reuses its punctuation and keyword, and a null member value
			/// keeps the origin's file group name. Without an origin, only the name and comments go
			/// to TSqlEmit, and an ArgumentNullException from it is turned into a missing-member
			/// exception.
			/// </summary>
			protected override TSqlPersistentVersion BuildImpl()
			{
				if (Origin is object)
					return Origin.Copy(fileGroupName.GetValue(), CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.PersistentVersion(fileGroupName.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion

		/// <summary>
		/// Value returned by Serializer.Key for this node type.
		/// </summary>
		const long uniqueKey = 639276723841955048L;
	}
}
