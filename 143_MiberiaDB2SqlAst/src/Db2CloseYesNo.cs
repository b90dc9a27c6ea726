/*
 * Defines the immutable syntax-tree node for a CLOSE keyword followed by a yes/no keyword, usable
 * as a create-index option. The public constructors reject null members through MemberValidation,
 * and the protected constructors store the members without checking them. GetSlot and SlotCount
 * expose the two children by position to the generic tree code. Copy, Replace and the nested
 * Builder produce changed nodes through Db2Emit rather than by editing fields. The nested
 * Serializer writes the children in slot order and reads them back in that same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2CloseYesNo : Db2Compound, ISqlCreateIndexOption
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Close;

		public readonly Db2YesNoKeyword Keyword;

        public const string NodeName = "CloseYesNo";

		static NodeFactory factory;

		/// <summary>
		/// Returned as Serializer.Key, the value that tells this node's serializer apart from those
		/// of other node types.
		/// </summary>
		private const long uniqueKey = 639276723740039220L;

		//-----------------------------------------------------
		// Constructors
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		internal Db2CloseYesNo(Miberia.AnsiSql.AST.SqlKeyword close, Db2YesNoKeyword keyword) : this(MemberValidation(close, keyword) ? close : null, keyword, 0) {}

		/// <summary>
		/// Called inside constructor initializers, so the null checks run before the base
		/// constructor. It either throws ArgumentNullException naming the first null member (Close
		/// is checked before Keyword) or returns true, so the ternary at each call site passes
		/// close through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword close, Db2YesNoKeyword keyword)
		{
			var message = close == null ? "Close" : keyword == null ? "Keyword" : null;
			if (message != null) {
				throw new ArgumentNullException(message, "Db2CloseYesNo must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int __filler argument is unused; it only separates this unchecked overload from the
		/// validating one, and the serializer relies on it to rebuild nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected Db2CloseYesNo(Miberia.AnsiSql.AST.SqlKeyword close, Db2YesNoKeyword keyword, int __filler) : base(0)
		{
			this.Close = close;
			this.Keyword = keyword;
		}

		/// <summary>
		/// Same validation as the plain constructor, but the node also keeps the source location it
		/// was parsed from.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CloseYesNo(Miberia.AnsiSql.AST.SqlKeyword close, Db2YesNoKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(close, keyword) ? close : null, keyword) { }

		[ExcludeFromCodeCoverage]
		protected Db2CloseYesNo(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword close, Db2YesNoKeyword keyword) : base(ref locationInfo, false)
		{
			this.Close = close;
			this.Keyword = keyword;
		}

		/// <summary>
		/// The constructors below carry no members and build error nodes, either from a location or
		/// from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CloseYesNo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal Db2CloseYesNo(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal Db2CloseYesNo(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}

		[ExcludeFromCodeCoverage]
		protected Db2CloseYesNo(PlainAtom node) : base(node) {}

		//-----------------------------------------------------
		// Mandatory AST members
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.CloseYesNo; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 and 1 match SlotCount = 2 and the serializer's write order, so adding a
			// member means changing all three together.
			switch(index) {
				case 0: return slot.Fill(Close);
				case 1: return slot.Fill(Keyword);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		//-----------------------------------------------------
		// Public factory object
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		public static Factory<Db2CloseYesNo, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// A null keyword keeps the current Keyword, so Copy() returns an equal node and Copy(k)
        /// swaps only the keyword. Close is carried over unchanged. The cast to object makes the
        /// null test a plain reference check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CloseYesNo Copy(Db2YesNoKeyword keyword = default(Db2YesNoKeyword), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Db2Emit.Instance.CreateCloseYesNo(
				Close,
				(object) keyword == null ? Keyword : keyword
			);
			// Links the new node to this one through the optional token source, so copies can be
			// traced back to their source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		//-----------------------------------------------------
		// Transformation methods
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from each child after the replacer context has processed it;
			// Db2Emit re-runs construction for the result.
			return Db2Emit.Instance.CreateCloseYesNo(
				ctx.Apply(Close),
				ctx.Apply(Keyword)
			);
		}

		//-----------------------------------------------------
		// Factory class for node constructions
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2CloseYesNo, Builder>
		{
			protected override Db2CloseYesNo CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CloseYesNo(ref location);
			}

			protected override Db2CloseYesNo CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CloseYesNo(text);
			}

			//-------------------------------------------------
			// Builder factory
			//-------------------------------------------------

			public override Builder CreateBuilder(Db2CloseYesNo node)
			{
				return new Builder(node);
			}
		}

		//-----------------------------------------------------
		// Serialization class
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CloseYesNo>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Close is written before Keyword; CreateObject must read in exactly this order.
			/// </summary>
			protected override void WriteChildren(Db2CloseYesNo node,SerializerContext ctx)
			{
				// Write the children for the CloseYesNo node
				ctx.Write(node.Close);
				ctx.Write(node.Keyword);
			}

			protected override Db2CloseYesNo CreateObject(SerializerContext ctx)
			{
				// Uses the __filler constructor, so members read back are stored without the null
				// check.
				return new Db2CloseYesNo(
					(Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
					(Db2YesNoKeyword) ctx.Read(),
					0
				);
			}
		}

		//-----------------------------------------------------
		// Builder class
		//-----------------------------------------------------

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CloseYesNo>
		{
			//-------------------------------------------------
			// Constructors
			//-------------------------------------------------

            public Builder(Db2CloseYesNo origin = null) : base(origin)
            {
                // Only Keyword is taken from the origin; Close is left to the origin when copying.
                if (origin != null) {
					keyword = origin.Keyword;
                }
            }

			//-------------------------------------------------
			// AST Builder members
			//-------------------------------------------------

            public override int TypeId
            {
                get { return Db2Constants.CloseYesNo; }
            }

			Db2YesNoKeyword keyword;

			public Db2YesNoKeyword Keyword
			{
				get { return keyword; }
				set {
					// Null is rejected only when there is no origin. With an origin, a null
					// keyword makes Copy keep the origin's Keyword.
					if(Origin == null && value == null) {
						throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
					}
					keyword = value;
					SetModified();
				}
			}

            protected override Db2CloseYesNo BuildImpl()
            {
                // With an origin the result is a copy carrying the new keyword; otherwise a new
                // node is emitted. Any ArgumentNullException from emission is turned into a
                // missing-member error.
                if(Origin != null) {
                    return Origin.Copy(
						keyword: keyword, 
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                try
                {
                    return Db2Emit.Instance.CloseYesNo(
						keyword: keyword, 
                        comments: Comments
                    );
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
		}
	}
}
