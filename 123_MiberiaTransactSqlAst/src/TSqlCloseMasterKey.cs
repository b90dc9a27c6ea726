/*
 * Represents the T-SQL CLOSE MASTER KEY statement as a top-level syntax-tree node whose only
 * children are its three keywords. Internal constructors reject null keywords, protected ones skip
 * that check for serialization and error nodes, and every constructor reads InitToken first.
 * GetSlot, SlotCount and the nested Serializer all use the order Close, Master, Key. The Builder
 * has no settable members: it either copies an origin or asks TSqlEmit to emit the statement, and
 * Services ties the node to TSqlLanguageServices.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlCloseMasterKey : SqlStat, ISqlTopLevelStatement, ITSqlAst
    {
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design","CA1062", Justification="Code generated.")]
        internal TSqlCloseMasterKey(SqlKeyword close, SqlKeyword master, SqlKeyword key)
            : this(MemberValidation(close, master, key)? close:null, master, key, 0)
        {
        }
		
		/// <summary>
		/// Checks Close, Master and Key in that order and names the first null one in the
		/// exception. Returning true lets the calling constructor's conditional pass close through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design","CA1062", Justification="Code generated.")]
	    static bool MemberValidation(SqlKeyword close, SqlKeyword master, SqlKeyword key)
	    {
			string paramName = 
				close == null? nameof(Close):
				master == null? nameof(Master):
				key == null? nameof(Key):
				null;
			if(paramName != null)
			{
				throw new ArgumentNullException(paramName, ""+nameof(TSqlCloseMasterKey)+" must not contain null members.");
			}
	        return true;
	    }

		/// <summary>
		/// The int parameter only separates this unvalidated overload from the internal one. The
		/// discarded read of InitToken, repeated in every constructor, makes sure the static
		/// field's initializer has run before the node is set up.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlCloseMasterKey(SqlKeyword close, SqlKeyword master, SqlKeyword key, int __filler)
            : base(0)
        {
			_ = InitToken;
			Close = close;
			Master = master;
			Key = key;
        }

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design","CA1062", Justification="Code generated.")]
        internal TSqlCloseMasterKey(SqlKeyword close, SqlKeyword master, SqlKeyword key, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(close, master, key)? close:null, master, key)
        {
        }

		[ExcludeFromCodeCoverage]
        protected TSqlCloseMasterKey(ref LocationInfo locationInfo, SqlKeyword close, SqlKeyword master, SqlKeyword key)
            : base(ref locationInfo, false)
        {
			_ = InitToken;
			Close = close;
			Master = master;
			Key = key;
        }

		/// <summary>
		/// Error-node constructors leave all three keywords null.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlCloseMasterKey(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected internal TSqlCloseMasterKey(Sequence<PlainAtom> text)
            : base(text)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected internal TSqlCloseMasterKey(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected TSqlCloseMasterKey(PlainAtom node)
            : base(node)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CloseMasterKey;

		/// <summary>
		/// Index 0 is Close, 1 is Master and 2 is Key. Any other index throws ArgumentException,
		/// and SlotCount must stay at 3 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Close);
                case 1:
                    return slot.Fill(Master);
                case 2:
                    return slot.Fill(Key);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

		public readonly SqlKeyword Close;
		public readonly SqlKeyword Master;
		public readonly SqlKeyword Key;

		public const string NodeName = "CloseMasterKey";
		
		/// <summary>
		/// Its initializer copies TSqlLanguageServices.InitToken, and the constructors read it only
		/// to force that initializer to run.
		/// </summary>
		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        private static NodeFactory factory;

		/// <summary>
		/// The factory is created on the first read of this property and the same instance is
		/// returned afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlCloseMasterKey, TSqlCloseMasterKey.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory  : Factory<TSqlCloseMasterKey, TSqlCloseMasterKey.Builder>
		{
			protected override TSqlCloseMasterKey CreateErrorNode(ref LocationInfo location) => new TSqlCloseMasterKey(ref location);
			protected override TSqlCloseMasterKey CreateErrorNode(Sequence<PlainAtom> text) => new TSqlCloseMasterKey(text);
			public override TSqlCloseMasterKey.Builder CreateBuilder(TSqlCloseMasterKey node) => new TSqlCloseMasterKey.Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1034", Justification = "It has to be public for reflection.")]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCloseMasterKey>
		{
			const long uniqueKey = 639277809017773035;
			public override long Key => uniqueKey;

			protected override void WriteChildren(TSqlCloseMasterKey node, SerializerContext ctx)
			{
				ctx.Write(node.Close);
				ctx.Write(node.Master);
				ctx.Write(node.Key);
			}

			/// <summary>
			/// Reads the keywords in the order WriteChildren writes them. It skips MemberValidation
			/// by using the protected constructor.
			/// </summary>
			protected override TSqlCloseMasterKey CreateObject(SerializerContext ctx)
			{
				return new TSqlCloseMasterKey
				(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Code generated.")]
		[SuppressMessage("Microsoft.Design", "CA1034", Justification = "It has to be public for reflection.")]
		public class Builder: CompoundBuilder<TSqlCloseMasterKey>
        {
			/// <summary>
			/// The origin goes to the base and is read back as Origin in BuildImpl. There are no
			/// members to seed, since the statement holds only fixed keywords.
			/// </summary>
			public Builder(TSqlCloseMasterKey origin = null) : base(origin)
            {
            }
            public override int TypeId => TSqlConstants.CloseMasterKey;

            /// <summary>
            /// With an origin, the copy reuses its three keywords. Without one, only Comments are
            /// passed to TSqlEmit, and any ArgumentNullException from it is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlCloseMasterKey BuildImpl()
            {
				if(Origin != null)
				{
					return Origin.Copy(
						trackerTokenSource: CopyTrackerToken
						);
				}
				try
				{
					return TSqlEmit.Instance.CloseMasterKey(comments: Comments);
				}
				catch(ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
            }
        }

		/// <summary>
		/// Takes no member overrides because every child is a fixed keyword; the new node is
		/// registered through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Code generated.")]
		public TSqlCloseMasterKey Copy(
		ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateCloseMasterKey(
				Close, 
				Master, 
				Key);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Each keyword goes through ctx.Apply before a new statement is created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification="Code generated.")]
		protected override Compound Replace(ReplacerContext ctx) =>
			TSqlEmit.Instance.CreateCloseMasterKey(
				close: ctx.Apply(Close), 
				master: ctx.Apply(Master), 
				key: ctx.Apply(Key));
		
		/// <summary>
		/// Links this node to the T-SQL language services singleton.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Code generated.")]
		public override LanguageServices Services => TSqlLanguageServices.Instance;
    }
}
