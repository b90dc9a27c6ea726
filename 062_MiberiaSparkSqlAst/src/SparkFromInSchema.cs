/*
 * Represents one immutable syntax-tree node that pairs a from-or-in keyword with a schema name,
 * and supports creating, copying, rewriting, serializing and building that node. The internal
 * constructors check both members for null and then hand off to protected constructors that set
 * the fields. The error-node constructors leave both fields null. GetSlot, Replace and the
 * serializer all visit the children in the same order: keyword first, then name. The nested
 * Builder either starts from an existing node, which it copies on build, or starts empty and
 * creates a new node through SparkEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Spark.Sql.Ast
{
	public class SparkFromInSchema : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISparkAst, IHvAst
	{

		/// <summary>
		/// Child at slot 0. It is non-null on nodes built through the checked constructors and null
		/// on error nodes.
		/// </summary>
		public readonly SparkFromOrInKeyword FromOrInKeyword;
		public readonly SqlName Name;

		public new const string NodeName = "FromInSchema";
		/// <summary>
		/// Set once by the static constructor from SparkLanguageServices.InitToken, and read into a
		/// local marked initcheck by every constructor.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// The null check runs inside the argument expression so that it happens before chaining.
		/// MemberValidation either throws or returns true, so the default branch is never used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkFromInSchema (SparkFromOrInKeyword fromOrInKeyword, SqlName name)
			: this(MemberValidation(fromOrInKeyword, name) ? fromOrInKeyword : default(SparkFromOrInKeyword), name, 0)
		{
		}


		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SparkFromOrInKeyword fromOrInKeyword, SqlName name)
		{
			// The keyword is checked before the name, so when both are null the exception names
			// "FromOrInKeyword".
			string s = fromOrInKeyword == null ? "FromOrInKeyword" : name == null ? "Name" : null;

			if (s != null)
				throw new ArgumentNullException(s, "SparkFromInSchema must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int only tells this unchecked overload apart from the internal two-argument
		/// one. The serializer calls it with 0 to rebuild nodes without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkFromInSchema (SparkFromOrInKeyword fromOrInKeyword, SqlName name, int __filler)
			: base(0)
		{
			var initT = InitToken;//initcheck
			FromOrInKeyword = fromOrInKeyword;
			Name = name;
		}
		[ExcludeFromCodeCoverage]
		internal SparkFromInSchema (SparkFromOrInKeyword fromOrInKeyword, SqlName name, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(fromOrInKeyword, name) ? fromOrInKeyword : default(SparkFromOrInKeyword),
				name)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkFromInSchema (ref LocationInfo locationInfo, SparkFromOrInKeyword fromOrInKeyword, SqlName name)
			: base(ref locationInfo, false)
		{
			var initT = InitToken;//initcheck
			FromOrInKeyword = fromOrInKeyword;
			Name = name;
		}
		/// <summary>
		/// Builds a node that has no children assigned, with its error state set by the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkFromInSchema (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var initT = InitToken;//initcheck
		}
		[ExcludeFromCodeCoverage]
		protected internal SparkFromInSchema (Sequence<PlainAtom> text)
			: base(text)
		{
			var initT = InitToken;//initcheck
		}
		/// <summary>
		/// Error-node constructor that passes true as the error flag. NodeFactory.CreateErrorNode
		/// uses it when a location is known.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkFromInSchema (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var initT = InitToken;//initcheck
		}

		[ExcludeFromCodeCoverage]
		protected SparkFromInSchema (PlainAtom node)
			: base(node)
		{
			var initT = InitToken;//initcheck
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.FromInSchema; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			// Slot indices match SlotCount: 0 is the keyword and 1 is the name.
			if (index == 0)
				return slot.Fill(FromOrInKeyword);
			if (index == 1)
				return slot.Fill(Name);

			// Any index other than 0 or 1 is rejected.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723765259217L;
		[ExcludeFromCodeCoverage]
		public static Factory<SparkFromInSchema, Builder> Factory
		{
			get {
				// The factory is created on first access and the stored instance is reused
				// afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public SparkFromInSchema Copy (SparkFromOrInKeyword fromOrInKeyword = null, SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r = SparkEmit.Instance.CreateFromInSchema(
					fromOrInKeyword == null ? FromOrInKeyword : fromOrInKeyword, 
					name ?? Name
				);
			TrackCopy(r, trackerTokenSource);
			return r;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			// Applies the context to each child in slot order and builds a new node from the
			// results.
			return SparkEmit.Instance.CreateFromInSchema(
					ctx.Apply(FromOrInKeyword),
					ctx.Apply(Name)
				);
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }

		static SparkFromInSchema ()
		{
			InitToken = SparkLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkFromInSchema, Builder>
		{
			protected override SparkFromInSchema CreateErrorNode (ref LocationInfo location)
			{
				return new SparkFromInSchema(ref location);
			}

			protected override SparkFromInSchema CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new SparkFromInSchema(text);
			}

			public override Builder CreateBuilder (SparkFromInSchema node)
			{
				return new Builder(node);
			}

		}

		/// <summary>
		/// Exported as an ISerializerDelegate. WriteChildren and CreateObject must use the same
		/// order: keyword, then name.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<SparkFromInSchema>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren (SparkFromInSchema node, SerializerContext ctx)
			{
				ctx.Write(node.FromOrInKeyword);
				ctx.Write(node.Name);
			}

			protected override SparkFromInSchema CreateObject (SerializerContext ctx)
			{
				return new SparkFromInSchema((SparkFromOrInKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}

		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkFromInSchema>
		{
			
			/// <summary>
			/// The keyword is a plain field with no nested builder. The name is a Member, which can
			/// also take a builder through SetNameBuilder or GetNameBuilder.
			/// </summary>
			private SparkFromOrInKeyword fromOrInKeyword;
			private Member<SqlName> name;
			public Builder (SparkFromInSchema origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.fromOrInKeyword = origin.FromOrInKeyword;
					this.name.Value = origin.Name;
				}
				

			}

			public override int TypeId { get { return SparkConstants.FromInSchema; } }

			public SparkFromOrInKeyword FromOrInKeyword
			{
				get {
					return this.fromOrInKeyword;
				}

				set
				{
					// Null is rejected only when there is no origin. With an origin, null is
					// accepted, and BuildImpl's Copy then falls back to the origin's keyword.
					if (Origin == null && value == null)
						throw new System.ArgumentNullException("value", "FromOrInKeyword value can't be null.");

					this.fromOrInKeyword = value;
					SetModified();
				}
			}
			public SqlName Name
			{
				get { return this.name.Value; }
				set
				{
					// Unlike the keyword setter, this rejects null whether or not there is an
					// origin.
					if (value == null)
						throw new System.ArgumentNullException("value", "Name value can't be null.");
					
					this.name.SetValue(value, this);
				}
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, member=>ref member.name);
			}
			/// <summary>
			/// With an origin, the current keyword and name go to Copy, and any null falls back to
			/// the origin's member. Without an origin, a new node is created.
			/// </summary>
			protected override SparkFromInSchema BuildImpl ()
			{
				if (Origin != null)
				{
					
					return Origin.Copy(
						fromOrInKeyword,
						this.name.GetValue(),
						CopyTrackerToken);
				}
				
				try
				{
					return SparkEmit.Instance.FromInSchema(
						fromOrInKeyword,
						this.name.GetValue()
					);
				}
				catch (ArgumentNullException x)
				{
					// An ArgumentNullException from a member that was never set is turned into the
					// builder's missing-member exception.
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
