/*
 * Represents a procedure body that wraps one SQL statement and ties it to the DB2 language
 * services. The static constructor reads Db2LanguageServices.InitToken, which runs that type's
 * initialization before any body node exists. Validating constructors reject a null statement.
 * Slot 0, the serializer, Replace and the Builder all carry that single statement. The Builder
 * either copies an origin using the built statement or creates a new body through Db2Emit, and it
 * turns null-argument errors into missing-member errors.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
	public class Db2ProcedureBody : SqlRoutineBody, IDb2Ast, IAst, IVisitable<IAst>, ILocatable
	{
		/// <summary>
		/// Typed as the ISqlStatement interface, but GetSlot also needs the runtime object to be an
		/// ICompound.
		/// </summary>
		public readonly ISqlStatement Stat;

		public const string NodeName = "ProcedureBody";

		/// <summary>
		/// Overridden so this node reports the DB2 language services.
		/// </summary>
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		private static NodeFactory factory = null;

		private static readonly Nil InitToken;

		private const long uniqueKey = 639276723740450140L;

		/// <summary>
		/// Reading the other type's static field forces its type initializer to run first.
		/// </summary>
		static Db2ProcedureBody()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation either throws or returns true, so stat always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ProcedureBody(ISqlStatement stat)
			: this(MemberValidation(stat) ? stat : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlStatement stat)
		{
			// Gives the name of the null member, or null when stat is set.
			string memberName = (stat == null) ? "Stat" : null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "Db2ProcedureBody must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns with no null check; this path is reached from the validating constructor and
		/// from the serializer's CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ProcedureBody(ISqlStatement stat, int __filler)
			: base(0)
		{
			// Reads InitToken and discards the value; the instance itself is not changed. Each
			// constructor does the same.
			_ = InitToken;
			Stat = stat;
		}

		[ExcludeFromCodeCoverage]
		internal Db2ProcedureBody(ISqlStatement stat, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(stat) ? stat : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2ProcedureBody(ref LocationInfo locationInfo, ISqlStatement stat)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Stat = stat;
		}

		/// <summary>
		/// The error flag is forwarded to the base, and Stat stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ProcedureBody(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ProcedureBody(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ProcedureBody(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ProcedureBody(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.ProcedureBody;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				// The cast requires Stat to implement ICompound; a statement that does not would
				// throw InvalidCastException here.
				return slot.Fill((ICompound)Stat);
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
		public static Factory<Db2ProcedureBody, Builder> Factory
		{
			get
			{
				// Lazily creates the shared factory and keeps it in the static field.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2ProcedureBody Copy(ISqlStatement stat = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null stat keeps the current statement, so Copy can only replace it, never clear
			// it.
			Db2ProcedureBody db2ProcedureBody = Db2Emit.Instance.CreateProcedureBody(stat ?? Stat);
			TrackCopy(db2ProcedureBody, trackerTokenSource);
			return db2ProcedureBody;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes the statement through the replacer and rebuilds the body from the result.
			return Db2Emit.Instance.CreateProcedureBody(ctx.Apply<ISqlStatement>(Stat));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ProcedureBody, Builder>
		{
			protected override Db2ProcedureBody CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ProcedureBody(ref location);
			}

			protected override Db2ProcedureBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ProcedureBody(text);
			}

			public override Builder CreateBuilder(Db2ProcedureBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ProcedureBody>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(Db2ProcedureBody node, SerializerContext ctx)
			{
				ctx.Write<ISqlStatement>(node.Stat);
			}

			protected override Db2ProcedureBody CreateObject(SerializerContext ctx)
			{
				// Reads back the one child written by WriteChildren, casts it to ISqlStatement,
				// and skips validation.
				return new Db2ProcedureBody((ISqlStatement)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ProcedureBody>
		{
			private Member<ISqlStatement> stat;

			public Builder(Db2ProcedureBody origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Copies the origin's statement so the builder starts from the existing value.
					stat.Value = origin.Stat;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.ProcedureBody;
				}
			}

			public ISqlStatement Stat
			{
				get
				{
					return stat.Value;
				}
				set
				{
					// Rejects null, so assigning here can never clear the statement.
					stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this);
				}
			}

			public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The class constraint on TNode matches the one on SetStatBuilder. The Member
				// field is passed by reference, so the builder that is created stays attached to
				// this one.
				return ((IBaseBuilder)this).GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref stat);
			}

			public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlStatement
			{
				stat.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlStatement> GetStatSlot()
			{
				// Returning the field by reference lets the proxy act on this builder's own
				// storage.
				return CreateMemberProxy<Db2ProcedureBody.Builder, ISqlStatement>(this, delegate(Db2ProcedureBody.Builder builder)
				{
					return ref builder.stat;
				});
			}

			protected override Db2ProcedureBody BuildImpl()
			{
				if (base.Origin != null)
				{
					// If the value is null, Copy falls back to the origin's Stat.
					return base.Origin.Copy(stat.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					// With no origin, Db2Emit creates the body, and an ArgumentNullException is
					// rethrown as the builder's missing-member exception.
					return Db2Emit.Instance.ProcedureBody(stat.GetValue());
				}
				catch (ArgumentNullException inner)
				{
					throw GetMissingMemberException(inner);
				}
			}
		}
	}
}
