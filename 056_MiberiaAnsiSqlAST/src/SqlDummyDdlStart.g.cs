using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
	public class SqlDummyDdlStart: SqlStartOption
	{
		#region Members

		public readonly SqlKeyword Or;

		#endregion

		#region Node info

		public const string NodeName = "DummyDdlStart";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723485631275L;

		#endregion

		#region Factory, Constructors, and AstType

        [ExcludeFromCodeCoverage]
		internal SqlDummyDdlStart
		(
			SqlKeyword @or

		) : this
		(
			MemberValidation(@or) ? @or : default(SqlKeyword),
			0
		)
		{

		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword or
		)
		{
			{
				string name = (object)or == null ? "Or" : null;
				if (name != null)
				{
					throw new System.ArgumentNullException(name, $"{nameof (SqlDummyDdlStart)} must not contain null members.");
				}
			}

			return true;
		}

		#pragma warning disable 0612, 0618
        [ExcludeFromCodeCoverage]
		protected SqlDummyDdlStart
		(
			SqlKeyword @or,
			int __filler
		): base( 0 )
		{
			this.Or = @or;
		}

        [ExcludeFromCodeCoverage]
		internal SqlDummyDdlStart(
			SqlKeyword @or,
			ref LocationInfo locationInfo
		): this
		(
			ref locationInfo,
			MemberValidation(@or) ? @or : default(SqlKeyword)
		)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlDummyDdlStart(
			ref LocationInfo locationInfo,
			SqlKeyword or
		): base( ref locationInfo, false )
		{
 			Or = or;
		}
		#pragma warning restore 0612, 0618

        [ExcludeFromCodeCoverage]
		protected SqlDummyDdlStart(
			ref LocationInfo locationInfo,
			bool isError
		): base( ref locationInfo, isError )
		{

		}

        [ExcludeFromCodeCoverage]
		protected internal SqlDummyDdlStart(Sequence<PlainAtom> text) : base(text)
		{

		}

        [ExcludeFromCodeCoverage]
		protected internal SqlDummyDdlStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlDummyDdlStart(PlainAtom node): base(node)
		{

		}

        [ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.DummyDdlStart;

		#endregion

		#region Slots

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Or);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		#endregion

		#region Entity Factory

		[ExcludeFromCodeCoverage]        
        public static Factory<SqlDummyDdlStart, SqlDummyDdlStart.Builder> Factory =>
			factory ?? (factory = new SqlDummyDdlStart.NodeFactory());

		
		[ExcludeFromCodeCoverage]
		public SqlDummyDdlStart Copy
		(
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			SqlDummyDdlStart baseCopy =
			SqlEmit.Instance.CreateDummyDdlStart(
				Or
			);

			TrackCopy(baseCopy, trackerTokenSource);

			return baseCopy;
		}
		#endregion

		#region Replace support

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx
		)
		{
			SqlDummyDdlStart replacement = 
			SqlEmit.Instance.CreateDummyDdlStart(
				ctx.Apply(this.Or)
			);

			return replacement;
		}
		#endregion

        [ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<SqlDummyDdlStart, SqlDummyDdlStart.Builder>
		{
			protected override SqlDummyDdlStart CreateErrorNode(ref LocationInfo location) => new SqlDummyDdlStart(ref location);
			protected override SqlDummyDdlStart CreateErrorNode(Sequence<PlainAtom> text) => new SqlDummyDdlStart(text);
			
			public override Builder CreateBuilder(SqlDummyDdlStart node) => new Builder(node);
		}

		#region Serialization support

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDummyDdlStart>
        {
			public override long Key => uniqueKey;
			protected override void WriteChildren(SqlDummyDdlStart node, SerializerContext ctx)
			{
				ctx.Write(node.Or);
			}

 			protected override SqlDummyDdlStart CreateObject(SerializerContext ctx)
            {
				return new SqlDummyDdlStart(
					(SqlKeyword)ctx.Read(),
					0
				);
            }
        }
		#endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDummyDdlStart>
        {

            #region Constructor

            public Builder(SqlDummyDdlStart origin = null) : base(origin)
            {            }

            #endregion

            #region Public members
            public override int TypeId => SqlConstants.DummyDdlStart;
            #endregion

            #region Build

            protected override SqlDummyDdlStart BuildImpl()
            {
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
                {
                    return SqlEmit.Instance.DummyDdlStart(
                        Comments
                    );
                }
				catch(System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
            }
            #endregion
        }
    }
}
