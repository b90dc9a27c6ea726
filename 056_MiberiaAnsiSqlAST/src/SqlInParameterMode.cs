/*
 * Represents the IN parameter mode as a syntax tree node whose only child is the keyword token,
 * kept in the inherited Keyword field. Internal constructors reject a null keyword, while the
 * protected overloads skip that check for the serializer and for error nodes. Copying, replacing
 * and building all create new nodes through SqlEmit.Instance rather than calling a constructor
 * directly. The serializer writes the keyword and reads it back to rebuild the node. Mode always
 * reports ParameterModeKind.In, whatever the keyword text.
 */
#region Usings

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#endregion

namespace Miberia.AnsiSql.AST
{
	#region Node

	[ExcludeFromCodeCoverage]
	public class SqlInParameterMode : SqlParameterMode
	{
		#region Constructor

		/// <summary>
		/// Created on the first read of Factory and then reused.
		/// </summary>
		static NodeFactory factory;

		public SqlKeyword In
		{
			get{return Keyword;}
		}

		/// <summary>
		/// Fixed value: this node type alone decides the mode, and the keyword is not inspected.
		/// </summary>
		public override ParameterModeKind Mode
		{
			get
			{
				return ParameterModeKind.In;
			}
		}

		public const string NodeName = "InParameterMode";

		/// <summary>
		/// Factory for nodes of type SqlInParameterMode.
		/// </summary>
		public static new Factory<SqlInParameterMode, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always forwards the
		/// keyword; it only exists to run the null check before chaining.
		/// </summary>
		internal SqlInParameterMode(SqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0){}

		static bool MemberValidation(SqlKeyword keyword)
		{
			if((Object) keyword == null)
				throw new ArgumentNullException("Keyword", "SqlInParameterMode must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unvalidated path that the Serializer uses; the int argument only tells this overload
		/// apart from the public-facing one.
		/// </summary>
		protected SqlInParameterMode(SqlKeyword keyword, int __filler) : base(keyword, 0)
		{

		}

		internal SqlInParameterMode(SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword)? keyword : null)
		{
		}

		protected SqlInParameterMode(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword)
		{
		}

		/// <summary>
		/// Error-node overloads leave Keyword unassigned, so it stays null on such nodes.
		/// </summary>
		protected SqlInParameterMode(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected internal SqlInParameterMode(Sequence<PlainAtom> text) : base(text)
		{
		}

		protected internal SqlInParameterMode(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected SqlInParameterMode(PlainAtom node) : base(node)
		{
		}
		#endregion

		protected override int AstType => SqlConstants.InParameterMode;

		/// <summary>
		/// Index 0 is the only valid slot and matches SlotCount of 1; any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0){return slot.Fill(Keyword);}
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount{get {return 1;}}

		#region Public members

		/// <summary>
		/// Called by SqlParameterMode.Copy, so a base-typed copy still yields an
		/// SqlInParameterMode.
		/// </summary>
		protected override SqlParameterMode CopyParameterMode(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(trackerTokenSource);
		}
		/// <summary>
		/// Copies this instance of SqlInParameterMode.
		/// </summary>
		/// <returns>A new instance of SqlInParameterMode identical to this.</returns>
		public new SqlInParameterMode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword is passed on as it is, not copied, and TrackCopy then links the new node
			// to this one.
			var newNode = SqlEmit.Instance.CreateInParameterMode(Keyword);

			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		#endregion

		#region Internal members

		/// <summary>
		/// The replacer context may substitute the keyword; a new node is always produced.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateInParameterMode(ctx.Apply(Keyword));
		}

		#endregion

		#region Inner classes

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlInParameterMode, Builder>
		{
			protected override SqlInParameterMode CreateErrorNode(ref LocationInfo location)
			{
				return new SqlInParameterMode(ref location);
			}

			protected override SqlInParameterMode CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlInParameterMode(text);
			}

			public override SqlInParameterMode.Builder CreateBuilder(SqlInParameterMode node)
			{
				return new SqlInParameterMode.Builder(node);
			}
		}

		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlInParameterMode>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlInParameterMode node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override SqlInParameterMode CreateObject(SerializerContext ctx)
			{
				// Reads the single child in the same order WriteChildren wrote it.
				return new SqlInParameterMode((SqlKeyword) ctx.Read(), 0);
			}
		}

		#endregion

		#region Unique Key

		const long uniqueKey = 639276723486328617L;

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlInParameterMode>
		{
			public Builder(SqlInParameterMode origin = null)
				: base(origin)
			{
			}

			///<inheritdoc/>
			override public int TypeId => SqlConstants.InParameterMode;

			/// <summary>
			/// An origin node is copied as it stands; otherwise SqlEmit builds the node from the
			/// comments alone, and a null-argument failure is reported as a missing member.
			/// </summary>
			protected override SqlInParameterMode BuildImpl()
			{
				if ((Object)Origin != null)
					return Origin.Copy(trackerTokenSource: CopyTrackerToken);

				try {
					return SqlEmit.Instance.InParameterMode(Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}

	#endregion
}
