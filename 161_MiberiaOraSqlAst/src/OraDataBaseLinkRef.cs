/*
 * Defines a primary-precedence SQL expression node made of a required Name and an optional Dblink
 * wrapped in Option. Only Name is checked for null, in the internal constructors; protected
 * constructors and the serializer path skip the check. Every instance constructor reads the static
 * InitToken, which is taken from OraLanguageServices when the type is initialized. Copy, Replace
 * and the serializer rebuild or write the two children in slot order. The nested Builder keeps
 * each child in a Member field that can hold either a finished node or a sub-builder, and resolves
 * them in BuildImpl.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common;
namespace Miberia.Ora.Sql.Ast
{
	public class OraDataBaseLinkRef : SqlExpr, IOraAst
	{
		protected override Precedence Precedence { get { return Precedence.Primary; } }
		
		public readonly SqlName Name;
		
		/// <summary>
		/// An Option that may be empty. It is never null-checked, unlike Name.
		/// </summary>
		public readonly Option<OraArrobaDblink> Dblink;
		
		public const string NodeName = "DataBaseLinkRef";
		/// <summary>
		/// Assigned in the static constructor from OraLanguageServices.InitToken. Each instance
		/// constructor reads it through a discard.
		/// </summary>
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		
		static OraDataBaseLinkRef()
		{
			InitToken = OraLanguageServices.InitToken;
		}
		
		#region Constructors
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDataBaseLinkRef(  SqlName name,  Option<OraArrobaDblink> dblink)
			: this( MemberValidation(name)?name:null
				,dblink
				, 0)
		{
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(  SqlName name)
		{
			// Holds the member name "Name" when the argument is null and null otherwise. The
			// trailing underscore keeps it from clashing with the parameter.
			string name_ =
					name==null?"Name":null;
			if(name_!=null)
			{
				throw new ArgumentNullException(name_, "OraDataBaseLinkRef must not contain null members.");
			}
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDataBaseLinkRef(  SqlName name,  Option<OraArrobaDblink> dblink, int __filler) : base(0)
		{
			_ = InitToken;
			Name = name;
			Dblink = dblink;

		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDataBaseLinkRef(  SqlName name,  Option<OraArrobaDblink> dblink,  ref LocationInfo locationInfo)
			: this( ref locationInfo, MemberValidation(name)?name:null
				,dblink
		){
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDataBaseLinkRef(  ref LocationInfo locationInfo,  SqlName name,  Option<OraArrobaDblink> dblink)
				: base(ref locationInfo, false)
		{
			_ = InitToken;
			Name = name;
			Dblink = dblink;

		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDataBaseLinkRef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

		/// <summary>
		/// For internal use only
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraDataBaseLinkRef(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraDataBaseLinkRef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDataBaseLinkRef(PlainAtom node) : base(node) { _ = InitToken; }
		#endregion
	
		#region Meta Data
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DataBaseLinkRef; } }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Name);
				case 1:
					// Slot 1 is filled by the Option itself, so an empty Dblink is handled by
					// Option.Fill rather than here.
					return Dblink.Fill(ref slot);
				default: 
					throw new ArgumentException("Index out of bounds");
			}

		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion


		#region Factory
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new static Factory<OraDataBaseLinkRef, OraDataBaseLinkRef.Builder> Factory
		{
			get { return factory??(factory = new NodeFactory()); }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDataBaseLinkRef, OraDataBaseLinkRef.Builder>
		{
			protected override OraDataBaseLinkRef CreateErrorNode(ref LocationInfo location)
			{
				return new OraDataBaseLinkRef(ref location);
			}
			protected override OraDataBaseLinkRef CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDataBaseLinkRef(text);
			}

			public override Builder CreateBuilder(OraDataBaseLinkRef node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Copy
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraDataBaseLinkRef Copy(SqlName name = null, Option<OraArrobaDblink>? dblink = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraDataBaseLinkRef result = OraEmit.Instance.CreateDataBaseLinkRef(
					name??Name,
					dblink??Dblink);
			
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, including the optional Dblink, goes through ctx.Apply before rebuilding.
			return OraEmit.Instance.CreateDataBaseLinkRef(
					ctx.Apply(Name),
					ctx.Apply(Dblink));
		}

		#endregion
		#region Serialization

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDataBaseLinkRef>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraDataBaseLinkRef node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				// The Option writes itself. CreateObject reads it back with
				// Option<OraArrobaDblink>.Read, right after Name, in the same order.
				node.Dblink.Serialize(ctx);
			}
			
			protected override OraDataBaseLinkRef CreateObject(SerializerContext ctx)
			{
				return new OraDataBaseLinkRef(
					(SqlName)ctx.Read(),
					Option<OraArrobaDblink>.Read(ctx), 0);
			}
		}
		private const long uniqueKey = 639276723780005556;

		#endregion
		#region System Info
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
		#endregion
		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraDataBaseLinkRef>
		{
			/// <summary>
			/// Select the out-most constructor with all the parameters.
			/// </summary>
			/// <param name="origin">Default null to start a new Node. Non-null will help make a copy of that node.</param>
			public Builder(OraDataBaseLinkRef origin = null)
				: base(origin)
			{
				// Loads the Origin's members into the Member fields. Dblink is set only when
				// present, so an empty Option leaves the field at its default.
				if(origin != null )
				{
					name.Value = origin.Name;
					if(origin.Dblink.HasValue)
					{
						dblink.Value = origin.Dblink.Value;
					}
				}
			}

			public override int TypeId { get { return OraConstants.DataBaseLinkRef; } }

			// Member: Name
			private Member<SqlName> name;
			/// <summary>
			/// Member: Name
			/// </summary>
			public SqlName Name
			{
				get { return name.Value; }
				// Name rejects null with ArgumentNullException. The Dblink setter has no such
				// check.
				set { name.SetValue(value??throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
		
			/// <summary>
			/// Gets a builder for Name
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Attaches a sub-builder obtained from factory to the name Member, in place of a
				// fixed value.
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}
		
			/// <summary>
			/// Sets a builder for Name
			/// </summary>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}
		
			public MemberProxy<SqlName> GetNameSlot()
			{
				// The lambda returns a ref to the name field, so the proxy reads and writes the
				// builder's own Member rather than a copy of it.
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
			}

			// Member: Dblink
			private Member<OraArrobaDblink> dblink;
			/// <summary>
			/// Member: Dblink
			/// </summary>
			public OraArrobaDblink Dblink
			{
				get { return dblink.Value; }
				set { dblink.SetValue(value, this); }
			}
		
			/// <summary>
			/// Gets a builder for Dblink
			/// </summary>
			public TBuilder GetDblinkBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraArrobaDblink
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<OraArrobaDblink, TNode, TBuilder>(factory, ref dblink);
			}
		
			/// <summary>
			/// Sets a builder for Dblink
			/// </summary>
			public void SetDblinkBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraArrobaDblink
			{
				dblink.SetBuilder(builder, this);
			}
		
			public MemberProxy<OraArrobaDblink> GetDblinkSlot()
			{
				return CreateMemberProxy<Builder, OraArrobaDblink>(this, builder => ref builder.dblink);
			}

				protected override OraDataBaseLinkRef BuildImpl()
				{
					if(Origin != null)
					{
						// When copying, a Dblink sub-builder's output is preferred over the stored
						// Dblink value, and the result is wrapped with Option.New before being
						// passed to Copy.
						return Origin.Copy(name.GetValue(), Option.New(dblink.Builder?.Build()??dblink.Value), CopyTrackerToken);
					}
					try
					{
						// Builds a new node through OraEmit.Instance. Any ArgumentNullException is
						// rethrown as the exception produced by GetMissingMemberException.
						return OraEmit.Instance.DataBaseLinkRef(
							name.GetValue(), 
							dblink.Builder?.Build()??dblink.Value);
					}
					catch(ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}

		}

		#endregion
	}
}
