/*
 * Defines an immutable syntax-tree node made of a session-setting clause, a database keyword and a
 * name, with the same construction, slot, serialization and builder code as its sibling node
 * types. The internal constructors check all three children for null before a protected
 * constructor assigns the readonly fields; other constructors create error nodes. Slots and the
 * Serializer both follow the order session, keyword, name. The Builder holds members for the
 * session and the name but has no keyword member. As a result, Copy keeps the origin's keyword,
 * and without an origin the emitter is given the session, the name and Comments.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;
using Helpers = Zenletia.Common.AST.SequenceExt;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Represents the AST node for TdSetSessionDataBase.
	/// </summary>
	public class TdSetSessionDataBase : SqlStat, IT12DataAst
	{
		/// <summary>
		/// MemberValidation runs in the chained call and throws before any field is set. When it
		/// passes, the arguments flow unchanged to the assigning overload selected by default(int).
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionDataBase(
			SqlSetSessionAbstract setSession
			, SqlKeyword database
			, SqlName name
			)
			: this(MemberValidation(setSession, database, name)
				? setSession
				: default
			, database
			, name
			, default(int))
		{
			return;
		}

		/// <summary>
		/// Checks SetSession, then Database, then Name, and names only the first null one; for
		/// example, a null database and a null name give an exception for Database.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlSetSessionAbstract setSession
			, SqlKeyword database
			, SqlName name)
		{
			string? nullMember = null;
			if (setSession is null)
				nullMember = "SetSession";
			else if (database is null)
				nullMember = "Database";
			else if (name is null)
				nullMember = "Name";
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "TdSetSessionDataBase must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns all three fields with no null check. The unused int only separates this
		/// signature from the validating constructor, and the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionDataBase(
			SqlSetSessionAbstract setSession
			, SqlKeyword database
			, SqlName name
			, int __filler)
			: base(0)
		{
			_ = InitToken;
			SetSession = setSession;
			Database = database;
			Name = name;
		}

		/// <summary>
		/// Validating variant that also records the source location; it chains to the base with
		/// false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionDataBase(
			SqlSetSessionAbstract setSession
			, SqlKeyword database
			, SqlName name
			, ref LocationInfo locationInfo
			)
			: this(ref locationInfo
					, MemberValidation(setSession, database, name) ? setSession : default
					, database
					, name)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected TdSetSessionDataBase(ref LocationInfo locationInfo
			, SqlSetSessionAbstract setSession
			, SqlKeyword database
			, SqlName name)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			SetSession = setSession;
			Database = database;
			Name = name;
		}

		/// <summary>
		/// Lets a caller choose the error flag, whereas the single-location overload below always
		/// passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionDataBase(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSetSessionDataBase(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSetSessionDataBase(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdSetSessionDataBase(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Readonly children, listed in the slot and serialization order used below.
		/// </summary>
		public readonly SqlSetSessionAbstract SetSession;
		public readonly SqlKeyword Database;
		public readonly SqlName Name;

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.SetSessionDataBase; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the session, 1 the keyword and 2 the name. SlotCount returns 3 to match,
			// and any other index throws.
			switch (index)
			{
				case 0:
				return slot.Fill(SetSession);
				case 1:
				return slot.Fill(Database);
				case 2:
				return slot.Fill(Name);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdSetSessionDataBase>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must stay in step with CreateObject, which casts each value it reads
			/// to a session, a keyword and a name in turn.
			/// </summary>
			protected override void WriteChildren(TdSetSessionDataBase node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.SetSession);
				ctx.Write(node.Database);
				ctx.Write(node.Name);
			}

			protected override TdSetSessionDataBase CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdSetSessionDataBase(
					(SqlSetSessionAbstract)ctx.Read()
					, (SqlKeyword)ctx.Read()
					, (SqlName)ctx.Read()
					, 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdSetSessionDataBase, Builder>
		{
			protected override TdSetSessionDataBase CreateErrorNode(ref LocationInfo location)
			{
				return new TdSetSessionDataBase(ref location);
			}

			protected override TdSetSessionDataBase CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSetSessionDataBase(text);
			}

			/// <summary>
			/// Builders come from the node factory, which seeds them with the given node as their
			/// origin.
			/// </summary>
			public override Builder CreateBuilder(TdSetSessionDataBase node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdSetSessionDataBase>
		{
			/// <summary>
			/// Copies the session and the name from the origin. Database has no builder member, so
			/// it is never seeded here.
			/// </summary>
			public Builder(TdSetSessionDataBase origin = null) : base(origin)
			{
				if(origin is not null)
				{
					setSession.Value = origin.SetSession;
					name.Value = origin.Name;
				}
			}
			public override int TypeId
			{
				get { return TdConstants.SetSessionDataBase; }
			}

			private Zenletia.Common.AST.BaseBuilder.Member<SqlSetSessionAbstract> setSession;

			public SqlSetSessionAbstract SetSession
			{
				get
				{
					return setSession.Value;
				}
				set
				{
					setSession.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetSession value can't be null."), this);
				}
			}

			public TBuilder GetSetSessionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSetSessionAbstract
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlSetSessionAbstract, TNode, TBuilder>(factory, ref this.setSession);
			}

			public void SetSetSessionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlSetSessionAbstract
			{
				this.setSession.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlSetSessionAbstract> GetSetSessionSlot()
			{
				return CreateMemberProxy<Builder, SqlSetSessionAbstract>(this,
				static (Builder builder) => ref builder.setSession);
			}

			private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;

			public SqlName Name
			{
				get
				{
					return name.Value;
				}
				set
				{
					// Rejects null at assignment rather than waiting for build time.
					name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this,
				static (Builder builder) => ref builder.name);
			}

			/// <summary>
			/// With an origin, this builds through Copy, which keeps the origin's Database and
			/// tracks the copy. Without one, the emitter gets the session, the name and the
			/// builder's Comments, and an ArgumentNullException from it becomes the base builder's
			/// missing-member exception.
			/// </summary>
			protected override TdSetSessionDataBase BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(setSession.GetValue(), name.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.SetSessionDataBase(setSession.GetValue(), name.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

	    private static NodeFactory factory;
		private static readonly Zenletia.Common.Nil InitToken;
		static TdSetSessionDataBase()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		public const string NodeName = "SetSessionDataBase";
		private const long uniqueKey = 639276723623883580L;

		[ExcludeFromCodeCoverage]
		public static Factory<TdSetSessionDataBase, TdSetSessionDataBase.Builder> Factory
		{
			get
			{
				 // Created lazily on first access and then reused.
				 return factory ??= new NodeFactory();
			}
		}

		/// <summary>
		/// Database cannot be overridden here: it is always taken from this node. A null session or
		/// name argument keeps the current value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdSetSessionDataBase Copy(
		        SqlSetSessionAbstract setSession = null
		        , SqlName name = null
		        , ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var result = TdEmit.Instance.CreateSetSessionDataBase(setSession ?? SetSession
			        , Database
			        , name ?? Name);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateSetSessionDataBase(ctx.Apply(SetSession)
			        , ctx.Apply(Database)
			        , ctx.Apply(Name));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}
	}
}
